/*
 * Creates six enemy fort-tech icons on a camera-facing grid at the player fort position and
 * indexes them by tech name so other code can fetch one. Init needs the battle manager and a main
 * camera; it makes a fresh dictionary, caches the grid, camera and fort position, and then builds
 * the items. Each item's name comes from CSFortLevelTechCfg for levels 1 to 6, and its icon comes
 * from that tech's config entry. GetCSEnemyTechItem looks items up by that name.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene;
using GameLogic.Framework;

namespace GameLogic.UI.Demo2Scene.Fort
{
    /// <summary>
    ///enemybase技能管理
    /// </summary>
    public class SCR_EnemyLevelTechMgr : MonoBehaviour
    {
        public static SCR_EnemyLevelTechMgr f_instance;

        private UIGrid m_grid;                             //grid落脚点
        private Dictionary<string, SCR_EnemyTechItem> m_dicEnemyTechItem;
        private Transform m_transCamera;
        private Vector3 m_vecPlayerFort;
        void Start()
        {
            f_instance = this;
        }

        public void Init()
        {
            m_dicEnemyTechItem = new Dictionary<string, SCR_EnemyTechItem>();
            m_grid = GetComponent<UIGrid>();
            m_transCamera = Camera.main.transform;
            m_vecPlayerFort = CSBattleMgr.f_instance.f_vec3PlayerFortPos;
            CreateEnemyTechItem();
        }

        /// <summary>
        /// 创建敌方技能
        /// </summary>
        private void CreateEnemyTechItem()
        {
            // Guards calls made before Init has created the dictionary.
            if (m_dicEnemyTechItem == null)
            {
                m_dicEnemyTechItem = new Dictionary<string,SCR_EnemyTechItem>();
            }
            //节点朝向摄像机
            m_grid.transform.position = m_vecPlayerFort;
            m_grid.transform.rotation = m_transCamera.rotation;
            m_grid.transform.localScale = new Vector3(2f,2f,1f);
            //根据技能配置表创建
            for (int i = 0; i < 6; i++)
            {
                GameObject goEnemyTechItem = CSPrefabMgr.CreateGameObject("EnemyTechItem");
                goEnemyTechItem.transform.parent = m_grid.transform;
                goEnemyTechItem.transform.localScale = Vector3.one;

                goEnemyTechItem.name = "tech" + i;
                // Loop index 0 to 5 maps to tech levels 1 to 6.
                string sFortLevelTechName = CSFortLevelTechCfg.GetTechName(i + 1);
                SCR_EnemyTechItem csEnemyTechItem = goEnemyTechItem.GetComponent<SCR_EnemyTechItem>();
                csEnemyTechItem.f_sTechName = sFortLevelTechName;
                csEnemyTechItem.f_sIconName = CSFortLevelTechCfg.GetData(sFortLevelTechName).f_sTechIcon;
                csEnemyTechItem.Init();
                // Dictionary.Add throws ArgumentException if two levels return the same tech name.
                m_dicEnemyTechItem.Add(sFortLevelTechName, csEnemyTechItem);
            }
            // UIGrid lays the six items out on its next update.
            m_grid.repositionNow = true;
        }

        /// <summary>
        /// 根据技能名字返回对象
        /// </summary>
        /// <returns></returns>
        public SCR_EnemyTechItem GetCSEnemyTechItem(string sName)
        {
            // Returns null before Init and for any name not created above.
            if (m_dicEnemyTechItem != null && m_dicEnemyTechItem.ContainsKey(sName))
            {
                return m_dicEnemyTechItem[sName];
            }
            return null;
        }
    }
}
