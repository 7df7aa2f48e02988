/*
 * Each time the object is enabled, turns off its KeyMMTouchButton and turns it back on after
 * ActivationDelay seconds of real time, so a paused timeScale does not stall it.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;

public class DelayInteractable : MonoBehaviour
{
    public float ActivationDelay = 0.5f;
    
    private void OnEnable()
    {
        GetComponent<KeyMMTouchButton>().enabled = false;
        StartCoroutine(EnableSelectable());

    }

    private IEnumerator EnableSelectable()
    {
        yield return new WaitForSecondsRealtime(ActivationDelay);
        GetComponent<KeyMMTouchButton>().enabled = true;
    }
}
