/*
 * Fades a menu CanvasGroup in after activating its object, and fades it out before deactivating
 * it, using MMFade coroutines. It can also unfreeze the first player and restore that player's
 * animation speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

public class MenuFade : MonoBehaviour
{
    public CanvasGroup CanvasToFade;
    public GameObject ObjectToActivate;
    public float Duration = 0.4f;

    public void MenuOn()
    {
        // Alpha is zeroed before activation so the menu never shows at full opacity before the
        // fade starts.
        CanvasToFade.alpha = 0;
        ObjectToActivate.SetActive(true);
        StartCoroutine(FadeIn());
    }
    
    IEnumerator FadeIn()
    {       
        StartCoroutine(MMFade.FadeCanvasGroup(CanvasToFade, Duration, 1f, true));
        
        yield break;
    }    
    

    public void MenuOff()
    {
        StartCoroutine(FadeOutAndDeActivate());
    }
    
    IEnumerator FadeOutAndDeActivate()
    {
        // Deactivation waits until the fade to alpha 0 has finished, so the fade-out stays
        // visible.
        yield return StartCoroutine(MMFade.FadeCanvasGroup(CanvasToFade, Duration, 0f, true));
        yield return StartCoroutine(DeActivateObject());   
    }

    IEnumerator DeActivateObject()
    {
        ObjectToActivate.SetActive(false);
        yield break;
    }

    public void UnfreezePlayer()
    {
        // Only Players[0] is handled, so at least one player must exist.
        LevelManager.Instance.Players[0].UnFreeze();  
        LevelManager.Instance.Players[0].CharacterAnimator.speed = 1;
    }
    
}
