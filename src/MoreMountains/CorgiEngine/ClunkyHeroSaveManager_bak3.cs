/*
 * Saves and restores the player's state across scenes and sessions, using MMSaveLoadManager with a
 * binary encrypted method keyed by EncryptionKey. It keeps two records. The progress record holds
 * health, mana, money, weapon, enhancements and per-scene flags, and is written on level
 * completion. The full save game also holds dialogue data, the first player's position, the scene
 * name and the inventory. Corgi events set the per-scene flags and raise the matching counters. On
 * each gameplay scene start, FadeScene applies either the full save game, when
 * GameManagerClunky.LoadingSavedGame is set, or the progress record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.CorgiEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;
using MoreMountains.InventoryEngine;
using PixelCrushers.DialogueSystem;
using MoreMountains.Feedbacks;
using UnityEngine.UIElements;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// A class that handles saving and load the game
	/// </summary>
	public class ClunkyHeroSaveManager_bak3 : MMPersistentSingleton<ClunkyHeroSaveManager>, MMEventListener<CorgiEngineCoinEvent>,
		MMEventListener<CorgiEngineKeyEvent>, 
		MMEventListener<CorgiEngineGenericItemEvent>,
		MMEventListener<CorgiEngineQuestItemEvent>, 
		MMEventListener<CorgiEngineNonSpawningEnemyEvent>,
		MMEventListener<CorgiEngineChestEvent>,
		MMEventListener<CorgiEngineDoorEvent>,
		MMEventListener<CorgiEngineEvent>
	{
		/// <summary>
		/// Start assigns this to the encrypter, so every save and load made through this class uses
		/// it. A file can only be read back with the key it was written with.
		/// </summary>
		public string EncryptionKey;
		/// <summary>
		/// Per-scene flag sets, indexed by the IDs carried in the events. The OnMMEvent handlers
		/// set flags and the Initialize methods count them. The whole array is written into both
		/// records and replaced on load.
		/// </summary>
		public ClunkyHeroScene[] Scenes;

		/// <summary>
		/// Init caches these from the first player 0.05 s after Start, so they are null before
		/// then. The save and load methods read them without null checks.
		/// </summary>
		private Character _character;
		private Health _clunkyHealth;
		private Mana _clunkyMana;
		private Scene _activeScene;
		private InputManager _inputManager;
		private String _weapon;
		private int _enhancementSlots;
		private int _enhancementItem;
		private GameManagerClunky _gameManager;

		private bool _loadSavedGame;

		private Inventory _inventory;
		
		/// <summary>
		/// The load methods switch these abilities on or off from Dialogue System Lua variables.
		/// </summary>
		private CharacterJump _clunkyJumps;
		private CharacterHandleSecondaryWeaponClunky _clunkyArmpitShot;
		private CharacterDash _clunkyDash;
		private CharacterDiveDamage _clunkyDive;
		private CharacterHandleTertiaryWeaponClunky _clunkyBlastAttack;
		private CharacterWallClinging _clunkyCling;
		
		/// <summary>
		/// Both save methods read the slot and unlock fields from this component.
		/// </summary>
		private EnhancementInventorySystem _bonusSystem;
		
		/// the current coins in scene
		public float CurrentCoins { get; protected set; }
		/// the current keys in scene
		public float CurrentKeys { get; protected set; }
		/// the current generic items in scene
		public float CurrentGenericItems { get; protected set; }
		/// the current quest items in scene
		public float CurrentQuestItems { get; protected set; }
		/// the current not respawning enemies score in scene
		public float CurrentNonRespawningEnemies { get; protected set; }
		/// current chests in scene
		public float CurrentChests { get; protected set; }
		/// current doors in scene
		public float CurrentDoors { get; protected set; }
		
		/// <summary>
		/// Progress and save game live in separate folders. DeleteSaveGame and ResetProgress remove
		/// only the progress folder.
		/// </summary>
		protected const string _saveFolderProgressName = "ClunkyAdventureProgressData";
		protected const string _saveFolderSaveGame = "ClunkyAdventureSaveData";
		protected const string _saveProgressName = "ClunkyProgress.data";
		protected const string _saveFileName = "ClunkySave.data";
		
		/// <summary>
		/// This folder is only read here, in LoadSavedGame, to restore the time played.
		/// </summary>
		protected const string _saveFolderStats = "ClunkyHeroStats";
		protected const string _saveFileNameStats = "ClunkyStats.data";

		/// <summary>
		/// Start creates this and installs it as MMSaveLoadManager's global method.
		/// </summary>
		protected IMMSaveLoadManagerMethod _saveLoadManagerMethod;
		
		/// <summary>
		/// On Awake we do nothing
		/// </summary>
		protected override void Awake()
		{
			
		}

		/// <summary>
		/// On Start we grab references to our targets if need be, and initialize our points and progresses
		/// </summary>
		protected virtual void Start()
		{
			// if this is the main menu, we do nothing and exit
			if (SceneManager.GetActiveScene().name == "MainMenu" || SceneManager.GetActiveScene().name == "Intro" || SceneManager.GetActiveScene().name == "Disclaimer")
			{
				// On these scenes the method returns before any caching, before the save method is
				// installed and before the coroutines start.
				return;
			}
			
			// Init waits 0.05 s before caching the player's components, and FadeScene waits 0.1 s before
			// loading. That ordering makes the cached health, mana and skill references exist when
			// the load methods use them. Shortening FadeScene's delay below Init's would have the
			// loaders hit unset fields.
			StartCoroutine(Init());
			
			// FindObjectOfType returns the first active instance found, or null if the scene has
			// none. The save and load methods use these without checks.
			_gameManager = FindObjectOfType<GameManagerClunky>();
			
			_bonusSystem = FindObjectOfType<EnhancementInventorySystem>();
			
			_inventory = FindObjectOfType<Inventory>();
			
			// These first counts come from Scenes as it was set in the Inspector. The load methods
			// replace Scenes and count again.
			InitializeCoins();
			InitializeKeys();
			InitializeGenericItems();
			InitializeQuestItems();
			InitializeNonSpawningEnemies();
			InitializeChests();
			InitializeDoors();

			// The cast reaches the Key property on the encrypting base type.
			_saveLoadManagerMethod = new MMSaveLoadManagerMethodBinaryEncrypted();
			((MMSaveLoadManagerEncrypter) _saveLoadManagerMethod).Key = EncryptionKey;
			// This sets the global method that every MMSaveLoadManager call in this class relies
			// on. It runs before the FadeScene coroutine's first load, which waits 0.1 s.
			MMSaveLoadManager.saveLoadMethod = _saveLoadManagerMethod;
			
			StartCoroutine(FadeScene());
			
		}

		//Save progress 

		#region Saving/loading

		/// <summary>
		/// Stores progress stats in a file
		/// </summary>
		public virtual void SaveProgress()
		{
			// This record is lighter than SaveGame's: it has no position, no dialogue data, no
			// scene name and no inventory. Health and mana are cast to int, so 7.9 is stored as 7.
			// Init must have run first, because this reads the cached health and mana.
			MMSaveLoadManager.Save(new ClunkyProgress
			{
				clunkyHealth = (int) _clunkyHealth.CurrentHealth,
				clunkyMaxHealth = _clunkyHealth.MaximumHealth,
				clunkyMana = (int) _clunkyMana.CurrentMana,
				clunkyMaxMana = _clunkyMana.MaximumMana,
				
				money = _gameManager.GetMoney(),	
				
				Scenes = Scenes,
				
				weapon = FindObjectOfType<SwitchWeapon>().weaponName,
				
				bonusSlot1 = _bonusSystem.slot1Item,
				bonusSlot2 = _bonusSystem.slot2Item,
				bonusSlot3 = _bonusSystem.slot3Item,
				NrSlotsEnabled = _bonusSystem.numberOfSlotsEnabled,
				PantiesUnlocked = _bonusSystem.PantiesUnlocked,
				SoapUnlocked = _bonusSystem.SoapUnlocked,
				BeerUnlocked = _bonusSystem.BeerUnlocked,
				BeansUnlocked = _bonusSystem.BeansUnlocked,
				FrogUnlocked = _bonusSystem.FrogUnlocked,
				TalismanUnlocked = _bonusSystem.TalismanUnlocked,
				MerdeUnlocked = _bonusSystem.MerdeUnlocked,
				CrustsUnlocked = _bonusSystem.CrustsUnlocked
			}, _saveProgressName, _saveFolderProgressName);
		}

		/// <summary>
		/// Stores game stats in a file
		/// </summary>
		public virtual void SaveGame()
		{
			// Builds the full record. It needs Init's cached health and mana and a LevelManager
			// with at least one player. Only that first player's position is stored.
			ClunkyProgress clunkyProgress = new ClunkyProgress
			{
				clunkyHealth = (int) _clunkyHealth.CurrentHealth,
				clunkyMaxHealth = _clunkyHealth.MaximumHealth,
				clunkyMana = (int) _clunkyMana.CurrentMana,
				clunkyMaxMana = _clunkyMana.MaximumMana,
				
				money = FindObjectOfType<GameManagerClunky>().Money,
				
				DialogueSystemData = PersistentDataManager.GetSaveData(),
				
				RufusX = LevelManager.Instance.Players[0].transform.position.x,
				RufusY = LevelManager.Instance.Players[0].transform.position.y,
				RufusZ = LevelManager.Instance.Players[0].transform.position.z,
				
				Scenes = Scenes,
				
				weapon = FindObjectOfType<SwitchWeapon>().weaponName,
				
				bonusSlot1 = _bonusSystem.slot1Item,
				bonusSlot2 = _bonusSystem.slot2Item,
				bonusSlot3 = _bonusSystem.slot3Item,
				NrSlotsEnabled = _bonusSystem.numberOfSlotsEnabled,
				PantiesUnlocked = _bonusSystem.PantiesUnlocked,
				SoapUnlocked = _bonusSystem.SoapUnlocked,
				BeerUnlocked = _bonusSystem.BeerUnlocked,
				BeansUnlocked = _bonusSystem.BeansUnlocked,
				FrogUnlocked = _bonusSystem.FrogUnlocked,
				TalismanUnlocked = _bonusSystem.TalismanUnlocked,
				MerdeUnlocked = _bonusSystem.MerdeUnlocked,
				CrustsUnlocked = _bonusSystem.CrustsUnlocked
			};
			
			// The scene name is set after the initializer. LoadSavedScene later reads it to choose
			// which scene to open.
			_activeScene = SceneManager.GetActiveScene();
			clunkyProgress.currentScene = _activeScene.name;

			// The inventory is saved through its own call and is not stored in ClunkyProgress.
			_inventory.SaveGameInventory();
			
			// Overwrites the single save-game file; only one slot exists.
			MMSaveLoadManager.Save(clunkyProgress, _saveFileName, _saveFolderSaveGame);
		}
		
		/// <summary>
		/// Creates a new save game.
		/// </summary>
		protected virtual void CreateSaveGame()
		{
			// we create a new binding for our newly created progress
			SaveProgress();
		}
		
        /// <summary>
        /// Deletes the save game.
        /// </summary>
        protected virtual void DeleteSaveGame()
        {
            // Only the progress folder is removed; the full save game is left on disk.
            MMSaveLoadManager.DeleteSaveFolder(_saveFolderProgressName);
        }
        
		/// <summary>
		/// Loads the saved progress.
		/// </summary>
		protected virtual void LoadSavedProgress()
		{
			// The result is null when no file exists. The skill block below runs either way, and
			// only the restore block needs the file.
			ClunkyProgress clunkyProgress = (ClunkyProgress) MMSaveLoadManager.Load(typeof(ClunkyProgress), _saveProgressName, _saveFolderProgressName);
            
			// These components are looked up on every call rather than cached.
			var weaponDisplay = FindObjectOfType<WeaponDisplay>(); 
			var weaponSwitcher = FindObjectOfType<SwitchWeapon>();
			var bonusSystem = FindObjectOfType<EnhancementInventorySystem>();
			var barAdapter = FindObjectOfType<HudBarsMaxAdapter>();
			
			// Skills come from the dialogue database's current Lua variables, not from the file.
			// True gives 2 jumps and false gives 1. ResetNumberOfJumps then applies the new count.
			if (DialogueLua.GetVariable("SkillDoubleJump").AsBool)
			{
				_clunkyJumps.NumberOfJumps = 2;
				_clunkyJumps.ResetNumberOfJumps();
			}
			else
			{
				_clunkyJumps.NumberOfJumps = 1;
				_clunkyJumps.ResetNumberOfJumps();
			}
			
			// Each remaining ability follows the same rule: AbilityPermitted mirrors the Lua
			// boolean of the same skill name.
			if (DialogueLua.GetVariable("SkillArmpitShot").AsBool)
			{
				_clunkyArmpitShot.AbilityPermitted = true;
			}
			else
			{
				_clunkyArmpitShot.AbilityPermitted = false;
			}
			
			if (DialogueLua.GetVariable("SkillDash").AsBool)
			{
				_clunkyDash.AbilityPermitted = true;
			}
			else
			{
				_clunkyDash.AbilityPermitted = false;
			}
			
			if (DialogueLua.GetVariable("SkillDive").AsBool)
			{
				_clunkyDive.AbilityPermitted = true;
			}
			else
			{
				_clunkyDive.AbilityPermitted = false;
			}
			
			if (DialogueLua.GetVariable("SkillBlastAttack").AsBool)
			{
				_clunkyBlastAttack.AbilityPermitted = true;
			}
			else
			{
				_clunkyBlastAttack.AbilityPermitted = false;
			}
			
			if (DialogueLua.GetVariable("SkillCling").AsBool)
			{
				_clunkyCling.AbilityPermitted = true;
			}
			else
			{
				_clunkyCling.AbilityPermitted = false;
			}
			
			// Without a progress file, health, mana, money, weapon, enhancements and flags keep
			// their scene defaults.
			if (clunkyProgress != null)
			{
				_clunkyHealth.CurrentHealth = clunkyProgress.clunkyHealth;
				_clunkyHealth.MaximumHealth = clunkyProgress.clunkyMaxHealth;
				_clunkyMana.CurrentMana = clunkyProgress.clunkyMana;
				_clunkyMana.MaximumMana = clunkyProgress.clunkyMaxMana;
				
				// This uses the instance cached in Start, while LoadSavedGame looks the game
				// manager up again.
				_gameManager.Money = clunkyProgress.money;

				// The stored weapon name drives both the HUD image and the active weapon, so the
				// two stay in step.
				_weapon = clunkyProgress.weapon;
				weaponDisplay.SetWeaponImage(clunkyProgress.weapon);
				weaponSwitcher.SwitchRufusWeapon(clunkyProgress.weapon);

				// Every slot and unlock field is written before InitBonus, so InitBonus sees the
				// loaded values.
				bonusSystem.slot1Item = clunkyProgress.bonusSlot1;
				bonusSystem.slot2Item = clunkyProgress.bonusSlot2;
				bonusSystem.slot3Item = clunkyProgress.bonusSlot3;
				bonusSystem.numberOfSlotsEnabled = clunkyProgress.NrSlotsEnabled;
				bonusSystem.PantiesUnlocked = clunkyProgress.PantiesUnlocked;
				bonusSystem.SoapUnlocked = clunkyProgress.SoapUnlocked;
				bonusSystem.BeerUnlocked = clunkyProgress.BeerUnlocked;
				bonusSystem.BeansUnlocked = clunkyProgress.BeansUnlocked;
				bonusSystem.FrogUnlocked = clunkyProgress.FrogUnlocked;
				bonusSystem.TalismanUnlocked = clunkyProgress.TalismanUnlocked;
				bonusSystem.MerdeUnlocked = clunkyProgress.MerdeUnlocked;
				bonusSystem.CrustsUnlocked = clunkyProgress.CrustsUnlocked;
				
				bonusSystem.InitBonus();

				// The loaded array replaces the current one, so any flags set in this scene before
				// the load are discarded.
				Scenes = clunkyProgress.Scenes;
				// The counters are taken again from the loaded flags.
				InitializeCoins();
				InitializeKeys();
				InitializeGenericItems();
				InitializeQuestItems();
				InitializeNonSpawningEnemies();
				InitializeChests();
				InitializeDoors();
				// The HUD maximums are adjusted first, and then both bars are redrawn with the
				// restored values.
				barAdapter.SetHudBars();
                
				UpdateHealthBar(true);
				UpdateManaBar(true);
			}
		}
		
		/// <summary>
		/// Reads only the scene name from the full save game. If no file exists, nothing happens.
		/// The rest of the record is applied in the new scene by FadeScene through LoadSavedGame.
		/// </summary>
		public virtual void LoadSavedScene()
		{
			
			ClunkyProgress clunkyProgress = (ClunkyProgress) MMSaveLoadManager.Load(typeof(ClunkyProgress), _saveFileName, _saveFolderSaveGame);
			if (clunkyProgress != null)
			{
				// Loads in single mode by name, so the name stored by SaveGame must be a scene
				// included in the build.
				SceneManager.LoadScene(clunkyProgress.currentScene);
				
				// SceneManager.LoadScene completes on a later frame. The flag is therefore set on
				// the GameManagerClunky present now, and FadeScene reads it after the new scene starts.
				FindObjectOfType<GameManagerClunky>().LoadingSavedGame = true;
			}

		}
		

		/// <summary>
		/// Loads the saved game.
		/// </summary>
		public virtual void LoadSavedGame()
		{
			// Restores everything from the full save game. The stats file is optional and only
			// supplies the time played.
			ClunkyProgress clunkyProgress = (ClunkyProgress) MMSaveLoadManager.Load(typeof(ClunkyProgress), _saveFileName, _saveFolderSaveGame);
			ClunkyStats clunkyStats = (ClunkyStats) MMSaveLoadManager.Load(typeof(ClunkyStats), _saveFileNameStats, _saveFolderStats);
			var weaponDisplay = FindObjectOfType<WeaponDisplay>(); 
			var weaponSwitcher = FindObjectOfType<SwitchWeapon>();
			var bonusSystem = FindObjectOfType<EnhancementInventorySystem>();
			var barAdapter = FindObjectOfType<HudBarsMaxAdapter>();

			if (clunkyProgress != null)
			{
				_clunkyHealth.CurrentHealth = clunkyProgress.clunkyHealth;
				_clunkyHealth.MaximumHealth = clunkyProgress.clunkyMaxHealth;
				_clunkyMana.CurrentMana = clunkyProgress.clunkyMana;
				_clunkyMana.MaximumMana = clunkyProgress.clunkyMaxMana;
				
				FindObjectOfType<GameManagerClunky>().Money = clunkyProgress.money;

				_weapon = clunkyProgress.weapon;
				weaponDisplay.SetWeaponImage(clunkyProgress.weapon);
				weaponSwitcher.SwitchRufusWeapon(clunkyProgress.weapon);

				// A missing stats file leaves the time played unchanged.
				if (clunkyStats != null) ClunkyTimePlayed.SetTimePlayed(clunkyStats.tS);

				bonusSystem.slot1Item = clunkyProgress.bonusSlot1;
				bonusSystem.slot2Item = clunkyProgress.bonusSlot2;
				bonusSystem.slot3Item = clunkyProgress.bonusSlot3;
				bonusSystem.numberOfSlotsEnabled = clunkyProgress.NrSlotsEnabled;
				bonusSystem.PantiesUnlocked = clunkyProgress.PantiesUnlocked;
				bonusSystem.SoapUnlocked = clunkyProgress.SoapUnlocked;
				bonusSystem.BeerUnlocked = clunkyProgress.BeerUnlocked;
				bonusSystem.BeansUnlocked = clunkyProgress.BeansUnlocked;
				bonusSystem.FrogUnlocked = clunkyProgress.FrogUnlocked;
				bonusSystem.TalismanUnlocked = clunkyProgress.TalismanUnlocked;
				bonusSystem.MerdeUnlocked = clunkyProgress.MerdeUnlocked;
				bonusSystem.CrustsUnlocked = clunkyProgress.CrustsUnlocked;
				
				bonusSystem.InitBonus();
				
				// This mirrors SaveGame, which writes the inventory through its own call.
				_inventory.LoadSavedGameInventory();

				
				// The saved dialogue data is applied before the skill variables are read, so the
				// abilities follow the saved game. LoadSavedProgress reads the variables without
				// applying any saved data.
				PersistentDataManager.ApplySaveData(clunkyProgress.DialogueSystemData);
				
			
				// Same mapping as in LoadSavedProgress: true gives 2 jumps and false gives 1, and
				// the other abilities mirror their variables.
				if (DialogueLua.GetVariable("SkillDoubleJump").AsBool)
				{
					_clunkyJumps.NumberOfJumps = 2;
					_clunkyJumps.ResetNumberOfJumps();
				}
				else
				{
					_clunkyJumps.NumberOfJumps = 1;
					_clunkyJumps.ResetNumberOfJumps();
				}
				
				if (DialogueLua.GetVariable("SkillArmpitShot").AsBool)
				{
					_clunkyArmpitShot.AbilityPermitted = true;
				}
				else
				{
					_clunkyArmpitShot.AbilityPermitted = false;
				}
				
				if (DialogueLua.GetVariable("SkillDash").AsBool)
				{
					_clunkyDash.AbilityPermitted = true;
				}
				else
				{
					_clunkyDash.AbilityPermitted = false;
				}

				if (DialogueLua.GetVariable("SkillDive").AsBool)
				{
					_clunkyDive.AbilityPermitted = true;
				}
				else
				{
					_clunkyDive.AbilityPermitted = false;
				}
				
				if (DialogueLua.GetVariable("SkillBlastAttack").AsBool)
				{
					_clunkyBlastAttack.AbilityPermitted = true;
				}
				else
				{
					_clunkyBlastAttack.AbilityPermitted = false;
				}
				
				if (DialogueLua.GetVariable("SkillCling").AsBool)
				{
					_clunkyCling.AbilityPermitted = true;
				}
				else
				{
					_clunkyCling.AbilityPermitted = false;
				}
				
				// Scenes is replaced before the counters, which the calls below then recount from
				// the loaded flags.
				Scenes = clunkyProgress.Scenes;
				// The counters are taken again from the loaded flags.
				InitializeCoins();
				InitializeKeys();
				InitializeGenericItems();
				InitializeQuestItems();
				InitializeNonSpawningEnemies();
				InitializeChests();
				InitializeDoors();
				barAdapter.SetHudBars();
                
				UpdateHealthBar(true);
				UpdateManaBar(true);
			}
		}
		
		#endregion

		/// <summary>
		/// Updates the player's health bar
		/// </summary>
		private void UpdateHealthBar(bool show)
		{
			// Only a Player-type character's bar is pushed, and only while a GUIManager exists.
			// The bar runs from 0 to MaximumHealth for that character's PlayerID.
			if (_character != null)
			{
				if ((_character.CharacterType == Character.CharacterTypes.Player) && (GUIManager.Instance != null))
				{
					GUIManager.Instance.UpdateHealthBar(_clunkyHealth.CurrentHealth,0f,_clunkyHealth.MaximumHealth,_character.PlayerID);
				}	
			}
		}

		/// <summary>
		/// Updates the player's mana bar
		/// </summary>
		private void UpdateManaBar(bool show)
		{
			// Same guards as UpdateHealthBar, applied to mana.
			if (_character != null)
			{
				if ((_character.CharacterType == Character.CharacterTypes.Player) && (GUIManager.Instance != null))
				{
					GUIManager.Instance.UpdateManaBar(_clunkyMana.CurrentMana, 0f, _clunkyMana.MaximumMana, _character.PlayerID);
				}	
			}
		}
		
		#region Events

		#region Coins

		/// <summary>
		/// Initializes the coins at the start of the scene
		/// </summary>
		protected virtual void InitializeCoins()
		{
			// Counts the true flags of the entry named like the active scene; flags [true, false,
			// true] give 2. With no match, CurrentCoins keeps its old value. With several matches,
			// the last one's count stays.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
				{
					int currentScore = 0;
					foreach (bool b in scene.Coins)
					{
						if (b)
						{
							currentScore += 1;
						}
					}
					CurrentCoins = currentScore;
				}
			}
		}
		
		/// <summary>
		/// Triggered when a coin is collected
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineCoinEvent corgiCoinEvent)
		{
			// The event's scene name picks the entry, so a coin from any listed scene sets its
			// flag and raises the counter.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiCoinEvent.SceneName)
				{
					// An ID outside the flag collection throws here. A repeated ID adds one again
					// while its flag stays true, until the next InitializeCoins recounts.
					scene.Coins[corgiCoinEvent.CoinID] = true;
					CurrentCoins += 1;
				}
			}
		}

		#endregion
        
		#region Keys

		/// <summary>
		/// Initializes the Keys at the start of the scene
		/// </summary>
		protected virtual void InitializeKeys()
		{
			// Same count as InitializeCoins, taken over the Keys flags.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
				{
					int currentScore = 0;
					foreach (bool b in scene.Keys)
					{
						if (b)
						{
							currentScore += 1;
						}
					}
					CurrentKeys = currentScore;
				}
			}
		}
		
		/// <summary>
		/// Triggered when a key is collected
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineKeyEvent corgiKeyEvent)
		{
			// Same handling as coins: sets the key's flag by ID and adds one per matching entry.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiKeyEvent.SceneName)
				{
					scene.Keys[corgiKeyEvent.KeyID] = true;
					CurrentKeys += 1;
				}
			}
		}
        
		#endregion
	    
		#region GenericItems

		/// <summary>
		/// Initializes the GenericItems at the start of the scene
		/// </summary>
		protected virtual void InitializeGenericItems()
		{
			// Same count as InitializeCoins, taken over the GenericItems flags.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
				{
					int currentScore = 0;
					foreach (bool b in scene.GenericItems)
					{
						if (b)
						{
							currentScore += 1;
						}
					}
					CurrentGenericItems = currentScore;
				}
			}
		}
		
		/// <summary>
		/// Triggered when a GenericItem is collected
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineGenericItemEvent corgiGenericItemEvent)
		{
			// Sets the item's flag by ID and adds one per matching scene entry.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiGenericItemEvent.SceneName)
				{
					scene.GenericItems[corgiGenericItemEvent.GenericItemID] = true;
					CurrentGenericItems += 1;
				}
			}
		}
        
		#endregion
        
		#region QuestItems

		/// <summary>
		/// Initializes the QuestItems at the start of the scene
		/// </summary>
		protected virtual void InitializeQuestItems()
		{
			// Same count as InitializeCoins, taken over the QuestItems flags.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
				{
					int currentScore = 0;
					foreach (bool b in scene.QuestItems)
					{
						if (b)
						{
							currentScore += 1;
						}
					}
					CurrentQuestItems = currentScore;
				}
			}
		}
		
		/// <summary>
		/// Triggered when a QuestItem is collected
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineQuestItemEvent corgiQuestItemEvent)
		{
			// Sets the quest item's flag by ID and adds one per matching scene entry.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiQuestItemEvent.SceneName)
				{
					scene.QuestItems[corgiQuestItemEvent.QuestItemID] = true;
					CurrentQuestItems += 1;
				}
			}
		}
		
		#endregion

		#region NonSpawningEnemies

		/// <summary>
		/// Initializes the NonSpawningEnemies at the start of the scene
		/// </summary>
		protected virtual void InitializeNonSpawningEnemies()
		{
			// Counts defeated enemies through the NonRespawningEnemies flags, in the same way as
			// coins.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
				{
					int currentScore = 0;
					foreach (bool b in scene.NonRespawningEnemies)
					{
						if (b)
						{
							currentScore += 1;
						}
					}
					CurrentNonRespawningEnemies = currentScore;
				}
			}
		}
		
		/// <summary>
		/// Triggered when a NonSpawningEnemy is defeated
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineNonSpawningEnemyEvent corgiNonSpawningEnemyEvent)
		{
			// Marks the enemy by ID so its flag persists in Scenes and reaches the saved records.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiNonSpawningEnemyEvent.SceneName)
				{
					scene.NonRespawningEnemies[corgiNonSpawningEnemyEvent.NonSpawningEnemyID] = true;
					CurrentNonRespawningEnemies += 1;
				}
			}
		}
        
		#endregion

		#region Chests

		/// <summary>
		/// Initializes the Chests at the start of the scene
		/// </summary>
		protected virtual void InitializeChests()
		{
			// Same count as InitializeCoins, taken over the Chests flags.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
				{
					int currentScore = 0;
					foreach (bool b in scene.Chests)
					{
						if (b)
						{
							currentScore += 1;
						}
					}
					CurrentChests = currentScore;
				}
			}
		}
		
		/// <summary>
		/// Triggered when a Chest is opened
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineChestEvent corgiChestEvent)
		{
			// Sets the chest's flag by ID and adds one per matching scene entry.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiChestEvent.SceneName)
				{
					scene.Chests[corgiChestEvent.ChestID] = true;
					CurrentChests += 1;
				}
			}
		}
		
		#endregion
        
		#region Doors

		/// <summary>
		/// Initializes the Doors at the start of the scene
		/// </summary>
		protected virtual void InitializeDoors()
		{
			// Same count as InitializeCoins, taken over the Doors flags.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
				{
					int currentScore = 0;
					foreach (bool b in scene.Doors)
					{
						if (b)
						{
							currentScore += 1;
						}
					}
					CurrentDoors = currentScore;
				}
			}
		}
		
		/// <summary>
		/// Triggered when a Door is opened
		/// </summary>
		public virtual void OnMMEvent(CorgiEngineDoorEvent corgiDoorEvent)
		{
			// Sets the door's flag by ID and adds one per matching scene entry.
			foreach (ClunkyHeroScene scene in Scenes)
			{
				if (scene.SceneName == corgiDoorEvent.SceneName)
				{
					scene.Doors[corgiDoorEvent.DoorID] = true;
					CurrentDoors += 1;
				}
			}
		}
		
		#endregion

		
		/// <summary>
		/// Catches CorgiEngineEvents and acts on them
		/// </summary>
		/// <param name="gameEvent">Game event.</param>
		public virtual void OnMMEvent(CorgiEngineEvent gameEvent)
		{
			// if this is the main menu, we do nothing and exit
			if (SceneManager.GetActiveScene().name == "MainMenu")
			{
				// Only MainMenu is skipped here, while Start also skips Intro and Disclaimer.
				return;
			}
			
			// Event types other than these two are ignored.
			switch (gameEvent.EventType)
			{
				case CorgiEngineEventTypes.LevelComplete:
					// Completing a level writes only the progress record, not the full save game.
					SaveProgress();
					break;
				case CorgiEngineEventTypes.GameOver:
					GameOver();
					break;
			}
		}
		
		#endregion

		/// <summary>
		/// The body is empty, so a GameOver event does nothing here unless a subclass overrides
		/// this.
		/// </summary>
		protected virtual void GameOver()
		{

		}
		
		/// <summary>
		/// Clears the progress folder and the saved inventory. The full save-game file stays.
		/// </summary>
		public virtual void ResetProgress()
		{
			MMSaveLoadManager.DeleteSaveFolder(_saveFolderProgressName);
			_inventory.ResetSavedInventory();
		}
		
		#region Disable&Enable

		/// <summary>
		/// OnEnable, we start listening to events.
		/// </summary>
		protected virtual void OnEnable()
		{
			// Each listener type registered here has a matching stop call in OnDisable. Keep the
			// two lists matched when adding an event type.
			this.MMEventStartListening<CorgiEngineCoinEvent>();
			this.MMEventStartListening<CorgiEngineKeyEvent>();
			this.MMEventStartListening<CorgiEngineGenericItemEvent>();
			this.MMEventStartListening<CorgiEngineQuestItemEvent>();
			this.MMEventStartListening<CorgiEngineNonSpawningEnemyEvent>();
			this.MMEventStartListening<CorgiEngineChestEvent>();
			this.MMEventStartListening<CorgiEngineDoorEvent>();
			this.MMEventStartListening<CorgiEngineEvent>();
		}

		/// <summary>
		/// OnDisable, we stop listening to events.
		/// </summary>
		protected virtual void OnDisable()
		{
			// Same eight types as OnEnable, in the same order.
			this.MMEventStopListening<CorgiEngineCoinEvent>();
			this.MMEventStopListening<CorgiEngineKeyEvent>();
			this.MMEventStopListening<CorgiEngineGenericItemEvent>();
			this.MMEventStopListening<CorgiEngineQuestItemEvent>();
			this.MMEventStopListening<CorgiEngineNonSpawningEnemyEvent>();
			this.MMEventStopListening<CorgiEngineChestEvent>();
			this.MMEventStopListening<CorgiEngineDoorEvent>();
			this.MMEventStopListening<CorgiEngineEvent>();
		}
		#endregion
		
		/// <summary>
		/// Waits 0.05 s so that LevelManager has its players, then caches components from the first
		/// player only. GetComponent gives null for any component that player lacks.
		/// </summary>
		private IEnumerator Init()
		{
			yield return new WaitForSeconds(.05f);
			
			_character = LevelManager.Instance.Players[0].GetComponent<Character>();
			_clunkyHealth = LevelManager.Instance.Players[0].GetComponent<Health>();
			_clunkyMana = LevelManager.Instance.Players[0].GetComponent<Mana>();
			
			_clunkyJumps = LevelManager.Instance.Players[0].GetComponent<CharacterJump>();
			_clunkyArmpitShot = LevelManager.Instance.Players[0].GetComponent<CharacterHandleSecondaryWeaponClunky>();
			_clunkyDash = LevelManager.Instance.Players[0].GetComponent<CharacterDash>();
			_clunkyDive = LevelManager.Instance.Players[0].GetComponent<CharacterDiveDamage>();
			_clunkyBlastAttack = LevelManager.Instance.Players[0].GetComponent<CharacterHandleTertiaryWeaponClunky>();
			_clunkyCling = LevelManager.Instance.Players[0].GetComponent<CharacterWallClinging>();
			
			// Records the weapon equipped at scene start.
			_weapon = FindObjectOfType<SwitchWeapon>().weaponName;
			_inputManager = InputManager.Instance;
		}

		/// <summary>
		/// Runs 0.1 s after Start and picks the load path from the game manager's LoadingSavedGame
		/// flag.
		/// </summary>
		private IEnumerator FadeScene()
		{
			yield return new WaitForSeconds(.1f);
			
			if (FindObjectOfType<GameManagerClunky>().LoadingSavedGame)
			{
				// The scene must contain an object named "BlackFader" with a MenuFade component.
				// Loading a saved game uses a 5 s fade.
				MenuFade blackFader = GameObject.Find("BlackFader").GetComponent<MenuFade>();
				blackFader.Duration = 5;
				blackFader.MenuOff();
				
				// Loaded here only to read the stored position; LoadSavedGame loads the same file
				// again for everything else.
				ClunkyProgress clunkyProgress = (ClunkyProgress) MMSaveLoadManager.Load(typeof(ClunkyProgress), _saveFileName, _saveFolderSaveGame);

				LoadSavedGame();
				
				// Clearing the flag makes later scene starts take the progress branch instead of
				// reloading the save game.
				FindObjectOfType<GameManagerClunky>().LoadingSavedGame = false;

				// The position is set after LoadSavedGame, so the restored state is in place when
				// the player is moved.
				LevelManager.Instance.Players[0].transform.position = new Vector3(clunkyProgress.RufusX, clunkyProgress.RufusY, clunkyProgress.RufusZ);
			}
			else
			{
				MenuFade blackFader = GameObject.Find("BlackFader").GetComponent<MenuFade>();
				// A normal scene start uses a short 0.1 s fade and carries the progress record
				// into the new scene.
				blackFader.Duration = .1f;
				blackFader.MenuOff();
				LoadSavedProgress();
			}
		}
	}

	/// <summary>
	/// Serializable so MMSaveLoadManager can read it from the stats folder. This class only reads
	/// tS from it.
	/// </summary>
	[Serializable]
	public class ClunkyStats
	{
		/// <summary>
		/// Passed to ClunkyTimePlayed.SetTimePlayed when LoadSavedGame restores a game.
		/// </summary>
		public float tS;
		public int _qualityIndex;
		public int _resolutionIndex;
		public bool _fullScreen;
		public bool _vSync;
		public float _musicVolume;
		public float _sfxVolume;
		public float _dialogueVolume;
		public string DialogueSystemData;
	}
}
