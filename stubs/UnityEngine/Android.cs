// Stand-in for Unity's Java bridge: a Java class name maps to the C# stand-in class of that full name in stubs/.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic;
        internal readonly object target;
        internal readonly Type type;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = JavaType(className);
            target = Activator.CreateInstance(type, args);
        }

        internal AndroidJavaObject(Type type, object target)
        {
            this.type = type;
            this.target = target;
        }

        internal static Type JavaType(string className)
        {
            // Classes are looked up among this assembly's C# types, with '$' turned into '+' for
            // nested classes, whereas Unity finds the Java class through JNI.
            return typeof(AndroidJavaObject).Assembly.GetType(className.Replace('$', '+'), true);
        }

        public void Call(string methodName, params object[] args) { Invoke(target, methodName, args, BindingFlags.Instance); }
        public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(target, methodName, args, BindingFlags.Instance)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args, BindingFlags.Static); }

        public T GetStatic<T>(string fieldName)
        {
            return Convert<T>(type.GetField(fieldName, Any | BindingFlags.Static).GetValue(null));
        }

        object Invoke(object on, string methodName, object[] args, BindingFlags flags)
        {
            if (methodName == "toString" && on != null) return on.ToString();
            MethodInfo method = type.GetMethods(Any | flags).First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            object[] unwrapped = args.Select(a => a is AndroidJavaObject j ? j.target : a).ToArray();
            return Engine.Call(method, on, unwrapped);
        }

        static T Convert<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return value == null ? default(T) : (T)(object)new AndroidJavaObject(value.GetType(), value);
            return (T)System.Convert.ChangeType(value, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaType(className), null) { }
    }

    public class AndroidJavaProxy
    {
        /// <summary>
        /// The interface name is ignored in this stub, whereas Unity resolves the named Java
        /// interface for the proxy.
        /// </summary>
        public AndroidJavaProxy(string javaInterface) { }

        // The plugin calls the proxy by method name; Java objects reach it wrapped.
        internal void Invoke(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object[] wrapped = args.Select(a => a == null || a is string || a.GetType().IsPrimitive ? a : new AndroidJavaObject(a.GetType(), a)).ToArray();
            Engine.Call(method, this, wrapped);
        }
    }
}
