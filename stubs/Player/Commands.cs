// The typed commands of the start, standing in for the touch screen and the renderer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Player
{
    public static class Commands
    {
        /// <summary>Runs one command; answers the seconds to wait before the next, or -1 to quit.</summary>
        public static double Run(string line)
        {
            line = line.Trim();
            int space = line.IndexOf(' ');
            string verb = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "": return 0;
                case "quit": return -1;
                case "wait":
                    return double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out var s) ? s : 1;
                case "screen":
                    Console.Write(Screen());
                    return 0;
                case "click":
                    Report(Click(rest), rest);
                    return 0;
                case "type":
                    {
                        int cut = rest.IndexOf(' ');
                        string path = cut < 0 ? rest : rest.Substring(0, cut);
                        Report(Type(path, cut < 0 ? "" : rest.Substring(cut + 1)), path);
                        return 0;
                    }
                default:
                    Console.WriteLine("commands: screen | click <path> | type <path> <text> | wait <seconds> | quit");
                    return 0;
            }
        }

        static void Report(bool found, string path)
        {
            if (!found) Console.WriteLine("no active object at " + path);
        }

        /// <summary>The active object at a path "Root/Child/...", or null.</summary>
        public static GameObject Find(string path)
        {
            foreach (var root in Host.Roots())
            {
                if (root == null || !root.activeInHierarchy) continue;
                if (path == root.name) return root;
                if (!path.StartsWith(root.name + "/", StringComparison.Ordinal)) continue;
                var found = FindActive(root.transform, path.Substring(root.name.Length + 1).Split('/'), 0);
                if (found != null) return found.gameObject;
            }
            return null;
        }

        static Transform FindActive(Transform parent, string[] names, int at)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                var child = parent.GetChild(i);
                if (child.name != names[at] || !child.gameObject.activeInHierarchy) continue;
                if (at == names.Length - 1) return child;
                var found = FindActive(child, names, at + 1);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>The click NGUI's camera would deliver on a touch of that object.</summary>
        public static bool Click(string path)
        {
            var go = Find(path);
            if (go == null) return false;
            // the camera's touch reaches an object only through a collider that is on: a switched-off one takes none
            var collider = go.GetComponent<Collider2D>();
            if (collider != null && !collider.enabled) return true;
            UICamera.currentTouchID = -1;
            UICamera.currentTouch = new UICamera.MouseOrTouch();
            UICamera.currentCamera = Camera.main;
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            return true;
        }

        public static bool Type(string path, string text)
        {
            var go = Find(path);
            var slider = go == null ? null : go.GetComponent<UIProgressBar>();
            if (slider != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var v))
            {
                slider.value = v; // the thumb dragged to that point of the bar
                return true;
            }
            var input = go == null ? null : go.GetComponent<UIInput>();
            if (input == null) return false;
            input.value = text;
            input.Submit();
            return true;
        }

        /// <summary>Every active object under the UI, by path, with its label text, sprite and button state.</summary>
        public static string Screen()
        {
            var text = new StringBuilder();
            var roots = Host.Roots().Where(r => r != null && r.activeInHierarchy).ToList();
            var ui = roots.Where(r => r.GetComponentInChildren<UIRoot>(true) != null || r.GetComponentInChildren<UIWidget>(true) != null).ToList();
            foreach (var root in ui.Count > 0 ? ui : roots) Dump(root.transform, root.name, text);
            return text.ToString();
        }

        static void Dump(Transform t, string path, StringBuilder text)
        {
            var parts = new List<string>();
            var label = t.GetComponent<UILabel>();
            if (label != null) parts.Add("label=\"" + label.text + "\"");
            var sprite = t.GetComponent<UISprite>();
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) parts.Add("sprite=" + sprite.spriteName);
            var button = t.GetComponent<UIButton>();
            if (button != null) parts.Add(button.isEnabled ? "button" : "button(disabled)");
            var input = t.GetComponent<UIInput>();
            if (input != null) parts.Add("input=\"" + input.value + "\"");
            var slider = t.GetComponent<UIProgressBar>();
            if (slider != null) parts.Add("slider=" + slider.value.ToString(CultureInfo.InvariantCulture));
            text.Append(path);
            if (parts.Count > 0) text.Append("  ").Append(string.Join(" ", parts));
            text.Append('\n');
            for (int i = 0; i < t.childCount; i++)
            {
                var child = t.GetChild(i);
                // blank objects that fill a prefab's unset references are not on screen
                if (child.gameObject.activeSelf && (child.gameObject.hideFlags & HideFlags.HideInHierarchy) == 0)
                    Dump(child, path + "/" + child.name, text);
            }
        }
    }
}
