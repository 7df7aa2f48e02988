/*
 * Shows an area map panel while the player holds the map input (the Player1_PrevInv axis or the M
 * key), and hides it once both are released, by polling input in Update every frame. For each of
 * 29 areas, a child of CanvasInGameMap named after that area is shown only when the active scene
 * has that area's name and a matching Dialogue System Lua boolean is true. Otherwise the panel
 * still opens, but without a map child. ControllerInGameMap's MenuOn and MenuOff open and close
 * the panel, and the inventory input manager's InventoryOpenPublic flag suspends all of this while
 * the inventory is open. Which children are active is the only state carried between frames: on
 * release every map child is hidden, and a short coroutine turns MapUnavailable back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
using UnityEngine.SceneManagement;
using PixelCrushers.DialogueSystem;

namespace MoreMountains.InventoryEngine
{
    /// <summary>
    /// All three references below are public fields, so each must be set before Update first runs.
    /// A null reference throws on its first use, and the inventory manager is used on every frame.
    /// </summary>
    public class InGameMap : MonoBehaviour
    {

        /// <summary>
        /// Its InventoryOpenPublic flag is read at the top of every Update, so it decides whether
        /// this class does anything at all that frame.
        /// </summary>
        public ClunkyHeroInventoryInputManager _InputManager;
        /// <summary>
        /// Each frame the map input is held, MenuOn can be called twice (once from a matching area
        /// block and once from the generic call after the blocks). MenuOff is called on every frame
        /// the input is released.
        /// </summary>
        public MenuFade ControllerInGameMap;
        /// <summary>
        /// Used only through its transform. The children MapUnavailable and Map_&lt;area&gt; are
        /// looked up by exact name on each use, so renaming one in the scene breaks the lookup
        /// here.
        /// </summary>
        public CanvasGroup CanvasInGameMap;
                    
        /// <summary>
        /// Keeps no fields of its own between frames. It works in a fixed order: pass the run input
        /// through, try each area block, open the panel generically, then close everything if the
        /// input is released.
        /// </summary>
        void Update()
        {
            // The early return also skips the close branch below. If the inventory opens while the
            // map panel is showing, the panel and its active children stay as they are until the
            // inventory closes again.
            if (_InputManager.InventoryOpenPublic)
                return;

            //run off
            if (Input.GetAxis("Player1_PrevInv") != 0)
            {
                // Only the axis triggers this, not the M key. It is called on every frame the axis
                // is nonzero, even when Time.timeScale is 0, and is paired with RunButtonUp in the
                // release branch.
                InputManager.Instance.RunButtonDown();
            }


            // Each area block follows this pattern: the input test comes first, and &&
            // short-circuits, so the Lua variable is only read while the map input is held. For
            // example, in scene "Village" with VillageMap true, pressing M hides MapUnavailable,
            // shows Map_Village and calls MenuOn. With VillageMap false, this block is skipped and
            // only the generic MenuOn further down runs.
            if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("VillageMap").AsBool))
            {
            // The scene name is compared with exact, case-sensitive string equality. Because every
            // block tests a different name, at most one of the 29 blocks can pass this inner test
            // in any frame.
            if(SceneManager.GetActiveScene().name =="Village"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                // The placeholder is hidden before the map is shown so the two do not sit on the
                // panel together. It only becomes active again through ReactivateMapUnavailable
                // after the input is released.
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                // Transform.Find searches only direct children of the canvas unless a path is
                // given. If the child is missing, Find returns null and the .gameObject access
                // throws.
                CanvasInGameMap.transform.Find ("Map_Village").gameObject.SetActive (true);
                // The generic MenuOn after all the blocks runs again in this same frame, so this
                // call is not the only way the panel opens.
                ControllerInGameMap.MenuOn ();
            }
            }


            // Same pattern as the Village block. The blocks' order does not affect the result,
            // because at most one scene name can match.
            if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("TowerMap").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="Tower"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_Tower").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }
            

         if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("PrettyForest01Map").AsBool))
            {
            // The three names that tie an area together each use a different spelling: the scene
            // has an underscore (PrettyForest_01), the Lua variable has none plus a Map suffix
            // (PrettyForest01Map), and the child has a Map_ prefix (Map_PrettyForest01). Adding an
            // area needs all three to agree, plus a line in the release branch.
            if(SceneManager.GetActiveScene().name =="PrettyForest_01"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_PrettyForest01").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

            if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("PrettyForest02Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="PrettyForest_02"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_PrettyForest02").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("PrettyForest03Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="PrettyForest_03"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_PrettyForest03").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("PrettyForest04Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="PrettyForest_04"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_PrettyForest04").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("DarkForest01Map").AsBool))
            {
            // For example, in DarkForest_01 with DarkForest01Map still false, this block's outer
            // test fails. The panel then opens through the generic MenuOn without
            // Map_DarkForest01.
            if(SceneManager.GetActiveScene().name =="DarkForest_01"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_DarkForest01").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("DarkForest02Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="DarkForest_02"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_DarkForest02").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("DarkForest03Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="DarkForest_03"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_DarkForest03").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("DarkForest04Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="DarkForest_04"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_DarkForest04").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("DarkForest05Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="DarkForest_05"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_DarkForest05").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("StinkyDungeon01Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="StinkyDungeon_01"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_StinkyDungeon01").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }
    
          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("StinkyDungeon02Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="StinkyDungeon_02"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_StinkyDungeon02").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }
    
          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("StinkyDungeon03Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="StinkyDungeon_03"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_StinkyDungeon03").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("StinkyDungeon04Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="StinkyDungeon_04"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_StinkyDungeon04").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("StinkyDungeon05Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="StinkyDungeon_05"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_StinkyDungeon05").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("FoggyLake01Map").AsBool))
            {
            // Unlocking is read live from Lua each frame. Once FoggyLake01Map becomes true, the
            // next press in FoggyLake_01 shows the map, with no caching here.
            if(SceneManager.GetActiveScene().name =="FoggyLake_01"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_FoggyLake01").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }
 
          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("FoggyLake02Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="FoggyLake_02"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_FoggyLake02").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("FoggyLake03Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="FoggyLake_03"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_FoggyLake03").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("FoggyLake04Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="FoggyLake_04"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_FoggyLake04").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }
 
          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("FoggyLake05Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="FoggyLake_05"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_FoggyLake05").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("Wasteland01Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="Wasteland_01"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_Wasteland01").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }
    
          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("Wasteland02Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="Wasteland_02"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_Wasteland02").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }
    
          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("Wasteland03Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="Wasteland_03"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_Wasteland03").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

          if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("Wasteland04Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="Wasteland_04"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_Wasteland04").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

            if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("EvilCastle01Map").AsBool))
            {
            // This is the last area block. Anything after it runs whether or not any block
            // matched.
            if(SceneManager.GetActiveScene().name =="EvilCastle_01"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_EvilCastle01").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

            if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("EvilCastle02Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="EvilCastle_02"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_EvilCastle02").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

            if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("EvilCastle03Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="EvilCastle_03"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_EvilCastle03").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }

            if ((Input.GetAxis("Player1_PrevInv") != 0 || Input.GetKey(KeyCode.M)) 
            && (DialogueLua.GetVariable("EvilCastle04Map").AsBool))
            {
            if(SceneManager.GetActiveScene().name =="EvilCastle_04"
            && !_InputManager.InventoryOpenPublic
            && Time.timeScale > 0)
            {
                CanvasInGameMap.transform.Find ("MapUnavailable").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_EvilCastle04").gameObject.SetActive (true);
                ControllerInGameMap.MenuOn ();
            }
            }


            // Opens the panel whenever the map input is held and time is running, even in scenes
            // with no block, such as one not listed above. In that case the panel shows only the
            // children left active, normally MapUnavailable. While Time.timeScale is 0, holding
            // the input neither opens nor closes the panel, because the release branch also needs
            // the input to be up.
            if ((Input.GetAxis ("Player1_PrevInv") != 0 || Input.GetKey (KeyCode.M)) && Time.timeScale > 0) {
                ControllerInGameMap.MenuOn ();
            }

            // This is a level test, not an edge test. On every frame that neither map input is
            // held, it calls MenuOff, performs all the Find calls, may call RunButtonUp, and
            // starts a new coroutine.
            if (Input.GetAxis ("Player1_PrevInv") == 0 && !_InputManager.InventoryOpenPublic && !Input.GetKey (KeyCode.M)) {
                // The panel is closed first, and then its children are reset, so the next MenuOn
                // starts from a panel with no map child shown.
                ControllerInGameMap.MenuOff ();
                // Every map child is hidden, not just the one shown. Because of this, no record is
                // needed of which area opened the panel. A child missing from the canvas makes its
                // Find return null and throws here on every released frame.
                CanvasInGameMap.transform.Find ("Map_Tower").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_Village").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_PrettyForest01").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_PrettyForest02").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_PrettyForest03").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_PrettyForest04").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_DarkForest01").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_DarkForest02").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_DarkForest03").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_DarkForest04").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_DarkForest05").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_StinkyDungeon01").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_StinkyDungeon02").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_StinkyDungeon03").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_StinkyDungeon04").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_StinkyDungeon05").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_FoggyLake01").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_FoggyLake02").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_FoggyLake03").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_FoggyLake04").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_FoggyLake05").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_Wasteland01").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_Wasteland02").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_Wasteland03").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_Wasteland04").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_EvilCastle01").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_EvilCastle02").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_EvilCastle03").gameObject.SetActive (false);
                CanvasInGameMap.transform.Find ("Map_EvilCastle04").gameObject.SetActive (false);

                // Run is released only when the run button itself is not held. Letting go of the
                // map axis therefore does not cancel a run the player is holding on Player1_Run.
                if (!Input.GetButton ("Player1_Run")) {
                    // This mirrors RunButtonDown from the top of Update. It is called on each
                    // released frame while Player1_Run is up, not only once after the map closes.
                    InputManager.Instance.RunButtonUp ();
                }
                //Check to make sure that if you close the map before doing anything else you haven't aggro'd the map displays
                StartCoroutine (ReactivateMapUnavailable ());
            }

        }

        /// <summary>
        /// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the 0.01 second wait does
        /// not finish until time resumes. Unity also stops coroutines when this GameObject is
        /// deactivated, in which case the placeholder is not turned back on.
        /// </summary>
        IEnumerator ReactivateMapUnavailable()
        {
            //wait for the given time, then do the following...
            yield return new WaitForSeconds(0.01f);
            // Runs about 0.01 seconds after a released frame, so the next opening in an area
            // without an unlocked map shows the placeholder. When an area block does match, it
            // hides the placeholder again before its MenuOn.
            CanvasInGameMap.transform.Find("MapUnavailable").gameObject.SetActive(true);

        }

    }
}
