using System.Collections.Generic;

namespace GameEngine.Collection
{
    /// <summary>
    /// Read-only view of a dictionary. It wraps the dictionary, so later changes to it show
    /// through; the values themselves are not copied or protected.
    /// </summary>
    public class ReadOnlyDictionary<TKey, TValue>
    {
        private IDictionary<TKey, TValue> m_dic;

        public ReadOnlyDictionary(IDictionary<TKey, TValue> dic)
        {
            m_dic = dic;
        }

        public bool ContainsKey(TKey key)
        {
            return m_dic.ContainsKey(key);
        }

        public TValue this[TKey key]
        {
            get { return m_dic[key]; }
        }
    }
}
