// Stand-in for Unity's Android bridge, which here reaches the rewarded-ad service: it records the
// Java method that was called and shows no ad. The reward reaches the game only as the
// relive_success message, which the host sends.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> calls = new List<string>();

        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName);
            return default;
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
    }
}
