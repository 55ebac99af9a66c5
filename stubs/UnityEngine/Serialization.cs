// Stand-in for Unity's UnityEngine.Serialization: the attribute that names a field's former serialized name.
using System;

namespace UnityEngine.Serialization
{
    /// <summary>
    /// Only a marker here: prefab files use the current field names.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName)
        {
        }
    }
}
