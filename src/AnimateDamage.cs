/*
 * Flickers this object's sprite between white and red as damage feedback. Flash stores the span it
 * is given and starts the flicker, and the sprite is set back to white once the loop ends.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
[DisallowMultipleComponent] 
public class AnimateDamage : MonoBehaviour
{
    public float flashTime = 0.1f;
    public float invincibilityTime = 0.5f;
    private SpriteRenderer spriteRenderer;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void Flash(float time)
    {
        invincibilityTime = time;
        StartCoroutine(Invincible());
    }

    private IEnumerator Invincible()
    {
        // Each pass waits flashTime twice, so the timer drops by twice flashTime; with a span of
        // 0.5 and a flashTime of 0.1 the timer reads 0.5, 0.3 and 0.1, giving three passes.
        for (float flash = flashTime, timer = invincibilityTime; timer > 0; timer -= flash * 2)
        {
            spriteRenderer.material.color = Color.white; // change it back and forth! have it flicker
            yield return new WaitForSeconds(flash);
            spriteRenderer.material.color = Color.red;
            yield return new WaitForSeconds(flash);
        }

        spriteRenderer.material.color = Color.white;
    }
}
