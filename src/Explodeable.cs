/*
 * Blows up an object after countdown seconds. Detonate starts the timer; then each collider within
 * explosionSize that isn't under the same root is handed to the Weapon's HandleCollision, and the
 * object is destroyed.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(AlterHealthOnTouch))]
public class Explodeable : MonoBehaviour
{
    [SerializeField] private float countdown;
    [SerializeField] private float explosionSize;
    private Weapon weapon;

    private void Start()
    {
        // The Weapon is looked up once, on this object or a parent; if none is found, the blast
        // still runs but no collision is handled.
        weapon = GetComponentInParent<Weapon>();
    }

    public void Detonate()
    {
        StartCoroutine(Countdown());
    }

    private IEnumerator Countdown()
    {
        yield return new WaitForSeconds(countdown);
        foreach (Collider c in Physics.OverlapSphere(transform.position, explosionSize))
        {
            if (transform.root != c.transform.root)
            {
                if (weapon)
                {
                    weapon.HandleCollision(c.gameObject, gameObject);
                }
                Debug.Log("hurt " + GetComponent<HasHealthRework>());
            }
        }

        Destroy(gameObject);
    }
}
