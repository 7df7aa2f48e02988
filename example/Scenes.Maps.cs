// The level's parts for the maps, the mole's travel and the enemypedia: the mole's conversation (its sequence opens the
// travel map) and zone, the travel prices, the level's entry point, two enemies that count their kills in Lua, and the
// enemypedia screen (opened from the pause screen) with one card button per enemy.
using MoreMountains.CorgiEngine;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.CorgiEngineSupport;
using UnityEngine;
using UnityEngine.UI;

namespace ClunkyHero.Example
{
    public static partial class Scenes
    {
        const string MoleConversation = "GreedyMole";

        /// Enemies of the level: name, its kill counter variable, boss (one kill unlocks its card).
        static readonly (string name, string variable, bool boss)[] Enemies = { ("DrunkenBee", "achievement.01", false), ("BigSpittingHead", "achievement.04", true) };

        static void MoleConversations(DialogueDatabase database)
        {
            var talk = new Conversation { Title = MoleConversation };
            talk.dialogueEntries.Add(new DialogueEntry { Sequence = "UndergroundMap()" });
            database.conversations.Add(talk);
        }

        static void MapsAndEnemies(LevelManager levelManager)
        {
            // talking to the mole: its zone opens the map (UndergroundMapLauncher) and plays his conversation
            GameObject mole = FindAny("GreedyMole");
            ConversationZone zone = mole.GetComponent<ConversationZone>();
            zone.conversation = MoleConversation;
            zone.OnActivation = Actions(mole.GetComponent<UndergroundMapLauncher>().LaunchUndergroundMap);
            SetUndergroundTravel travel = FindAny("UndergroundMap").GetComponent<SetUndergroundTravel>();
            travel.VillagePrice = travel.PrettyForestPrice = travel.DarkForestPrice = travel.FoggyLakePrice = 50;
            travel.StinkyDungeonPrice = travel.WastelandPrice = travel.EvilCastlePrice = 100;
            levelManager.PointsOfEntry = new[] { Obj("EntryPoint").transform };
            levelManager.PointsOfEntry[0].position = new Vector3(3f, 1f, 0f);

            foreach (var e in Enemies)
            {
                GameObject enemy = Obj(e.name);
                Drawn(enemy);
                enemy.layer = LayerMask.NameToLayer("Enemies");
                enemy.AddComponent<BoxCollider2D>();
                enemy.AddComponent<CorgiController>();
                enemy.AddComponent<Character>().CharacterType = Character.CharacterTypes.AI;
                EnemiesKillCounter counter = enemy.AddComponent<EnemiesKillCounter>();
                counter.AchievementVar = e.variable;
                counter.BossEnemy = e.boss;
                counter.AchievementID = "";
                enemy.AddComponent<Health>().OnDeath += counter.KillCounter;
            }

            MenuFade screen = Fade("Enemypedia", FindAny("GUI").transform, false);
            Enemypedia pedia = Fill(screen.ObjectToActivate.AddComponent<Enemypedia>());
            foreach (System.Reflection.FieldInfo f in typeof(Enemypedia).GetFields())
            {
                if (f.FieldType != typeof(Image) || !f.Name.StartsWith("Img")) continue;
                GameObject slot = ((Image)f.GetValue(pedia)).gameObject;
                slot.AddComponent<Button>();
                slot.AddComponent<EnemypediaButton>().CardName = f.Name.Substring(3);
            }
            Transform pause = FindAny("PauseScreen").transform;
            Btn("EnemypediaOpenButton", pause, screen.MenuOn);
            Btn("EnemypediaCloseButton", screen.ObjectToActivate.transform, screen.MenuOff);
        }
    }
}
