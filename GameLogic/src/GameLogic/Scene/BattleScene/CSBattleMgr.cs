/*
 * Runs one battle as a lazily created singleton. It owns the player team, the enemy team, a logic
 * tick manager and the pathfinding simulator, and forwards most requests to one of the two teams
 * picked by a bPlayer flag. InitBattleMgr, or the lighter LoginSceneInitBattleMgr, loads the
 * pathfinding graph and lightmaps, creates both teams and links each to the other, then builds
 * ground, buildings, neutral walls and monsters from the current field's config. Setting
 * f_bGameStart to true registers the tick manager with the global tick loop, and setting it to
 * false removes and resets it. Four neutral walls in m_lstNeutrality are paired by index, so when
 * one is taken its partner dies and a wall for the other team replaces it.
 */
using System;
using System.Collections.Generic;
using GameEngine.Tick;
using UnityEngine;
using Pathfinding.RVO;
using Pathfinding.Serialization;
using GameEngine.Pool;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.ConcretEntity.Building.Wall;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.MagicOp.MOP;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Scene.BattleScene.Tech;
using GameLogic.Scene.BattleScene.Team;
using BehaviorDesigner.Runtime.Tasks;
using GameLogic.SuperMan;
using GameLogic.Framework;
using GameLogic.Fb;
using GameLogic.Config.MultiLevelMatEffect;

using GameLogic.Engine.ActionLimit;
using GameLogic.UI.Demo2Scene.Guide;
using GameLogic.Gm;
using GameLogic.Scene;

namespace GameLogic.Scene.BattleScene
{
    /// <summary>
    /// The constructor is private, so the only instance is the one returned by f_instance.
    /// Everything except the tick manager is created by the Init methods, so members that reach
    /// into a team before InitBattleMgr or LoginSceneInitBattleMgr runs will hit a null team.
    /// </summary>
    class CSBattleMgr
    {
        #region 静态字段
        public static bool m_isBackgroundBlack = false;//请不要直接使用。作用：记录後景是否黑的，黑的时候是false。 [15-03-23 Editor] 
        public static bool m_isCameraExposure = false;// 请不要直接使用。作用：保存外网曝光的屏幕效果调节

        public static bool ms_bShowEnemyInfo = false;

        // PVP创建战场是否需要添加战斗英雄 2016/02/22
        private static bool ms_bCanAddSystemHero = false;
        /// <summary>
        /// The getter returns true only when the stored flag is set and
        /// CSSceneMgr.f_bPVPRefreshStyle is false, so in that refresh style it reads false even
        /// after true was assigned. The setter stores the raw value.
        /// </summary>
        public static bool f_bCanAddSystemHero
        {
            get
            {
                return ms_bCanAddSystemHero && !(CSSceneMgr.f_bPVPRefreshStyle);
            }
            set
            {
                ms_bCanAddSystemHero = value;
            }
        }

        // 战场将要添加的系统英雄的名字 2016/02/22
        private static string ms_sSystemHeroName = "";
        public static string f_sSystemHeroName
        {
            get
            {
                return ms_sSystemHeroName;
            }
            set
            {
                ms_sSystemHeroName = value;
            }
        }
        #endregion

        /// <summary>
        /// Kept in a field and reused by GetFloorHeight, which overwrites its graphMask on every
        /// call.
        /// </summary>
        private Pathfinding.NNConstraint m_nn = Pathfinding.NNConstraint.Default;

        private CSBattleMgr()
        {
            // The tick manager is created once per instance and reused across battles. Setting
            // f_bGameStart to false calls Reset on it between battles.
            m_tickMgr = new CSTickMgr();
        }

        private static CSBattleMgr ms_instance;

        private RVOSimulator m_rvoSimulator;//寻路用的模拟器    

        private Camera m_cam;       //摄像机

        private CSTeam m_playerTeam;    //玩家队伍     
        private CSTeam m_enemyTeam;     //敌人队伍     

        private CSTickMgr m_tickMgr;    //逻辑Tick

        private TextAsset m_textScene; //地图网格文件
        private LightProbes m_lightPro;    //灯光探针
        private Texture2D[] m_lightmapsTexture2D;   //灯光贴图  

        private GameObject m_goGround;  //地面  
        private GameObject m_objSceneEffect;   //场景特效

        private string m_sBattleAccountState; //战斗结算界面类型     

        private List<CSBaseSufferer> m_lstNeutrality;  //中间中立区域堡垒集合  
        /// <summary>
        /// Written through f_uObjCount, whose setter also forwards the count to CSDll2Unity.
        /// InitBattleMgr zeroes the field directly, so that reset is not forwarded.
        /// </summary>
        private int m_uObjCount;// 战场对象的个数

        /* Info: 战场休息逻辑
         * Date: [2015-11-24]
         */
        private bool m_bIsRestTime;         // 是否是休息时间
        private int m_uRestTime;            // 休息时间
        private int m_uCanRestTime;         // 休息时间间隔 
        private int m_uRestAddMp;           // 休息时增加的魔法值基值,加上队伍数
        private int m_uRestAddMpChange;     // 休息时增加的魔法值差值，魔法加上这个差值，队伍魔法加成会震动
        private bool m_bCanRestMove;        // 休息时是否可以移动

        /* Info: 休息状态技能逻辑
         * Date: [2015-11-25]
         */
        private string[] m_arrRestSpName;   // 组别


        private string m_sSceneModelName;//战场模型资源名        
        private string m_sGroundModelName;//战场底面模型资源名
        private string m_sSkyModelName; //战场天空模型资源名

        private bool m_bGameStart; //游戏开始
        private bool m_bAutoArmsBtn;    //是否采用全自动化的招兵按钮，PVE是true，PVP是false
        private bool m_bUseTechGM;

        private bool m_bGameOver;//游戏结束了

        // 是否播放过奖励动画
        private bool m_bAwardOver = false;

        /// <summary>
        /// Non-null while a reinforcement wave is running. CreateReinforceSoldier checks it so that
        /// a second tick is not registered while one is already active.
        /// </summary>
        CSTick m_tickReinforce = null;//增援部队特效间隔
        /// <summary>
        /// The x centre for paratroopers, computed once per wave by GetBattlePosX and set back to 0
        /// when the wave ends.
        /// </summary>
        float m_ReinforceX = 0f;
        int m_ReinforceNum = 0;//每波增援部队数量
        string m_ReinforceName;
        Vector3 m_ReinforcePos;
        Vector3 m_ReinforceScale;//特效在出生点的位置/缩放

        private string m_sHPBarSetState;//血条设置的方式
        #region 战机信息

        /// <summary>
        /// These write-only inputs must be set before initialisation. InitPathFinding reads the
        /// scene grid and lighting assets, and InitSceneGround and ShowFortBirth read the model
        /// names.
        /// </summary>
        public TextAsset f_textScene { set { m_textScene = value; } }
        public string f_sSceneModelName { set { m_sSceneModelName = value; } }
        public string f_sGroundModelName { set { m_sGroundModelName = value; } }
        public string f_sSkyModels { set { m_sSkyModelName = value; } }


        public LightProbes f_lightProe { set { m_lightPro = value; } }
        public Texture2D[] f_lightmapsTexture2D { set { m_lightmapsTexture2D = value; } }

        public List<CSBaseSufferer> f_lstNeutrality { get { return m_lstNeutrality; } }

        public bool f_bIsRestTime { get { return m_bIsRestTime; } set { m_bIsRestTime = value; } }
        public int f_uRestTime { get { return m_uRestTime; } }
        public int f_uCanRestTime { get { return m_uCanRestTime; } }
        public int f_uRestAddMp { get { return m_uRestAddMp; } }
        public int f_uRestAddMpChange { get { return m_uRestAddMpChange; } }

