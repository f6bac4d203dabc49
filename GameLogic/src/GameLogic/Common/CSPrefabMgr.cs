/*
 * Builds game objects for characters, monsters, bullets, effects, buildings and walls from
 * registered prefabs, through one lazily created singleton. The Add*Prefab methods route each
 * prefab by its preallocation count: zero or more puts it in a pool held by CSPoolManager, and a
 * negative count keeps it in a local dictionary for direct cloning. The private Create methods try
 * that dictionary first and fall back to the pool. The public static Create methods then place and
 * scale the result and attach behaviour scripts to it. ClearDicPrefabs empties the local
 * registries.
 */
using System;
using System.Collections.Generic;


using UnityEngine;
using Object = UnityEngine.Object;
using GameEngine.Pool;
using GameEngine;
using GameLogic.Scene.BattleScene;
using GameLogic.ConcretEntity;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.ConcretEntity.Building.Building;
using GameLogic.ConcretEntity.Building.Mine;
using GameLogic.ConcretEntity.Building.Wall;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.ConcretEntity.Effect;
using GameLogic.ConcretEntity.Monster;
using GameLogic.InitData;
using GameLogic.Fight.MagicEffect;
using GameLogic.Config;

namespace GameLogic.Common
{
    class CSPrefabMgr
    {
        /// <summary>
        /// Static, so once Init has run it returns early for the rest of the process.
        /// ClearDicPrefabs does not reset it.
        /// </summary>
        private static bool ms_bInitialized = false;       
        private static CSPrefabMgr ms_instance;
        /// <summary>
        /// Holds prefabs registered with a negative preallocation count. Each request clones them
        /// with Object.Instantiate instead of spawning from a pool.
        /// </summary>
        private Dictionary<string, GameObject> m_dictPrefabs;
        /// <summary>
        /// Character model prefabs. These are also pooled, but CreateCharacterModelObj always
        /// clones from this dictionary.
        /// </summary>
        private Dictionary<string, GameObject> m_dictCharacterModelobjPrefabs;
        /// <summary>
        /// Records only pooled prefabs whose preallocation count is above zero. It is exposed
        /// unchanged through f_dicInitPrefabsCount.
        /// </summary>
        private Dictionary<string, int> m_dicInitPrefabsCount;

        private CSPrefabMgr()
        {
            m_dictPrefabs = new Dictionary<string, GameObject>();
            m_dicInitPrefabsCount = new Dictionary<string, int>();
            m_dictCharacterModelobjPrefabs = new Dictionary<string, GameObject>();
        }

        public void Init()
        {
            if (ms_bInitialized)
            {
                return;
            }

            // Scene setup through SCR_GameMain runs only on the first call.
            SCR_GameMain.f_instance.SceneInit();
            ms_bInitialized = true;
        }
        public void AddEffect(GameObject obj, string sPrefabName, SCR_MagicEffect.AddEffectCallBackDelegate calBack)
        {
            // SCR_MagicEffect is added only when missing, so repeated calls on the same object
            // keep a single component.
            if (obj.GetComponent<SCR_MagicEffect>() == null)
            {
                obj.AddComponent<SCR_MagicEffect>();
            }
            SCR_MagicEffect.AddMagicEffect(obj, sPrefabName, calBack);
        }

        public void AddAudioPrefab(GameObject obj, string sPrefabName, int iLimit, int uPreAlloc)
        {
            // Example: uPreAlloc 3 pools the prefab and records 3, 0 pools it without a record,
            // and -1 keeps it for direct cloning. Dictionary.Add throws when the same name is
            // registered twice in either branch.
            if (uPreAlloc > -1)
            {
                if (uPreAlloc > 0)
                {
                    m_dicInitPrefabsCount.Add(sPrefabName, uPreAlloc);
                }
                CSPoolManager.f_instance.AddPrefabPool(new CSAudioPool(obj, sPrefabName, iLimit, uPreAlloc));
            }
            else
            {
                m_dictPrefabs.Add(sPrefabName, obj);
            }
        }

        public void AddEffectPrefab(GameObject obj, string sPrefabName, int iLimit, int uPreAlloc, string sChangeLimit)
        {
            if (uPreAlloc > -1)
            {
                if (uPreAlloc > 0)
                {
                    m_dicInitPrefabsCount.Add(sPrefabName, uPreAlloc);
                }
                // Uses the same routing as AddAudioPrefab; only the effect pool also receives
                // sChangeLimit.
                CSPoolManager.f_instance.AddPrefabPool(new CSParticleEffectPrefabPool(obj, sPrefabName, iLimit, uPreAlloc, sChangeLimit));
            }
            else
            {
                m_dictPrefabs.Add(sPrefabName, obj);
            }
        }

