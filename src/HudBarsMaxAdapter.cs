using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scales health and mana bar widths with the player's maximum values, then refreshes the bar fill.
/// </summary>
public class HudBarsMaxAdapter : MonoBehaviour
{
    public Image HealthFrame;
    public Image HealthBG;
    public Image HalthFront;

    public Image ManaFrame;
    public Image ManaBG;
    public Image ManaFront;

    public void SetHudBars()
    {
        Health mHealth = MMSingleton<LevelManager>.Instance.Players[0].GetComponent<Health>();
        var rectTransform = HealthFrame.transform as RectTransform;
        // Width is 500 units per 100 max health. For example, 150 max health gives 750.
        rectTransform.sizeDelta = new Vector2(500f*(mHealth.MaximumHealth/100f),rectTransform.sizeDelta.y);
        var rectTransform2 = HealthBG.transform as RectTransform;
        rectTransform2.sizeDelta = new Vector2(500f*(mHealth.MaximumHealth/100f),rectTransform2.sizeDelta.y);;
        var rectTransform3 = HalthFront.transform as RectTransform;
        rectTransform3.sizeDelta = new Vector2(500f*(mHealth.MaximumHealth/100f),rectTransform3.sizeDelta.y);
        
        // Called after the resize so the fill matches the new length.
        MMSingleton<GUIManager>.Instance.UpdateHealthBar(mHealth.CurrentHealth, 0f, (float)mHealth.MaximumHealth, MMSingleton<LevelManager>.Instance.Players[0].PlayerID);
        
        
        
        Mana mMana = MMSingleton<LevelManager>.Instance.Players[0].GetComponent<Mana>();
        var rectTransform4 = ManaFrame.transform as RectTransform;
        // Width is 400 units per 100 max mana. For example, 50 max mana gives 200.
        rectTransform4.sizeDelta = new Vector2(400f*(mMana.MaximumMana/100f),rectTransform4.sizeDelta.y);
        var rectTransform5 = ManaBG.transform as RectTransform;
        rectTransform5.sizeDelta = new Vector2(400f*(mMana.MaximumMana/100f),rectTransform5.sizeDelta.y);
        var rectTransform6 = ManaFront.transform as RectTransform;
        rectTransform6.sizeDelta = new Vector2(400f*(mMana.MaximumMana/100f),rectTransform6.sizeDelta.y);
        
        GUIManagerClunkyHero _managerClunkyHero = FindObjectOfType<GUIManagerClunkyHero>();
        MMSingleton<GUIManager>.Instance.UpdateManaBar(
            mMana.CurrentMana,
            0f,
            (float)mMana.MaximumMana,
            MMSingleton<LevelManager>.Instance.Players[0].PlayerID);
        
    }
}
