// Stand-in for Unity's player: points the game at the server, loads the first scene, runs frames, and
// takes a person's taps as typed commands (tap, type, drag, wait, show, quit).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public class Game
    {
        public const string FirstScene = "StartScene";

        /// <summary>Starts the game as the device would: a fresh engine, the server address, the first scene.</summary>
        public Game(string serverBaseUrl)
        {
            Engine.Reset();
            CommonLibrary.Http.ApiService.BaseUrl = serverBaseUrl;
            Engine.SceneNames.Clear();
            Engine.SceneNames.AddRange(new[] { FirstScene, "Scenes/MainScene", "Scenes/EatFishScene" });
            Engine.SceneBuilder = SceneTables.Build;
            Engine.PrefabBuilder = PrefabTables.Build;
            Engine.BuildScene(FirstScene);
            Engine.Frame();
        }

        public string Scene { get { return Engine.ActiveScene; } }

        /// <summary>Runs one typed command; returns what it prints.</summary>
        public string Command(string line)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return "";
            switch (parts[0])
            {
                case "tap":
                    Tap(parts[1]);
                    Engine.Frame();
                    return "";
                case "type":
                    Type(parts[1], parts.Length > 2 ? parts[2] : "");
                    Engine.Frame();
                    return "";
                case "drag":
                    Drag(parts[1], parts[2]);
                    return "";
                case "wait":
                    Engine.RunFor(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
                    return "";
                case "show":
                    return Show();
                case "quit":
                    Engine.Quit();
                    return "";
                default:
                    return "unknown command: " + parts[0];
            }
        }

        private static GameObject FindActive(string name)
        {
            var go = GameObject.Find(name);
            if (go == null) throw new ArgumentException("no active object " + name);
            return go;
        }

        /// <summary>A Button or Toggle fires its event; another click handler gets the click; "Script.Method"
        /// calls the public handler that the scene's inspector would wire.</summary>
        public void Tap(string name)
        {
            var go = GameObject.Find(name);
            if (go == null && name.Contains("."))
            {
                var dot = name.LastIndexOf('.');
                string script = name.Substring(0, dot), method = name.Substring(dot + 1);
                var target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == script);
                if (target == null) throw new ArgumentException("no active script " + script);
                target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, System.Type.EmptyTypes, null)
                    .Invoke(target, null);
                return;
            }
            if (go == null) throw new ArgumentException("no active object " + name);
            var data = new PointerEventData(null) { position = go.transform.position };
            // The click goes straight to the click handlers on the named object, with no raycast,
            // so an object covered by another, or behind a panel that blocks raycasts, still gets
            // it; Unity's EventSystem sends a click only to the topmost object hit under the
            // pointer.
            foreach (var handler in go.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(data);
        }

        public void Type(string name, string text)
        {
            var field = FindActive(name).GetComponent<InputField>();
            field.text = text;
            field.onEndEdit.Invoke(text);
        }

        /// <summary>Drags an object onto another in steps, a frame each, so triggers fire on the way.</summary>
        public void Drag(string from, string to)
        {
            var go = FindActive(from);
            Vector3 start = go.transform.position, end = FindActive(to).transform.position;
            var data = new PointerEventData(null) { position = start, pressPosition = start, pointerDrag = go };
            // Begin-drag fires at once, before any movement; Unity's EventSystem waits until the
            // pointer has moved past its drag threshold.
            foreach (var h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
            const int steps = 10;
            for (int i = 1; i <= steps; i++)
            {
                Vector2 p = Vector3.Lerp(start, end, (float)i / steps);
                data.delta = p - data.position;
                data.position = p;
                foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(data);
                Engine.Frame();
            }
            // Only the dragged object's own end-drag handlers run here: no OnDrop goes to the
            // object under the end point, whereas Unity's EventSystem sends OnDrop to that object
            // on release.
            foreach (var h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
            Engine.Frame();
        }

        /// <summary>The screen: every active object, indented by depth, with its text.</summary>
        public string Show()
        {
            var sb = new StringBuilder();
            foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
            {
                ShowTree(root, 0, sb);
            }
            return sb.ToString();
        }

        private static void ShowTree(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy || t.gameObject.hideFlags != HideFlags.None) return;
            sb.Append(' ', depth * 2).Append(t.name);
            var text = t.GetComponents<Text>().FirstOrDefault();
            if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(": ").Append(text.text);
            var input = t.GetComponents<InputField>().FirstOrDefault();
            if (input != null) sb.Append(" [").Append(input.text).Append(']');
            if (t.GetComponents<Button>().Any()) sb.Append(" (button)");
            var toggle = t.GetComponents<Toggle>().FirstOrDefault();
            if (toggle != null) sb.Append(toggle.isOn ? " (on)" : " (off)");
            sb.AppendLine();
            foreach (Transform child in t) ShowTree(child, depth + 1, sb);
        }
    }
}
