/*
 * Opens one of eight treasure-map menus by matching a string key against fixed names and calling
 * MenuOn on the matching MenuFade field.
 */
using UnityEngine;


public class TreasuresMaps : MonoBehaviour
{
    public MenuFade TreasurePotatoPrettyForest; 
    public MenuFade TreasurePotatoDarkForest; 
    public MenuFade TreasurePotatoStinkyDungeon; 
    public MenuFade TreasurePotatoFoggyLake; 

    public MenuFade TreasureWeaponCool;
    public MenuFade TreasureWeaponGold;
    public MenuFade TreasureWeaponBone;
    public MenuFade TreasureWeaponSilver;

    /// <summary>
    /// Matching is exact and case-sensitive; every check runs, each key matches at most one field,
    /// and an unknown key opens nothing.
    /// </summary>
    public void OpenTreasureMap(string map)
    {
        if (map == "PotatoPrettyForest") { TreasurePotatoPrettyForest.MenuOn(); }
        if (map == "PotatoDarkForest") { TreasurePotatoDarkForest.MenuOn(); }
        if (map == "PotatoStinkyDungeon") { TreasurePotatoStinkyDungeon.MenuOn(); }
        if (map == "PotatoFoggyLake") { TreasurePotatoFoggyLake.MenuOn(); }

        // Weapon keys work the same way, so "WeaponGold" opens only TreasureWeaponGold.
        if (map == "WeaponCool") { TreasureWeaponCool.MenuOn(); }
        if (map == "WeaponGold") { TreasureWeaponGold.MenuOn(); }
        if (map == "WeaponBone") { TreasureWeaponBone.MenuOn(); }
        if (map == "WeaponSilver") { TreasureWeaponSilver.MenuOn(); }
    }
}
