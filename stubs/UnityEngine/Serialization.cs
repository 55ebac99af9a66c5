// Stand-in for Unity's UnityEngine.Serialization: the attribute that names a field's former serialized name.
using System;

namespace UnityEngine.Serialization
{
    /// <summary>
    /// No script applies it: it keeps the namespace that the scripts import.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
    }
}
