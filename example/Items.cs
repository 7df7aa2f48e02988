// The game's assets that the scenes and the scripts use: the inventory items (registered as Resources "Items/ID",
// where Inventory loads saved contents and ClunkyHeroWeapon the current weapon's item), and the prefabs of the
// hero's weapons and of the pooled coins and farts. IDs are the ones the scripts compare against.
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace ClunkyHero.Example
{
    public static partial class Scenes
    {
        /// SwitchWeapon's order (weaponNormal/Up/Down indices) and the weapon items' IDs.
        public static readonly string[] WeaponIds =
            { "WeaponBroom", "WeaponHoe", "WeaponStaff", "WeaponShin", "WeaponBanana", "WeaponFork", "WeaponSilver", "WeaponCool" };

        /// The bonus items (EnhancementInventorySystem, InventoryEngineEnhancement).
        public static readonly string[] BonusIds =
            { "BrunildePanties", "RottenSoap", "ExpiredBeer", "GrandmaBeans", "FriedFrog", "HeavyMetalTalisman", "EauDeLaMerde", "HoboCrusts" };

        /// Every registered item by ItemID (the asset; inventories hold copies).
        public static readonly Dictionary<string, InventoryItem> Items = new Dictionary<string, InventoryItem>();

        /// <summary>
        /// These hold the weapon components of the prefabs that CreateWeaponPrefabs makes. Each
        /// array is indexed like WeaponIds, so index i of the three arrays holds the forward, up
        /// and down versions of the same weapon. RegisterItems reads _weaponNormal, and Player
        /// hands out index 0 and clones the arrays.
        /// </summary>
        static Weapon[] _weaponNormal, _weaponUp, _weaponDown;
        /// <summary>
        /// These are the two projectile weapons that Player gives to the secondary and tertiary
        /// handlers.
        /// </summary>
        static Weapon _armpitShot, _blastAttack;
        /// <summary>
        /// These are the prefabs that Pools puts into the coin pool (10 objects) and the fart pool
        /// (3 objects).
        /// </summary>
        static GameObject _coinPrefab, _fartPrefab;

        /// Makes an item asset and registers it at "Items/" + id.
        public static T Item<T>(string id, ClunkyItemClasses itemClass, int maximumStack = 1) where T : InventoryItem
        {
            // CreateInstance builds the asset in memory. Setting name, ItemID and ItemName all to
            // id keeps the Unity object name, the lookup key and the displayed name the same
            // string.
            T item = ScriptableObject.CreateInstance<T>();
            item.name = id;
            item.ItemID = id;
            item.ItemName = id;
            item.ShortDescription = "";
            item.Description = "";
            item.Icon = Placeholder(id);
            item.ClunkyItemClass = itemClass;
            item.MaximumStack = maximumStack;
            item.Quantity = 1;
            // Keys, quest items, useless items and rare items are not usable. Every other class,
            // such as Weapon, Consumables, Map or BonusItem, is usable. Consumable copies Usable,
            // so anything usable is used up by default. The treasure maps turn this off again
            // after creation.
            item.Usable = itemClass != ClunkyItemClasses.Key && itemClass != ClunkyItemClasses.QuestItem
                && itemClass != ClunkyItemClasses.Useless && itemClass != ClunkyItemClasses.RareItem;
            item.Consumable = item.Usable;
            // The indexer replaces an earlier item with the same id instead of throwing, as
            // Dictionary.Add would.
            Items[id] = item;
            Host.RegisterResource("Items/" + id, item);
            return item;
        }

        static void RegisterItems()
        {
            // The table is emptied first, so that after a repeated call it holds only the items
            // registered in this pass.
            Items.Clear();
            for (int i = 0; i < WeaponIds.Length; i++)
            {
                // the details show the damage and reach of the weapon the item equips
                ClunkyHeroWeapon weapon = Item<ClunkyHeroWeapon>(WeaponIds[i], ClunkyItemClasses.Weapon);
                // Reads the damage and the area width from the forward melee prefab at the same
                // index. For example, the item "WeaponHoe" at index 1 copies _weaponNormal[1].
                // CreateWeaponPrefabs must have filled _weaponNormal before this runs; while it is
                // still null, indexing it throws a NullReferenceException.
                weapon.Damage = ((MeleeWeapon)_weaponNormal[i]).DamageCaused;
                weapon.Range = ((MeleeWeapon)_weaponNormal[i]).AreaSize.x;
            }

            // These temporary effectors each stack up to 10 in one slot.
            Item<InventoryEngineFartingCider>("FartingCider", ClunkyItemClasses.TemporaryEffector, 10);
            Item<InventoryEngineShroom>("PsyloShroom", ClunkyItemClasses.TemporaryEffector, 10);
            Item<InventoryEnginePretzel>("SaltyPretzel", ClunkyItemClasses.TemporaryEffector, 10);
            Item<InventoryEngineBaguette>("MagicBaguette", ClunkyItemClasses.TemporaryEffector, 10);
            Item<InventoryEngineUnauthorizedPotion>("UnauthorizedPotion", ClunkyItemClasses.TemporaryEffector, 10);
            Item<InventoryEngineBlueFeather>("BlueFeather", ClunkyItemClasses.TemporaryEffector, 10);
            Item<InventoryEngineWickedLantern>("WickedLantern", ClunkyItemClasses.TemporaryEffector, 10);
            Item<InventoryEngineBronzeSpoon>("BronzeSpoon", ClunkyItemClasses.TemporaryEffector, 10);
            Item<InventoryEngineSpellBook>("SpellBook", ClunkyItemClasses.TemporaryEffector, 10);
            Item<InventoryEngineBloodyKnife>("BloodyKnife", ClunkyItemClasses.TemporaryEffector, 10);

            // The mana potion stacks to 10 and carries a bonus of 50. MaxHealthUp and MaxManaUp
            // keep the default stack of 1, with a bonus of 20 each.
            Item<InventoryEngineMana>("ManaPotion", ClunkyItemClasses.Consumables, 10).ManaBonus = 50;
            Item<InventoryEngineMaxHealth>("MaxHealthUp", ClunkyItemClasses.Consumables).MaxHealthBonus = 20;
            Item<InventoryEngineMaxMana>("MaxManaUp", ClunkyItemClasses.Consumables).MaxManaBonus = 20;

            // One bonus item is made for each BonusIds entry. BonusSystem in Level.cs later
            // fetches these same ids from Items, so they must be registered before a level is
            // built.
            foreach (string id in BonusIds) Item<InventoryEngineEnhancement>(id, ClunkyItemClasses.BonusItem);
            Item<InventoryEngineEnhancementUnlocker>("BonusSlotUnlocker", ClunkyItemClasses.SlotUnlocker);

            // One map item is made per area. The same string serves as the item id, the dialogue
            // variable name and the UI map name; for an area "X" that string is "XMap".
            foreach (string area in MapAreas)
            {
                InventoryEngineMap map = Item<InventoryEngineMap>(area + "Map", ClunkyItemClasses.Map);
                map.DS_MapVariableName = area + "Map";
                map.UI_MapName = area + "Map";
            }
            // The item id is "TreasureMap" plus the name, and the bare name is what the UI shows.
            // For example, "PotatoFoggyLake" gives the item "TreasureMapPotatoFoggyLake" with
            // UI_ToShow "PotatoFoggyLake".
            foreach (string treasure in new[] { "PotatoPrettyForest", "PotatoDarkForest", "PotatoStinkyDungeon", "PotatoFoggyLake",
                "WeaponCool", "WeaponGold", "WeaponBone", "WeaponSilver" })
            {
                InventoryEngineTreasureMap map = Item<InventoryEngineTreasureMap>("TreasureMap" + treasure, ClunkyItemClasses.Map);
                map.UI_ToShow = treasure;
                // Item made the map consumable because Map items are usable. This override keeps
                // the treasure map in the inventory after use.
                map.Consumable = false;
            }

            Item<InventoryItem>("HolyMatch", ClunkyItemClasses.Key);
            Item<InventoryItem>("SilverKey_PrettyForest02", ClunkyItemClasses.Key);
            foreach (string id in new[] { "MotherPendant", "RarePurpleFlower", "HusbandSkull", "PsychedelicSyrup", "DeformedTesticle",
                "BardSpanner", "EngagementRing", "OrcEscrements", "WifyPotion" })
                Item<InventoryItem>(id, ClunkyItemClasses.QuestItem);
            // PykteeshStone is the only quest item that stacks, up to 3.
            Item<InventoryItem>("PykteeshStone", ClunkyItemClasses.QuestItem, 3);
            QuestItems();
        }

        static void CreateWeaponPrefabs()
        {
            // All three arrays take their size from WeaponIds, so their order matches WeaponIds
            // and the indices SwitchWeapon uses.
            _weaponNormal = new Weapon[WeaponIds.Length];
            _weaponUp = new Weapon[WeaponIds.Length];
            _weaponDown = new Weapon[WeaponIds.Length];
            for (int i = 0; i < WeaponIds.Length; i++)
            {
                _weaponNormal[i] = MeleePrefab(WeaponIds[i]);
                // The up and down variants are named by suffix, for example "WeaponHoeUp" and
                // "WeaponHoeDown".
                _weaponUp[i] = MeleePrefab(WeaponIds[i] + "Up");
                _weaponDown[i] = MeleePrefab(WeaponIds[i] + "Down");
            }
            _armpitShot = ProjectilePrefab<ProjectileManaWeapon>("ArmpitShot");
            _blastAttack = ProjectilePrefab<ProjectileBlastWeapon>("BlastAttack");

            // Each coin carries a trigger collider, a rigidbody and a CoinsLoot worth 1.
            _coinPrefab = Host.Prefab("Coin", g =>
            {
                Drawn(g);
                g.AddComponent<BoxCollider2D>().isTrigger = true;
                g.AddComponent<Rigidbody2D>();
                CoinsLoot loot = g.AddComponent<CoinsLoot>();
                loot.moneyToAdd = 1;
                loot.PickFeedback = g.AddComponent<MMFeedbacks>();
                g.AddComponent<CoinJumping>();
            });
            // The fart prefab is tagged "Farts". This is the tag named for the fart pool in
            // Level.cs's Pools.
            _fartPrefab = Host.Prefab("Fart", g =>
            {
                g.tag = "Farts";
                g.AddComponent<BoxCollider2D>().isTrigger = true;
            });
        }

        static Weapon MeleePrefab(string name)
        {
            // The weapon is assigned inside the callback given to Host.Prefab and read only after
            // that call, so the method returns whatever the callback stored.
            ClunkyMeleeWeapon weapon = null;
            Host.Prefab(name, g =>
            {
                // the priest's staff strikes with the hero's mana
                weapon = name.StartsWith("WeaponStaff") ? g.AddComponent<ClunkyMeleeManaWeapon>() : g.AddComponent<ClunkyMeleeWeapon>();
                weapon.WeaponName = name;
                // Melee hits only affect objects on the "Enemies" layer.
                weapon.TargetLayerMask = LayerMask.GetMask("Enemies");
            });
            return weapon;
        }

        static T ProjectilePrefab<T>(string name) where T : ProjectileWeapon
        {
            // The projectile prefab is built first because the weapon's pool below points at it.
            // Its name gets a suffix, for example "ArmpitShotProjectile".
            GameObject projectile = Host.Prefab(name + "Projectile", g =>
            {
                g.AddComponent<BoxCollider2D>().isTrigger = true;
                g.AddComponent<Projectile>();
                // Projectile hits are likewise limited to the "Enemies" layer.
                g.AddComponent<ClunkyDamageOnTouch>().TargetLayerMask = LayerMask.GetMask("Enemies");
            });
            T weapon = null;
            Host.Prefab(name, g =>
            {
                weapon = g.AddComponent<T>();
                weapon.WeaponName = name;
                MMSimpleObjectPooler pool = g.AddComponent<MMSimpleObjectPooler>();
                pool.GameObjectToPool = projectile;
                // Each projectile weapon pools 3 copies of its projectile.
                pool.PoolSize = 3;
            });
            return weapon;
        }
    }
}
