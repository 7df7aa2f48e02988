/*
 * Shows and hides a separate screen panel for each of ten temporary effects by fading the alpha of
 * that panel's CanvasGroup. Every effect has the same chain: its On method zeroes the alpha,
 * activates the panel and starts a fade to 1, while its Off method starts a coroutine that waits
 * for a fade to 0 and only then deactivates the panel. Every fade uses the shared Duration and
 * runs as a coroutine on this component, not on the panel. No method keeps state of its own, so
 * each call acts on the panel as it currently is.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

public class TemporaryEffectsSwitcher : MonoBehaviour
{
    /// <summary>
    /// Fade length passed to every MMFade.FadeCanvasGroup call, in both directions; with 0.2, a
    /// panel reaches full alpha, or is deactivated, about 0.2 seconds after its On or Off call.
    /// </summary>
    public float Duration = 0.2f;

    // all screen UIs
    public GameObject FartingCiderUI;
    public Image FartingCiderTimer;

    public GameObject PsyloShroomUI;
    public Image PsyloShroomTimer;

    public GameObject SaltyPretzelUI;
    public Image SaltyPretzelTimer;

    public GameObject MagicBaguetteUI;
    public Image MagicBaguetteTimer;

    public GameObject UnauthorizedPotionUI;
    public Image UnauthorizedPotionTimer;

    public GameObject BlueFeatherUI;
    public Image BlueFeatherTimer;

    public GameObject WickedLanternUI;
    public Image WickedLanternTimer;

    public GameObject BronzeSpoonUI;
    public Image BronzeSpoonTimer;

    public GameObject SpellBookUI;
    public Image SpellBookTimer;

    public GameObject BloodyKnifeUI;
    public Image BloodyKnifeTimer;


    /// <summary>
    /// Public entry to show the panel; it returns at once while the fade keeps running afterwards.
    /// </summary>
    public void FartingCiderOn()
    {
        // Alpha is zeroed before SetActive so the panel appears from transparent rather than at
        // whatever alpha it last had.
        FartingCiderUI.GetComponent<CanvasGroup>().alpha = 0;
        FartingCiderUI.SetActive(true);
        // The panel must be active before this starts, and the fade only runs while this
        // component's own GameObject stays active.
        StartCoroutine(FartingCiderFadeIn());
    }

    /// <summary>
    /// Starts the fade to alpha 1 without waiting for it and then ends; the MMFade coroutine keeps
    /// running on this component by itself.
    /// </summary>
    IEnumerator FartingCiderFadeIn()
    {
        CanvasGroup canvasGroup = FartingCiderUI.GetComponent<CanvasGroup>();
        
        StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 1f));
        yield break;
    }

    /// <summary>
    /// Public entry to hide the panel; the object is only deactivated once the fade out completes.
    /// </summary>
    public void FartingCiderOff()
    {
        StartCoroutine(FartingCiderFadeOutAndDeActivate());
    }

    /// <summary>
    /// Waits for the fade to alpha 0 to finish and then waits on the deactivation coroutine, so
    /// with Duration 0.2 the panel goes from visible to inactive over about 0.2 seconds.
    /// </summary>
    IEnumerator FartingCiderFadeOutAndDeActivate()
    {
        CanvasGroup canvasGroup = FartingCiderUI.GetComponent<CanvasGroup>();
        yield return StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 0));
        // Deactivation must come after the fade; deactivating first would cut the panel off at
        // once, with no visible fade.
        yield return StartCoroutine(FartingCiderDeActivateObject());
    }

    /// <summary>
    /// Leaves the CanvasGroup alpha at 0, which the next On call sets again anyway.
    /// </summary>
    IEnumerator FartingCiderDeActivateObject()
    {
        FartingCiderUI.SetActive(false);
        yield break;
    }





    /// <summary>
    /// Same On/Off chain as above, on PsyloShroomUI; calling On again restarts the panel from alpha
    /// 0 and starts another fade to 1.
    /// </summary>
    public void PsyloShroomOn()
    {
        PsyloShroomUI.GetComponent<CanvasGroup>().alpha = 0;
        PsyloShroomUI.SetActive(true);
        StartCoroutine(PsyloShroomFadeIn());
    }

    IEnumerator PsyloShroomFadeIn()
    {
        CanvasGroup canvasGroup = PsyloShroomUI.GetComponent<CanvasGroup>();
        
        StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 1f));
        yield break;
    }

    /// <summary>
    /// Calling Off on an already inactive panel still runs the whole chain, because StartCoroutine
    /// is called on this component rather than on the panel, and it ends by deactivating the panel
    /// again.
    /// </summary>
    public void PsyloShroomOff()
    {
        StartCoroutine(PsyloShroomFadeOutAndDeActivate());
    }

    IEnumerator PsyloShroomFadeOutAndDeActivate()
    {
        CanvasGroup canvasGroup = PsyloShroomUI.GetComponent<CanvasGroup>();
        yield return StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 0));
        yield return StartCoroutine(PsyloShroomDeActivateObject());
    }

    IEnumerator PsyloShroomDeActivateObject()
    {
        PsyloShroomUI.SetActive(false);
        yield break;
    }




    /// <summary>
    /// Each effect's panel is independent, so several can be shown at once; none of these methods
    /// hides any other panel.
    /// </summary>
    public void SaltyPretzelOn()
    {
        SaltyPretzelUI.GetComponent<CanvasGroup>().alpha = 0;
        SaltyPretzelUI.SetActive(true);
        StartCoroutine(SaltyPretzelFadeIn());
    }

    IEnumerator SaltyPretzelFadeIn()
    {
        CanvasGroup canvasGroup = SaltyPretzelUI.GetComponent<CanvasGroup>();
        
        StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 1f));
        yield break;
    }

    public void SaltyPretzelOff()
    {
        StartCoroutine(SaltyPretzelFadeOutAndDeActivate());
    }

    /// <summary>
    /// The CanvasGroup is looked up on every call rather than cached, so each fade acts on whatever
    /// CanvasGroup the panel has at that moment.
    /// </summary>
    IEnumerator SaltyPretzelFadeOutAndDeActivate()
    {
        CanvasGroup canvasGroup = SaltyPretzelUI.GetComponent<CanvasGroup>();
        yield return StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 0));
        yield return StartCoroutine(SaltyPretzelDeActivateObject());
    }

    IEnumerator SaltyPretzelDeActivateObject()
    {
        SaltyPretzelUI.SetActive(false);
        yield break;
    }




    /// <summary>
    /// With the default Duration, this panel reaches full alpha about 0.2 seconds after this call.
    /// </summary>
    public void MagicBaguetteOn()
    {
        MagicBaguetteUI.GetComponent<CanvasGroup>().alpha = 0;
        MagicBaguetteUI.SetActive(true);
        StartCoroutine(MagicBaguetteFadeIn());
    }

    IEnumerator MagicBaguetteFadeIn()
    {
        CanvasGroup canvasGroup = MagicBaguetteUI.GetComponent<CanvasGroup>();
        
        StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 1f));
        yield break;
    }

    public void MagicBaguetteOff()
    {
        StartCoroutine(MagicBaguetteFadeOutAndDeActivate());
    }

    /// <summary>
    /// Disabling this component's GameObject during the wait stops the chain, leaving the panel
    /// active at a partial alpha.
    /// </summary>
    IEnumerator MagicBaguetteFadeOutAndDeActivate()
    {
        CanvasGroup canvasGroup = MagicBaguetteUI.GetComponent<CanvasGroup>();
        yield return StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 0));
        yield return StartCoroutine(MagicBaguetteDeActivateObject());
    }

    IEnumerator MagicBaguetteDeActivateObject()
    {
        MagicBaguetteUI.SetActive(false);
        yield break;
    }



    /// <summary>
    /// An unassigned UnauthorizedPotionUI reference throws on the first line, before anything is
    /// activated.
    /// </summary>
    public void UnauthorizedPotionOn()
    {
        UnauthorizedPotionUI.GetComponent<CanvasGroup>().alpha = 0;
        UnauthorizedPotionUI.SetActive(true);
        StartCoroutine(UnauthorizedPotionFadeIn());
    }

    IEnumerator UnauthorizedPotionFadeIn()
    {
        CanvasGroup canvasGroup = UnauthorizedPotionUI.GetComponent<CanvasGroup>();
        
        StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 1f));
        yield break;
    }

    public void UnauthorizedPotionOff()
    {
        StartCoroutine(UnauthorizedPotionFadeOutAndDeActivate());
    }

    IEnumerator UnauthorizedPotionFadeOutAndDeActivate()
    {
        CanvasGroup canvasGroup = UnauthorizedPotionUI.GetComponent<CanvasGroup>();
        yield return StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 0));
        yield return StartCoroutine(UnauthorizedPotionDeActivateObject());
    }

    IEnumerator UnauthorizedPotionDeActivateObject()
    {
        UnauthorizedPotionUI.SetActive(false);
        yield break;
    }



    /// <summary>
    /// The On/Off pair keeps no flag of whether the panel is shown; the panel's active state is the
    /// only record of it.
    /// </summary>
    public void BlueFeatherOn()
    {
        BlueFeatherUI.GetComponent<CanvasGroup>().alpha = 0;
        BlueFeatherUI.SetActive(true);
        StartCoroutine(BlueFeatherFadeIn());
    }

    IEnumerator BlueFeatherFadeIn()
    {
        CanvasGroup canvasGroup = BlueFeatherUI.GetComponent<CanvasGroup>();
        
        StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 1f));
        yield break;
    }

    public void BlueFeatherOff()
    {
        StartCoroutine(BlueFeatherFadeOutAndDeActivate());
    }

    IEnumerator BlueFeatherFadeOutAndDeActivate()
    {
        CanvasGroup canvasGroup = BlueFeatherUI.GetComponent<CanvasGroup>();
        yield return StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 0));
        yield return StartCoroutine(BlueFeatherDeActivateObject());
    }

    IEnumerator BlueFeatherDeActivateObject()
    {
        BlueFeatherUI.SetActive(false);
        yield break;
    }


    public void WickedLanternOn()
    {
        WickedLanternUI.GetComponent<CanvasGroup>().alpha = 0;
        WickedLanternUI.SetActive(true);
        StartCoroutine(WickedLanternFadeIn());
    }

    IEnumerator WickedLanternFadeIn()
    {
        CanvasGroup canvasGroup = WickedLanternUI.GetComponent<CanvasGroup>();
        
        StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 1f));
        yield break;
    }

    public void WickedLanternOff()
    {
        StartCoroutine(WickedLanternFadeOutAndDeActivate());
    }

    /// <summary>
    /// Off does not depend on an earlier On, so it can be called first and still fades to 0 and
    /// deactivates.
    /// </summary>
    IEnumerator WickedLanternFadeOutAndDeActivate()
    {
        CanvasGroup canvasGroup = WickedLanternUI.GetComponent<CanvasGroup>();
        yield return StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 0));
        yield return StartCoroutine(WickedLanternDeActivateObject());
    }

    IEnumerator WickedLanternDeActivateObject()
    {
        WickedLanternUI.SetActive(false);
        yield break;
    }




    public void BronzeSpoonOn()
    {
        BronzeSpoonUI.GetComponent<CanvasGroup>().alpha = 0;
        BronzeSpoonUI.SetActive(true);
        StartCoroutine(BronzeSpoonFadeIn());
    }

    IEnumerator BronzeSpoonFadeIn()
    {
        CanvasGroup canvasGroup = BronzeSpoonUI.GetComponent<CanvasGroup>();
        
        StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 1f));
        yield break;
    }

    public void BronzeSpoonOff()
    {
        StartCoroutine(BronzeSpoonFadeOutAndDeActivate());
    }

    IEnumerator BronzeSpoonFadeOutAndDeActivate()
    {
        CanvasGroup canvasGroup = BronzeSpoonUI.GetComponent<CanvasGroup>();
        yield return StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 0));
        yield return StartCoroutine(BronzeSpoonDeActivateObject());
    }

    IEnumerator BronzeSpoonDeActivateObject()
    {
        BronzeSpoonUI.SetActive(false);
        yield break;
    }




    public void SpellBookOn()
    {
        SpellBookUI.GetComponent<CanvasGroup>().alpha = 0;
        SpellBookUI.SetActive(true);
        StartCoroutine(SpellBookFadeIn());
    }

    IEnumerator SpellBookFadeIn()
    {
        CanvasGroup canvasGroup = SpellBookUI.GetComponent<CanvasGroup>();
        
        StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 1f));
        yield break;
    }

    public void SpellBookOff()
    {
        StartCoroutine(SpellBookFadeOutAndDeActivate());
    }

    IEnumerator SpellBookFadeOutAndDeActivate()
    {
        CanvasGroup canvasGroup = SpellBookUI.GetComponent<CanvasGroup>();
        yield return StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 0));
        yield return StartCoroutine(SpellBookDeActivateObject());
    }

    IEnumerator SpellBookDeActivateObject()
    {
        SpellBookUI.SetActive(false);
        yield break;
    }




    /// <summary>
    /// Last of the ten effect chains; adding an effect means a new UI and Timer field pair plus its
    /// own copy of these five methods.
    /// </summary>
    public void BloodyKnifeOn()
    {
        BloodyKnifeUI.GetComponent<CanvasGroup>().alpha = 0;
        BloodyKnifeUI.SetActive(true);
        StartCoroutine(BloodyKnifeFadeIn());
    }

    IEnumerator BloodyKnifeFadeIn()
    {
        CanvasGroup canvasGroup = BloodyKnifeUI.GetComponent<CanvasGroup>();
        
        StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 1f));
        yield break;
    }

    public void BloodyKnifeOff()
    {
        StartCoroutine(BloodyKnifeFadeOutAndDeActivate());
    }

    IEnumerator BloodyKnifeFadeOutAndDeActivate()
    {
        CanvasGroup canvasGroup = BloodyKnifeUI.GetComponent<CanvasGroup>();
        yield return StartCoroutine(MMFade.FadeCanvasGroup(canvasGroup, Duration, 0));
        yield return StartCoroutine(BloodyKnifeDeActivateObject());
    }

    IEnumerator BloodyKnifeDeActivateObject()
    {
        BloodyKnifeUI.SetActive(false);
        yield break;
    }
}
