// Stand-in for UnityEngine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, Quaternion.identity); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, position, rotation);
        }

        public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

        public static void DestroyImmediate(Object obj) { Engine.Destroy(obj); }

        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are searched, so asking for GameObject or another non-component type
            // gives an empty array here. Unity finds those too.
            return Engine.ActiveObjects().SelectMany(go => go.components).Where(c => type.IsInstanceOfType(c)).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectsOfType(typeof(T)).FirstOrDefault(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        /// <summary>
        /// The tag is a plain field here, so any string can be set and searched for. Unity throws
        /// when a tag is not defined in its tag list.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = Engine.Attach(this, type);
            if (activeInHierarchy) Engine.Wake(c as MonoBehaviour);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            if (activeInHierarchy) Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active) Collect(child.gameObject, found);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(b, methodName, value);
        }

        /// <summary>
        /// The name must match whole here. Unity's Find also accepts a slash-separated path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.ActiveObjects().FirstOrDefault(go => go.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.ActiveObjects().Where(go => go.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, onEnableCalled, started;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b && awoken && go.activeInHierarchy)
                {
                    if (value) Engine.Enable(b); else Engine.Disable(b);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.Call(Engine.FindMessage(GetType(), methodName), this, null));
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Func<bool> ready;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil : YieldInstruction
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped here, while Unity's attribute keeps them in its min and max
        /// fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
