// The start of the game without the Unity editor: this program plays the host's part. It registers the scenes
// (Scenes.cs), loads "Disclaimer" (the game's first screen), runs frames, and reads typed lines:
//   click NAME        clicks the object NAME as a pointer does (only a shown, interactable Selectable: a Button
//                     invokes its onClick, a Toggle flips); NAME may be a path (VendorInventoryDisplay/Slot1)
//   set NAME VALUE    sets the Slider's value or the Dropdown's index of NAME (its onValueChanged fires), as click
//   press INPUT       presses the named input (e.g. Player1_Jump) for one frame, released the next
//   key KEY           presses a key (e.g. I, Escape, Alpha9) for one frame, released the next
//   axis NAME VALUE   holds the named axis (e.g. Player1_Vertical 1) at VALUE until `axis NAME 0`
//   touch NAME        the hero (and each active, enabled trigger collider under him) enters the zone NAME
//   leave NAME        they leave it
//   wait SECONDS      runs frames for that long
//   show [NAME]       prints what is on screen (under NAME): texts, images, sprites, cameras, sounds playing
//   quit              quits the game as its Quit button does (so does the end of input)
// The stand-in prints the log and each scene change ("[scene] NAME"); once a scene has settled, the program lists
// its buttons one can click.
using System;
using System.Collections.Generic;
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
            SceneManager.LoadScene("Disclaimer");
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
                // set and axis: the name, then the value
                int last = arg.LastIndexOf(' ');
                string named = last < 0 ? arg : arg.Substring(0, last).Trim();
                bool hasNumber = float.TryParse(arg.Substring(last + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float number) && last > 0;
                switch (command)
                {
                    case "click":
                        if (!Click(Scenes.FindAny(arg))) Console.WriteLine("error: '" + arg + "' can't be clicked");
                        Host.Step();
                        break;
                    case "set":
                        if (!hasNumber) Console.WriteLine("error: 'set' needs a name and a value");
                        else if (!Set(Scenes.FindAny(named), number)) Console.WriteLine("error: '" + named + "' can't be set");
                        Host.Step();
                        break;
                    case "press": Host.PressButton(arg); Host.Step(); Host.Step(); break;
                    case "key":
                        if (Enum.TryParse(arg, true, out KeyCode key)) { Host.PressKey(key); Host.Step(); Host.Step(); }
                        else Console.WriteLine("error: no key named '" + arg + "'");
                        break;
                    case "axis":
                        if (hasNumber) { Host.SetAxis(named, number); Host.Step(); }
                        else Console.WriteLine("error: 'axis' needs a name and a value");
                        break;
                    case "touch": Touch(arg, true); break;
                    case "leave": Touch(arg, false); break;
                    case "wait":
                        if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Host.Run(seconds);
                        else Console.WriteLine("error: 'wait' needs a number of seconds");
                        break;
                    case "show": Show(arg); break;
                    case "quit": Application.Quit(); break;
                    default: Console.WriteLine("error: unknown command '" + command + "' (click, set, press, key, axis, touch, leave, wait, show, quit)"); break;
                }
                scene = ShowScene(scene);
            }
            if (!Host.QuitRequested) Application.Quit();
            return 0;
        }

        /// After a scene change, lists the buttons one can click there.
        static string ShowScene(string shown)
        {
            string name = SceneManager.GetActiveScene().name;
            if (name == shown) return shown;
            var buttons = new List<string>();
            foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>()) if (Clickable(b.gameObject) != null) buttons.Add(b.name);
            Console.WriteLine("[" + name + "] buttons: " + (buttons.Count > 0 ? string.Join(", ", buttons) : "(none)"));
            return name;
        }

        /// Seen: active in the hierarchy and not under a fully transparent CanvasGroup.
        public static bool Visible(GameObject g)
        {
            if (g == null || !g.activeInHierarchy) return false;
            for (Transform t = g.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.alpha <= 0f) return false;
            }
            return true;
        }

        /// The Selectable a pointer can reach on g: seen, enabled and interactable; else null.
        public static Selectable Clickable(GameObject g)
        {
            Selectable s = Visible(g) ? g.GetComponent<Selectable>() : null;
            return s != null && s.enabled && s.IsInteractable() ? s : null;
        }

        /// Clicks g as a pointer does (pointer down, then click, through its handlers); false when it can't be clicked.
        public static bool Click(GameObject g)
        {
            if (Clickable(g) == null) return false;
            var pointer = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute<IPointerDownHandler>(g, pointer, (h, d) => h.OnPointerDown((PointerEventData)d));
            ExecuteEvents.Execute<IPointerClickHandler>(g, pointer, (h, d) => h.OnPointerClick((PointerEventData)d));
            return true;
        }

        /// Drags a Slider to value or picks a Dropdown's option; false when g can't be clicked or is neither.
        static bool Set(GameObject g, float value)
        {
            switch (Clickable(g))
            {
                case Slider slider: slider.value = value; return true;
                case Dropdown dropdown: dropdown.value = (int)value; return true;
                default: return false;
            }
        }

        /// The hero and each active, enabled trigger collider under him enter (or leave) the zone.
        static void Touch(string name, bool enter)
        {
            GameObject zone = Scenes.FindAny(name), hero = GameObject.FindWithTag("Player");
            if (zone == null || hero == null)
            {
                Console.WriteLine("error: no hero or no object named '" + name + "'");
                return;
            }
            var touching = new List<GameObject> { hero };
            foreach (Collider2D c in hero.GetComponentsInChildren<Collider2D>())
                if (c.enabled && c.isTrigger && !touching.Contains(c.gameObject)) touching.Add(c.gameObject);
            foreach (GameObject g in touching) Host.Trigger(g, zone, enter);
            Host.Step();
        }

        /// Prints what is seen (texts, images, sprites, cameras) and heard under the object name, or everywhere.
        static void Show(string name)
        {
            Transform under = null;
            if (name.Length > 0)
            {
                GameObject found = Scenes.FindAny(name);
                if (found == null)
                {
                    Console.WriteLine("error: no object named '" + name + "'");
                    return;
                }
                under = found.transform;
            }
            foreach (Graphic g in Seen<Graphic>(under))
            {
                string text = "  " + g.name;
                if (g is Text t) text += ": " + t.text;
                else if (g.GetComponent<Button>() != null) text += " (button)";
                if (g is Image i) text += (i.sprite != null ? " [" + i.sprite.name + "]" : "") + (i.fillAmount < 1f ? " fill " + Number(i.fillAmount) : "");
                Console.WriteLine(text);
            }
            foreach (SpriteRenderer r in Seen<SpriteRenderer>(under))
                if (r.enabled) Console.WriteLine("  " + r.name + (r.sprite != null ? " [" + r.sprite.name + "]" : "") + " alpha " + Number(r.color.a));
            foreach (Camera c in Seen<Camera>(under))
                if (c.enabled)
                    Console.WriteLine("  " + c.name + " camera (" + Number(c.transform.position.x) + ", " + Number(c.transform.position.y) + ") size " + Number(c.orthographicSize));
            foreach (AudioSource a in Seen<AudioSource>(under))
            {
                AudioClip clip = Host.OneShotPlaying(a) ?? a.clip; // a one-shot playing is named, else the source's clip
                if (a.isPlaying) Console.WriteLine("  " + a.name + " plays " + (clip != null ? clip.name : "") + " volume " + Number(a.volume));
            }
        }

        /// The components of type T, in FindObjectsOfType's order, seen and at or below under (when given).
        static IEnumerable<T> Seen<T>(Transform under) where T : Component
        {
            foreach (T c in UnityEngine.Object.FindObjectsOfType<T>())
                if (Visible(c.gameObject) && Below(c.transform, under)) yield return c;
        }

        static bool Below(Transform t, Transform under)
        {
            if (under == null) return true;
            for (; t != null; t = t.parent) if (t == under) return true;
            return false;
        }

        static string Number(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
