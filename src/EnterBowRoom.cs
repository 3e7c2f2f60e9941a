/*
 * Moves the player into the bow room when an object tagged Player enters the trigger. Control is
 * turned off and the camera fades; after one second the camera and player jump to fixed spots and
 * the player faces down; after the fade back, control returns in 2D mode.
 */
using System.Collections;
using UnityEngine;

public class EnterBowRoom : MonoBehaviour
{
    public Sprite facingDownSprite;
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
            StartCoroutine(teleportPlayerIn(other));
        }
    }

    IEnumerator teleportPlayerIn(Collider other)
    {
        arr_key_movement.playerCanControl = false;
        gameController.cameraFadeIn();
        
        yield return new WaitForSeconds(1);        
        // The camera and player positions are fixed values for this room and must change together.
        Camera.main.transform.position = new Vector3(23.5F, 72.74f, -10);
        other.transform.position = new Vector3(18.55F, 75.18f, 0);

        other.GetComponent<SpriteRenderer>().sprite = facingDownSprite;

        yield return new WaitForSeconds(1);
        gameController.cameraFadeOut();
        yield return new WaitForSeconds(1);
        arr_key_movement.playerCanControl = true;
        arr_key_movement.Mode2d = true;
    }
}
