/*
 * Sequencer command that opens the underground map and freezes the first player. Awake disables
 * objects through the map's SimpleActivator and then starts a coroutine. After 0.1 seconds, the
 * coroutine fades the map in, blocks pausing, freezes the player and its animator, and turns off
 * the ArmpitShot ability.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandUndergroundMap : SequencerCommand
    {
        GameObject UndergroundMapUI;
        GameObject CameraUI;


        public void Awake()
        {
            UndergroundMapUI = GameObject.Find("UndergroundMap");
            UndergroundMapUI.GetComponent<SimpleActivator>().DisableObjects();
            StartCoroutine(CharacterFreeze());
        }

        
        System.Collections.IEnumerator CharacterFreeze()
        {
            yield return new WaitForSeconds(0.1f);
            UndergroundMapUI.GetComponent<MenuFade>().MenuOn();
            //Freeze Character and Weapons
            Object.FindObjectOfType<GameManagerClunky>().PreventPause = true;
            LevelManager.Instance.Players[0].Freeze();
            LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;

            var armpitShot = LevelManager.Instance.Players[0].GetComponent<CharacterHandleSecondaryWeaponClunky>();
            armpitShot.AbilityPermitted = false;
            // Nothing in this command undoes the freeze, so it stays in effect after Stop.
            Stop();


        }

        public void Update()
        {

        }

        public void OnDestroy()
        {

        }

    }
}
