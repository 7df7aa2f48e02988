using System.Linq;
using ClunkyHero.Example;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace ClunkyHero.Tests
{
    /// Shared steps of the inventory screen, shop and bonus tests, in the village (where the shop and the chest are).
    public abstract class InventorySteps : GameTest
    {
        /// <summary>
        /// Looked up again on every access, so it still finds the manager after a scene reload.
        /// </summary>
        protected static ClunkyHeroInventoryInputManager Screen => Object.FindObjectOfType<ClunkyHeroInventoryInputManager>();
        protected static Inventory Inv(string name) => Inventory.FindInventory(name);
        protected static Inventory Main => Inv("MainInventory");
        protected static InventoryItem Item(string id) => Scenes.Items[id].Copy();

        /// Loads the village with these items (ItemID, quantity) in the main inventory, from slot 0 on.
        protected static void Village(params (string, int)[] items)
        {
            // Loaded at a time scale argument of 1, as the other gameplay tests do.
            Load(Scenes.FirstLevel, 1f);
            for (int i = 0; i < items.Length; i++)
            {
                // Writes straight into Content rather than through AddItem, so equal items are not
                // merged. Each tuple fills its own slot at the given quantity, and the slots after
                // the list are left as they are.
                Main.Content[i] = Item(items[i].Item1);
                Main.Content[i].Quantity = items[i].Item2;
            }
        }

        protected static void Key(KeyCode key, float seconds = 0.5f)
        {
            // Each key press runs the host for half a second by default, long enough for fades and
            // slides. Shorter values are passed where a test must act while one is still running.
            Host.PressKey(key);
            Host.Run(seconds);
        }

        /// The pointer on slot index of a display (or the cursor moved there).
        protected static void Select(string display, int index)
        {
            // The slot is chosen through the event system, the same way a pointer or the cursor
            // would select it. The 0.1 s run lets the screen react before the next step.
            EventSystem.current.SetSelectedGameObject(Named(display).GetComponent<InventoryDisplay>().SlotContainer[index].gameObject);
            Host.Run(0.1f);
        }

        protected static string Slot(Inventory inventory, int index)
        {
            InventoryItem item = inventory.Content[index];
            // An empty slot reads as an empty string, and a filled one reads as, for example,
            // "ManaPotion 5".
            return item == null ? "" : item.ItemID + " " + item.Quantity;
        }

        /// <summary>
        /// A menu counts as shown when the object its MenuFade switches on is active.
        /// </summary>
        protected static bool Shown(string menuFade) => Named(menuFade).GetComponent<MenuFade>().ObjectToActivate.activeSelf;
    }

    public class InventoryScreenTests : InventorySteps
    {
        [Fact]
        public void OpeningFreezesTheHeroTheArrowsRingThroughTheFivePanelsAndClosingAppliesTheBonuses()
        {
            Village(("ManaPotion", 5));
            Character hero = Hero.GetComponent<Character>();
            // The enhancement slot is set before opening the screen. The jump height of 4.1
            // checked after closing proves that the bonuses are applied when the screen closes.
            Object.FindObjectOfType<EnhancementInventorySystem>().slot1Item = "FriedFrog";

            Key(KeyCode.I);
            Assert.True(Screen.InventoryOpen);
            Assert.All(new[] { "QuestsPanel", "SkillsPanel", "BonusPanel" }, panel => Assert.False(Named(panel).activeSelf));
            Assert.Equal(CharacterStates.CharacterConditions.Frozen, hero.ConditionState.CurrentState);
            Assert.Equal(0f, hero.CharacterAnimator.speed);
            Assert.False(hero.GetComponent<CharacterButtonActivation>().enabled);
            Assert.True(Game.PreventPause);
            Assert.Equal(1f, Screen.TargetInventoryContainer.alpha);
            Assert.Equal(1f, Screen.navigationArrows.alpha);
            Assert.Same(Main, Screen.CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory);

            PanelsSlider slider = Screen.panelSliderScript;
            string[] ring = { "InventoryPanel", "MapPanel", "QuestsPanel", "SkillsPanel", "BonusPanel" };
            // activeMenu counts from 1, so after step n the shown panel is ring[n % 5] and the one
            // just left is ring[n - 1]. For example, step 5 wraps from BonusPanel back to
            // InventoryPanel with activeMenu 1.
            for (int step = 1; step <= 5; step++)
            {
                Click("ArrowNext", 0.3f);
                Assert.Equal(step % 5 + 1, slider.activeMenu);
                Assert.True(Named(ring[step % 5]).activeSelf);
                Assert.False(Named(ring[step - 1]).activeSelf);
            }
            Click("ArrowPrev", 0.3f);
            Assert.Equal(5, slider.activeMenu);
            // On panel 5 the screen's inputs are expected to be inactive. After the screen is
            // reopened on the inventory panel, they are expected to be active again.
            Assert.False(Screen.InputsActive);
            // a second step by key while a slide runs is not taken
            Key(KeyCode.Alpha3, 0.05f);
            Key(KeyCode.Alpha2, 0.3f);
            Assert.Equal(1, slider.activeMenu);
            Assert.True(Named("InventoryPanel").activeSelf);
            Assert.False(Named("SkillsPanel").activeSelf);
            Click("ArrowPrev", 0.3f);

            // Closing returns the slider to panel 1, so the next opening starts on the inventory
            // panel.
            Key(KeyCode.I);
            Assert.False(Screen.InventoryOpen);
            Assert.Equal(CharacterStates.CharacterConditions.Normal, hero.ConditionState.CurrentState);
            Assert.Equal(1f, hero.CharacterAnimator.speed);
            Assert.True(hero.GetComponent<CharacterButtonActivation>().enabled);
            Assert.False(Game.PreventPause);
            Assert.Equal(1, slider.activeMenu);
            Assert.Equal(4.1f, hero.GetComponent<CharacterJump>().JumpHeight);
            Key(KeyCode.I);
            Assert.True(Named("InventoryPanel").activeSelf);
            Assert.True(Screen.InputsActive);
        }

        [Fact]
        public void ItemsMoveWithTheKeysAndWithTheMouseSwappingOrFillingStacks()
        {
            Village(("ManaPotion", 5), ("WeaponHoe", 1), ("ManaPotion", 8));
            Key(KeyCode.I);

            // keys: Move on the item, then Move on the target slot
            Select("MainInventoryDisplay", 0);
            // The first Insert only picks the item up. Slot 0 still holds it until the second
            // Insert on slot 6 places it, and the selection then follows the item to slot 6.
            Key(KeyCode.Insert, 0.1f);
            Select("MainInventoryDisplay", 6);
            Assert.Equal("ManaPotion 5", Slot(Main, 0));
            Key(KeyCode.Insert);
            Assert.Equal("", Slot(Main, 0));
            Assert.Equal("ManaPotion 5", Slot(Main, 6));
            Assert.Same(Named("MainInventoryDisplay").GetComponent<InventoryDisplay>().SlotContainer[6].gameObject,
                EventSystem.current.currentSelectedGameObject);

            // onto another item: the two swap
            Key(KeyCode.Insert, 0.1f);
            Select("MainInventoryDisplay", 1);
            Key(KeyCode.Insert);
            Assert.Equal("WeaponHoe 1", Slot(Main, 6));
            Assert.Equal("ManaPotion 5", Slot(Main, 1));

            // mouse: the Move button, then a click on the target; the same item fills the stack (10), the rest stays
            Click("MoveButton");
            Assert.Equal("ManaPotion 5", Slot(Main, 1));
            Select("MainInventoryDisplay", 2);
            Host.Run(0.3f);
            Assert.Equal("ManaPotion 10", Slot(Main, 2));
            Assert.Equal("ManaPotion 3", Slot(Main, 0));
            Assert.Equal("", Slot(Main, 1));
        }

        [Fact]
        public void SplitHalvesAStackIntoTheFirstFreeSlotWithinItsBounds()
        {
            Village(("ManaPotion", 5), ("WeaponHoe", 1));
            Key(KeyCode.I);
            Select("MainInventoryDisplay", 0);

            Click("SplitButton");
            Assert.True(Screen.infoPanel.activeSelf);
            Assert.False(Screen.priceContainer.activeSelf);
            // The split amount starts at 1. Five presses of Plus stop at 4, one less than the
            // stack of 5, so at least one unit stays behind.
            Assert.Equal("1", Screen.quantityText.text);
            for (int i = 0; i < 5; i++) Key(KeyCode.Plus, 0.05f);
            Assert.Equal("4", Screen.quantityText.text);
            Key(KeyCode.Minus, 0.05f);
            Click("ConfirmButton");
            Assert.False(Screen.infoPanel.activeSelf);
            // Minus brings the amount back to 3, leaving 2 in slot 0. Slot 1 holds the hoe, so the
            // 3 split units go to slot 2, the first free slot.
            Assert.Equal("ManaPotion 2", Slot(Main, 0));
            Assert.Equal("ManaPotion 3", Slot(Main, 2));
        }

        [Fact]
        public void TheChestTakesAndGivesBackWholeStacksUnlessTheOtherSideIsFull()
        {
            Village(("ManaPotion", 5), ("WeaponHoe", 1));
            Inventory storage = Inv("StorageInventory");

            Interact("StorageChest", 0.5f);
            Assert.True(Screen.InventoryOpen);
            Assert.True(Named("StorageInventoryDisplay").activeSelf);
            Select("MainInventoryDisplay", 0);
            // A transfer to the chest moves the whole stack into the chest's first slot.
            Key(KeyCode.Insert);
            Assert.Equal("ManaPotion 5", Slot(storage, 0));
            Assert.Equal("", Slot(Main, 0));

            Key(KeyCode.PageUp, 0.1f);
            Assert.Same(storage, Screen.CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory);
            // Every empty main slot is filled, so the transfer back has nowhere to go and the
            // chest keeps the potions. Freeing slot 0 then lets the same key press move them.
            for (int i = 0; i < Main.Content.Length; i++) if (Main.Content[i] == null) Main.Content[i] = Item("HolyMatch");
            Key(KeyCode.Insert);
            Assert.Equal("ManaPotion 5", Slot(storage, 0));
            Main.Content[0] = null;
            Key(KeyCode.Insert);
            Assert.Equal("ManaPotion 5", Slot(Main, 0));
            Assert.Equal("", Slot(storage, 0));

            Key(KeyCode.I);
            Assert.False(Object.FindObjectOfType<Storage>().isOpen);
            Assert.False(Named("StorageInventoryDisplay").activeSelf);
        }

        [Fact]
        public void DetailsShowTheSelectedItemsClassColourAndStats()
        {
            // Set on the registered items before Village copies them into the slots, so the
            // details panel reads these values.
            Scenes.Items["WeaponHoe"].Damage = 12;
            Scenes.Items["WeaponHoe"].Range = 1.5f;
            Village(("WeaponHoe", 1), ("HolyMatch", 1));
            ClunkyHeroInventoryDetails details = Object.FindObjectOfType<ClunkyHeroInventoryDetails>();
            Key(KeyCode.I);

            Select("MainInventoryDisplay", 0);
            Assert.Equal("Weapon", details.Class.text);
            // Each item class has its own label colour: weapons use (0.4, 0.4, 1) and keys use
            // (0.6, 0.2, 0.1).
            Assert.Equal(new Color(0.4f, 0.4f, 1f), details.Class.color);
            Assert.True(details.Damage.activeSelf);
            Assert.Equal("12", details.DamageValue.text);
            Assert.Equal("1.5", details.RangeValue.text);

            Select("MainInventoryDisplay", 1);
            Assert.Equal("Key", details.Class.text);
            Assert.Equal(new Color(0.6f, 0.2f, 0.1f), details.Class.color);
            // The damage and range rows appear only for the weapon and are hidden for the key.
            Assert.False(details.Damage.activeSelf);
            Assert.False(details.Range.activeSelf);
            Assert.Equal("HolyMatch", details.Title.text);
        }
    }
}
