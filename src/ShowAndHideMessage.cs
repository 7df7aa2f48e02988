/*
 * After 0.5 seconds, fades in the CanvasFadeNoPause on this object, then fades it out two seconds
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowAndHideMessage : MonoBehaviour
{
    public void ShowAndHide()
    {
        StartCoroutine(WaitAndShowWaitAndHide());
    }

    IEnumerator WaitAndShowWaitAndHide()
    {
        // WaitForSeconds uses scaled time, so a time scale of 0 stalls this sequence.
        yield return new WaitForSeconds(0.5f);       
        CanvasFadeNoPause canvasFade = this.GetComponent<CanvasFadeNoPause>();
        canvasFade.FadeIn();
        yield return new WaitForSeconds(2f);
        canvasFade.FadeOut();
    } 
}
