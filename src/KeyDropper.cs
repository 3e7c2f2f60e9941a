using UnityEngine;

public class KeyDropper : MonoBehaviour
{
    [SerializeField]
    private GameObject keyPrefab;

    public void DropKey()
    {
        Instantiate(keyPrefab, transform.position, Quaternion.identity);
    }
}
