// Stand-in for the Unity engine (not Unity itself): input, screen, time, log, animator, scenes
// and the host-facing loop that steps one fixed frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Only three keys exist here; Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode
    {
        None,
        Escape,
        F7
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        // Host side: the key goes down for the next step.
        public static void PressKey(KeyCode key)
        {
            down.Add(key);
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Fixed at 0.02 every step here; in Unity, read in Update, it is the length of the last
        /// frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static bool quit;

        /// <summary>
        /// Only sets a flag for the host loop; Unity's Quit ends the player.
        /// </summary>
        public static void Quit()
        {
            quit = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored here; Unity sets only parameters its controller defines.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public IEnumerable<KeyValuePair<string, bool>> GetBools()
        {
            return bools;
        }
    }

    // Host side: one frame of the engine's loop: one fixed step, then Update.
    public static class Engine
    {
        /// <summary>
        /// One FixedUpdate and one Update per step, and no Awake or OnEnable; Unity may run
        /// FixedUpdate zero or several times a frame.
        /// </summary>
        public static void Step()
        {
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject g in SceneManager.all_objects())
            {
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour b)
                    {
                        behaviours.Add(b);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.started && b && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    call(b, "Start");
                }
            }
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour b in behaviours)
                {
                    if (b.started && b && b.gameObject.activeInHierarchy)
                    {
                        call(b, message);
                    }
                }
            }
            Input.down.Clear();
            SceneManager.end_of_step();
            Time.time += Time.deltaTime;
        }

        static void call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> to_destroy = new List<Object>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "";
        static string pending;

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }

        // Switches at the end of the step.
        public static void LoadScene(string name)
        {
            pending = name;
        }

        // Host side: a scene is built in code by its registered builder.
        public static void Register(string name, Action builder)
        {
            builders[name] = builder;
        }

        // Host side: removes the old scene's objects and builds the new one now.
        public static void Open(string name)
        {
            foreach (GameObject g in roots)
            {
                to_destroy.Add(g);
            }
            pending = null;
            end_of_step();
            active = name;
            builders[name]();
        }

        public static List<GameObject> all_objects()
        {
            var list = new List<GameObject>();
            foreach (GameObject g in roots.ToArray())
            {
                add_tree(g.transform, list);
            }
            return list;
        }

        static void add_tree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                add_tree(child, list);
            }
        }

        internal static void end_of_step()
        {
            foreach (Object o in to_destroy.ToArray())
            {
                // A destroyed component takes its whole object and children with it here; Unity
                // removes just that component.
                GameObject g = o is Component c ? c.gameObject : (GameObject)o;
                if (g.destroyed)
                {
                    continue;
                }
                var tree = new List<GameObject>();
                add_tree(g.transform, tree);
                foreach (GameObject part in tree)
                {
                    part.destroyed = true;
                    foreach (Component pc in part.components)
                    {
                        pc.destroyed = true;
                    }
                }
                if (g.transform.parent is object)
                {
                    g.transform.parent.children.Remove(g.transform);
                }
                roots.Remove(g);
            }
            to_destroy.Clear();
            if (pending != null)
            {
                string name = pending;
                pending = null;
                Open(name);
            }
        }
    }
}
