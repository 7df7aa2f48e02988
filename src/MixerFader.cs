/*
 * Fades an exposed audio mixer parameter named volumeMixer, which is in decibels. The fade-in
 * starts in Awake and the fade-out starts when StartFadeOut is called. On each frame, both
 * coroutines convert decibels to linear gain, interpolate linearly over the fade time and convert
 * back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class MixerFader : MonoBehaviour
{
    public AudioMixer audioMixer;

    public float FadeTimeOut;
    public float FadeTimeIn;

    public float TargetVolumeOut;
    public float TargetVolumeIn;

    void Awake()
    {
        StartCoroutine(FadeIn(audioMixer, "volumeMixer", FadeTimeIn, TargetVolumeIn));
    }

    public void StartFadeOut()
    {
        StartCoroutine(FadeOut(audioMixer, "volumeMixer", FadeTimeOut, TargetVolumeOut));
    }

    public static IEnumerator FadeOut(AudioMixer audioMixer, string volumeMixer, float FadeTimeOut, float TargetVolumeOut)
    {

        float currentTime = 0;

        float currentVol;
        audioMixer.GetFloat(volumeMixer, out currentVol);
        // Converts decibels to linear gain as 10^(dB/20), so -6 dB gives about 0.5.
        currentVol = Mathf.Pow(10, currentVol / 20);
        // The target is clamped to 0.0001..1, which is -80 to 0 dB; the lower bound also keeps
        // Log10 away from zero.
        float targetValue = Mathf.Clamp(TargetVolumeOut, 0.0001f, 1);

        while (currentTime < FadeTimeOut)
        {
            currentTime += Time.deltaTime;
            // Lerp clamps its fraction to 1, so the final frame lands on the target even when
            // currentTime passes the fade time.
            float newVol = Mathf.Lerp(currentVol, targetValue, currentTime / FadeTimeOut);
            audioMixer.SetFloat(volumeMixer, Mathf.Log10(newVol) * 20);
            yield return null;
        }


    }

    public static IEnumerator FadeIn(AudioMixer audioMixer, string volumeMixer, float FadeTimeIn, float TargetVolumeIn)
    {


        // Drops to -80 dB and waits one frame before reading the parameter back as a starting
        // level of about 0.0001.
        audioMixer.SetFloat(volumeMixer, -80);

        yield return null;

        float currentTime = 0;

        float currentVol;
        audioMixer.GetFloat(volumeMixer, out currentVol);
        currentVol = Mathf.Pow(10, currentVol / 20);

        float targetValue = Mathf.Clamp(TargetVolumeIn, 0.0001f, 1);

        while (currentTime < FadeTimeIn)
        {
            currentTime += Time.deltaTime;
            float newVol = Mathf.Lerp(currentVol, targetValue, currentTime / FadeTimeIn);
            audioMixer.SetFloat(volumeMixer, Mathf.Log10(newVol) * 20);
            yield return null;
        }


    }
}
