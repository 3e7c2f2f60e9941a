using UnityEngine;

/// <summary>
/// Calls Spawn on the Spawner above it when the player enters.
/// </summary>
public class SpawnTrigger : MonoBehaviour
{
    private Spawner spawner;
    // Start is called before the first frame update
    void Start()
    {
        spawner = GetComponentInParent<Spawner>(); // it's always either big fairies, or goriyas. Both's parent should be spawner with spawn method
    }

    void OnTriggerEnter(Collider other)
    {
        // Matches on the object name "Player", not the tag.
        if(other.gameObject.name == "Player"){
            Debug.Log("player arrived");
            Debug.Log(spawner.transform.parent.name);
            spawner.Spawn(); // spawn when somebody enters the room.
        }
    }
}
