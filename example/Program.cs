// The start: does the engine's part for one room, built in code as the editor's scene would hold
// it, and runs frames from typed keys. Sprites and clips are blank placeholders with names.
using System;
using UnityEngine;

class Program
{
    static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Main()
    {
        Make("Main Camera", 0, 0, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        var black = Make("Black", 0, 0).AddComponent<SpriteRenderer>();
        black.material.color = Color.clear;
        Make("GameControl", 0, 0).AddComponent<GameControl>().blackScreen = black;
        Make("Helper", 0, 0).AddComponent<EECS494Helper>();

        // The player, with three bombs.
        GameObject player = Make("Player", 0, -3, "Player");
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Collider>();
        var movement = player.AddComponent<ArrowKeyMovement>();
        var health = player.AddComponent<HasHealthRework>();
        health.player_hit = Clip("player_hit");
        health.player_die = Clip("player_die");
        var inventory = player.AddComponent<HasInventory>();
        Host.Set(inventory, "bombs", 3);
        Host.Set(player.AddComponent<PlayerAnimation>(), "deathSprite", new Sprite { name = "player_dead" });
        player.AddComponent<LowHealthSound>().low_health_audio_clip = Clip("low_health");
        GameObject bomb = Make("Bomb", 0, 0);
        GameObject dust = Make("Dust", 0, 0, parent: bomb);
        dust.SetActive(false);
        var explosion = bomb.AddComponent<BombExplodeController>();
        explosion.explodeDust = dust;
        explosion.bomb_explode_audio_clip = Clip("bomb_explode");
        var bombs = Make("Bombs", 0, -3, parent: player).AddComponent<BombController>();
        bombs.bombPrefab = Host.Prefab(bomb);
        bombs.drop_bomb_audio_clip = Clip("bomb_drop");

        // Four walls around a room of 16 by 11.
        foreach ((float x, float y, float width, float height) in new[] { (0f, 6f, 18f, 1f), (0f, -6f, 18f, 1f), (-8.5f, 0f, 1f, 11f), (8.5f, 0f, 1f, 11f) })
            Make("Wall", x, y).AddComponent<Collider>().size = new Vector3(width, height, 1);

        // A boomerang enemy.
        GameObject boomerang = Make("Boomerang", 0, 0, "boomerang");
        boomerang.AddComponent<Collider>().isTrigger = true;
        boomerang.AddComponent<FlyingObject>();
        var boomerangTouch = boomerang.AddComponent<AlterHealthOnTouch>();
        boomerangTouch.belongToEnemy = true;
        Host.Set(boomerangTouch, "changeAmount", -1f);
        GameObject goriya = Make("Goriya", -5, 2, "enemy");
        goriya.AddComponent<Collider>().isTrigger = true;
        goriya.AddComponent<GridMove>();
        var thrower = goriya.AddComponent<Boomerang>();
        Host.Set(thrower, "boomerangPrefab", Host.Prefab(boomerang));
        thrower.shoot_boomerang_audio_clip = Clip("boomerang");
        goriya.AddComponent<HasWeapon>();
        var goriyaHealth = goriya.AddComponent<HasHealthRework>();
        Host.Set(goriyaHealth, "health", 3f);
        goriyaHealth.enemy_hit = Clip("enemy_hit");
        goriyaHealth.enemy_die = Clip("enemy_die");
        var goriyaTouch = goriya.AddComponent<AlterHealthOnTouch>();
        goriyaTouch.belongToEnemy = true;
        Host.Set(goriyaTouch, "changeAmount", -1f);

        // A blade trap in the top right corner.
        GameObject trap = Make("Bladetrap", 7, 5, "enemy");
        trap.AddComponent<Collider>().isTrigger = true;
        trap.AddComponent<Bladetrap>();
        trap.AddComponent<AlterHealthOnTouch>().belongToEnemy = true;

        // Each line: KEY [FRAMES] holds a key for that many frames; a number alone runs frames.
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (int.TryParse(words[0], out int wait))
            {
                Host.Frame(wait);
            }
            else if (Enum.TryParse(words[0], out KeyCode key))
            {
                Input.SetKey(key, true);
                Host.Frame(words.Length > 1 && int.TryParse(words[1], out int frames) ? frames : 1);
                Input.SetKey(key, false);
            }
            else
            {
                Console.WriteLine("no key " + words[0]);
                continue;
            }
            Console.WriteLine("player " + movement.getCurPos() + " facing " + movement.getDirection()
                + " health " + health.GetHealth() + " bombs " + inventory.GetBombs());
        }
    }
}
