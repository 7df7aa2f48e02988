// The start of the game without the Unity editor: this program plays the host's part. It registers the scenes
// (Scenes.cs), loads "MainMenu", runs frames, and reads typed lines:
//   click NAME      invokes the Button of the object NAME
//   press INPUT     presses the named input (e.g. Player1_Jump) for one frame
//   key KEY         presses a key (e.g. I, Escape) for one frame
//   touch NAME      the hero enters the trigger zone NAME (e.g. Shop, then press Player1_Interact)
//   wait SECONDS    runs frames for that long
//   quit            (or end of input)
// The stand-in prints the log and each scene change ("[scene] NAME"); once a scene has settled, the program lists
// its visible buttons.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ClunkyHero.Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "ClunkyHeroData");
            Directory.CreateDirectory(data);
            Host.SetDataPath(Path.GetFullPath(data));
            Console.WriteLine("data folder: " + Path.GetFullPath(data));
            Scenes.RegisterAll();
            SceneManager.LoadScene("MainMenu");
            Host.Run(1f);
            string scene = ShowScene(null);

            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int space = line.IndexOf(' ');
                string command = space < 0 ? line : line.Substring(0, space);
                string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
                switch (command)
                {
                    case "click": Click(arg); Host.Step(); break;
                    case "press": Host.PressButton(arg); Host.Step(); break;
                    case "key":
                        if (Enum.TryParse(arg, true, out KeyCode key)) { Host.PressKey(key); Host.Step(); }
                        else Console.WriteLine("error: no key named '" + arg + "'");
                        break;
                    case "touch":
                        GameObject zone = Scenes.FindAny(arg), hero = GameObject.FindWithTag("Player");
                        if (zone != null && hero != null) { Host.Trigger(hero, zone); Host.Step(); }
                        else Console.WriteLine("error: no hero or no object named '" + arg + "'");
                        break;
                    case "wait":
                        if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Host.Run(seconds);
                        else Console.WriteLine("error: 'wait' needs a number of seconds");
                        break;
                    case "quit": return 0;
                    default: Console.WriteLine("error: unknown command '" + command + "' (click, press, key, touch, wait, quit)"); break;
                }
                scene = ShowScene(scene);
            }
            return 0;
        }

        /// After a scene change, lists the buttons one can click there.
        static string ShowScene(string shown)
        {
            string name = SceneManager.GetActiveScene().name;
            if (name == shown) return shown;
            var buttons = new System.Collections.Generic.List<string>();
            foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>()) if (Visible(b.transform)) buttons.Add(b.name);
            Console.WriteLine("[" + name + "] buttons: " + (buttons.Count > 0 ? string.Join(", ", buttons) : "(none)"));
            return name;
        }

        /// Not under a fully transparent CanvasGroup.
        static bool Visible(Transform t)
        {
            for (; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.alpha <= 0f) return false;
            }
            return true;
        }

        static void Click(string name)
        {
            GameObject target = Scenes.FindAny(name);
            Button button = target != null ? target.GetComponent<Button>() : null;
            if (button == null)
            {
                Console.WriteLine("error: no button named '" + name + "'");
                return;
            }
            if (!target.activeInHierarchy) Console.WriteLine("note: '" + name + "' is hidden");
            // the pointer goes down on the button first (it selects it, as some handlers read the selection), then clicks
            button.OnPointerDown(new PointerEventData(EventSystem.current));
            button.onClick.Invoke();
        }
    }
}
