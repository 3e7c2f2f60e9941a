using UnityEngine;

public class DropExtraHeart : MonoBehaviour
{
    public GameObject extraHeart;

    /// <summary>
    /// Spawns one heart at this object's position. Nothing here keeps a reference to it.
    /// </summary>
    public void dropExtraHeart()
    {
        // the animation script will autmoatically destroy the extraHeart game obj when 5 secs pass
        Instantiate(extraHeart, transform.position, Quaternion.identity);
    }
}
