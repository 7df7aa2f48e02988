/*
 * When a Player-tagged collider enters, assigns a random clip to the source and plays it,
 * restarting any sound already playing.
 */
using UnityEngine;

public class PlaySoundOnTrigger : MonoBehaviour
{
    public AudioSource myAudio;
    public AudioClip[] audioClipArray;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            myAudio.clip = audioClipArray[Random.Range(0, audioClipArray.Length)];
            myAudio.Play();
        }
  
    }
}