        public void AddCharacterPrefab(GameObject obj, string sPrefabName , int uPreAlloc)
        {
            // Registers both a pool and a direct-clone entry under one name, with no check on the
            // preallocation count.
            CSPoolManager.f_instance.AddPrefabPool(new CSCharacterPrefabPool(obj, sPrefabName,uPreAlloc));
            m_dictCharacterModelobjPrefabs.Add(sPrefabName, obj);
        }

        public void AddPrefab(GameObject obj, string sPrefabName, int iLimit, int uPreAlloc)
        {
            if (uPreAlloc > -1)
            {
                if (uPreAlloc > 0)
                {
                    m_dicInitPrefabsCount.Add(sPrefabName, uPreAlloc);
                }
                // Plain prefabs pass an empty string where effect pools take a change limit.
                CSPoolManager.f_instance.AddPrefabPool(new CSPrefabPool(obj, sPrefabName, iLimit, uPreAlloc, ""));
            }
            else
            {
                m_dictPrefabs.Add(sPrefabName, obj);
            }
        }

        /// <summary>
        /// 清除闲置预设字典中的数据
        /// </summary>
        public void ClearDicPrefabs()
        {
            
            // Pools already handed to CSPoolManager are left as they are.
            m_dictCharacterModelobjPrefabs.Clear();
            m_dictPrefabs.Clear();
            m_dicInitPrefabsCount.Clear();
        }

        /// <summary>
        /// 从闲置预设字典中创建物体
        /// </summary>
        /// <param name="sPrefabName"></param>
        /// <returns></returns>
        private UnityEngine.GameObject CreateObject(string sPrefabName)
        {
            // A direct-clone entry takes precedence over a pool of the same name.
            if (m_dictPrefabs.ContainsKey(sPrefabName))
            {                
                return Object.Instantiate(m_dictPrefabs[sPrefabName]) as GameObject;
            }

            // 调用对象池
            GameObject mObject = CSPoolManager.Spawn(sPrefabName);

            // If the pool yields nothing and the config preallocation for this name is -2, the
            // prefab is loaded from its Resources path and cloned on every call. Any other miss
            // returns null to the caller.
            if (mObject == null && CSPrefabCfg.GetData(sPrefabName).f_uPreAlloc == -2)
            {
                Object prefab = Resources.Load(CSPrefabCfg.GetData(sPrefabName).f_sResPath, typeof(GameObject));  
                mObject = Object.Instantiate( prefab ) as GameObject;
            }
                
            return mObject;
        }

        /// <summary>
        /// 从闲置预设字典中创建物体
        /// </summary>
        /// <param name="sPrefabName"></param>
        /// <returns></returns>
        private UnityEngine.GameObject CreateEffectObject(string sPrefabName)
        {
            if (m_dictPrefabs.ContainsKey(sPrefabName))
            {
                // Direct-clone effects are wrapped. A new empty controller named after the prefab
                // becomes the clone's parent, and the clone is renamed "Effect" and given an
                // SCR_Effect initialised with the controller.
                string sEffectName = m_dictPrefabs[sPrefabName].name;
                UnityEngine.GameObject goEffectController = new UnityEngine.GameObject(sEffectName);

                // Debug bookkeeping: while ms_bShowEffectName is set, each effect name is logged
                // only once.
                if (CSEffectControler.ms_bShowEffectName && !CSEffectControler.ms_lstEffect.Contains(sEffectName))
                {
                    CSEffectControler.ms_lstEffect.Add(sEffectName);
                    Debug.Log(sEffectName);
                }

                UnityEngine.GameObject goEffect = Object.Instantiate(m_dictPrefabs[sPrefabName]) as GameObject;

                SCR_Effect effect = goEffect.AddComponent<SCR_Effect>();
                goEffect.name = "Effect";
                goEffect.transform.parent = goEffectController.transform;
                goEffect.transform.localPosition = Vector3.zero;
                effect.Init(goEffectController);

                // Controllers are collected for particle counting only while ms_bShowParticleNum
                // is set.
                if (CSEffectControler.ms_bShowParticleNum && !CSEffectControler.ms_lstParticleEffect.Contains(goEffectController))
                {
                    CSEffectControler.ms_lstParticleEffect.Add(goEffectController);
                }
				
				return goEffectController;
            }
            else
            {
                // 调用对象池
                return CSPoolManager.Spawn(sPrefabName);
            }
        }


