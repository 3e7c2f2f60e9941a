/*
 * Throws a boomerang that keeps homing on the thrower. Attack either throws at once or, with
 * freezeWhenAttacking set, disables Movement, waits delayBeforeAttack and then throws. Throw
 * spawns a single FlyingObject as a child, one unit out in the throw direction, and launches it.
 * While thrown is true, each Update retargets the boomerang on this object's position, and
 * HandleCollision sends it home when it touches anything other than itself or the thrower.
 */
using System.Collections;
using UnityEngine;

[DisallowMultipleComponent]
public class Boomerang : Weapon
{
    [SerializeField] private GameObject boomerangPrefab;
    [SerializeField] private bool freezeWhenAttacking = true;
    [SerializeField] private float delayBeforeAttack = 0.3f;
    public AudioClip shoot_boomerang_audio_clip;
    private FlyingObject boomerang;
    private bool thrown;

    private void Update()
    {
        if (InUse)
        {
            // The target is refreshed every frame, so the boomerang follows the thrower's current
            // position.
            boomerang.SetTargetPosition(transform.position);
        }
    }

    public override bool InUse
    {
        get => thrown;
        set
        {
            if (thrown != value)
            {
                thrown = value;
            }
        }
    }

    public override bool FreezeWhenAttacking => freezeWhenAttacking;

    public override void Attack(Direction direction)
    {
        if (freezeWhenAttacking)
        {
            StartCoroutine(Freeze(direction));
        }
        else
        {
            if (direction == Direction.Up)
            {
                Throw(Vector3.up);
            }

            if (direction == Direction.Down)
            {
                Throw(Vector3.down);
            }

            if (direction == Direction.Left)
            {
                Throw(Vector3.left);
            }

            if (direction == Direction.Right)
            {
                Throw(Vector3.right);
            }
        }
    }

    private IEnumerator Freeze(Direction direction)
    {
        GetComponent<Movement>().enabled = false;
        yield return new WaitForSeconds(delayBeforeAttack);

        if (direction == Direction.Up)
        {
            Throw(Vector3.up);
        }

        if (direction == Direction.Down)
        {
            Throw(Vector3.down);
        }

        if (direction == Direction.Left)
        {
            Throw(Vector3.left);
        }

        if (direction == Direction.Right)
        {
            Throw(Vector3.right);
        }
    }

    public void Throw(Vector3 direction)
    {
        // A new boomerang is spawned only if none exists, so a throw while one is out reuses the
        // existing one.
        if (!boomerang)
        {
            thrown = true;
            GameObject obj = Instantiate(boomerangPrefab, transform.position, Quaternion.identity);
            // Parenting to the thrower makes the spawned object move with it.
            obj.transform.parent = transform;
            // the gameObject starts where it was
            obj.transform.position += direction;
            boomerang = obj.GetComponent<FlyingObject>();
        }

        // Both the sound and the launch need the audio clip; if it isn't set, the spawned
        // boomerang is not sent moving.
        if (boomerang && shoot_boomerang_audio_clip)
        {
            AudioSource.PlayClipAtPoint(shoot_boomerang_audio_clip, Camera.main.transform.position);
            boomerang.MoveInDirection(direction);
        }
    }

    public override void HandleCollision(GameObject collidedWith, GameObject weaponObject)
    {
        Debug.Log(boomerang);
        Debug.Log(collidedWith);
        // Touches with the boomerang itself or with the thrower are ignored, so it doesn't turn
        // back as soon as it is thrown.
        if (collidedWith != weaponObject && collidedWith != gameObject)
        {
            Debug.Log(collidedWith.name);
            boomerang.GoHome();
        }
    }
}
