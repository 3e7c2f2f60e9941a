using UnityEngine;

public class FireAnimation : MonoBehaviour
{
    public Sprite[] sprites;

    private SpriteRenderer sprite_renderer;

    void Start()
    {
        sprite_renderer = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        // Frames advance five per second from Time.time, so every fire shows the same frame. An
        // empty array changes nothing.
        if (sprites.Length > 0)
        {
            // Calculate the sprite index based on time
            int spriteIndex = Mathf.FloorToInt(Time.time * 5f) % sprites.Length;

            // Set the sprite
            sprite_renderer.sprite = sprites[spriteIndex];
        }
    }
}
