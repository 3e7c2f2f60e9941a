using UnityEngine;

/// <summary>
/// Plays a warning every 30 frames while health is 4 or less.
/// </summary>
public class LowHealthSound : MonoBehaviour
{
    private HasHealthRework hasHealth;
    public AudioClip low_health_audio_clip;
    private int count;

    // Start is called before the first frame update
    void Start()
    {
        hasHealth = GetComponent<HasHealthRework>();
    }

    // Update is called once per frame
    void Update()
    {
        count += 1;
        // count cycles 0 to 29, so the clip plays once per 30 frames; the interval in seconds
        // depends on frame rate.
        if(count == 30){
            count = 0;
        }
        if(hasHealth != null && hasHealth.GetHealth() <= 4 && count == 0){
            AudioSource.PlayClipAtPoint(low_health_audio_clip, Camera.main.transform.position);
        }
    }
}
