// Stands in for UnityEngine.SerializeField: marks a private field as saved (Instantiate copies it).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
