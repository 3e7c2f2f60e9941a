/*
 * Explodes a placed bomb when bombExploding is called. It shows the dust object, damages each
 * object tagged enemy or aquamentas within 1.7 units that has HasHealthRework, and pushes back
 * those with a Rigidbody. It then plays the blast sound and destroys the bomb a second later.
 * Knockback runs as a coroutine on the bomb, and its 0.3 seconds end well before the bomb is
 * destroyed.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

public class BombExplodeController : MonoBehaviour
{
    public GameObject explodeDust;
    public int changeAmount = -1;
    public int knockbackPower = 4;
    public AudioClip bomb_explode_audio_clip;
    private bool knockingBack;
    
    public void bombExploding()
    {
        StartCoroutine(explode());
    }

    private IEnumerator explode()
    {
        explodeDust.SetActive(true);
        
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
        GameObject[] aquaEnemies = GameObject.FindGameObjectsWithTag("aquamentas");

        // Both tag lists are searched across the whole scene and joined; distance alone decides
        // who is hit, not colliders.
        foreach (GameObject collision in enemies.Concat(aquaEnemies).ToArray())
        {
            if (Vector3.Distance(collision.transform.position, transform.position) < 1.7f)
            {
                HasHealthRework hasHealth = collision.GetComponent<HasHealthRework>();
                // if the object you collide with has health, alter the health of that object
                if (hasHealth)
                {
                    Vector3 direction =
                        (collision.transform.position - transform.position).normalized; // direction for knock back
                    // The same changeAmount is applied to every target in range.
                    hasHealth.AlterHealth(changeAmount);
                    // if the gameObject has a Rigidbody
                    // (this can be moved inside AlterHealth if you want, but I'd prefer separation of powers)
                    if (collision.GetComponent<Rigidbody>() && knockbackPower > 0)
                    {
                        StartCoroutine(Knockback(direction, collision));
                    }
                }
            }
        }
        
        AudioSource.PlayClipAtPoint(bomb_explode_audio_clip, Camera.main.transform.position);
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }

    private IEnumerator Knockback(Vector3 direction, GameObject toKnock)
    {
        knockingBack = true;
        // Objects tagged aquamentas take the damage but are never pushed.
        if (toKnock.tag != "aquamentas")
        {
            Vector3 knockBackDir = Vector3.zero;
            // The push snaps to the larger axis: a direction of (0.6, -0.8) gives (0, -1), and a
            // tie goes to x.
            if (Mathf.Abs(direction.y) > Mathf.Abs(direction.x))
            {
                knockBackDir.x = 0;
                if (direction.y < 0)
                {
                    knockBackDir.y = -1;
                }
                else
                {
                    knockBackDir.y = 1;
                }
            }
            else
            {
                knockBackDir.y = 0;
                if (direction.x < 0)
                {
                    knockBackDir.x = -1;
                }
                else
                {
                    knockBackDir.x = 1;
                }
            }

            float knockbackDuration = 0.3f;
            float knockbackTimer = 0f;

            // This moves knockbackPower units per second for about 0.3 seconds, so the default of
            // 4 pushes about 1.2 units along the target's local axes; the loop stops early if the
            // target is destroyed.
            while (knockbackTimer < knockbackDuration && toKnock)
            {
                toKnock.transform.Translate(knockBackDir * knockbackPower * Time.deltaTime);
                knockbackTimer += Time.deltaTime;
                yield return null; 
            }
        }
        knockingBack = false;
    }
}
