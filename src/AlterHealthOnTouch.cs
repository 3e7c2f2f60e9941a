using UnityEngine;

// the idea with this script is to have it be as generalizeable as possible
// you should be able to attach this to a bullet, something that can heal the player, etc.
// the thing that you make sure has the rigidbody is what will get knocked
[RequireComponent(typeof(Collider))]
public class AlterHealthOnTouch : MonoBehaviour
{
    // change amount is the amount of damage or amount of health
    // the number sign should be negative if it is meant to deal damage
    [SerializeField] private float changeAmount = -10;
    [SerializeField] private float knockbackPower = 7;
    public bool destroyOnCollision;
    public bool belongToEnemy;
    private bool knockingBack;

    /// <summary>
    /// Applies the effect to whatever it touches. It then destroys itself, if enabled, unless the
    /// other object is the player or another projectile.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        // Skips only when the touched collider is on this object's root transform itself.
        if (col.transform != transform.root) // so you can't accidentally heal yourself
        {
            ApplyEffects(col.gameObject);
        }
        // add an option to destroy game object on hit, I would assume this would be bullets as well.
        if (destroyOnCollision && 
            col.gameObject.tag != "Player" && 
            col.gameObject.tag != "bullet" && 
            col.gameObject.tag != "beam" &&
            col.gameObject.tag != "bow" &&
            col.gameObject.tag != "boomerang")
        {
            // Bullets pass through the boss tagged aquamentas instead of being removed by it.
            if (transform.tag == "bullet")
            {
                if (col.gameObject.tag != "aquamentas")
                {
                    Delete();
                }
            }
            else
            {
                Delete();
            }
        }
    }

    private void ApplyEffects(GameObject otherObject)
    {
        // Effects owned by an enemy never change health on other enemies or on the boss.
        if (belongToEnemy)
        {
            if (otherObject.tag == "enemy" || otherObject.tag == "aquamentas")
            {
                return;
            }
        }
        
        HasHealthRework hasHealth = otherObject.GetComponent<HasHealthRework>();
        // if the object you collide with has health, alter the health of that object
        if (hasHealth)
        {
            Vector3 direction =
                (otherObject.transform.position - transform.position).normalized; // direction for knock back
            hasHealth.AlterHealth(changeAmount);
            // if the gameObject has a Rigidbody
            // (this can be moved inside AlterHealth if you want, but I'd prefer separation of powers)
            if (otherObject.GetComponent<Rigidbody>() && knockbackPower > 0 && !knockingBack)
            {
                // knockingBack allows only one push per instance at a time. Later hits still
                // change health but do not push.
                StartCoroutine(Knockback(direction, otherObject));
            }
        }
    }

    private void Delete()
    {
        Destroy(gameObject);
    }
    
    private System.Collections.IEnumerator Knockback(Vector3 direction, GameObject toKnock)
    {
        knockingBack = true;
        // Destroy takes effect at the end of the frame and stops this coroutine, so a bullet
        // pushes for at most one frame.
        if (transform.tag == "bullet") // bullet is always below weapons and knockback resistant
        {
            Delete();
        }
        // The boss takes the health change but is never pushed.
        if (toKnock.tag != "aquamentas")
        {
            Vector3 knockBackDir = Vector3.zero;
            // Snaps the push to the dominant axis, so (0.6, -0.8) becomes (0, -1). Ties go to the
            // x axis.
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

            // Ends early if the target is destroyed. Push distance is power times 0.3 s, e.g. 7 *
            // 0.3 = 2.1 units.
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
