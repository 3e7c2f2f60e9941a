using System.Collections;
using UnityEngine;

/// <summary>
/// One in the scene: god mode on key 1, the old man room's state and the camera's fade to black.
/// </summary>
public class GameControl : MonoBehaviour
{
    public static GameControl instance;
    public static bool god_mode;
    public bool oldManRoomOpen;
    // A full-screen black sprite in front of the camera.
    public SpriteRenderer blackScreen;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            god_mode = !god_mode;
        }
    }

    public void cameraFadeIn()
    {
        StartCoroutine(fade(0f, 1f));
    }

    public void cameraFadeOut()
    {
        StartCoroutine(fade(1f, 0f));
    }

    // Moves the black sprite's alpha from one value to the other over 1 s.
    IEnumerator fade(float from, float to)
    {
        for (float t = 0; t < 1; t += Time.deltaTime)
        {
            blackScreen.material.color = new Color(0, 0, 0, Mathf.Lerp(from, to, t));
            yield return null;
        }
        blackScreen.material.color = new Color(0, 0, 0, to);
    }
}