        // 是否使用了科技神魔了
        public bool f_bUseTechGM { get { return m_bUseTechGM; } set { m_bUseTechGM = value; } }
        public bool f_bCanRestMove { get { return m_bCanRestMove; } set { m_bCanRestMove = value; } }

        public string[] f_arrRestSpName { get { return m_arrRestSpName; } }
        /// <summary>
        /// Setting true also stops the soldier click guide's wireframe creation, while setting
        /// false only stores the flag. InitBattleMgr writes the field directly, so its reset has no
        /// side effect.
        /// </summary>
        public bool f_bGameOver
        {
            get { return m_bGameOver; }
            set
            {
                m_bGameOver = value;
                if (m_bGameOver)
                {
                    CSSoldierClickGuide.StopCreateWireFrame();
                }
            }
        }


        public bool f_bAwardOver { get { return m_bAwardOver; } set { m_bAwardOver = value; } }
        public string f_sBattleAccountState { get { return m_sBattleAccountState; } set { m_sBattleAccountState = value; } }
        #endregion
        /// <summary>
        /// For the fields "test" and "boss", the main camera's Animation is disabled and no scene
        /// effect is made. Every other field enables it and creates a "SceneEffect" object.
        /// Camera.main must carry an Animation component in both branches.
        /// </summary>
        public void CreateSceneEffect()
        {
            string m_sFieldId = CSSceneMgr.f_sCurFieldId;
            if (m_sFieldId == "test" || m_sFieldId == "boss")
            {
                Camera.main.GetComponent<Animation>().enabled = false;//关闭动画
            }
            else
            {
                Camera.main.GetComponent<Animation>().enabled = true;
                m_objSceneEffect = CSPrefabMgr.CreateGameObject("SceneEffect");
                m_objSceneEffect.transform.localPosition = m_objSceneEffect.transform.localPosition;
                m_objSceneEffect.transform.localRotation = m_objSceneEffect.transform.localRotation;
            }
        }

        /// <summary>
        /// Returns the scene effect to the pool when one was created; for the "test" and "boss"
        /// fields the field stays null and nothing happens.
        /// </summary>
        public void DestroySceneEffect()
        {
            if (m_objSceneEffect != null)
            {
                CSPoolManager.Despawn(m_objSceneEffect);
            }
        }

        /// <summary>
        /// Full battle setup. Order matters: the pathfinding graph is loaded first, then both teams
        /// are created and initialised against each other before ResetPVPRestSoldierNum and
        /// InitBuilding call into both of them. m_lstNeutrality must also exist before
        /// InitBuilding, because creating the neutral walls appends to it.
        /// </summary>
        public void InitBattleMgr()
        {
            CSStatFPS.Init();

            CSFbItemAward.ms_bHasGiveAward = false;

            m_bGameOver = false;
            m_bAwardOver = false;
            m_sBattleAccountState = null;
            m_cam = GameObject.FindGameObjectWithTag("HPCamera").GetComponent<Camera>();
            // A mask of 1 << 23 makes the HP camera render only layer 23.
            m_cam.cullingMask = 1 << 23;
            m_uObjCount = 0;

            InitPathFinding();
            // A fresh CSSuperMan is created and marked alive; it is not stored in a field of this
            // class.
            CSSuperMan sm = new CSSuperMan();
            sm.f_bIsDie = false;

            m_playerTeam = new CSTeam(true);
            m_enemyTeam = new CSTeam(false);
            m_playerTeam.Init(m_enemyTeam);
            m_enemyTeam.Init(m_playerTeam);

            ResetPVPRestSoldierNum();

            m_lstNeutrality = new List<CSBaseSufferer>();
            CreateSceneEffect();
            InitSceneGround();
            InitBuilding();
            CSBaseFortTech.ClearTechState();
            CSCreateSoliderPrefab.f_instance.CreateSoliderPrefab(CSSceneMgr.f_sCurFieldId);

            /* Info:休息式的战斗
             * Date: [2015-11-24]
             */
            m_bIsRestTime = false;
            // 中场休息时间
            this.m_uRestTime = CSBattleValueCfg.GetData("中场休息时间").f_uNum;
            // 休息时间间隔
            this.m_uCanRestTime = CSBattleValueCfg.GetData("中场休息间隔").f_uNum;
            // 每次休息增加魔法基值
            this.m_uRestAddMp = CSBattleValueCfg.GetData("中场增加魔法基值").f_uNum;
            // 每次休息增加魔法差值
            this.m_uRestAddMpChange = CSBattleValueCfg.GetData("中场增加魔法差值").f_uNum;

            // 中场休息状态的技能
            this.m_arrRestSpName = StrToArr(CSBattleStrValueCfg.GetData("中场休息表情").Value);
            // Cached once per setup from client data under the key "血条设置" and exposed through
            // f_sHPBarSetState.
            this.m_sHPBarSetState = I_Unity2Dll.RetClientDataInfo("血条设置");
        }

        /// <summary>
        /// Setup for the login scene. It loads pathfinding, teams and ground, but leaves the HP
        /// camera, game-over flags, scene effect and rest values untouched. Buildings, and the
        /// monsters InitBuilding spawns, are created only when uOpenShow is 1, and then in
        /// battle-show mode. Anti-aliasing is applied from the current effect complexity level in
        /// every case.
        /// </summary>
        public void LoginSceneInitBattleMgr(int uOpenShow)
        {
            InitPathFinding();
            CSSuperMan sm = new CSSuperMan();

            m_playerTeam = new CSTeam(true);
            m_enemyTeam = new CSTeam(false);
            m_playerTeam.Init(m_enemyTeam);
            m_enemyTeam.Init(m_playerTeam);



            m_lstNeutrality = new List<CSBaseSufferer>();

            InitSceneGround();
            if (uOpenShow == 1)
            {
                InitBuilding(true);
            }
            // 1C最低画面效果 -> 开启抗锯齿
            SCR_AntiAliasingSelection.SetAntiAliasing(CSMultiLevelMatEffect.f_CurEffectComplexLevel);

        }
        /// <summary>
        /// Clears and drops both teams. The null checks let it run twice or before any setup.
        /// Afterwards, members that dereference a team without a check will throw until one of the
        /// Init methods runs again.
        /// </summary>
        public void ClearBattleMgr()
        {
            if (m_playerTeam != null)
            {
                m_playerTeam.ClearTeam();
                m_playerTeam = null;
            }
            if (m_enemyTeam != null)
            {
                m_enemyTeam.ClearTeam();
                m_enemyTeam = null;
            }
        }


        #region 战场地图功能初始化
        /* Info: *****************************战场地图功能初始化（寻路、地图、战场元素、战场系统）***********************************
         * Date: [2015-6-8]
        // AI->战场地图功能初始化->战场地图初始化->场景地面初始化->建筑和城墙初始化->士兵系统初始化->战场特效初始化
        // AI->战场地图功能初始化->战场地图初始化
        // 战场寻路功能->战场模拟器（寻路功能的）->读取地图寻路文件，需要AstarPath中提供地面网格文件。 
        */
        private void InitPathFinding()
        {
            /* Info: 载入地图
             * Date: [2016-6-22]
             */
            CSPrefabMgr.CreateGameObject("APathFinding");

            /* Info: 模拟器(附近的单位检测范围)
             * Date: [2016-6-22]
             */
            GameObject goSimulator = CSPrefabMgr.CreateGameObject("RvoSimulator");

            // Exposed through f_rvoSimulator. The "RvoSimulator" prefab is expected to carry an
            // RVOSimulator component.
            m_rvoSimulator = goSimulator.GetComponent<RVOSimulator>(); // 获取 模拟器

            #region 资源加载

            // 设置光照探针
            LightmapSettings.lightProbes = m_lightPro;

            // 设置光照贴图
            LightmapData[] ldata = new LightmapData[LightmapSettings.lightmaps.Length];
            ldata = LightmapSettings.lightmaps;
            // Each supplied texture becomes the far lightmap of the scene lightmap at the same
            // index. The loop expects m_lightmapsTexture2D to have no more entries than the scene
            // has lightmaps, and to be non-null.
            for (int i = 0; i < m_lightmapsTexture2D.Length; ++i)
            {
                ldata[i].lightmapFar = m_lightmapsTexture2D[i];
            }
            LightmapSettings.lightmaps = ldata;

            #endregion
            // The work item deserialises the navigation graphs from the m_textScene bytes into the
            // active AstarPath data. If OpenDeserialize fails, the graphs are left as they are.
            // Returning true tells AstarPath the item finished in this single call.
            AstarPath.active.AddWorkItem(new AstarPath.AstarWorkItem(delegate (bool force)
            {
                AstarSerializer sr = new AstarSerializer(AstarPath.active.astarData);

                if (sr.OpenDeserialize(m_textScene.bytes))
                {
                    AstarPath.active.astarData.DeserializeGraphsPart(sr);
                    sr.CloseDeserialize();
                }
                return true;
            }));

            // Runs the queued work item now, so the graph exists before teams, buildings and
            // monsters that need pathfinding are created.
            AstarPath.active.FlushWorkItems();
        }

