/*
 * Turns held keys each frame into the Rigidbody's velocity, so physics resolves collisions, and on
 * Z makes every Weapon on the object or its children attack toward where the player last moved.
 * That last move is kept as a string, which getDirection returns.
 */
using UnityEngine;

/// <summary>
/// Moves the player with the arrow keys or WASD through its Rigidbody, so walls stop it, and uses
/// its items on Z.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class ArrowKeyMovement : MonoBehaviour
{
    public float movement_speed = 4f;
    public bool playerCanControl = true;
    // Side-view mode: up and down are obeyed only while haveVerticalMovement is set.
    public bool Mode2d;
    public bool haveVerticalMovement = true;
    private string direction = "up";
    private Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        Vector3 velocity = Vector3.zero;
        if (playerCanControl)
        {
            bool vertical = !Mode2d || haveVerticalMovement;
            // Only the first held key in the order right, left, up, down counts, so there are no
            // diagonals: holding D and W gives (1,0,0) times 4, moving right at speed 4.
            if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) { velocity = Vector3.right; direction = "right"; }
            else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) { velocity = Vector3.left; direction = "left"; }
            else if (vertical && (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))) { velocity = Vector3.up; direction = "up"; }
            else if (vertical && (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))) { velocity = Vector3.down; direction = "down"; }

            if (Input.GetKeyDown(KeyCode.Z))
            {
                // Any string other than up, down or left maps to Right.
                Direction facing = direction == "up" ? Direction.Up : direction == "down" ? Direction.Down : direction == "left" ? Direction.Left : Direction.Right;
                foreach (Weapon weapon in GetComponentsInChildren<Weapon>())
                {
                    weapon.Attack(facing);
                }
            }
        }
        // Velocity starts at zero each frame, so with no key held or control off the player stops
        // at once.
        rb.velocity = velocity * movement_speed;
    }

    public Vector3 getCurPos()
    {
        return transform.position;
    }

    public void setCurPos(Vector3 pos)
    {
        transform.position = pos;
    }

    public string getDirection()
    {
        return direction;
    }
}
