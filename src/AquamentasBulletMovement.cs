/*
 * Moves a bullet in a straight line at moveSpeed units per second once moveBullet has set its
 * heading; until then the heading is zero and the bullet stays still.
 */
using UnityEngine;

public class AquamentasBulletMovement : MonoBehaviour
{
    public float moveSpeed = 3f; 
    private Vector3 moveDirection = Vector3.zero;

    void Update()
    {
        // Move the object
        if (moveDirection != Vector3.zero)
        {
            transform.position += moveDirection * moveSpeed * Time.deltaTime;
        }
    }

    public void moveBullet(string dir, Vector3 playerPos)
    {
        // The aim runs from the spawn point toward playerPos; "0" and "1" rotate it 45 degrees
        // about z either way, and any other value leaves it straight.
        moveDirection = (playerPos - transform.position).normalized;
        
        if (dir == "0")
        {
            moveDirection = Quaternion.Euler(0f, 0f, 45f) * moveDirection; 
        }
        else if (dir == "1")
        {
            moveDirection = Quaternion.Euler(0f, 0f, -45f) * moveDirection; 
        }
    }
}
