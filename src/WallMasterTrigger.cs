using UnityEngine;

/// <summary>
/// A trigger along a wall: tells the WallMasterController which wall the player came close to.
/// </summary>
public class WallMasterTrigger : MonoBehaviour
{
    public static event System.Action<string> OnCloseToWall;
    // "left", "right", "up" or "down"
    [SerializeField]
    private string wallDirection;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            OnCloseToWall?.Invoke(wallDirection);
        }
    }
}
