/*
 * Sets the Dialogue System's current language to the configured LanguageCode whenever
 * ActivateLanguage is called.
 */
using MoreMountains.CorgiEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class DialogueSystemActivateLanguage : MonoBehaviour
{
    public string LanguageCode;

    public void ActivateLanguage()
    {
        DialogueManager.SetLanguage(LanguageCode);
    }

}
