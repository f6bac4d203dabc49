// Stands in for UnityEngine.LayerMask: layer bits; layer names are Unity's built-in ones (others are -1).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        int m_iMask;

        static readonly List<string> ms_lstLayerNames = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public int value { get { return m_iMask; } set { m_iMask = value; } }

        public static int NameToLayer(string layerName) { return ms_lstLayerNames.IndexOf(layerName); }

        public static implicit operator int(LayerMask mask) { return mask.m_iMask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_iMask = intVal }; }
    }
}
