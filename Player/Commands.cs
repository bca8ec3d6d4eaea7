// The Player's typed commands: each acts on an active object of the loaded scenes, as a user's
// click, choice or typing would, and then frames run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class Commands
    {
        /// <summary>Frames that run after each action, as the time a user takes between two actions.</summary>
        public const float SecondsAfterAction = 0.5f;

        /// <summary>
        /// The same text is the reply to an unknown command and to a command with too few
        /// arguments.
        /// </summary>
        public const string Help = "commands (NAME#N: the N-th object named NAME): click NAME | select NAME N | type NAME TEXT | copy TEXT | toggle NAME | slide NAME VALUE | drag NAME DY | mouse L R | wait SECONDS | show | quit";

        /// <summary>Runs one command line and returns what it prints.</summary>
        public static string Run(string line)
        {
            // The line is split into at most three pieces, so the third keeps its spaces: "type
            // MainInput hello world" gives the text "hello world".
            string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            try
            {
                switch (parts[0])
                {
                    // show, wait and copy return early and skip the frames after an action; wait
                    // runs its own frames.
                    case "show":
                        return Show();
                    case "wait":
                        Engine.RunSeconds(Number(parts, 1));
                        return "";
                    case "mouse":
                        // Only "1" means a pressed button; any other value means released. A
                        // missing value throws the help text.
                        Engine.MouseButtons[0] = Arg(parts, 1) == "1";
                        Engine.MouseButtons[1] = Arg(parts, 2) == "1";
                        break;
                    case "click":
                        var button = Find<Button>(Arg(parts, 1));
                        // A disabled button is reported, never invoked, and no frames run.
                        if (!button.interactable || !button.enabled) return Arg(parts, 1) + " is not interactable";
                        button.Select();
                        button.onClick.Invoke();
                        break;
                    case "select":
                        // The cast truncates, so 1.7 selects 1. Choosing the current value again
                        // raises no onValueChanged.
                        Find<Dropdown>(Arg(parts, 1)).value = (int)Number(parts, 2);
                        break;
                    case "type":
                        var field = Find<InputField>(Arg(parts, 1));
                        field.text = parts.Length > 2 ? parts[2] : "";
                        // The caret goes to the end of the text, as after typing; only then is the
                        // end of editing signalled.
                        field.selectionAnchorPosition = field.selectionFocusPosition = field.text.Length;
                        field.onEndEdit.Invoke(field.text);
                        break;
                    case "copy":
                        // The raw line is used here, not parts, so inner spacing survives: "copy
                        // a  b" copies "a  b". The trimmed line starts with "copy", so
                        // Substring(4) removes just that word.
                        GUIUtility.systemCopyBuffer = line.Trim().Substring(4).Trim();
                        return "";
                    case "toggle":
                        var toggle = Find<Toggle>(Arg(parts, 1));
                        toggle.isOn = !toggle.isOn;
                        break;
                    case "slide":
                        Find<Slider>(Arg(parts, 1)).value = Number(parts, 2);
                        break;
                    case "drag":
                        Drag(FindObject(Arg(parts, 1)), Number(parts, 2));
                        break;
                    default:
                        return Help;
                }
            }
            catch (ArgumentException e)
            {
                return e.Message;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return "error: " + e.Message;
            }
            // Frames run only after an action that completed.
            Engine.RunSeconds(SecondsAfterAction);
            return "";
        }

        private static string Arg(string[] parts, int i) =>
            parts.Length > i ? parts[i] : throw new ArgumentException(Help);

        private static float Number(string[] parts, int i) =>
            float.TryParse(Arg(parts, i), NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : throw new ArgumentException("not a number: " + parts[i]);

        /// <summary>Active objects named NAME; NAME#N starts at the N-th of them (entries cloned from one prefab share a name).</summary>
        private static IEnumerable<GameObject> Named(string name)
        {
            int hash = name.LastIndexOf('#');
            // Only a '#' after the first character followed by an integer counts. For "X(Clone)#2"
            // the name becomes "X(Clone)" with n = 2, and "#name" or "X#a" keeps the whole string
            // with n = 1.
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int n)) name = name.Substring(0, hash);
            else n = 1;
            // Inactive objects neither match nor count toward N. Skip treats counts of 0 or less
            // as none, so #0 and negative N both give the first match.
            return Engine.AllSceneObjects().Where(g => g.name == name && g.activeInHierarchy).Skip(n - 1);
        }

        private static GameObject FindObject(string name) =>
            Named(name).FirstOrDefault()
            ?? throw new ArgumentException("no active object named " + name);

        private static T Find<T>(string name) where T : Component =>
            Named(name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null)
            ?? throw new ArgumentException("no active " + typeof(T).Name + " named " + name);

        /// <summary>Presses at (0, 0), moves by dy and lets go, as a finger on a wheel.</summary>
        private static void Drag(GameObject go, float dy)
        {
            var start = new Vector2(0, 0);
            var end = new Vector2(0, dy);
            var handlers = go.GetComponents<MonoBehaviour>();
            // The check comes before any event, so an object without a drag handler receives
            // nothing.
            if (!handlers.OfType<IDragHandler>().Any()) throw new ArgumentException(go.name + " cannot be dragged");
            foreach (var h in handlers.OfType<IBeginDragHandler>()) h.OnBeginDrag(new PointerEventData { position = start, pressPosition = start });
            // Begin, one drag carrying the whole dy, then end, with a frame between each step. A
            // dy of 160 therefore arrives as one single move, not as two steps of 80.
            Engine.RunFrame();
            foreach (var h in handlers.OfType<IDragHandler>()) h.OnDrag(new PointerEventData { position = end, pressPosition = start });
            Engine.RunFrame();
            foreach (var h in handlers.OfType<IEndDragHandler>()) h.OnEndDrag(new PointerEventData { position = end, pressPosition = start });
        }

        /// <summary>Every active object's texts, fields, dropdowns, toggles, sliders and buttons.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (var go in Engine.AllSceneObjects().Where(g => g.activeInHierarchy))
            {
                // One object can print several lines, one for each component that matches.
                foreach (var c in go.GetComponents<Component>())
                {
                    switch (c)
                    {
                        case Text t when t.enabled:
                            // Disabled texts are left out, and newlines are escaped so every entry
                            // stays on one line.
                            sb.AppendLine(go.name + ": " + t.text.Replace("\n", "\\n"));
                            break;
                        case InputField f:
                            sb.AppendLine(go.name + " [input]: " + f.text.Replace("\n", "\\n"));
                            break;
                        case Dropdown d:
                            sb.AppendLine(go.name + " [dropdown " + d.value + "]: " + string.Join(" | ", d.options.Select(o => o.text)));
                            break;
                        case Toggle t:
                            sb.AppendLine(go.name + " [toggle]: " + (t.isOn ? "on" : "off"));
                            break;
                        case Slider s:
                            sb.AppendLine(go.name + " [slider " + s.minValue + ".." + s.maxValue + "]: " + s.value.ToString(CultureInfo.InvariantCulture));
                            break;
                        case Button b:
                            // A button's label lives on its own child object, so it prints as a
                            // separate Text line.
                            sb.AppendLine(go.name + " [button" + (b.interactable && b.enabled ? "" : ", disabled") + "]");
                            break;
                    }
                }
            }
            return sb.ToString();
        }
    }
}
