/*
 * Two spawn-in animations for recruited soldiers, each a MonoBehaviour whose public fields are
 * filled in before its FixedUpdate runs. SCR_AddCordSoldiers swings each placeholder model on a
 * circle of radius 8 around its anchor point and draws a line from model to anchor. Once the angle
 * reaches its end, it recruits one soldier per anchor and destroys its own GameObject.
 * SRC_TopRefreshSoldiers moves one model down and sideways until it drops below y 0, then recruits
 * a soldier there with its wave flags and removes both the model and itself. The three lists in
 * SCR_AddCordSoldiers are read by the same index, so m_lstModel and m_lstLineRenderer need at
 * least as many entries as m_lstPointPos.
 */
using System.Collections.Generic;
using GameEngine.Pool;
using GameLogic.Common;
using GameLogic.Config;
using UnityEngine;
using GameLogic.Scene.BattleScene;

namespace GameLogic.Scene.BattleScene.RefreshSoldiers
{
    /// <summary>
    /// Player swings run a full turn (6.28 rad) and enemy swings a half turn (3.14 rad), advancing
    /// by m_fCordSpeed per fixed step. For example, at 0.1 per step the player finishes after 63
    /// steps and the enemy after 32.
    /// </summary>
    class SCR_AddCordSoldiers : MonoBehaviour
    {
        #region 定义变量

        /// <summary>
        /// 是否为玩家出兵
        /// </summary>
        public bool m_IsPlayer;

        /// <summary>
        /// 进度
        /// </summary>
        public float m_fAngle;

        /// <summary>
        /// 旋转角度的速度值
        /// </summary>
        public float m_fCordSpeed;

        /// <summary>
        /// 要改变的位置
        /// </summary>
        public List<Vector3> m_lstPointPos;

        /// <summary>
        /// 要改变的模型
        /// </summary>
        public List<GameObject> m_lstModel;

        /// <summary>
        /// 要改变的线
        /// </summary>
        public List<LineRenderer> m_lstLineRenderer;

        /// <summary>
        /// 兵种的属性
        /// </summary>
        public CSSoldierCfg m_cfgSoldierCfg;

        /// <summary>
        /// 兵种的名字
        /// </summary>
        public string m_sSoldierName;
        #endregion

        #region 生命周期

        private void Start()
        {
        }

