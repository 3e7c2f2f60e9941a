/*
 * Burns an object when a collider tagged fire enters its trigger. It spawns fire and light
 * effects, waits timeBeforeBurnt, removes them and destroys the object. If isSpecial is set, it
 * first drops an extra heart half a unit above itself.
 */
using System.Collections;
using UnityEngine;

public class CanBurn : MonoBehaviour
{
    [SerializeField] private float timeBeforeBurnt;

    [SerializeField] private GameObject firePrefab;
    [SerializeField] private GameObject illuminationPrefab;
    public GameObject extraHeartPrefab;
    public bool isSpecial;
    
    // this is for puzzle 8
    public GameObject audioSource;
    
    private bool isIgnited;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "fire")
        {
            // isIgnited stops repeated fire contact from spawning more flames.
            if (!isIgnited)
            {
                Debug.Log("lit");
                StartCoroutine(Ignite());
            }
        }
    }

    IEnumerator Ignite()
    {
        isIgnited = true;
        GameObject fire = Instantiate(firePrefab, transform.position, Quaternion.identity);
        GameObject illumination = Instantiate(illuminationPrefab, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(timeBeforeBurnt);
        Destroy(fire);
        Debug.Log("fire destroyed");
        Destroy(illumination);

        if (isSpecial)
        {
            Vector3 dropPos = transform.position;
            dropPos.y += 0.5f;
            // The audioSource object is then re-parented to this heart with its world position
            // kept, so it stays in place but moves with the heart.
            GameObject newExtraHeart = Instantiate(extraHeartPrefab, dropPos, Quaternion.identity);
            
            // for puzzle 8
            audioSource.transform.SetParent(newExtraHeart.transform, true);
        }
        
        Destroy(gameObject);
    }
}
