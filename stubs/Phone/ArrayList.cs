// Stand-in for the Java class java.util.ArrayList, as the Java bridge hands it on.
using System.Collections.Generic;

namespace java.util
{
    public class ArrayList
    {
        internal readonly List<object> items = new List<object>();
        public bool add(object item) { items.Add(item); return true; }
        public int size() { return items.Count; }
        public object get(int index) { return items[index]; }
    }
}

namespace com.unity3d.player
{
    // Stand-in for the Java side's UnityPlayer: a message to a GameObject by its name.
    public static class UnityPlayer
    {
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            // A name with no active GameObject throws here, where Unity's UnitySendMessage only
            // logs an error.
            UnityEngine.GameObject.Find(objectName).SendMessage(methodName, message);
        }
    }
}
