using UnityEngine;

namespace GameLogic.UI.RoadSignAndMiniMap
{
    /// <summary>
    /// The battle minimap: each soldier has a sign on a strip _fMapWidth wide, placed by how far
    /// along the line from the player's fort to the enemy's fort the soldier stands.
    /// </summary>
    public class SCR_MiniMapController : MonoBehaviour
    {
        public static SCR_MiniMapController _instance;

        public Transform _transSignRoot;
        public GameObject _goPlayerSign;
        public GameObject _goEnemySign;
        public float _fMapWidth = 200f;

        private float m_fPlayerFortX;
        private float m_fEnemyFortX;

        void Awake()
        {
            _instance = this;
        }

        public GameObject InitSoldierSign(string sSoldierName, Vector3 pos, bool bPlayer, Vector3 playerFortPos, Vector3 enemyFortPos)
        {
            m_fPlayerFortX = playerFortPos.x;
            m_fEnemyFortX = enemyFortPos.x;
            GameObject goTemplate = bPlayer ? _goPlayerSign : _goEnemySign;
            if (goTemplate == null)
            {
                return null;
            }
            GameObject goSign = Object.Instantiate(goTemplate) as GameObject;
            goSign.name = sSoldierName;
            goSign.transform.parent = _transSignRoot != null ? _transSignRoot : transform;
            goSign.transform.localScale = Vector3.one;
            goSign.SetActive(true);
            UpdateSoldierSign(goSign.transform, pos);
            return goSign;
        }

        /// <summary>
        /// The player's fort is at the left end of the strip and the enemy's at the right.
        /// </summary>
        public void UpdateSoldierSign(Transform transSign, Vector3 pos)
        {
            float fLength = m_fEnemyFortX - m_fPlayerFortX;
            float fRate = fLength != 0 ? Mathf.Clamp01((pos.x - m_fPlayerFortX) / fLength) : 0f;
            transSign.localPosition = new Vector3((fRate - 0.5f) * _fMapWidth, 0f, 0f);
        }

        public void CancelSoldierSign(GameObject goSign)
        {
            if (goSign != null)
            {
                Object.Destroy(goSign);
            }
        }
    }
}
