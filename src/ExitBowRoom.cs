/*
 * Moves the player out of the bow room on contact by the Player tag. It uses the same one-second
 * fade steps as entering, but ends outside the room facing right, with 2D mode turned off.
 */
using System.Collections;
using UnityEngine;

public class ExitBowRoom : MonoBehaviour
{
    public Sprite facingRightSprite;
    private GameControl gameController;
    private ArrowKeyMovement arr_key_movement;

    private void Start()
    {
        gameController = GameControl.instance;
        arr_key_movement = FindObjectOfType<ArrowKeyMovement>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            StartCoroutine(teleportPlayerOut(other));
        }
    }

    IEnumerator teleportPlayerOut(Collider other)
    {
        // Control stays off for all three seconds, so the player can't walk during the fade or the
        // jump.
        arr_key_movement.playerCanControl = false;
        gameController.cameraFadeIn();
        
        // camera is(23.5, 62, -10)
        // player is (22, 58, 0)
        yield return new WaitForSeconds(1);  
        Camera.main.transform.position = new Vector3(23.5F, 62f, -10);
        other.transform.position = new Vector3(22f, 58f, 0);
        
        other.GetComponent<SpriteRenderer>().sprite = facingRightSprite;
        
        yield return new WaitForSeconds(1);
        gameController.cameraFadeOut();
        yield return new WaitForSeconds(1);
        arr_key_movement.playerCanControl = true;
        // Mode2d is cleared only after the fades, so the movement mode changes at the same moment
        // control returns.
        arr_key_movement.Mode2d = false;
    }
}
