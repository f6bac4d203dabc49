/*
 * Builds a row of enemy soldier icons above the enemy base, kept facing the camera. Start
 * publishes the instance. Init must run after the battle manager knows the enemy fort position and
 * a main camera exists; it caches the grid, fort position and camera, then creates one item per
 * soldier entry of the current field's config. Each item gets its sprite name from the card sprite
 * config before its own Init applies it. Update turns this object toward the camera every frame.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene;
using GameLogic.Framework;

namespace GameLogic.UI.Demo2Scene.Fort
{
    /// <summary>
    /// 敌方兵UI管理
    /// </summary>
    public class SCR_EnemyBattleSoldiersMgr : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start, so it is null until this component has started.
        /// </summary>
        public static SCR_EnemyBattleSoldiersMgr f_instance;

        private UIGrid m_grid;                             //grid落脚点
        private Vector3 m_vecEnemyFortPos;                 //敌方基地的位置
        private Transform m_transCamera;
        void Start()
        {
            f_instance = this;
        }

        public void Init()
        {
            m_grid = GetComponent<UIGrid>();
            m_vecEnemyFortPos = CSBattleMgr.f_instance.f_vec3EnemyFortPos;
            m_transCamera = Camera.main.transform;

            CreateBattleSoldiers();
        }

        /// <summary>
        /// 生成uiitem
        /// </summary>
        void CreateBattleSoldiers()
        {
            // When the current field has no soldier config, no items are created and the grid
            // keeps its transform.
            CSBattlefieldSoliderCfg curBattlefieldSoldier = CSBattlefieldSoliderCfg.GetData(CSSceneMgr.f_sCurFieldId);
            if (curBattlefieldSoldier == null)
                return;

            string[] arrStrCurBattlefield = curBattlefieldSoldier.f_arrSolider;
            if (arrStrCurBattlefield == null)
            {
                // A null soldier list is treated as empty, so the grid is turned and scaled but
                // gets no children.
                arrStrCurBattlefield = new string[0];
            }
            //节点朝向摄像机
            m_grid.transform.rotation = m_transCamera.rotation;
            m_grid.transform.localScale = new Vector3(2f, 2f, 1f);
            if (arrStrCurBattlefield.Length > 0)
            {
                // World position relative to the enemy fort; a fort at (10, 0, 20) puts the grid
                // at (8.5, 0.5, 24).
                m_grid.transform.position = new Vector3(m_vecEnemyFortPos.x - 1.5f, m_vecEnemyFortPos.y + 0.5f, m_vecEnemyFortPos.z + 4f);
                for (int i = 0; i < arrStrCurBattlefield.Length; i++)
                {
                    GameObject goEnemyBattleSolidersItem = CSPrefabMgr.CreateGameObject("EnemyBattleSoliderItem");
                    goEnemyBattleSolidersItem.transform.parent = m_grid.transform;
                    // This local position is only temporary, because the grid reposition below
                    // lays the items out again.
                    goEnemyBattleSolidersItem.transform.localPosition = Vector3.one;
                    goEnemyBattleSolidersItem.transform.localScale = Vector3.one;
                    goEnemyBattleSolidersItem.name = "battleSoldier" + i;

                    SCR_EnemyBattleSolidersItem csEnemyBattleSolidersItem = goEnemyBattleSolidersItem.GetComponent<SCR_EnemyBattleSolidersItem>();
                    // The icon name must be set before Init, because Init copies it into the
                    // sprite.
                    csEnemyBattleSolidersItem.f_sIconName = CSCardSpriteCfg.GetData(arrStrCurBattlefield[i]).f_sSelectSprite;
                    csEnemyBattleSolidersItem.Init();
                }

                // Asks UIGrid to lay out all the new children on its next update.
                m_grid.repositionNow = true;
            }
        }

        void Update()
        {
            // The rotation is written only when it differs; m_transCamera stays null until Init,
            // so nothing turns before that.
            if (transform != null && m_transCamera != null && transform.rotation != m_transCamera.rotation)
            {
                transform.rotation = m_transCamera.rotation;
            }
        }
    }

    /// <summary>
    /// enemyItem
    /// </summary>
    public class SCR_EnemyBattleSolidersItem : MonoBehaviour
    {
        public UISprite _icon;                                //image

        private string m_sIconName;                          //image name

        /// <summary>
        /// Applies the stored icon name to the sprite; later changes to f_sIconName show only after
        /// Init is called again.
        /// </summary>
        public void Init()
        {
            _icon.spriteName = m_sIconName;
        }

        public string f_sIconName
        {
            get { return m_sIconName; }
            set { m_sIconName = value; }
        }
    }

}
