using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

/// <summary>
/// Equips one of eight weapons by name, showing its model and setting up the normal, up and down
/// handlers.
/// </summary>
public class SwitchWeapon : MonoBehaviour
{
    public GameObject Broom;
    public GameObject GoldenHoe;
    public GameObject PriestStaff;
    public GameObject MammothShin;
    public GameObject VeryLongBanana;
    public GameObject BarbecueFork;
    public GameObject SilverBroom;
    public GameObject SuperCoolSword;
    public string weaponName;
    /// <summary>
    /// The three arrays are indexed by weapon in this order: Broom 0, Hoe 1, Staff 2, Shin 3,
    /// Banana 4, Fork 5, Silver 6, Cool 7. Each array needs all eight entries, or a switch to a
    /// later weapon throws.
    /// </summary>
    public Weapon[] weaponNormal;
    public Weapon[] weaponUp;
    public Weapon[] weaponDown;

    public virtual void SetWeaponName(string name)
    {
        weaponName = name;
    }

    /// <summary>
    /// The weapon string must exactly match one of the eight names, or nothing changes at all.
    /// Every branch hides the other seven models so that only one is ever visible, then records the
    /// name, and then sets each weapon handler.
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
            // Keeps weaponName in step with the weapon that is shown.
            SetWeaponName("WeaponBroom");
            var rufusHandleWeapon = GetComponent<CharacterHandleWeaponClunky>();
            var firstWeapon = weaponNormal[0];
            // InitialWeapon has to be set before Setup, so that Setup equips this weapon.
            rufusHandleWeapon.InitialWeapon = firstWeapon;
            rufusHandleWeapon.Setup();
            // The up and down handlers are switched in the same way, so that every attack
            // direction uses the same weapon.
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            var firstWeaponUp = weaponUp[0];
            rufusHandleWeaponUp.InitialWeapon = firstWeaponUp;
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            var firstWeaponDown = weaponDown[0];
            rufusHandleWeaponDown.InitialWeapon = firstWeaponDown;
            rufusHandleWeaponDown.Setup();
        }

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
            var firstWeapon = weaponNormal[1];
            rufusHandleWeapon.InitialWeapon = firstWeapon;
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            var firstWeaponUp = weaponUp[1];
            rufusHandleWeaponUp.InitialWeapon = firstWeaponUp;
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            var firstWeaponDown = weaponDown[1];
            rufusHandleWeaponDown.InitialWeapon = firstWeaponDown;
            rufusHandleWeaponDown.Setup();
        }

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
            var firstWeapon = weaponNormal[2];
            rufusHandleWeapon.InitialWeapon = firstWeapon;
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            var firstWeaponUp = weaponUp[2];
            rufusHandleWeaponUp.InitialWeapon = firstWeaponUp;
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            var firstWeaponDown = weaponDown[2];
            rufusHandleWeaponDown.InitialWeapon = firstWeaponDown;
            rufusHandleWeaponDown.Setup();
        }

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
            var firstWeapon = weaponNormal[3];
            rufusHandleWeapon.InitialWeapon = firstWeapon;
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            var firstWeaponUp = weaponUp[3];
            rufusHandleWeaponUp.InitialWeapon = firstWeaponUp;
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            var firstWeaponDown = weaponDown[3];
            rufusHandleWeaponDown.InitialWeapon = firstWeaponDown;
            rufusHandleWeaponDown.Setup();
        }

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
            var firstWeapon = weaponNormal[4];
            rufusHandleWeapon.InitialWeapon = firstWeapon;
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            var firstWeaponUp = weaponUp[4];
            rufusHandleWeaponUp.InitialWeapon = firstWeaponUp;
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            var firstWeaponDown = weaponDown[4];
            rufusHandleWeaponDown.InitialWeapon = firstWeaponDown;
            rufusHandleWeaponDown.Setup();
        }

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
            var firstWeapon = weaponNormal[5];
            rufusHandleWeapon.InitialWeapon = firstWeapon;
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            var firstWeaponUp = weaponUp[5];
            rufusHandleWeaponUp.InitialWeapon = firstWeaponUp;
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            var firstWeaponDown = weaponDown[5];
            rufusHandleWeaponDown.InitialWeapon = firstWeaponDown;
            rufusHandleWeaponDown.Setup();
        }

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
            var firstWeapon = weaponNormal[6];
            rufusHandleWeapon.InitialWeapon = firstWeapon;
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            var firstWeaponUp = weaponUp[6];
            rufusHandleWeaponUp.InitialWeapon = firstWeaponUp;
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            var firstWeaponDown = weaponDown[6];
            rufusHandleWeaponDown.InitialWeapon = firstWeaponDown;
            rufusHandleWeaponDown.Setup();
        }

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
            var firstWeapon = weaponNormal[7];
            rufusHandleWeapon.InitialWeapon = firstWeapon;
            rufusHandleWeapon.Setup();
            var rufusHandleWeaponUp = GetComponent<CharacterHandleWeaponUp>();
            var firstWeaponUp = weaponUp[7];
            rufusHandleWeaponUp.InitialWeapon = firstWeaponUp;
            rufusHandleWeaponUp.Setup();
            var rufusHandleWeaponDown = GetComponent<CharacterHandleWeaponDown>();
            var firstWeaponDown = weaponDown[7];
            rufusHandleWeaponDown.InitialWeapon = firstWeaponDown;
            rufusHandleWeaponDown.Setup();
        }
    }

    public void Update()
    {
    }
}
