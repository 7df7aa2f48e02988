/*
 * Shows a timed series of localized subtitles in one Text box. Start clears the box, waits
 * SafetyDelay seconds, then starts one coroutine per entry that waits its StartingTime, shows the
 * text and clears it after Duration. All start times count from the end of that delay, not from
 * the previous subtitle.
 */
using System.Collections;
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;

public class ClunkySubtitles : MonoBehaviour
{
    public Text SubtitlesBox;
    public float SafetyDelay;
    
    public ClunkySub[] subtitles;

    [System.Serializable] 
    public class ClunkySub
    {
        public string Subtitle;
        public float StartingTime;
        public float Duration;
    }
    
    // Start is called before the first frame update
    void Start()
    {
        SubtitlesBox.text = "";
        StartCoroutine(Delay());
    }

    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(SafetyDelay);
        StartingSubs();
    }

    private void StartingSubs()
    {
        foreach (ClunkySub subtitle in subtitles)
        {
            StartCoroutine(ShowSub(subtitle.Subtitle, subtitle.StartingTime, subtitle.Duration));
        }
    }

    private IEnumerator ShowSub(string Subtitle, float StartingTime, float Duration)
    {
        yield return new WaitForSeconds(StartingTime);
        SubtitlesBox.text = DialogueManager.GetLocalizedText(Subtitle);
        // If this Duration runs past a later entry's start, this clear blanks the newer subtitle:
        // A at 0 for 5 and B at 2 show B at 2, then empty at 5.
        yield return new WaitForSeconds(Duration);
        SubtitlesBox.text = "";
    }
    
}
