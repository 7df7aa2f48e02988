using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// A level manager that removes a life on death and handles the game over once no lives are left
    /// </summary>
    public class ClunkyHeroLevelManager : LevelManager
    {
        /// <summary>
        /// Seconds to wait between the game over event and showing the game over menu.
        /// </summary>
        public int GameOverDelay = 2;
        
        /// <summary>
        /// In solo mode, removes a life and, if none are left, shows the game over menu and clears temporary effects
        /// </summary>
        /// <returns>The restart.</returns>
        protected override IEnumerator SoloModeRestart()
        {
            // if there are no prefabs referenced by the level manager and there's no character already in the scene, we're not respawning !
            if ((PlayerPrefabs.Count() <= 0) && (SceneCharacters.Count <= 0))
            {
                yield break;
            }

            // A MaximumLives of zero or less means lives are not counted, so nothing here runs.
            if (GameManager.Instance.MaximumLives > 0)
            {
                GameManager.Instance.LoseLife();

                // Only when the last life is lost: pause and inventory are blocked first so
                // neither can open during the delay before the menu appears.
                if (GameManager.Instance.CurrentLives <= 0)
                {
                    CorgiEngineEvent.Trigger(CorgiEngineEventTypes.GameOver);
                    FindObjectOfType<GameManagerClunky>().PreventPause = true;
                    FindObjectOfType<ClunkyHeroInventoryInputManager>().PreventInventory = true;
                    yield return new WaitForSeconds(GameOverDelay);
                    GameObject.Find("GameOver").GetComponent<MenuFade>().MenuOn();

                    // Every temporary item effect is switched off so none carries over past the
                    // game over.
                    var tes = GameObject.Find("TemporaryEffects").GetComponent<TemporaryEffectsSwitcher>();
                    tes.BloodyKnifeOff();
                    tes.BlueFeatherOff();
                    tes.BronzeSpoonOff();
                    tes.FartingCiderOff();
                    tes.MagicBaguetteOff();
                    tes.PsyloShroomOff();
                    tes.SaltyPretzelOff();
                    tes.SpellBookOff();
                    tes.UnauthorizedPotionOff();
                    tes.WickedLanternOff();

                    // The running flags are reset too, so fart and shroom effects do not resume
                    // from a started state.
                    var ctie = FindObjectOfType<ClunkyTemporaryItemsEffects>();
                    ctie.fartsEnabled = false;
                    ctie.fartsStarted = false;
                    ctie.shroomEnabled = false;
                    ctie.shroomStarted = false;
                    ctie.ArmpitMultiplier = false;
                    
                    
                    // Turns the damaging shield ability off for the first player before starting
                    // the shield.
                    CharacterDamagingShield damagingShield = LevelManager.Instance.Players[0].GetComponent<CharacterDamagingShield>();
                    damagingShield.AbilityPermitted = false;
                    damagingShield.StartDamagingShield();
                }
            }
        }
    }
}
