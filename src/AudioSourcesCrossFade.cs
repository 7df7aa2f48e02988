/*
 * Cross-fades between two audio sources: each public method starts two coroutines at once, one
 * fading a source out from its current volume and one fading the other in from zero to
 * FinalClipsVolume, both over FadeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class AudioSourcesCrossFade : MonoBehaviour
{

    public AudioSource audioSource1;
    public AudioSource audioSource2;

    public float FadeTime;
    public float FinalClipsVolume;

    public void StartCrossFadeTo1()
    {
        StartCoroutine(FadeOut2());
        StartCoroutine(FadeIn1());
    }

    public void StartCrossFadeTo2()
    {
        StartCoroutine(FadeOut1());
        StartCoroutine(FadeIn2());
    }

    IEnumerator FadeOut2()
    {
        float startVolume = audioSource2.volume;

        while (audioSource2.volume > 0)
        {
            // Removing a fixed share of the starting volume each second empties the source in
            // about FadeTime seconds whatever the frame rate.
            audioSource2.volume -= startVolume * Time.deltaTime / FadeTime;

            yield return null;
        }

        audioSource2.volume = 0f;
    }

    IEnumerator FadeOut1()
    {
        float startVolume = audioSource1.volume;

        while (audioSource1.volume > 0)
        {
            audioSource1.volume -= startVolume * Time.deltaTime / FadeTime;

            yield return null;
        }

        audioSource1.volume = 0f;

    }

    IEnumerator FadeIn1()
    {
        audioSource1.volume = 0f;

        while (audioSource1.volume < FinalClipsVolume)
        {
            // Example: FinalClipsVolume 0.8 and FadeTime 2 add 0.4 per second; the last step can
            // overshoot, so the value is pinned after the loop.
            audioSource1.volume += FinalClipsVolume * Time.deltaTime / FadeTime;
            yield return null;
        }

        audioSource1.volume = FinalClipsVolume;

    }

    IEnumerator FadeIn2()
    {
        audioSource2.volume = 0f;

        while (audioSource2.volume < FinalClipsVolume)
        {
            audioSource2.volume += FinalClipsVolume * Time.deltaTime / FadeTime;
            yield return null;
        }

        audioSource2.volume = FinalClipsVolume;

    }
}
