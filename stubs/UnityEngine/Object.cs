// Stand-in for the Unity engine (not Unity itself): objects, components, transforms,
// Instantiate and Destroy with Unity's null rules.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string own_name;

        public virtual string name
        {
            get { return own_name; }
            set { own_name = value; }
        }

        // Unity's null rules: a destroyed object equals null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = a is null || a.destroyed;
            bool b_null = b is null || b.destroyed;
            if (a_null || b_null)
            {
                return a_null && b_null;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object o)
        {
            return o is Object other ? this == other : o is null && this == null;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// No Awake or OnEnable runs on the clone here, unlike Unity.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = clone_tree(source, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    copy_fields(from, (Component)pair.Value, map);
                }
            }
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is Component c ? c.transform : ((GameObject)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        // Destroy takes effect at the end of the current step.
        public static void Destroy(Object obj)
        {
            if (obj is object)
            {
                SceneManager.to_destroy.Add(obj);
            }
        }

        static GameObject clone_tree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            copy.tag = source.tag;
            copy.active_self = source.active_self;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.local_position = source.transform.local_position;
            copy.transform.local_rotation = source.transform.local_rotation;
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.add_component(c.GetType());
                }
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                clone_tree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Every field is copied; arrays are copied, and references into the original point at the copy's parts.
        static void copy_fields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Unity copies only serialized fields; here private and non-serialized fields are
            // copied too, while Lists and other plain objects are shared, not copied.
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(from);
                    if (v is Array a)
                    {
                        var arr = (Array)a.Clone();
                        for (int i = 0; i < arr.Length; i++)
                        {
                            if (arr.GetValue(i) is Object o && map.TryGetValue(o, out Object m))
                            {
                                arr.SetValue(m, i);
                            }
                        }
                        v = arr;
                    }
                    else if (v is Object o && map.TryGetValue(o, out Object m))
                    {
                        v = m;
                    }
                    else if (v is Dictionary<string, bool> d)
                    {
                        v = new Dictionary<string, bool>(d);
                    }
                    f.SetValue(to, v);
                }
            }
        }
    }

    public class GameObject : Object
    {
        static int next_id;
        public readonly int id = ++next_id;
        public string tag = "Untagged";
        internal bool active_self = true;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)add_component(typeof(Transform));
            SceneManager.roots.Add(this);
        }

        public bool activeSelf
        {
            get { return active_self; }
        }

        public bool activeInHierarchy
        {
            get { return active_self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes: no OnEnable or OnDisable runs, as it would in Unity.
            active_self = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        // Host side: the start builds scenes and prefabs with these.
        public T AddComponent<T>() where T : Component
        {
            // Unity runs Awake on the new component at once when the object is active; this stub
            // does not.
            return (T)add_component(typeof(T));
        }

        internal Component add_component(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.game_object = this;
            components.Add(c);
            return c;
        }

        public IEnumerable<Component> GetComponents()
        {
            return components;
        }

        // Host side: takes an object out of the scene, as a prefab asset.
        public GameObject MakePrefab()
        {
            SceneManager.roots.Remove(this);
            return this;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag no object has gives null here; Unity throws when the tag is not defined in its
            // tag manager.
            foreach (GameObject g in SceneManager.all_objects())
            {
                if (g.tag == tag && g.activeInHierarchy)
                {
                    return g;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject game_object;

        public GameObject gameObject
        {
            get { return game_object; }
        }

        public Transform transform
        {
            get { return game_object.transform; }
        }

        public override string name
        {
            get { return game_object.name; }
            set { game_object.name = value; }
        }

        public T GetComponent<T>()
        {
            return game_object.GetComponent<T>();
        }
    }

    /// <summary>
    /// No enabled flag: every component counts as enabled, unlike Unity's Behaviour.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        internal Vector3 local_position;
        internal Quaternion local_rotation = Quaternion.identity;
        internal Transform parent_transform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parent_transform; }
        }

        public Vector3 localPosition
        {
            get { return local_position; }
            set { local_position = value; }
        }

        public Quaternion localRotation
        {
            get { return local_rotation; }
            set { local_rotation = value; }
        }

        public Vector3 position
        {
            // No scale here; Unity also applies the parents' scale to world positions.
            get { return parent == null ? local_position : parent.position + parent.rotation * local_position; }
            set { local_position = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? local_rotation : parent.rotation * local_rotation; }
            set { local_rotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public void SetParent(Transform new_parent)
        {
            SetParent(new_parent, true);
        }

        public void SetParent(Transform new_parent, bool worldPositionStays)
        {
            Vector3 world_position = position;
            Quaternion world_rotation = rotation;
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            else
            {
                SceneManager.roots.Remove(gameObject);
            }
            parent_transform = new_parent;
            if (new_parent != null)
            {
                new_parent.children.Add(this);
            }
            else
            {
                SceneManager.roots.Add(gameObject);
            }
            if (worldPositionStays)
            {
                position = world_position;
                rotation = world_rotation;
            }
        }
    }
}
