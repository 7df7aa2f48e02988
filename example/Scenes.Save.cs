// The level objects that the progress save records and restores (one of each, ID 0; the skill pickup takes quest
// item ID 1): a coin, a key, a generic item, a quest item, a skill pickup, a chest, a key-locked door, a one-time
// enemy and the level's boss (both hurt on touch; their deaths are recorded), and the two exits: "LevelExit" completes
// the level towards the next one in Levels (the last one's towards the credits), "LevelEntrance" goes back to the
// previous one. Two more generic items: the level's own area map, where it has one ("MapItem", ID 1), and a weapon
// ("WeaponItem", ID 2: the hoe in the first level, the staff elsewhere). Also the level's post-processing, whose
// bloom follows the quality.
using System;
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace ClunkyHero.Example
{
    public static partial class Scenes
    {
        static void Progress(string level)
        {
            CoinsPicker coin = Zone("Coin").AddComponent<CoinsPicker>();
            Drawn(coin.gameObject);
            coin.moneyToAdd = 5;
            coin.PickFeedback = coin.gameObject.AddComponent<MMFeedbacks>();
            Pickup<KeyItemsPicker>("Key", "HolyMatch");
            Pickup<GenericItemsPicker>("GenericItem", "ManaPotion");
            string areaMap = level.Replace("_", "") + "Map";
            if (Items.ContainsKey(areaMap)) Pickup<GenericItemsPicker>("MapItem", areaMap).GenericItemID = 1;
            Pickup<GenericItemsPicker>("WeaponItem", level == FirstLevel ? "WeaponHoe" : "WeaponStaff").GenericItemID = 2;
            Pickup<QuestItemsPicker>("QuestItem", "MotherPendant");
            SkillItemsPicker skill = Zone("SkillItem").AddComponent<SkillItemsPicker>();
            Drawn(skill.gameObject);
            skill.QuestItemID = 1;
            skill.Skill = "DoubleJump";
            skill.Skill01 = FindAny("Skill01").GetComponent<CanvasGroup>();
            skill.SkillsCanvas = FindAny("SkillsCanvas").GetComponent<MenuFade>();

            // the chest opens (its "Death" animation) once, by Interact in front of it
            ChestsOpener chest = Zone("Chest").AddComponent<ChestsOpener>();
            Animator chestAnimator = Obj("ChestModel", chest.transform).AddComponent<Animator>();
            Drawn(chestAnimator.gameObject);
            ClunkyHeroButtonActivated open = chest.gameObject.AddComponent<ClunkyHeroButtonActivated>();
            open.UnlimitedActivations = false;
            open.MaxNumberOfActivations = 1;
            open.OnActivation = Actions(chest.Opened, () => chestAnimator.SetTrigger("Death"));

            // the door's lock takes a HolyMatch; its key action opens the way (and is replayed when the level reloads)
            DoorsOpener door = Obj("Door").AddComponent<DoorsOpener>();
            GameObject blocker = Obj("DoorBlocker", door.transform);
            blocker.AddComponent<BoxCollider2D>();
            KeyOperatedZone doorLock = Zone("DoorLock", door.transform).AddComponent<KeyOperatedZone>();
            doorLock.KeyID = "HolyMatch";
            doorLock.KeyAction = Actions(door.Opened, () => blocker.SetActive(false));

            NonSpawnableEnemiesTrigger once = Enemy("OneTimeEnemy").AddComponent<NonSpawnableEnemiesTrigger>();
            once.GetComponent<Health>().OnDeath += once.Defeated;
            SceneBossHandler boss = Obj("BossHandler").AddComponent<SceneBossHandler>();
            boss.LuaVariableToCheck = level + "BossDefeated";
            boss.BossGameObject = Enemy("Boss");
            boss.BossGameObject.GetComponent<Health>().OnDeath += boss.SetLuaVariableOnDefeating;
            boss.GameObjectsActiveIfBossAlive = new[] { Obj("BossArenaWall") };
            boss.GameObjectsInactiveIfBossAlive = new[] { Obj("BossReward", null, null, false) };

            int i = Array.IndexOf(Levels, level);
            Exit<ClunkyHeroFinishLevel>("LevelExit", i + 1 < Levels.Length ? Levels[i + 1] : "Credits");
            Exit<GoToLevelEntryPointWithDelay>("LevelEntrance", Levels[(i + Levels.Length - 1) % Levels.Length]);

            PostProcessVolume volume = Obj("PostProcessVolume").AddComponent<PostProcessVolume>();
            volume.sharedProfile = ScriptableObject.CreateInstance<PostProcessProfile>();
            volume.sharedProfile.AddSettings<Bloom>();
            volume.gameObject.AddComponent<ChangePostProcessOnQuality>();
        }

        static GameObject Zone(string name, Transform parent = null)
        {
            GameObject g = Obj(name, parent);
            g.AddComponent<BoxCollider2D>().isTrigger = true;
            return g;
        }

        static T Pickup<T>(string name, string item) where T : MoreMountains.InventoryEngine.InventoryPickableItem
        {
            T pickup = Zone(name).AddComponent<T>();
            Drawn(pickup.gameObject);
            pickup.Item = Items[item];
            return pickup;
        }

        static GameObject Enemy(string name)
        {
            GameObject g = Obj(name);
            Drawn(g);
            g.layer = LayerMask.NameToLayer("Enemies");
            g.AddComponent<BoxCollider2D>();
            g.AddComponent<CorgiController>();
            g.AddComponent<AIBrain>();
            g.AddComponent<Health>();
            g.AddComponent<DamageOnTouch>().TargetLayerMask = LayerMask.GetMask("Player");
            Obj(name + "Model", g.transform).AddComponent<Animator>().SetBool("Alive", true);
            return g;
        }

        static void Exit<T>(string name, string level) where T : GoToLevelEntryPoint
        {
            T exit = Zone(name).AddComponent<T>();
            exit.AutoActivation = true;
            exit.LevelName = level;
        }
    }
}
