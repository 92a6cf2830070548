// Stand-in of the Unity player's screen and input: runs the game loop at a fixed frame time and reads typed
// commands (show, click, type, slide, wait, quit), one a line, printing what the active objects show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class ConsolePlayer
    {
        /// <summary>
        /// Every frame advances a fixed 0.02 s however much real time passes, so "wait 1" runs 50
        /// frames; in the Unity player a frame's time follows the real clock.
        /// </summary>
        public const float FrameTime = 0.02f;

        public static void Run() { Run(Console.In, Console.Out); }

        public static void Run(TextReader input, TextWriter output)
        {
            Frames(5);
            string line;
            while (!Engine.quit && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                output.WriteLine("> " + line);
                Execute(line, output);
                Frames(3);
            }
        }

        private static void Frames(int count)
        {
            for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame(FrameTime);
        }

        private static void Execute(string line, TextWriter output)
        {
            string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string arg = parts.Length > 1 ? parts[1] : "";
            string rest = parts.Length > 2 ? parts[2] : "";
            switch (parts[0])
            {
                case "show":
                    foreach (GameObject root in Engine.roots.ToArray()) Show(root, 0, output);
                    break;
                case "click":
                    Component target = Find<Component>(arg, c => c is Button b && b.enabled && b.interactable
                        || c is MonoBehaviour && Engine.FindMethod(c.GetType(), "OnMouseDown") != null, output);
                    if (target is Button button) button.onClick.Invoke();
                    else if (target != null) Engine.Call(target, "OnMouseDown");
                    break;
                case "type":
                    InputField field = Find<InputField>(arg, f => true, output);
                    if (field != null) field.text = rest;
                    break;
                case "slide":
                    Slider slider = Find<Slider>(arg, s => true, output);
                    if (slider != null && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) slider.value = v;
                    break;
                case "wait":
                    if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                        Frames((int)Math.Round(seconds / FrameTime));
                    break;
                case "quit":
                    Engine.quit = true;
                    break;
                default:
                    output.WriteLine("commands: show | click NAME[#k] | type NAME TEXT | slide NAME VALUE | wait SECONDS | quit");
                    break;
            }
        }

        /// <summary>The k-th active object named NAME (NAME#k, k from 1) with a component that matches.</summary>
        private static T Find<T>(string spec, Func<T, bool> match, TextWriter output) where T : Component
        {
            string name = spec;
            int k = 1, hash = spec.LastIndexOf('#');
            if (hash > 0 && int.TryParse(spec.Substring(hash + 1), out k)) name = spec.Substring(0, hash);
            else k = 1;
            List<T> found = Engine.AllActive().Where(g => g.name == name)
                .Select(g => g.components.OfType<T>().FirstOrDefault(c => !c.destroyed && match(c)))
                .Where(c => c != null).ToList();
            if (k >= 1 && k <= found.Count) return found[k - 1];
            output.WriteLine("no active " + typeof(T).Name.ToLowerInvariant() + " '" + spec + "' (" + found.Count + " found)");
            return null;
        }

        private static void Show(GameObject go, int depth, TextWriter output)
        {
            if (!go.activeInHierarchy) return;
            string line = new string(' ', depth * 2) + go.name;
            foreach (Component c in go.components)
            {
                switch (c)
                {
                    case Text t when t.text.Length > 0:
                        line += " \"" + t.text.Replace("\r", "").Replace("\n", " / ") + "\"";
                        break;
                    case InputField f:
                        line += " [input \"" + f.text + "\"]";
                        break;
                    case Slider s:
                        line += " [slider " + s.value.ToString(CultureInfo.InvariantCulture) + " of " + s.minValue + ".." + s.maxValue + "]";
                        break;
                    case Image i when i.sprite != null:
                        line += " <" + i.sprite.name + ">";
                        break;
                    case Button b when b.interactable:
                        line += " [button]";
                        break;
                    case MonoBehaviour m when Engine.FindMethod(m.GetType(), "OnMouseDown") != null:
                        line += " [click]";
                        break;
                }
            }
            output.WriteLine(line);
            foreach (Transform child in go.transform.children.ToArray()) Show(child.go, depth + 1, output);
        }
    }
}
