// Stand-in for Unity's ParticleSystem and AndroidJavaClass: no particles, and Java calls are only recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The scripts only switch particle objects on and off, so no particle member is given.
    /// </summary>
    public class ParticleSystem : Component
    {
    }

    /// <summary>
    /// No Java runs here: each static call is recorded as "class.method(arg, arg)" and answers
    /// the return type's default value.
    /// </summary>
    public class AndroidJavaClass
    {
        public static readonly List<string> recordedCalls = new List<string>();
        private string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            recordedCalls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            return default(ReturnType);
        }
    }
}