        /// <summary>
        /// 生成人物士兵模型
        /// </summary>
        /// <param name="sPrefabName"></param>
        /// <param name="bIsPlayer"></param>
        /// <returns></returns>
        private GameObject CreateCharacterModelGameObject(string sPrefabName ,bool bIsPlayer)
        {
            // The indexer requires the name to have been registered through AddCharacterPrefab.
            GameObject obj = Object.Instantiate(m_dictCharacterModelobjPrefabs[sPrefabName]) as GameObject;
            // Names containing "G" keep the prefab's own materials; all other names get
            // side-specific materials.
            if (!sPrefabName.Contains("G"))
            {
                SetTextureOnRenderer(obj, bIsPlayer);
            }
            return obj;
        }


        /// <summary>
        /// 设定模型材质
        /// </summary>
        /// <param name="gobj"></param>
        /// <param name="bIsPlayer"></param>
        private void SetTextureOnRenderer(GameObject gobj, bool bIsPlayer)
        {

            // 设定模型默认材质
            if (gobj.GetComponentsInChildren<SkinnedMeshRenderer>() != null)
            {
                // Every skinned and plain mesh renderer under the model gets the player or enemy
                // material via SCR_Character.SetMaterial.
                SkinnedMeshRenderer[] meshRenderers = gobj.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (SkinnedMeshRenderer child in meshRenderers)
                { 
                    SCR_Character.SetMaterial(bIsPlayer, child, true, "", false);
                }                
            }
            if (gobj.GetComponentsInChildren<MeshRenderer>() != null)
            {
                foreach (MeshRenderer child in gobj.GetComponentsInChildren<MeshRenderer>())
                {
                    SCR_Character.SetMaterial(bIsPlayer, child, true, "", false);
                }  
            }

        }

        public static UnityEngine.GameObject CreateGameObject(string sPrefabName)
        {
            GameObject goObj = f_instance.CreateObject(sPrefabName);
            return goObj;
        }

        #region 个体类  生成
        public static CSCharacter CreateCharacter(string sPrefabName,bool isPlayer, bool bShowSoldierName = false, string sSoldierName = null)
        {
            GameObject goObj = f_instance.CreateObject(sPrefabName);

            if (bShowSoldierName)
            {
                goObj.name = sSoldierName;
            }

            // LookAt takes a world point, so the object turns toward (1,0,0) for the player side
            // and toward (-1,0,0) otherwise.
            if (isPlayer)
            {
                goObj.transform.LookAt(Vector3.right);
            }
            else
            {
                goObj.transform.LookAt(Vector3.left);
            }

            // The spawned object must already carry SCR_Character, because, unlike with monsters,
            // none is added here.
            SCR_Character scr = goObj.GetComponent<SCR_Character>();

            return scr.f_character;
        }

        public static CSMonster CreateMonster(string sPrefabName, float fAngle)
        {
            GameObject goObj = f_instance.CreateObject(sPrefabName);

            SCR_Monster scr = goObj.GetComponent<SCR_Monster>();

            // A pooled object already has SCR_Monster; Init runs on every spawn for the new angle.
            if (scr == null)
            {
                scr = goObj.AddComponent<SCR_Monster>();
            }
            scr.Init(fAngle,sPrefabName);

            return scr.f_Monster;
        }

        public static GameObject CreateCharacterModelObj(string sPrefabName ,bool bIsPlayer)
        {
            GameObject goObj = f_instance.CreateCharacterModelGameObject(sPrefabName, bIsPlayer);
            return goObj;
        }

        public static GameObject CreateCharacterCardObj(string sPrefabName)
        {
            GameObject goObj = f_instance.CreateObject(sPrefabName);
            return goObj;
        }

