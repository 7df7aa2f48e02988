/*
 * Saves and restores the player's run for a single-player Unity game built on the Corgi Engine and
 * the Dialogue System. Per-scene flag arrays are kept current by item, enemy, chest and door
 * events, and the counts for the active scene are rebuilt from those flags. Save packs the
 * player's stats, dialogue state, position, inventories and bonus slots into one ClunkyProgress
 * record. It writes that record either to a progress file or to a save-game file. On scene start,
 * two timed coroutines run in order: setScene caches the player's components after 0.05 s, then
 * fadeScene at 0.1 s chooses between restoring the full save game and restoring progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine.SceneManagement;
using MoreMountains.InventoryEngine;

namespace MoreMountains.CorgiEngine
{
	public class ClunkyHeroSaveManager : MMPersistentSingleton<ClunkyHeroSaveManager>,
		MMEventListener<CorgiEngineCoinEvent>,
		MMEventListener<CorgiEngineKeyEvent>,
		MMEventListener<CorgiEngineGenericItemEvent>,
		MMEventListener<CorgiEngineQuestItemEvent>,
		MMEventListener<CorgiEngineNonSpawningEnemyEvent>,
		MMEventListener<CorgiEngineChestEvent>,
		MMEventListener<CorgiEngineDoorEvent>,
		MMEventListener<CorgiEngineEvent>
	{
		
		public string EncryptionKey;
		/// <summary>
		/// Each entry holds one scene's flag arrays, and each array index is the ID carried by the
		/// matching event. Every counter, save and load goes through this array, and LoadVar
		/// replaces it with the loaded copy.
		/// </summary>
		public ClunkyHeroScene[] Scenes;

		/// <summary>
		/// These counters hold the number of true flags for the active scene. The Initialize
		/// methods set them, and each matching event adds one.
		/// </summary>
		public float CurrentCoins { get; protected set; } 
		public float CurrentKeys { get; protected set; }
		public float CurrentGenericItems { get; protected set; }
		public float CurrentQuestItems { get; protected set; }
		public float CurrentNonRespawningEnemies { get; protected set; }
		public float CurrentChests { get; protected set; }
		public float CurrentDoors { get; protected set; }

		protected Character _character;
		
		protected Health _clunkyHealth;
		protected Mana _clunkyMana;
		
		protected Scene _activeScene;
		protected InputManager _inputManager;
		protected string _weapon;

		protected int _enhancementSlots;
		protected int _enhancementItem;

		protected GameManagerClunky _gameManager;

		protected bool _loadSavedGame;

		protected CharacterJump _clunkyJumps;
		protected CharacterHandleSecondaryWeaponClunky _clunkyArmpitShot;
		protected CharacterDash _clunkyDash;
		protected CharacterDiveDamage _clunkyDive;
		protected CharacterHandleTertiaryWeaponClunky _clunkyBlastAttack;
		protected CharacterWallClinging _clunkyCling;

		protected EnhancementInventorySystem _bonusSystem;
		
		/// <summary>
		/// Filled around the inventories' SaveInventory and LoadSavedInventory calls, and stored
		/// as-is into the saved record.
		/// </summary>
		public Dictionary<string, SerializedInventory> _inventoryDictionary = new Dictionary<string, SerializedInventory>();

		/// <summary>
		/// There are two save slots. The progress pair is written on Save and LevelComplete events
		/// and read on every ordinary scene start. The save-game pair is written only by SaveGame
		/// and read when resuming a saved game.
		/// </summary>
		protected const string _saveFolderProgressName = "ClunkyAdventureProgressData";
		protected const string _saveFolderSaveGame = "ClunkyAdventureSaveData";
		protected const string _saveProgressName = "ClunkyProgress.data";
		protected const string _saveFileName = "ClunkySave.data";

		/// <summary>
		/// The stats file is only ever read here, in the LoadGame branch, to restore the time
		/// played.
		/// </summary>
		protected const string _saveFolderStats = "ClunkyHeroStats";
		protected const string _saveFileNameStats = "ClunkyStats.data";

		/// <summary>
		/// The empty override replaces the inherited Awake, so no base Awake logic runs on this
		/// instance.
		/// </summary>
		protected override void Awake()
		{
		}

		protected virtual void Start()
		{
			// In these three scenes there is no player, so both coroutines and the counter setup
			// are skipped and every cached component stays null.
			if (SceneManager.GetActiveScene().name == "MainMenu" || SceneManager.GetActiveScene().name == "Intro" || SceneManager.GetActiveScene().name == "Disclaimer")
				return;
			
			// setScene finishes at 0.05 s, before fadeScene's 0.1 s wait ends, so the health, mana
			// and skill components are cached by the time any load touches them.
			StartCoroutine(setScene());
			
			_gameManager = FindObjectOfType<GameManagerClunky>();
			_bonusSystem = FindObjectOfType<EnhancementInventorySystem>();
			
			// These counts use the Scenes array as it stands at start; a later load recomputes
			// them in LoadVar.
			InitializeCoins();
			InitializeKeys();
			InitializeGenericItems();
			InitializeQuestItems();
			InitializeNonSpawningEnemies();
			InitializeChests();
			InitializeDoors();

			StartCoroutine(fadeScene());
		}

		public virtual void SaveProgress()
		{
			Save("SaveProgress");
		}

		public virtual void SaveGame()
		{
			Save("SaveGame");
		}

		/// <summary>
		/// Only the modes "SaveGame" and "SaveProgress" write anything; any other string builds the
		/// record and then discards it. The method needs setScene to have run, plus a SwitchWeapon,
		/// a game manager and a bonus system in the scene.
		/// </summary>
		public virtual void Save(string mode)
		{
			ClunkyProgress saveProgress;

			ClunkyInventory[] clunkyInventories;
			clunkyInventories = FindObjectsOfType<ClunkyInventory>();
			// Each inventory saves before the dictionary reference is placed into the record, so
			// the record carries the inventories' current state.
			foreach (var inventory in clunkyInventories)
			{
				inventory.SaveInventory();
			}
			
			saveProgress = new ClunkyProgress();
			saveProgress.InventoryDictionary = _inventoryDictionary;
			// The cast truncates, so a health of 7.9 is stored as 7.
			saveProgress.clunkyHealth = (int)_clunkyHealth.CurrentHealth;
			saveProgress.clunkyMaxHealth = _clunkyHealth.MaximumHealth;
			saveProgress.clunkyMana = (int)_clunkyMana.CurrentMana;
			saveProgress.clunkyMaxMana = _clunkyMana.MaximumMana;
			saveProgress.money = _gameManager.GetMoney();
			saveProgress.DialogueSystemData = PersistentDataManager.GetSaveData();
			// Only the first player's position is stored; fadeScene puts it back when resuming a
			// save game.
			saveProgress.RufusX = LevelManager.Instance.Players[0].transform.position.x;
			saveProgress.RufusY = LevelManager.Instance.Players[0].transform.position.y;
			saveProgress.RufusZ = LevelManager.Instance.Players[0].transform.position.z;
			saveProgress.Scenes = Scenes;
			saveProgress.weapon = FindObjectOfType<SwitchWeapon>().weaponName;
			saveProgress.bonusSlot1 = _bonusSystem.slot1Item;
			saveProgress.bonusSlot2 = _bonusSystem.slot2Item;
			saveProgress.bonusSlot3 = _bonusSystem.slot3Item;
			saveProgress.NrSlotsEnabled = _bonusSystem.numberOfSlotsEnabled;
			saveProgress.PantiesUnlocked = _bonusSystem.PantiesUnlocked;
			saveProgress.SoapUnlocked = _bonusSystem.SoapUnlocked;
			saveProgress.BeerUnlocked = _bonusSystem.BeerUnlocked;
			saveProgress.BeansUnlocked = _bonusSystem.BeansUnlocked;
			saveProgress.FrogUnlocked = _bonusSystem.FrogUnlocked;
			saveProgress.TalismanUnlocked = _bonusSystem.TalismanUnlocked;
			saveProgress.MerdeUnlocked = _bonusSystem.MerdeUnlocked;
			saveProgress.CrustsUnlocked = _bonusSystem.CrustsUnlocked;
			_activeScene = SceneManager.GetActiveScene();
			saveProgress.currentScene = _activeScene.name;

			if (mode == "SaveGame")
			{
				MMSaveLoadManager.Save(saveProgress, _saveFileName, _saveFolderSaveGame);
			}
			if (mode == "SaveProgress")
			{
				MMSaveLoadManager.Save(saveProgress, _saveProgressName, _saveFolderProgressName);
			}
		}

		protected virtual void CreateSaveGame()
		{
			SaveProgress();
		}

		/// <summary>
		/// Only the progress folder is removed; the save-game folder and the stats folder are left
		/// untouched.
		/// </summary>
		protected virtual void DeleteSaveGame()
		{
			MMSaveLoadManager.DeleteSaveFolder(_saveFolderProgressName);
		}

		public virtual void LoadSavedScene()
		{
			// Resuming always starts from the save-game file, never from the progress file. If
			// that file is missing, nothing happens.
			ClunkyProgress loadProgress = (ClunkyProgress)MMSaveLoadManager.Load(typeof(ClunkyProgress), _saveFileName, _saveFolderSaveGame);

			if (loadProgress != null)
			{
				SceneManager.LoadScene(loadProgress.currentScene);
				// SceneManager.LoadScene finishes on the next frame, so this call still finds a
				// GameManagerClunky that exists now. fadeScene checks this flag 0.1 s after the
				// next scene starts.
				FindObjectOfType<GameManagerClunky>().LoadingSavedGame = true;
			}
		}

		protected virtual void LoadSavedProgress()
		{
			Load("LoadProgress");
		}
		
		public virtual void LoadSavedGame()
		{
			Load("LoadGame");
		}

		/// <summary>
		/// Any mode other than these two does nothing.
		/// </summary>
		public virtual void Load(string mode)
		{
			if (mode == "LoadProgress")
			{
				ClunkyProgress loadProgress = (ClunkyProgress)MMSaveLoadManager.Load(typeof(ClunkyProgress), _saveProgressName, _saveFolderProgressName);
				// Skills are applied before the null check, so they follow the current dialogue
				// variables even when no progress file exists. In this branch the saved dialogue
				// data is not applied first.
				InitializeSkills();
				var boss = FindObjectOfType<SceneBossHandler>();
				if (loadProgress == null)
					return;
				if (boss != null)
				{
					boss.SetBoss();
				}
				LoadVar(loadProgress);
			}
			if (mode == "LoadGame")
			{
				// The time played is restored whenever the stats file exists, even if the
				// save-game file is missing.
				ClunkyStats loadStats = (ClunkyStats)MMSaveLoadManager.Load(typeof(ClunkyStats), _saveFileNameStats, _saveFolderStats);

				if (loadStats != null)
				{
					ClunkyTimePlayed.SetTimePlayed(loadStats.tS);
				}
				
				ClunkyProgress loadProgress = (ClunkyProgress)MMSaveLoadManager.Load(typeof(ClunkyProgress), _saveFileName, _saveFolderSaveGame);
				if (loadProgress == null)
					return;
				// The dialogue data is applied before InitializeSkills, so the skill variables are
				// read from the restored dialogue state.
				PersistentDataManager.ApplySaveData(loadProgress.DialogueSystemData);
				var boss = FindObjectOfType<SceneBossHandler>();
				if (boss != null)
				{
					boss.SetBoss();
				}
				InitializeSkills();
				LoadVar(loadProgress);			
			}
		}

		/// <summary>
		/// Cached components, the game manager and the bonus system must be present. A
		/// WeaponDisplay, a SwitchWeapon and a HudBarsMaxAdapter must be in the scene.
		/// </summary>
		public virtual void LoadVar(ClunkyProgress progress)
		{
			WeaponDisplay weaponDisplay = FindObjectOfType<WeaponDisplay>();
			SwitchWeapon weaponSwitcher = FindObjectOfType<SwitchWeapon>();
			HudBarsMaxAdapter hudBars = FindObjectOfType<HudBarsMaxAdapter>();
			
			_clunkyHealth.CurrentHealth = progress.clunkyHealth;
			_clunkyHealth.MaximumHealth = progress.clunkyMaxHealth;
			_clunkyMana.CurrentMana = progress.clunkyMana;
			_clunkyMana.MaximumMana = progress.clunkyMaxMana;
			_gameManager.Money = progress.money;
			Scenes = progress.Scenes;
			// The counters are taken again from the loaded flags.
			InitializeCoins();
			InitializeKeys();
			InitializeGenericItems();
			InitializeQuestItems();
			InitializeNonSpawningEnemies();
			InitializeChests();
			InitializeDoors();
			
			// The dictionary is swapped in before any inventory reloads, so each
			// LoadSavedInventory call sees the loaded contents.
			_inventoryDictionary = progress.InventoryDictionary;
			
			ClunkyInventory[] clunkyInventories;
			clunkyInventories = FindObjectsOfType<ClunkyInventory>();
			foreach (var inventory in clunkyInventories)
			{
				inventory.LoadSavedInventory();
			}
			
			_bonusSystem.slot1Item = progress.bonusSlot1;
			_bonusSystem.slot2Item = progress.bonusSlot2;
			_bonusSystem.slot3Item = progress.bonusSlot3;
			_bonusSystem.numberOfSlotsEnabled = progress.NrSlotsEnabled;
			_bonusSystem.PantiesUnlocked = progress.PantiesUnlocked;
			_bonusSystem.SoapUnlocked = progress.SoapUnlocked;
			_bonusSystem.BeerUnlocked = progress.BeerUnlocked;
			_bonusSystem.BeansUnlocked = progress.BeansUnlocked;
			_bonusSystem.FrogUnlocked = progress.FrogUnlocked;
			_bonusSystem.TalismanUnlocked = progress.TalismanUnlocked;
			_bonusSystem.MerdeUnlocked = progress.MerdeUnlocked;
			_bonusSystem.CrustsUnlocked = progress.CrustsUnlocked;
			// InitBonus runs after every slot and unlock field is assigned, so it works on the
			// complete loaded state.
			_bonusSystem.InitBonus();
			
			_weapon = progress.weapon;
			weaponDisplay.SetWeaponImage(progress.weapon);
			weaponSwitcher.SwitchRufusWeapon(progress.weapon);
			hudBars.SetHudBars();
			
			// The bars are redrawn last, after the maximums have been set and the HUD bars
			// adapted.
			UpdateHealthBar(true);
			UpdateManaBar(true);
		}

		private void InitializeSkills()
		{
			// A true SkillDoubleJump gives two jumps; anything else gives one.
			if (DialogueLua.GetVariable("SkillDoubleJump").AsBool)
			{
				_clunkyJumps.NumberOfJumps = 2;
			}
			else
			{
				_clunkyJumps.NumberOfJumps = 1;
			}
			// The reset brings the remaining jump count in line with the new NumberOfJumps.
			_clunkyJumps.ResetNumberOfJumps();
			_clunkyArmpitShot.AbilityPermitted = DialogueLua.GetVariable("SkillArmpitShot").AsBool;
			_clunkyDash.AbilityPermitted = DialogueLua.GetVariable("SkillDash").AsBool;
			_clunkyDive.AbilityPermitted = DialogueLua.GetVariable("SkillDive").AsBool;
			_clunkyBlastAttack.AbilityPermitted = DialogueLua.GetVariable("SkillBlastAttack").AsBool;
			_clunkyCling.AbilityPermitted = DialogueLua.GetVariable("SkillCling").AsBool;
		}

		private void UpdateHealthBar(bool show)
		{
			// The GUI is updated only for a player character, and only while a GUIManager instance
			// exists.
			if ((_character != null) && (_character.CharacterType == Character.CharacterTypes.Player) && (GUIManager.Instance != null))
			{
				GUIManager.Instance.UpdateHealthBar(_clunkyHealth.CurrentHealth, 0f, _clunkyHealth.MaximumHealth, _character.PlayerID);
			}
		}

		private void UpdateManaBar(bool show)
		{
			if ((_character != null) && (_character.CharacterType == Character.CharacterTypes.Player) && (GUIManager.Instance != null))
			{
				GUIManager.Instance.UpdateManaBar(_clunkyMana.CurrentMana, 0f, _clunkyMana.MaximumMana, _character.PlayerID);
			}
		}

		/// <summary>
		/// The counter is set from the entry whose SceneName matches the active scene. For example,
		/// Coins {true, false, true} gives 2. If no entry matches, the counter keeps its old value;
		/// if several entries match, the last one wins.
		/// </summary>
		protected virtual void InitializeCoins()
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == SceneManager.GetActiveScene().name)
				{
					int count = 0;
					foreach(bool b in scene.Coins)
					{
						if (b)
						{
							count++;
						}
					}
					CurrentCoins = count;
				}
			}
		}

		/// <summary>
		/// The flag is set in every entry whose name matches the event's scene, which need not be
		/// the active scene. The counter rises by one for each match, whether or not the flag was
		/// already true. A CoinID outside the array throws IndexOutOfRangeException.
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineCoinEvent corgiCoinEvent)
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiCoinEvent.SceneName)
				{
					scene.Coins[corgiCoinEvent.CoinID] = true;
					CurrentCoins++;
				}				
			}
		}

		/// <summary>
		/// Same counting rule as InitializeCoins, applied to the Keys array.
		/// </summary>
		protected virtual void InitializeKeys()
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == SceneManager.GetActiveScene().name)
				{
					int count = 0;
					foreach(bool b in scene.Keys)
					{
						if (b)
						{
							count++;
						}
					}
					CurrentKeys = count;
				}
			}
		}


		/// <summary>
		/// Same flag-and-count rule as the coin handler, indexed by KeyID.
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineKeyEvent corgiKeyEvent)
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiKeyEvent.SceneName)
				{
					scene.Keys[corgiKeyEvent.KeyID] = true;
					CurrentKeys++;
				}				
			}
		}

		/// <summary>
		/// Same counting rule as InitializeCoins, applied to GenericItems.
		/// </summary>
		protected virtual void InitializeGenericItems()
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == SceneManager.GetActiveScene().name)
				{
					int count = 0;
					foreach(bool b in scene.GenericItems)
					{
						if (b)
						{
							count++;
						}
					}
					CurrentGenericItems = count;
				}
			}
		}

		/// <summary>
		/// Same flag-and-count rule as the coin handler, indexed by GenericItemID.
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineGenericItemEvent corgiGenericItemEvent)
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiGenericItemEvent.SceneName)
				{
					scene.GenericItems[corgiGenericItemEvent.GenericItemID] = true;
					CurrentGenericItems++;
				}				
			}
		}

		/// <summary>
		/// Same counting rule as InitializeCoins, applied to QuestItems.
		/// </summary>
		protected virtual void InitializeQuestItems()
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == SceneManager.GetActiveScene().name)
				{
					int count = 0;
					foreach(bool b in scene.QuestItems)
					{
						if (b)
						{
							count++;
						}
					}
					CurrentQuestItems = count;
				}
			}
		}

		/// <summary>
		/// Same flag-and-count rule as the coin handler, indexed by QuestItemID.
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineQuestItemEvent corgiQuestItemEvent)
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiQuestItemEvent.SceneName)
				{
					scene.QuestItems[corgiQuestItemEvent.QuestItemID] = true;
					CurrentQuestItems++;
				}				
			}
		}

		/// <summary>
		/// Same counting rule as InitializeCoins, applied to NonRespawningEnemies.
		/// </summary>
		protected virtual void InitializeNonSpawningEnemies()
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == SceneManager.GetActiveScene().name)
				{
					int count = 0;
					foreach(bool b in scene.NonRespawningEnemies)
					{
						if (b)
						{
							count++;
						}
					}
					CurrentNonRespawningEnemies = count;
				}
			}
		}

		/// <summary>
		/// Same flag-and-count rule as the coin handler, indexed by NonSpawningEnemyID.
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineNonSpawningEnemyEvent corgiNonSpawningEnemyEvent)
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiNonSpawningEnemyEvent.SceneName)
				{
					scene.NonRespawningEnemies[corgiNonSpawningEnemyEvent.NonSpawningEnemyID] = true;
					CurrentNonRespawningEnemies++;
				}				
			}
		}

		/// <summary>
		/// Same counting rule as InitializeCoins, applied to Chests.
		/// </summary>
		protected virtual void InitializeChests()
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == SceneManager.GetActiveScene().name)
				{
					int count = 0;
					foreach(bool b in scene.Chests)
					{
						if (b)
						{
							count++;
						}
					}
					CurrentChests = count;
				}
			}
		}

		/// <summary>
		/// Same flag-and-count rule as the coin handler, indexed by ChestID.
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineChestEvent corgiChestEvent)
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiChestEvent.SceneName)
				{
					scene.Chests[corgiChestEvent.ChestID] = true;
					CurrentChests++;
				}				
			}
		}

		/// <summary>
		/// Same counting rule as InitializeCoins, applied to Doors.
		/// </summary>
		protected virtual void InitializeDoors()
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == SceneManager.GetActiveScene().name)
				{
					int count = 0;
					foreach(bool b in scene.Doors)
					{
						if (b)
						{
							count++;
						}
					}
					CurrentDoors = count;
				}
			}
		}

		/// <summary>
		/// Same flag-and-count rule as the coin handler, indexed by DoorID.
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineDoorEvent corgiDoorEvent)
		{
			foreach(ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiDoorEvent.SceneName)
				{
					scene.Doors[corgiDoorEvent.DoorID] = true;
					CurrentDoors++;
				}				
			}
		}

		public virtual void OnMMEvent(CorgiEngineEvent gameEvent)
		{
			// In the main menu there is no player or bonus system to read, so all engine events
			// are ignored there.
			if (SceneManager.GetActiveScene().name == "MainMenu")
				return;
			
			// Event types other than the three handled below are ignored.
			switch (gameEvent.EventType)
			{
				// Completing a level, or leaving it through the map, writes the progress file, not the
				// save-game file.
				case CorgiEngineEventTypes.Save:
				case CorgiEngineEventTypes.LevelComplete:
					SaveProgress();
					break;
				case CorgiEngineEventTypes.GameOver:
					GameOver();
					break;
			}
		}

		/// <summary>
		/// The body is empty, so a GameOver event leaves every file and flag as it is.
		/// </summary>
		protected virtual void GameOver()
		{
		}

		public virtual void ResetProgress()
		{
			MMSaveLoadManager.DeleteSaveFolder(_saveFolderProgressName);
		}
		/// <summary>
		/// Each OnEnable subscription has a matching unsubscribe in OnDisable, so a disabled
		/// instance stops receiving events.
		/// </summary>
		protected virtual void OnEnable()
		{
			this.MMEventStartListening<CorgiEngineCoinEvent>();
			this.MMEventStartListening<CorgiEngineKeyEvent>();
			this.MMEventStartListening<CorgiEngineGenericItemEvent>();
			this.MMEventStartListening<CorgiEngineQuestItemEvent>();
			this.MMEventStartListening<CorgiEngineNonSpawningEnemyEvent>();
			this.MMEventStartListening<CorgiEngineChestEvent>();
			this.MMEventStartListening<CorgiEngineDoorEvent>();
			this.MMEventStartListening<CorgiEngineEvent>();
		}

		protected virtual void OnDisable()
		{
			this.MMEventStopListening<CorgiEngineCoinEvent>();
			this.MMEventStopListening<CorgiEngineKeyEvent>();
			this.MMEventStopListening<CorgiEngineGenericItemEvent>();
			this.MMEventStopListening<CorgiEngineQuestItemEvent>();
			this.MMEventStopListening<CorgiEngineNonSpawningEnemyEvent>();
			this.MMEventStopListening<CorgiEngineChestEvent>();
			this.MMEventStopListening<CorgiEngineDoorEvent>();
			this.MMEventStopListening<CorgiEngineEvent>();
		}

		IEnumerator setScene()
		{
			// The short delay lets the LevelManager spawn the player before Players[0] is read.
			yield return new WaitForSeconds(0.05f);
			
			_character = LevelManager.Instance.Players[0].GetComponent<Character>();
			_clunkyHealth = LevelManager.Instance.Players[0].GetComponent<Health>();
			_clunkyMana = LevelManager.Instance.Players[0].GetComponent<Mana>();
			_clunkyJumps = LevelManager.Instance.Players[0].GetComponent<CharacterJump>();
			_clunkyArmpitShot = LevelManager.Instance.Players[0].GetComponent<CharacterHandleSecondaryWeaponClunky>();
			_clunkyDash = LevelManager.Instance.Players[0].GetComponent<CharacterDash>();
			_clunkyDive = LevelManager.Instance.Players[0].GetComponent<CharacterDiveDamage>();
			_clunkyBlastAttack = LevelManager.Instance.Players[0].GetComponent<CharacterHandleTertiaryWeaponClunky>();
			_clunkyCling = LevelManager.Instance.Players[0].GetComponent<CharacterWallClinging>();
			_weapon = FindObjectOfType<SwitchWeapon>().weaponName;
			_inputManager = InputManager.Instance;
		}

		IEnumerator fadeScene()
		{
			yield return new WaitForSeconds(0.1f);
			// When the flag set by LoadSavedScene is true, the save game is restored behind a slow
			// 5-second fade. Otherwise progress is restored behind a 0.1-second fade. Either way,
			// a GameObject named BlackFader with a MenuFade component must exist.
			if (FindObjectOfType<GameManagerClunky>().LoadingSavedGame)
			{
				MenuFade blackFader = GameObject.Find("BlackFader").GetComponent<MenuFade>();
				blackFader.Duration = 5f;
				blackFader.MenuOff();

				// The record is read here only for the position. LoadSavedGame reads the same file
				// again for everything else.
				ClunkyProgress loadProgress = (ClunkyProgress)MMSaveLoadManager.Load(typeof(ClunkyProgress), _saveFileName, _saveFolderSaveGame);
				
				LoadSavedGame();
				// Clearing the flag stops the next scene start from resuming the save game again.
				FindObjectOfType<GameManagerClunky>().LoadingSavedGame = false;
				// The position is set after LoadSavedGame has finished applying the rest of the
				// record.
				LevelManager.Instance.Players[0].transform.position = new Vector3(loadProgress.RufusX, loadProgress.RufusY, loadProgress.RufusZ);
			}
			else
			{
				MenuFade blackFader = GameObject.Find("BlackFader").GetComponent<MenuFade>();
				blackFader.Duration = 0.1f;
				blackFader.MenuOff();
				// Ordinary scene starts restore from the progress file, not from the save-game
				// file.
				LoadSavedProgress();
			}
		}

	}

	/// <summary>
	/// Holds per-scene flags with the same field names that ClunkyHeroScene is read through in this
	/// file: a scene name and seven bool arrays indexed by event IDs.
	/// </summary>
	[System.Serializable]
	public class ClunkyHeroScene_bak3
	{
		public string SceneName;
		public bool[] Coins;
		public bool[] Keys;
		public bool[] GenericItems;
		public bool[] QuestItems;
		public bool[] NonRespawningEnemies;
		public bool[] Chests;
		public bool[] Doors;
	}

	/// <summary>
	/// Holds the same fields that Save writes into ClunkyProgress. It also has clunkyJumps,
	/// numberOfEnhancementSlots, enhancementItem and tS, which nothing in this file assigns.
	/// </summary>
	[System.Serializable]
	public class ClunkyProgress_bak3
	{
		public ClunkyHeroScene[] Scenes;
		public int clunkyHealth;
		public int clunkyMaxHealth;
		public int clunkyMana;
		public int clunkyMaxMana;
		public int clunkyJumps;
		public string weapon;
		public int numberOfEnhancementSlots;
		public int enhancementItem;
		public int money;
		public float RufusX;
		public float RufusY;
		public float RufusZ;
		public string bonusSlot1;
		public string bonusSlot2;
		public string bonusSlot3;
		public int NrSlotsEnabled; 
		public bool PantiesUnlocked;
		public bool SoapUnlocked;
		public bool BeerUnlocked;
		public bool BeansUnlocked;
		public bool FrogUnlocked;
		public bool TalismanUnlocked;
		public bool MerdeUnlocked;
		public bool CrustsUnlocked;
		public string DialogueSystemData;
		public string currentScene;
		public float tS;
	}
}
