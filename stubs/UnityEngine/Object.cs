// Stand-in for the Unity engine (not Unity, no Unity code): objects, game objects, components and
// transforms, with the engine's fake null for destroyed objects. Host.cs drives their lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object obj ? this == obj : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Copies a game object with its children and components, and wakes the copy.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // An object that is neither a GameObject nor a Component throws a
            // NullReferenceException here, where Unity copies such objects as well.
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Host.Clone(source, null);
            copy.name = source.name + "(Clone)";
            Host.Wake(copy);
            return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
        }

        public static void Destroy(Object obj)
        {
            if (obj) Host.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component).gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.Live())
            {
                if (go is T t) return t;
                foreach (Component c in go.components)
                    if (c is T found && !c.destroyed) return found;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy)
                    Host.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Host.StopCoroutines(this);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad, isPrefab;
        bool _activeSelf = true;

        public Transform transform { get; }
        public string tag = "Untagged";
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.sceneObjects.Add(this);
        }

        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (wasActive == activeInHierarchy || isPrefab) return;
            if (value) Host.Wake(this, true);
            else
                foreach (MonoBehaviour mb in AllInHierarchy<MonoBehaviour>(true))
                    if (mb.awoken && mb.enabled) Host.Call(mb, "OnDisable");
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (!Host.building && !isPrefab && activeInHierarchy) Host.Wake(this);
            return c;
        }

        internal Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault(c => !(c as Component).destroyed);

        internal IEnumerable<T> AllInHierarchy<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (T c in components.OfType<T>()) yield return c;
            foreach (Transform child in transform.children.ToList())
                foreach (T c in child.gameObject.AllInHierarchy<T>(includeInactive)) yield return c;
        }

        public T GetComponentInChildren<T>() => AllInHierarchy<T>(false).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => AllInHierarchy<T>(false).ToArray();

        public static GameObject Find(string name) =>
            Host.Live().FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) =>
            Host.Live().FirstOrDefault(g => g.tag == tag);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        /// <summary>The turns round x, y and z, each in 0 to 360, that Quaternion.Euler builds this rotation from.</summary>
        public Vector3 eulerAngles => new Vector3(Degrees(Math.Asin(Mathf.Clamp(-forward.y, -1f, 1f))), Degrees(Math.Atan2(forward.x, forward.z)), Degrees(Math.Atan2(right.y, up.y)));
        static float Degrees(double radians) => ((float)(radians * Mathf.Rad2Deg) % 360f + 360f) % 360f;

        public Transform parent { get => _parent; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only a direct child whose name equals the whole string matches here; Unity also reads a
        /// name with slashes as a path down the hierarchy.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        /// <summary>Positions are kept in world space, so moving a parent doesn't carry its children.</summary>
        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            // With worldPositionStays false this stub puts the child on the parent's position.
            // Unity instead keeps the child's old local position, so any offset from the parent
            // survives there.
            if (!worldPositionStays && newParent != null) position = newParent.position;
        }

        /// <summary>Moves along the transform's own axes.</summary>
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 point)
        {
            if ((point - position).sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(point - position);
        }
    }
}
