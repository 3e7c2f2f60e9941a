using UnityEngine;

public class AquamentasBulletAnim : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    public Sprite[] sprites;  // Array of sprites
    
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    public void Update()
    {
        // Time.time drives all bullets, so every bullet shows the same frame at once.
        if (sprites.Length > 0)
        {
            // Calculate the sprite index based on time
            int spriteIndex = Mathf.FloorToInt(Time.time * 5f) % sprites.Length;

            // Set the sprite
            spriteRenderer.sprite = sprites[spriteIndex];
        }
    }
}
