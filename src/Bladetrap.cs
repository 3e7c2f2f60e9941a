/*
 * Runs a blade trap that casts rays in the four axis directions each frame and, when one hits an
 * object tagged Player, dashes that way and then slides back. Casting happens only while no attack
 * is running. The attack moves out horizontalDist or verticalDist at attackSpeed, snaps to the end
 * point, returns at moveBackSpeed, snaps home, and only then clears the attacking flag.
 */
using System.Collections;
using UnityEngine;

public class Bladetrap : Movement
{
    public float attackSpeed = 4f;
    public float moveBackSpeed = 2f;
    public float horizontalDist = 5f;
    public float verticalDist = 2.5f;
    private bool attacking;

    private void Update()
    {
        checkingForTarget();
        // These rays draw the sensing ranges for debugging and don't affect play.
        Debug.DrawRay(transform.position, Vector3.up * verticalDist, Color.red);
        Debug.DrawRay(transform.position, Vector3.down * verticalDist, Color.red);
        Debug.DrawRay(transform.position, Vector3.left * horizontalDist, Color.red);
        Debug.DrawRay(transform.position, Vector3.right * horizontalDist, Color.red);
    }

    private void checkingForTarget()
    {
        if (!attacking)
        {
            CheckRaycast(Vector3.up);
            CheckRaycast(Vector3.down);
            CheckRaycast(Vector3.left);
            CheckRaycast(Vector3.right);
        }
    }

    IEnumerator attack(Vector3 direction)
    {
        attacking = true;
        // The start point is saved before moving, so the return trip ends exactly where the trap
        // began.
        Vector3 origPos = transform.position;
        Vector3 targetPos = transform.position;

        if (direction == Vector3.left)
        {
            targetPos.x -= horizontalDist;
        }
        else if (direction == Vector3.right)
        {
            targetPos.x += horizontalDist;
        }
        else if (direction == Vector3.up)
        {
            targetPos.y += verticalDist;
        }
        else
        {
            targetPos.y -= verticalDist;
        }

        while (Vector3.Distance(targetPos, transform.position) > 0.01f)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * attackSpeed);
            yield return null;
        }

        transform.position = targetPos;

        while (Vector3.Distance(origPos, transform.position) > 0.01f)
        {
            transform.position = Vector3.MoveTowards(transform.position, origPos, Time.deltaTime * moveBackSpeed);
            yield return null;
        }

        transform.position = origPos;

        attacking = false;
    }

    private void CheckRaycast(Vector3 direction)
    {
        // Up and down casts use verticalDist and side casts use horizontalDist, matching how far
        // attack moves that way, so the trap fires only when the player is within its reach.
        float raycastLength = verticalDist;
        if (direction == Vector3.left || direction == Vector3.right)
        {
            raycastLength = horizontalDist;
        }

        Debug.DrawRay(transform.position, direction * raycastLength, Color.red);
        RaycastHit hit;
        if (Physics.Raycast(transform.position, direction, out hit, raycastLength))
        {
            if (hit.collider.gameObject.tag == "Player")
            {
                StartCoroutine(attack(direction));
            }
        }
    }
}
