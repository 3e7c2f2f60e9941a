/*
 * Shows the old man, the fire and a typed message a short while after the player enters this
 * trigger. The next entry hides and clears them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnOldManRoom : MonoBehaviour
{
    public GameObject oldMan;
    private bool inRoom;
    public GameObject fire;
    public GameObject text;
    private TypeWriterEffect textEffect;
    private RoomTransition2 rt;
    // Start is called before the first frame update
    void Start()
    {
        textEffect = text.GetComponent<TypeWriterEffect>();
        rt = FindObjectOfType<RoomTransition2>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player")){
            // Each entry flips inRoom, so odd-numbered entries spawn the scene and even-numbered
            // ones clear it.
            inRoom = !inRoom;
            if(inRoom){
                StartCoroutine(SpawnOldMan());
            }else{
                oldMan.SetActive(false);
                fire.SetActive(false);
                textEffect.resetText();
                text.SetActive(false);
            }
        }
    }

    private IEnumerator SpawnOldMan(){
        yield return new WaitForSeconds(2.5f);
        oldMan.SetActive(true);
        fire.SetActive(true);
        text.SetActive(true);
        textEffect.showText();
        
    }
}
