/*
 * Plays hover, open and click clips as one-shots on one shared source, so a new sound does not cut
 * off one still playing.
 */
using UnityEngine;

public class UIsounds : MonoBehaviour
{
    public AudioSource myAudioSource;
    public AudioClip hoverSound;
    public AudioClip openSound;
    public AudioClip clickSound;

    public void PlayHoverSound()
    {
        myAudioSource.PlayOneShot(hoverSound);
    }

    public void PlayOpenSound()
    {
        myAudioSource.PlayOneShot(openSound);
    }

    public void PlayClickSound()
    {
        myAudioSource.PlayOneShot(clickSound);
    }
}