        // 战场场景（Ground）初始化
        private void InitSceneGround()
        {
            // The ground model becomes the root at the world origin, and the scene model is
            // parented under it so both move together.
            m_goGround = CSPrefabMgr.CreateGameObject(m_sGroundModelName);
            GameObject goEarth = CSPrefabMgr.CreateGameObject(m_sSceneModelName);
            goEarth.transform.parent = m_goGround.transform;
            m_goGround.transform.position = Vector3.zero;

            if (CSSceneMgr.ms_bDebug) { Debug.LogError("BattleMgr InitSceneGround 1：" + goEarth); }
        }
        #endregion
        #region 战场建筑模型及属性初始化
        /* Info: *****************************战场建筑模型及属性初始化**********************************************
         * Date: [2015-6-8]
        // AI->战场地图功能初始化->战场地图初始化->场景地面初始化->建筑和城墙初始化->士兵系统初始化->战场特效初始化
        // AI->战场建筑系统初始化
        */
        public Vector3 RetHaciendaPos()
        {
            return m_playerTeam.f_vecHaciendaPos;
        }

        private void ResetPVPRestSoldierNum()
        {
            m_playerTeam.ResetPVPRestSoldierNum();
            m_enemyTeam.ResetPVPRestSoldierNum();
        }


        /* Info: 加载战场建筑
         * Date: [2016-6-22]
         */
        /// <summary>  
        /// 战场建筑功能初始化功能  
        /// client和server通过确定的战场建筑功能互相寻找依赖的资源  
        /// </summary>  
        private void InitBuilding(bool bIsBattleShow = false)
        {
            //1加载表里的配置
            List<CSBattlefieldCfg> lstBF = CSBattlefieldCfg.GetData(CSSceneMgr.f_sCurFieldId);
            //2创建相应的建筑
            foreach (CSBattlefieldCfg b in lstBF)
            {
                //2-1   在pve创建建筑（城堡等）
                if (b.f_sBuildingName.Length != 0)  //表中有建筑
                {
                    if (b.f_sBuildingName == "堡垒")
                    {
                        //中间的堡垒
                        CreateNeutralityWalls(b.f_vec3Pos);
                    }
                    else
                    {
                        if (b.f_bIsPlayer)  //是我方建筑
                        {
                            m_playerTeam.CreateBuilding(b, bIsBattleShow);
                        }
                        else  //是敌方建筑
                        {
                            m_enemyTeam.CreateBuilding(b, bIsBattleShow);
                        }
                    }
                }
            }

            //2-2，创建神者中立小怪
            f_instance.InitMonster();
        }

        /// <summary>
        /// Builds two wall positions 6 units to either side of vecPos and 0.5 units off on z, with
        /// two walls stacked on each. Trace: i=0 gives the left/back spot for the enemy, i=1
        /// (i&gt;1 false) the same spot for the player, i=2 (i&gt;0) the right/forward spot for the
        /// enemy, and i=3 the right/forward spot for the player. With vecPos at the origin, the
        /// spots are (-6,0,-0.5) and (6,0,0.5). Even indices therefore belong to the enemy and odd
        /// ones to the player, which SetNeutrality relies on.
        /// </summary>
        private void CreateNeutralityWalls(Vector3 vecPos)
        {
            // Replaced on each call with two empty slots. CreateNeutralityWall fills slot 0 from
            // index 0 and slot 1 from index 3.
            CSWall.neutralWalls = new GameObject[2];
            GameObject[] goWall = new GameObject[4];
            CSWall[] cswallArray = new CSWall[4];
            for (int i = 0; i < 4; ++i)
            {
                if (i % 2 == 0)
                {
                    Vector3 pos1 = (i > 0) ? vecPos + 0.5f * Vector3.forward + 6f * Vector3.right : vecPos + 0.5f * Vector3.back + 6f * Vector3.left;
                    cswallArray[i] = CreateNeutralityWall(goWall[i], pos1, m_enemyTeam, i, true);
                }
                else
                {
                    Vector3 pos2 = (i > 1) ? vecPos + 0.5f * Vector3.forward + 6f * Vector3.right : vecPos + 0.5f * Vector3.back + 6f * Vector3.left;
                    cswallArray[i] = CreateNeutralityWall(goWall[i], pos2, f_playerTeam, i, true);
                }
            }
        }

        /// <summary>
        /// Creates one wall for the team at vecPos through CSPrefabMgr.CreateWall, records it in
        /// m_lstNeutrality at uIndex, and registers it as a floor member of the team with its mesh
        /// grid set up. The goWall argument is only a carrier for the out value inside this method,
        /// so the caller's variable is not changed.
        /// </summary>
        private CSWall CreateNeutralityWall(GameObject goWall, Vector3 vecPos, CSTeam team, int uIndex, bool bIsNeutrality = false)
        {
            CSWall midWall = CSPrefabMgr.CreateWall(out goWall, vecPos, null, team, -1, 30, 0);
            // During the first build the list grows from 0 to 4 in index order 0..3, so appending
            // puts each wall at its own index. Once four entries exist, a replacement from
            // SetNeutrality overwrites slot uIndex instead.
            if (m_lstNeutrality.Count == 4)
            {
                m_lstNeutrality[uIndex] = midWall;
            }
            else
            {
                m_lstNeutrality.Add(midWall);
            }


            // Replacement walls, called with bIsNeutrality at its default false, are activated at
            // once. Initial neutral walls keep the activation state CreateWall gives them.
            if (!bIsNeutrality)
            {
                goWall.SetActive(true);
            }
            else
            {
                // Only indices 0 and 3, one per position, get the extra "NeutralWall" model,
                // placed at the wall position and turned 90 degrees about y.
                if (uIndex == 0)
                {
                    GameObject neutralWall = CSPrefabMgr.CreateGameObject("NeutralWall");
                    neutralWall.transform.position = vecPos;
                    neutralWall.transform.Rotate(new Vector3(0, 90, 0));
                    CSWall.neutralWalls[0] = neutralWall;
                }
                else if (uIndex == 3)
                {
                    GameObject neutralWall = CSPrefabMgr.CreateGameObject("NeutralWall");
                    neutralWall.transform.position = vecPos;
                    neutralWall.transform.Rotate(new Vector3(0, 90, 0));
                    CSWall.neutralWalls[1] = neutralWall;
                }
            }

            // Adding the wall to the floor members and building its mesh info with an empty
            // overlap list makes it take part in the team's floor grid like other floor units.
            team.f_lstFloorMembers.Add(midWall);
            List<CSTeamMeshGridList> lstOverlag = new List<CSTeamMeshGridList>();
            midWall.InitMeshInfo(team.f_floorMeshGridList, lstOverlag);

            return midWall;
        }

