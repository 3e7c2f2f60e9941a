/*
 * Lets the player push a block one unit by touching its trigger and holding a direction for
 * pushTime seconds. Update adds to pushTimer only while the player both faces and presses along
 * the block's allowed axis. Reaching pushTime starts blockMoving, which slides the block and marks
 * it moved, so it never responds again. Moving block 0 sets the game's oldManRoomOpen flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovableBlockController : MonoBehaviour
{
    public int movableBlockNumber; // 0/1 where 0 is left right, 1 is up down, then anymore you can add at will
    public float moveSpeed = 5f;
    public float pushTime = 1f;
    public AudioClip open_door_audio_clip;

    private ArrowKeyMovement arrowKeyMovement;
    private GameControl gameController;
    private string dir = "up";
    private bool isTouching = false;
    private bool isMoving = false;
    private bool moved = false;
    private float pushTimer;

    private bool movingLeft = false, movingRight = false, movingUp = false, movingDown = false;


    void Start()
    {
        gameController = GameControl.instance;        
        arrowKeyMovement = FindObjectOfType<ArrowKeyMovement>();
        
    }

    void Update(){
        // No input is taken while the block slides or once it has moved.
        if(isMoving || moved) return;
        if(isTouching){
            updateDirections();
            // Block 0 accepts only left or right, and block 1 only up or down; any other number
            // never gains time. While touching without a matching key held, pushTimer keeps its
            // value instead of resetting.
            if((movableBlockNumber == 0 && ((movingLeft || movingRight))) || ((movableBlockNumber == 1) && (movingUp || movingDown)))
            {                
                if(arrowKeyMovement.getDirection() == dir){
                    pushTimer += Time.deltaTime;
                }  
                else{
                    dir = arrowKeyMovement.getDirection();
                    pushTimer = Time.deltaTime;
                }              
            }
            
        }else{
            pushTimer = 0f; // reset the timer when you stop pushing
        }
        // blockMoving sets isMoving before its first yield, so Update returns early from the next
        // frame and the coroutine starts only once.
        if(pushTimer >= pushTime)
        {
            //move the block
            StartCoroutine(blockMoving());
        }

    }

    private void updateDirections(){
        // The player must both face the direction and hold its arrow or letter key.
        movingLeft = arrowKeyMovement.getDirection() == "left"  && (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A));
        movingRight = arrowKeyMovement.getDirection() == "right" && (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D));
        movingUp = arrowKeyMovement.getDirection() == "up" && (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W));
        movingDown = arrowKeyMovement.getDirection() == "down" && (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S));

    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("ontriggerENTER");
        if(!moved && other.CompareTag("Player")){
            isTouching = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        Debug.Log("ontriggerEXIT");
        if(other.CompareTag("Player"))
        {
            isTouching = false;
        }
    }
    
    private IEnumerator blockMoving()
    {
        isMoving = true;
        AudioSource.PlayClipAtPoint(open_door_audio_clip, Camera.main.transform.position);
        Vector3 newPosition = transform.position;
        if(dir == "left"){
            newPosition.x -= 1;
        }else if(dir == "right"){
            newPosition.x += 1;
        }else if(dir == "up"){
            newPosition.y += 1;
        }else{
            newPosition.y -= 1;
        }
        while(Vector3.Distance(transform.position, newPosition) >= 0.001){
            transform.position = Vector3.MoveTowards(transform.position, newPosition, Time.deltaTime * moveSpeed);
            yield return null;
        }
        transform.position = newPosition;
        isMoving = false;
        moved = true;

        if(movableBlockNumber == 0){
            gameController.oldManRoomOpen = true;
        }
    }
}
