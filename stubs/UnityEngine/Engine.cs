// Stand-in for the Unity engine's player loop: object lists, script messages, activation, copies, destroys and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> ActiveObjects() { return objects.Where(go => go.activeInHierarchy).ToList(); }

        static IEnumerable<MonoBehaviour> Running()
        {
            return ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();
        }

        // A message is found on the script's own class first, then on its base classes, whatever its access.
        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return messages[(type, name)] = found;
        }

        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = FindMessage(b.GetType(), name);
            if (m == null || b.destroyed) return;
            object result = Call(m, b, m.GetParameters().Length == 0 ? null : args);
            if (result is IEnumerator routine) b.StartCoroutine(routine);
        }

        // Calls a method by reflection and lets its own exception out, as a direct call would.
        internal static object Call(MethodInfo method, object target, object[] args)
        {
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static Component Attach(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            return c;
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (b == null || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (b.onEnableCalled) return;
            b.onEnableCalled = true;
            Send(b, "OnEnable");
        }

        internal static void Disable(MonoBehaviour b)
        {
            if (!b.onEnableCalled) return;
            b.onEnableCalled = false;
            Send(b, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!was && now) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!go.activeInHierarchy) return;
                Wake(b);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Disable(b);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.active) Deactivate(child.gameObject);
        }

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is Component c && !(obj is Transform))
            {
                if (c is MonoBehaviour b)
                {
                    Disable(b);
                    if (b.awoken) Send(b, "OnDestroy");
                }
                c.go.components.Remove(c);
                c.destroyed = true;
                return;
            }
            // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses to
            // destroy a Transform and logs an error.
            GameObject go = obj is GameObject g ? g : ((Component)obj).gameObject;
            if (go.activeInHierarchy) Deactivate(go);
            go.transform.Attach(null);
            DestroyTree(go);
        }

        static void DestroyTree(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken) Send(b, "OnDestroy");
            foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        // Copies the whole tree; fields that point into the copied tree point at the copies.
        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = position.HasValue ? rotation : source.transform.rotation;
            if (copy.active) Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = Attach(copy, c.GetType());
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only non-readonly public fields of script classes are copied here, so
                    // private [SerializeField] fields keep their defaults in the copy, whereas
                    // Unity's Instantiate copies them. Public fields of any type are copied, with
                    // arrays and generic lists rebuilt, where Unity copies only serializable data.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly && t.Assembly != engine || !f.IsPublic && t.Assembly != engine) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(Remap(item, map));
                return result;
            }
            return value;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.ready = null;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                // Only WaitForSeconds, WaitUntil and nested IEnumerators get special handling; any
                // other yielded value, null included, resumes in the next frame's coroutine pass,
                // whereas Unity gives WaitForEndOfFrame, WaitForFixedUpdate and a yielded
                // Coroutine their own timing.
                if (current is WaitForSeconds wait)
                {
                    float until = Time.time + wait.seconds;
                    c.ready = () => Time.time >= until;
                }
                else if (current is WaitUntil waitUntil) c.ready = waitUntil.predicate;
                return;
            }
            routines.Remove(c);
        }

        static void RunRoutines()
        {
            foreach (Coroutine c in routines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if (c.ready == null || c.ready()) Advance(c);
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Running())
            {
                if (!b.enabled || !b.gameObject.activeInHierarchy || b.destroyed) continue;
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                    if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
                }
                if (message != null) Send(b, message);
            }
        }

        internal static void Frame()
        {
            Each(null);
            // FixedUpdate and one physics step of fixedDeltaTime run exactly once per frame here
            // whenever timeScale is above zero, whereas Unity runs them zero or more times a frame
            // to keep up with elapsed time.
            if (Time.timeScale > 0)
            {
                Time.inFixedStep = true;
                Each("FixedUpdate");
                Time.inFixedStep = false;
                Physics.Step(Time.fixedDeltaTime);
            }
            Each("Update");
            RunRoutines();
            Each("LateUpdate");
            for (int i = 0; i < destroyQueue.Count; i++) Destroy(destroyQueue[i]);
            destroyQueue.Clear();
            Time.now += Time.deltaTime;
            Input.EndFrame();
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) Destroy(go);
            objects.Clear();
            destroyQueue.Clear();
            routines.Clear();
        }
    }
}
