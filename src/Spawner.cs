/*
 * On the first Spawn call, creates one prefab in the room that holds this spawner. Every later
 * call toggles that spawned group between frozen and moving. Freezing disables each Movement
 * component found under the spawned object, and unfreezing enables them again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField]
    private GameObject spawnPrefab;
    [SerializeField]
    private Vector3 spawnPos;
    [SerializeField]
    private float spawnDelay = 1f;
    private bool hasBeenSpawned;
    private bool roomFrozen;
    private GameObject spawned;

    public void Spawn(){

        if(!hasBeenSpawned){
            StartCoroutine(FillRoom());
        }else{
            //toggle 
            if(!roomFrozen){
                FreezeRoom();
            }else{
                UnFreezeRoom();
            }
        }
        
    }
    private IEnumerator FillRoom(){
        // The serialized delay is overwritten here, so the wait is always 2 seconds.
        spawnDelay = 2f;
        yield return new WaitForSeconds(spawnDelay);
        spawned = Instantiate(spawnPrefab, Vector3.zero, Quaternion.identity);
        // The object is placed under the spawner's parent at its local origin, whatever position
        // Instantiate used.
        spawned.transform.parent = transform.parent;
        spawned.transform.localPosition = Vector3.zero;
        hasBeenSpawned = true;
    }

    public void FreezeRoom(){
        Debug.Log(spawnPrefab.name);
        Movement[] objectMovements = spawned.GetComponentsInChildren<Movement>();
        foreach(Movement m in objectMovements){
            m.enabled = false;
        }
        roomFrozen = true;
    }

    public void UnFreezeRoom(){
        Debug.Log(spawnPrefab.name);
        Movement[] objectMovements = spawned.GetComponentsInChildren<Movement>();
        foreach(Movement m in objectMovements){
            m.enabled = true;
        }
        roomFrozen = false;
    }
}
