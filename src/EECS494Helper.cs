using UnityEngine;

public class EECS494Helper : MonoBehaviour
{
    private void Awake()
    {
        ConfigureGame();
    }

    private void ConfigureGame()
    {
        // Log that we're configuring. 
        // If we don't see this in the log, we conclude that the mod didn't run at all for some reason.
        Debug.Log("Setting desired framerate to 60fps. Disabling vsync.");
        
        // Set the desired framerate for the game to 60fps. 
        // You might be tempted to increase this to e.g. 120fps to observe 
        // more ticks per second. Try it and see what happens.
        Application.targetFrameRate = 60; // 60 ticks per second
        // vSyncCount must be 0, because Unity ignores targetFrameRate while vsync is on and uses
        // the display refresh rate instead.
        QualitySettings.vSyncCount = 0; // Disable vsync
    }
}