        /// <summary>
        /// Creates the sky model when a sky model name is set, then plays the birth show on each
        /// team's fort that exists.
        /// </summary>
        public void ShowFortBirth()
        {
            if (m_sSkyModelName.Length != 0)
            {
                CSPrefabMgr.CreateGameObject(m_sSkyModelName);
            }
            if (m_playerTeam.f_fort != null)
            {
                m_playerTeam.f_fort.ShowFortBirth();
            }
            if (m_enemyTeam.f_fort != null)
            {
                m_enemyTeam.f_fort.ShowFortBirth();
            }
        }

        public void ShowFort()
        {
            if (m_playerTeam.f_fort != null)
            {
                m_playerTeam.f_fort.ShowFort();
            }
            if (m_enemyTeam.f_fort != null)
            {
                m_enemyTeam.f_fort.ShowFort();
            }
        }

        /// <summary>
        /// 初始化采集士兵
        /// </summary>
        public void InitCollect()
        {
            if (SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("初始农民") && (CSSceneMgr.f_sCurFieldId != "autoTest"))
            {
                string value = SCR_AccountDataMgr.f_dicUserFinalOwn["初始农民"];
                int uNum = (int)(CSTechnologyCfg.GetData(value).f_fValue);
                RecruitSoldiers("采矿兵", uNum, Vector3.zero);
            }
        }

        /// <summary>
        /// 初始化buff
        /// </summary>
        public void InitBuff()
        {
            m_playerTeam.InitBuff();
            m_enemyTeam.InitBuff();
        }

        /// <summary>  
        /// 战场怪物功能初始化功能  
        /// client和server通过确定的战场建筑功能互相寻找依赖的资源  
        /// </summary>  
        public void InitMonster()
        {
            //1加载表里的配置
            List<CSBattlefieldCfg> lstBF = CSBattlefieldCfg.GetData(CSSceneMgr.f_sCurFieldId);
            //2创建相应的怪物
            foreach (CSBattlefieldCfg b in lstBF)
            {
                if (b.f_sMonsterName.Length != 0)  //表中有怪物
                {
                    if (b.f_bIsPlayer)  //是英雄的怪物
                    {
                        m_playerTeam.CreateMonster(b);
                    }
                    else  //是敌方怪物
                    {
                        m_enemyTeam.CreateMonster(b);
                    }
                }
            }
        }

        /* Info: 重载死亡记录
         * Date: [2016-4-1]
         */
        public void ResetDeath(string sModelName, bool bPlayer)
        {
            // Picks the side's team and clears its death record for the model name.
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;
            team.ResetDeath(sModelName);
        }

        /// <summary>
        /// 获取敌人死亡数
        /// </summary>
        public List<string> RetEnemyDeath()
        {
            return m_enemyTeam.f_dictDeath;
        }

        /// <summary>
        /// 获取玩家打败的敌人数
        /// </summary>
        public int RetKillEnemyCount()
        {
            // Counts the entries in the enemy team's death list, the same list RetEnemyDeath
            // returns.
            return m_enemyTeam.f_dictDeath.Count;
        }

        #endregion

        #region 魔法系统
        /// <summary>
        /// 施放召唤魔法
        /// </summary>
        /// <returns></returns>
        public bool DoSkill(string sSkillName, bool bPlayer = true)
        {
            if (bPlayer)
            {
                if (m_playerTeam.f_fort != null)
                {
                    m_playerTeam.DoSkill(sSkillName);
                }
            }
            else
            {
                if (m_enemyTeam.f_fort != null)
                {
                    m_enemyTeam.DoSkill(sSkillName);
                }
            }

            return true;
        }

        /// <summary>
        /// Only the player side is handled. An enemy request, or a missing player team, returns
        /// false; otherwise the team's own result is returned.
        /// </summary>
        public bool DoPassiveSkill(string sSkillName, string sHeroName, bool bPlayer = true)
        {
            if (bPlayer)
            {
                if (m_playerTeam != null)
                {
                    return m_playerTeam.DoPassiveSkill(sSkillName, sHeroName);
                }
            }
            return false;
        }
        /// <summary>
        /// 兵种升级
        /// </summary>
        public void TechUpgrade(bool bPlayer = true)
        {
            if (bPlayer)
            {
                m_playerTeam.TechUpgrade();
            }
            else
            {
                m_enemyTeam.TechUpgrade();
            }

        }

        /// <summary>
        /// 和CSBaseTeam关联，批量招兵（有要塞招兵位置）
        /// </summary>
        /// <param name="sSoldierName">兵种名</param>
        /// <param name="uCount">招兵个数</param>
        /// <param name="pos">招兵位置</param>
        public List<CSCharacter> RecruitSoldiers(string sSoldierName, int uCount, Vector3 pos,
            bool bPlayer = true, bool bIsAddFortPos = true, bool bAddPopulation = true, bool bIsBattery = false, bool bRefreshWave = false, int uWaveIndex = 0,
            float fDataScale = 1.0f, bool bBattleShow = false, bool bShowSoldierName = false, bool bIsSkillSoldier = false)
        {
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;
            return team.RecruitSoldiers(sSoldierName, uCount, pos, bPlayer, bAddPopulation, bIsAddFortPos, bIsBattery, bRefreshWave, uWaveIndex, fDataScale, bBattleShow, bShowSoldierName, bIsSkillSoldier);
        }


        /// <summary>  
        /// 和CSBaseTeam关联，批量招兵（有要塞 召唤骷髅）  
        /// client和server通过确定的战场要塞功能互相寻找依赖的资源  
        /// </summary>  
        /// <param name="sSoldierName">兵种名</param>  
        /// <param name="uCount">招兵个数</param>  
        /// <param name="pos">招兵位置</param>  
        public CSCharacter RecruitSkeletonSoldiers(string sSoldierName, int uCount, Vector3 pos)
        {
            // Skeleton recruiting always goes to the player team, whatever side asks.
            return m_playerTeam.RecruitSkeletonSoliders(sSoldierName, uCount, pos);
        }

        /// <summary>
        /// 和CSBaseTeam关联，无限兵复制士兵功能
        /// </summary>
        /// <param name="sSoldierName">兵种名</param>  
        /// <param name="uCount">招兵个数</param>  
        /// <param name="pos">招兵位置</param>  
        public List<CSCharacter> RecruitFissionSoldiers(string sSoldierName, int uCount, Vector3 pos, bool bPlayer = true, bool bAddPopulation = true)
        {
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;
            return team.RecruitFissionSoldiers(sSoldierName, uCount, pos, bPlayer, bAddPopulation);
        }

        public CSCharacter RecruitDiggerSoldiers(string sSoldierName, int uCount, Vector3 pos, bool bPlayer = true)
        {
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;
            return team.RecruitDiggerSoldiers(sSoldierName, uCount, pos, bPlayer);
        }

        /// <summary>  
        /// 和CSBaseTeam关联，批量招兵（子弹要塞养育子弹士兵）  
        /// client和server通过确定的战场要塞功能互相寻找依赖的资源  
        /// </summary>  
        /// <param name="bullet">子弹</param>  
        public List<CSCharacter> RecruitSoldiers(CSBullet bullet)
        {
            // The side is taken from the bullet owner's f_bIsPlayer, so the bullet and its owner
            // must be set.
            bool bPlayer = bullet.owner.f_bIsPlayer;
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;
            return team.RecruitSoldiers(bullet);
        }

