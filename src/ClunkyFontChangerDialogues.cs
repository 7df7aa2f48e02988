/*
 * This applies the same language-to-font mapping as ClunkyFontChanger to the Text components under
 * this object, keyed on the Mordred or Fantasie family of each current font. Instead of running at
 * enable, it waits for the Dialogue System's DialogueManager to report that initialization is
 * complete. It reruns on OnConversationStart and on ChangeFont.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;

public class ClunkyFontChangerDialogues : MonoBehaviour
{
    public Font StandardFontMordred;
    public Font StandardFontFantasie;
    public Font RussianFontForMordred;
    public Font RussianFontForFantasie;
    public Font JapaneseFontForMordred;
    public Font JapaneseFontForFantasie;
    public Font ChineseTraditionalFontForMordred;
    public Font ChineseTraditionalFontForFantasie;

    void OnEnable()
    {
        // This subscribes on every enable, and DialogueManager.instance must be non-null when it
        // runs.
        DialogueManager.instance.initializationComplete += OnDialogueManagerInitialized;
    }

    void OnDialogueManagerInitialized()
    {
        // The handler removes itself before doing its work, so one subscription produces one font
        // pass.
        DialogueManager.instance.initializationComplete -= OnDialogueManagerInitialized;
        ChangeFontStyle(transform);
    }

    public void OnConversationStart(Transform actor)
    {
        // The actor argument is ignored. The whole subtree from this object is refreshed, which
        // picks up any language change made since the last pass.
        ChangeFontStyle(transform);
    }

    public void ChangeFont()
    {
        ChangeFontStyle(transform);
    }

    private void ChangeFontStyle(Transform t)
    {
        if (t == null) return;

        Text text = t.GetComponent<Text>();
        if (text != null)
        {
            string languageID = I2.Loc.LocalizationManager.CurrentLanguageCode;
            // As in ClunkyFontChanger, the old font decides the family: for example,
            // StandardFontMordred under "ru" becomes RussianFontForMordred, and codes outside
            // these groups leave the font unchanged.
            Font textFont = text.font;
            if (languageID == "en" || languageID == "it" || languageID == "fr" || languageID == "es" || languageID == "de")
            {
                if (textFont == StandardFontFantasie || textFont == RussianFontForFantasie || textFont == JapaneseFontForFantasie || textFont == ChineseTraditionalFontForFantasie)
                {
                    text.font = StandardFontFantasie;
                }
                else text.font = StandardFontMordred;
            }
            if (languageID == "ru")
            {
                if (textFont == StandardFontFantasie || textFont == RussianFontForFantasie || textFont == JapaneseFontForFantasie || textFont == ChineseTraditionalFontForFantasie)
                {
                    text.font = RussianFontForFantasie;
                }
                else text.font = RussianFontForMordred;
            }
            if (languageID == "ja")
            {
                if (textFont == StandardFontFantasie || textFont == RussianFontForFantasie || textFont == JapaneseFontForFantasie || textFont == ChineseTraditionalFontForFantasie)
                {
                    text.font = JapaneseFontForFantasie;
                }
                else text.font = JapaneseFontForMordred;
            }
            if (languageID == "zh_TW")
            {
                if (textFont == StandardFontFantasie || textFont == RussianFontForFantasie || textFont == JapaneseFontForFantasie || textFont == ChineseTraditionalFontForFantasie)
                {
                    text.font = ChineseTraditionalFontForFantasie;
                }
                else text.font = ChineseTraditionalFontForMordred;
            }
        }
        for (int i = 0; i < t.childCount; i++)
        {
            ChangeFontStyle(t.GetChild(i));
        }
    }
}
