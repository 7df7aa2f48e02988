/*
 * Opens and closes an underground travel map from a conversation. Launching turns off UI
 * navigation, finds the map by name, disables objects through its SimpleActivator and sets a Lua
 * flag. A coroutine then opens the map's MenuFade after 0.1, freezes the first player and blocks
 * pausing and the secondary weapon, and after another 0.6 calls SelectVillage and restores
 * navigation. Closing reverses the freeze and pause block, reactivates the GreedyMole
 * conversation, and 0.8 later gives the ability back only if SkillArmpitShot is true.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.CorgiEngineSupport;
using UnityEngine;
using UnityEngine.EventSystems;

public class UndergroundMapLauncher : MonoBehaviour
{
    /// <summary>
    /// Private and found by name on each launch; OpenMapAfterDelay reads it after its first wait.
    /// </summary>
    GameObject UndergroundMapUI;
    /// <summary>
    /// Name of the Dialogue System Lua variable that launching sets to true.
    /// </summary>
    public string MoleLocationToUnlock;

    /// <summary>
    /// The Lua variable is set and this object's ConversationZone disabled at once, while the map
    /// opens only after the delays in OpenMapAfterDelay.
    /// </summary>
    public void LaunchUndergroundMap()
    {
        // Navigation events stay off until OpenMapAfterDelay finishes, about 0.7 after this call.
        EventSystem.current.sendNavigationEvents = false;
        // GameObject.Find only returns active objects, so UndergroundMap must be active here or
        // the next line throws.
        UndergroundMapUI = GameObject.Find("UndergroundMap");
        UndergroundMapUI.GetComponent<SimpleActivator>().DisableObjects();
        GetComponent<ConversationZone>().Activable = false;
        StartCoroutine(OpenMapAfterDelay()); 
        DialogueLua.SetVariable(MoleLocationToUnlock, true);
    }

    IEnumerator OpenMapAfterDelay()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 would stall the map opening.
        yield return new WaitForSeconds(0.1f);

        UndergroundMapUI.GetComponent<MenuFade>().MenuOn();

        SetUndergroundTravel undergroundTravel;
        undergroundTravel = UndergroundMapUI.GetComponent<SetUndergroundTravel>();

        // Pausing, movement, animation and the secondary weapon stay held until
        // CloseUndergroundMap reverses them; Players[0] requires at least one player to exist.
        FindObjectOfType<GameManagerClunky>().PreventPause = true;
        LevelManager.Instance.Players[0].Freeze();
        LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
        LevelManager.Instance.Players[0].GetComponent<CharacterHandleSecondaryWeaponClunky>().AbilityPermitted = false;

        // SelectVillage runs about 0.7 after launch in total, 0.1 plus 0.6.
        yield return new WaitForSeconds(0.6f);
        undergroundTravel.SelectVillage();

        EventSystem.current.sendNavigationEvents = true;
    }

    public void CloseUndergroundMap()
    {
        // Reverses the freeze, animator speed and pause block from OpenMapAfterDelay; the ability
        // is handled separately below.
        LevelManager.Instance.Players[0].UnFreeze();
        LevelManager.Instance.Players[0].CharacterAnimator.speed = 1;
        FindObjectOfType<GameManagerClunky>().PreventPause = false;
        // Re-enables the ConversationZone under the object named GreedyMole, whereas launching
        // disabled the zone on this object.
        GameObject.Find("GreedyMole").GetComponentInChildren<ConversationZone>().Activable = true;

        StartCoroutine(ReactivateArmpit());
    }

    IEnumerator ReactivateArmpit()
    {
        // The ability comes back 0.8 after closing and only if the skill flag is set; otherwise it
        // stays blocked as launching left it.
        yield return new WaitForSeconds(0.8f);

        if (DialogueLua.GetVariable("SkillArmpitShot").AsBool) // if armpit shot skill is unlocked, reactivate player's armpit ability after we deactivated it when we entered the mole's map
        {
            LevelManager.Instance.Players[0].GetComponent<CharacterHandleSecondaryWeaponClunky>().AbilityPermitted = true; 
        }
    }
}
