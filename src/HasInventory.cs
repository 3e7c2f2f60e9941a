using UnityEngine;

public class HasInventory : MonoBehaviour
{
    [SerializeField]
    private int bombs;

    public int GetBombs()
    {
        return bombs;
    }

    public void UseBombs()
    {
        bombs--;
    }
}
