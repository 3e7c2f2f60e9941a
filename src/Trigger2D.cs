/*
 * Turns off the player's vertical movement while the player is inside this trigger, and turns it
 * back on when the player leaves.
 */
using UnityEngine;

public class Trigger2D : MonoBehaviour
{
    private ArrowKeyMovement arr_key_movement;
    // Start is called before the first frame update
    void Start()
    {
        arr_key_movement = FindObjectOfType<ArrowKeyMovement>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player")){
            arr_key_movement.haveVerticalMovement = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Player")){
            arr_key_movement.haveVerticalMovement = true;
        }
    }
}
