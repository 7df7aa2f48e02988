/*
 * This swaps UI Text fonts to a variant that can render the active I2 Localization language, while
 * keeping each text in one of two font families, Mordred or Fantasie. ChangeFontStyle walks the
 * Transform hierarchy from this object down, and it runs on every enable and through ChangeFont.
 * For each Text, it picks the family from the current font and the script from the language code.
 * ChangeInventoryTitleFont applies the same mapping to a single InventoryDisplayTitle found in the
 * scene. The eight Font fields, set in the Inspector, form the whole lookup table.
 */
using MoreMountains.InventoryEngine;
using UnityEngine;
using UnityEngine.UI;

public class ClunkyFontChanger : MonoBehaviour
{
    /// <summary>
    /// The four Fantasie fields also act as the family test: a font equal to any of them counts as
    /// Fantasie, and anything else, including unrelated fonts or null, counts as Mordred.
    /// </summary>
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
        ChangeFontStyle(transform);
    }

    public void ChangeFont()
    {
        ChangeFontStyle(transform);
    }

    /// <summary>
    /// The recursion is depth-first: the node's own Text is handled before its children, and every
    /// descendant is visited whether or not it has a Text.
    /// </summary>
    private void ChangeFontStyle(Transform t)
    {
        if (t == null) return;

        Text text = t.GetComponent<Text>();
        if (text != null)
        {
            string languageID = I2.Loc.LocalizationManager.CurrentLanguageCode;
            // The font is captured before any assignment, so the family test sees the old font.
            // For example, RussianFontForFantasie with code "ja" becomes JapaneseFontForFantasie,
            // and a font outside the table with code "en" becomes StandardFontMordred.
            Font textFont = text.font;
            // Codes not listed in these four groups, such as "nl", "bg" or "zh_CN", match no
            // branch and leave the font as it was.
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

    public void ChangeInventoryTitleFont()
    {
        // This needs an InventoryDisplayTitle in the scene: if FindObjectOfType finds none it
        // returns null, and reading its font throws. If there are several, only the one returned
        // is changed.
        InventoryDisplayTitle inventoryDisplayTitle = FindObjectOfType<InventoryDisplayTitle>();
        string languageID = I2.Loc.LocalizationManager.CurrentLanguageCode;
        Font textFont = inventoryDisplayTitle.font;
        if (languageID == "en" || languageID == "it" || languageID == "fr" || languageID == "es" || languageID == "de")
        {
            if (textFont == StandardFontFantasie || textFont == RussianFontForFantasie || textFont == JapaneseFontForFantasie || textFont == ChineseTraditionalFontForFantasie)
            {
                inventoryDisplayTitle.font = StandardFontFantasie;
            }
            else inventoryDisplayTitle.font = StandardFontMordred;
        }
        if (languageID == "ru") 
        {
            if (textFont == StandardFontFantasie || textFont == RussianFontForFantasie || textFont == JapaneseFontForFantasie || textFont == ChineseTraditionalFontForFantasie)
            {
                inventoryDisplayTitle.font = RussianFontForFantasie;
            }
            else inventoryDisplayTitle.font = RussianFontForMordred;
        }
        if (languageID == "ja") 
        {
            if (textFont == StandardFontFantasie || textFont == RussianFontForFantasie || textFont == JapaneseFontForFantasie || textFont == ChineseTraditionalFontForFantasie)
            {
                inventoryDisplayTitle.font = JapaneseFontForFantasie;
            }
            else inventoryDisplayTitle.font = JapaneseFontForMordred;
        }
        if (languageID == "zh_TW")
        {
            if (textFont == StandardFontFantasie || textFont == RussianFontForFantasie || textFont == JapaneseFontForFantasie || textFont == ChineseTraditionalFontForFantasie)
            {
                inventoryDisplayTitle.font = ChineseTraditionalFontForFantasie;
            }
            else inventoryDisplayTitle.font = ChineseTraditionalFontForMordred;
        }
    }
}
