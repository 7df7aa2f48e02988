using UnityEngine;

/// <summary>
/// Whenever the source is idle, a random clip from the array is assigned to it and played.
/// </summary>
public class LoopAmbienceSFX : MonoBehaviour
{
    public AudioSource myAudio;
    public AudioClip[] audioClipArray;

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
                // An empty array makes Random.Range(0, 0) return 0, and that index throws.
                myAudio.clip = audioClipArray[Random.Range(0, audioClipArray.Length)];
                myAudio.Play();
        }
        
    }
}
