using UnityEngine;

public class CollectibleDropper : MonoBehaviour
{
    [SerializeField]
    private GameObject[] collectibles;
    [SerializeField]
    private float dropChance = 0.5f;

    /// <summary>
    /// With dropChance, leaves one of the collectibles, picked at random, where this object stands.
    /// </summary>
    public void DropItem()
    {
        if (collectibles.Length > 0 && Random.Range(0f, 1f) < dropChance)
        {
            Instantiate(collectibles[Random.Range(0, collectibles.Length)], transform.position, Quaternion.identity);
        }
    }
}
