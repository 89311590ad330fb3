// Stand-in of the Unity engine (the engine cannot run here): the Android bridge. Calls go to the
// Java classes that the host registered by name; with none registered, currentActivity is null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>What the host does with a call on this object: (method or field name, args) to result.</summary>
        protected readonly Func<string, object[], object> handler;

        public AndroidJavaObject(Func<string, object[], object> handler) { this.handler = handler; }

        public void Call(string methodName, params object[] args) => handler(methodName, args);

        public ReturnType Call<ReturnType>(string methodName, params object[] args) => (ReturnType)handler(methodName, args);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>Host side: the Java classes the host provides; GetStatic passes null args.</summary>
        public static readonly Dictionary<string, Func<string, object[], object>> Registered =
            new Dictionary<string, Func<string, object[], object>>();

        public AndroidJavaClass(string className)
            : base(Registered.TryGetValue(className, out var h) ? h : (name, args) => null) { }

        public FieldType GetStatic<FieldType>(string fieldName) => (FieldType)handler(fieldName, null);

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => (ReturnType)handler(methodName, args);
    }
}
