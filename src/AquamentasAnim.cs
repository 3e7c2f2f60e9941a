/*
 * Loops the sprite through idle frames, and on a left click swaps to the attack frames for 0.75
 * seconds before going back to idle.
 */
using System.Collections;
using UnityEngine;

public class AquamentasAnim : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    
    public Sprite[] idleSprites;  // Array of sprites
    public Sprite[] attackSprites;  // Array of sprites
    private Sprite[] currSprite;
    
    private bool attacking;
    
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        currSprite = idleSprites;
    }

    // Update is called once per frame
    public void Update()
    {
        // Frames advance five per second on global time: at Time.time 1.3 with four frames,
        // floor(6.5) is 6, and 6 % 4 picks frame 2.
        if (currSprite.Length > 0)
        {
            // Calculate the sprite index based on time
            int spriteIndex = Mathf.FloorToInt(Time.time * 5f) % currSprite.Length;

            // Set the sprite
            spriteRenderer.sprite = currSprite[spriteIndex];
        }
        
        if (Input.GetMouseButtonDown(0))
        {
            toggleMode();
        }
    }

    public void toggleMode()
    {
        // The attacking flag keeps a click during an attack from starting another swap, so the
        // 0.75-second window can't be restarted early.
        if (!attacking)
        {
            StartCoroutine(changeModeFor1Sec());
        }    
    }

    IEnumerator changeModeFor1Sec()
    {
        attacking = true;
        currSprite = attackSprites;
        yield return new WaitForSeconds(0.75F);
        currSprite = idleSprites;
        attacking = false;
    }
    
}
