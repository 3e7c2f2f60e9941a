/*
 * Defines a Weapon whose attack and collision handling both do nothing.
 */
using UnityEngine;

public class BombSpawner : Weapon
{
    public override void Attack(Direction direction)
    {
    }

    public override void HandleCollision(GameObject collidedWith, GameObject weaponObject)
    {
    }
}
