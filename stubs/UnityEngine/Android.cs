// Stand-in for Unity's bridge to Java: a Java class name is served by the C# class of the same full
// name here (com.unity3d.player.UnityPlayer below, cn.voidar.engine.NativeVideoPlayer in stubs/VoidAR).
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal object instance;
        readonly Type type;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = Type.GetType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
            if (!(this is AndroidJavaClass)) instance = Activator.CreateInstance(type, args);
        }

        AndroidJavaObject(object instance) { this.instance = instance; type = instance.GetType(); }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

        public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

        public T GetStatic<T>(string fieldName)
        {
            object value = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
            return (T)(typeof(T) == typeof(AndroidJavaObject) ? new AndroidJavaObject(value) : value);
        }

        object Invoke(string methodName, object[] args)
        {
            MethodInfo method = type.GetMethod(methodName) ?? throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            return method.Invoke(instance, args);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace com.unity3d.player
{
    /// <summary>Stand-in for the Android activity that hosts the player.</summary>
    public class UnityPlayer
    {
        public static readonly object currentActivity = new object();
    }
}
