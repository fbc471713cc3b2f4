// Stand-in for the Unity engine (not Unity itself): objects, components and the hierarchy that the
// game's scripts call, with the life cycle that UnityStandIn.Host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static void Destroy(Object obj) => Destroy(obj, 0);

        public static void Destroy(Object obj, float t) => Host.ScheduleDestroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            var root = go.transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.keptOnLoad = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var clone = Host.Clone(source, null);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Host.Activate(clone);
            return original is GameObject ? clone as T : clone.GetComponent(original.GetType()) as T;
        }

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        bool active = true;
        string objectTag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.go = this;
            this.components.Add(transform);
            Host.Register(this);
            foreach (var type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
        }

        public Transform transform { get; }
        /// <summary>
        /// Any integer is kept here, whereas Unity accepts only layers 0 to 31 and logs an error
        /// for others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws for a tag not defined in the
        /// project; FindGameObjectWithTag likewise gives null where Unity throws.
        /// </summary>
        public string tag { get => objectTag; set => objectTag = value; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            Host.Report((value ? "show " : "hide ") + name);
            if (before != activeInHierarchy)
            {
                if (value) Host.Activate(this); else Host.Deactivate(this);
            }
        }

        public bool CompareTag(string tag) => objectTag == tag;

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T found && !c.destroyed) return found;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy) Host.Activate(mb);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Host.AllObjects())
                if (go.objectTag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();

        public bool CompareTag(string tag) => go.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && go.activeInHierarchy && mb.awoken)
                {
                    if (value) Host.Enable(mb); else Host.Disable(mb);
                }
            }
        }

        public bool isActiveAndEnabled => isEnabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public void StopAllCoroutines() => Host.StopCoroutines(this);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            StartCoroutine(Host.InvokeRepeating(this, methodName, time, repeatRate));
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        /// <summary>
        /// The rotation is kept on each transform and never combined with the parent's, unlike
        /// Unity, where this property is the world rotation built from all parents.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Positions add up through parents; parents' rotation and scale are ignored.</summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent { get => parentTransform; set => SetParent(value, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        /// <summary>
        /// Only direct children whose name matches exactly are found; Unity also follows a path
        /// such as "a/b" down the hierarchy, which finds nothing here.
        /// </summary>
        public Transform Find(string n) => children.Find(c => c.name == n);

        public Transform FindChild(string n) => Find(n);

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

        /// <summary>
        /// Only the position is subtracted, whereas Unity also undoes the transform's rotation and
        /// scale.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 p) => p - position;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 sizeDelta { get; set; }
    }
}