        /// <summary>  
        /// 和CSTeam关联，批量招(刷)怪物  
        /// client和server通过确定的战场要塞功能互相寻找依赖的资源  
        /// </summary>  
        /// <param name="sMonsterName">怪物名</param>  
        /// <param name="uCount">怪物个数</param>  
        /// <param name="pos">怪物位置</param>  
        public void RecruitMonsters(string sMonsterName, int uCount, Vector3 pos, bool bPlayer = true, GameObject parent = null)
        {
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;
            // Only the parent is passed by name. Any other optional parameters of the team method
            // keep their defaults.
            team.RecruitMonsters(sMonsterName, uCount, pos, parent: parent);
        }

        /// <summary>  
        /// 批量招(刷)单个怪物  
        /// </summary>  
        /// <param name="sMonsterName">怪物名</param>  
        /// <param name="pos">怪物位置</param>  
        public CSBaseSufferer RecruitSingleMonsters(string sMonsterName, Vector3 pos, bool bPlayer = true, GameObject parent = null)
        {
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;
            return team.RecruitSingleMonsters(sMonsterName, pos, parent: parent);
        }

        /// <summary>  
        /// 和CSBaseTeam关联，在没有要塞时批量招兵（如女神回收士兵）  
        /// client和server通过确定的战场要塞功能互相寻找依赖的资源  
        /// </summary>  
        /// <param name="SoliderName">兵种名</param>  
        /// <param name="uCount">招兵个数</param>  
        /// <param name="pos">招兵位置</param>  
        public void RecruitSoldiersWithoutFort(string SoliderName, int uCount, Vector3 pos, bool bPlayer = true)
        {
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;
            team.RecruitSoldiersWithoutFort(SoliderName, uCount, pos, bPlayer);
        }

        /// <summary>
        /// 检查是否够魔法值，如果够不扣除，不够提示
        /// </summary>
        /// <param name="uMP">魔法值</param>
        /// <returns></returns>
        public bool CheckFortMP(int uMP, bool bPlayer = true)
        {
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;
            return team.CheckFortMP(uMP);
        }
        /// <summary>
        /// 判断魔法是否足够
        /// </summary>
        /// <param name="uMP"></param>
        /// <param name="bPlayer"></param>
        /// <returns></returns>
        public bool IsHaveEnoughMP(int uMP, bool bPlayer = true, int uType = 1)
        {
            // Returns false when the team or its fort is missing. Otherwise the fort decides,
            // using the MP type passed in uType.
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;
            if (team == null)
            {
                return false;
            }
            else
            {
                if (team.f_fort != null)
                {
                    return team.f_fort.IsHaveEnoughMP(uMP, uType);
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// 使用要塞魔法值
        /// </summary>
        /// <param name="uMP"></param>
        /// <param name="bPlayer"></param>
        public void UseFortMP(int uMP, bool bPlayer = true, int uType = 1)
        {
            // No null checks are made, so the chosen team and its fort must exist.
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;
            team.f_fort.UseMP(uMP, uType);
        }

        /// <summary>
        /// 查询采集口是否是满负荷
        /// </summary>
        /// <param name="bPlayer"></param>
        /// <returns></returns>
        public bool ReturnIsMaxgather(bool bPlayer = true)
        {
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;
            return team.f_bMaxGatherNum;
        }
        /// <summary>
        /// 复位采集口已经采集数量为0
        /// </summary>
        /// <param name="bPlayer"></param>
        public void ReSetGatherNum(bool bPlayer = true)
        {
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;
            // Zeroing the collected count is the only reset done here; f_bMaxGatherNum is whatever
            // the team reports from its own state.
            team.f_uCurGatherNum = 0;
        }

        public void RefreshEmenyMP()
        {
            // Calls the enemy fort's UseMP with a cost of 0 and type 1. The enemy fort must exist.
            m_enemyTeam.f_fort.UseMP(0, 1);
        }

        //得到剩余HP         
        public float RetPlayerFortCurHp()
        {
            // The player fort must exist. The wall version below returns 0 when there is no wall.
            return m_playerTeam.f_fort.f_fFortHp;
        }

        public float RetPlayerWallCurHp()
        {
            if (m_playerTeam.f_wall != null)
            {
                return m_playerTeam.f_wall.f_fWallHp;
            }
            return 0;
        }
        #endregion
        #region 游戏结束
        /// <summary>
        /// 胜负已分，全部士兵停止移动和攻击
        /// </summary>
        public void GameOverStopSoliderAI(bool bResetPos = false)
        {
            m_enemyTeam.GameOverStopAI(bResetPos);
            m_playerTeam.GameOverStopAI(bResetPos);
            if (CSBattleMgr.f_instance.f_bGameOver && CSBattleMgr.f_instance.f_playerTeam.f_SuperMan != null)
            {
                CSSuperMan.ms_Instance.UnRegisterUpdate();
            }
        }

        public void RestSetSoldierMovePos()
        {
            m_enemyTeam.RestSetSoldierMovePos();
            m_playerTeam.RestSetSoldierMovePos();
        }

        public void RestCloseWall(bool bClose)
        {
            m_playerTeam.RestCloseWall(bClose);
            m_enemyTeam.RestCloseWall(bClose);
        }

        /// <summary>
        /// 设置是否激活休息表情
        /// </summary>
        public void SetRestSp(bool bActive)
        {
            m_playerTeam.SetRestSp(bActive);
            m_enemyTeam.SetRestSp(bActive);
        }
        /// <summary>
        /// 从游戏结束状态 -> 游戏继续，继续全部士兵的移动与攻击
        /// </summary>
        public void ReseumSoliderAI(bool bResetPos = false, bool bSetSuperHero = true)
        {
            m_enemyTeam.ReseumSoliderAI(bResetPos, true);
            m_playerTeam.ReseumSoliderAI(bResetPos, bSetSuperHero);
        }

        public void CameraHoming()
        {
            m_playerTeam.CameraHoming();
        }

        /// <summary>
        /// The chosen team's fort must exist.
        /// </summary>
        public void HideFort(bool bIsPlayer)
        {
            if (bIsPlayer)
            {
                m_playerTeam.f_fort.HideFort();
            }
            else
            {
                m_enemyTeam.f_fort.HideFort();
            }
        }
        #endregion

        #region 战场功能
        /// <summary>
        /// The instance is created on first access and kept. ClearBattleMgr clears the teams but
        /// does not drop the instance.
        /// </summary>
        public static CSBattleMgr f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSBattleMgr();
                }
                return ms_instance;
            }
        }

        /// <summary>
        /// The setter forwards the new count to CSDll2Unity.SetObjCount so the other side sees
        /// every change.
        /// </summary>
        public int f_uObjCount
        {
            set {
                m_uObjCount = value;
                CSDll2Unity.SetObjCount(m_uObjCount);
            }
            get { return m_uObjCount; }
        }

        /// <summary>
        /// 获取己方要塞最新位置
        /// </summary>
        /// <returns></returns>
        public Vector3 f_vec3PlayerFortPos
        {
            get
            {
                // The player fort must exist here, unlike the enemy version. A dead fort reports
                // the team's fort top position instead of its live position.
                if(m_playerTeam.f_fort.f_bIsDie)
                {
                    return m_playerTeam.f_vec3FortTopPos;
                }
                else
                {
                    return m_playerTeam.f_fort.f_position;
                }
            }
        }
        /// <summary>
        /// 获取敌方队伍要塞的最新位置
        /// </summary>
        /// <returns></returns>
        public Vector3 f_vec3EnemyFortPos
        {
            get
            {
                // Falls back to the team's fort top position both when the enemy fort is missing
                // and when it is dead.
                if (m_enemyTeam.f_fort!=null && !m_enemyTeam.f_fort.f_bIsDie)
                {
                    return m_enemyTeam.f_fort.f_position;
                }
                else
                {
                    return m_enemyTeam.f_vec3FortTopPos;
                }
            }
        }


