using UnityEngine;

public enum Direction { Up, Down, Left, Right }

/// <summary>
/// An item that attacks in a direction and is told what its objects touch.
/// </summary>
public abstract class Weapon : MonoBehaviour
{
    public abstract void Attack(Direction direction);

    public abstract void HandleCollision(GameObject collidedWith, GameObject weaponObject);

    public virtual bool InUse { get; set; }

    public virtual bool FreezeWhenAttacking => false;
}
