/*
 * Touching the platform as the player stops its particles and, after TimeToDisappear, hides the
 * sprite and collider, plays particles and a random disappear clip, then starts Reappear. Unity
 * runs the trigger handler as a coroutine because it returns IEnumerator. Reappear restores the
 * platform after TimeToReappear.
 */
using System.Collections;
using UnityEngine;

public class DisappearingPlatform : MonoBehaviour
{
    public ParticleSystem ParticlesToPlay;
    public AudioSource AudioSource;
    public AudioClip[] AudioClipsDisappear;
    public AudioClip[] AudioClipsReappear;
    public float TimeToDisappear = 0.3f;
    public float TimeToReappear = 2.5f;

    IEnumerator OnTriggerEnter2D(Collider2D other)
    {
        // Only the player makes the platform go; any other collider leaves its particles playing.
        if (other.tag != "Player")
            yield break;

        ParticlesToPlay.Stop();
        yield return new WaitForSeconds(TimeToDisappear);

        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        ParticlesToPlay.Play();
        AudioSource.clip = AudioClipsDisappear[Random.Range(0, AudioClipsDisappear.Length)];
        AudioSource.Play();
        StartCoroutine(Reappear());
    }

    IEnumerator Reappear()
    {
        yield return new WaitForSeconds(0.5f);
        ParticlesToPlay.Stop();
        // Subtracts the half second already waited so the total gap stays TimeToReappear: 2.5
        // waits 2.0 more here.
        yield return new WaitForSeconds(TimeToReappear - 0.5f);

        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<BoxCollider2D>().enabled = true;
        ParticlesToPlay.Play();
        AudioSource.clip = AudioClipsReappear[Random.Range(0, AudioClipsReappear.Length)];
        AudioSource.Play();
    }
}
