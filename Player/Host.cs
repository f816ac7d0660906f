/*
 * Drives the engine from typed text. Start loads a scene and runs one frame. Run then takes one
 * command line at a time: it finds objects by path through Find, checks them with Refusal, and
 * then sends UI events through ExecuteEvents or writes into an InputField. Each command returns a
 * message that is empty on success. Every Run ends with one Engine.Frame, so a command's effects
 * appear in the next show, which prints the active objects as an indented tree.
 */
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
    /// <summary>
    /// The host's side of the engine: starts a scene as the book menu would, takes the typed
    /// commands and prints the screen as text.
    /// </summary>
    public static class Host
    {
        public static void Start(string scene, string lessonID, string bundlePath)
        {
            // Register fills Engine.Scenes with the scene builders before the scene is loaded by
            // name.
            Scenes.Register();
            SaveLoadManager.Instance.lessonID = lessonID;
            lib.AssetBundleLoader.Instance.loadScene(scene, bundlePath, true);
            Engine.Frame();
        }

        public static void Quit() => Engine.Quit();

        /// <summary>Runs one command, then a frame; returns what the command prints.</summary>
        public static string Run(string line)
        {
            // The count of 3 keeps everything after the second word in one piece, so "type
            // SearchWord two words" gives ["type", "SearchWord", "two words"]. A blank or
            // all-space line gives no words and an empty output.
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            // A case whose guard fails, such as "click" with no path or "wait abc", falls through
            // to the usage message. Click joins the words after the first with one space, so a
            // path holding a space still arrives whole.
            string output = words.Length == 0 ? "" : words[0] switch
            {
                "show" => Show(),
                "click" when words.Length > 1 => Click(string.Join(' ', words.Skip(1))),
                "type" when words.Length > 1 => Type(words[1], words.Length > 2 ? words[2] : ""),
                "drag" when words.Length > 2 => Drag(words[1], words[2]),
                "wait" when words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) => Wait(seconds),
                _ => "unknown command: " + line.Trim() + " (show, click PATH, type PATH TEXT, drag PATH TARGET, wait SECONDS, quit)",
            };
            // This frame runs after every command, including unknown ones.
            Engine.Frame();
            return output;
        }

        static string Wait(float seconds)
        {
            // Runs round(seconds / deltaTime) - 1 frames, and Run adds one more. A ratio of 30
            // gives 29 frames here plus 1. A ratio that rounds to 1 or less runs none here.
            // Math.Round sends halves to the even number, so 2.5 rounds to 2.
            for (int i = 1; i < Math.Round(seconds / Engine.deltaTime); i++) Engine.Frame();
            return "";
        }

        /// <summary>A "/" path of names from a scene root or from the first active object so
        /// named, or a name alone; "Name[2]" is the second one so named.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            // OrderBy on the bool puts active objects first. Because the sort is stable, tree
            // order holds within each group, so the first segment prefers an active match over an
            // inactive one of the same name.
            IEnumerable<GameObject> found = Engine.Roots.SelectMany(Engine.Tree).OrderBy(g => !g.activeInHierarchy);
            for (int i = 0; i < parts.Length; i++)
            {
                // For "Row[2]": open is 3, name is "Row" and index is 1, so ElementAtOrDefault
                // takes the second match. "[0]" gives -1 and so null. A non-number inside the
                // brackets makes int.Parse throw FormatException.
                int open = parts[i].EndsWith("]") ? parts[i].LastIndexOf('[') : -1;
                string name = open < 0 ? parts[i] : parts[i].Substring(0, open);
                int index = open < 0 ? 0 : int.Parse(parts[i].Substring(open + 1, parts[i].Length - open - 2)) - 1;
                GameObject match = found.Where(g => g.name == name).ElementAtOrDefault(index);
                if (match == null || i == parts.Length - 1) return match;
                // Later segments match only among the direct children of the previous match, in
                // child order, with no active-first sort.
                found = match.transform.Cast<Transform>().Select(t => t.gameObject);
            }
            return null;
        }

        static string Refusal(string path, GameObject go) =>
            go == null ? "no active object " + path : !go.activeInHierarchy ? path + " is inactive" : !EventSystem.IsPointerTarget(go) ? path + " is blocked" : null;

        static string Click(string path)
        {
            GameObject go = Find(path);
            string refusal = Refusal(path, go);
            if (refusal != null) return refusal;
            // A false result from Execute is reported as "takes no click".
            return ExecuteEvents.Execute(go, new PointerEventData(), ExecuteEvents.pointerClickHandler) ? "" : path + " takes no click";
        }

        static string Type(string path, string text)
        {
            GameObject go = Find(path);
            InputField field = go == null ? null : go.GetComponent<InputField>();
            // Refusal's messages win over the field checks. The InputField must sit on the object
            // itself and be interactable.
            string refusal = Refusal(path, go) ?? (field == null || !field.interactable ? path + " takes no typing" : null);
            if (refusal != null) return refusal;
            // The field is selected before its text is replaced whole, so "type PATH" with no text
            // clears it.
            field.Select();
            field.text = text;
            return "";
        }

        static string Drag(string path, string targetPath)
        {
            // Both objects are looked up before any event, but the target is only checked after
            // the drag has begun.
            GameObject go = Find(path), target = Find(targetPath);
            string refusal = Refusal(path, go);
            if (refusal != null) return refusal;
            // pointerDrag carries the dragged object, so handlers on the target can read which one
            // was dropped.
            PointerEventData data = new PointerEventData { pointerDrag = go };
            if (!ExecuteEvents.Execute(go, data, ExecuteEvents.beginDragHandler)) return path + " can't be dragged";
            ExecuteEvents.Execute(go, data, ExecuteEvents.dragHandler);
            // A refused target skips the drop, but endDrag is still sent, so every begun drag is
            // ended. The refusal is then returned.
            refusal = Refusal(targetPath, target);
            if (refusal == null) ExecuteEvents.Execute(target, data, ExecuteEvents.dropHandler);
            ExecuteEvents.Execute(go, data, ExecuteEvents.endDragHandler);
            return refusal ?? "";
        }

        /// <summary>The active objects as an indented tree of names and what each shows.</summary>
        public static string Show()
        {
            StringBuilder screen = new StringBuilder("[" + Engine.activeScene + "]");
            foreach (GameObject root in Engine.Roots) Print(screen, root, 0);
            return screen.ToString();
        }

        static void Print(StringBuilder screen, GameObject go, int depth)
        {
            // Testing activeSelf skips the whole subtree of an inactive object, so prefab holders
            // and hidden panels print nothing.
            if (!go.activeSelf) return;
            screen.Append('\n').Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.GetComponents<Component>())
            {
                // A disabled Graphic adds nothing, not even its colour.
                if (c is Graphic g && !g.enabled) continue;
                // Zero alpha prints "[hidden]". Escaping newlines keeps one line per object, and
                // empty text prints nothing.
                if (c is Text text) screen.Append(text.color.a == 0 ? " [hidden]" : text.text.Length > 0 ? " \"" + text.text.Replace("\n", "\\n") + "\"" : "");
                if (c is Image image && image.sprite != null) screen.Append(" <" + image.sprite.name + ">");
                // A colour prints unless it is opaque white or fully transparent. Text is a
                // Graphic, so a coloured label gets both its text and its colour; the Act6 group
                // labels at (50,50,50) add "#323232FF".
                if (c is Graphic graphic && Hex(graphic.color) != "#FFFFFFFF" && graphic.color.a != 0) screen.Append(' ').Append(Hex(graphic.color));
                if (c is Selectable s && !s.interactable) screen.Append(" [off]");
                if (c is InputField field) screen.Append(" [" + field.text + "]");
                if (c is AudioSource audio && audio.isPlaying) screen.Append(" playing " + audio.clip.name);
            }
            foreach (Transform child in go.transform) Print(screen, child.gameObject, depth + 1);
        }

        /// <summary>
        /// Each channel in RGBA order is clamped to 0..1, scaled by 255, rounded and written as two
        /// upper-case hex digits: Color32(120,200,120,255) gives "#78C878FF".
        /// </summary>
        static string Hex(Color c) => "#" + string.Concat(new[] { c.r, c.g, c.b, c.a }.Select(v => ((int)Math.Round(Math.Clamp(v, 0, 1) * 255)).ToString("X2")));
    }
}
