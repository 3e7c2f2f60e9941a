/*
 * Places a bomb when this weapon attacks. The root object must have a HasInventory whose bomb
 * count isn't zero; one bomb is spent and spawned, it is told to explode a second later, and
 * another bomb is allowed only after one more second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

public class BombController : Weapon
{
    public GameObject bombPrefab;

    private bool bombPlaced;
    public AudioClip drop_bomb_audio_clip;

    public override void Attack(Direction direction)
    {
        Debug.Log("placing bomb!");
        // bombPlaced blocks a new bomb for the full two seconds of PlaceBomb.
        if (!bombPlaced)
        {
            HasInventory playerInvent = transform.root.gameObject.GetComponent<HasInventory>();
            if (playerInvent != null)
            {
                if (playerInvent.GetBombs() != 0)
                {
                    playerInvent.UseBombs();
                    StartCoroutine(PlaceBomb());
                }
            }
            else
            {
                Debug.LogWarning("No bomb!");
            }
        }
    }

    private IEnumerator PlaceBomb()
    {
        bombPlaced = true;
        AudioSource.PlayClipAtPoint(drop_bomb_audio_clip, Camera.main.transform.position);
        GameObject bomb = Instantiate(bombPrefab, transform.position, Quaternion.identity);
        yield return new WaitForSeconds(1);
        bomb.GetComponent<BombExplodeController>().bombExploding();
        yield return new WaitForSeconds(1);
        bombPlaced = false;
    }

    /// <summary>
    /// Touches are ignored here; damage is dealt by BombExplodeController when the bomb goes off.
    /// </summary>
    public override void HandleCollision(GameObject collidedWith, GameObject weaponObject)
    {
    }
}