        /// <summary>
        /// Turning on registers m_tickMgr with SCR_TickMgr so RegisterTick callbacks start running.
        /// Turning off unregisters it, resets it, and clears m_tickReinforce so the next
        /// reinforcement call registers a new tick.
        /// </summary>
        public bool f_bGameStart
        {
            set
            {
                m_bGameStart = value;
                if (m_bGameStart)
                {
                    SCR_TickMgr.RegisterTickMgr(m_tickMgr);
                }
                else
                {
                    SCR_TickMgr.RemoveTickMgr(m_tickMgr);
                    m_tickMgr.Reset();
                    m_tickReinforce = null;
                }
            }
            get
            {
                return m_bGameStart;
            }

        }

        //获取玩家队伍出生点（要塞）顶点坐标       
        public Vector3 f_vec3PlayerFortTopPos { get { return m_playerTeam.f_vec3FortTopPos; } }
        //获取敌方队伍出生点（要塞）顶点坐标       
        public Vector3 f_vec3EmenyFortTopPos { get { return m_enemyTeam.f_vec3FortTopPos; } }

        public Vector3 f_vec3PlayerFortRefresh01 { get { return m_playerTeam.f_vec3FortRefresh01; } }
        public Vector3 f_vec3PlayerFortRefresh02 { get { return m_playerTeam.f_vec3FortRefresh02; } }

        public Vector3 f_vec3EnemyFortRefresh01 { get { return m_enemyTeam.f_vec3FortRefresh01; } }
        public Vector3 f_vec3EnemyFortRefresh02 { get { return m_enemyTeam.f_vec3FortRefresh02; } }

        public CSTeam f_playerTeam { get { return m_playerTeam; } }
        public CSTeam f_enemyTeam { get { return m_enemyTeam; } }

        /// <summary>
        /// The award is shown only when bShowFbWin is set. m_bGameStart is cleared directly rather
        /// than through f_bGameStart, so the tick manager stays registered and its ticks keep
        /// running. Refreshing soldiers is then stopped and skill accounts are settled.
        /// </summary>
        public void BattleFinish(bool bSuc, bool bShowFbWin = true)
        {
            if (bShowFbWin)
            {
                CSFbItemAward.FbWinAward(bSuc);
            }
            GameOverStopSoliderAI();

            //游戏结束
            m_bGameStart = false;
            CSRefreshSoldiersMgr.instance.GameOverStopRefreshSoliders();
            CSBattleSkillMgr.f_instance.SkillAccounts();          
        }

        /// <summary>
        /// 获取当前人口
        /// </summary>
        /// <returns></returns>
        public int GetTeamPopulation(bool bIsPlayer)
        {
            if (bIsPlayer)
            {
                return m_playerTeam.f_uCurPopulation;
            }
            else
            {
                return m_enemyTeam.f_uCurPopulation;
            }
        }

        /// <summary>
        /// Returns 0 when the team or its fort is missing. The fort's current MP is truncated by
        /// the int cast, so 12.9 reads as 12.
        /// </summary>
        public int GetCurMP(bool bIsPlayer)
        {
            if (bIsPlayer)
            {
                if (m_playerTeam == null) { return 0; }
                if (m_playerTeam.f_fort != null)
                {
                    return (int)(m_playerTeam.f_fort.GetCurMP(0));
                }
            }
            else
            {
                if (m_enemyTeam == null) { return 0; }
                if (m_enemyTeam.f_fort != null)
                {
                    return (int)(m_enemyTeam.f_fort.GetCurMP(0));
                }
            }
            return 0;
        }
        /// <summary>
        /// 取出要塞的当前魔法机制等级
        /// </summary>
        /// <param name="bIsPlayer"></param>
        /// <returns></returns>
        public int GetEcomomyTechLevel(bool bIsPlayer)
        {
            if (bIsPlayer)
            {
                if (m_playerTeam.f_fort != null)
                {
                    return m_playerTeam.f_fort.f_uCurTechLevel;
                }
            }
            else
            {
                if (m_enemyTeam.f_fort != null)
                {
                    return m_enemyTeam.f_fort.f_uCurTechLevel;
                }
            }
            return 0;
        }
        public bool f_bAutoArmsBtn
        {
            set
            {
                m_bAutoArmsBtn = value;
            }
            get
            {
                return m_bAutoArmsBtn;
            }
        }


        public RVOSimulator f_rvoSimulator
        {
            get { return m_rvoSimulator; }
        }

        public Camera f_HPcam
        {
            get { return m_cam; }
        }

        /* Info: 血条设置的方式
         * Date: [2016-3-25]
         */
        public string f_sHPBarSetState
        {
            get { return m_sHPBarSetState; }
        }

        /* Info: 返回要塞升级的回复值。
         * Date: [2016-5-25]
         */
        public int RetFortUpgradeRecover(bool bIsPlayer)
        {
            // The value is the level's per-second recovery plus the level times its extra value,
            // both from the config row for that level. For example, level 2 with SecondRecover 5
            // and ExtraValue 3 gives 5 + 2 * 3 = 11. Without a fort the level is 0 and row 0 is
            // used.
            int uLevel = GetEcomomyTechLevel(bIsPlayer);
            int uValue = CSFortLevelRelationMagicCfg.GetData(uLevel).f_uSecondRecover + uLevel * CSFortLevelRelationMagicCfg.GetData(uLevel).f_uExtraValue;

            return uValue;
        }

        /* Info: 神魔加魔法值
         * Date: [2016-6-14]
         */
        public void GM_RecoverMP(int uNum)
        {
            if (m_playerTeam.f_fort != null)
            {
                m_playerTeam.f_fort.GM_RecoverMP(uNum);
            }
            // The result message is sent even when there is no player fort and no MP was added.
            string sMsg = "增加魔法值成功，增加数量" + uNum;
            SCR_GMTools.SetGMRetMsg(sMsg);
        }

        /// <summary>
        /// 获取要塞等级，返回1则是没有
        /// 目前要求设计 国王阵亡，敌军的小兵会攻击要塞，所以不能使用该接口
        /// </summary>
        /// <returns></returns>
        public float GetFortLevel(bool bIsPlayer)
        {
            // Starts at 1.0 and keeps it when the team or fort is missing or the fort is dead. A
            // result of 1 therefore cannot tell a level-1 fort from no fort.
            float fLevel = 1.0f;
            if (bIsPlayer)
            {
                if (m_playerTeam != null)
                {
                    if (m_playerTeam.f_fort != null)
                    {
                        if (!m_playerTeam.f_fort.f_bIsDie)
                        {
                            fLevel = m_playerTeam.f_fort.f_fFortLevel;
                        }
                    }
                }
            }
            else
            {
                if (m_enemyTeam != null)
                {
                    if (m_enemyTeam.f_fort != null)
                    {
                        if (!m_enemyTeam.f_fort.f_bIsDie)
                        {
                            fLevel = m_enemyTeam.f_fort.f_fFortLevel;
                        }
                    }
                }
            }
            return fLevel;
        }