        public static IBullet CreateBullet(string sPrefabName , out GameObject createObj ,float fScale = 1f)
        {
            createObj = f_instance.CreateObject(sPrefabName);
            if (createObj == null)
            {
                // If no prefab resolves, the method returns null and createObj is also null.
                return null;
            }
            SCR_Bullet scr;
 
            // Scale is multiplied only when SCR_Bullet is first added, so a reused pooled bullet
            // keeps its earlier scale. With fScale 2, a scale-1 prefab becomes 2 once and stays 2
            // on later spawns, not 4.
            if (createObj.GetComponent<SCR_Bullet>() == null)
            {
                scr = createObj.AddComponent<SCR_Bullet>();
                createObj.transform.localScale = createObj.transform.localScale * fScale;
            }
            else
            {
                scr  = createObj.GetComponent<SCR_Bullet>();
            }          
            return scr;
        }

        public static SCR_Effect CreateParticleEffectPrefab(string sPrefabName)
        {
            GameObject createObj = f_instance.CreateEffectObject(sPrefabName);
            if (createObj == null)
            {
                return null;
            }

            /// 特效控制物体下拥有一级子物体，子物体上挂有特效脚本
            SCR_Effect scr = createObj.transform.GetChild(0).GetComponent<SCR_Effect>();
            return scr;
        }

        public static UnityEngine.GameObject CreateBulletEffect(string sModelName, string sPrefabName, Vector3 pos, float fDestoryTime, float fScale = 1f, bool bIsBind = false, GameObject goBone = null)
        {
            GameObject hitEffect = f_instance.CreateObject(sPrefabName);
            if (hitEffect == null)
            {
                return hitEffect;
            }


            // When bIsBind is set, the bone parenting below resets localPosition to zero, which
            // replaces pos.
            hitEffect.transform.position = pos;

            if (bIsBind)
            {
                // goBone is required when bIsBind is true. The effect then copies the bone's
                // rotation and sits at the bone's origin.
                hitEffect.transform.parent = goBone.transform;
                hitEffect.transform.rotation = goBone.transform.rotation;
                // 设置相对坐标为0
                hitEffect.transform.localPosition = new Vector3(0, 0, 0);
            }

            ParticleSystem ps = hitEffect.GetComponentInChildren<ParticleSystem>();
            if (ps)
            {
                // The final size is the configured size times fScale; for example, a configured
                // 0.5 with fScale 2 gives 1.
                float fSize = CSSqlEffectInitData.GetInitSize(sModelName, sPrefabName, ps.startSize);
                ps.startSize = fSize * fScale;
            }

            // Activated before returning, whether it came from the pool or from a fresh clone.
            hitEffect.SetActive(true);

            return hitEffect;
        }

        public static void CreateTailEffect(string sPrefabName, Vector3 pos, float fDestoryTime, float fScale = 1f, bool bIsBind = false, GameObject goBone = null)
        {
            GameObject hitEffect = f_instance.CreateObject(sPrefabName);
            if (hitEffect == null)
            {
                return;
            }

            if (bIsBind)
            {
                // goBone is required when bIsBind is true.
                hitEffect.transform.parent = goBone.transform;
            }

            // Local position is zeroed and scale set to fScale whether or not the effect was
            // bound. Without a bone, this is relative to whatever parent the object already has.
            hitEffect.transform.localPosition = new Vector3(0, 0, 0);
            hitEffect.transform.localScale = Vector3.one * fScale;
        }

        public static CSFort CreateFort(CSTeam team,string sBuildingName, Vector3 pos , float fAngle ,int iDir , bool bIsBattleShow = false)
        {
            // The building config maps the building name to the prefab name used for spawning.
            CSBuildingCfg cfg = CSBuildingCfg.GetData(sBuildingName);
            string sPrefabName = cfg.f_sPrefabName;
            GameObject goObj   = f_instance.CreateObject(sPrefabName);
            goObj.transform.position = pos;
            goObj.transform.localScale = new Vector3(goObj.transform.localScale.x, goObj.transform.localScale.y, goObj.transform.localScale.z);
            // A new SCR_Fort is added on each call, and Init receives the team, angle, name and
            // battle-show flag.
            SCR_Fort scr       = goObj.AddComponent<SCR_Fort>();
            scr.Init(team,fAngle,sBuildingName ,bIsBattleShow);
            return scr.fort;
        }

        public static CSBuilding CreateBuilding(string sBuildingName, Vector3 pos)
        {
            CSBuildingCfg cfg = CSBuildingCfg.GetData(sBuildingName);
            string sPrefabName = cfg.f_sPrefabName;
            GameObject goObj = f_instance.CreateObject(sPrefabName);
            goObj.transform.position = pos;
            // Buildings and mines take a uniform scale from config; for example, f_fModelScale 1.5
            // gives (1.5, 1.5, 1.5).
            goObj.transform.localScale = Vector3.one * cfg.f_fModelScale;
            SCR_Building scr = goObj.AddComponent<SCR_Building>();
            return scr.f_building;
        }

