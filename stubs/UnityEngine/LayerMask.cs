// Stands in for UnityEngine.LayerMask: layer bits; layer names are Unity's built-in ones plus any the host adds.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        int m_iMask;

        public static readonly List<string> LayerNames = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public int value { get { return m_iMask; } set { m_iMask = value; } }

        public static int NameToLayer(string layerName) { return LayerNames.IndexOf(layerName); }

        public static implicit operator int(LayerMask mask) { return mask.m_iMask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_iMask = intVal }; }
    }
}
