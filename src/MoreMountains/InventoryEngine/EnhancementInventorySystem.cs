/*
 * Keeps three equipped bonus-item slots as string IDs, with "none" meaning empty, and mirrors them
 * onto HUD images, inventory panel images, summary texts and the first player's components.
 * AddItem fills the first free unlocked slot and RemoveItem clears one; both then redraw the HUD,
 * panels and summaries through SetHUDSlots, SetPanelsSlots and SetBonusSummary. Gameplay changes
 * come only from SetBonusEffects, which OnEnable and InitBonus schedule 0.2 seconds later through
 * a coroutine. numberOfSlotsEnabled decides which slots show the Lock sprite and whether AddItem
 * can place anything. Every lookup compares exact ID strings, so an unknown ID fills a slot but
 * matches no sprite, text or effect.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


namespace MoreMountains.InventoryEngine
{
	/// <summary>
	/// Holds slot state in public fields; every method below reads these fields afresh rather than
	/// caching derived values, so redrawing or reapplying is always recomputed from the three slot
	/// strings.
	/// </summary>
	public class EnhancementInventorySystem : MonoBehaviour
	{
		
		/// <summary>
		/// Each slot holds an item ID or the "none" sentinel, which the methods below check before
		/// treating a slot as free or empty.
		/// </summary>
		public string slot1Item = "none";
		public string slot2Item = "none";
		public string slot3Item = "none";
		
		[Header("Sprites On Screen")]
		public Image HUD_Item1;
		public Image HUD_Item2;
		public Image HUD_Item3;

		public Image Panel_Item1;

		public Selectable EquippedSlot1;
		
		public Image Panel_Item2;

		public Selectable EquippedSlot2;
		
		public Image Panel_Item3;

		public Selectable EquippedSlot3;

		[Header("Panels")]
		public Image BrunildePantiesSlot;
		public Selectable BrunildePantiesButton;
		public Image RottenSoapSlot;
		public Selectable RottenSoapButton;
		public Image ExpiredBeerSlot;
		public Selectable ExpiredBeerButton;
		public Image GrandmaBeansSlot;
		public Selectable GrandmaBeansButton;
		public Image FriedFrogSlot;
		public Selectable FriedFrogButton;
		public Image HeavyMetalTalismanSlot;
		public Selectable HeavyMetalTalismanButton;
		public Image EauDeLaMerdeSlot;
		public Selectable EauDeLaMerdeButton;
		public Image HoboCrustsSlot;
		public Selectable HoboCrustsButton;
		
		[Header("Summary Texts")]
		public Text Summary1;
		public Text Summary2;
		public Text Summary3;

		[Header("Description Texts")]
		public Text ItemName;
		public Text ItemDescription;

		[Header("Sprites")]
		public Sprite Empty;
		public Sprite Lock;
		public Sprite BrunildePanties;
		public Sprite RottenSoap;
		public Sprite ExpiredBeer;
		public Sprite GrandmaBeans;
		public Sprite FriedFrog;
		public Sprite HeavyMetalTalisman;
		public Sprite EauDeLaMerde;
		public Sprite HoboCrusts;
		
		/// <summary>
		/// Read only by SetPanelsSlots; they do not stop AddItem from equipping an item.
		/// </summary>
		[Header("Bonus Unlocked")] public bool PantiesUnlocked = false;
		public bool SoapUnlocked = false;
		public bool BeerUnlocked = false;
		public bool BeansUnlocked = false;
		public bool FrogUnlocked = false;
		public bool TalismanUnlocked = false;
		public bool MerdeUnlocked = false;
		public bool CrustsUnlocked = false;
		
		/// <summary>
		/// Expected range is 0 to 3; SetHUDSlots ignores any other value, while AddItem treats
		/// values above 3 like 3.
		/// </summary>
		public int numberOfSlotsEnabled = 0;

		/// <summary>
		/// Plays the equipped item's UsedSound when AddItem places it.
		/// </summary>
		public AudioSource _audioSource;
		
		/// <summary>
		/// Refreshes the summaries and reapplies effects on each enable, but leaves the HUD and
		/// panel sprites as they were; InitBonus also redraws those.
		/// </summary>
		private void OnEnable()
		{
			SetBonusSummary();
			StartCoroutine(SetBonusEffectsStarter());
		}

		public void InitBonus()
		{
			SetHUDSlots();
			SetPanelsSlots();
			SetBonusSummary();
			StartCoroutine(SetBonusEffectsStarter());
		}
		
		/// <summary>
		/// Each branch returns, so exactly one layout is drawn; for example, with 2 slots enabled,
		/// slot1Item "FriedFrog" and slot2Item "none", slot 1 shows FriedFrog, slot 2 shows Empty
		/// and slot 3 shows Lock. A value outside 0 to 3 matches no branch and leaves all six
		/// images unchanged. A locked slot still keeps its stored ID, and SetBonusEffects reads
		/// that ID regardless of the lock.
		/// </summary>
		public void SetHUDSlots()
		{
			// Set slots according to unlock status
			if (numberOfSlotsEnabled == 0)
		    {
				HUD_Item1.sprite = Lock;
				Panel_Item1.sprite = Lock;
				HUD_Item2.sprite = Lock;
				Panel_Item2.sprite = Lock;
				HUD_Item3.sprite = Lock;
				Panel_Item3.sprite = Lock;
				return;
			}
		    if(numberOfSlotsEnabled == 1)
		    {
			    if (slot1Item == "none")
			    {
				    HUD_Item1.sprite = Empty;
				    Panel_Item1.sprite = Empty;
			    }
			    else
			    {
				    SetSpriteSlot1();
			    }
			    
				HUD_Item2.sprite = Lock;
				Panel_Item2.sprite = Lock;
				HUD_Item3.sprite = Lock;
				Panel_Item3.sprite = Lock;
				return;
		    }
		    if(numberOfSlotsEnabled == 2)
		    {
			    if (slot1Item == "none")
			    {
				    HUD_Item1.sprite = Empty;
				    Panel_Item1.sprite = Empty;
			    }
			    else
			    {
				    SetSpriteSlot1();
			    }
			    if (slot2Item == "none")
			    {
				    HUD_Item2.sprite = Empty;
				    Panel_Item2.sprite = Empty;
			    }
			    else
			    {
				    SetSpriteSlot2();
			    }
			    HUD_Item3.sprite = Lock;
				Panel_Item3.sprite = Lock;
				return;
		    }
		    if(numberOfSlotsEnabled == 3)
		    {
			    if (slot1Item == "none")
			    {
				    HUD_Item1.sprite = Empty;
				    Panel_Item1.sprite = Empty;
			    }
			    else
			    {
				    SetSpriteSlot1();
			    }
			    if (slot2Item == "none")
			    {
				    HUD_Item2.sprite = Empty;
				    Panel_Item2.sprite = Empty;
			    }
			    else
			    {
				    SetSpriteSlot2();
			    }
			    if (slot3Item == "none")
			    {
				    HUD_Item3.sprite = Empty;
				    Panel_Item3.sprite = Empty;
			    }
			    else
			    {
				    SetSpriteSlot3();
			    }
			    
		    }
		}
		/// <summary>
		/// Works in two passes: first the sprite from each Unlocked flag, then the alpha from
		/// whether that item is in any of the three slots. An equipped item whose flag is off is
		/// therefore drawn as a dimmed Lock.
		/// </summary>
		public void SetPanelsSlots()
		{
			if (PantiesUnlocked) { BrunildePantiesSlot.sprite = BrunildePanties; }
			else { BrunildePantiesSlot.sprite = Lock; }
			
			if (SoapUnlocked) { RottenSoapSlot.sprite = RottenSoap; }
			else { RottenSoapSlot.sprite = Lock; }
			
			if (BeerUnlocked) { ExpiredBeerSlot.sprite = ExpiredBeer; }
			else { ExpiredBeerSlot.sprite = Lock; }
			
			if (BeansUnlocked) { GrandmaBeansSlot.sprite = GrandmaBeans; }
			else { GrandmaBeansSlot.sprite = Lock; }
			
			if (FrogUnlocked) { FriedFrogSlot.sprite = FriedFrog; }
			else { FriedFrogSlot.sprite = Lock; }
			
			if (TalismanUnlocked) { HeavyMetalTalismanSlot.sprite = HeavyMetalTalisman; }
			else { HeavyMetalTalismanSlot.sprite = Lock; }
			
			if (MerdeUnlocked) { EauDeLaMerdeSlot.sprite = EauDeLaMerde; }
			else { EauDeLaMerdeSlot.sprite = Lock; }
			
			if (CrustsUnlocked) { HoboCrustsSlot.sprite = HoboCrusts; }
			else { HoboCrustsSlot.sprite = Lock; }

			// Panties slot Color Changes
			if (slot1Item == "BrunildePanties" || slot2Item == "BrunildePanties" || slot3Item == "BrunildePanties")
			{
				// Color is a struct, so the value is copied, its alpha changed to 0.3, and
				// assigned back; red, green and blue stay as set on the image.
				Color tempColor = BrunildePantiesSlot.color;
				tempColor.a = 0.3f;
				BrunildePantiesSlot.color = tempColor;
			}
			else
			{
				Color tempColor = BrunildePantiesSlot.color;
				tempColor.a = 1f;
				BrunildePantiesSlot.color = tempColor;
			}
			
			// Soap slot Color Changes
			if (slot1Item == "RottenSoap" || slot2Item == "RottenSoap" || slot3Item == "RottenSoap")
			{
				Color tempColor = RottenSoapSlot.color;
				tempColor.a = 0.3f;
				RottenSoapSlot.color = tempColor;
			}
			else
			{
				Color tempColor = RottenSoapSlot.color;
				tempColor.a = 1f;
				RottenSoapSlot.color = tempColor;
			}
			
			// Beer slot Color Changes
			if (slot1Item == "ExpiredBeer" || slot2Item == "ExpiredBeer" || slot3Item == "ExpiredBeer")
			{
				Color tempColor = ExpiredBeerSlot.color;
				tempColor.a = 0.3f;
				ExpiredBeerSlot.color = tempColor;
			}
			else
			{
				Color tempColor = ExpiredBeerSlot.color;
				tempColor.a = 1f;
				ExpiredBeerSlot.color = tempColor;
			}
			
			// Beans slot Color Changes
			if (slot1Item == "GrandmaBeans" || slot2Item == "GrandmaBeans" || slot3Item == "GrandmaBeans")
			{
				Color tempColor = GrandmaBeansSlot.color;
				tempColor.a = 0.3f;
				GrandmaBeansSlot.color = tempColor;
			}
			else
			{
				Color tempColor = GrandmaBeansSlot.color;
				tempColor.a = 1f;
				GrandmaBeansSlot.color = tempColor;
			}
			
			// Frog slot Color Changes
			if (slot1Item == "FriedFrog" || slot2Item == "FriedFrog" || slot3Item == "FriedFrog")
			{
				Color tempColor = FriedFrogSlot.color;
				tempColor.a = 0.3f;
				FriedFrogSlot.color = tempColor;
			}
			else
			{
				Color tempColor = FriedFrogSlot.color;
				tempColor.a = 1f;
				FriedFrogSlot.color = tempColor;
			}
			
			// Talisman slot Color Changes
			if (slot1Item == "HeavyMetalTalisman" || slot2Item == "HeavyMetalTalisman" || slot3Item == "HeavyMetalTalisman")
			{
				Color tempColor = HeavyMetalTalismanSlot.color;
				tempColor.a = 0.3f;
				HeavyMetalTalismanSlot.color = tempColor;
			}
			else
			{
				Color tempColor = HeavyMetalTalismanSlot.color;
				tempColor.a = 1f;
				HeavyMetalTalismanSlot.color = tempColor;
			}
			
			// Merde slot Color Changes
			if (slot1Item == "EauDeLaMerde" || slot2Item == "EauDeLaMerde" || slot3Item == "EauDeLaMerde")
			{
				Color tempColor = EauDeLaMerdeSlot.color;
				tempColor.a = 0.3f;
				EauDeLaMerdeSlot.color = tempColor;
			}
			else
			{
				Color tempColor = EauDeLaMerdeSlot.color;
				tempColor.a = 1f;
				EauDeLaMerdeSlot.color = tempColor;
			}
			
			// Crusts slot Color Changes
			if (slot1Item == "HoboCrusts" || slot2Item == "HoboCrusts" || slot3Item == "HoboCrusts")
			{
				Color tempColor = HoboCrustsSlot.color;
				tempColor.a = 0.3f;
				HoboCrustsSlot.color = tempColor;
			}
			else
			{
				Color tempColor = HoboCrustsSlot.color;
				tempColor.a = 1f;
				HoboCrustsSlot.color = tempColor;
			}
		}

		/// <summary>
		/// Maps slot1Item to its sprite for both images; an ID outside the eight known ones leaves
		/// both images showing their previous sprite.
		/// </summary>
		public void SetSpriteSlot1()
		{
			if (slot1Item == "BrunildePanties")
			{
				HUD_Item1.sprite = BrunildePanties;
				Panel_Item1.sprite = BrunildePanties;
			}
			else if (slot1Item == "RottenSoap")
			{
				HUD_Item1.sprite = RottenSoap;
				Panel_Item1.sprite = RottenSoap;
			}
			else if (slot1Item == "ExpiredBeer")
			{
				HUD_Item1.sprite = ExpiredBeer;
				Panel_Item1.sprite = ExpiredBeer;
			}
			else if (slot1Item == "GrandmaBeans")
			{
				HUD_Item1.sprite = GrandmaBeans;
				Panel_Item1.sprite = GrandmaBeans;
			}
			else if (slot1Item == "FriedFrog")
			{
				HUD_Item1.sprite = FriedFrog;
				Panel_Item1.sprite = FriedFrog;
			}
			else if (slot1Item == "HeavyMetalTalisman")
			{
				HUD_Item1.sprite = HeavyMetalTalisman;
				Panel_Item1.sprite = HeavyMetalTalisman;
			}
			else if (slot1Item == "EauDeLaMerde")
			{
				HUD_Item1.sprite = EauDeLaMerde;
				Panel_Item1.sprite = EauDeLaMerde;
			}
			else if (slot1Item == "HoboCrusts")
			{
				HUD_Item1.sprite = HoboCrusts;
				Panel_Item1.sprite = HoboCrusts;
			}
		}
		/// <summary>
		/// Same mapping as SetSpriteSlot1, applied to slot2Item and the second pair of images.
		/// </summary>
		public void SetSpriteSlot2()
		{
			if (slot2Item == "BrunildePanties")
			{
				HUD_Item2.sprite = BrunildePanties;
				Panel_Item2.sprite = BrunildePanties;
			}
			else if (slot2Item == "RottenSoap")
			{
				HUD_Item2.sprite = RottenSoap;
				Panel_Item2.sprite = RottenSoap;
			}
			else if (slot2Item == "ExpiredBeer")
			{
				HUD_Item2.sprite = ExpiredBeer;
				Panel_Item2.sprite = ExpiredBeer;
			}
			else if (slot2Item == "GrandmaBeans")
			{
				HUD_Item2.sprite = GrandmaBeans;
				Panel_Item2.sprite = GrandmaBeans;
			}
			else if (slot2Item == "FriedFrog")
			{
				HUD_Item2.sprite = FriedFrog;
				Panel_Item2.sprite = FriedFrog;
			}
			else if (slot2Item == "HeavyMetalTalisman")
			{
				HUD_Item2.sprite = HeavyMetalTalisman;
				Panel_Item2.sprite = HeavyMetalTalisman;
			}
			else if (slot2Item == "EauDeLaMerde")
			{
				HUD_Item2.sprite = EauDeLaMerde;
				Panel_Item2.sprite = EauDeLaMerde;
			}
			else if (slot2Item == "HoboCrusts")
			{
				HUD_Item2.sprite = HoboCrusts;
				Panel_Item2.sprite = HoboCrusts;
			}
		}
		/// <summary>
		/// Same mapping as SetSpriteSlot1, applied to slot3Item and the third pair of images.
		/// </summary>
		public void SetSpriteSlot3()
		{
			if (slot3Item == "BrunildePanties")
			{
				HUD_Item3.sprite = BrunildePanties;
				Panel_Item3.sprite = BrunildePanties;
			}
			else if (slot3Item == "RottenSoap")
			{
				HUD_Item3.sprite = RottenSoap;
				Panel_Item3.sprite = RottenSoap;
			}
			else if (slot3Item == "ExpiredBeer")
			{
				HUD_Item3.sprite = ExpiredBeer;
				Panel_Item3.sprite = ExpiredBeer;
			}
			else if (slot3Item == "GrandmaBeans")
			{
				HUD_Item3.sprite = GrandmaBeans;
				Panel_Item3.sprite = GrandmaBeans;
			}
			else if (slot3Item == "FriedFrog")
			{
				HUD_Item3.sprite = FriedFrog;
				Panel_Item3.sprite = FriedFrog;
			}
			else if (slot3Item == "HeavyMetalTalisman")
			{
				HUD_Item3.sprite = HeavyMetalTalisman;
				Panel_Item3.sprite = HeavyMetalTalisman;
			}
			else if (slot3Item == "EauDeLaMerde")
			{
				HUD_Item3.sprite = EauDeLaMerde;
				Panel_Item3.sprite = EauDeLaMerde;
			}
			else if (slot3Item == "HoboCrusts")
			{
				HUD_Item3.sprite = HoboCrusts;
				Panel_Item3.sprite = HoboCrusts;
			}
		}
		
		// Descriptions
		public void SetBonusSummary()
		{
			// The keys are passed to the Dialogue System's localization lookup. bonus1 to bonus8
			// follow the same item order as SetBonusEffects, from BrunildePanties to HoboCrusts.
			string bonus1 = DialogueManager.GetLocalizedText("Melee Damage 125%");
			string bonus2 = DialogueManager.GetLocalizedText("Armpit Shot Damage 125%");
			string bonus3 = DialogueManager.GetLocalizedText("Dash Distance 140%");
			string bonus4 = DialogueManager.GetLocalizedText("Dash Cooldown 50%");
			string bonus5 = DialogueManager.GetLocalizedText("Jump Height 125%");
			string bonus6 = DialogueManager.GetLocalizedText("Mana Cost 80%");
			string bonus7 = DialogueManager.GetLocalizedText("Add Damage Nearby");
			string bonus8 = DialogueManager.GetLocalizedText("Damage Received 80%");
			
			// A "none" slot hides its summary; a filled slot is shown, and an unknown ID keeps
			// whatever text that label had before.
			if (slot1Item != "none")
			{
				Summary1.gameObject.SetActive(true);
				if (slot1Item == "BrunildePanties") { Summary1.text = bonus1; }
				if (slot1Item == "RottenSoap") { Summary1.text = bonus2; }
				if (slot1Item == "ExpiredBeer") { Summary1.text = bonus3; }
				if (slot1Item == "GrandmaBeans") { Summary1.text = bonus4; }
				if (slot1Item == "FriedFrog") { Summary1.text = bonus5; }
				if (slot1Item == "HeavyMetalTalisman") { Summary1.text = bonus6; }
				if (slot1Item == "EauDeLaMerde") { Summary1.text = bonus7; }
				if (slot1Item == "HoboCrusts") { Summary1.text = bonus8; }
			}
			else { Summary1.gameObject.SetActive(false); }
			if (slot2Item != "none")
			{
				Summary2.gameObject.SetActive(true);
				if (slot2Item == "BrunildePanties") { Summary2.text = bonus1; }
				if (slot2Item == "RottenSoap") { Summary2.text = bonus2; }
				if (slot2Item == "ExpiredBeer") { Summary2.text = bonus3; }
				if (slot2Item == "GrandmaBeans") { Summary2.text = bonus4; }
				if (slot2Item == "FriedFrog") { Summary2.text = bonus5; }
				if (slot2Item == "HeavyMetalTalisman") { Summary2.text = bonus6; }
				if (slot2Item == "EauDeLaMerde") { Summary2.text = bonus7; }
				if (slot2Item == "HoboCrusts") { Summary2.text = bonus8; }
			}
			else { Summary2.gameObject.SetActive(false); }
			if (slot3Item != "none")
			{
				Summary3.gameObject.SetActive(true);
				if (slot3Item == "BrunildePanties") { Summary3.text = bonus1; }
				if (slot3Item == "RottenSoap") { Summary3.text = bonus2; }
				if (slot3Item == "ExpiredBeer") { Summary3.text = bonus3; }
				if (slot3Item == "GrandmaBeans") { Summary3.text = bonus4; }
				if (slot3Item == "FriedFrog") { Summary3.text = bonus5; }
				if (slot3Item == "HeavyMetalTalisman") { Summary3.text = bonus6; }
				if (slot3Item == "EauDeLaMerde") { Summary3.text = bonus7; }
				if (slot3Item == "HoboCrusts") { Summary3.text = bonus8; }
			}
			else { Summary3.gameObject.SetActive(false); }
		}
		/// <summary>
		/// A null item blanks both labels with a single space instead of looking anything up.
		/// </summary>
		public void SetBonusDescription(InventoryItem item)
		{
			if (item != null)
			{
				ItemName.text = DialogueManager.GetLocalizedText(item.ItemName);
				ItemDescription.text = DialogueManager.GetLocalizedText(item.Description);
			}
			else
			{
				ItemName.text = " ";
				ItemDescription.text = " ";
			}
		}
		
			/// <summary>
			/// Tries slots 1, 2 and 3 in order, taking the first enabled slot whose value is
			/// "none"; with 3 enabled and slot 1 full, the item goes to slot 2. No check prevents
			/// the same ID from filling two slots, and the effect checks would treat that the same
			/// as one copy. _item is dereferenced for its UsedSound whenever a slot is free.
			/// </summary>
			public void AddItem(string ItemID, InventoryItem _item)
		{
			// With no slots unlocked, the player gets the unlock message instead of the "no free
			// slot" one.
			if (numberOfSlotsEnabled == 0)
			{
				NoBonusSlotsUnlocked();
				return;
			}
			
			if (numberOfSlotsEnabled >= 1 && slot1Item == "none") 
			{
				slot1Item = ItemID;
				_audioSource.clip = _item.UsedSound;
				_audioSource.Play();

				SetHUDSlots();
				SetPanelsSlots();
				SetBonusSummary();
				return; 
			}
			if (numberOfSlotsEnabled >= 2 && slot2Item == "none") 
			{
				slot2Item = ItemID;
				_audioSource.clip = _item.UsedSound;
				_audioSource.Play();

				SetHUDSlots();
				SetPanelsSlots();
				SetBonusSummary();
				return; 
			}
			if (numberOfSlotsEnabled >= 3 && slot3Item == "none") 
			{
				slot3Item = ItemID; 
				_audioSource.clip = _item.UsedSound;
				_audioSource.Play();

				SetHUDSlots();
				SetPanelsSlots();
				SetBonusSummary();
				return; 
			}
			// Reached only when every enabled slot is already filled.
			NoBonusSlotsAvailable();
		}
		/// <summary>
		/// Clears the slot and redraws, whether or not that slot is enabled; a number other than 1,
		/// 2 or 3 does nothing.
		/// </summary>
		public void RemoveItem(int slot)
		{
			if (slot == 1) { slot1Item = "none"; SetHUDSlots(); SetPanelsSlots(); SetBonusSummary(); }
			if (slot == 2) { slot2Item = "none"; SetHUDSlots(); SetPanelsSlots(); SetBonusSummary(); }
			if (slot == 3) { slot3Item = "none"; SetHUDSlots(); SetPanelsSlots(); SetBonusSummary(); }
		}

		/// <summary>
		/// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the effects are not
		/// applied until time resumes.
		/// </summary>
		private IEnumerator SetBonusEffectsStarter()
		{
			yield return new WaitForSeconds(0.2f);
			SetBonusEffects();
		}
		
		/// <summary>
		/// Each effect below is written in both branches, so calling this again from the same slot
		/// strings gives the same result, and clearing a slot restores the base value. It needs
		/// LevelManager.Instance.Players[0] with every handler shown, a CurrentWeapon on each
		/// weapon handler, and a ClunkyTemporaryItemsEffects in the scene, since most lookups are
		/// used without a null check.
		/// </summary>
		public void SetBonusEffects()
		{
			// Melee
			CharacterHandleWeaponClunky meleeHandler = LevelManager.Instance.Players[0].GetComponent<CharacterHandleWeaponClunky>();
			// Collects every ClunkyDamageOnTouch under the current melee weapon, so all of its hit
			// areas get the same multiplier.
			ClunkyDamageOnTouch[] _melee = meleeHandler.CurrentWeapon.GetComponentsInChildren<ClunkyDamageOnTouch>();
			// Armpit Shot
			CharacterHandleWeaponUp armpitHandler = LevelManager.Instance.Players[0].GetComponent<CharacterHandleWeaponUp>();
			ClunkyDamageOnTouch _armpit = armpitHandler.CurrentWeapon.GetComponentInChildren<ClunkyDamageOnTouch>();
			// Fart Bark
			CharacterHandleWeaponDown fartHandler = LevelManager.Instance.Players[0].GetComponent<CharacterHandleWeaponDown>();
			ClunkyDamageOnTouch _fart = fartHandler.CurrentWeapon.GetComponentInChildren<ClunkyDamageOnTouch>();
			// Dash
			CharacterDash _dash = LevelManager.Instance.Players[0].GetComponent<CharacterDash>();
			// Health
			Health _health = LevelManager.Instance.Players[0].GetComponent<Health>();
			// Jump
			CharacterJump _jump = LevelManager.Instance.Players[0].GetComponent<CharacterJump>();
			// Mana Reduce
			CharacterHandleSecondaryWeaponClunky secondaryHandler = LevelManager.Instance.Players[0].GetComponent<CharacterHandleSecondaryWeaponClunky>(); 
			ProjectileManaWeapon manaWeapon = secondaryHandler.CurrentWeapon.GetComponentInChildren<ProjectileManaWeapon>();
			CharacterHandleTertiaryWeaponClunky tertiaryHandler = LevelManager.Instance.Players[0].GetComponent<CharacterHandleTertiaryWeaponClunky>(); 
			ProjectileBlastWeapon blastWeapon = tertiaryHandler.CurrentWeapon.GetComponentInChildren<ProjectileBlastWeapon>(); 
			// Damaging Shield
			CharacterDamagingShield damagingShield = LevelManager.Instance.Players[0].GetComponent<CharacterDamagingShield>();

			// Timer
			ClunkyTemporaryItemsEffects _timer = FindObjectOfType<ClunkyTemporaryItemsEffects>();
			
			// Melee
			// Special Item affects this, don't touch it if it's affected: while the timer's
			// pretzelStarted flag is set, both branches are skipped and the other effects below
			// still apply.
			if (!_timer.pretzelStarted && (slot1Item == "BrunildePanties" || slot2Item == "BrunildePanties" || slot3Item == "BrunildePanties"))
			{
				// Melee, armpit and fart damage all take 1.25 when BrunildePanties is in any slot,
				// matching the "Melee Damage 125%" summary.
				foreach (ClunkyDamageOnTouch damageOnTouch in _melee)
				{
					if (damageOnTouch != null) { damageOnTouch.DamageMultiplier = 1.25f; }
				}
				if (_armpit != null) { _armpit.DamageMultiplier = 1.25f; }
				if (_fart != null) { _fart.DamageMultiplier = 1.25f; }
			}
			else if (!_timer.pretzelStarted)
			{
				foreach (ClunkyDamageOnTouch damageOnTouch in _melee)
				{
					if (damageOnTouch != null) { damageOnTouch.DamageMultiplier = 1f; }
				}
				if (_armpit != null) { _armpit.DamageMultiplier = 1f; }
				if (_fart != null) { _fart.DamageMultiplier = 1f; }
			}
			
			// Armpit
			if (slot1Item == "RottenSoap" || slot2Item == "RottenSoap" || slot3Item == "RottenSoap")
			{
				// RottenSoap scales the secondary mana weapon's damage, the one the summary calls
				// "Armpit Shot Damage 125%".
				manaWeapon._damageMultiplier = 1.25f;
			}
			else
			{
				manaWeapon._damageMultiplier = 1f;
			}
			
			// Dash Distance
			if (slot1Item == "ExpiredBeer" || slot2Item == "ExpiredBeer" || slot3Item == "ExpiredBeer")
			{
				// 7 against a base of 5 gives the 140% in the summary. The raised value is written
				// only while the dash component is enabled, but the reset to 5 is unconditional;
				// equipping ExpiredBeer while dash is disabled keeps its current distance.
				if (_dash.enabled) { _dash.DashDistance = 7f; }
			}
			else { _dash.DashDistance = 5f; }
			
			// Dash Cooldown
			if (slot1Item == "GrandmaBeans" || slot2Item == "GrandmaBeans" || slot3Item == "GrandmaBeans")
			{
				// 1 against a base of 2 gives the 50% cooldown in the summary, with the same
				// enabled-only rule as dash distance.
				if (_dash.enabled) { _dash.DashCooldown = 1f; }
			}
			else { _dash.DashCooldown = 2f; }
			
			// Jump
			if (slot1Item == "FriedFrog" || slot2Item == "FriedFrog" || slot3Item == "FriedFrog")
			{
				// 4.1 against a base of 3.3 is about 124%, shown in the summary as 125%.
				_jump.JumpHeight = 4.1f;
			}
			else { _jump.JumpHeight = 3.3f; }
			
			// Mana Cost
			if (slot1Item == "HeavyMetalTalisman" || slot2Item == "HeavyMetalTalisman" || slot3Item == "HeavyMetalTalisman")
			{ 
				// Costs become 10 × 0.8 = 8 and 30 × 0.8 = 24, written to each handler and its
				// weapon together; a disabled handler keeps its current cost. The reset branch
				// writes all four base costs without checking enabled.
				if (secondaryHandler.enabled) 
				{ 
					secondaryHandler.ManaCost = 10f * 0.8f;
					manaWeapon.ManaCost = 10f * 0.8f;
				}
				if(tertiaryHandler.enabled)
				{
					tertiaryHandler.ManaCost = 30f * 0.8f;
					blastWeapon.ManaCost = 30f * 0.8f;
				}
			}
			else 
			{ 
				secondaryHandler.ManaCost = 10f; 
				manaWeapon.ManaCost = 10f; 
				tertiaryHandler.ManaCost = 30f; 
				blastWeapon.ManaCost = 30f; 
			}
			
			// Damaging Shield
			if (slot1Item == "EauDeLaMerde" || slot2Item == "EauDeLaMerde" || slot3Item == "EauDeLaMerde")
			{
				// StartDamagingShield runs in both branches after the flag is set, so it always
				// sees the updated AbilityPermitted value.
				damagingShield.AbilityPermitted = true;
				damagingShield.StartDamagingShield();
			}
			else
			{
				damagingShield.AbilityPermitted = false;
				damagingShield.StartDamagingShield();
			}

			if (slot1Item == "HoboCrusts" || slot2Item == "HoboCrusts" || slot3Item == "HoboCrusts")
			{
				// 0.8 on Health matches the "Damage Received 80%" summary; 1 restores normal
				// damage.
				_health.damageMultiplier = 0.8f;
			}
			else
			{
				_health.damageMultiplier = 1f;
			}
		}
		
		
		/// <summary>
		/// Sends the message through the first ClunkyHeroInventoryInputManager found in the scene,
		/// which must exist.
		/// </summary>
		public void NoBonusSlotsAvailable()
		{
			FindObjectOfType<ClunkyHeroInventoryInputManager>().NoBonusSlotsMessage();
		}
		/// <summary>
		/// Same lookup as NoBonusSlotsAvailable, but shows the message for having no slots
		/// unlocked.
		/// </summary>
		public void NoBonusSlotsUnlocked()
		{
			FindObjectOfType<ClunkyHeroInventoryInputManager>().NoBonusSlotsUnlockedMessage();
		}
	}
}
