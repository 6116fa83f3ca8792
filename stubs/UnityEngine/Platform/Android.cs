// Stand-in for the Unity engine (UnityEngine.AndroidJavaClass, AndroidJavaObject): the phone's activity. Each call
// is logged and raised through AndroidJavaObject.Called, which the start answers as the phone would.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // Raised on each Call with the method's name and arguments.
        public static event Action<string, object[]> Called;

        readonly string objectName;

        public AndroidJavaObject(string className, params object[] args) { objectName = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(fieldName);
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Engine.Log("Android " + objectName + "." + methodName + "(" + string.Join(", ", args) + ")");
            Called?.Invoke(methodName, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
