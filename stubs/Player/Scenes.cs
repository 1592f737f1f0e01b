// The build-settings list of the start: each scene name with the component types on its root objects.
// Scene files are not written: each scene is built here from its root component types, as the Unity player
// would open it from the scene asset.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        public const string First = "init";

        /// <summary>Scene name -> the type names of the scene's main component and its sub-scenes.</summary>
        public static readonly Dictionary<string, string[]> List = new Dictionary<string, string[]>
        {
            { "init", new[] { "Game.Scene.SceneInit" } },
            { "prelogin", new[] { "Game.Scene.ScenePrelogin" } },
            { "login", new[] { "Game.Scene.SceneLogin" } },
            { "platformlobby", new[] { "Game.Scene.ScenePlatformLobby" } },
            { "lobby", new[] { "Game.Scene.SceneLobby" } },
            { "play", new[] { "Game.Scene.ScenePlay" } },
            { "slot1lobby", new[] { "Game.Scene.SceneSlot1Lobby" } },
            { "slot1play", new[] { "Game.Scene.SceneSlot1Play" } },
            { "slot2lobby", new[] { "Game.Scene.SceneSlot2Lobby" } },
            { "slot2play", new[] { "Game.Scene.SceneSlot2Play" } },
            { "derbybet", new[] { "Game.Scene.SceneDerbyBet" } },
            { "derbyplay", new[] { "Game.Scene.SceneDerbyPlay" } },
            { "photo", new[] { "Game.Scene.ScenePhoto" } },
            { "LuaGamePlay", new[] { "LuaCommScene" } },
        };

        /// <summary>What the init scene holds besides SceneInit: the global scene with its anchors and the
        /// panels that no code loads (field of SceneGlobal -> prefab).</summary>
        public static readonly Dictionary<string, string> GlobalHeld = new Dictionary<string, string>
        {
            { "_panelLoadingBar", "Assets/Game/ngui/prefabs/panels/Panel_loadingbar.prefab" },
            { "_panelTransitions", "Assets/Game/ngui/prefabs/panels/Panel_transitions.prefab" },
            { "_panelLockInfo", "Assets/Game/ngui/prefabs/panels/Panel_lockinfo.prefab" },
        };

        /// <summary>What other scenes hold besides their main component: the objects their code finds by name or
        /// type, or a field of the scene's component names, as the scene asset holds them (scene -> prefabs, each
        /// made a root object before the scene wakes; "field=prefab" is held under the scene's Center anchor, in that field).</summary>
        public static readonly Dictionary<string, string[]> SceneHeld = new Dictionary<string, string[]>
        {
            { "derbyplay", new[] { "Assets/Game/scene/derbyplay_racing.prefab" } },
            { "photo", new[] { "_roleCameraObj=Assets/Game/scene/photo_role_camera.prefab" } },
            { "play", new[] { "_panelPlay=Assets/Game/ngui/prefabs/panels/panel_play.prefab" } },
        };

        static readonly UIAnchor.Side[] Sides = { UIAnchor.Side.Center, UIAnchor.Side.Top, UIAnchor.Side.Bottom,
            UIAnchor.Side.Left, UIAnchor.Side.Right, UIAnchor.Side.TopLeft, UIAnchor.Side.TopRight,
            UIAnchor.Side.BottomLeft, UIAnchor.Side.BottomRight };

        public static void Register()
        {
            foreach (var scene in List)
            {
                var types = scene.Value;
                string name = scene.Key;
                bool init = name == First;
                Host.RegisterScene(name, () =>
                {
                    Debug.Log("[scene] " + name);
                    if (init) BuildGlobal();
                    BuildMain(types, name);
                });
            }
        }

        public static void Open(string name)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        }

        public static Type Find(string name)
        {
            Assembly.Load("Game"); // the game's types are looked up by name before any of them is touched
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(name);
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>A UI root: the object with its anchors as children, inactive until its fields are set.</summary>
        static GameObject UiRoot(string name)
        {
            var root = new GameObject(name);
            root.SetActive(false);
            root.AddComponent<UIRoot>();
            var camera = new GameObject("Camera");
            camera.transform.parent = root.transform;
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            foreach (var side in Sides)
            {
                var anchor = new GameObject(side.ToString());
                anchor.transform.parent = root.transform;
                anchor.AddComponent<UIAnchor>().side = side;
            }
            return root;
        }

        static void BuildMain(string[] typeNames, string sceneName)
        {
            var main = Find(typeNames[0]);
            if (main == null)
            {
                Debug.LogError("scene class not built: " + typeNames[0]);
                return;
            }
            string[] held;
            SceneHeld.TryGetValue(sceneName, out held);
            BuildHeld(held, null, null);
            var root = UiRoot(main.Name);
            var scene = root.AddComponent(main);
            SetField(scene, "_type", Enum.Parse(Find("Game.Core.Scene.SceneType"), "Main"));
            foreach (var sub in typeNames.Skip(1))
            {
                var type = Find(sub);
                if (type == null) continue;
                var child = new GameObject(type.Name);
                child.transform.parent = root.transform;
                child.SetActive(false);
                child.AddComponent(type);
            }
            BindSceneFields(scene, root);
            BuildHeld(held, scene, root);
            root.SetActive(true);
        }

        static void BuildGlobal()
        {
            var type = Find("Game.Core.Scene.SceneGlobal");
            var root = UiRoot("SceneGlobal");
            UnityEngine.Object.DontDestroyOnLoad(root); // the global scene outlives every scene load, as the singletons find it
            var global = root.AddComponent(type);
            root.AddComponent(Find("Game.Project.Notification.NotificationBehaviour")); // schedules the local notices when the app goes away
            var fx = new GameObject("FxPoint");
            fx.transform.parent = root.transform;
            SetField(global, "_fxPoint", fx.transform);
            var center = root.transform.Find("Center");
            var fill = new GameObject("FillScreen"); // the full-screen cover the photo scene hides while its camera shows
            fill.transform.parent = center;
            fill.AddComponent<UIWidget>();
            SetField(global, "_uiFillScreen", fill.AddComponent(Find("Game.Gui.Component.UiFillScreen")));
            foreach (var held in GlobalHeld)
            {
                var prefab = UnityEditor.AssetDatabase.LoadAssetAtPath<GameObject>(held.Value);
                if (prefab == null) { Debug.LogError("missing prefab " + held.Value); continue; }
                var go = (GameObject)UnityEngine.Object.Instantiate(prefab);
                go.name = prefab.name;
                go.transform.parent = center;
                go.SetActive(true); // held active in the scene, so each panel wakes (and hides itself) at load
                var field = FieldOf(type, held.Key);
                SetField(global, held.Key, typeof(Component).IsAssignableFrom(field.FieldType)
                    ? (object)go.GetComponent(field.FieldType) : go);
            }
            root.SetActive(true);
            BuildTitanConsole();
        }

        /// <summary>The debug console of the init scene: its camera stays off until ConfigSetupAgent.SetTitanConsole turns it on.</summary>
        static void BuildTitanConsole()
        {
            var console = new GameObject("TitanConsole");
            UnityEngine.Object.DontDestroyOnLoad(console);
            console.AddComponent<UIRoot>();
            var camera = new GameObject("Camera");
            camera.transform.parent = console.transform;
            camera.AddComponent<Camera>();
            camera.SetActive(false);
        }

        /// <summary>The held objects of a scene: before the scene is made (scene null) the root ones, after it the
        /// ones its fields name.</summary>
        static void BuildHeld(string[] entries, Component scene, GameObject root)
        {
            foreach (var entry in entries ?? new string[0])
            {
                int cut = entry.IndexOf('=');
                if ((cut >= 0) != (scene != null)) continue;
                string path = entry.Substring(cut + 1);
                var prefab = UnityEditor.AssetDatabase.LoadAssetAtPath<GameObject>(path);
                if (prefab == null) { Debug.LogError("missing prefab " + path); continue; }
                var go = UnityEngine.Object.Instantiate(prefab);
                go.name = prefab.name;
                if (scene == null) continue;
                go.transform.parent = root.transform.Find("Center");
                var field = FieldOf(scene.GetType(), entry.Substring(0, cut));
                SetField(scene, field.Name, typeof(Component).IsAssignableFrom(field.FieldType) ? (object)go.GetComponent(field.FieldType) : go);
            }
        }

        /// <summary>The scene's own serialized fields that the scene asset sets: its anchors and its UI root.</summary>
        static void BindSceneFields(Component scene, GameObject root)
        {
            for (var t = scene.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType == typeof(Transform) && f.Name.IndexOf("anchor", StringComparison.OrdinalIgnoreCase) >= 0)
                        f.SetValue(scene, root.transform.Find("Center"));
                    else if (f.FieldType == typeof(GameObject) && f.Name == "_guiRoot")
                        f.SetValue(scene, root);
                }
            }
        }

        static FieldInfo FieldOf(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }

        static void SetField(object target, string name, object value)
        {
            FieldOf(target.GetType(), name).SetValue(target, value);
        }
    }
}
