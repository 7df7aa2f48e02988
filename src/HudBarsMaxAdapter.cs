/*
 * Resizes the first player's health and mana HUD bars so their width grows with the maximum value,
 * then asks GUIManager to redraw both bars with the current values. It must run after
 * LevelManager.Instance.Players holds a player, since index 0 is read without checks.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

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
        Health mHealth = LevelManager.Instance.Players[0].GetComponent<Health>();
        var healthFrameRect = HealthFrame.transform as RectTransform;
        // Width is 500 units per 100 maximum health and height is kept: MaximumHealth 150 gives
        // 500 * 1.5 = 750.
        healthFrameRect.sizeDelta = new Vector2(500f*(mHealth.MaximumHealth/100f),healthFrameRect.sizeDelta.y);
        var healthBGRect = HealthBG.transform as RectTransform;
        healthBGRect.sizeDelta = new Vector2(500f*(mHealth.MaximumHealth/100f),healthBGRect.sizeDelta.y);
        var healthFrontRect = HalthFront.transform as RectTransform;
        healthFrontRect.sizeDelta = new Vector2(500f*(mHealth.MaximumHealth/100f),healthFrontRect.sizeDelta.y);
        
        // The redraw comes after the resize, so the fill is drawn at the new width; the minimum is
        // fixed at 0.
        GUIManager.Instance.UpdateHealthBar(mHealth.CurrentHealth, 0f, mHealth.MaximumHealth, LevelManager.Instance.Players[0].PlayerID);
        
        
        
        Mana mMana = LevelManager.Instance.Players[0].GetComponent<Mana>();
        var manaFrameRect = ManaFrame.transform as RectTransform;
        // Mana uses 400 units per 100 instead: MaximumMana 50 gives 400 * 0.5 = 200.
        manaFrameRect.sizeDelta = new Vector2(400f*(mMana.MaximumMana/100f),manaFrameRect.sizeDelta.y);
        var manaBGRect = ManaBG.transform as RectTransform;
        manaBGRect.sizeDelta = new Vector2(400f*(mMana.MaximumMana/100f),manaBGRect.sizeDelta.y);
        var manaFrontRect = ManaFront.transform as RectTransform;
        manaFrontRect.sizeDelta = new Vector2(400f*(mMana.MaximumMana/100f),manaFrontRect.sizeDelta.y);
        
        GUIManager.Instance.UpdateManaBar(
            mMana.CurrentMana,
            0f,
            mMana.MaximumMana,
            LevelManager.Instance.Players[0].PlayerID);
        
    }
}
