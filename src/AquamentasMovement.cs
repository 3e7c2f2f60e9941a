/*
 * Paces an object along x within one unit either side of where it started. Each time it arrives it
 * picks a new random target and glides there at 0.5 units per second.
 */
using System.Collections;
using UnityEngine;

public class AquamentasMovement : MonoBehaviour
{
    private Vector3 minPos;
    private Vector3 maxPos;
    private bool moving;
    
    void Start()
    {
        minPos = transform.position;
        minPos.x -= 1;
        
        maxPos = transform.position;
        maxPos.x += 1;
    }

    void Update()
    {
        if (!moving)
        {
            float randomXPos = Random.Range(minPos.x, maxPos.x);
            // The draw is repeated until the target is at least 0.1 away, so every move is a
            // visible one; the range is two units wide, so this ends quickly.
            while (Mathf.Abs(randomXPos - transform.position.x) < 0.1f)
            {
                randomXPos = Random.Range(minPos.x, maxPos.x);
            }

            StartCoroutine(moveToPos(randomXPos));
        }
    }
    
    IEnumerator moveToPos(float randomXPos)
    {
        moving = true;

        // Only x changes, so y and z keep their current values.
        Vector3 targetPos = transform.position;
        targetPos.x = randomXPos;

        while (Vector3.Distance(targetPos, transform.position) > 0.01f)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * 0.5f); 
            yield return null;
        }
        transform.position = targetPos;
        moving = false;
    }
}
