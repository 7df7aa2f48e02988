/*
 * Swaps the sprite on this object's Image to match a weapon name string, picking from eight
 * assigned sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponDisplay : MonoBehaviour
{
    public Image image;
    public Sprite BroomSprite;
    public Sprite HoeSprite;
    public Sprite StaffSprite;
    public Sprite ShinSprite;
    public Sprite BananaSprite;
    public Sprite ForkSprite;
    public Sprite SilverSprite;
    public Sprite CoolSprite;

    public void Awake()
    {
        // Overwrites any Image assigned in the Inspector with the one on this GameObject, so
        // SetWeaponImage needs an Image component here.
        image = GetComponent<Image>();
    }

    /// <summary>
    /// Names must match exactly, so "WeaponHoe" selects HoeSprite, and an unknown name leaves the
    /// current sprite unchanged.
    /// </summary>
    public void SetWeaponImage(string weaponName)
    {
        if (weaponName == "WeaponBroom") { image.sprite = BroomSprite; }
        if (weaponName == "WeaponHoe") { image.sprite = HoeSprite; }
        if (weaponName == "WeaponStaff") { image.sprite = StaffSprite; }
        if (weaponName == "WeaponShin") { image.sprite = ShinSprite; }
        if (weaponName == "WeaponBanana") { image.sprite = BananaSprite; }
        if (weaponName == "WeaponFork") { image.sprite = ForkSprite; }
        if (weaponName == "WeaponSilver") { image.sprite = SilverSprite; }
        if (weaponName == "WeaponCool") { image.sprite = CoolSprite; }
    }
}
