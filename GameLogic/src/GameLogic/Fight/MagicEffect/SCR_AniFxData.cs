/*
 * Stores a CSAniFxData on a MonoBehaviour. A static GameObject handle points to the object that
 * carries it; Awake sets that handle and marks the object to survive scene loads.
 */
using GameEngine.SaveData;
using GameLogic.Config.AniKeyframe;
using UnityEngine;

namespace GameLogic.Fight.MagicEffect
{
    class SCR_AniFxData : MonoBehaviour
    {
        private CSAniFxData m_aniFxData = null;

        private static GameObject m_AniFxDataObj = null;

        void Awake()
        {
            m_AniFxDataObj = transform.gameObject;

            DontDestroyOnLoad(transform.gameObject);
        }

        public CSAniFxData f_m_aniFxData
        {
            get { return m_aniFxData; }
            set { m_aniFxData = value; }
        }

        public static GameObject f_objAniFxData
        {
            get
            {
                // When no instance has run Awake yet, a bare named GameObject is created instead;
                // it carries no SCR_AniFxData component and is not marked to survive scene loads.
                if (m_AniFxDataObj == null)
                {
                    m_AniFxDataObj = new GameObject();
                    m_AniFxDataObj.name = "_AniFxDataObj";
                }
                return m_AniFxDataObj;
            }
        }
    }
}
