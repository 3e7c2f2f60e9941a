/*
 * Drives an enemy's Weapon from a coroutine that runs for the object's lifetime. After a random
 * pause it attacks in the direction reported by GridMove, then waits attackDelay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Weapon))]
public class HasWeapon : MonoBehaviour
{
    [SerializeField]
    private Weapon weapon;

    [SerializeField]
    private float attackDelay;
    // Start is called before the first frame update
    void Start()
    {
        weapon = GetComponent<Weapon>();
        StartCoroutine(UseWeapon());
    }


    private IEnumerator UseWeapon(){
        Debug.Log(transform.forward);
        while(true){
            // Random.Range with floats can return either end, so pauses fall between 2 and 4.5
            // seconds.
            float timeToNextAttack = UnityEngine.Random.Range(2.0f, 4.5f);
            yield return new WaitForSeconds(timeToNextAttack);
            if(!weapon.InUse){
                GridMove grid = GetComponent<GridMove>();
                // Only an exact match with one of the four unit vectors attacks. With no GridMove
                // or any other direction there is no attack, but the code still waits attackDelay.
                if(grid){
                    if(grid.dirOfMovement == Vector3.up){weapon.Attack(Direction.Up);}
                    if(grid.dirOfMovement == Vector3.down){weapon.Attack(Direction.Down);}
                    if(grid.dirOfMovement == Vector3.left){weapon.Attack(Direction.Left);}
                    if(grid.dirOfMovement == Vector3.right){weapon.Attack(Direction.Right);}
                }
                yield return new WaitForSeconds(attackDelay);
            }else{
                // While the weapon is busy, the loop waits one frame and then draws a fresh random
                // pause.
                yield return null;
            }
        }
    }

}
