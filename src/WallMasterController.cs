/*
 * Spawns a Wallmaster near the player when WallMasterTrigger's static event reports the player
 * close to a wall. A spawn needs no live Wallmaster, fewer than eight made in total, and an ended
 * waitTime cooldown. The wall side fixes one coordinate, and the other is drawn at random near the
 * player's.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WallMasterController : MonoBehaviour
{
    public GameObject Wallmaster;
    public int waitTime = 10;
    private ArrowKeyMovement arr_key_movement;
    public string curWallmasterDir;
    private GameObject curWallmaster;
    private int countWallmaster = 0;
    private int maxWallmaster = 8;
    private bool waiting;

    // Start is called before the first frame update
    void Start()
    {        
        WallMasterTrigger.OnCloseToWall += handleCloseToWall;
        arr_key_movement = FindObjectOfType<ArrowKeyMovement>();        
    }

    void handleCloseToWall(string dir)
    {
        // A destroyed Wallmaster compares equal to null. countWallmaster only grows, so at most 8
        // spawn over the controller's lifetime.
        if (curWallmaster == null && countWallmaster < maxWallmaster && !waiting)
        {
            Vector3 pos = arr_key_movement.getCurPos(); // gets link position
            if (dir == "left")
            {
                pos.x = 65;

                do {
                    // Example: a player y of 37 gives a first draw between 35 and 40. The draw
                    // repeats only on an exact match with the player's y.
                    pos.y = Random.Range(pos.y - 2, pos.y + 3);
                } while (pos.y == arr_key_movement.getCurPos().y);
            }
            else if (dir == "right")
            {
                pos.x = 78;
                do {
                    pos.y = Random.Range(pos.y - 2, pos.y + 3);
                } while (pos.y == arr_key_movement.getCurPos().y);
                
            }
            else if (dir == "up")
            {
                pos.y = 42;

                do {
                    pos.x = Random.Range(pos.x - 2, pos.x + 3);
                } while (pos.x == arr_key_movement.getCurPos().x);
            }
            else // dir == "down"
            {
                pos.y = 34;
                do {
                    pos.x = Random.Range(pos.x - 2, pos.x + 3);
                } while (pos.x == arr_key_movement.getCurPos().x);
            }
            //as soon as link activates the collider with the wall, it instantiates 1 wallmaster in that corresponding room position
            curWallmaster = Instantiate(Wallmaster, pos, Quaternion.identity);
            // Set after Instantiate, yet still read in time by WallMasterAnim, whose Start runs
            // later.
            curWallmasterDir = dir;
            countWallmaster++;
            StartCoroutine(onWait(waitTime));
        }
    }
    IEnumerator onWait(int seconds){
        waiting = true;
        yield return new WaitForSeconds(seconds);
        waiting = false;
    }

}
