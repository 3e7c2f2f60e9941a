/*
 * Fires at random: each frame while no attack is running there is a one-in-two chance to start
 * one. An attack plays a sound, spawns three bullets aimed at the player's current position, and
 * then waits three seconds before the next attack is allowed.
 */
using System.Collections;
using UnityEngine;

public class AquamentasAttack : MonoBehaviour
{
    public GameObject aquamentasBullet;
    public AudioClip attack_audio_clip;
    private ArrowKeyMovement arr_key_movement;
    private bool attacking;
    
    void Start()
    {
        arr_key_movement = FindObjectOfType<ArrowKeyMovement>();        
    }

    // Update is called once per frame
    void Update()
    {
        if (!attacking)
        {
            // random attack
            if (Random.Range(0, 2) == 1)
            {
                StartCoroutine(doAttack());
            }            
        }
    }
    
    IEnumerator doAttack()
    {
        AudioSource.PlayClipAtPoint(attack_audio_clip, Camera.main.transform.position);
        attacking = true;
        for (int i = 0; i < 3; i++)
        {
            // 3 shots per attack
            GameObject curBullet = Instantiate(aquamentasBullet, transform.position, Quaternion.identity);
            // The loop index goes in as "0", "1" or "2"; AquamentasBulletMovement turns the first
            // two 45 degrees either way and sends the third straight.
            curBullet.GetComponent<AquamentasBulletMovement>().moveBullet(i.ToString(), arr_key_movement.getCurPos());
        }

        yield return new WaitForSeconds(3); // rate of attack
        attacking = false;
    }
}