        /// <summary>
        /// 消耗魔法值
        /// 不考虑血量
        /// </summary>
        /// <param name="uMp">魔法值</param>
        public void Unity2DllUseMP(int uMp)
        {
            // Only the player's live fort spends MP here; otherwise the call does nothing.
            if (m_playerTeam != null)
            {
                if (m_playerTeam.f_fort != null)
                {
                    if (!m_playerTeam.f_fort.f_bIsDie)
                    {
                        m_playerTeam.f_fort.Unity2DllUseMP(uMp);
                    }
                }
            }


        }
        /// <summary>
        /// 进行升级
        /// </summary>
        public bool FortUpgradeLevel(bool bPlayer = true)
        {
            if (bPlayer)
            {
                // The player side also needs the SCR_FortLevelTechMgr instance's object to be
                // active. When any condition fails for either side, the method returns true
                // without upgrading.
                if (m_playerTeam != null && m_playerTeam.f_fort != null && m_playerTeam.f_fort.f_bIsDie == false && SCR_FortLevelTechMgr.ms_instance.gameObject.activeSelf == true)
                {
                    return m_playerTeam.f_fort.UpgradeLevel();
                }                
            }
            else if (m_enemyTeam != null && m_enemyTeam.f_fort != null && m_enemyTeam.f_fort.f_bIsDie == false)
            {
                return m_enemyTeam.f_fort.UpgradeLevel();
            }
            return true;
        }
        /// <summary>
        /// 升级完成
        /// </summary>
        public void FortUpgradeFinish()
        {
            // Only the player's live fort is notified; the enemy counterpart is
            // EnemyFortUpgradeFinish.
            if (m_playerTeam != null)
            {
                if (m_playerTeam.f_fort != null)
                {
                    if (!m_playerTeam.f_fort.f_bIsDie)
                    {
                        m_playerTeam.f_fort.FortUpgradeFinish();
                    }
                }
            }
        }

        public void GMFortUpgrade()
        {
            if (m_playerTeam != null)
            {
                if (m_playerTeam.f_fort != null)
                {
                    if (!m_playerTeam.f_fort.f_bIsDie)
                    {
                        m_playerTeam.f_fort.GMFortUpgrade();
                    }
                }
            }
        }

        /// <summary>
        /// 向管理器内添加对象
        /// </summary>
        public CSTick RegisterTick(TickDelegate func, int uTickInterval)
        {
            // Registered callbacks run only while m_tickMgr is registered with SCR_TickMgr, that
            // is, after f_bGameStart is set to true. The interval is in the units CSTickMgr uses.
            return m_tickMgr.RegisterTick(func, uTickInterval);
        }

        public void UnRegisterTick(CSTick tick)
        {
            m_tickMgr.UnRegisterTick(tick);
        }

        #endregion
        #region 中立
        // 堡垒符合战场的统一管理方式，皆在CSBattleMgr变量中持有

        /// <summary>
        /// 设置中立区域
        /// </summary>
        public void SetNeutrality(CSBaseSufferer sufferer)
        {
            // Finds the sufferer among the first four neutral entries; m_lstNeutrality must hold
            // at least four. The pair is index i with i+1 for even i, and i with i-1 for odd i.
            // Even slots hold enemy walls, so losing one kills the player partner and puts a new
            // player wall in the odd slot at the lost wall's position, and the reverse for odd
            // slots. For example, index 2 kills index 3, nulls slot 2 and puts a player wall into
            // slot 3.
            int index = -1;
            for (int i = 0; i < 4; i++)
            {
                if (sufferer == m_lstNeutrality[i])
                {
                    index = i;
                }
            }
            // A sufferer that is not one of the four walls is logged and ignored.
            if (index == -1)
            {
                Debug.LogError("堡垒逻辑有错");
                return;
            }

            if (index % 2 == 0)
            {
                if (m_lstNeutrality[index + 1] != null)
                {
                    m_lstNeutrality[index + 1].Death(Vector3.zero, Vector3.zero, false, false, false);
                }

                // The taken slot is nulled before the replacement goes into the partner slot. The
                // list keeps four entries, so CreateNeutralityWall overwrites that slot rather
                // than appending.
                m_lstNeutrality[index] = null;
                GameObject goWall = null;
                CreateNeutralityWall(goWall, sufferer.f_position, m_playerTeam, index + 1);
            }
            else
            {
                if (m_lstNeutrality[index - 1] != null)
                {
                    m_lstNeutrality[index - 1].Death(Vector3.zero, Vector3.zero, false, false, false);
                }
                m_lstNeutrality[index] = null;
                GameObject goWall = null;
                CreateNeutralityWall(goWall, sufferer.f_position, m_enemyTeam, index - 1);
            }
        }

        #endregion

        #region 新手流程

        //获得Unity地板中点高度      
        public Vector3 GetFloorHeight(Vector3 vecPos)
        {
            // The nearest-position search is limited to the graph named "FloorGraph" through a
            // one-bit mask. If that graph has index 2, the mask is 4.
            int FloorGraph = (int)(AstarPath.active.GetGraphIndexByName("FloorGraph"));
            m_nn.graphMask = 1 << FloorGraph;
            return AstarPath.active.GetSuitGraphPostion(vecPos, m_nn);
        }
        //通知队伍的要塞进阶       
        public void UpCharacterProperty(bool bPlayer = true)
        {
            if (bPlayer)
            {
                m_playerTeam.f_bIsStudiedTech = true;
            }
            else
            {
                m_enemyTeam.f_bIsStudiedTech = true;
            }
        }

        public int GetTypeSoliderNum(bool bPlayer, string sType)
        {
            CSTeam team = bPlayer ? m_playerTeam : m_enemyTeam;

            return team.GetTypeSoliderNum(sType);
        }



        /// <summary>
        /// 堡垒被攻击的触发回调，受击和死亡的时候触发
        /// </summary>
        /// <param name="bPlayer"></param>
        /// <param name="callBack"></param>
        public void SetFortSufferCallBack(SufferCallBackDelegate callBack, bool bPlayer = false)
        {
            // The default side is the enemy. A missing fort means the callback is not set.
            CSTeam m_team = bPlayer ? m_playerTeam : m_enemyTeam;
            if (m_team.f_fort != null)
            {
                m_team.f_fort.SetSufferCallBack(callBack);
            }
        }

        public void SetWallSufferCallBack(SufferCallBackDelegate callBack, bool bPlayer = false)
        {
            CSTeam m_team = bPlayer ? m_playerTeam : m_enemyTeam;
            // The callback is set only on a wall that exists and is alive.
            if (m_team.f_wall != null && !m_team.f_wall.f_bIsDie)
            {
                m_team.f_wall.SetSufferCallBack(callBack);
            }
        }

        private void InitRoadSign()
        {
            // Both endpoints sit on the floor graph at z 8, below each fort's x. The span is cut
            // into six equal parts and signs go at the five inner points. For example, fort x
            // values 0 and 60 give a step of 10 and signs at x 10, 20, 30, 40 and 50.
            Vector3 start = GetFloorHeight(new Vector3(f_vec3PlayerFortPos.x, 0, 8));
            Vector3 end = GetFloorHeight(new Vector3(f_vec3EnemyFortPos.x, 0, 8));
            Vector3 v = (end - start).normalized;
            float dis = (end - start).magnitude / 6;
            for (int i = 1; i < 6; i++)
            {
                GameObject obj = CSPrefabMgr.CreateGameObject("RoadSign");
                Vector3 pos = start + i * dis * v;
                obj.transform.position = pos;
            }
        }

        /* Info: 注入服务器的战场类型字段
         * Date: [2016-7-7]
         */
        public string FieldType(string sFieldType = "")
        {
            // An empty argument means the current field id. A null argument stays null, since it
            // is not equal to "", so the lookup is skipped and "" is returned.
            string sType = "";
            sFieldType = sFieldType == "" ? CSSceneMgr.f_sCurFieldId : sFieldType;
            if (sFieldType != null)
            {
                sType = CSBattlefieldSceneCfg.GetData(sFieldType).f_sFieldType;
            }

            return sType;
        }

        /* Info: 字符串转为数组
         * Date: [2016-7-7]
         */
        public string[] StrToArr(string sHero)
        {
            // The first and last characters are dropped and the rest is split on commas, so
            // "(a,b)" gives ["a","b"]. The input needs at least two characters; "()" gives a
            // single empty string.
            string sRetHero = sHero.Substring(1, sHero.Length - 2);         // 移除 ‘（’ ‘）’
            string[] sValue = sRetHero.Split(',');                          // 按 ‘,’ 拆分
            return sValue;
        }

