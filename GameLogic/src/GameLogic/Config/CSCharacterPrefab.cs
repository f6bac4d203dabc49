using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// A loaded character prefab and how many instances of it to pool ahead of use.
    /// </summary>
    class CSCharacterPrefab
    {
        private GameObject m_gameObject;
        private int m_uPreAlloc;

        public CSCharacterPrefab(GameObject gameObject, int uPreAlloc)
        {
            m_gameObject = gameObject;
            m_uPreAlloc = uPreAlloc;
        }

        public GameObject f_gameObject
        {
            get { return m_gameObject; }
        }

        public int f_uPreAlloc
        {
            get { return m_uPreAlloc; }
        }
    }
}
