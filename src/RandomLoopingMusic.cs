/*
 * Plays random soundtrack clips back to back from this object's AudioSource; the same clip can be
 * picked twice in a row.
 */
using UnityEngine;

public class RandomLoopingMusic : MonoBehaviour
{
    public AudioClip[] soundtrack;

    void Start()
    {
        // With playOnAwake on, the source's own clip plays first, and Update picks a new clip once
        // it stops.
        if (!this.GetComponent<AudioSource>().playOnAwake)
        {
            this.GetComponent<AudioSource>().clip = soundtrack[Random.Range(0, soundtrack.Length)];
            this.GetComponent<AudioSource>().Play();
        }
    }


    void Update()
    {
        if (!this.GetComponent<AudioSource>().isPlaying)
        {
            this.GetComponent<AudioSource>().clip = soundtrack[Random.Range(0, soundtrack.Length)];
            this.GetComponent<AudioSource>().Play();
        }
    }
}
