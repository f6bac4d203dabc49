/*
 * Owns the ball-game board. Start lays out Cell prefabs as children at 2D positions supplied by
 * the framework, and CreateHole/DestroyHole build and tear down the hole list that falling balls
 * read through f_lstHole. The live instance is published in ms_Instance on Awake and cleared on
 * destroy, so other scripts reach the board through it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameLogic.UI.Activities
{
    public class SCR_BallGame : MonoBehaviour
    {
        public static SCR_BallGame ms_Instance;

        #region 公共字段
        public Camera _Camera;
        #endregion

        #region 私有字段
        private List<SCR_Hole> m_lstHole = new List<SCR_Hole>();
        #endregion

        #region 访问器
        public List<SCR_Hole> f_lstHole
        {
            get { return m_lstHole; }
        }
        #endregion

        #region 生命周期
        void Awake()
        {
            ms_Instance = this;
        }

        void Start()
        {
			List<float[]> lstCellPos = Framework.I_Unity2Dll.GetBallGamePos ();

            for (int i = 0; i < lstCellPos.Count; i++)
            {
                GameObject goCell = GameLogic.Common.CSPrefabMgr.CreateGameObject("Cell");
                goCell.transform.parent = transform;
                goCell.transform.localPosition = new Vector3(lstCellPos[i][0], lstCellPos[i][1], -14.9f);
            }
        }
        #endregion

        #region 创建落球位置
        /// <summary>
        /// 创建落球位置
        /// </summary>
        /// <param name="uHoleNum"></param>
        public void CreateHole(int uHoleNum)
        {
            // Integer division happens before the float assignment, so 4 holes give 44, not 44.5;
            // OpenBallGame calls this only with a positive count.
            float fHalHoleWidth = 178 / uHoleNum;


            for (int i = 0; i < uHoleNum; i++)
            {
                SCR_Hole hole = GameLogic.Common.CSPrefabMgr.CreateGameObject("Hole").GetComponent<SCR_Hole>();
                hole.SetHole(i, fHalHoleWidth);

                m_lstHole.Add(hole);
            }
        }


        /// <summary>
        /// 销毁创建方法位置
        /// </summary>
        public void DestroyHole()
        {
            for (int i = 0; i < m_lstHole.Count; i++)
            {
                Destroy(m_lstHole[i].gameObject);
            }

            // Emptying the list after destroying the objects keeps later balls from matching holes
            // that no longer exist.
            m_lstHole.Clear();
        } 
        #endregion

        void OnDestroy()
        {
            ms_Instance = null;
        }
    }
}
