/*
 * Spawns soldiers with a short arc animation: a model leaves a given start position, flies to a
 * computed landing point in a fixed time, and then a real soldier is recruited there or handed to
 * a reinforcement operation for a parachute drop. Static entry points check population, a player
 * cooldown, pause state and fort MP before creating one or several instances; an active counsellor
 * entry can waive the MP. Each instance picks its landing point in Init through PlayFlash, which
 * chooses among three placement routines, registers with the update manager and advances the arc
 * in OnUpdate until it lands. Landing Z values come from per-side pools keyed by an X offset; all
 * instances share these pools and refill them when empty.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Scene.BattleScene.Update;

using GameLogic.Config;

using GameLogic.Common;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;
using GameLogic.InitData;
using GameLogic.Item.Counsellor;
using GameLogic.Guide;
using GameLogic.Fight.MagicOp.MOP;

namespace GameLogic.Scene.BattleScene.RefreshSoldiers.PlayerRefreshSoldiers
{
    /// <summary>
    /// Each instance drives one soldier's flight and should be initialized only once, because
    /// PlayFlash scales m_fSpeedX in place.
    /// </summary>
    internal class CSParabolicRefreshSoldiers : IUpdateObserver
    {

        /// <summary>
        /// Static field initializers run before this body, so these are the values in effect; the X
        /// jitter width for landing points is read from battle value config once, when the type is
        /// first used.
        /// </summary>
        static CSParabolicRefreshSoldiers()
        {
            ms_bGMRefreshStyle = true;
            m_fNowTime = 0;
            m_fRetTime = -9999;
            ms_dictPlayerBirthPos = new Dictionary<int, List<float>>();
            ms_dictEnemyBirthPos = new Dictionary<int, List<float>>();
            ms_dictPlayerLastBirthTime = new Dictionary<int, float>();
            ms_dictEnemyLastBirthTime = new Dictionary<int, float>();
            m_fBirthPosXRange = CSBattleValueCfg.GetData("兵种出生X坐标偏移").f_fNum;
        }
        /// <summary>
        /// When true, non-parachute soldiers are placed by GM_SetFinalPosition (fort-relative
        /// lanes) instead of SetFinalPosition (front line and attack range), except instances that
        /// set m_bGM.
        /// </summary>
        public static bool ms_bGMRefreshStyle;
        /// <summary>
        /// Pools of unused landing Z values per side, keyed by the truncated X offset m_fPosXrange.
        /// Instances hold a reference to a pool list and remove each Z they take, so spawns with
        /// the same key get different Z until the pool empties.
        /// </summary>
        static Dictionary<int, List<float>> ms_dictPlayerBirthPos;
        static Dictionary<int, List<float>> ms_dictEnemyBirthPos;
        /// <summary>
        /// Per side and key, the Time.time of the last full refill, or -9999 after a sparse refill,
        /// which makes the next refill a full one.
        /// </summary>
        static Dictionary<int, float> ms_dictPlayerLastBirthTime;
        static Dictionary<int, float> ms_dictEnemyLastBirthTime;
        static float m_fBirthPosXRange = 0f;
        /// <summary>
        /// Refills the pool for one key, first creating the pool and timestamp entries if missing.
        /// A new key starts at -999, so its first fill is always the full one.
        /// </summary>
        static void RestBirthPos(int uIndex, bool bPlayer)
        {
            Dictionary<int, List<float>> dict = bPlayer ? ms_dictPlayerBirthPos : ms_dictEnemyBirthPos;
            Dictionary<int, float> dictLastBirthPos = bPlayer ? ms_dictPlayerLastBirthTime : ms_dictEnemyLastBirthTime;
            if (!dictLastBirthPos.ContainsKey(uIndex))
            {
                dictLastBirthPos[uIndex] = -999;
            }
            if (!dict.ContainsKey(uIndex))
            {
                dict[uIndex] = new List<float>();
            }
            float dLastBirthTime = dictLastBirthPos[uIndex];
            float dTime = Time.time;

            // More than 8 seconds since the last full refill: adds Z from 0 in 0.55 steps below 6
            // (0, 0.55, … 5.5, eleven values) and records the time.
            if (dTime - dLastBirthTime > 8)
            {
                for (float r = 0; r < 6f; r += 0.55f)
                {
                    dict[uIndex].Add(r);
                }
                dictLastBirthPos[uIndex] = Time.time;
            }
            else
            {
                // Within 8 seconds: adds only the edge bands 0 to 1.65 and 4.35 upward, leaving
                // the middle out. The -9999 written below makes Time.time minus it exceed 8, so
                // the following refill is full again.
                for (float r = 0; r < 2f; r += 0.55f)
                {
                    dict[uIndex].Add(r);
                }
                for (float r = 4.35f; r < 6f; r += 0.55f)
                {
                    dict[uIndex].Add(r);
                }
                dictLastBirthPos[uIndex] = -9999;
            }
        }


        /// <summary>
        /// Points at the shared pool list in the side's dictionary rather than a private list, so
        /// RemoveAt in placement consumes the shared pool.
        /// </summary>
        List<float> m_lstBirthPos;
        GameObject m_goModelObj;
        GameObject m_goParachute;
        string m_sSoldierName;

        /// <summary>
        /// Starts as a factor of 2. PlayFlash gives it the sign of the X direction and multiplies
        /// it by the absolute X distance, which fixes the flight time at 0.5 s. Example: X distance
        /// -10 gives -2 * 10 = -20 and time -10 / -20 = 0.5.
        /// </summary>
        float m_fSpeedX = 2;
        float m_fSpeedZ = 2;

        Vector3 m_vecbtnPos;

        /// <summary>
        /// Landing point chosen by one of the three placement routines; OnUpdate flies the model
        /// toward it and AddSoliders spawns there.
        /// </summary>
        Vector3 m_vecFinalPos;
        Vector3 m_vecStarPos;
        Vector3 m_vecCreatePos;
        float m_fDisX;
        float m_fDisZ;

        float m_frange;
        /// <summary>
        /// X offset from the own fort, derived in PlayFlash from attack range; used by GM placement
        /// and, truncated, as the birth pool key.
        /// </summary>
        float m_fPosXrange;

        bool m_bIsPlayer = true;


        /// <summary>
        /// Constant vertical acceleration chosen so the model covers m_fDisY in exactly m_fTime,
        /// starting with no vertical speed.
        /// </summary>
        float m_fAccelerationY;
        //高度 差值
        float m_fDisY;
        //时间
        float m_fTime;

        /// <summary>
        /// Elapsed real time since launch; it is still 0 on the first OnUpdate.
        /// </summary>
        float m_fCurTime = 0f;
        float m_fStartTime;

        /// <summary>
        /// Player recruitment cooldown shared by all calls: m_fRetTime holds the last accepted
        /// time, and its start value of -9999 lets the first request through.
        /// </summary>
        static float m_fNowTime = 0;
        static float m_fRetTime = -9999f;

        int m_uWaveIndex;
        /// <summary>
        /// Set when a non-zero create position is given; the landing point is then randomized
        /// around that position and the soldier goes through the parachute route.
        /// </summary>
        bool m_bBatteryII = false;
        /// <summary>
        /// False only in the special case in Init that uses the parachute logic without a visible
        /// bag.
        /// </summary>
        bool m_bShowParachute = true;

        CSSoldierCfg m_cfgSoldierCfg;
        CSResSoldierScaleCfg m_cfgResSoldierScaleCfg;

        bool m_bRefreshWave;
        bool m_bFormulateInfo;
        bool m_bUseParachute;
        /// <summary>
        /// When true, the landing point is pushed far along the fort-to-fort line and the recruited
        /// soldier is pinned there with its AI stopped.
        /// </summary>
        bool m_bSetNewPos = false;
        /// <summary>
        /// Keeps this instance out of GM_SetFinalPosition.
        /// </summary>
        bool m_bGM;

        public void Init(string sSoldierName, Vector3 vecBtnPos, bool bPlayer, bool bUseParachute, bool bRefreshWave, int uWaveIndex,bool bSetNewPos = false,Vector3 vecCreatPos=new Vector3())
        {
            // A non-zero create position marks a BatteryII spawn and forces the parachute route;
            // the default Vector3.zero means no position was given.
            m_vecCreatePos = vecCreatPos;
            if (m_vecCreatePos != Vector3.zero)
            {
                m_bBatteryII = true;
            }
            m_bSetNewPos = bSetNewPos;
            m_sSoldierName = sSoldierName;
            m_vecbtnPos = vecBtnPos;
            m_bIsPlayer = bPlayer;
            m_bRefreshWave = bRefreshWave;
            m_bUseParachute = bUseParachute;
            if (vecCreatPos != Vector3.zero)
            {
                m_bUseParachute = true;
            }
            // For this soldier name outside the PVP refresh style, a non-parachute request becomes
            // a hidden-parachute one. m_bGM then sends placement to SetFinalPosition, and landing
            // goes through CSReinforceMOP without a bag.
            if (sSoldierName == "雷神"&&!CSSceneMgr.f_bPVPRefreshStyle&&!m_bUseParachute)
            {
                m_bUseParachute = true;
                m_bShowParachute = false;
                m_bGM = true;
            }
            m_uWaveIndex = uWaveIndex;
            // If the side's fort is missing or dead the request ends here: no model is created,
            // nothing registers for updates and nothing spawns.
            CSTeam teamMy = bPlayer ? CSBattleMgr.f_instance.f_playerTeam : CSBattleMgr.f_instance.f_enemyTeam;
            if (teamMy.f_fort == null || teamMy.f_fort.f_bIsDie)
            {
                return;
            }
            // Both configs must be loaded before PlayFlash, which reads the soldier type, prefab
            // name and model scale from them.
            m_cfgSoldierCfg = CSSoldierCfg.GetData(m_sSoldierName);
            m_cfgResSoldierScaleCfg = CSResSoldierScaleCfg.GetData(m_sSoldierName);
            PlayFlash();
            // The bag is created after PlayFlash because it is parented to the model that
            // PlayFlash creates; with local coordinates it follows the flight.
            if (m_bUseParachute&&m_bShowParachute)
            {
                m_goParachute = CSPrefabMgr.CreateGameObject("ParachuteBag");
                m_goParachute.transform.parent = m_goModelObj.transform;
                m_goParachute.transform.localScale = Vector3.one * 0.15f;
                m_goParachute.transform.localPosition = new Vector3(0.01f, 0.12f , -0.16f);
            }
        }

        /// <summary>
        /// Landing point for visible parachute drops. Across the enemy team's f_lstFloorMembers and
        /// f_lstUnderMembers, it finds the character outside walls with the largest attack range
        /// (the first one found wins ties) and lands near that character's X at height 7.
        /// </summary>
        void SetParachuteFinalPosition()
        {
            List<List<CSBaseSufferer>> recSufferers = new List<List<CSBaseSufferer>>();
            CSTeam tEmyTeam = m_bIsPlayer ? CSBattleMgr.f_instance.f_enemyTeam : CSBattleMgr.f_instance.f_playerTeam;
            CSTeam tMyTeam = m_bIsPlayer ? CSBattleMgr.f_instance.f_playerTeam : CSBattleMgr.f_instance.f_enemyTeam;
            List<CSBaseSufferer> sufferers = tEmyTeam.f_lstFloorMembers;
            List<CSBaseSufferer> underSufferers = tEmyTeam.f_lstUnderMembers;
            recSufferers.Add(sufferers);
            recSufferers.Add(underSufferers);
            float attackRange = float.MinValue;
            float maxPosX = float.MinValue;
            for (int i = 0; i < recSufferers.Count; i++)
            {
                for (int j = 0; j < recSufferers[i].Count; j++)
                {
                    CSCharacter character = recSufferers[i][j] as CSCharacter;
                    if (character != null && !character.f_bInsideOfWall && character.attackRange > attackRange)
                    {
                        attackRange = character.attackRange;
                        maxPosX = character.f_position.x;
                    }
                }
            }
            //若期间没有角色存在,则取得防守方塔
            if(maxPosX ==float.MinValue)
            {
                CSFort tower = tMyTeam.f_fort;
                if(tower != null)
                {
                    // Example: a fort at X 5 with radius 3 gives maxPosX 9.
                    maxPosX = tower.f_position.x + tower.f_fRadius+1;
                }
                else
                {
                    maxPosX = 0;
                }
            }
            // X lands within 1 unit of the chosen X and Z anywhere from -1.6 to 6.5. BatteryII
            // spawns replace both with a square of ±1 around the create position.
            float posRandomZ = UnityEngine.Random.Range(-1.6f, 6.5f);
            float posRandomX = UnityEngine.Random.Range(maxPosX - 1, maxPosX + 1);
            if (m_bBatteryII)
            {
                posRandomZ = UnityEngine.Random.Range(m_vecCreatePos.z-1, m_vecCreatePos.z+1);
                posRandomX = UnityEngine.Random.Range(m_vecCreatePos.x - 1, m_vecCreatePos.x + 1);
            }
            m_vecFinalPos = new Vector3(posRandomX, 7, posRandomZ);
        }
        /// <summary>
        /// Places the soldier from its own fort, moved m_fPosXrange toward the enemy. Z is taken
        /// from the shared pool and X gets jitter, then the point is snapped to the floor or sky
        /// graph according to the soldier type.
        /// </summary>
        void GM_SetFinalPosition()
        {
            string graphMaskName = "FloorGraph";
            if (m_cfgSoldierCfg.f_sSoliderType == "天空")
            {
                graphMaskName = "SkyGraph";
            }
            Vector3 vec = new Vector3();
            if (m_bIsPlayer)
            {
                vec = CSBattleMgr.f_instance.f_vec3PlayerFortPos;
                vec.x += m_fPosXrange;
            }
            else
            {
                vec = CSBattleMgr.f_instance.f_vec3EnemyFortPos;
                vec.x -= m_fPosXrange;
            }
            // An empty pool is refilled before drawing. The list is read again from the
            // dictionary, which for an existing key returns the same list object.
            if (m_lstBirthPos.Count == 0)
            {
                int key = (int)m_fPosXrange;
                RestBirthPos((int)m_fPosXrange, m_bIsPlayer);
                m_lstBirthPos = m_bIsPlayer ? ms_dictPlayerBirthPos[key] : ms_dictEnemyBirthPos[key];
            }
            int index = UnityEngine.Random.Range(0, m_lstBirthPos.Count - 1);
            float randomPosZ = m_lstBirthPos[index];
            // The drawn Z is removed from the shared pool, so the next spawn with this key gets a
            // different lane.
            m_lstBirthPos.RemoveAt(index);
            vec.z = randomPosZ;
            // The jitter is symmetric: Random.Range(0, w) - w/2 falls between -w/2 and w/2. With w
            // 2, an X of 10 lands between 9 and 11.
            vec.x += UnityEngine.Random.Range(0f, m_fBirthPosXRange) - m_fBirthPosXRange / 2;
            m_vecFinalPos = AstarPath.active.GetSuitGraphPostion(vec, graphMaskName);
            if (m_bUseParachute)
            {
                m_vecFinalPos.z = 7;
            }
            // For set-new-pos spawns, the point moves toward the enemy by the fort distance minus
            // 10 minus the field's configured distance. A configured distance of 0 leaves it in
            // place. Example: forts 60 apart with a distance of 20 move it by 30.
            if (m_bSetNewPos)
            {
                string sType = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_sRefreshSoldierType;
                float fBattleStartRefreshSoldierDist = CSBattleStartRefreshSoldierCfg.GetDis(sType);
                if (fBattleStartRefreshSoldierDist == 0)
                {
                    return;
                }
                float fVectorLen = Vector3.Distance(CSBattleMgr.f_instance.f_vec3PlayerFortPos, CSBattleMgr.f_instance.f_vec3EnemyFortPos);
                fVectorLen = fVectorLen - 10f - fBattleStartRefreshSoldierDist;
                if (m_bIsPlayer)
                {
                    m_vecFinalPos = m_vecFinalPos + Vector3.right * fVectorLen;
                    return;
                }
                m_vecFinalPos = m_vecFinalPos + Vector3.left * fVectorLen;
            }

        }

        /// <summary>
        /// Front-line placement: sets X from the side's front position so that the soldier's attack
        /// range reaches just forward of it, limited by walls and the own fort. Z then comes from
        /// the shared pool as in GM_SetFinalPosition.
        /// </summary>
        void SetFinalPosition()
        {
            CSHeroProperyData property = CSHeroProperyData.GetData(m_sSoldierName, m_bIsPlayer);
            string graphMaskName = "FloorGraph";
            float frange = property.f_fAttackRange;
            if (m_cfgSoldierCfg.f_sSoliderType=="天空")
            {
                graphMaskName = "SkyGraph";
            }
            Vector3 vec = new Vector3();
            if (m_bIsPlayer)
            {
                vec = CSBattleMgr.f_instance.f_vec3PlayerFortPos;
                float playerFront = SCR_BattleCameraMove.f_instance.f_fPlayerFrontPosX;
                float enemyWall = SCR_BattleCameraMove.f_instance.f_fEnemyWallPosX;
                // On Woodcutting fields this soldier name lands 5 units ahead of the own fort,
                // whatever the front line is.
                if (CSSceneMgr.f_sCurFieldId.Contains("Woodcutting") && m_sSoldierName == "雷神")
                {
                    vec.x = CSBattleMgr.f_instance.f_playerTeam.f_fort.f_position.x + 5f;
                }
                else
                {

                    // The player branches are checked in this order. If the enemy wall exists and
                    // front minus range lies past it, the soldier stops at range before the wall.
                    // If front minus range falls behind the own fort, it goes 2 ahead of the fort
                    // while the own wall stands and 3 behind otherwise. The special name outside
                    // PVP keeps two thirds of its range. All other cases use front minus range.
                    // Example: front 20 with range 4 gives 16; the special case gives 20 - 2.67 =
                    // 17.33.
                    if (CSBattleMgr.f_instance.f_enemyTeam.f_wall != null && (playerFront - frange) > enemyWall)
                    {
                        vec.x = enemyWall - frange;
                    }

                    else if ((playerFront - frange) < CSBattleMgr.f_instance.f_vec3PlayerFortPos.x)
                    {
                        if (CSBattleMgr.f_instance.f_playerTeam.f_wall != null && !CSBattleMgr.f_instance.f_playerTeam.f_wall.f_bIsDie)
                        {
                            vec.x = CSBattleMgr.f_instance.f_vec3PlayerFortPos.x + 2;
                        }
                        else
                        {
                            vec.x = CSBattleMgr.f_instance.f_vec3PlayerFortPos.x - 3;
                        }
                    }
                    else if (m_sSoldierName == "雷神" && !CSSceneMgr.f_bPVPRefreshStyle)
                    {
                        vec.x = playerFront - (float)System.Math.Round(frange * 2.0 / 3.0, 2);
                    }
                    else
                    {
                        vec.x = playerFront - frange;
                    }
                }

            }
            else
            {
                vec = CSBattleMgr.f_instance.f_vec3EnemyFortPos;
                float enemyFront = SCR_BattleCameraMove.f_instance.f_fEnemyFrontPosX;
                float playerWall = SCR_BattleCameraMove.f_instance.f_fPlayerWallPosX;

                // The enemy side uses its front plus range. It is capped at the player wall X when
                // that sum falls short of it, and kept near its own fort (2 toward the player
                // while its wall stands, 3 back otherwise) when the sum passes the fort.
                if ((enemyFront + frange) < playerWall)
                {
                    vec.x = playerWall;
                }
                else if ((enemyFront + frange) > CSBattleMgr.f_instance.f_vec3EnemyFortPos.x)
                {
                    if (CSBattleMgr.f_instance.f_enemyTeam.f_wall != null && !CSBattleMgr.f_instance.f_enemyTeam.f_wall.f_bIsDie)
                    {
                        vec.x = CSBattleMgr.f_instance.f_vec3EnemyFortPos.x - 2;
                    }
                    else
                    {
                        vec.x = CSBattleMgr.f_instance.f_vec3EnemyFortPos.x + 3;
                    }
                }
                else
                {
                    vec.x = enemyFront + frange;
                }
            }
            if (m_lstBirthPos.Count == 0)
            {
                int key = (int)m_fPosXrange;
                RestBirthPos((int)m_fPosXrange, m_bIsPlayer);
                m_lstBirthPos = m_bIsPlayer ? ms_dictPlayerBirthPos[key] : ms_dictEnemyBirthPos[key];
            }
            int index = UnityEngine.Random.Range(0, m_lstBirthPos.Count - 1);
            float randomPosZ = m_lstBirthPos[index];
            m_lstBirthPos.RemoveAt(index);
            vec.z = randomPosZ;
            vec.x += UnityEngine.Random.Range(0f, m_fBirthPosXRange) - m_fBirthPosXRange / 2;
            m_vecFinalPos = AstarPath.active.GetSuitGraphPostion(vec, graphMaskName);
            // A negative Z from the graph snap is raised to 0.
            if (m_vecFinalPos.z < 0)
            {
                m_vecFinalPos.z = 0;
            }
            // The hidden-parachute case reaches here and gets height 7, like the visible parachute
            // route.
            if (m_bUseParachute)
            {
                m_vecFinalPos.y =7;
            }

            if (m_bSetNewPos)
            {
                string sType = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_sRefreshSoldierType;
                float fBattleStartRefreshSoldierDist = CSBattleStartRefreshSoldierCfg.GetDis(sType);
                if (fBattleStartRefreshSoldierDist == 0)
                {
                    return;
                }
                float fVectorLen = Vector3.Distance(CSBattleMgr.f_instance.f_vec3PlayerFortPos, CSBattleMgr.f_instance.f_vec3EnemyFortPos);
                fVectorLen = fVectorLen - 10f - fBattleStartRefreshSoldierDist;
                if (m_bIsPlayer)
                {
                    m_vecFinalPos = m_vecFinalPos + Vector3.right * fVectorLen;
                    return;
                }
                m_vecFinalPos = m_vecFinalPos + Vector3.left * fVectorLen;
            }
        }

        /// <summary>
        /// Prepares the flight: derives the X offset from attack range, binds the side's birth
        /// pool, picks the landing point, creates the model at the start position, solves the arc
        /// and registers for updates.
        /// </summary>
        void PlayFlash()
        {
            CSHeroProperyData property = CSHeroProperyData.GetData(m_sSoldierName, m_bIsPlayer);
            m_frange = property.f_fAttackRange;

            // Example: during rest time or PVP style, childW is 8 and rate is 1, so range 3 gives
            // 8 + 2 - 3 = 7. Otherwise childW is 3 and rate is 3/8, so range 4 gives 3 + 2 - 1.5 =
            // 3.5 and pool key 3. Longer ranges sit closer to the fort.
            bool IsInstantFortRefreshSoldier = CSBattleMgr.f_instance.f_bIsRestTime || CSSceneMgr.f_bPVPRefreshStyle;
            float childW = IsInstantFortRefreshSoldier ? 8f : 3f;
            float fw = 8f;
            float rate = IsInstantFortRefreshSoldier ? 1f : childW / fw;
            m_fPosXrange = childW + 2 - m_frange * rate;

            int checkKey = (int)m_fPosXrange;
            if (m_bIsPlayer)
            {
                if (!ms_dictPlayerBirthPos.ContainsKey(checkKey))
                {
                    RestBirthPos(checkKey, m_bIsPlayer);
                }
                m_lstBirthPos = ms_dictPlayerBirthPos[checkKey];
            }
            else
            {
                if (!ms_dictEnemyBirthPos.ContainsKey(checkKey))
                {
                    RestBirthPos(checkKey, m_bIsPlayer);
                }
                m_lstBirthPos = ms_dictEnemyBirthPos[checkKey];
            }
            // Visible parachutes use enemy-based placement. Everything else uses GM lanes, unless
            // GM style is off or m_bGM is set; then front-line placement is used.
            if (m_bUseParachute&&m_bShowParachute)
            {
                SetParachuteFinalPosition();
            }
            else
                if (ms_bGMRefreshStyle&&!m_bGM)
                {
                    GM_SetFinalPosition();
                }
                else
                {
                    SetFinalPosition();
                }
            m_goModelObj = CSPrefabMgr.CreateCharacterModelObj(m_cfgSoldierCfg.prefabName, m_bIsPlayer);
            m_goModelObj.transform.localScale = new Vector3(m_cfgResSoldierScaleCfg.modelScale, m_cfgResSoldierScaleCfg.modelScale, m_cfgResSoldierScaleCfg.modelScale);
            m_goModelObj.animation.enabled = false;
            m_goModelObj.transform.position = m_vecbtnPos;
            // Enemy models are turned 180 degrees to face the player side.
            if (!m_bIsPlayer)
            {
                m_goModelObj.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
            else
            {
                m_goModelObj.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            // X and Z distances are measured from the start position at ground level; the Y
            // distance uses the model's actual start height.
            Vector3 vec = m_vecbtnPos;
            vec.y = 0;
            m_fDisX = m_vecFinalPos.x - vec.x;
            m_fDisZ = m_vecFinalPos.z - vec.z;
            if (m_fDisX < 0)
            {
                m_fSpeedX = -m_fSpeedX;
            }
          
            m_fSpeedX = m_fSpeedX * Mathf.Abs(m_fDisX);

            // Since m_fSpeedX is ±2 times the absolute X distance, this is 0.5 s for any non-zero
            // X distance, which makes the Z speed 2 * disZ and the acceleration 8 * disY.
            m_fTime = m_fDisX / m_fSpeedX;

            m_fSpeedZ = m_fDisZ / (m_fTime);

            m_fDisY = m_vecFinalPos.y - m_goModelObj.transform.position.y;

            m_fAccelerationY = (m_fDisY * 2) / (m_fTime * m_fTime);
            // Real time is used, so the flight keeps going while Time.timeScale is 0.
            m_fStartTime = Time.realtimeSinceStartup;
            m_vecStarPos = m_goModelObj.transform.position;
            CSUpdateMgr.RegisterUpdate(this);
        }

        /// <summary>
        /// Per-frame step. Once the elapsed time passes the flight time, it unregisters, spawns
        /// once and returns. Before that, the position is the start plus constant-speed X and Z and
        /// a Y of a*t²/2. Example: with disY 4, the acceleration is 32, so at t 0.5 the Y offset is
        /// 4.
        /// </summary>
        public void OnUpdate()
        {
            if (m_fCurTime > m_fTime)
            {
                UnRegistUpdate();
                AddSoliders();
                return;
            }
            float fMoveToX = m_fSpeedX * m_fCurTime;
            float fMoveToZ = m_fSpeedZ * m_fCurTime;
            float fMoveToY = (m_fAccelerationY * m_fCurTime * m_fCurTime) / 2;
            if (m_goModelObj != null)
            {
                m_goModelObj.transform.position = m_vecStarPos + (new Vector3(fMoveToX, fMoveToY, fMoveToZ));
            }
            // Elapsed time is updated after positioning, so the first frame draws the start
            // position and the landing check sees this value on the next frame.
            m_fCurTime = Time.realtimeSinceStartup - m_fStartTime;
        }

        private void UnRegistUpdate()
        {
            CSUpdateMgr.UnRegisterUpdate(this);
        }

        /// <summary>
        /// On the parachute route, the model, landing point and flags go to a new CSReinforceMOP,
        /// and the bag is detached and returned to the pool. Otherwise the model is destroyed and
        /// one soldier is recruited at the landing point through the battle manager.
        /// </summary>
        private void AddSoliders()
        {
            Vector3 vec = m_vecFinalPos;
            if (m_bUseParachute)
            {
                CSReinforceMOP reinforceMop = new CSReinforceMOP();
                reinforceMop.DoRefreshSolider(m_goModelObj, vec, m_bIsPlayer, m_bShowParachute, m_sSoldierName, m_bBatteryII);
                if (m_goParachute != null)
                {
                    m_goParachute.transform.parent = null;
                    GameEngine.Pool.CSPoolManager.Despawn(m_goParachute);
                }
            }
            else
            {
                GameObject.Destroy(m_goModelObj);
                List<CSCharacter> characterT = null;
                if (!m_bFormulateInfo)
                {
                    float fStaminaRate = 1;
                    if (m_bBatteryII)
                    {
                        fStaminaRate = 1.2f;
                    }
                    characterT = CSBattleMgr.f_instance.RecruitSoldiers(m_sSoldierName, 1, vec, m_bIsPlayer, false, true, false, m_bRefreshWave, m_uWaveIndex, fStaminaRate);
                }
                // If recruitment returns null, nothing else happens.
                if (characterT == null)
                {
                    return;
                }
                CSCharacter ch = characterT[0];

                // During rest time or for set-new-pos spawns, the recruit's AI is stopped through
                // its team, and its position and rest move target are pinned to the landing point.
                if ((CSBattleMgr.f_instance.f_bIsRestTime) || m_bSetNewPos)
                {
                    if (ch != null)
                    {
                        CSTeam teamMy = m_bIsPlayer ? CSBattleMgr.f_instance.f_playerTeam : CSBattleMgr.f_instance.f_enemyTeam;
                        teamMy.GameOverStopAI(ch, false);
                        ch.f_RestMovePos = m_vecFinalPos;
                        ch.f_position = m_vecFinalPos;
                    }
                }
            }

        }
        /// <summary>
        /// True while the side's current population is below its field limit; at or above the limit
        /// every entry point refuses before any MP is spent.
        /// </summary>
        public static bool CheckPopulation(bool bPlayer)
        {
            int uPopulationLimit_Player = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uPlayerPopulationLimit;
            int uPopulationLimit_Emeny = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uEmenyPopulationLimit;
            int totalPopulation = bPlayer ? uPopulationLimit_Player : uPopulationLimit_Emeny;
            CSTeam team = bPlayer ? CSBattleMgr.f_instance.f_playerTeam : CSBattleMgr.f_instance.f_enemyTeam;
            if (team.f_uCurPopulation >= totalPopulation)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Wave refill: one soldier, no MP charge, with the wave flag and index passed through.
        /// </summary>
        public static void RecruitSoldiersWaveIndex(string sSoldierName, Vector3 vecBtnPos,bool bWave,int uWaveIndex ,bool bPlayer = true)
        {
            RecruitSoldiersAndUseMP(sSoldierName, vecBtnPos, bPlayer, false,true,bWave,uWaveIndex);
        }
        /// <summary>
        /// Main entry. After the population check, the player side also needs the cooldown to pass,
        /// unless a non-zero create position is given, which passes it and skips the pause check.
        /// Otherwise a paused game (timeScale 0) rejects the request. MP is then waived or charged
        /// and the soldiers are spawned. It returns true once spawning starts, even if Init drops
        /// the request because the fort is dead.
        /// </summary>
        public static bool RecruitSoldiersAndUseMP(string sSoldierName, Vector3 vecBtnPos, bool bPlayer = true, bool bUseMP = true,bool bOnlyOne=true,bool bWave=false,int uWaveIndex=0,Vector3 vecCreatPos = new Vector3())
        {
            if (!CheckPopulation(bPlayer))
            {
                return false;
            }
            bool res = false;
            m_fNowTime = Time.realtimeSinceStartup;

            string sFieldID = CSSceneMgr.f_sCurFieldId;
            if (bPlayer)
            {
                // Accepts when now is at or after the last accepted time and stores now as the new
                // reference.
                if (m_fNowTime - m_fRetTime >= 0)
                {
                    m_fRetTime = m_fNowTime;
                    res = true;
                }

                if (vecCreatPos != Vector3.zero)
                {
                    res = true;
                }
                if ((vecCreatPos == Vector3.zero)&&Time.timeScale==0)
                {
                    return false;
                }
                if (!res)
                {
                    return false;
                }
                // If any add-info entry of the counsellor in battle has attribute and object names
                // containing both configured substrings, the request is free. The loop only ever
                // clears bUseMP.
                if (CSCounsellor._sOnBattleCounsellorName != null)
                {
                    CSCounsellorCfg counsellor = CSCounsellorCfg.GetData(CSCounsellor._sOnBattleCounsellorName);
                    for (int i = 0; i < counsellor.addInfoNum; i++)
                    {
                        string sAddAttsName;
                        string sAddObjName;
                        float fv;
                        counsellor.GetASkillAddInfo(i, out sAddAttsName, out sAddObjName, out fv);
                        if (sAddAttsName.Contains("魔法") && sAddObjName.Contains("免费"))
                        {
                            bUseMP = false;
                        }
                    }
                }
                // MP is checked before it is deducted, so a failed check spends nothing.
                if (bUseMP)//补兵不用魔法
                {
                    bool res2 = CSBattleMgr.f_instance.IsHaveEnoughMP(CSSoldierCfg.GetData(sSoldierName).f_uArmsDamageFortMP
                       , bPlayer, 1);
                    if (!res2)
                    {
                        return false;
                    }

                    CSBattleMgr.f_instance.UseFortMP(CSSoldierCfg.GetData(sSoldierName).f_uArmsDamageFortMP, bPlayer, 1);
                }
                // With bOnlyOne one soldier is spawned, otherwise the config's refresh count; all
                // of them share one MP payment and one population check.
                int uNum = bOnlyOne ? 1 : CSSoldierCfg.GetData(sSoldierName).f_uRefreshNum;
                for (int i = 0; i < uNum; i++)
                {
                    new CSParabolicRefreshSoldiers().Init(sSoldierName, vecBtnPos,bPlayer,false,bWave ,uWaveIndex,false,vecCreatPos);
                }
                // When that action is open and the field id lacks battleShow, HurtArmsBtn is
                // called on the player's arms button manager for this soldier.
                if (CSActionOpen.IsOpenAction("碎卡", false, null))
                {
                    if (!sFieldID.Contains("battleShow"))
                    {
                        if (bPlayer && SCR_ArmsBtnMgr.InstancePlayer != null)
                        {
                            SCR_ArmsBtnMgr.InstancePlayer.HurtArmsBtn(sSoldierName);
                        }
                    }
                }
            }
            else
            {
                // The enemy side has no cooldown, pause or create-position handling and does not
                // forward a create position; its MP rules and spawn count follow the player
                // branch.
                CSCounsellorCfg counsellor;
                if (CSCounsellor._sOnBattleCounsellorName != null)
                {
                    counsellor = CSCounsellorCfg.GetData(CSCounsellor._sOnBattleCounsellorName);
                    for (int i = 0; i < counsellor.addInfoNum; i++)
                    {
                        string sAddAttsName;
                        string sAddObjName;
                        float fv;
                        counsellor.GetASkillAddInfo(i, out sAddAttsName, out sAddObjName, out fv);
                        if (sAddAttsName.Contains("魔法") && sAddObjName.Contains("免费"))
                        {
                            bUseMP = false;
                        }
                    }
                }

                if (bUseMP)//补兵不用魔法
                {
                    bool res2 = CSBattleMgr.f_instance.IsHaveEnoughMP(CSSoldierCfg.GetData(sSoldierName).f_uArmsDamageFortMP
                       , bPlayer, 1);
                    if (!res2)
                    {
                        return false;
                    }
                    CSBattleMgr.f_instance.UseFortMP(CSSoldierCfg.GetData(sSoldierName).f_uArmsDamageFortMP, bPlayer, 1);
                }
                int uNum = bOnlyOne ? 1 : CSSoldierCfg.GetData(sSoldierName).f_uRefreshNum;
                for (int i = 0; i < uNum; i++)
                {
                    new CSParabolicRefreshSoldiers().Init(sSoldierName, vecBtnPos,bPlayer,false,bWave ,uWaveIndex);
                }
                if (CSActionOpen.IsOpenAction("碎卡", false, null))
                {
                    if (!sFieldID.Contains("battleShow"))
                    {
                        if (bPlayer && SCR_ArmsBtnMgr.InstancePlayer != null)
                        {
                            SCR_ArmsBtnMgr.InstancePlayer.HurtArmsBtn(sSoldierName);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Only checks population and charges MP; no soldier is created here.
        /// </summary>
        public static bool RecruitSoldiersUseMP(string sSoldierName, bool bPlayer = true)
        {
            if (!CheckPopulation(bPlayer))
            {
                return false;
            }
            bool res2 = CSBattleMgr.f_instance.IsHaveEnoughMP(CSSoldierCfg.GetData(sSoldierName).f_uArmsDamageFortMP
             , bPlayer, 1);
            if (!res2)
            {
                return false;
            }

            CSBattleMgr.f_instance.UseFortMP(CSSoldierCfg.GetData(sSoldierName).f_uArmsDamageFortMP, bPlayer, 1);

            return true;
        }
        //取消有魔法一秒空当
        public static void RectuitSoldiers(string sSoldierName, Vector3 vecBtnPos, bool bPlayer = true,bool bRefreshWave=false,bool bSetNewPos = false)
        {

            // Spawns one soldier with no MP, cooldown or pause check and wave index 0. bSetNewPos
            // pushes the landing point toward the enemy and pins the soldier there.
            if (!CheckPopulation(bPlayer))
            {
                return;
            }
            new CSParabolicRefreshSoldiers().Init(sSoldierName, vecBtnPos,bPlayer,false,bRefreshWave,0,bSetNewPos);


        }



    }
}
