/*
 * Scrolls the camera to a neighbouring room when the player enters this trigger, then walks the
 * player into the new room. The coroutine removes player control and pauses the torch, then pans
 * the camera by a fixed room size. It then moves the player a short fixed step at the player's own
 * speed, and restores control and the torch. The static isTriggering flag is shared by every
 * instance, so while one transition runs, entries into every other transition trigger are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoomTransition2 : MonoBehaviour
{
    /// <summary>
    /// Static, so setIsTriggering and getIsTriggering read and write one value for every instance.
    /// </summary>
    private static bool isTriggering = false;
    [SerializeField]
    private float cameraMoveSpeed = 2.0f;
    private ArrowKeyMovement arrowKeyMovement;
    [SerializeField]
    private string transitionDirection; // "right", "left", "up", anything else means down

    // Start is called before the first frame update
    void Start()
    {
        arrowKeyMovement = FindObjectOfType<ArrowKeyMovement>();
    }

    public void setIsTriggering(bool val){
        isTriggering = val;
    }
    public bool getIsTriggering(){
        return isTriggering;
    }
    private void OnTriggerEnter(Collider other)
    {
        if(isTriggering) return;
        if(other.CompareTag("Player"))
        {               
            StartCoroutine(doRoomTransition());
        }
    }
    IEnumerator doRoomTransition()
    {
        isTriggering = true;

        if(arrowKeyMovement){
            arrowKeyMovement.playerCanControl = false;

            Torch torch = arrowKeyMovement.GetComponentInChildren<Torch>();

            if(torch){torch.Pause();}
        }
        Vector3 target_camera_pos = Camera.main.transform.position;
        Vector3 target_player_pos = arrowKeyMovement.getCurPos();
        if(transitionDirection == "right"){
            // A horizontal move shifts the camera 16 units and a vertical one 11. At the default
            // cameraMoveSpeed of 2, a sideways pan takes 8 seconds.
            target_camera_pos.x += 16;
            target_player_pos.x += 2.5f; //adjust to be in the front of the givenTrigger.
            
        }else if(transitionDirection == "left"){
            target_camera_pos.x -= 16;
            target_player_pos.x -= 2.5f;
            
        }else if(transitionDirection == "up"){
            target_camera_pos.y += 11;
            target_player_pos.y += 1.8f;
            
        } else {
            target_camera_pos.y -= 11;
            target_player_pos.y -= 2.4f;
        }
        
        while (Vector3.Distance(Camera.main.transform.position, target_camera_pos) > 0.01f){
            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position,target_camera_pos,Time.deltaTime * cameraMoveSpeed);
            yield return null;
        }
        // Snapping removes the small residual left by the 0.01 tolerance.
        Camera.main.transform.position = target_camera_pos;
        // now move the player

        while(Vector3.Distance(arrowKeyMovement.getCurPos(), target_player_pos) > 0.01f){
            arrowKeyMovement.setCurPos(Vector3.MoveTowards(arrowKeyMovement.getCurPos(), target_player_pos, Time.deltaTime * arrowKeyMovement.movement_speed));
            yield return null;
        }
        arrowKeyMovement.setCurPos(target_player_pos);
        Debug.Log("here");
        if(arrowKeyMovement){
            arrowKeyMovement.playerCanControl = true;

            Torch torch = arrowKeyMovement.GetComponentInChildren<Torch>();
            // Resume refuels a burning torch, so it returns at full size after each transition.
            if(torch){torch.Resume();}
        }
        Debug.Log("here");
        isTriggering = false;
        yield return null;

    }
} 
