// The level scene: one builder serves every level name. The hero and his abilities and weapons, the managers,
// the HUD, the inventory screen (inventory, map, quests, skills, bonus panels), the menus and popups that the
// scripts find by name, the mole's underground travel, and the object pools.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cinemachine;
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem.CorgiEngineSupport;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ClunkyHero.Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// This is the main inventory's slot count. Content becomes an array of this length, with
        /// every slot starting empty (null).
        /// </summary>
        public const int MainInventorySize = 20;

        /// <summary>
        /// These are the reward picture names of the quests rewards card. Gui adds each one as a
        /// hidden child, and the card's close button hides them again.
        /// </summary>
        static readonly string[] Rewards =
        {
            "RewardKmer", "RewardPriscilla", "RewardDonpiero1", "RewardDonpiero2", "RewardLuna", "RewardMcBeahrd", "RewardTruido",
            "RewardDhabbie", "RewardZurly", "RewardSalem", "RewardIssa", "RewardTetsuya", "RewardTomToad", "RewardLonyBot",
        };

        /// Skill slots of the skills panel (PanelsSlider, ConversationUnlockingSkill): slot, its skill child.
        static readonly string[,] SkillSlots =
        {
            { "Skill01", "SkillDoubleJump" }, { "Skill02", "SkillArmpitShot" }, { "Skill03", "SkillDive" },
            { "Skill04", "SkillDash" }, { "Skill05", "SkillBlastAttack" }, { "Skill06", "SkillCling" },
        };

        /// <summary>
        /// Builds a level in a fixed order. Common supplies the save manager; the hero must exist
        /// before the level manager lists him and the inventory names him as owner. Items and the
        /// weapon prefab arrays must already be filled: Items[WeaponIds[0]] throws
        /// KeyNotFoundException otherwise, and Player indexes the weapon arrays.
        /// </summary>
        public static void Level(string name)
        {
            GameObject saveManager = Common();
            ClunkyHeroSaveManager save = saveManager.GetComponent<ClunkyHeroSaveManager>();
            // The stats component is added here so Gui can wire the save button to both the save
            // manager and the stats.
            ClunkyHeroSaveStats stats = saveManager.AddComponent<ClunkyHeroSaveStats>();
            // "Player1" is the same PlayerID that Player gives the character.
            Obj("InputManager").AddComponent<InputManager>().PlayerID = "Player1";

            Character hero = Player();
            ClunkyHeroLevelManager levelManager = Obj("LevelManager").AddComponent<ClunkyHeroLevelManager>();
            levelManager.SceneCharacters.Add(hero);
            levelManager.gameObject.AddComponent<ContinueTemporaryEffects>();
            levelManager.gameObject.AddComponent<ClunkyHeroDebugger>();
            // the Lua functions the conversations call (registered while enabled; per scene, since the dialogue
            // manager is kept across scenes and its later copies are removed)
            GameObject conversations = Obj("ConversationFunctions");
            conversations.AddComponent<ConversationShowReward>();
            conversations.AddComponent<ConversationUnlockingSkill>();
            Obj("CM vcam1").AddComponent<CinemachineVirtualCamera>().m_Follow = hero.transform;

            GameObject inventory = Obj("MainInventory", null, "MainInventory");
            ClunkyInventory main = inventory.AddComponent<ClunkyInventory>();
            // The inventory is given MainInventorySize (20) empty slots and is owned by the hero's
            // object.
            main.Content = new InventoryItem[MainInventorySize];
            main.Owner = hero.gameObject;
            // beside it the weapon adder, its weapon item for this inventory (its Start looks for the inventories' save folder)
            WeaponAdder adder = inventory.AddComponent<WeaponAdder>();
            // The adder gets the broom item, WeaponIds[0], which is also the weapon every handler
            // and the switcher start with.
            adder.item = Items[WeaponIds[0]];
            adder.inventory = main;

            // The remaining parts of the level are built in this order.
            Pools();
            Gui(name, save, stats);
            AnimLevel();
            Progress(name);
            ItemsInLevel();
            MapsAndEnemies(levelManager);
            FlowLevel(hero, levelManager.gameObject);
            QuestsLevel(name);
            ShopLevel(name, hero, main);
        }

        /// The hero, "Rufus" (tag Player), with his model (RufusMainGeo, HandsParticles, BlueFeatherTrail, the weapon
        /// props), his abilities, the weapon handlers and the weapon switch.
        public static Character Player()
        {
            GameObject p = Obj("Rufus", null, "Player");
            GameObject model = Obj("RufusModel", p.transform);
            Animator animator = model.AddComponent<Animator>();
            model.AddComponent<DivingLoopLocker>();
            SpriteRenderer geo = Obj("RufusMainGeo", model.transform, "RufusMainGeo").AddComponent<SpriteRenderer>();
            // The hero's sprite gets its own material named "RufusStandard".
            geo.sharedMaterial = new Material(new Shader { name = "Sprites/Default" }) { name = "RufusStandard" };
            Obj("HandsParticles", model.transform, "HandsParticles").AddComponent<ParticleSystem>();
            Obj("BlueFeatherTrail", model.transform, "BlueFeatherTrail").AddComponent<ParticleSystem>();
            // The prop names follow WeaponIds order, so prop i shows WeaponIds[i] and the switcher
            // fields below take indices 0 to 7.
            string[] props = { "Broom", "GoldenHoe", "PriestStaff", "MammothShin", "VeryLongBanana", "BarbecueFork", "SilverBroom", "SuperCoolSword" };
            var propObjects = new GameObject[props.Length];
            // Only prop 0, the broom, starts active, matching the switcher's starting weapon
            // WeaponIds[0].
            for (int i = 0; i < props.Length; i++) propObjects[i] = Obj(props[i], model.transform, null, i == 0);

            GameObject shield = DamageArea("DamagingShield", p.transform);
            GameObject diveArea = DamageArea("DiveDamageArea", p.transform);
            // The spawner's item tag "Fart" matches the tag of the FartsPooler pool set in Pools.
            Obj("FartingSpawner", p.transform).AddComponent<FartingSpawner>().ItemTag = "Fart";
            Transform attachment = Obj("WeaponAttachment", p.transform).transform;

            p.AddComponent<BoxCollider2D>();
            p.AddComponent<CorgiController>().DefaultParameters.Gravity = -20f; // the gravity the spell book's end restores
            Character character = p.AddComponent<Character>();
            character.CharacterType = Character.CharacterTypes.Player;
            character.PlayerID = "Player1";
            character.CharacterAnimator = animator;
            character.CharacterModel = model;
            Health health = p.AddComponent<Health>();
            // The hero starts at 100 of 100 health and is not destroyed when he dies.
            health.InitialHealth = 100;
            health.MaximumHealth = 100;
            health.DestroyOnDeath = false;
            p.AddComponent<Mana>();
            p.AddComponent<CharacterHorizontalMovement>().WalkSpeed = 4.5f;
            CharacterJump jump = p.AddComponent<CharacterJump>();
            jump.NumberOfJumps = 1;
            jump.JumpHeight = 3.3f;
            // The dash covers 5 units with a 2 second cooldown.
            CharacterDash dash = p.AddComponent<CharacterDash>();
            dash.DashDistance = 5f;
            dash.DashCooldown = 2f;
            // The dash, wall clinging and dive start unpermitted, as do the secondary and tertiary
            // handlers below.
            dash.AbilityPermitted = false;
            p.AddComponent<CharacterWallClinging>().AbilityPermitted = false;
            CharacterDiveDamage dive = p.AddComponent<CharacterDiveDamage>();
            dive.DamageArea = diveArea;
            dive.AbilityPermitted = false;
            p.AddComponent<CharacterButtonActivation>();
            p.AddComponent<CharacterPause>();

            // CharacterHandleWeaponClunky first: GetComponent<CharacterHandleWeapon>() means the forward attack.
            Handler<CharacterHandleWeaponClunky>(p, _weaponNormal[0], attachment);
            // All handlers share one attachment point and start with the index 0 weapon of their
            // direction.
            Handler<CharacterHandleWeaponUp>(p, _weaponUp[0], attachment);
            Handler<CharacterHandleWeaponDown>(p, _weaponDown[0], attachment);
            Handler<CharacterHandleSecondaryWeaponClunky>(p, _armpitShot, attachment).AbilityPermitted = false;
            Handler<CharacterHandleTertiaryWeaponClunky>(p, _blastAttack, attachment).AbilityPermitted = false;

            SwitchWeapon switcher = p.AddComponent<SwitchWeapon>();
            switcher.weaponName = WeaponIds[0];
            switcher.Broom = propObjects[0];
            switcher.GoldenHoe = propObjects[1];
            switcher.PriestStaff = propObjects[2];
            switcher.MammothShin = propObjects[3];
            switcher.VeryLongBanana = propObjects[4];
            switcher.BarbecueFork = propObjects[5];
            switcher.SilverBroom = propObjects[6];
            switcher.SuperCoolSword = propObjects[7];
            // Clone gives the switcher its own arrays, so writes to its slots leave the static
            // arrays alone. The Weapon objects inside are still shared.
            switcher.weaponNormal = (Weapon[])_weaponNormal.Clone();
            switcher.weaponUp = (Weapon[])_weaponUp.Clone();
            switcher.weaponDown = (Weapon[])_weaponDown.Clone();
            p.AddComponent<CharacterDamagingShield>().DamagingShield = shield;
            return character;
        }

        /// <summary>
        /// Adds a weapon handler of type T, sets its first weapon and attachment, and returns it so
        /// callers can adjust it further.
        /// </summary>
        static T Handler<T>(GameObject p, Weapon weapon, Transform attachment) where T : CharacterHandleWeapon
        {
            T handler = p.AddComponent<T>();
            handler.InitialWeapon = weapon;
            handler.WeaponAttachment = attachment;
            return handler;
        }

        /// <summary>
        /// Builds a trigger child with ClunkyDamageOnTouch under the hero. Unlike the projectile
        /// prefabs, no target layer mask is set here.
        /// </summary>
        static GameObject DamageArea(string name, Transform parent)
        {
            GameObject area = Obj(name, parent);
            area.AddComponent<BoxCollider2D>().isTrigger = true;
            area.AddComponent<ClunkyDamageOnTouch>();
            return area;
        }

        /// ObjectPooler (coins: CoinsSpawner's "Coins1") and FartsPooler (FartingSpawner's "Fart", objects tagged Farts).
        static void Pools()
        {
            ObjectPooler pooler = Obj("ObjectPooler").AddComponent<ObjectPooler>();
            // The tags "Coins1" and "Fart" are the keys the spawners request. The pools hold 10
            // coins and 3 farts.
            pooler.pools = new List<ObjectPooler.Pool> { new ObjectPooler.Pool { tag = "Coins1", prefab = _coinPrefab, size = 10 } };
            FartsPooler farts = Obj("FartsPooler").AddComponent<FartsPooler>();
            farts.pools = new List<FartsPooler.Pool> { new FartsPooler.Pool { tag = "Fart", prefab = _fartPrefab, size = 3 } };
        }

        static void Gui(string level, ClunkyHeroSaveManager save, ClunkyHeroSaveStats stats)
        {
            Transform gui = Canvas("GUI").transform;
            GUIManagerClunkyHero guiManager = gui.gameObject.AddComponent<GUIManagerClunkyHero>();

            // HUD: bars (HudBarsMaxAdapter, the GUIManager's bars), coins, health/mana texts, weapon icon
            GameObject hud = UI("HUD", gui);
            guiManager.HUD = hud;
            // The health and mana bars are single-element arrays taken from the front images of
            // the bars adapter.
            HudBarsMaxAdapter bars = Fill(UI("HudBars", hud.transform).AddComponent<HudBarsMaxAdapter>());
            guiManager.HealthBars = new[] { bars.HalthFront };
            guiManager.ManaBars = new[] { bars.ManaFront };
            guiManager.CoinsText = Txt("CoinsText", hud.transform);
            Text healthText = Txt("HealthText", hud.transform);
            // Each text also gets the component that writes into it, pointed back at the same
            // Text.
            healthText.gameObject.AddComponent<HealthText>().healthInfoText = healthText;
            Text manaText = Txt("ManaText", hud.transform);
            manaText.gameObject.AddComponent<ManaText>().manaInfoText = manaText;
            Image weaponImage = Img("WeaponDisplay", hud.transform);
            WeaponDisplay weaponDisplay = weaponImage.gameObject.AddComponent<WeaponDisplay>();
            weaponDisplay.image = weaponImage;
            Fill(weaponDisplay);
            // The display starts on the broom sprite, matching the broom that the hero starts
            // with.
            weaponImage.sprite = weaponDisplay.BroomSprite;

            // pause screen (resume, save); the options stay active (ClunkyHeroSaveStats reads them)
            GameObject pause = UI("PauseScreen", gui);
            guiManager.PauseScreen = pause;
            guiManager.PauseBlur = UI("PauseBlur", gui, false);
            // Resume only triggers the engine's UnPause event.
            Btn("ResumeButton", pause.transform, () => CorgiEngineEvent.Trigger(CorgiEngineEventTypes.UnPause));
            // Save runs both the save manager's SaveGame and the stats' SaveStats.
            Btn("SaveButton", pause.transform, save.SaveGame, stats.SaveStats);
            // This button triggers UnPause before loading "MainMenu", so the pause is lifted
            // before the scene changes.
            Btn("PauseMainMenuButton", pause.transform, () => CorgiEngineEvent.Trigger(CorgiEngineEventTypes.UnPause), () => SceneManager.LoadScene("MainMenu"));
            // The pause screen is hidden only after its buttons have been built under it.
            pause.SetActive(false);
            CanvasGroup optionsGroup = OptionsPanel(gui, false).AddComponent<CanvasGroup>();
            // Alpha 0 makes the options panel invisible while its object stays active.
            optionsGroup.alpha = 0f;

            // the screen is black when the level starts; the save manager fades it out
            Fade("BlackFader", gui, true);

            // game over: shown by ClunkyHeroLevelManager once no life is left
            MenuFade gameOver = Fade("GameOver", gui, false);
            // The activator is given an empty list, so it has no objects to switch on.
            gameOver.gameObject.AddComponent<SimpleActivator>().ObjectsToActivate = new GameObject[0];
            Transform gameOverPanel = gameOver.ObjectToActivate.transform;
            ClunkyLoadSavedGame loadSaved = gameOverPanel.gameObject.AddComponent<ClunkyLoadSavedGame>();
            // The load and menu buttons are both stored on the ClunkyLoadSavedGame that sits on
            // the game over panel.
            loadSaved.LoadButton = Btn("LoadLastSaveButton", gameOverPanel, loadSaved.LoadSavedGame);
            loadSaved.MenuButton = Btn("GameOverMainMenuButton", gameOverPanel, () => SceneManager.LoadScene("MainMenu"));

            // popups the conversations and items show
            Message("HPandMPrestored", gui, "Health and mana restored!");
            Message("QuestItemCollected", gui, "Quest item collected!");
            MenuFade skills = Card("SkillsCanvas", gui);
            Button closeSkills = Btn("SkillsCanvasCloseButton", skills.ObjectToActivate.transform, skills.MenuOff, skills.UnfreezePlayer);
            // The close button hides the blur and every skill picture in addition to closing the
            // card and unfreezing the player.
            Shown(closeSkills, skills.transform, new[] { "BlurBackground", "ArmpitShot", "BlastAttack", "DoubleJump", "Dive", "Dash", "Cling" });
            UI("SkillsCanvasFeedback", gui).AddComponent<MMFeedbacks>();
            MenuFade rewards = Card("QuestsRewardsCanvas", gui);
            Button closeRewards = Btn("QuestsRewardsCloseButton", rewards.ObjectToActivate.transform, rewards.MenuOff, rewards.UnfreezePlayer);
            Shown(closeRewards, rewards.transform, new[] { "BlurBackground" }.Concat(Rewards));
            UI("QuestsCanvasFeedback", gui).AddComponent<MMFeedbacks>();
            ItemsPickedUi picked = UI("ItemsPickedUi", gui).AddComponent<ItemsPickedUi>();
            // This is an inactive template holding an Image and a child Text, assigned to the
            // popup with a separate list container.
            GameObject template = UI("ItemPickTemplate", picked.transform, false);
            template.AddComponent<Image>();
            Txt("Text", template.transform);
            picked.ItemPickTemplate = template;
            picked.VerticalGroupContainer = UI("ItemsPickedList", picked.transform).transform;
            // Picked-up item entries disappear after 3 seconds.
            picked.TimeToDisappear = 3f;
            TreasuresMaps treasures = Fill(UI("TreasuresMaps", gui).AddComponent<TreasuresMaps>());
            // Reflection walks every public field of TreasuresMaps and casts each value to
            // MenuFade. Each such field therefore has to hold a MenuFade by this point, or the
            // cast throws.
            foreach (FieldInfo f in typeof(TreasuresMaps).GetFields()) Picture(((MenuFade)f.GetValue(treasures)).ObjectToActivate);

            ClunkyHeroInventoryInputManager input = InventoryScreen(gui, hud.transform);
            InGameMap inGameMap = UI("InGameMap", gui).AddComponent<InGameMap>();
            // The in-game map shares the inventory screen's input manager, and its canvas is built
            // inside its own fader's panel.
            inGameMap._InputManager = input;
            inGameMap.ControllerInGameMap = Fade("InGameMapFader", inGameMap.transform, false);
            inGameMap.CanvasInGameMap = MapCanvas("CanvasInGameMap", inGameMap.ControllerInGameMap.ObjectToActivate.transform);
            // The underground map is built last, with the HUD that it hides while it is open.
            Underground(gui, hud, level);
        }

        /// A card the conversations show, closing by itself a few seconds later: its fade turns the whole card to 0, the
        /// blur and the skill or reward that the game shows beside its panel with it.
        static MenuFade Card(string name, Transform gui)
        {
            // Keeps the alpha of Fade's own group at 1. The card's fader then works on a new group
            // on the card itself, which starts at 0.
            MenuFade card = Fade(name, gui, false);
            card.CanvasToFade.alpha = 1f;
            card.CanvasToFade = card.gameObject.AddComponent<CanvasGroup>();
            card.CanvasToFade.alpha = 0f;
            return card;
        }

        /// The hidden pictures a popup shows (its blur, the skill or reward shown); its close button hides them again.
        static void Shown(Button close, Transform popup, IEnumerable<string> pictures)
        {
            // Each name becomes a hidden picture under the popup, and the close button gets one
            // listener per picture.
            foreach (string name in pictures)
            {
                GameObject shown = Picture(UI(name, popup, false)).gameObject;
                close.onClick.AddListener(() => shown.SetActive(false));
            }
        }

        /// The inventory screen: ClunkyHeroInventoryInputManager over the five panels PanelsSlider cycles through.
        static ClunkyHeroInventoryInputManager InventoryScreen(Transform gui, Transform hud)
        {
            // The screen's own CanvasGroup comes first, then the input manager on the same object,
            // then the overlay and the container groups it controls.
            GameObject screen = UI("InventoryCanvas", gui);
            screen.AddComponent<CanvasGroup>();
            ClunkyHeroInventoryInputManager input = screen.AddComponent<ClunkyHeroInventoryInputManager>();
            input.Overlay = UI("Overlay", screen.transform).AddComponent<CanvasGroup>();
            GameObject container = UI("InventoryContainer", screen.transform);
            input.TargetInventoryContainer = container.AddComponent<CanvasGroup>();

            // panel 1: the inventory, the shop's and the storage's displays, details, the quantity panel
            GameObject inventoryPanel = UI("InventoryPanel", container.transform);
            // The displays find their inventories by name. "MainInventory" matches the object
            // Level creates; the vendor and storage displays start hidden.
            InventoryDisplay mainDisplay = UI("MainInventoryDisplay", inventoryPanel.transform).AddComponent<InventoryDisplay>();
            mainDisplay.TargetInventoryName = "MainInventory";
            mainDisplay.NumberOfColumns = 5;
            input.TargetInventoryDisplay = mainDisplay;
            VendorDisplay vendorDisplay = UI("VendorInventoryDisplay", inventoryPanel.transform, false).AddComponent<VendorDisplay>();
            vendorDisplay.TargetInventoryName = "VendorInventory";
            vendorDisplay.NumberOfColumns = 5;
            InventoryDisplay storageDisplay = UI("StorageInventoryDisplay", inventoryPanel.transform, false).AddComponent<InventoryDisplay>();
            storageDisplay.TargetInventoryName = "StorageInventory";
            storageDisplay.NumberOfColumns = 5;
            ClunkyHeroInventoryDetails details = UI("InventoryDetails", inventoryPanel.transform).AddComponent<ClunkyHeroInventoryDetails>();
            details.gameObject.AddComponent<CanvasGroup>();
            // The details start with no disabled inventories or items and with empty default
            // texts.
            details.disabledInventories = new string[0];
            details.disabledItems = new InventoryItem[0];
            details.DefaultTitle = details.DefaultShortDescription = details.DefaultDescription = details.DefaultQuantity = "";
            Fill(details);
            // each value under its row, hidden with it (every class but Weapon hides the rows)
            details.DamageValue.transform.SetParent(details.Damage.transform, false);
            details.RangeValue.transform.SetParent(details.Range.transform, false);
            // the shop's price, coin and buttons show only with the vendor UI, in a shop
            foreach (Component c in new Component[] { details.vendorPrice, details.currencyImage, details.sellButton.transform, details.buyButton.transform })
                c.transform.SetParent(details.vendorUI.transform, false);
            // the cursor stays active when the panels are hidden (the game finds it after the screen closes)
            UI("SelectionMarker", screen.transform).AddComponent<ClunkyHeroInventorySelectionMarker>();
            Txt("InventoryStatus", inventoryPanel.transform).gameObject.AddComponent<InventoryStatusIndicator>();

            GameObject info = UI("InfoPanel", inventoryPanel.transform, false);
            input.infoPanel = info;
            input.priceContainer = UI("PriceContainer", info.transform);
            input.priceText = Txt("PriceText", input.priceContainer.transform);
            input.currencyImage = Img("CurrencyImage", input.priceContainer.transform);
            input.increaseButton = Btn("IncreaseButton", info.transform).gameObject;
            input.decreaseButton = Btn("DecreaseButton", info.transform).gameObject;
            // The quantity buttons start hidden and the quantity text starts at "1".
            input.increaseButton.SetActive(false);
            input.decreaseButton.SetActive(false);
            input.confirmButton = Btn("ConfirmButton", info.transform);
            input.quantityText = Txt("QuantityText", info.transform);
            input.quantityText.text = "1";
            // Each warning is a fader built on the screen with a Text child, so the warning shows
            // over the panels.
            input.warningMapUnlocked = Fade("WarningMapUnlockedFader", screen.transform, false, "WarningMapUnlocked");
            Txt("Text", input.warningMapUnlocked.ObjectToActivate.transform);
            input.warningBonusItemUnlocked = Fade("WarningBonusItemUnlockedFader", screen.transform, false, "WarningBonusItemUnlocked");
            Txt("Text", input.warningBonusItemUnlocked.ObjectToActivate.transform);

            // panel 2: the world map (MapEntireWorld) over the area maps
            GameObject mapPanel = MapCanvas("MapPanel", container.transform).gameObject;
            MapEntireWorld world = Fill(UI("WorldMap", mapPanel.transform).AddComponent<MapEntireWorld>());
            // As with TreasuresMaps, every public field of MapEntireWorld is cast, here to
            // GameObject, so each must hold one.
            foreach (FieldInfo f in typeof(MapEntireWorld).GetFields()) Picture((GameObject)f.GetValue(world));
            mapPanel.SetActive(false); // PanelsSlider shows it; MapEntireWorld redraws the world map on each showing

            // panel 3: the quest journal
            GameObject questsPanel = UI("QuestsPanel", container.transform);
            ClunkyHeroQuestManager quests = questsPanel.AddComponent<ClunkyHeroQuestManager>();
            // There are 16 quest frames named by two-digit number: (i + 1).ToString("00") turns i
            // = 0 into "Quest01" and i = 15 into "Quest16". Each frame gets its title, description
            // and info texts.
            quests.QuestsObjects = new ClunkyHeroQuestManager.QuestObject[16];
            for (int i = 0; i < quests.QuestsObjects.Length; i++)
            {
                Image frame = Img("Quest" + (i + 1).ToString("00"), questsPanel.transform);
                quests.QuestsObjects[i] = new ClunkyHeroQuestManager.QuestObject
                {
                    QuestImage = frame,
                    QuestTitle = Txt("QuestTitle", frame.transform),
                    QuestDescription = Txt("QuestDescription", frame.transform),
                    QuestInfo = Txt("QuestInfo", frame.transform),
                };
            }
            Fill(quests);

            // panel 4: the skills, each slot "Locked" or its skill icon
            GameObject skillsPanel = UI("SkillsPanel", container.transform);
            // There is one slot per SkillSlots row, 6 in all. Each slot holds a visible "Locked"
            // image and its skill image, which starts inactive.
            var skillSlots = new CanvasGroup[SkillSlots.GetLength(0)];
            for (int i = 0; i < skillSlots.Length; i++)
            {
                skillSlots[i] = UI(SkillSlots[i, 0], skillsPanel.transform).AddComponent<CanvasGroup>();
                Img("Locked", skillSlots[i].transform);
                UI(SkillSlots[i, 1], skillSlots[i].transform, false).AddComponent<Image>();
            }

            // panel 5: the bonus items and the equipped slots; the system itself sits on an always active object
            GameObject bonusPanel = UI("BonusPanel", container.transform);
            BonusSystem(gui, hud, bonusPanel.transform);

            // the arrows and the tabs that fade in with the screen
            GameObject arrows = UI("NavigationArrows", screen.transform);
            input.navigationArrows = arrows.AddComponent<CanvasGroup>();
            input.canvasMap = UI("MapTab", screen.transform).AddComponent<CanvasGroup>();
            input.canvasQuests = UI("QuestsTab", screen.transform).AddComponent<CanvasGroup>();
            input.canvasSkills = UI("SkillsTab", screen.transform).AddComponent<CanvasGroup>();

            PanelsSlider slider = screen.AddComponent<PanelsSlider>();
            slider.inventory = inventoryPanel;
            slider.map = mapPanel;
            slider.quests = questsPanel;
            slider.skills = skillsPanel;
            slider.bonus = bonusPanel;
            slider.animatorInventory = inventoryPanel.AddComponent<Animator>();
            slider.animatorMap = mapPanel.AddComponent<Animator>();
            slider.animatorQuests = questsPanel.AddComponent<Animator>();
            slider.animatorSkills = skillsPanel.AddComponent<Animator>();
            slider.animatorBonus = bonusPanel.AddComponent<Animator>();
            // Skill01 to Skill06 take the slots in SkillSlots row order, so that table's order is
            // the slider's skill order.
            slider.Skill01 = skillSlots[0];
            slider.Skill02 = skillSlots[1];
            slider.Skill03 = skillSlots[2];
            slider.Skill04 = skillSlots[3];
            slider.Skill05 = skillSlots[4];
            slider.Skill06 = skillSlots[5];
            // The arrows call the slider's NextMenu and PrevMenu directly.
            slider.arrowNext = Btn("ArrowNext", arrows.transform, slider.NextMenu);
            slider.arrowPrev = Btn("ArrowPrev", arrows.transform, slider.PrevMenu);
            slider.NavigationArrow = arrows;
            slider._InputManager = input;
            slider._mainInventoryDisplay = mainDisplay;
            slider._vendorDisplay = vendorDisplay;
            // The input manager and the slider hold references to each other.
            input.panelSliderScript = slider;
            Fill(input);
            // None of these warning fields is set in this method before Fill(input), so this loop
            // has to follow that call; a warning left null would throw at ObjectToActivate.
            foreach ((MenuFade warning, string words) in new[] {
                (input.warningNoMoney, "You don't have enough money."), (input.warningCantSell, "You can't sell this item."),
                (input.warningNoInventorySpace, "Your inventory is full."), (input.warningNoBonusSlots, "All your bonus slots are taken."),
                (input.warningNoBonusSlotsUnlocked, "You have no bonus slot unlocked yet."), (input.warningBonusSlotUnlocked, "A bonus slot is unlocked!") })
                Txt("Text", warning.ObjectToActivate.transform).text = words;
            // as the map panel: hidden until the slider shows them (the journal refreshes on each showing)
            foreach (GameObject panel in new[] { questsPanel, skillsPanel, bonusPanel }) panel.SetActive(false);
            return input;
        }

        /// A map canvas: "MapUnavailable" shown, a hidden "Map_<area>" for each area, each its picture.
        static CanvasGroup MapCanvas(string name, Transform parent)
        {
            // "MapUnavailable" starts visible and every area map starts hidden. The returned
            // CanvasGroup is what callers fade.
            GameObject canvas = UI(name, parent);
            Picture(UI("MapUnavailable", canvas.transform));
            foreach (string area in MapAreas) Picture(UI("Map_" + area, canvas.transform, false));
            return canvas.AddComponent<CanvasGroup>();
        }

        /// "BonusSystem": EnhancementInventorySystem, its HUD slots in the HUD, its item slots and equipped slots in
        /// the bonus panel (with their select handlers).
        static void BonusSystem(Transform gui, Transform hud, Transform panel)
        {
            // The system sits under the GUI root rather than the bonus panel, so it stays active
            // while the panel is hidden.
            EnhancementInventorySystem system = Fill(UI("BonusSystem", gui).AddComponent<EnhancementInventorySystem>());
            var hudImages = new[] { system.HUD_Item1, system.HUD_Item2, system.HUD_Item3 };
            // Passing false to SetParent keeps the local layout instead of the world position. The
            // HUD images move into the HUD.
            foreach (Image image in hudImages) image.transform.SetParent(hud, false);
            var slotImages = new[] { system.Panel_Item1, system.Panel_Item2, system.Panel_Item3 };
            // each slot starts with the lock SetHUDSlots draws while no slot is enabled (it draws only when progress loads)
            foreach (Image image in hudImages.Concat(slotImages)) image.sprite = system.Lock;
            var slots = new[] { system.EquippedSlot1, system.EquippedSlot2, system.EquippedSlot3 };
            // There are three equipped slots, numbered 1 to 3. Each slot image goes into its slot,
            // and the slot goes into the panel.
            for (int i = 0; i < 3; i++)
            {
                slotImages[i].transform.SetParent(slots[i].transform, false);
                slots[i].transform.SetParent(panel, false);
                EquippedStuffButtonSelect equipped = slots[i].gameObject.AddComponent<EquippedStuffButtonSelect>();
                equipped.SlotNr = i + 1;
                // Every slot gets all eight bonus items. A missing id throws KeyNotFoundException,
                // so RegisterItems must have run.
                equipped.PantiesItem = Items["BrunildePanties"];
                equipped.SoapItem = Items["RottenSoap"];
                equipped.BeerItem = Items["ExpiredBeer"];
                equipped.BeansItem = Items["GrandmaBeans"];
                equipped.FrogItem = Items["FriedFrog"];
                equipped.TalsimanItem = Items["HeavyMetalTalisman"];
                equipped.MerdeItem = Items["EauDeLaMerde"];
                equipped.CrustsItem = Items["HoboCrusts"];
            }
            var bonusImages = new[] { system.BrunildePantiesSlot, system.RottenSoapSlot, system.ExpiredBeerSlot, system.GrandmaBeansSlot,
                system.FriedFrogSlot, system.HeavyMetalTalismanSlot, system.EauDeLaMerdeSlot, system.HoboCrustsSlot };
            var bonusButtons = new[] { system.BrunildePantiesButton, system.RottenSoapButton, system.ExpiredBeerButton, system.GrandmaBeansButton,
                system.FriedFrogButton, system.HeavyMetalTalismanButton, system.EauDeLaMerdeButton, system.HoboCrustsButton };
            // The image and button arrays follow BonusIds order, and (BonusSlots)i relies on the
            // enum matching it. For example, i = 0 is BrunildePanties, with its item
            // Items["BrunildePanties"].
            for (int i = 0; i < BonusIds.Length; i++)
            {
                bonusImages[i].transform.SetParent(bonusButtons[i].transform, false);
                bonusButtons[i].transform.SetParent(panel, false);
                BonusStuffButtonSelect select = bonusButtons[i].gameObject.AddComponent<BonusStuffButtonSelect>();
                select.BonusSlot = (BonusStuffButtonSelect.BonusSlots)i;
                select._inventoryItem = Items[BonusIds[i]];
            }
            // The summaries and the item name and description texts are moved into the bonus
            // panel.
            foreach (Text text in new[] { system.Summary1, system.Summary2, system.Summary3, system.ItemName, system.ItemDescription })
                text.transform.SetParent(panel, false);
        }

        /// The mole's underground travel: "UndergroundMap" (its station buttons), "UndergroundMapAnim", one launcher a
        /// station ("VillageLauncher"...), and "GreedyMole" who opens the map.
        static void Underground(Transform gui, GameObject hud, string level)
        {
            GameObject mole = Obj("GreedyMole");
            mole.AddComponent<BoxCollider2D>().isTrigger = true;
            mole.AddComponent<ConversationZone>();
            UndergroundMapLauncher moleLauncher = mole.AddComponent<UndergroundMapLauncher>();
            // The area is the level name up to its first underscore. For example,
            // "PrettyForest_02" gives "PrettyForest" and the key "MolePrettyForestDiscovered"; a
            // name with no underscore is used whole.
            string area = level.Contains("_") ? level.Substring(0, level.IndexOf('_')) : level;
            moleLauncher.MoleLocationToUnlock = "Mole" + area + "Discovered";

            MenuFade fade = Fade("UndergroundMap", gui, false);
            GameObject map = fade.gameObject, panel = fade.ObjectToActivate;
            // This activator lists the HUD. The close button calls EnableObjects to bring the HUD
            // back.
            SimpleActivator hidden = map.AddComponent<SimpleActivator>();
            hidden.ObjectsToActivate = new[] { hud };
            SetUndergroundTravel travel = map.AddComponent<SetUndergroundTravel>();
            HandleUndergroundMapButtons buttons = panel.AddComponent<HandleUndergroundMapButtons>();
            buttons._setUndergroundTravel = travel;
            buttons.CoinsText = Txt("CoinsText", panel.transform);
            buttons.TravelCost = Txt("TravelCost", panel.transform);
            // Each MoleStations row pairs a station name (column 0) with its level name (column
            // 1).
            var stationButtons = new GameObject[MoleStations.GetLength(0)];
            for (int i = 0; i < stationButtons.Length; i++)
            {
                stationButtons[i] = Btn("Button" + MoleStations[i, 0], panel.transform, travel.ConfirmTravel).gameObject;
                // Reflection stores each button in the handler's field "Button" plus the station
                // name. GetField returns null when no such public field exists, and then SetValue
                // throws.
                typeof(HandleUndergroundMapButtons).GetField("Button" + MoleStations[i, 0]).SetValue(buttons, stationButtons[i]);
            }
            travel.handler = buttons;
            // Row 0 of MoleStations has to be the village station, since its button becomes
            // VillageButton.
            travel.VillageButton = stationButtons[0];
            travel.animDuration = 1f;
            Fill(travel);
            // The warning texts are written after Fill(travel), the first point where this method
            // reads the warnings.
            Txt("Text", travel.warningNoMoney.ObjectToActivate.transform).text = "You don't have enough money for this trip.";
            Txt("Text", travel.warningAlreadyHere.ObjectToActivate.transform).text = "You are already here.";
            // Closing the map runs the fade's MenuOff, shows the HUD again and tells the mole's
            // launcher that the map is closed.
            Btn("CloseUndergroundMapButton", panel.transform, fade.MenuOff, hidden.EnableObjects, moleLauncher.CloseUndergroundMap);

            MenuFade animFade = Fade("UndergroundMapAnim", gui, false);
            GameObject anim = animFade.gameObject;
            UI("CharactersRun", animFade.ObjectToActivate.transform).AddComponent<Animator>();
            anim.AddComponent<AudioSource>().playOnAwake = false;
            CanvasFadeNoPause black = anim.AddComponent<CanvasFadeNoPause>();
            black.canvGroup = UI("UndergroundMapAnimBlack", anim.transform).AddComponent<CanvasGroup>();
            // The black overlay of the travel animation starts fully transparent.
            black.canvGroup.alpha = 0f;

            for (int i = 0; i < MoleStations.GetLength(0); i++)
            {
                // There is one launcher per station, named for example "VillageLauncher". It sends
                // the hero to that station's level at entry point 0, facing right.
                GoToLevelThroughMap launcher = Obj(MoleStations[i, 0] + "Launcher").AddComponent<GoToLevelThroughMap>();
                launcher.LevelName = MoleStations[i, 1];
                launcher.PointOfEntryIndex = 0;
                launcher.FacingDirection = Character.FacingDirections.Right;
            }
        }
    }
}
