using UnityEngine;

/// <summary>
/// Plays a random clip after a random delay of MinRandomTime to MaxRandomTime seconds, then
/// repeats.
/// </summary>
public class RandomizeAmbienceSFX : MonoBehaviour
{
    public AudioSource myAudio;
    public AudioClip[] audioClipArray;

    public float MinRandomTime = 3f;
    public float MaxRandomTime = 50f;

    bool audioPlaying;


    // Start is called before the first frame update
    void Start()
    {
        myAudio = this.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        if (!myAudio.isPlaying)
        {
            myAudio.clip = audioClipArray[Random.Range(0, audioClipArray.Length)];
            // isPlaying is already true during the scheduled delay, so a new clip is not queued
            // every frame.
            myAudio.PlayDelayed(Random.Range(MinRandomTime, MaxRandomTime));
        }
        
    }
}
