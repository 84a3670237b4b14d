// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): there is no Android here. Each call
// is logged, so a run shows what the game asks of Android; a call that gives an object gives a stand-in named
// after the call, and one that gives a string gives the name it was asked for.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string m_name;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_name = className;
        }

        public override string ToString()
        {
            return m_name;
        }

        public void Call(string methodName, params object[] args)
        {
            Log(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Result<T>(Log(methodName, args));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Result<T>(Log(methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Result<T>(m_name + "." + fieldName);
        }

        string Log(string methodName, object[] args)
        {
            string call = m_name + "." + methodName + "(" + string.Join(", ", args) + ")";
            Debug.Log("Android: " + call);
            return call;
        }

        static T Result<T>(string name)
        {
            if (typeof(T) == typeof(string))
                return (T)(object)name;
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(name);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
