// Stand-in of Unity's Android bridge and of the game's Android activity, the ad service. The activity
// writes down and prints each call made on it and keeps the static fields set on it; a toast prints
// its text and writes it down. It shows nothing and answers nothing by itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public static class Activity
    {
        public static readonly List<string> Calls = new List<string>();
        public static readonly List<string> Toasts = new List<string>();
        public static readonly Dictionary<string, object> Statics = new Dictionary<string, object>();
        internal static readonly AndroidJavaObject current = new AndroidJavaObject("activity");
    }

    public class AndroidJavaObject
    {
        readonly string className;
        readonly object[] args;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            if (className == "android.widget.Toast")
            {
                // makeText(context, text, duration).show()
                Activity.Toasts.Add((string)this.args[1]);
                Console.WriteLine("toast: " + this.args[1]);
                return default;
            }
            Activity.Calls.Add(methodName);
            Console.WriteLine("activity: " + methodName);
            if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
            return default;
        }

        public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(className, args);

        public T GetStatic<T>(string fieldName) =>
            fieldName == "currentActivity" ? (T)(object)Activity.current
            : Activity.Statics.TryGetValue(fieldName, out var v) ? (T)v : default;

        public void SetStatic<T>(string fieldName, T val) => Activity.Statics[fieldName] = val;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
