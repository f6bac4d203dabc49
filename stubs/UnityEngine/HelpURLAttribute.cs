// Stands in for UnityEngine.HelpURLAttribute: an editor link to a class's documentation.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HelpURLAttribute : Attribute
    {
        public readonly string URL;

        public HelpURLAttribute(string url) { URL = url; }
    }
}
