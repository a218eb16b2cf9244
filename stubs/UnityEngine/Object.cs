// Stand-in for the Unity engine: its object model (objects, components, messages, coroutines), no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject can be destroyed here, while Unity's Destroy takes any Object, such as
        /// a single component.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0f) => Engine.Destroy(obj, t);

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.comps).OfType<T>().ToArray();

        /// <summary>Copies the object with its children and components; references into the copied tree point at the copies.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component && pair.Key is not Transform) CopyFields(pair.Key, pair.Value, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf) Engine.Enable(copy);
            return copy;
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.position = src.transform.position;
            go.transform.rotation = src.transform.rotation;
            go.transform.SetParent(parent);
            foreach (var c in src.comps)
                if (c is not Transform) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in src.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        // Serialized fields are the public ones and those marked SerializeField, as in the engine.
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(dst, Copy(f.GetValue(src), map));
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) array.SetValue(Copy(a.GetValue(i), map), i);
                    return array;
                case IList list when v.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) copy.Add(Copy(e, map));
                    return copy;
            }
            var type = v?.GetType();
            if (type == null || type.IsPrimitive || type.IsEnum || type.Assembly == typeof(object).Assembly
                || !type.IsDefined(typeof(SerializableAttribute), false)) return v;
            var plain = Activator.CreateInstance(type);
            CopyFields(v, plain, map);
            return plain;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws on a tag not defined in
        /// the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (Engine.loading || was == activeInHierarchy) return;
            if (value) Engine.Enable(this); else Engine.Disable(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            if (!Engine.loading && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.go = this;
            comps.Add(c);
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

        /// <summary>
        /// A slash in the name is matched as plain text here; Unity's Find reads a slash as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, on;
        internal int life;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag => go.tag;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    /// <summary>World position and rotation; moving a transform moves its children with it.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 pos;
        /// <summary>
        /// Rotation is kept per transform and turns neither the children nor their positions,
        /// unlike Unity, where rotating a parent carries its children with it.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => pos;
            set => Move(value - pos);
        }

        void Move(Vector3 by)
        {
            pos = pos + by;
            foreach (var child in children) child.Move(by);
        }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (!awoken || !go.activeInHierarchy) return;
                if (value) Engine.Wake(this); else Engine.Off(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
        public static void print(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal int life, frame;
        internal double due;
        internal bool endOfFrame;
        internal IEnumerator routine;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }
}
