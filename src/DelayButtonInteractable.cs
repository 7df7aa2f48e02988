/*
 * Each time the object is enabled, turns off its Button component and turns it back on after
 * ActivationDelay seconds of real time, which ignores timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;

public class DelayButtonInteractable : MonoBehaviour
{
    public float ActivationDelay = 0.5f;
    private void OnEnable()
    {
        GetComponent<Button>().enabled = false;
        StartCoroutine(EnableSelectable());

    }

    private IEnumerator EnableSelectable()
    {
        yield return new WaitForSecondsRealtime(ActivationDelay);
        GetComponent<Button>().enabled = true;
    }
}
