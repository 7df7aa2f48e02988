/*
 * Places the player marker on a world map and shows only the map areas the player has unlocked,
 * each time the map object is enabled. The active scene's name picks a fixed local position for
 * the marker through a chain of independent string comparisons. The scene names are all distinct,
 * so at most one branch matches, and a scene not listed leaves the marker where it last was. Every
 * area GameObject is then shown or hidden from a boolean Dialogue System Lua variable, so area
 * visibility comes from those variables rather than from this component.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine.SceneManagement;

public class MapEntireWorld : MonoBehaviour
{
    /// <summary>
    /// All thirty fields are Inspector references: RufusPos is the marker and needs a
    /// RectTransform, and the rest are area graphics toggled at the end of OnEnable. An unassigned
    /// one stops OnEnable at its line, so the areas after it are left untouched.
    /// </summary>
    public GameObject RufusPos, DarkForest01, DarkForest02, DarkForest03, DarkForest04, DarkForest05, EvilCastle01, EvilCastle02, EvilCastle03, EvilCastle04,
                       FoggyLake01, FoggyLake02, FoggyLake03, FoggyLake04, FoggyLake05, PrettyForest01, PrettyForest02, PrettyForest03, PrettyForest04, StinkyDungeon01,
                       StinkyDungeon02, StinkyDungeon03, StinkyDungeon04, StinkyDungeon05, Tower, Village, Wasteland01, Wasteland02, Wasteland03, Wasteland04;

    /// <summary>
    /// Running in OnEnable rather than Start refreshes the marker and areas every time the map is
    /// opened, not only the first time.
    /// </summary>
    private void OnEnable()
    {        
        // localPosition is relative to the marker's parent, so every coordinate below is in that
        // parent's local units.
        RectTransform RufusPosition = RufusPos.GetComponent<RectTransform>();

        //町
        if (SceneManager.GetActiveScene().name == "Village")
        {
            // The two-argument Vector3 constructor sets z to 0, so each match also resets the
            // marker's depth to 0.
            RufusPosition.localPosition = new Vector3(110, 33);
        }

        //タワー
        if (SceneManager.GetActiveScene().name == "Tower")
        {
            RufusPosition.localPosition = new Vector3(187, 109);
        }

        //きれいな森
        //1
        if (SceneManager.GetActiveScene().name == "PrettyForest_01")
        {
            // Scene names must match exactly, including case and the underscore, so a renamed
            // scene leaves the marker unmoved without any error.
            RufusPosition.localPosition = new Vector3(-202, 30);
        }

        //2
        if (SceneManager.GetActiveScene().name == "PrettyForest_02")
        {
            RufusPosition.localPosition = new Vector3(-410, 54);
        }

        //3
        if (SceneManager.GetActiveScene().name == "PrettyForest_03")
        {
            RufusPosition.localPosition = new Vector3(-486, -30);
        }

        //4
        if (SceneManager.GetActiveScene().name == "PrettyForest_04")
        {
            RufusPosition.localPosition = new Vector3(-272, -42);
        }


        //暗い森
        //1
        if (SceneManager.GetActiveScene().name == "DarkForest_01")
        {
            RufusPosition.localPosition = new Vector3(-606, -58);
        }

        //2
        if (SceneManager.GetActiveScene().name == "DarkForest_02")
        {
            RufusPosition.localPosition = new Vector3(-792, 24);
        }

        //3
        if (SceneManager.GetActiveScene().name == "DarkForest_03")
        {
            RufusPosition.localPosition = new Vector3(-698, -130);
        }       
        
        //4
        if (SceneManager.GetActiveScene().name == "DarkForest_04")
        {
            RufusPosition.localPosition = new Vector3(-858, -44);
        }

        //5
        if (SceneManager.GetActiveScene().name == "DarkForest_05")
        {
            RufusPosition.localPosition = new Vector3(-742, -50);
        }


        //くさいダンジョン
        //1
        if (SceneManager.GetActiveScene().name == "StinkyDungeon_01")
        {
            RufusPosition.localPosition = new Vector3(150, -33);
        }

        //2
        if (SceneManager.GetActiveScene().name == "StinkyDungeon_02")
        {
            RufusPosition.localPosition = new Vector3(100, -130);
        }

        //3
        if (SceneManager.GetActiveScene().name == "StinkyDungeon_03")
        {
            RufusPosition.localPosition = new Vector3(236, -94);
        }
        
        //4
        if (SceneManager.GetActiveScene().name == "StinkyDungeon_04")
        {
            RufusPosition.localPosition = new Vector3(276, -248);
        }

        //5
        if (SceneManager.GetActiveScene().name == "StinkyDungeon_05")
        {
            RufusPosition.localPosition = new Vector3(220, -182);
        }


        //霧の湖
        //1
        if (SceneManager.GetActiveScene().name == "FoggyLake_01")
        {
            RufusPosition.localPosition = new Vector3(-562, -176);
        }

        //2
        if (SceneManager.GetActiveScene().name == "FoggyLake_02")
        {
            RufusPosition.localPosition = new Vector3(-430, -152);
        }

        //3
        if (SceneManager.GetActiveScene().name == "FoggyLake_03")
        {
            RufusPosition.localPosition = new Vector3(-512, -248);
        }

        //4
        if (SceneManager.GetActiveScene().name == "FoggyLake_04")
        {
            RufusPosition.localPosition = new Vector3(-288, -296);
        }

        //5
        if (SceneManager.GetActiveScene().name == "FoggyLake_05")
        {
            RufusPosition.localPosition = new Vector3(-382, -248);
        }


        //荒地
        //1
        if (SceneManager.GetActiveScene().name == "Wasteland_01")
        {
            RufusPosition.localPosition = new Vector3(420, 66);
        }

        //2
        if (SceneManager.GetActiveScene().name == "Wasteland_02")
        {
            RufusPosition.localPosition = new Vector3(622, 68);
        }

        //3
        if (SceneManager.GetActiveScene().name == "Wasteland_03")
        {
            RufusPosition.localPosition = new Vector3(586, -42);
        }

        //4
        if (SceneManager.GetActiveScene().name == "Wasteland_04")
        {
            RufusPosition.localPosition = new Vector3(714, 46);
        }


        //悪魔城
        //1
        if (SceneManager.GetActiveScene().name == "EvilCastle_01")
        {
            RufusPosition.localPosition = new Vector3(788, 126);
        }

        //2
        if (SceneManager.GetActiveScene().name == "EvilCastle_02")
        {
            RufusPosition.localPosition = new Vector3(884, 164);
        }

        //3
        if (SceneManager.GetActiveScene().name == "EvilCastle_03")
        {
            RufusPosition.localPosition = new Vector3(796, 218);
        }

        //4
        if (SceneManager.GetActiveScene().name == "EvilCastle_04")
        {
            RufusPosition.localPosition = new Vector3(848, 296);
        }


        //シーン切り替え地点
        //荒地と荒地２を繋ぐ場所
        if(SceneManager.GetActiveScene().name == "Wasteland_01to02")
        {
            // Transition scenes get their own positions but have no area object to toggle. For
            // example, Wasteland_01to02 sits at x 520, between Wasteland_01 at 420 and
            // Wasteland_02 at 622.
            RufusPosition.localPosition = new Vector3(520, 58);
        }

        //でかい遺跡の地下
        if(SceneManager.GetActiveScene().name == "UndergroundPassage")
        {
            // UndergroundPassage also only moves the marker, since no area field below corresponds
            // to it.
            RufusPosition.localPosition = new Vector3(362, -8);
        }

        //きれいな森のシーン切り替え
        //１から２
        if(SceneManager.GetActiveScene().name == "PrettyForest_01to02")
        {
            // PrettyForest_01to02 at x -308 lies between PrettyForest_01 at -202 and
            // PrettyForest_02 at -410.
            RufusPosition.localPosition = new Vector3(-308, 46);
        }
        //3から４
        if(SceneManager.GetActiveScene().name == "PrettyForest_03to04")
        {
            // PrettyForest_03to04 at x -386 lies between PrettyForest_03 at -486 and
            // PrettyForest_04 at -272.
            RufusPosition.localPosition = new Vector3(-386, -50);
        }

       


        // Each area reads the current value of its Lua variable through asBool, so an area becomes
        // visible the next time the map is enabled after its variable turns true.
        Village.SetActive(DialogueLua.GetVariable("VillageMap").asBool);
        Tower.SetActive(DialogueLua.GetVariable("TowerMap").asBool);

        PrettyForest01.SetActive(DialogueLua.GetVariable("PrettyForest01Map").asBool);
        PrettyForest02.SetActive(DialogueLua.GetVariable("PrettyForest02Map").asBool);
        PrettyForest03.SetActive(DialogueLua.GetVariable("PrettyForest03Map").asBool);
        PrettyForest04.SetActive(DialogueLua.GetVariable("PrettyForest04Map").asBool);

        // The variable keys drop the underscore used in the scene names, so scene DarkForest_01
        // pairs with key DarkForest01Map.
        DarkForest01.SetActive(DialogueLua.GetVariable("DarkForest01Map").asBool);
        DarkForest02.SetActive(DialogueLua.GetVariable("DarkForest02Map").asBool);
        DarkForest03.SetActive(DialogueLua.GetVariable("DarkForest03Map").asBool);
        DarkForest04.SetActive(DialogueLua.GetVariable("DarkForest04Map").asBool);
        DarkForest05.SetActive(DialogueLua.GetVariable("DarkForest05Map").asBool);

        StinkyDungeon01.SetActive(DialogueLua.GetVariable("StinkyDungeon01Map").asBool);
        StinkyDungeon02.SetActive(DialogueLua.GetVariable("StinkyDungeon02Map").asBool);
        StinkyDungeon03.SetActive(DialogueLua.GetVariable("StinkyDungeon03Map").asBool);
        StinkyDungeon04.SetActive(DialogueLua.GetVariable("StinkyDungeon04Map").asBool);
        StinkyDungeon05.SetActive(DialogueLua.GetVariable("StinkyDungeon05Map").asBool);

        FoggyLake01.SetActive(DialogueLua.GetVariable("FoggyLake01Map").asBool);
        FoggyLake02.SetActive(DialogueLua.GetVariable("FoggyLake02Map").asBool);
        FoggyLake03.SetActive(DialogueLua.GetVariable("FoggyLake03Map").asBool);
        FoggyLake04.SetActive(DialogueLua.GetVariable("FoggyLake04Map").asBool);
        FoggyLake05.SetActive(DialogueLua.GetVariable("FoggyLake05Map").asBool);

        Wasteland01.SetActive(DialogueLua.GetVariable("Wasteland01Map").asBool);
        Wasteland02.SetActive(DialogueLua.GetVariable("Wasteland02Map").asBool);
        Wasteland03.SetActive(DialogueLua.GetVariable("Wasteland03Map").asBool);
        Wasteland04.SetActive(DialogueLua.GetVariable("Wasteland04Map").asBool);

        // Adding an area takes three matching edits: a field, a scene branch above and a SetActive
        // line here.
        EvilCastle01.SetActive(DialogueLua.GetVariable("EvilCastle01Map").asBool);
        EvilCastle02.SetActive(DialogueLua.GetVariable("EvilCastle02Map").asBool);
        EvilCastle03.SetActive(DialogueLua.GetVariable("EvilCastle03Map").asBool);
        EvilCastle04.SetActive(DialogueLua.GetVariable("EvilCastle04Map").asBool);
    }
}
