/*
 * playSound plays a randomly chosen clip as a one-shot on the assigned source.
 */
using UnityEngine;


public class PlaySoundOnFrame : MonoBehaviour
{
    public AudioClip[] SoundsToPlay;

    public AudioSource source;

    void playSound()
    {

        var index = Random.Range(0, SoundsToPlay.Length);
        source.PlayOneShot(SoundsToPlay[index]);
    }
}
