/*
 * Static fixtures that stand up a minimal scene, drive input and frames, and read the console.
 * Tests call New first, build objects with Make, Trigger and Player, and attach scripts with Add,
 * which writes named fields through Host.Set as a scene would have them filled. Because New resets
 * process-wide statics and Listen redirects Console, the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the few objects a test needs, as the editor's scene would hold them.
/// </summary>
static class Scene
{
    /// <summary>An empty scene with a main camera; the scripts' statics as a new game has them.</summary>
    public static void New()
    {
        // Private statics outlive a scene, so they are put back by reflection to false and null
        // after the scene is cleared and its camera made.
        Host.Clear();
        Make("Camera", 0, 0, "MainCamera").Add<Camera>();
        GameControl.god_mode = false;
        typeof(RoomTransition2).GetField("isTriggering", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(WallMasterTrigger).GetField("OnCloseToWall", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    public static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    public static T Add<T>(this GameObject go, params (string field, object value)[] fields) where T : Component
    {
        T c = go.AddComponent<T>();
        // Fields are written after AddComponent, so anything the component does while being added
        // sees its defaults, not these values.
        foreach ((string field, object value) in fields) Host.Set(c, field, value);
        return c;
    }

    public static GameObject Trigger(string name, float x, float y, string tag = "Untagged", float size = 1)
    {
        GameObject go = Make(name, x, y, tag);
        // The trigger is size by size on x and y and 1 deep; the default 1 gives a unit square.
        go.Add<Collider>(("isTrigger", true), ("size", new Vector3(size, size, 1)));
        return go;
    }

    public static GameObject Player(float x, float y)
    {
        GameObject player = Make("Player", x, y, "Player");
        player.Add<Collider>();
        player.Add<ArrowKeyMovement>();
        // Naming the clip player_hit makes its plays show in the console as "play player_hit",
        // which HealthTests counts.
        player.Add<HasHealthRework>(("player_hit", new AudioClip { name = "player_hit" }));
        player.Add<PlayerAnimation>(("deathSprite", new Sprite { name = "dead" }));
        return player;
    }

    public static void Hold(KeyCode key, int frames)
    {
        // The key stays down for exactly the given frames and is released after the last one.
        Input.SetKey(key, true);
        Host.Frame(frames);
        Input.SetKey(key, false);
    }

    /// <summary>Frames until the condition holds, at most the given number.</summary>
    public static void Until(Func<bool> condition, int frames)
    {
        // The condition is checked before each frame, so one already true costs no frames; if it
        // never holds the loop stops after frames frames and the caller's next assert reports it.
        for (int i = 0; i < frames && !condition(); i++) Host.Frame();
    }

    public static StringWriter Listen()
    {
        var output = new StringWriter();
        // Console.SetOut is process-wide; the writer keeps everything written from here on.
        Console.SetOut(output);
        return output;
    }

    /// <summary>
    /// Counts whole lines equal to line: Multiline makes ^ and $ match at each line and \r? accepts
    /// Windows line ends, so "play low\r\nplay low\r\n" counts 2.
    /// </summary>
    public static int Count(this StringWriter output, string line) => Regex.Matches(output.ToString(), "^" + line + "\r?$", RegexOptions.Multiline).Count;
}