        public List<string> StrToList(string sValue)
        {

            List<string> lstArr = new List<string>();
            // An empty string gives an empty list, and a string without commas gives a one-item
            // list. Otherwise every comma-separated piece is kept, including empty ones, so "a,,b"
            // gives ["a","","b"]. The input must not be null.
            if (sValue == "")
            {
                return lstArr;
            }

            if (!sValue.Contains(","))
            {
                lstArr.Add(sValue);
                return lstArr;
            }

            string[] sArr = sValue.Split(',');                              // 按 ‘,’ 拆分
            for (int i = 0; i < sArr.Length; i++)
            {
                lstArr.Add(sArr[i]);
            }
            return lstArr;
        }
        #endregion


        /* Info: 设置休息逻辑
         * Date: [2015-11-24]
         */
        public void SetRest(bool bRest, bool bResetPos, bool bSetSuperHero = true)
        {
            // Rest start stops the AI (the super man keeps updating unless the game is over),
            // closes the walls and then sets the rest move positions. Rest end opens the walls
            // before resuming the AI.
            if (bRest)
            {
                GameOverStopSoliderAI(bResetPos);
                RestCloseWall(true);
                RestSetSoldierMovePos();
            }
            else
            {
                RestCloseWall(false);
                ReseumSoliderAI(bResetPos, bSetSuperHero);
            }
        }

        /* Info: 设置PVP休息后的士兵重设士兵的位置
         * Date: [2015-12-9]
         **/
        public void PVPSetRestPos()
        {
            m_playerTeam.PVPSetRestPos();
            m_enemyTeam.PVPSetRestPos();
        }

        /* Info: 注入增加魔法的接口
         * Date: [2016-3-30]
         */
        public void RecoverMP(int uMp)
        {
            // Both forts recover the same amount. The only difference is the last flag, which is
            // true for the player and false for the enemy.
            if (m_playerTeam.f_fort != null)
            {
                m_playerTeam.f_fort.RecoverMP(uMp, false, false, true);
            }
            if (m_enemyTeam.f_fort != null)
            {
                m_enemyTeam.f_fort.RecoverMP(uMp, false, false, false);
            }
        }


        /* Info: 增援部队
         * Date: [2016-6-23]
         */
        public void CreateReinforceSoldier(int uSoldierNumm, string p, Vector3 pos, Vector3 scale)
        {

            // Each call overwrites position, scale, count and name. A new tick with a 100 interval
            // is registered only when no wave is running, so a call during a wave changes the
            // remaining count and soldier type of that wave. The wave's x centre is computed only
            // at its start.
            m_ReinforcePos = pos;
            m_ReinforceScale = scale;


            m_ReinforceNum = uSoldierNumm;
            m_ReinforceName = p;
            if (m_tickReinforce == null)
            {
                m_ReinforceX = GetBattlePosX();
                m_tickReinforce = CSBattleMgr.f_instance.RegisterTick(CreateSoldier, 100);
            }
        }
        private void CreateSoldier()
        {
            // Spawns one paratrooper per tick. The soldier model is created from the soldier
            // config prefab, with a parachute child at the stored local position and scale.
            GameObject goParent = CSPrefabMgr.CreateCharacterModelObj(CSSoldierCfg.GetData(m_ReinforceName).prefabName, true);

            GameObject goParachute = CSPrefabMgr.CreateGameObject("Parachute");
            goParachute.transform.parent = goParent.transform;
            goParachute.transform.localPosition = m_ReinforcePos;
            goParachute.transform.localScale = m_ReinforceScale;

            // The model is placed at a random x within 1 unit of the wave centre, a height of 7
            // and a random z between -1.6 and 6.5. Its scale comes from config, its animation is
            // turned off, and it faces +x.
            float fRandomZ = UnityEngine.Random.Range(-1.6f, 6.5f);
            float fRandomX = UnityEngine.Random.Range(m_ReinforceX - 1.0f, m_ReinforceX + 1.0f);

            goParent.transform.localPosition = new Vector3(fRandomX, 7.0f, fRandomZ);
            goParent.transform.localScale = Vector3.one * CSResSoldierScaleCfg.GetData(m_ReinforceName).modelScale;
            goParent.animation.enabled = false;
            goParent.transform.forward = Vector3.right;

            // A "CallSoldierObj" object gets an SCR_Reinforce holding the soldier name, parachute
            // and model.
            SCR_Reinforce helicopter = CSPrefabMgr.CreateGameObject("CallSoldierObj").AddComponent<SCR_Reinforce>();
            helicopter.sHeroName = m_ReinforceName;
            helicopter.m_Parachute = goParachute;
            helicopter.m_Model = goParent;

            // The count drops by one per tick. When it reaches 0, the tick is unregistered and the
            // wave state is reset, so a request for 3 soldiers runs for three ticks.
            m_ReinforceNum--;
            if (m_ReinforceNum == 0)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickReinforce);
                m_tickReinforce = null;
                m_ReinforceX = 0;
            }
        }


        /// <summary>
        /// 获取战场上角色（士兵、要塞、围墙、建筑）的位置X,根据Build取得最右位置，从而确定增援部队位置。
        /// </summary>
        /// <returns></returns>
        private float GetBattlePosX()
        {
            // Takes the largest x among the player team's floor, gather, sky and under members.
            List<List<CSBaseSufferer>> lstAllRolePos = new List<List<CSBaseSufferer>>();
            List<CSBaseSufferer> test1 = f_instance.f_playerTeam.f_lstFloorMembers;
            List<CSBaseSufferer> test2 = f_instance.f_playerTeam.f_lstGatherMembers;
            List<CSBaseSufferer> test3 = f_instance.f_playerTeam.f_lstSkyMembers;
            List<CSBaseSufferer> test4 = f_instance.f_playerTeam.f_lstUnderMembers;
            lstAllRolePos.Add(test1);
            lstAllRolePos.Add(test2);
            lstAllRolePos.Add(test3);
            lstAllRolePos.Add(test4);

            float positionX = float.MinValue;
            for (int i = 0; i < lstAllRolePos.Count; i++)
            {
                for (int j = 0; j < lstAllRolePos[i].Count; j++)
                {
                    if (lstAllRolePos[i][j].f_position.x > positionX)
                    {
                        positionX = lstAllRolePos[i][j].f_position.x;
                    }
                }
            }

            // With no members, float.MinValue is still set and the fort's x plus its radius plus 1
            // is used instead. For example, a fort at x -20 with radius 3 gives -16. With no fort
            // either, the result is 0.
            if (positionX == float.MinValue)
            {
                CSFort fort = f_instance.f_playerTeam.f_fort;
                if (fort != null)
                {
                    positionX = fort.f_position.x + fort.f_fRadius + 1.0f;
                }
                else
                {
                    return 0;
                }
            }
            return positionX;
        }

        public bool f_bIsWin
        {
            get { return m_bIsWin; }
            set { m_bIsWin = value; }
        }
        private bool m_bIsWin = false;

        public void DoUpgrade(float fTime)
        {
        }


        public void EnemyFortUpgradeFinish()
        {
        }

        /* Info:设置战场上限，用来控制初期模式用的。每当有角色创建后，就调用该接口。
         * Date: [2016-8-25]
         */
        public void SetActionLimit()
        {
            if (f_playerTeam == null || f_enemyTeam == null)
            {
                return;
            }

            // Adds both teams' soldier counts, clamps a negative total to 0 and reports it under
            // "小兵个数". It is meant to be called after each character is created.
            int uMaxNum = f_playerTeam.f_uSoldierNum + f_enemyTeam.f_uSoldierNum;
            if (uMaxNum < 0)
            {
                uMaxNum = 0;
            }
            CSActionLimitMgr.CheckActionLimit("小兵个数", uMaxNum);
        }
    }
}