        public static CSMine CreateMine(string sMineName, Vector3 pos)
        {
            CSBuildingCfg cfg = CSBuildingCfg.GetData(sMineName);
            string sPrefabName = cfg.f_sPrefabName;
            GameObject goObj = f_instance.CreateObject(sPrefabName);
            goObj.transform.position = pos;
            goObj.transform.localScale = Vector3.one * cfg.f_fModelScale;
            SCR_Mine scr = goObj.AddComponent<SCR_Mine>();
            return scr.f_mine;
        }

        public static CSWall CreateWall(out GameObject goWall, Vector3 pos, Transform parent, CSTeam team,
            float fAngle = -1f, float fAngleChange = 30f, int uState = 0)
        {
            //墙体的根节点
            goWall = new GameObject("Wall");
            // The wall is built under parent first, so the optional rotation of parent below
            // carries the wall with it. It is detached at the end.
            goWall.transform.parent = parent;
            goWall.transform.position = pos;

            //墙体的模型节点
            GameObject goWallModel = new GameObject("WallModel");
            SCR_Wall scrWall = goWall.AddComponent<SCR_Wall>();

            goWallModel.transform.parent = goWall.transform;
            // The model sits 1.77 units behind the root, so rotating the root swings the model
            // around that offset.
            goWallModel.transform.localPosition = Vector3.back * 1.77f;

            string wallName = team.f_bIsPlayer ? "Wall" : "EnemyWall";

            // The prefab is chosen by side, "Wall" for the player team and "EnemyWall" otherwise,
            // and fetched through the same pool-or-clone path.
            GameObject goWallPrefab = CreateGameObject(wallName);
            goWallPrefab.transform.parent = goWallModel.transform;
            goWallPrefab.transform.localPosition = Vector3.zero;

            // A "Title" child of the wall prefab is moved up to hang directly under the root
            // rather than under the offset model.
            Transform goWallTitle = goWallPrefab.transform.FindChild("Title");

            if (goWallTitle != null)
            {
                goWallTitle.transform.parent = goWall.transform;
            }

            string wallCollideName = team.f_bIsPlayer ? "PlayerWallCollide" : "EnemyWallCollide";

            GameObject goWallCollidePrefab = CreateGameObject(wallCollideName);
            // The collision object stays inactive during assembly and is switched on just before
            // returning.
            goWallCollidePrefab.SetActive(false);

            goWallCollidePrefab.transform.parent = goWall.transform;
            goWallCollidePrefab.transform.localPosition = Vector3.zero;

            //旋转
            goWall.transform.forward = team.f_bIsPlayer ? Vector3.right : Vector3.left;

            CSWall csWall;
            // With the default -1, forward alone sets the facing, and InitWall gets true and
            // uState. With an angle, the root gets yaw fAngleChange and parent is turned to
            // fAngle, which turns the still-attached wall with it. InitWall then gets false and
            // state 0.
            if (fAngle != -1f)
            {
                goWall.transform.eulerAngles = new Vector3(0f, fAngleChange, 0f);
                parent.eulerAngles = new Vector3(0f, fAngle, 0f);
                csWall = scrWall.InitWall(team, false, 0);
            }
            else
            {
                csWall = scrWall.InitWall(team, true, uState);
            }

            // Detaching keeps the world position and rotation gained from parent, and the scale is
            // then reset to one.
            goWall.transform.parent = null;
            goWall.transform.localScale = Vector3.one;
            goWallCollidePrefab.SetActive(true);
            // The wall is returned inactive, so the caller must activate goWall.
            goWall.SetActive(false);
            return csWall;
        }



        #endregion 个体类  生成

        /// <summary>
        /// Created on first access; the constructor only allocates the three dictionaries.
        /// </summary>
        public static CSPrefabMgr f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSPrefabMgr();
                }
                return ms_instance;
            }
        }

        public Dictionary<string, int> f_dicInitPrefabsCount
        {
            // Returns the live dictionary, so callers see later registrations and the effect of
            // ClearDicPrefabs.
            get { return m_dicInitPrefabsCount; }
        }

    }
}
