/*
 * Fades an AudioSource linearly over FadeTime seconds using coroutines. Fading out stops playback
 * at silence, and fading in rises from zero to FinalClipVolume.
 */
using System.Collections;
using UnityEngine;

public class AudioSourceFader : MonoBehaviour
{ 
    public AudioSource audioSource;
    public int FadeTime;
    public float FinalClipVolume;
 

    public void StartFadeOut()
    {
       StartCoroutine(FadeOut());
    }

    private IEnumerator FadeOut()
    {
        float startVolume = audioSource.volume;

        while (audioSource.volume > 0)
        {
            // For example, a start volume of 0.8 with FadeTime 2 drops 0.4 per second. The last
            // step can pass below zero, which is why the volume is reset afterwards.
            audioSource.volume -= startVolume * Time.deltaTime / FadeTime;

            yield return null;
        }

        audioSource.Stop();
        audioSource.volume = 0;
    }

    public void StartFadeIn()
    {
        StartCoroutine(FadeIn());
    }

    private IEnumerator FadeIn()
    {
        audioSource.volume = 0;

        while (audioSource.volume < FinalClipVolume)
        {
            audioSource.volume += FinalClipVolume * Time.deltaTime / FadeTime;

            yield return null;
        }

        // This pins the volume to the target after the final step overshoots it.
        audioSource.volume = FinalClipVolume;
    }
}
