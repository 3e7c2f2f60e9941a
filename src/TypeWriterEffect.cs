/*
 * Reveals fullText one character at a time on a TextMeshPro label, playing a sound at each step.
 * When the text is complete, control returns to the player.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TypeWriterEffect : MonoBehaviour
{
    public float delay = 0.1f;
    public string fullText;
    private string currentText = "";
    public TextMeshPro text;
    public AudioClip text_appearing_audio_clip;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<TextMeshPro>();
        text.text = "";
        
    }

    public void showText(){
        StartCoroutine(playText());
    }
    IEnumerator playText(){
        // The loop runs Length plus one times, starting with an empty string. Example: "Hi" shows
        // "", "H", then "Hi", taking 0.3 seconds at the default delay.
        for (int i = 0; i <= fullText.Length; i++){  
            currentText = fullText.Substring(0, i);
            text.text = currentText;
            AudioSource.PlayClipAtPoint(text_appearing_audio_clip, Camera.main.transform.position);
            yield return new WaitForSeconds(delay);
        }
        ArrowKeyMovement am = FindObjectOfType<ArrowKeyMovement>();
        am.playerCanControl = true;

    }

    public void resetText(){
        currentText = "";
        text.text = currentText;
    }
}
