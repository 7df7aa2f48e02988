/*
 * Switches the character's weapon by name. SwitchRufusWeapon turns on one of eight weapon models
 * and records the name in weaponName. It then installs the matching entries of weaponNormal,
 * weaponUp and weaponDown as the initial weapons of three weapon handlers on this GameObject,
 * calling Setup on each. The eight accepted names map, in order, to indexes 0 to 7 of all three
 * arrays. Each array must therefore hold at least eight entries in that order. A name that matches
 * none of them changes nothing, including weaponName.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class SwitchWeapon : MonoBehaviour
{
    /// <summary>
    /// One of the eight model objects toggled so that only the selected one stays active. All eight
    /// must be assigned, because every branch calls SetActive on each of them.
    /// </summary>
    public GameObject Broom;
    public GameObject GoldenHoe;
    public GameObject PriestStaff;
    public GameObject MammothShin;
    public GameObject VeryLongBanana;
    public GameObject BarbecueFork;
    public GameObject SilverBroom;
    public GameObject SuperCoolSword;
    /// <summary>
    /// Last name passed to SetWeaponName. SwitchRufusWeapon passes the same string it matched, such
    /// as "WeaponFork".
    /// </summary>
    public string weaponName;
    /// <summary>
    /// Weapons for CharacterHandleWeaponClunky, indexed 0 to 7 in the order Broom, Hoe, Staff,
    /// Shin, Banana, Fork, Silver, Cool.
    /// </summary>
    public Weapon[] weaponNormal;
    /// <summary>
    /// Weapons for CharacterHandleWeaponUp, using the same index order as weaponNormal.
    /// </summary>
    public Weapon[] weaponUp;
    /// <summary>
    /// Weapons for CharacterHandleWeaponDown, using the same index order as weaponNormal.
    /// </summary>
    public Weapon[] weaponDown;

    /// <summary>
    /// Virtual, and SwitchRufusWeapon records the name through it, so an override changes what
    /// every switch stores.
    /// </summary>
    public virtual void SetWeaponName(string name)
    {
        weaponName = name;
    }

    /// <summary>
    /// Matches the argument with ordinal, case-sensitive string equality against eight fixed names.
    /// The names are distinct, so at most one block runs. For example, "WeaponShin" activates
    /// MammothShin only, stores "WeaponShin" and installs index 3 from each of the three arrays.
    /// </summary>
    public virtual void SwitchRufusWeapon(string weapon)
    {
        if (weapon == "WeaponBroom")
        {
            Broom.SetActive(true);
            GoldenHoe.SetActive(false);
            PriestStaff.SetActive(false);
            MammothShin.SetActive(false);
            VeryLongBanana.SetActive(false);
            BarbecueFork.SetActive(false);
            SilverBroom.SetActive(false);
            SuperCoolSword.SetActive(false);
            SetWeaponName("WeaponBroom");
            // The handlers are fetched from this GameObject on every switch. A missing handler
            // makes its GetComponent return null.
            var rufusHandleWeapon = GetComponent<CharacterHandleWeaponClunky>();
            rufusHandleWeapon.InitialWeapon = weaponNormal[0];
            // Setup runs right after InitialWeapon is changed, so the handler re-initialises with
            // the newly chosen weapon.
            rufusHandleWeapon.Setup();
            // The up and down handlers follow the same assign-then-Setup order with their own
            // arrays at the same index.
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            rufusHandleWeaponUp.InitialWeapon = weaponUp[0];
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            rufusHandleWeaponDown.InitialWeapon = weaponDown[0];
            rufusHandleWeaponDown.Setup();
        }

        // Same steps as the broom block, with GoldenHoe active and index 1.
        if (weapon == "WeaponHoe")
        {
            Broom.SetActive(false);
            GoldenHoe.SetActive(true);
            PriestStaff.SetActive(false);
            MammothShin.SetActive(false);
            VeryLongBanana.SetActive(false);
            BarbecueFork.SetActive(false);
            SilverBroom.SetActive(false);
            SuperCoolSword.SetActive(false);
            SetWeaponName("WeaponHoe");
            var rufusHandleWeapon = GetComponent<CharacterHandleWeaponClunky>();
            rufusHandleWeapon.InitialWeapon = weaponNormal[1];
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            rufusHandleWeaponUp.InitialWeapon = weaponUp[1];
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            rufusHandleWeaponDown.InitialWeapon = weaponDown[1];
            rufusHandleWeaponDown.Setup();
        }

        // Same steps with PriestStaff active and index 2.
        if (weapon == "WeaponStaff")
        {
            Broom.SetActive(false);
            GoldenHoe.SetActive(false);
            PriestStaff.SetActive(true);
            MammothShin.SetActive(false);
            VeryLongBanana.SetActive(false);
            BarbecueFork.SetActive(false);
            SilverBroom.SetActive(false);
            SuperCoolSword.SetActive(false);
            SetWeaponName("WeaponStaff");
            var rufusHandleWeapon = GetComponent<CharacterHandleWeaponClunky>();
            rufusHandleWeapon.InitialWeapon = weaponNormal[2];
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            rufusHandleWeaponUp.InitialWeapon = weaponUp[2];
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            rufusHandleWeaponDown.InitialWeapon = weaponDown[2];
            rufusHandleWeaponDown.Setup();
        }

        // Same steps with MammothShin active and index 3.
        if (weapon == "WeaponShin")
        {
            Broom.SetActive(false);
            GoldenHoe.SetActive(false);
            PriestStaff.SetActive(false);
            MammothShin.SetActive(true);
            VeryLongBanana.SetActive(false);
            BarbecueFork.SetActive(false);
            SilverBroom.SetActive(false);
            SuperCoolSword.SetActive(false);
            SetWeaponName("WeaponShin");
            var rufusHandleWeapon = GetComponent<CharacterHandleWeaponClunky>();
            rufusHandleWeapon.InitialWeapon = weaponNormal[3];
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            rufusHandleWeaponUp.InitialWeapon = weaponUp[3];
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            rufusHandleWeaponDown.InitialWeapon = weaponDown[3];
            rufusHandleWeaponDown.Setup();
        }

        // Same steps with VeryLongBanana active and index 4.
        if (weapon == "WeaponBanana")
        {
            Broom.SetActive(false);
            GoldenHoe.SetActive(false);
            PriestStaff.SetActive(false);
            MammothShin.SetActive(false);
            VeryLongBanana.SetActive(true);
            BarbecueFork.SetActive(false);
            SilverBroom.SetActive(false);
            SuperCoolSword.SetActive(false);
            SetWeaponName("WeaponBanana");
            var rufusHandleWeapon = GetComponent<CharacterHandleWeaponClunky>();
            rufusHandleWeapon.InitialWeapon = weaponNormal[4];
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            rufusHandleWeaponUp.InitialWeapon = weaponUp[4];
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            rufusHandleWeaponDown.InitialWeapon = weaponDown[4];
            rufusHandleWeaponDown.Setup();
        }

        // Same steps with BarbecueFork active and index 5.
        if (weapon == "WeaponFork")
        {
            Broom.SetActive(false);
            GoldenHoe.SetActive(false);
            PriestStaff.SetActive(false);
            MammothShin.SetActive(false);
            VeryLongBanana.SetActive(false);
            BarbecueFork.SetActive(true);
            SilverBroom.SetActive(false);
            SuperCoolSword.SetActive(false);
            SetWeaponName("WeaponFork");
            var rufusHandleWeapon = GetComponent<CharacterHandleWeaponClunky>();
            rufusHandleWeapon.InitialWeapon = weaponNormal[5];
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            rufusHandleWeaponUp.InitialWeapon = weaponUp[5];
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            rufusHandleWeaponDown.InitialWeapon = weaponDown[5];
            rufusHandleWeaponDown.Setup();
        }

        // Same steps with SilverBroom active and index 6.
        if (weapon == "WeaponSilver")
        {
            Broom.SetActive(false);
            GoldenHoe.SetActive(false);
            PriestStaff.SetActive(false);
            MammothShin.SetActive(false);
            VeryLongBanana.SetActive(false);
            BarbecueFork.SetActive(false);
            SilverBroom.SetActive(true);
            SuperCoolSword.SetActive(false);
            SetWeaponName("WeaponSilver");
            var rufusHandleWeapon = GetComponent<CharacterHandleWeaponClunky>();
            rufusHandleWeapon.InitialWeapon = weaponNormal[6];
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            rufusHandleWeaponUp.InitialWeapon = weaponUp[6];
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            rufusHandleWeaponDown.InitialWeapon = weaponDown[6];
            rufusHandleWeaponDown.Setup();
        }

        // Same steps with SuperCoolSword active and index 7, the last entry each array needs.
        if (weapon == "WeaponCool")
        {
            Broom.SetActive(false);
            GoldenHoe.SetActive(false);
            PriestStaff.SetActive(false);
            MammothShin.SetActive(false);
            VeryLongBanana.SetActive(false);
            BarbecueFork.SetActive(false);
            SilverBroom.SetActive(false);
            SuperCoolSword.SetActive(true);
            SetWeaponName("WeaponCool");
            var rufusHandleWeapon = GetComponent<CharacterHandleWeaponClunky>();
            rufusHandleWeapon.InitialWeapon = weaponNormal[7];
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            rufusHandleWeaponUp.InitialWeapon = weaponUp[7];
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            rufusHandleWeaponDown.InitialWeapon = weaponDown[7];
            rufusHandleWeaponDown.Setup();
        }
    }

    /// <summary>
    /// Has an empty body, so this component does no per-frame work.
    /// </summary>
    public void Update()
    {
    }
}
