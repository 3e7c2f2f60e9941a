/*
 * Keeps the player's torch beside the player on the side the player faces, and shrinks its light
 * mask over burnOutDuration. When the mask runs out, the player dies and the torch is destroyed.
 * Standing in a fireSource trigger restarts the burnout every physics step, which keeps the light
 * full. Pause stops the burnout and hides the light, and Resume refuels it. The Attack and
 * HandleCollision overrides do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Torch : Weapon
{
    private ArrowKeyMovement player;
    private PlayerAnimation anim;
    private SpriteMask illumination;
    private ParticleSystem fire;
    [SerializeField]
    private float burnOutDuration = 10f;

    [SerializeField]
    private float visibilityLossRate = 0.2f;

    [SerializeField]
    private Vector3 up, down, left, right;
    private float originalMaskSize;
    private Coroutine burnout;
    // Update is called once per frame
    void Update()
    {
        string direction = player.getDirection();
        if(direction == "up"){
            transform.localPosition = up;
            transform.rotation = Quaternion.identity;

        }else if(direction == "down"){
            transform.localPosition = down;
            transform.rotation = new Quaternion(0, 0, 180, 0);
        }else if(direction == "left"){
            transform.localPosition = left;
            transform.rotation = Quaternion.identity;
        }else if(direction == "right"){
            transform.localPosition = right;
            transform.rotation = Quaternion.identity;
        }else{
            // An unrecognised direction uses the up offset but keeps the current rotation.
            transform.localPosition = up;
        }
    }

    public override void Attack(Direction direction)
    {
        
    }
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<ArrowKeyMovement>();
        anim = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerAnimation>();
        illumination = GetComponentInChildren<SpriteMask>();
        fire = GetComponentInChildren<ParticleSystem>();
        // visibilityLossRate works only as an on or off switch; ShrinkMask never reads its value.
        if(visibilityLossRate != 0){
            burnout = StartCoroutine(ShrinkMask());
        }
    }

    public override void HandleCollision(GameObject collidedWith, GameObject weaponObject){
        
    }

    IEnumerator ShrinkMask(){
        float elapsedTime = 0;
        // The starting size is read from the mask each time this starts. That is why ReFuel
        // restores the full scale before starting a new run.
        originalMaskSize = illumination.transform.localScale.x;
        while(elapsedTime < burnOutDuration){
            //lerp the mask size from originalMaskSize down to 0 over burnOutDuration
            float newSize = Mathf.Lerp(originalMaskSize, 0f, elapsedTime / burnOutDuration);
            illumination.transform.localScale = new Vector3(newSize, newSize * 2, 0);
            yield return null;
            elapsedTime += Time.deltaTime;
        }
        anim.Death();
        Destroy(gameObject);
    }

    private void ReFuel(){
        // A torch without burnout keeps its light as it is.
        if(visibilityLossRate == 0) return;
        illumination.transform.localScale = new Vector3(originalMaskSize, originalMaskSize * 2, 0);
        burnout = StartCoroutine(ShrinkMask());
    }


    void OnTriggerStay(Collider collision) //the free fuel can be on top of the torch for continuous burnout
    {
        // Check if the collision is with the trigger zone that provides a free fuel.
        if (collision.gameObject.tag == "fireSource")
        {
            handleOnTrigger();
        }
    }

    public void handleOnTrigger(){
        // The running burnout must stop first, or two coroutines would shrink the mask at once.
        StopCoroutine(burnout);
        ReFuel();
    }

    public void Pause(){
        StopCoroutine(burnout);
        illumination.enabled = false;
        fire.Stop();
    }

    public void Resume(){
        fire.Play();
        illumination.enabled = true;
        ReFuel();
    }
}
