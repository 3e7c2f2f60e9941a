/*
 * Tracks health for the player and for enemies, and reacts to every change made through
 * AlterHealth. Each call flashes the AnimateDamage component and plays a hit sound, whether the
 * delta is negative or positive. Health at or below zero picks a death path by tag. While god mode
 * is on, Update refills a Player's health every frame.
 */
using UnityEngine;

[RequireComponent(typeof(AnimateDamage))]
public class HasHealthRework : MonoBehaviour
{
    [SerializeField]
    private float health = 12;

    [SerializeField]
    private float maxHealth = 12;
    [SerializeField]
    private bool destroyOnNoHealth = true;

    [SerializeField]
    private float invincibilityTime = 0.5f;

    public AudioClip enemy_hit;
    public AudioClip player_hit;
    public AudioClip enemy_die;
    public AudioClip player_die;

    private void Update(){
        if(GameControl.god_mode &&  gameObject.tag == "Player"){
            health = maxHealth;
        }
    }
    /// <summary>
    /// Health is not clamped to maxHealth. Example: 12 with delta -14 gives -2, which takes a death
    /// branch. For a Player only the death sound and animation run, and the object stays.
    /// </summary>
    public void AlterHealth(float delta){
        health += delta;


        if(health <= 0){
            if(gameObject.tag == "Player")
            {
                    AudioSource.PlayClipAtPoint(player_die, Camera.main.transform.position);
                    gameObject.GetComponent<PlayerAnimation>().Death();
            }
            else if (gameObject.tag == "aquamentas"){
                gameObject.GetComponent<DropExtraHeart>().dropExtraHeart();
                // Destroy takes effect after the current frame, so the flash and hit sound below
                // still run.
                Destroy(gameObject);
            }
            else if(destroyOnNoHealth){
                AudioSource.PlayClipAtPoint(enemy_die, Camera.main.transform.position);
                CollectibleDropper dropper = GetComponent<CollectibleDropper>();
                if(dropper){dropper.DropItem();}
                KeyDropper keyDropper = GetComponent<KeyDropper>();
                if(keyDropper){keyDropper.DropKey();}
                Destroy(gameObject);
            }
        }

        AnimateDamage damage = GetComponent<AnimateDamage>();
        if(damage){
            damage.Flash(invincibilityTime);
        }

         if(gameObject.tag == "Player")
        {
                AudioSource.PlayClipAtPoint(player_hit, Camera.main.transform.position);
        }
        else
        {
            AudioSource.PlayClipAtPoint(enemy_hit, Camera.main.transform.position);
        }
    }

    public float GetHealth(){
        return health;
    }

    public float GetMaxHealth(){
        return maxHealth;
    }

    public void IncreaseMaxHealth(){
        // Example: a max of 12 becomes 16, and health is refilled to 16.
        maxHealth += 4;
        health = maxHealth;
    }
}
