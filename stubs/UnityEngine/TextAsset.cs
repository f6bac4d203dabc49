// Stands in for UnityEngine.TextAsset: a text or binary file loaded from Resources.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        internal TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_bytes = bytes;
        }

        public byte[] bytes { get { return (byte[])m_bytes.Clone(); } }

        // UTF-8, byte-order mark dropped
        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }

        public override string ToString() { return text; }
    }
}
