/*
 * Runs a five-panel menu (inventory, map, quests, skills, bonus) arranged in a ring, and moves one
 * step per arrow button, key or axis press. NextMenu and PrevMenu play the current panel's
 * slide-out clip, hide the navigation arrows and start a coroutine. After 0.2 seconds that
 * coroutine swaps which panel GameObject is active, plays the incoming slide-in clip, stores the
 * new index in activeMenu and shows the arrows again. Update ignores input while the arrows are
 * hidden, so key and axis presses can only start a transition when none is running. Sliding away
 * from the inventory turns off input on the inventory manager and navigation on both displays, and
 * sliding back restores them. The map and skills panels are filled from Dialogue System Lua
 * variables just before they are shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using PixelCrushers.DialogueSystem;
using static PixelCrushers.DialogueSystem.DialogueLua;

namespace MoreMountains.InventoryEngine
{

	/// <summary>
	/// Update and the transition coroutines both run on this component, since every coroutine is
	/// started here with StartCoroutine.
	/// </summary>
	public class PanelsSlider : MonoBehaviour
	{
		/// <summary>
		/// Each panel's Animator must have the states that are played by name. Leaving a panel
		/// plays &lt;Panel&gt;SlideL_out or &lt;Panel&gt;SlideR_out, and entering one plays
		/// &lt;Panel&gt;SlideL_in or &lt;Panel&gt;SlideR_in. The inventory animator also needs a
		/// Static state, which ResetSlidesStarter uses.
		/// </summary>
		public Animator animatorInventory;
		public Animator animatorMap;
		public Animator animatorQuests;
		public Animator animatorSkills;
		public Animator animatorBonus;

        /// <summary>
        /// Six skill slots. Each one needs direct children named Locked and named after its skill,
        /// because Transform.Find returns null for a missing child and the SetActive call after it
        /// would then throw. Note that Skill03 holds Dive and Skill04 holds Dash.
        /// </summary>
        public CanvasGroup Skill01;
        public CanvasGroup Skill02;
        public CanvasGroup Skill03;
        public CanvasGroup Skill04;
        public CanvasGroup Skill05;
        public CanvasGroup Skill06;

        /// <summary>
        /// Panel roots. Each coroutine switches the incoming panel on before it switches the
        /// outgoing one off, so for that frame both panels are active. ResetSlidesStarter switches
        /// all five off.
        /// </summary>
        public GameObject inventory;
		public GameObject map;
		public GameObject quests;
		public GameObject skills;
		public GameObject bonus;

		/// <summary>
		/// Key names passed to Input.GetKeyDown, here the top-row digit keys. These fields are
		/// private and not serialized, so they can only be changed in code.
		/// </summary>
		private string NextPanelKey = "3";
		private string PrevPanelKey = "2";
		/// <summary>
		/// Update invokes these buttons' onClick instead of calling NextMenu or PrevMenu directly,
		/// so key and axis input runs every listener attached to the buttons.
		/// </summary>
		public Button arrowNext;
		public Button arrowPrev;
		/// <summary>
		/// Also acts as the transition lock. NextMenu and PrevMenu hide it, each coroutine shows it
		/// again as its last step, and Update returns early while it is inactive.
		/// </summary>
		public GameObject NavigationArrow;
		/// <summary>
		/// Current panel index: 1 inventory, 2 map, 3 quests, 4 skills, 5 bonus. With any other
		/// value, NextMenu and PrevMenu do nothing. The index changes only when a coroutine
		/// finishes or in ResetSlidesStarter, never at the start of a transition.
		/// </summary>
		public int activeMenu = 1;

        /// <summary>
        /// InventoryOpenPublic gates all arrow input in Update. InputsActive is switched off while
        /// a panel other than the inventory is showing.
        /// </summary>
        public ClunkyHeroInventoryInputManager _InputManager;
        /// <summary>
        /// Both displays have EnableNavigation turned off when the inventory slides away and back
        /// on when it returns. Only the main display gets Focus on return.
        /// </summary>
        public InventoryDisplay _mainInventoryDisplay;
        public VendorDisplay _vendorDisplay;

        /// <summary>
        /// Latch that limits one press to one arrow click. It stays set while either axis is
        /// non-zero, so holding a stick or trigger gives a single step rather than one step per
        /// frame.
        /// </summary>
        bool axisInUse = false;

        // Update is called once per frame
        void Update()
		{
      // Arrow input is ignored while the inventory is closed, and during a slide, while the
      // arrows are hidden.
      if(!_InputManager.InventoryOpenPublic || !NavigationArrow.activeSelf)
        return;

			// Either the digit key or a non-zero Player1_NextInv axis counts as a press, so
			// deflection in either direction qualifies. Both axis names must be defined in the
			// Input Manager settings, or GetAxis throws.
			if (Input.GetKeyDown(NextPanelKey) || Input.GetAxis("Player1_NextInv") != 0)
			{
        // The latch is set before the Prev check below. If next and prev are both pressed in the
        // same frame, only next fires.
        if (!axisInUse)
        {
          // Calls NextMenu through the button's listeners. That call hides NavigationArrow, which
          // blocks input here until the coroutine shows it again.
          arrowNext.onClick.Invoke();
          axisInUse = true;
        }
				
			}
			// Mirrors the Next check, using PrevPanelKey and the Player1_PrevInv axis.
			if (Input.GetKeyDown(PrevPanelKey) || Input.GetAxis("Player1_PrevInv") != 0 )
			{
        if (!axisInUse)
        {
          arrowPrev.onClick.Invoke();
          axisInUse = true;
        }
			}

      // When both axes are at rest, this clears the latch in the same frame that a key press set
      // it. Repeated key presses are held off by the hidden arrows instead. If an axis is still
      // held when a transition ends, the latch stays set, so the held axis does not fire again.
      if (Input.GetAxis("Player1_PrevInv") == 0 && Input.GetAxis("Player1_NextInv") == 0)
      {
        axisInUse = false;
      }

    }

    /// <summary>
    /// Steps forward: 1→2→3→4→5→1. The checks are separate ifs rather than else-if, but only one
    /// runs per call, because activeMenu does not change until the started coroutine resumes 0.2 s
    /// later. Each branch plays the current panel's SlideL_out clip, starts the matching coroutine
    /// and hides the arrows. Example: with activeMenu 5, the bonus animator plays BonusSlideL_out,
    /// InventoryInBonusOut runs, and the index ends at 1.
    /// </summary>
    public void NextMenu()
		{
			if (activeMenu == 1)
			{
				animatorInventory.Play("InventorySlideL_out");
                StartCoroutine(MapInInventoryOut());
                NavigationArrow.SetActive(false);
            }
			if (activeMenu == 2)
			{
				animatorMap.Play("MapSlideL_out");
				StartCoroutine(QuestsInMapOut());
                NavigationArrow.SetActive(false);
            }
			if (activeMenu == 3)
			{
                // The skills panel is refreshed here, before it is shown, from Dialogue System Lua
                // variables. When a variable's AsBool is true, the slot's Locked child is hidden
                // and its skill child is shown; otherwise the reverse.
                if (DialogueLua.GetVariable("SkillDoubleJump").AsBool)
                {
                    Skill01.transform.Find("Locked").gameObject.SetActive(false);
                    Skill01.transform.Find("SkillDoubleJump").gameObject.SetActive(true);
                }
                else
                {
                    Skill01.transform.Find("Locked").gameObject.SetActive(true);
                    Skill01.transform.Find("SkillDoubleJump").gameObject.SetActive(false);
                }
                if (DialogueLua.GetVariable("SkillArmpitShot").AsBool)
                {
                    Skill02.transform.Find("Locked").gameObject.SetActive(false);
                    Skill02.transform.Find("SkillArmpitShot").gameObject.SetActive(true);
                }
                else
                {
                    Skill02.transform.Find("Locked").gameObject.SetActive(true);
                    Skill02.transform.Find("SkillArmpitShot").gameObject.SetActive(false);
                }
                if (DialogueLua.GetVariable("SkillDash").AsBool)
                {
                    Skill04.transform.Find("Locked").gameObject.SetActive(false);
                    Skill04.transform.Find("SkillDash").gameObject.SetActive(true);
                }
                else
                {
                    Skill04.transform.Find("Locked").gameObject.SetActive(true);
                    Skill04.transform.Find("SkillDash").gameObject.SetActive(false);
                }
                if (DialogueLua.GetVariable("SkillDive").AsBool)
                {
                    Skill03.transform.Find("Locked").gameObject.SetActive(false);
                    Skill03.transform.Find("SkillDive").gameObject.SetActive(true);
                }
                else
                {
                    Skill03.transform.Find("Locked").gameObject.SetActive(true);
                    Skill03.transform.Find("SkillDive").gameObject.SetActive(false);
                }
                if (DialogueLua.GetVariable("SkillBlastAttack").AsBool)
                {
                    Skill05.transform.Find("Locked").gameObject.SetActive(false);
                    Skill05.transform.Find("SkillBlastAttack").gameObject.SetActive(true);
                }
                else
                {
                    Skill05.transform.Find("Locked").gameObject.SetActive(true);
                    Skill05.transform.Find("SkillBlastAttack").gameObject.SetActive(false);
                }
                if (DialogueLua.GetVariable("SkillCling").AsBool)
                {
                    Skill06.transform.Find("Locked").gameObject.SetActive(false);
                    Skill06.transform.Find("SkillCling").gameObject.SetActive(true);
                }
                else
                {
                    Skill06.transform.Find("Locked").gameObject.SetActive(true);
                    Skill06.transform.Find("SkillCling").gameObject.SetActive(false);
                }
                // The quests out clip starts only after all six slots are set. The skills panel
                // itself stays inactive until SkillsInQuestsOut switches it on.
                animatorQuests.Play("QuestsSlideL_out");
				StartCoroutine(SkillsInQuestsOut());
                NavigationArrow.SetActive(false);
            }
			if (activeMenu == 4)
			{
				animatorSkills.Play("SkillsSlideL_out");
				StartCoroutine(BonusInSkillsOut());
                NavigationArrow.SetActive(false);
            }
			if (activeMenu == 5)
			{
				animatorBonus.Play("BonusSlideL_out");
				StartCoroutine( InventoryInBonusOut());
                NavigationArrow.SetActive(false);
            }
		}

		/// <summary>
		/// Steps backward: 1→5→4→3→2→1, mirroring NextMenu with SlideR_out clips. Only one branch
		/// runs per call, for the same reason as in NextMenu. Example: with activeMenu 1, the
		/// inventory plays InventorySlideR_out, BonusInInventoryOut runs, and the index ends at 5.
		/// </summary>
		public void PrevMenu()
		{
			if (activeMenu == 1)
			{
				animatorInventory.Play("InventorySlideR_out");
                StartCoroutine(BonusInInventoryOut());
                NavigationArrow.SetActive(false);
            }
			if (activeMenu == 2)
			{
				animatorMap.Play("MapSlideR_out");
				StartCoroutine(InventoryInMapOut());
                NavigationArrow.SetActive(false);
            }
			if (activeMenu == 3)
			{
				animatorQuests.Play("QuestsSlideR_out");
				StartCoroutine(MapInQuestsOut());
                NavigationArrow.SetActive(false);
            }
			if (activeMenu == 4)
			{
				animatorSkills.Play("SkillsSlideR_out");
				StartCoroutine(QuestsInSkillsOut());
                NavigationArrow.SetActive(false);
            }
			if (activeMenu == 5)
			{
                // Same skill-slot refresh as NextMenu's quests-to-skills branch. It is needed here
                // too because skills can also be reached backward from bonus, so a change to one
                // copy must be made in the other.
                if (DialogueLua.GetVariable("SkillDoubleJump").AsBool)
                {
                    Skill01.transform.Find("Locked").gameObject.SetActive(false);
                    Skill01.transform.Find("SkillDoubleJump").gameObject.SetActive(true);
                }
                else
                {
                    Skill01.transform.Find("Locked").gameObject.SetActive(true);
                    Skill01.transform.Find("SkillDoubleJump").gameObject.SetActive(false);
                }
                if (DialogueLua.GetVariable("SkillArmpitShot").AsBool)
                {
                    Skill02.transform.Find("Locked").gameObject.SetActive(false);
                    Skill02.transform.Find("SkillArmpitShot").gameObject.SetActive(true);
                }
                else
                {
                    Skill02.transform.Find("Locked").gameObject.SetActive(true);
                    Skill02.transform.Find("SkillArmpitShot").gameObject.SetActive(false);
                }
                if (DialogueLua.GetVariable("SkillDash").AsBool)
                {
                    Skill04.transform.Find("Locked").gameObject.SetActive(false);
                    Skill04.transform.Find("SkillDash").gameObject.SetActive(true);
                }
                else
                {
                    Skill04.transform.Find("Locked").gameObject.SetActive(true);
                    Skill04.transform.Find("SkillDash").gameObject.SetActive(false);
                }
                if (DialogueLua.GetVariable("SkillDive").AsBool)
                {
                    Skill03.transform.Find("Locked").gameObject.SetActive(false);
                    Skill03.transform.Find("SkillDive").gameObject.SetActive(true);
                }
                else
                {
                    Skill03.transform.Find("Locked").gameObject.SetActive(true);
                    Skill03.transform.Find("SkillDive").gameObject.SetActive(false);
                }
                if (DialogueLua.GetVariable("SkillBlastAttack").AsBool)
                {
                    Skill05.transform.Find("Locked").gameObject.SetActive(false);
                    Skill05.transform.Find("SkillBlastAttack").gameObject.SetActive(true);
                }
                else
                {
                    Skill05.transform.Find("Locked").gameObject.SetActive(true);
                    Skill05.transform.Find("SkillBlastAttack").gameObject.SetActive(false);
                }
                if (DialogueLua.GetVariable("SkillCling").AsBool)
                {
                    Skill06.transform.Find("Locked").gameObject.SetActive(false);
                    Skill06.transform.Find("SkillCling").gameObject.SetActive(true);
                }
                else
                {
                    Skill06.transform.Find("Locked").gameObject.SetActive(true);
                    Skill06.transform.Find("SkillCling").gameObject.SetActive(false);
                }
                animatorBonus.Play("BonusSlideR_out");
				StartCoroutine( SkillsInBonusOut());
                NavigationArrow.SetActive(false);
            }
		}

		/// <summary>
		/// Sets the index back to inventory, switches every panel off (the inventory included),
		/// then snaps the inventory animator to its Static state. If activeMenu is already 1, it
		/// does nothing and leaves panels and animators as they are. It does not restore the input
		/// and navigation flags that a slide away from the inventory turned off;
		/// ReturnInventoryActive does that.
		/// </summary>
		public void ResetSlidesStarter()
		{
			if (activeMenu != 1)
			{
				activeMenu = 1;
				map.SetActive(false);
				quests.SetActive(false);
				skills.SetActive(false);
                bonus.SetActive(false);
                inventory.SetActive(false);
                animatorInventory.Play("Static");
			}
            
		}

        /// <summary>
        /// Turns back on what MapInInventoryOut and BonusInInventoryOut switch off: the inventory
        /// object, the input manager's inputs, and navigation on both displays. Unlike the
        /// coroutines that slide the inventory back in, it does not call Focus, and it leaves
        /// activeMenu and every animator alone.
        /// </summary>
        public void ReturnInventoryActive()
        {
            inventory.SetActive(true);
            _InputManager.InputsActive = true;
            _mainInventoryDisplay.EnableNavigation = true;
            _vendorDisplay.EnableNavigation = true;
        }

		/// <summary>
		/// Forward step from inventory to map, started by NextMenu.
		/// </summary>
		IEnumerator MapInInventoryOut()
		{
			// The 0.2 s wait lets the outgoing clip play before the panels are swapped. The
			// outgoing panel is switched off at the end of this coroutine, which stops its
			// Animator, so any part of an out clip longer than 0.2 s is cut short.
			yield return new WaitForSeconds(0.2f);
            map.SetActive(true);

            // Each block shows the current scene's map only when its Lua flag is true and the
            // active scene name matches exactly. There is one active scene, so at most one block
            // acts. Example: in scene DarkForest_02 with DarkForest02Map true, MapUnavailable is
            // hidden and Map_DarkForest02 is shown; with the flag false, nothing changes. These
            // blocks only hide MapUnavailable and show map children, so every other child keeps
            // whatever state it already had.
            if (DialogueLua.GetVariable("VillageMap").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "Village")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_Village").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("TowerMap").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "Tower")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_Tower").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("PrettyForest01Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "PrettyForest_01")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_PrettyForest01").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("PrettyForest02Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "PrettyForest_02")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_PrettyForest02").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("PrettyForest03Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "PrettyForest_03")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_PrettyForest03").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("PrettyForest04Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "PrettyForest_04")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_PrettyForest04").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("DarkForest01Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "DarkForest_01")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_DarkForest01").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("DarkForest02Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "DarkForest_02")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_DarkForest02").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("DarkForest03Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "DarkForest_03")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_DarkForest03").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("DarkForest04Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "DarkForest_04")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_DarkForest04").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("DarkForest05Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "DarkForest_05")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_DarkForest05").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("StinkyDungeon01Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "StinkyDungeon_01")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_StinkyDungeon01").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("StinkyDungeon02Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "StinkyDungeon_02")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_StinkyDungeon02").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("StinkyDungeon03Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "StinkyDungeon_03")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_StinkyDungeon03").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("StinkyDungeon04Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "StinkyDungeon_04")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_StinkyDungeon04").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("StinkyDungeon05Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "StinkyDungeon_05")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_StinkyDungeon05").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("FoggyLake01Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "FoggyLake_01")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_FoggyLake01").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("FoggyLake02Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "FoggyLake_02")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_FoggyLake02").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("FoggyLake03Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "FoggyLake_03")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_FoggyLake03").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("FoggyLake04Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "FoggyLake_04")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_FoggyLake04").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("FoggyLake05Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "FoggyLake_05")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_FoggyLake05").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("Wasteland01Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "Wasteland_01")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_Wasteland01").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("Wasteland02Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "Wasteland_02")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_Wasteland02").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("Wasteland03Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "Wasteland_03")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_Wasteland03").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("Wasteland04Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "Wasteland_04")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_Wasteland04").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("EvilCastle01Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "EvilCastle_01")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_EvilCastle01").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("EvilCastle02Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "EvilCastle_02")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_EvilCastle02").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("EvilCastle03Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "EvilCastle_03")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_EvilCastle03").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("EvilCastle04Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "EvilCastle_04")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_EvilCastle04").gameObject.SetActive(true);
                }
            }

            // Navigation and inputs are switched off before the inventory object is deactivated,
            // so the inventory stops responding while another panel is in view.
            _mainInventoryDisplay.EnableNavigation = false;
            _vendorDisplay.EnableNavigation = false;
            _InputManager.InputsActive = false;
            inventory.SetActive(false);

			// The arrows come back only after activeMenu is updated, so the next accepted input
			// always reads the new index.
			animatorMap.Play("MapSlideR_in");
			activeMenu = 2;
            NavigationArrow.SetActive(true);
		}

		/// <summary>
		/// Backward step from inventory to bonus. It uses the same wait and inventory shutdown as
		/// MapInInventoryOut, but the bonus panel gets no refresh.
		/// </summary>
		IEnumerator BonusInInventoryOut()
		{
			yield return new WaitForSeconds(0.2f);
			bonus.SetActive(true);
            _mainInventoryDisplay.EnableNavigation = false;
            _vendorDisplay.EnableNavigation = false;
            _InputManager.InputsActive = false;
            inventory.SetActive(false);
            animatorBonus.Play("BonusSlideL_in");
			activeMenu = 5;
            NavigationArrow.SetActive(true);
        }

        /// <summary>
        /// Forward step from map to quests.
        /// </summary>
        IEnumerator QuestsInMapOut()
        {
            yield return new WaitForSeconds(0.2f);
            quests.SetActive(true);
            // Asks the Dialogue System to refresh its quest tracker, right after the quests panel
            // is switched on and before the map is switched off.
            DialogueManager.SendUpdateTracker();
            map.SetActive(false);

            animatorQuests.Play("QuestsSlideR_in");
            activeMenu = 3;
            NavigationArrow.SetActive(true);
        }



        /// <summary>
        /// Backward step from map to inventory. It turns the displays' navigation and the input
        /// manager's inputs back on, then calls Focus on the main display.
        /// </summary>
        IEnumerator InventoryInMapOut()
		{
			yield return new WaitForSeconds(0.2f);
			inventory.SetActive(true);
            _mainInventoryDisplay.EnableNavigation = true;
            _vendorDisplay.EnableNavigation = true;
            _InputManager.InputsActive = true;
            _mainInventoryDisplay.Focus();
            map.SetActive(false);

            animatorInventory.Play("InventorySlideL_in");
			activeMenu = 1;
            NavigationArrow.SetActive(true);
        }

		/// <summary>
		/// Forward step from quests to skills. NextMenu has already set the skill slots before this
		/// starts.
		/// </summary>
		IEnumerator SkillsInQuestsOut()
		{
			yield return new WaitForSeconds(0.2f);
			skills.SetActive(true);
			quests.SetActive(false);

			animatorSkills.Play("SkillsSlideR_in");
			activeMenu = 4;
            NavigationArrow.SetActive(true);
        }

        /// <summary>
        /// Backward step from quests to map. It repeats MapInInventoryOut's per-scene map reveal,
        /// so a new region needs a block added to both. It switches off quests instead of the
        /// inventory, leaves inventory input as it is, and plays MapSlideL_in.
        /// </summary>
        IEnumerator MapInQuestsOut()
        {
            yield return new WaitForSeconds(0.2f);
            map.SetActive(true);

            if (DialogueLua.GetVariable("VillageMap").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "Village")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_Village").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("TowerMap").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "Tower")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_Tower").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("PrettyForest01Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "PrettyForest_01")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_PrettyForest01").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("PrettyForest02Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "PrettyForest_02")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_PrettyForest02").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("PrettyForest03Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "PrettyForest_03")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_PrettyForest03").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("PrettyForest04Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "PrettyForest_04")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_PrettyForest04").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("DarkForest01Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "DarkForest_01")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_DarkForest01").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("DarkForest02Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "DarkForest_02")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_DarkForest02").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("DarkForest03Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "DarkForest_03")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_DarkForest03").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("DarkForest04Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "DarkForest_04")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_DarkForest04").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("DarkForest05Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "DarkForest_05")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_DarkForest05").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("StinkyDungeon01Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "StinkyDungeon_01")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_StinkyDungeon01").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("StinkyDungeon02Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "StinkyDungeon_02")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_StinkyDungeon02").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("StinkyDungeon03Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "StinkyDungeon_03")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_StinkyDungeon03").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("StinkyDungeon04Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "StinkyDungeon_04")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_StinkyDungeon04").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("StinkyDungeon05Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "StinkyDungeon_05")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_StinkyDungeon05").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("FoggyLake01Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "FoggyLake_01")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_FoggyLake01").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("FoggyLake02Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "FoggyLake_02")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_FoggyLake02").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("FoggyLake03Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "FoggyLake_03")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_FoggyLake03").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("FoggyLake04Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "FoggyLake_04")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_FoggyLake04").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("FoggyLake05Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "FoggyLake_05")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_FoggyLake05").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("Wasteland01Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "Wasteland_01")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_Wasteland01").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("Wasteland02Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "Wasteland_02")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_Wasteland02").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("Wasteland03Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "Wasteland_03")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_Wasteland03").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("Wasteland04Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "Wasteland_04")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_Wasteland04").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("EvilCastle01Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "EvilCastle_01")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_EvilCastle01").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("EvilCastle02Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "EvilCastle_02")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_EvilCastle02").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("EvilCastle03Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "EvilCastle_03")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_EvilCastle03").gameObject.SetActive(true);
                }
            }

            if (DialogueLua.GetVariable("EvilCastle04Map").AsBool)
            {
                if (SceneManager.GetActiveScene().name == "EvilCastle_04")
                {
                    map.transform.Find("MapUnavailable").gameObject.SetActive(false);
                    map.transform.Find("Map_EvilCastle04").gameObject.SetActive(true);
                }
            }

                // The quests panel is switched off only after the map children are set, just
                // before the map's slide-in clip starts.
                quests.SetActive(false);
            animatorMap.Play("MapSlideL_in");
            activeMenu = 2;
            NavigationArrow.SetActive(true);
        }

        /// <summary>
        /// Forward step from skills to bonus.
        /// </summary>
        IEnumerator BonusInSkillsOut()
        {
            yield return new WaitForSeconds(0.2f);
            bonus.SetActive(true);
            skills.SetActive(false);

            animatorBonus.Play("BonusSlideR_in");
            activeMenu = 5;
            NavigationArrow.SetActive(true);
        }

        /// <summary>
        /// Backward step from skills to quests. Like QuestsInMapOut, it refreshes the quest tracker
        /// once the panel is on.
        /// </summary>
        IEnumerator QuestsInSkillsOut()
        {
            yield return new WaitForSeconds(0.2f);
            quests.SetActive(true);
            DialogueManager.SendUpdateTracker();
            skills.SetActive(false);

            animatorQuests.Play("QuestsSlideL_in");
            activeMenu = 3;
            NavigationArrow.SetActive(true);
        }

        /// <summary>
        /// Forward step from bonus round to inventory, which closes the ring. It restores inventory
        /// input and focus like InventoryInMapOut, but plays InventorySlideR_in, the SlideR_in clip
        /// that every forward step uses.
        /// </summary>
        IEnumerator InventoryInBonusOut()
        {
            yield return new WaitForSeconds(0.2f);
            inventory.SetActive(true);
            _mainInventoryDisplay.EnableNavigation = true;
            _vendorDisplay.EnableNavigation = true;
            _InputManager.InputsActive = true;
            _mainInventoryDisplay.Focus();
            bonus.SetActive(false);

            animatorInventory.Play("InventorySlideR_in");
            activeMenu = 1;
            NavigationArrow.SetActive(true);
        }

        /// <summary>
        /// Backward step from bonus to skills. PrevMenu has already set the skill slots before this
        /// starts.
        /// </summary>
        IEnumerator SkillsInBonusOut()
        {
            yield return new WaitForSeconds(0.2f);
            skills.SetActive(true);
            bonus.SetActive(false);

            animatorSkills.Play("SkillsSlideL_in");
            activeMenu = 4;
            NavigationArrow.SetActive(true);
        }

    }
}