        private void FixedUpdate()
        {
            if (m_IsPlayer)
            {
                if (m_fAngle < 6.28f)
                {
                    m_fAngle += m_fCordSpeed;
                }
            }
            else
            {
                if (m_fAngle < 3.14f)
                {
                    m_fAngle += m_fCordSpeed;
                }
            }

            // Reaching the end angle recruits the soldiers; the Destroy in AddSoliders removes the
            // object, so no later step repeats it.
            if ((m_IsPlayer && (m_fAngle >= 6.28f)) || (!m_IsPlayer && (m_fAngle >= 3.14f)))
            {
                AddSoliders();
            }
            else
            {
                // fY mirrors the swing vertically. At angle 0 a player model sits 8 below its
                // anchor and an enemy model 8 above it; at π the player model is 8 above and the
                // enemy model 8 below.
                float fY = m_IsPlayer ? 1 : -1;
                for (int i = 0; i < m_lstPointPos.Count; i++)
                {
                    //改变当前士兵model的状态
                    m_lstModel[i].transform.position = new Vector3(m_lstPointPos[i].x + 8f * Mathf.Sin(m_fAngle), m_lstPointPos[i].y - fY * 8f * Mathf.Cos(m_fAngle), m_lstPointPos[i].z);
                    //改变当前线的状态
                    m_lstLineRenderer[i].SetPosition(0, m_lstModel[i].transform.position);
                    // The line runs from the swinging model to its fixed anchor.
                    m_lstLineRenderer[i].SetPosition(1, m_lstPointPos[i]);
                }
            }
        }
        #endregion
        /// <summary>
        /// 刷新士兵
        /// </summary>
        private void AddSoliders()
        {
            for (int i = 0; i < m_lstPointPos.Count; i++)
            {
                Vector3 pos;
                // Sky-type soldiers appear at the anchor point. Others appear where their model
                // ended, and that model goes back to the pool.
                if (m_cfgSoldierCfg.f_sSoliderType == "天空")
                {
                    pos = m_lstPointPos[i];
                }
                else
                {
                    pos = m_lstModel[i].transform.position;
                    CSPoolManager.Despawn(m_lstModel[i]);
                }
                // One soldier per anchor, with wave refresh off and wave index 0.
                CSBattleMgr.f_instance.RecruitSoldiers(m_sSoldierName, 1, pos, m_IsPlayer, false, true, false, false, 0, 1f, false, false, false);
            }
            //删除生成线和model的脚本
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 从上而下落兵
    /// </summary>
    class SRC_TopRefreshSoldiers : MonoBehaviour
    {
        #region 定义变量
        /// <summary>
        /// 是否为玩家方
        /// </summary>
        public bool m_IsPlayer;

        /// <summary>
        /// 兵种属性
        /// </summary>
        public CSSoldierCfg m_cfgSoldierCfg;

        /// <summary>
        /// 兵种名称
        /// </summary>
        public string m_sSoldierName;

        /// <summary>
        /// 落兵的速度
        /// </summary>
        public float m_fSpeedY;
        /// <summary>
        /// Horizontal speeds per fixed step. X is mirrored for the enemy side and decays each step;
        /// z stays constant.
        /// </summary>
        public float m_fSpeedX;
        public float m_fSpeedZ;

        /// <summary>
        /// 模型
        /// </summary>
        public GameObject m_goModel;

        /// <summary>
        /// 发波生成标志
        /// </summary>
        private bool m_bRefreshWave = false;

        /// <summary>
        /// 波次
        /// </summary>
        private int m_uWaveIndex;
        #endregion

        #region 生命周期

        private void Start()
        {
        }

        private void FixedUpdate()
        {
            if(m_goModel!=null)
            {
                Vector3 _pos = m_goModel.transform.position;

                if (m_IsPlayer)
                {
                    m_goModel.transform.position = new Vector3(_pos.x + m_fSpeedX, _pos.y - m_fSpeedY, _pos.z + m_fSpeedZ);
                }
                else
                {
                    m_goModel.transform.position = new Vector3(_pos.x - m_fSpeedX, _pos.y - m_fSpeedY, _pos.z + m_fSpeedZ);
                }
                // X speed keeps 95% each step, e.g. 1 → 0.95 → 0.9025, so the sideways drift slows
                // while the fall speed stays constant.
                m_fSpeedX -= m_fSpeedX * 0.05f;

                // Landing is detected when the model passes below y 0. The soldier spawns at that
                // point, the model returns to the pool and this object is destroyed.
                if (m_goModel.transform.position.y < 0)
                {
                    AddSolider(m_goModel.transform.position);
                    CSPoolManager.Despawn(m_goModel);
                    Destroy(gameObject);
                }
            }
        }
     
        #endregion

        void AddSolider(Vector3 vecPos)
        {
            // Sky-type soldiers are lifted to height 7 instead of the landing height.
            if (m_cfgSoldierCfg.f_sSoliderType == "天空")
            {
                vecPos = new Vector3(vecPos.x, 7, vecPos.z);
                
            }
            Vector3 pos = vecPos;
            // Unlike the cord spawner, this passes the wave flag and index that were set through
            // f_bRefreshWave and f_uWaveIndex.
            CSBattleMgr.f_instance.RecruitSoldiers(m_sSoldierName, 1, pos, m_IsPlayer, false, true, false, m_bRefreshWave, m_uWaveIndex, 1f, false, false, false);
        }

        /// <summary>
        /// 发波标志
        /// </summary>
        public bool f_bRefreshWave
        {
            set
            {
                m_bRefreshWave = value;
            }
            get
            {
                return m_bRefreshWave;
            }
        }

        /// <summary>
        /// 发波序号
        /// </summary>
        public int f_uWaveIndex
        {
            set
            {
                m_uWaveIndex = value;
            }

            get
            {
                return m_uWaveIndex;
            }
        }

    }
}
