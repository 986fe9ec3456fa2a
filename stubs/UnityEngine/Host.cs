// A stand-in for the Unity engine's player loop: the host that the example and the tests drive. It
// makes objects, gives the mouse and keys, runs frames and loads the scenes that are registered.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace EngineHost
{
    public static class Host
    {
        public const float ScreenWidth = 800;
        public const float ScreenHeight = 600;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static string pendingScene;

        /// <summary>
        /// What each scene holds: the builder runs when the scene of that name loads.
        /// </summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static string LoadedScene { get; private set; }
        public static bool Quitted { get; internal set; }

        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        public static GameObject Make(string name, Transform parent = null)
        {
            return new GameObject(name, parent, true);
        }

        public static void Mouse(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
        }

        /// <summary>
        /// A left click in the next frame.
        /// </summary>
        public static void Click()
        {
            Input.click = true;
        }

        /// <summary>
        /// The key goes down in the next frame and is held for that frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            Input.key = key;
        }

        public static void Run(float seconds, float frame = 1 / 60f)
        {
            for (int i = (int)Math.Round(seconds / frame); i > 0; i--)
            {
                Frame(frame);
            }
        }

        /// <summary>
        /// One frame: Start for behaviours that have not started, then Update, then OnDrawGizmos, on
        /// the active objects made before the frame, in the order they were made. Destroy and scene
        /// loads take effect at its end.
        /// </summary>
        public static void Frame(float frame = 1 / 60f)
        {
            Flush();
            Time.deltaTime = frame;
            Time.timeSinceLevelLoad += frame;
            GameObject[] now = objects.ToArray();
            foreach (string step in new[] { "Start", "Update", "OnDrawGizmos" })
            {
                foreach (GameObject o in now)
                {
                    foreach (Component c in o.components.ToArray())
                    {
                        if (o.active && !c.destroyed && c.started == (step != "Start"))
                        {
                            c.started = true;
                            Call(c, step);
                        }
                    }
                }
            }
            Input.click = false;
            Input.key = null;
            Flush();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        /// <summary>
        /// Every object not kept by DontDestroyOnLoad goes, the scene's clock starts again and the
        /// scene's builder, if one is registered, makes its objects.
        /// </summary>
        public static void Load(string name)
        {
            foreach (GameObject o in objects.ToArray())
            {
                Transform root = o.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                if (!root.gameObject.kept)
                {
                    Kill(o);
                }
            }
            Time.timeSinceLevelLoad = 0;
            LoadedScene = name;
            Action build;
            if (Scenes.TryGetValue(name, out build))
            {
                build();
            }
        }

        /// <summary>
        /// A new process, for the tests: no objects, scenes, input or clock are left.
        /// </summary>
        public static void Reset()
        {
            Array.ForEach(objects.ToArray(), Kill);
            destroying.Clear();
            Scenes.Clear();
            pendingScene = null;
            LoadedScene = null;
            Quitted = false;
            Time.timeSinceLevelLoad = 0;
            Input.click = false;
            Input.key = null;
            Mouse(0, 0);
            Cursor.visible = true;
        }

        internal static void Call(Component c, string method)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        static void Flush()
        {
            Array.ForEach(destroying.ToArray(), Kill);
            destroying.Clear();
        }

        static void Kill(GameObject o)
        {
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
            o.transform.children.ForEach(t => Kill(t.gameObject));
        }
    }
}
