/*
 * When the object is enabled, this reads the active I2 Localization language code. For the
 * matching language, it gives that language's button UI focus through the EventSystem and triggers
 * the sprite change on the button's GiveThisSpriteToAnotherOne component. The eleven button fields
 * are wired in the Inspector and are only read here; nothing is written back to them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeFlagAndButOnLanguage : MonoBehaviour
{
    /// <summary>
    /// Each assigned button needs a GiveThisSpriteToAnotherOne component, because OnEnable calls
    /// ChangeTheSprite on the GetComponent result without checking it first.
    /// </summary>
    public Button ButENG;
    public Button ButITA;
    public Button ButGER;
    public Button ButSPA;
    public Button ButFRE;
    public Button ButDUT;
    public Button ButBUL;
    public Button ButRUS;
    public Button ButJAP;
    public Button ButCHItrad;
    public Button ButCHIsimp;

    void OnEnable()
    {
        // The checks are independent ifs, but CurrentLanguageCode is one string, so at most one
        // branch runs. A code outside these eleven, or one that differs in case or separator,
        // leaves the selection and the sprites unchanged.
        if (I2.Loc.LocalizationManager.CurrentLanguageCode == "en")
        {
            // Setting the selected object makes this button the target of later EventSystem
            // navigation and submit events.
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(ButENG.gameObject);
            ButENG.GetComponent<GiveThisSpriteToAnotherOne>().ChangeTheSprite();
        }

        if (I2.Loc.LocalizationManager.CurrentLanguageCode == "it")
        {
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(ButITA.gameObject);
            ButITA.GetComponent<GiveThisSpriteToAnotherOne>().ChangeTheSprite();
        }

        if (I2.Loc.LocalizationManager.CurrentLanguageCode == "de")
        {
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(ButGER.gameObject);
            ButGER.GetComponent<GiveThisSpriteToAnotherOne>().ChangeTheSprite();
        }

        if (I2.Loc.LocalizationManager.CurrentLanguageCode == "es")
        {
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(ButSPA.gameObject);
            ButSPA.GetComponent<GiveThisSpriteToAnotherOne>().ChangeTheSprite();
        }

        if (I2.Loc.LocalizationManager.CurrentLanguageCode == "fr")
        {
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(ButFRE.gameObject);
            ButFRE.GetComponent<GiveThisSpriteToAnotherOne>().ChangeTheSprite();
        }

        if (I2.Loc.LocalizationManager.CurrentLanguageCode == "nl")
        {
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(ButDUT.gameObject);
            ButDUT.GetComponent<GiveThisSpriteToAnotherOne>().ChangeTheSprite();
        }

        if (I2.Loc.LocalizationManager.CurrentLanguageCode == "bg")
        {
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(ButBUL.gameObject);
            ButBUL.GetComponent<GiveThisSpriteToAnotherOne>().ChangeTheSprite();
        }

        if (I2.Loc.LocalizationManager.CurrentLanguageCode == "ru")
        {
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(ButRUS.gameObject);
            ButRUS.GetComponent<GiveThisSpriteToAnotherOne>().ChangeTheSprite();
        }

        if (I2.Loc.LocalizationManager.CurrentLanguageCode == "ja")
        {
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(ButJAP.gameObject);
            ButJAP.GetComponent<GiveThisSpriteToAnotherOne>().ChangeTheSprite();
        }

        // The Chinese codes are matched with an underscore, "zh_TW" for ButCHItrad and "zh_CN" for
        // ButCHIsimp, and the comparison is exact, so "zh-TW" would not match.
        if (I2.Loc.LocalizationManager.CurrentLanguageCode == "zh_TW")
        {
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(ButCHItrad.gameObject);
            ButCHItrad.GetComponent<GiveThisSpriteToAnotherOne>().ChangeTheSprite();
        }

        if (I2.Loc.LocalizationManager.CurrentLanguageCode == "zh_CN")
        {
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(ButCHIsimp.gameObject);
            ButCHIsimp.GetComponent<GiveThisSpriteToAnotherOne>().ChangeTheSprite();
        }
    }
}
