/*
 * Moves an object launched by a Weapon by setting its transform directly each frame: along a fixed
 * offset, toward a stored target point, or back to its parent, which is its home. The shared
 * goingHome flag links these routines. GoToHome raises it, which ends a running MoveDirection loop
 * at its next check, and clears it on arrival. Arrival releases the Weapon and then destroys this
 * object unless destroyWhenHome is off. Trigger contacts with anything other than the home are
 * passed to the Weapon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class FlyingObject : Movement
{
    [SerializeField]
    Vector3 targetPosition;
    [SerializeField]
    private float movementSpeed = 5.0f;
    [SerializeField]
    private bool destroyWhenHome = true;
    public GameObject goriya;
    private Weapon weapon;
    Transform homeTransform;

    bool goingHome;

    [SerializeField]
    private Rigidbody rb;
    void Start()
    {
        weapon = GetComponentInParent<Weapon>(); // all weapons are children of their 'home'
        rb = GetComponent<Rigidbody>();
        homeTransform = transform.parent;
    }

    public void MoveInDirection(Vector3 direction){
        StartCoroutine(MoveDirection(direction));
    }
    public void MoveToTargetPosition(){
        StartCoroutine(MoveToTarget());
    }


    public void GoHome(){
        StartCoroutine(GoToHome());
    }

    private IEnumerator MoveDirection(Vector3 direction){
        Vector3 targetPos = transform.position + direction;
        // targetPos is rebuilt from the current position every frame, so the remaining distance
        // always equals the length of direction. The object therefore keeps travelling until
        // goingHome is set. A direction of length 0.01 or less ends the loop at once.
        while(Vector3.Distance(targetPos, transform.position) > 0.01f && !goingHome){
            float movementAmount = movementSpeed * Time.deltaTime;

            Vector3 newPosition = Vector3.MoveTowards(transform.position, targetPos, movementAmount);

            transform.position = newPosition;
            targetPos = transform.position + direction;
            yield return null;
        }
        
    }
    private IEnumerator MoveToTarget(){
        rb.velocity = Vector3.zero;
        // The target is copied once, so a SetTargetPosition call during the flight does not
        // redirect it.
        Vector3 targetPos = targetPosition;

        while(Vector3.Distance(targetPos, transform.position) > 0.01f){
            float movementAmount = movementSpeed * Time.deltaTime;

            Vector3 newPosition = Vector3.MoveTowards(transform.position, targetPos, movementAmount);

            transform.position = newPosition;
            yield return null;

        }
    }
    private IEnumerator GoToHome(){
        goingHome = true;
        rb.velocity = Vector3.zero;
        // The home position is read once, so if the home moves during the return the object stops
        // at the old spot.
        Vector3 targetPos = homeTransform.position;
        while(Vector3.Distance(targetPos, transform.position) > 0.01f){
            transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * movementSpeed);
            yield return null;
        }
        targetPos = homeTransform.position;
        if(weapon){
            weapon.InUse = false;
            if(weapon.FreezeWhenAttacking){
                Movement move = weapon.GetComponent<Movement>();
                if(move){move.enabled = true;}    
            }
           
        }
        goingHome = false;
        if (destroyWhenHome){ 
            Destroy(this.gameObject); // default
            yield break;
        }
    }
    private void OnTriggerEnter(Collider other) {
        if(other.gameObject == transform.parent.gameObject) return; // dont collide with its home

        if(weapon){weapon.HandleCollision(other.gameObject, gameObject);}
    }
    public void SetTargetPosition(Vector3 pos){
        targetPosition = pos;
    }
    public bool IsAtTargetPosition(){
        // Uses the same 0.01 tolerance as the movement loops.
        return Vector3.Distance(targetPosition, transform.position) < 0.01f;
    }
}
