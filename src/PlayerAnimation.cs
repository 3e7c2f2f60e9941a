using UnityEngine;

public class PlayerAnimation : MonoBehaviour
{
    [SerializeField]
    private Sprite deathSprite;

    /// <summary>
    /// The player stops answering the keys and shows its death sprite.
    /// </summary>
    public void Death()
    {
        GetComponent<ArrowKeyMovement>().playerCanControl = false;
        GetComponent<SpriteRenderer>().sprite = deathSprite;
    }
}
