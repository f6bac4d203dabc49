/*
 * Holds one side of a battle: its fort, boss, mines and the soldiers it spawns. Units are sorted
 * into sky, floor, underground and gatherer lists for targeting and contact, and into front,
 * middle and back bands for formation and crowd radius. A team is built with its side, then Init
 * links it to the opposing team, whose floor and sky mesh grids are handed to new units as the
 * grids they may touch. Soldiers enter through the Recruit methods, which funnel into
 * CreateSoldier, and leave through RemoveMember and OnSoliderDie, which undo that bookkeeping and
 * feed morale, mana and battery. Between rounds the rest methods lay units out in rows in front of
 * the fort and later restore them before AI resumes.
 */
using UnityEngine;
using GameLogic.Buff;
using GameLogic.Entity;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Common;
using System.Collections.Generic;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.Scene.BattleScene.Team;
using GameLogic.Scene.BattleScene.BatteryII;
using GameLogic.ConcretEntity.Monster;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Building.Wall;
using GameLogic.Scene.BattleScene.RefreshSoldiers.PlayerRefreshSoldiers;
using GameLogic.Guide;
using GameLogic.ConcretEntity.Building;
using GameLogic.ConcretEntity.Building.Mine;
using GameLogic.InitData;
using GameLogic.Fight.PassiveSkillOp;
using GameLogic.Scene.BattleScene.TaskGoal;
using GameLogic.UI.RoadSignAndMiniMap;

namespace GameLogic.Scene.BattleScene
{
    //【队排列】
    internal class CSTeam
    {
        //role
        private CSMonster m_Boss;

        /// <summary>
        /// Opposing team, set by Init. CreateBuilding, CreateSoldier and RemoveMember dereference
        /// it, so Init must run before any of them.
        /// </summary>
        private CSTeam m_targetTeam;

        /// <summary>
        /// Created by CreateBuilding for the fort-type entries; a second fort for the same team is
        /// rejected with an error log. OnFortDie sets it back to null, after which RecruitSoldiers
        /// returns null outside battle show.
        /// </summary>
        private CSFort m_fort;

        /// <summary>
        /// Set from outside through f_wall; RestCloseWall does nothing while it is null.
        /// </summary>
        private CSWall m_wall;

        /// <summary>
        /// Created in CreateSoldier only when the collect guide is on and the guide step has not
        /// been triggered yet; CameraHoming calls into it with no null check.
        /// </summary>
        private CSCollectEffect m_collectEffect;

		//【网格列表】
		private CSTeamMeshGridList m_skyMeshGridList;

		/// <summary>
		/// Floor grid shared by this team's ground soldiers, generic buildings and fort. The
		/// opposing team passes it as a contact grid to its own units, so both teams' grids must
		/// exist before either spawns. ClearTeam nulls both grids.
		/// </summary>
		private CSTeamMeshGridList m_floorMeshGridList;

		/// <summary>
		/// Grid dimensions read from the current field's scene config, used as the x and y size of
		/// both mesh grids.
		/// </summary>
		private CSPosition m_SceneMeshSize;

        /// <summary>
        /// Position the fort was built at; the fort-position getters fall back to it once the fort
        /// is dead.
        /// </summary>
        private Vector3 m_vecFortBirthPos;

        /// <summary>
        /// Running population total. CreateSoldier adds each soldier's config population when it
        /// counts toward population, and RemoveMember subtracts it; writes through f_uCurPopulation
        /// also refresh the UI.
        /// </summary>
        private int m_uCurPopulation;

        /// <summary>
        /// -1 for the player and 1 for the enemy, set in Init and passed to fort creation.
        /// </summary>
        private int m_iDir;

        /// <summary>
        /// Gatherer cap read from config at construction; once m_uCurGatherNum reaches it,
        /// m_bMaxGatherNum blocks further gatherers.
        /// </summary>
        private int m_uMaxGatherNum;

        /// <summary>
        /// Gatherers created since the last ResetGatherNum; RemoveMember leaves it unchanged, and
        /// ResetGatherNum zeroes it.
        /// </summary>
        private int m_uCurGatherNum;

        /// <summary>
        /// Rotating slot counters used by SetRestPos, one per band, each wrapping to 0 at the row
        /// count and zeroed by ResetPVPRestSoldierNum.
        /// </summary>
        private int m_uPVPRestFront;

        private int m_uPVPRestMiddle;

        private int m_uPVPRestBack;

        /// <summary>
        /// Count of non-gatherer soldiers created, incremented in CreateSoldier and exposed through
        /// f_uSoldierNum.
        /// </summary>
        private int m_uSoldierNum;
        //攻击速度，移动速度缩放值，读取战斗表情使用
        private float m_AttackSpeedScale = 1;
        /// <summary>
        /// Both scales start at 1 and are set together by GM_AddSpeed; CreateSoldier passes them to
        /// each new non-gatherer so later spawns match units already scaled.
        /// </summary>
        private float m_MoveSpeedScale = 1;

        /// <summary>
        /// Cell size for both mesh grids, read from the scene config.
        /// </summary>
        private float m_fMeshSize;

        /// <summary>
        /// Kill counter that Morale raises only on the enemy team; when it reaches m_fMaxMoraleNum
        /// the speed picture is triggered and it goes back to 0.
        /// </summary>
        private float m_fMoraleNum;

        /// <summary>
        /// Threshold read from config at construction and compared against m_fMoraleNum in Morale.
        /// </summary>
        private float m_fMaxMoraleNum;

        /// <summary>
        /// X positions of the back, middle and front rest bands, written by SetMovePos when PVP
        /// refresh style is off and by PVPSetRestPos, and read by SetRestPos.
        /// </summary>
        private float m_fBackPos;

        private float m_fMiddlePos;

        private float m_fFrontPos;

        //【是不是玩家(影响到偏移方向=-1or1、以及匀速移动方向)】
        private bool m_bIsPlayer;

        /// <summary>
        /// Set when gatherers reach the cap; while true CreateSoldier returns null for any "采集"
        /// soldier. Also sent to the population UI. ResetGatherNum clears it.
        /// </summary>
        private bool m_bMaxGatherNum;

        /// <summary>
        /// Per-team gate for the morale speed buff; GM_AddSpeed turns it off for this team.
        /// </summary>
        private bool m_bCanAddSpeedBuff;

        private bool m_bIsStudiedTech;

        //【天空成员】
        private List<CSBaseSufferer> m_lstSkyMembers;

        //【地面成员】
        private List<CSBaseSufferer> m_lstFloorMembers;

        //【地下成员】
        private List<CSBaseSufferer> m_lstUnderMembers;

        //【采矿成员】
        private List<CSBaseSufferer> m_lstGatherMembers;

        //鬼魂蛋
        private List<CSBaseEntity> m_lstEggs;

        //【矿山】
        private List<CSMine> m_lstHaciendas;

        //士兵名-活跃数
        private Dictionary<string, int> m_dictActiveSolidersCount;

        //前排
        private List<CSBaseSufferer> m_lstFrontMembers;
        //中排
        private List<CSBaseSufferer> m_lstMiddleMembers;
        //后排
        private List<CSBaseSufferer> m_lstBackMembers;
        //超级英雄
        private CSBaseAttacker m_SuperMan;

        private CSBaseSufferer m_SuperManTarget;

        /// <summary>
        /// Created when CreateBuilding meets a "木头" entry; stays null otherwise.
        /// </summary>
        private CSWoodcutting m_woodcutting = null;

        /// <summary>
        /// Static, so both teams share it: the first team to pass the morale threshold clears it
        /// and neither can trigger again until a new CSTeam is constructed, since the constructor
        /// sets it back to true.
        /// </summary>
        private static bool ms_bIsOpenAddSpeedBuff = true;

        /// <summary>
        /// Battery helper created per team in the constructor; the battery methods near the end
        /// delegate to it.
        /// </summary>
        private CSBatteryII m_battery;

        /// <summary>
        /// Live count per model name across all bands, maintained by ResetSameModelRvoRadius to
        /// decide how far crowd radius shrinks.
        /// </summary>
        private Dictionary<string, int> m_dicEachCharacterNum;

        /// <summary>
        /// Model names of dead units reported through ResetDeath, duplicates included; its Count is
        /// the death count sent to the UI and star goals.
        /// </summary>
        private List<string> m_dictDeath = new List<string>();


        /// <summary>
        /// Reads scene config through CSSceneMgr.f_sCurFieldId, so the current field must be chosen
        /// before a team is built; Init must follow before buildings or soldiers are created.
        /// </summary>
        public CSTeam(bool bIsPlayer)
        {
            m_dicEachCharacterNum = new Dictionary<string, int>();
            m_SceneMeshSize = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_SceneMeshSize;
            m_fMeshSize = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uGridSize;

            m_lstEggs = new List<CSBaseEntity>();
            m_lstSkyMembers = new List<CSBaseSufferer>();
            m_lstFloorMembers = new List<CSBaseSufferer>();
            m_lstUnderMembers = new List<CSBaseSufferer>();
            m_lstGatherMembers = new List<CSBaseSufferer>();

            m_skyMeshGridList = new CSTeamMeshGridList(m_SceneMeshSize.x, m_SceneMeshSize.y, m_fMeshSize);
            m_floorMeshGridList = new CSTeamMeshGridList(m_SceneMeshSize.x, m_SceneMeshSize.y, m_fMeshSize);

            m_lstFrontMembers = new List<CSBaseSufferer>();
            m_lstMiddleMembers = new List<CSBaseSufferer>();
            m_lstBackMembers = new List<CSBaseSufferer>();
            m_lstHaciendas = new List<CSMine>();
            m_dictActiveSolidersCount = new Dictionary<string, int>();

            m_bIsPlayer = bIsPlayer;
            m_bMaxGatherNum = false;
            m_fMoraleNum = 0.0f;
            m_bCanAddSpeedBuff = true;
            // Resetting the static flag here re-arms the morale speed buff for both teams at the
            // start of every battle.
            ms_bIsOpenAddSpeedBuff = true;

            m_uMaxGatherNum = CSBattleValueCfg.GetData("采集兵最大人口").f_uNum;
            m_fMaxMoraleNum = CSBattleValueCfg.GetData("士气杀怪数量").f_fNum;

            m_battery = new CSBatteryII();
        }

        /// <summary>
        /// Releases the mesh grids; afterwards the grid getters return null and unit grid setup
        /// cannot run. The null checks make a second call do nothing.
        /// </summary>
        public void ClearTeam()
        {
            if (m_skyMeshGridList != null)
            {
                m_skyMeshGridList.ClearMeshGrids();
                m_skyMeshGridList = null;
            }

            if (m_floorMeshGridList != null)
            {
                m_floorMeshGridList.ClearMeshGrids();
                m_floorMeshGridList = null;
            }
        }

        /// <summary>
        /// Links the opposing team and fixes the direction. Both teams need each other before
        /// either creates buildings, because fort and building grid setup reads the target team's
        /// floor grid.
        /// </summary>
        public void Init(CSTeam targetTeam)
        {
            m_targetTeam = targetTeam;
            m_iDir = m_bIsPlayer ? -1 : 1;


        }

        /// <summary>
        /// Creates the "狂暴" buff only when the account owns it, then both speed buffs
        /// unconditionally, and turns the morale display on.
        /// </summary>
        public void InitBuff()
        {
            if (SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("狂暴"))
            {
                CSBuff.CreateBuff("狂暴", m_bIsPlayer);
            }

            CSBuff.CreateBuff("加速", m_bIsPlayer);
            CSBuff.CreateBuff("加速敌", m_bIsPlayer);
            CSDll2Unity.SetMoraleActive(true);
        }

        /// <summary>
        /// Position of the first mine in creation order, or the zero vector when the team has no
        /// mine.
        /// </summary>
        public Vector3 f_vecHaciendaPos
        {
            get
            {
                if (m_lstHaciendas.Count > 0)
                {
                    return m_lstHaciendas[0].f_position;
                }
                return Vector3.zero;
            }
        }

        /// <summary>
        /// Records a dead model and reports it. The player side sends the hero name to the star
        /// goals; the enemy side, only on fields whose id contains "threeMinutes", sends the
        /// running death count. Example: after three enemy deaths both the duration UI and the star
        /// goals receive 3.
        /// </summary>
        public void ResetDeath(string ModelName)
        {
            m_dictDeath.Add(ModelName);
            if (m_bIsPlayer)
            {
                if (CSTaskGoalStar.f_instance != null)
                {
                    CSTaskGoalStar.f_instance.RetHeroDeath(ModelName);
                }
            }
            else
            {
                if (SCR_BattleDuration.f_instance != null)
                {
                    if (CSSceneMgr.f_sCurFieldId.Contains("threeMinutes"))
                    {
                        SCR_BattleDuration.f_instance.SetEnemyCount(m_dictDeath.Count);
                        if (CSTaskGoalStar.f_instance != null)
                        {
                            CSTaskGoalStar.f_instance.RetDeathCount(m_dictDeath.Count);
                        }
                    }
                }
            }

        }

        public List<string> f_dictDeath
        {
            get { return m_dictDeath; }
        }

        /// <summary>
        /// Dispatches on the building name from the battlefield config, and the first matching
        /// branch wins, so a name containing both "threeMinutes" and "FightGoldHill" takes the
        /// first branch. Fort-type names build the single fort, "矿山" makes a mine, "岩浆地表" spawns a
        /// plain object, "木头" starts woodcutting, and anything else becomes a floor member with
        /// grids.
        /// </summary>
        public void CreateBuilding(CSBattlefieldCfg cfg, bool bIsBattleShow = false)
        {
            if (cfg.f_sBuildingName == "基地" || cfg.f_sBuildingName.Contains("threeMinutes"))
            {
                // A second fort is logged and ignored, so the existing fort and its birth position
                // stay in place.
                if (m_fort != null)
                {
                    Debug.LogError("同一阵营不能有多个基地");
                    return;
                }

                //【生成基地】
                Vector3 vecPos = cfg.f_vec3Pos;
                var uXStartWalkPos = Mathf.Abs(vecPos.x * 2.0f);
                var uZStartWalkPos = Mathf.Abs(vecPos.z * 2.0f);

                m_vecFortBirthPos = vecPos;

                m_fort = CSPrefabMgr.CreateFort(this, cfg.f_sBuildingName, vecPos, cfg.f_fAngle, m_iDir, bIsBattleShow);
                // Init must run on the fort before InitMeshInfo, and the target team must already
                // be linked for the contact list below.
                m_fort.Init(m_bIsPlayer, this, bIsBattleShow);

                //【填充网格信息】
                var lstMayInContactMeshGridList = new List<CSTeamMeshGridList>();
                lstMayInContactMeshGridList.Add(m_targetTeam.m_floorMeshGridList);

                // The fort occupies this team's floor grid and can only meet the opposing floor
                // grid, never a sky grid.
                m_fort.InitMeshInfo(m_floorMeshGridList, lstMayInContactMeshGridList);
            }
            else if (cfg.f_sBuildingName == "矿山")
            {
                CSMine mine = CSPrefabMgr.CreateMine(cfg.f_sBuildingName, cfg.f_vec3Pos);
                mine.Init(this, cfg.f_sBuildingName);
                // Mines are kept in creation order; f_vecHaciendaPos reads the first one and
                // ResetGatherNum clears each mine's gatherer.
                m_lstHaciendas.Add(mine);
            }
            else if (cfg.f_sBuildingName.Contains("FightGoldHill"))
            {
                if (m_fort != null)
                {
                    Debug.LogError("同一阵营不能有多个基地");
                    return;
                }

                //【生成基地】
                Vector3 vecPos = cfg.f_vec3Pos;
                var uXStartWalkPos = Mathf.Abs(vecPos.x * 2.0f);
                var uZStartWalkPos = Mathf.Abs(vecPos.z * 2.0f);

                m_vecFortBirthPos = vecPos;

                m_fort = CSPrefabMgr.CreateFort(this, cfg.f_sBuildingName, vecPos, cfg.f_fAngle, m_iDir, bIsBattleShow);
                m_fort.Init(m_bIsPlayer, this, bIsBattleShow);

                //【填充网格信息】
                var lstMayInContactMeshGridList = new List<CSTeamMeshGridList>();
                lstMayInContactMeshGridList.Add(m_targetTeam.m_floorMeshGridList);

                m_fort.InitMeshInfo(m_floorMeshGridList, lstMayInContactMeshGridList);
            }
            else if (cfg.f_sBuildingName == "FightThreeHeadsDragon" || cfg.f_sBuildingName.Contains("NewGamingType"))
            {
                if (m_fort != null)
                {
                    Debug.LogError("同一阵营不能有多个基地");
                    return;
                }

                //【生成基地】
                Vector3 vecPos = cfg.f_vec3Pos;
                var uXStartWalkPos = Mathf.Abs(vecPos.x * 2.0f);
                var uZStartWalkPos = Mathf.Abs(vecPos.z * 2.0f);

                m_vecFortBirthPos = vecPos;

                m_fort = CSPrefabMgr.CreateFort(this, cfg.f_sBuildingName, vecPos, cfg.f_fAngle, m_iDir, bIsBattleShow);
                m_fort.Init(m_bIsPlayer, this, bIsBattleShow);

                //【填充网格信息】
                var lstMayInContactMeshGridList = new List<CSTeamMeshGridList>();
                lstMayInContactMeshGridList.Add(m_targetTeam.m_floorMeshGridList);

                m_fort.InitMeshInfo(m_floorMeshGridList, lstMayInContactMeshGridList);
            }
            else if (cfg.f_sBuildingName == "岩浆地表")
            {
                // Magma terrain is a visual object only; it joins no list or grid.
                var obj = CSPrefabMgr.CreateGameObject("MagmaTerrain");
                obj.transform.localPosition = cfg.f_vec3Pos;
            }
            else if (cfg.f_sBuildingName == "木头")
            {
                // A later "木头" entry replaces the previous woodcutting instance.
                m_woodcutting = new CSWoodcutting();
                m_woodcutting.CreateWood(cfg.f_vec3Pos);
            }
            else
            {
                var floor = CSPrefabMgr.CreateBuilding(cfg.f_sBuildingName, cfg.f_vec3Pos);
                floor.Init(this, cfg.f_sBuildingName, 0, false);
                // Generic buildings are floor members, so they can be targeted, are counted by
                // GetMemberCountByType and are returned by GetAllMembers.
                m_lstFloorMembers.Add(floor);

                List<CSTeamMeshGridList> lstMeshGridList = new List<CSTeamMeshGridList>();
                lstMeshGridList.Add(m_targetTeam.m_floorMeshGridList);
                floor.InitMeshInfo(m_floorMeshGridList, lstMeshGridList);
            }
        }

        /// <summary>
        /// Spawns exactly one monster at the configured position and angle.
        /// </summary>
        public void CreateMonster(CSBattlefieldCfg cfg)
        {
            RecruitMonsters(cfg.f_sMonsterName, 1, cfg.f_vec3Pos, cfg.f_fAngle);
        }

        /// <summary>
        /// Pushes the current population and gatherer-cap flag to the UI with the player population
        /// limit.
        /// </summary>
        public void SetPopulation()
        {
            int uPlayerPopulationLimit = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uPlayerPopulationLimit;
            CSDll2Unity.SetPopulation(m_bIsPlayer, m_uCurPopulation, m_bMaxGatherNum, uPlayerPopulationLimit);
        }

        //每次减少士兵一个单位的半径
        private void ResetSameModelRvoRadius(List<CSBaseSufferer> lstMember, CSCharacter character, bool isCreate)
        {
            // Updates the team-wide count for this model, then, when the count is at or above the
            // config start number, shrinks the avoidance radius of every same-model character in
            // the given band: base radius minus (count minus start) times step, times model scale,
            // floored at minimum times scale. Example: count 12, start 10, radius 0.5, step 0.05,
            // scale 2 gives (0.5 - 0.1) * 2 = 0.8; a minimum of 0.3 gives a floor of 0.6, so 0.8
            // is kept.
            string model = character.f_sModelName;
            if (isCreate)
            {
                if (m_dicEachCharacterNum.ContainsKey(model))
                {
                    m_dicEachCharacterNum[model] += 1;
                }
                else
                {
                    m_dicEachCharacterNum.Add(model, 1);
                }
            }
            else
            {
                // The decrement needs the model to have been counted at creation; the Dictionary
                // indexer throws KeyNotFoundException for an absent key.
                m_dicEachCharacterNum[model] -= 1;
            }

            for (int i = 0; i < lstMember.Count; i++)
            {
                CSCharacter cCharacter = lstMember[i] as CSCharacter;
                if (cCharacter != null)
                {
                    if (cCharacter.f_sModelName == model)
                    {
                        int uNeedReduceCount = m_dicEachCharacterNum[model] - CSResSoldierScaleCfg.GetData(model).f_uStartNumToReduceRvoRadius;

                        // Below the start number nothing is written and the characters keep
                        // whatever radius they last had.
                        if (uNeedReduceCount >= 0)
                        {
                            float f = (CSResSoldierScaleCfg.GetData(model).f_fRvoRadius - uNeedReduceCount * CSResSoldierScaleCfg.GetData(model).f_fEachReduceValue) * CSResSoldierScaleCfg.GetData(model).modelScale;
                            float fMinimumRvoRadiusValue = CSResSoldierScaleCfg.GetData(model).f_fMinimumRvoRadiusValue * CSResSoldierScaleCfg.GetData(model).modelScale;
                            if (f <= fMinimumRvoRadiusValue)
                            {
                                cCharacter.f_fRvoRadius = fMinimumRvoRadiusValue;
                            }
                            else
                            {
                                cCharacter.f_fRvoRadius = f;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spawn routine behind every Recruit method. It enforces this side's population limit,
        /// refuses gatherers past the cap, creates and initialises the character with an entity id,
        /// files it into the sky, floor or gatherer list with mesh grids, builds its HP bar outside
        /// battle show, puts it in a band, counts it and adds a minimap sign. It returns null when
        /// refused, and callers must handle that.
        /// </summary>
        private CSCharacter CreateSoldier(string sSoldierName, Vector3 pos, bool bPlayer, bool bAddpopulation, CSCharacter owner = null,
            bool bIsBattery = false, bool bRefreshWave = false, int uWaveIndex = -1, float fDataScale = 1.0f, bool bBattleShow = false, bool bShowSoldierName = false
            , bool bIsSkillSoldier = false)
        {
            //  人口限制 x
            int playerPopulationLimit = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uPlayerPopulationLimit;
            int enemyPopulationLimit = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uEmenyPopulationLimit;
            int thisPopulationLimit = bPlayer ? playerPopulationLimit : enemyPopulationLimit;
            // At or over the limit only battery spawns are turned away here; the next check also
            // rejects anything whose population would push past the limit.
            if (f_uCurPopulation >= thisPopulationLimit)
            {
                if (bIsBattery)
                {
                    return null;
                }
            }

            var cSoldierData = CSSoldierCfg.GetData(sSoldierName);

            if (m_bMaxGatherNum)
            {
                if (cSoldierData.f_sAIType == "采集")
                {
                    return null;
                }
            }

            // Example: limit 20, current 18, population 3 gives 21 > 20, so null is returned. The
            // check applies even when bAddpopulation is false, although such soldiers are never
            // added to the total.
            if (f_uCurPopulation + cSoldierData.population > thisPopulationLimit)
            {
                return null;
            }


            CSCharacter character = null;
            // Added through the property so the population UI refreshes at once, before the prefab
            // exists.
            if (bAddpopulation)
            {
                f_uCurPopulation = f_uCurPopulation + cSoldierData.population;
            }
            // Global object count; RemoveMember lowers it only when the member was found in one of
            // its lists.
            CSBattleMgr.f_instance.f_uObjCount += 1;
            // Gatherers get speed scales of 1, join no mesh grid and are kept only in the gatherer
            // list; their entity id is assigned after Init, unlike other soldiers.
            if (cSoldierData.f_sAIType == "采集")
            {
                character = CSPrefabMgr.CreateCharacter(cSoldierData.prefabName, bPlayer, bShowSoldierName, sSoldierName);
                character.Init(m_bIsPlayer, sSoldierName, this, pos, bAddpopulation, owner, bIsBattery, bRefreshWave, uWaveIndex, 1, 1, 1, false);

                character.f_uEntityId = CSEntityMgr.f_Inst.CreateEntityId(character);

                string type = cSoldierData.f_sType;

                GameObject goTitle = character.f_goTitle;
                var fSliderLength = CSSoldierCfg.GetData(character.f_sModelName).f_fHpBarScale * CSBattleValueCfg.GetData("血条一个单位的长度").f_fNum;

                if (!bBattleShow)
                {
                    if (CSSceneMgr.f_sCurFieldId != "battleShow")
                    {
                        CSDll2Unity.CreateHpBar(character.f_uEntityId, goTitle.transform.position, false, false, character.f_sModelName, character.f_bIsPlayer, true, type, fSliderLength);
                        var slider = new CSCharacterSlider(character);
                        character.RefreshHP(character.curHP, character.maxHP);
                    }
                }

                m_lstGatherMembers.Add(character);
                m_uCurGatherNum++;
                // Only the player side shows the collect count, and it reads the fort's entity id,
                // so a fort must exist here.
                if (m_uCurGatherNum != 0)
                {
                    if (m_bIsPlayer)
                    {
                        CSDll2Unity.SetCollectCount(f_fort.f_uEntityId, m_uCurGatherNum);
                    }
                }
                // Example with a cap of 3: the third gatherer sets the flag and refreshes the UI;
                // a fourth is refused near the top of this method.
                if (m_uMaxGatherNum <= m_uCurGatherNum)
                {
                    m_bMaxGatherNum = true;
                    CSDll2Unity.SetPopulation(m_bIsPlayer, m_uCurPopulation, m_bMaxGatherNum, thisPopulationLimit);
                }

                // Starts the collect-guide camera effect when a gatherer appears while the guide
                // step is still untriggered; CameraHoming later uses the instance made here.
                if (CSGuideTrigger.ms_bCollectGuide)
                {
                    if (CSCommunication.ms_instance != null)
                    {
                        if (!CSCommunication.ms_instance.RetGuideTriggerState("点击采矿兵", true))
                        {
                            m_collectEffect = new CSCollectEffect();
                            m_collectEffect.LookCollect();
                        }
                    }
                }
            }
            else
            {
                // Non-gatherers get their entity id before Init and receive the team's current
                // speed scales.
                m_uSoldierNum++;
                CSBattleMgr.f_instance.SetActionLimit();
                character = CSPrefabMgr.CreateCharacter(cSoldierData.prefabName, bPlayer, bShowSoldierName, sSoldierName);
                character.f_uEntityId = CSEntityMgr.f_Inst.CreateEntityId(character);
                character.Init(m_bIsPlayer, sSoldierName, this, pos, bAddpopulation, owner, bIsBattery, bRefreshWave, uWaveIndex, fDataScale, m_AttackSpeedScale, m_MoveSpeedScale, bIsSkillSoldier);

                string attackType = cSoldierData.f_sAttackSolidersType;

                // Healers look for contacts in their own team's grids so they can reach allies;
                // every other AI type uses the opposing team's grids.
                var targetTeam = cSoldierData.f_sAIType == "治愈" ? this : m_targetTeam;
                var lstMayInContactMeshGridList = new List<CSTeamMeshGridList>();
                // Attack types are matched by substring, so a type naming both sky and floor adds
                // both grids, and one naming neither leaves the contact list empty.
                if (attackType.Contains("天空"))
                {
                    lstMayInContactMeshGridList.Add(targetTeam.m_skyMeshGridList);
                }
                if (attackType.Contains("地面"))
                {
                    lstMayInContactMeshGridList.Add(targetTeam.m_floorMeshGridList);
                }

                // Soldier types other than these two join neither list and no own grid.
                switch (cSoldierData.f_sSoliderType)
                {
                    case "地面":
                        {
                            m_lstFloorMembers.Add(character);
                            character.InitMeshInfo(m_floorMeshGridList, lstMayInContactMeshGridList);
                        }
                        break;
                    case "天空":
                        {
                            m_lstSkyMembers.Add(character);
                            character.InitMeshInfo(m_skyMeshGridList, lstMayInContactMeshGridList);
                        }
                        break;
                }

                if (!bBattleShow)
                {
                    if (CSSceneMgr.f_sCurFieldId != "battleShow")
                    {
                        // The woodcutting helper finds the "木头" soldier through this static id.
                        if (sSoldierName == "木头")
                        {
                            CSWoodcutting.ms_uWoodEntityID = character.f_uEntityId;
                        }

                        string type = cSoldierData.f_sType;

                        GameObject goTitle = character.f_goTitle;
                        var fSliderLength = CSSoldierCfg.GetData(character.f_sModelName).f_fHpBarScale * CSBattleValueCfg.GetData("血条一个单位的长度").f_fNum;
                        CSDll2Unity.CreateHpBar(character.f_uEntityId, goTitle.transform.position, false, false, character.f_sModelName, character.f_bIsPlayer, true, type, fSliderLength);
                        CSCharacterSlider cSSlider = new CSCharacterSlider(character);
                        character.RefreshHP(character.curHP, character.maxHP);
                    }
                }
            }


            if (bBattleShow)
            {
                character.f_bIsBattleShow = bBattleShow;
            }

            // Band placement drives rest formation and crowd-radius shrinking; "空军" and "英雄" share
            // the middle band, and any other type joins no band.
            switch (cSoldierData.f_sType)
            {
                case "前排":
                    {
                        m_lstFrontMembers.Add(character);
                        ResetSameModelRvoRadius(m_lstFrontMembers, character, true);
                        break;
                    }
                case "中排":
                case "空军":
                case "英雄":
                    {
                        m_lstMiddleMembers.Add(character);
                        ResetSameModelRvoRadius(m_lstMiddleMembers, character, true);
                        break;
                    }
                case "后排":
                    {
                        m_lstBackMembers.Add(character);
                        ResetSameModelRvoRadius(m_lstBackMembers, character, true);
                        break;
                    }
            }

            // Keyed by the requested soldier name; OnSoliderDie decrements by model name and
            // clamps at zero.
            if (!m_dictActiveSolidersCount.ContainsKey(sSoldierName))
            {
                m_dictActiveSolidersCount[sSoldierName] = 0;
            }
            m_dictActiveSolidersCount[sSoldierName]++;

            if (CSSceneMgr.f_sCurFieldId != "battleShow")
            {
                // Minimap signs are placed relative to both forts, so none is made unless both
                // exist.
                if ((m_fort != null) && (m_targetTeam.m_fort != null))
                {                    
                    character._characterMapSign = SCR_MiniMapController._instance.InitSoldierSign(sSoldierName, pos, bPlayer, m_fort.f_position, m_targetTeam.m_fort.f_position);
                }
            }

            if (bPlayer)
            {
                if (CSTaskGoalStar.f_instance != null)
                {
                    CSTaskGoalStar.f_instance.RetSummonCount(sSoldierName);
                }
            }
            if (cSoldierData.f_sSpecificDefense == "空军")
            {
                character.AddGoldCircle();
            }
            // The player's system-type soldier becomes the passive-skill button's hero; a newer
            // one replaces the stored id.
            if (cSoldierData.f_sSystemSoldierType == "系统兵种")
            {
                if (bPlayer)
                {
                    SCR_PassiveSkillBtnMgr.f_instance.f_PlayerSysHeroId = character.f_uEntityId;
                }
            }
            return character;
        }

        /// <summary>
        /// Only during the guide, on the configured field, and until the hero-control guide is
        /// finished, recruits the "英雄" through the parabolic spawner using mana, five units above
        /// the origin.
        /// </summary>
        public void CreateSuperMan()
        {
            if (SCR_GuideMgr.m_bGuideState)
            {
                if (CSSceneMgr.f_sCurFieldId == CSBattleStrValueCfg.GetData("可添加英雄").Value)
                {
                    if (!I_Unity2Dll.CheckFinished("英雄控制指引"))
                    {
                        CSParabolicRefreshSoldiers.RecruitSoldiersAndUseMP("英雄", Vector3.up * 5f, true, false);
                    }
                }
            }

        }

        /// <summary>
        /// Depends on m_collectEffect, which exists only after CreateSoldier has started the
        /// collect guide.
        /// </summary>
        public void CameraHoming()
        {
            m_collectEffect.CameraHoming();
        }

        /// <summary>
        /// Puts a character into the floor list under a fresh entity id and builds its HP bar; it
        /// adds no mesh grid, band or population entry.
        /// </summary>
        public void AddGatherToFloorMember(CSCharacter member)
        {
            m_lstFloorMembers.Add(member);
            member.f_uEntityId = CSEntityMgr.f_Inst.CreateEntityId(member);

            string type = CSSoldierCfg.GetData(member.f_sModelName).f_sType;
            GameObject goTitle = member.f_goTitle;
            var fSliderLength = CSSoldierCfg.GetData(member.f_sModelName).f_fHpBarScale * CSBattleValueCfg.GetData("血条一个单位的长度").f_fNum;
            CSDll2Unity.CreateHpBar(member.f_uEntityId, goTitle.transform.position, false, false, member.f_sModelName, member.f_bIsPlayer, true, type, fSliderLength);
            CSCharacterSlider cSSlider = new CSCharacterSlider(member);
            member.RefreshHP(member.curHP, member.maxHP);
        }

        /// <summary>
        /// Outside battle show a fort is required and null is returned without one. With
        /// bIsAddFortPos the position is an offset from the fort, and the whole batch spawns at the
        /// same point.
        /// </summary>
        public List<CSCharacter> RecruitSoldiers(string sSoldierName, int uCount, Vector3 pos, bool bPlayer, bool bAddpopulation, bool bIsAddFortPos = true, bool bIsBattery = false,
            bool bRefreshWave = false, int uWaveIndex = 0, float fDataScale = 1.0f, bool bBattleShow = false, bool bShowSoldierName = false, bool bIsSkillSoldier = false)
        {
            if (!bBattleShow)
            {
                if (m_fort == null)
                {
                    return null;
                }
            }

            List<CSCharacter> lstSoldiers = new List<CSCharacter>();

            var realPos = bIsAddFortPos ? m_fort.f_position + pos : pos;

            for (int i = 0; i < uCount; i++)
            {
                var character = CreateSoldier(sSoldierName, realPos, bPlayer, bAddpopulation,
                    null, bIsBattery, bRefreshWave, uWaveIndex,
                    fDataScale, bBattleShow, bShowSoldierName, bIsSkillSoldier);

                // Refused spawns still add a null entry, so the list length equals uCount.
                lstSoldiers.Add(character);
            }

            return lstSoldiers;
        }

        /// <summary>
        /// Creates a single player-side soldier that counts toward population, whatever uCount
        /// says.
        /// </summary>
        public CSCharacter RecruitSkeletonSoliders(string sSoldierName, int uCount, Vector3 pos)
        {
            return CreateSoldier(sSoldierName, pos, true, true, null, false, false, -1, 1, false);
        }

        /// <summary>
        /// Spawns up to uCount soldiers stacked upward, halts their AI and points each straight at
        /// its target's nearest point. It stops early, returning what it has, on the first refused
        /// spawn or on a soldier with no target; that soldier stays created but is not in the list.
        /// </summary>
        public List<CSCharacter> RecruitFissionSoldiers(string sSoldierName, int uCount, Vector3 pos, bool bPlayer, bool bAddpopulation)
        {
            List<CSCharacter> lstSoldiers = new List<CSCharacter>();

            for (int i = 0; i < uCount; i++)
            {
                var character = CreateSoldier(sSoldierName, pos, bPlayer, bAddpopulation, null, false, false, -1, 1f, false);

                if (character == null)
                {
                    return lstSoldiers;
                }

                character.StopAI();
                // Each soldier rises by twice its radius per index. Example: radius 0.3 puts the
                // third soldier, index 2, 1.2 above the spawn point.
                character.f_position = character.f_position + new Vector3(0, character.f_fRvoRadius * 2 * i, 0);
                if (character.f_target == null)
                {
                    return lstSoldiers;
                }
                var tarPos = character.f_target.GetNearestPos(character.f_position);
                // Y is zeroed on both points so the direction stays horizontal.
                var dir = new Vector3(tarPos.x, 0, tarPos.z) - new Vector3(character.f_position.x, 0, character.f_position.z);
                character.f_vecDirectDir = dir.normalized;
                lstSoldiers.Add(character);
            }
            return lstSoldiers;
        }

        /// <summary>
        /// Spawns one soldier counted toward population; a non-healer without a target yields null
        /// although the soldier itself remains. Healers get a zero direction, others face their
        /// target's nearest point on the horizontal plane.
        /// </summary>
        public CSCharacter RecruitDiggerSoldiers(string sSoldierName, int uCount, Vector3 pos, bool bPlayer)
        {
            var character = CreateSoldier(sSoldierName, pos, bPlayer, true, null, false, false, 0, 1f, CSSceneMgr.f_sCurFieldId == "battleShow", false, false);
            if (character == null || (character.f_target == null && character.f_sAIType != "治愈"))
            {
                return null;
            }

            if (character.f_sAIType != "治愈")
            {
                var tarPos = character.f_target.GetNearestPos(character.f_position);
                var dir = new Vector3(tarPos.x, 0, tarPos.z) - new Vector3(character.f_position.x, 0, character.f_position.z);
                character.f_vecDirectDir = dir.normalized;
            }
            else
            {
                character.f_vecDirectDir = Vector3.zero;
            }


            return character;
        }

        /// <summary>
        /// Creates the "弹弓石人" at the bullet on the owner's side, outside population, and links it
        /// back to the owner as its character bullet; the owner must be a CSCharacter. Returns null
        /// when the team has no fort.
        /// </summary>
        public List<CSCharacter> RecruitSoldiers(CSBullet bullet)
        {
            List<CSCharacter> lstSoldiers = new List<CSCharacter>();

            if (m_fort == null)
            {
                return null;
            }

            for (int i = 0; i < 1; i++)
            {
                var owner = bullet.owner as CSCharacter;
                var character = CreateSoldier("弹弓石人", bullet.f_position, bullet.owner.f_bIsPlayer, false, owner, false, false, 0, 1f, CSSceneMgr.f_sCurFieldId == "battleShow");
                owner.f_CharacterBullet = character;
                lstSoldiers.Add(character);
            }

            return lstSoldiers;
        }

        /// <summary>
        /// Config is read again for each monster. Bosses go to m_Boss instead of the floor list, so
        /// with several bosses only the last one is kept.
        /// </summary>
        public void RecruitMonsters(string sMonsterName, int uCount, Vector3 pos, float fAngle = 0, GameObject parent = null)
        {
            for (int i = 0; i < uCount; i++)
            {
                var modelName = CSMonsterCfg.GetData(sMonsterName).f_sModelName;
                var monster = CSPrefabMgr.CreateMonster(modelName, fAngle);
                monster.Init(m_bIsPlayer, sMonsterName, pos, this);

                if (CSMonsterCfg.GetData(sMonsterName).f_sMonsterType == "Boss")
                {
                    m_Boss = monster;
                }
                else
                {
                    m_lstFloorMembers.Add(monster);
                }
                monster.SetParent(parent);
            }
        }

        /// <summary>
        /// Single-monster form of RecruitMonsters that also returns the created monster.
        /// </summary>
        public CSBaseSufferer RecruitSingleMonsters(string sMonsterName, Vector3 pos, float fAngle = 0, GameObject parent = null)
        {
            var modelName = CSMonsterCfg.GetData(sMonsterName).f_sModelName;
            var monster = CSPrefabMgr.CreateMonster(modelName, fAngle);
            monster.Init(m_bIsPlayer, sMonsterName, pos, this);

            if (CSMonsterCfg.GetData(sMonsterName).f_sMonsterType == "Boss")
            {
                m_Boss = monster;
            }
            else
            {
                m_lstFloorMembers.Add(monster);
            }
            monster.SetParent(parent);
            return monster;
        }

        /// <summary>
        /// Spawns at the given absolute position without checking for a fort and without adding
        /// population.
        /// </summary>
        public void RecruitSoldiersWithoutFort(string sSoldierName, int uCount, Vector3 pos, bool bPlayer)
        {
            for (int i = 0; i < uCount; i++)
            {
                CreateSoldier(sSoldierName, pos, bPlayer, false);
            }


        }

        /// <summary>
        /// Sends the fort's HP to the player or the enemy display according to this team's side.
        /// </summary>
        public void RefreshHP(float fCurHP, float fMaxHP)
        {
            if (m_bIsPlayer)
            {
                CSDll2Unity.SetPlayerFortHP(fCurHP, fMaxHP);
            }
            else
            {
                CSDll2Unity.SetEnemyFortHP(fCurHP, fMaxHP);
            }

        }

        /// <summary>
        /// The player side also updates the fort mana panel and upgrade cost; the magic value is
        /// sent for both sides.
        /// </summary>
        public void RefreshMP(int uCurMP, int uMaxMP, int uUpgradeConMP)
        {
            if (m_bIsPlayer)
            {
                CSDll2Unity.SetPlayerFortMP(uCurMP, uMaxMP, uUpgradeConMP);
            }
            CSDll2Unity.SetCurMaigcValue(m_bIsPlayer, uCurMP, uMaxMP);
        }

        /// <summary>
        /// The fort level display exists only for the player.
        /// </summary>
        public void RefreshFortLevel(int uCurLevel, int uMaxLevel)
        {
            if (!m_bIsPlayer)
            {
                return;
            }

            CSDll2Unity.RefreshFortLevel(uCurLevel, uMaxLevel);
        }

        public void RefreshUpConsumeMP(int uConsumeMP)
        {
            if (!m_bIsPlayer)
            { return; }

            CSDll2Unity.SetUpConsumeValue(uConsumeMP);
        }

        /// <summary>
        /// Checks and spends in one step; with no fort or too little mana it returns false and
        /// spends nothing.
        /// </summary>
        public bool CheckFortMP(int uMP)
        {
            if (m_fort != null)
            {
                if (m_fort.IsHaveEnoughMP(uMP, 1))
                {
                    m_fort.UseMP(uMP, 1);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The player's "英雄横向冲击波" also triggers the camera shockwave before the fort runs the
        /// skill.
        /// </summary>
        public void DoSkill(string sSkillName)
        {

            if (m_fort == null)
            {
                return;
            }
            if (m_bIsPlayer)
            {
                switch (sSkillName)
                {
                    case "英雄横向冲击波":
                        SCR_BattleScene.m_scrBattleCameraMove.DoSkillHorizontalShockWave();
                        break;
                    default:
                        break;
                }
            }

            m_fort.DoSkill(sSkillName);
        }

        /// <summary>
        /// Runs the passive skill on the front-most player unit with that model name; logs and
        /// returns false when none is found.
        /// </summary>
        public bool DoPassiveSkill(string sSkillName, string sHeroName)
        {
            var target = CheckFrontByHeroName(sHeroName);
            if (target != null)
            {
                return target.DoPassiveSkill(sSkillName);
            }
            else
            {
                Debug.Log("Dont have " + sHeroName);
                return false;
            }
        }

        /// <summary>
        /// Searches the player team's floor and sky lists whichever team it is called on, and
        /// returns the match with the greatest x. Starting from float.MinValue lets any match win
        /// the first comparison; on equal x the earlier one stays, floor before sky.
        /// </summary>
        public CSCharacter CheckFrontByHeroName(string sHeroName)
        {
            CSCharacter rstTarget = null;
            float fFrontPosition = float.MinValue;

            List<List<CSBaseSufferer>> lstTeam = new List<List<CSBaseSufferer>>();

            List<CSBaseSufferer> lstGround = CSBattleMgr.f_instance.f_playerTeam.f_lstFloorMembers;
            List<CSBaseSufferer> lstSky = CSBattleMgr.f_instance.f_playerTeam.f_lstSkyMembers;

            lstTeam.Add(lstGround);
            lstTeam.Add(lstSky);

            for (int i = 0; i < lstTeam.Count; i++)
            {
                for (int j = 0; j < lstTeam[i].Count; j++)
                {
                    CSCharacter pChar = lstTeam[i][j] as CSCharacter;
                    if (pChar != null && pChar.f_sModelName == sHeroName && lstTeam[i][j].f_position.x > fFrontPosition)
                    {
                        fFrontPosition = lstTeam[i][j].f_position.x;
                        rstTarget = pChar;
                    }
                }
            }
            return rstTarget;

        }

        /// <summary>
        /// Upgrades the fort and grants one "采矿兵" at the fort position, counted toward population;
        /// nothing happens without a fort.
        /// </summary>
        public void TechUpgrade()
        {
            if (m_fort != null)
            {
                m_fort.TechUpgrade();
                RecruitSoldiers("采矿兵", 1, Vector3.zero, true, true);
            }
        }

        /// <summary>
        /// After this, fort-dependent calls see null: recruiting outside battle show returns null
        /// and f_vec3FortTopPos falls back to the boss.
        /// </summary>
        public void OnFortDie()
        {
            m_fort = null;
        }

        /// <summary>
        /// Takes a unit out of its layer and type lists. Only when it was found in a list and is a
        /// character does it undo its population, feed the player's battery for enemy losses,
        /// update morale in the battle scene, give the opposing fort the soldier's death mana and
        /// lower the global object count. Band lists and active counts are handled by OnSoliderDie.
        /// </summary>
        public void RemoveMember(CSBaseSufferer battler)
        {
            battler.RemoveInLayer();
            bool isContainsMember = false;

            var sufferInfo = battler as CSCharacter;

            switch (battler.f_sSoliderType)
            {
                case "地面":
                    isContainsMember = m_lstFloorMembers.Remove(battler);
                    break;
                case "天空":
                    isContainsMember = m_lstSkyMembers.Remove(battler);
                    break;
                case "地下":
                    isContainsMember = m_lstUnderMembers.Remove(battler);
                    break;
            }

            // Cactus and gatherer AI types are also removed from their own lists. The cactus
            // removal keeps an earlier match, while the gatherer removal's result replaces the flag.
            if (battler.f_sAIType == "仙人掌")
            {
                isContainsMember |= m_lstUnderMembers.Remove(battler);
            }

            if (battler.f_sAIType == "采集")
            {
                isContainsMember = m_lstGatherMembers.Remove(battler);
            }

            // Non-character members skip all bookkeeping below, and so does a unit that was in
            // none of the lists.
            if (isContainsMember && sufferInfo != null)
            {
                //  总人口计算
                var soldierCfg = CSSoldierCfg.GetData(sufferInfo.f_sModelName);
                if (sufferInfo.f_bAddPopulation)
                {
                    f_uCurPopulation -= soldierCfg.population;
                }

                // An enemy loss charges the player team's battery, not this team's.
                if (!m_bIsPlayer)
                {
                    if (m_battery != null)
                    {
                        CSBattleMgr.f_instance.f_playerTeam.SetBatteryPercent(soldierCfg);
                    }
                }

                // Morale runs on the team that lost the member, and only the enemy team's counter
                // ever rises.
                if (SCR_InitGame.LoadedLevelName == "battleScene")
                {
                    Morale();
                }

                if (CSSceneMgr.f_sCurFieldId != "battleShow")
                {
                    if (f_targetTeam.m_fort != null)
                    {
                        f_targetTeam.m_fort.RecoverMP(soldierCfg.f_uDieAddMp, false, false, true);

                    }
                }

                CSBattleMgr.f_instance.f_uObjCount -= 1;
            }

            if (sufferInfo != null)
            {
                var systemSoldierType = CSSoldierCfg.GetData(sufferInfo.f_sModelName).f_sSystemSoldierType;
                // When system heroes may be added and the player team has no super hero, a player
                // system soldier's death is reported to the demo scene object.
                if (CSBattleMgr.f_bCanAddSystemHero)
                {
                    if (m_bIsPlayer)
                    {
                        if (systemSoldierType == "系统兵种")
                        {
                            if (CSBattleMgr.f_instance.f_playerTeam.f_SuperMan == null)
                            {
                                if (SCR_Demo2SceneObj.f_instance != null)
                                {
                                    SCR_Demo2SceneObj.f_instance.SystemHeroDie(sufferInfo.f_sModelName);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks through the player team's floor and sky lists for a character with the model name;
        /// the break leaves only the inner loop, but the result is already true by then.
        /// </summary>
        private bool CheckIsHave(string sHeroName)
        {

            List<List<CSBaseSufferer>> lstTeam = new List<List<CSBaseSufferer>>();

            List<CSBaseSufferer> lstGround = CSBattleMgr.f_instance.f_playerTeam.f_lstFloorMembers;
            List<CSBaseSufferer> lstSky = CSBattleMgr.f_instance.f_playerTeam.f_lstSkyMembers;

            lstTeam.Add(lstGround);
            lstTeam.Add(lstSky);

            bool bIsHave = false;
            for (int i = 0; i < lstTeam.Count; i++)
            {
                for (int j = 0; j < lstTeam[i].Count; j++)
                {
                    CSCharacter pChar = lstTeam[i][j] as CSCharacter;
                    if (pChar != null && pChar.f_sModelName == sHeroName)
                    {
                        bIsHave = true;
                        break;
                    }
                }
            }
            return bIsHave;
        }

        /// <summary>
        /// Membership-only removal for lifting a unit out for a while: no population, mana, battery
        /// or count changes. ProvisionalAddMember puts it back under the same list rules.
        /// </summary>
        public void ProvisionalRemoveMember(CSBaseSufferer battler)
        {
            battler.RemoveInLayer();

            switch (battler.f_sSoliderType)
            {
                case "地面":
                    m_lstFloorMembers.Remove(battler);
                    break;
                case "天空":
                    m_lstSkyMembers.Remove(battler);
                    break;
                case "地下":
                    m_lstUnderMembers.Remove(battler);
                    break;
            }

            if (battler.f_sAIType == "仙人掌")
            {
                m_lstUnderMembers.Remove(battler);
            }

            if (battler.f_sAIType == "采集")
            {
                m_lstGatherMembers.Remove(battler);
            }
        }

        /// <summary>
        /// Inverse of ProvisionalRemoveMember, adding to the same lists that removal takes from;
        /// RemoveInLayer is still called first.
        /// </summary>
        public void ProvisionalAddMember(CSBaseSufferer battler)
        {
            battler.RemoveInLayer();
            switch (battler.f_sSoliderType)
            {
                case "地面":
                    m_lstFloorMembers.Add(battler);
                    break;
                case "天空":
                    m_lstSkyMembers.Add(battler);
                    break;
                case "地下":
                    m_lstUnderMembers.Add(battler);
                    break;
            }

            if (battler.f_sAIType == "仙人掌")
            {
                m_lstUnderMembers.Add(battler);
            }

            if (battler.f_sAIType == "采集")
            {
                m_lstGatherMembers.Add(battler);
            }
        }

        /// <summary>
        /// Counts enemy losses toward the player hero's morale. It needs a living player super hero
        /// and the "英雄3" skill. Example with a threshold of 100: the hundredth enemy loss resets
        /// the count to 0, sends it to the UI, clears the shared flag and starts the picture, whose
        /// end calls MoralePIP.
        /// </summary>
        private void Morale()
        {
            CSTeam team = CSBattleMgr.f_instance.f_playerTeam;
            if (team.m_SuperMan == null)
            {
                return;
            }
            if (team.m_SuperMan.f_bIsDie)
            {
                return;
            }
            if (CSHeroSkillData.CheckIsHaveSkill("英雄3", true))
            {
                if (!m_bIsPlayer)
                {
                    m_fMoraleNum = m_fMoraleNum + 1;
                }

                if (!m_bIsPlayer)
                {
                    CSDll2Unity.SetMoraleValue(m_fMoraleNum);
                }

                if (m_fMoraleNum >= m_fMaxMoraleNum)
                {
                    // Communication playback is stopped as soon as the threshold is met, even when
                    // the buff gate below is closed.
                    if (CSCommunication.ms_instance != null)
                    {
                        CSCommunication.ms_instance.f_bPlaying = false;
                    }
                    if (m_bCanAddSpeedBuff)
                    {
                        if (ms_bIsOpenAddSpeedBuff)
                        {
                            ms_bIsOpenAddSpeedBuff = false;
                            var strSkillPIP = CSSkillCfg.GetData("百人斩").f_sPIPAniName;
                            var strPIPPrafab = CSSkillCfg.GetData("百人斩").f_sPIPPrafabName;
                            m_fMoraleNum = 0;
                            if (!m_bIsPlayer)
                            {
                                CSDll2Unity.SetMoraleValue(m_fMoraleNum);
                            }
                            CSPassiveSkillPIP pip = new CSPassiveSkillPIP(team.m_SuperMan, "PICHundredkill", "PIC_Hundredkill"
                                 , MoralePIP);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Callback after the morale picture. On the enemy team, where morale is counted, it
        /// applies "加速" and shows the bomb; the player branch applies "加速敌".
        /// </summary>
        void MoralePIP()
        {
            if (!(m_bIsPlayer))
            {
                CSBuff.SetSoldierSpeed("加速");

                CSDll2Unity.SetBombActive(true);
            }
            else
            {
                CSBuff.SetSoldierSpeed("加速敌");
            }
        }

        public CSTeam f_targetTeam
        {
            get
            {
                return m_targetTeam;
            }
        }

        public bool f_bIsPlayer
        {
            get
            {
                return m_bIsPlayer;
            }
        }

        public CSWall f_wall
        {
            get
            {
                return m_wall;
            }

            set
            {
                m_wall = value;
            }
        }

        public bool f_bMaxGatherNum
        {
            get
            {
                return m_bMaxGatherNum;
            }

            set
            {
                m_bMaxGatherNum = value;

            }
        }

        public List<CSMine> f_lstHaciendas
        {
            get
            {
                return m_lstHaciendas;
            }
        }

        public int f_uCurPopulation
        {
            get
            {
                return m_uCurPopulation;
            }

            // Every write pushes the new total to the UI with this side's own limit, player or
            // enemy.
            set
            {
                m_uCurPopulation = value;

                int uPlayerPopulationLimit = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uPlayerPopulationLimit;
                if (!m_bIsPlayer)
                {
                    uPlayerPopulationLimit = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uEmenyPopulationLimit;
                }
                CSDll2Unity.SetPopulation(m_bIsPlayer, m_uCurPopulation, m_bMaxGatherNum, uPlayerPopulationLimit);
            }
        }

        public int f_uCurGatherNum
        {
            get
            {
                return m_uCurGatherNum;
            }

            set
            {
                m_uCurGatherNum = value;
            }
        }

        public CSFort f_fort
        {
            get
            {
                return m_fort;
            }
        }

        /// <summary>
        /// Top of the living fort, the birth position if the fort is dead, the boss position when
        /// there is no fort, or zero when neither exists.
        /// </summary>
        public Vector3 f_vec3FortTopPos
        {
            get
            {
                Vector3 vecPos;
                if (m_fort != null)
                {
                    if (m_fort.f_bIsDie)
                    {
                        return m_vecFortBirthPos;
                    }

                    vecPos = m_fort.f_position;
                    vecPos.y += m_fort.f_fHeight;
                }
                else if (m_Boss != null)
                {
                    vecPos = m_Boss.f_position;
                }
                else
                {
                    return Vector3.zero;
                }

                return vecPos;
            }
        }

        /// <summary>
        /// Requires m_fort to be non-null; after OnFortDie a read throws NullReferenceException. A
        /// dead fort yields the birth position.
        /// </summary>
        public Vector3 f_vec3FortRefresh01
        {
            get
            {
                if (m_fort.f_bIsDie)
                {
                    return m_vecFortBirthPos;
                }
                return m_fort.f_vec3FortRefresh01;
            }
        }

        public Vector3 f_vec3FortRefresh02
        {
            get
            {
                if (m_fort.f_bIsDie)
                {
                    return m_vecFortBirthPos;
                }
                return m_fort.f_vec3FortRefresh02;
            }
        }

        public List<CSBaseSufferer> f_lstFloorMembers
        {
            get
            {
                return m_lstFloorMembers;
            }
        }

        public CSMonster f_Boss
        {
            get
            {
                return m_Boss;
            }
        }

        public List<CSBaseSufferer> f_lstSkyMembers
        {
            get
            {
                return m_lstSkyMembers;
            }
        }

        public List<CSBaseSufferer> f_lstUnderMembers
        {
            get
            {
                return m_lstUnderMembers;
            }
        }

        public List<CSBaseSufferer> f_lstGatherMembers
        {
            get
            {
                return m_lstGatherMembers;
            }
        }

        public CSTeamMeshGridList f_skyMeshGridList
        {
            get
            {
                return m_skyMeshGridList;
            }
        }

        public CSTeamMeshGridList f_floorMeshGridList
        {
            get
            {
                return m_floorMeshGridList;
            }
        }

        /// <summary>
        /// Unknown types give 0; gatherer and band lists are not counted here.
        /// </summary>
        public int GetMemberCountByType(string sType)
        {
            int uCount = 0;
            switch (sType)
            {
                case "地面":
                    uCount = m_lstFloorMembers.Count;
                    break;
                case "天空":
                    uCount = m_lstSkyMembers.Count;
                    break;
                case "地下":
                    uCount = m_lstUnderMembers.Count;
                    break;
            }

            return uCount;
        }

        /// <summary>
        /// uIndex must be in range for the chosen list; an unknown type returns null.
        /// </summary>
        public CSBaseSufferer GetMenberByTypeAndCount(string sType, int uIndex)
        {
            CSBaseSufferer battler = null;
            switch (sType)
            {
                case "地面":
                    battler = m_lstFloorMembers[uIndex];
                    break;
                case "天空":
                    battler = m_lstSkyMembers[uIndex];
                    break;
                case "地下":
                    battler = m_lstUnderMembers[uIndex];
                    break;
            }

            return battler;
        }

        /// <summary>
        /// Clears the gatherer count and cap flag and detaches each mine's gatherer, so gatherers
        /// can be recruited again.
        /// </summary>
        public void ResetGatherNum()
        {
            m_uCurGatherNum = 0;
            m_bMaxGatherNum = false;
            for (int i = 0; i < m_lstHaciendas.Count; i++)
            {
                m_lstHaciendas[i].f_Gather = null;
            }
        }
        /// <summary>
        /// Stops every living unit in the floor, sky and underground lists, then the boss, through
        /// the single-unit overload; with bResetPos units are scattered just outside the fort.
        /// </summary>
        public void GameOverStopAI(bool bResetPos = false, bool bRestMove = false)
        {
            int i = 0;
            for (i = 0; i < m_lstFloorMembers.Count; i++)
            {
                if (m_lstFloorMembers[i] != null)
                {
                    if (!m_lstFloorMembers[i].f_bIsDie)
                    {
                        GameOverStopAI(m_lstFloorMembers[i], bResetPos);
                    }
                }
            }
            for (i = 0; i < m_lstSkyMembers.Count; i++)
            {
                if (m_lstSkyMembers[i] != null)
                {
                    if (!m_lstSkyMembers[i].f_bIsDie)
                    {
                        GameOverStopAI(m_lstSkyMembers[i], bResetPos);
                    }
                }
            }
            for (i = 0; i < m_lstUnderMembers.Count; i++)
            {
                if (m_lstUnderMembers[i] != null)
                {
                    if (!m_lstUnderMembers[i].f_bIsDie)
                    {
                        GameOverStopAI(m_lstUnderMembers[i], bResetPos);
                    }
                }
            }
            if (m_Boss != null)
            {
                m_Boss.GameOverStopAI();
            }
        }

        /// <summary>
        /// Lays out the rest formation from the fort's front edge: back band first, then middle,
        /// then front, each call advancing the shared x so the bands stack outward. Needs a fort.
        /// Row count example: base z 5 and spacing 1 give ((int)4 - 1) * 2 + 1 = 7 slots per
        /// column.
        /// </summary>
        public void RestSetSoldierMovePos()
        {
            float fSoldierSpace = CSBattleValueCfg.GetData("中场休息小兵间隔").f_fNum;

            Vector3 vecBasePos = m_fort.f_position + (m_bIsPlayer ? Vector3.right : Vector3.left) * m_fort.f_fRadius;
            //  行数由整队可变换方向的距离决定
            int uLineNum = (((int)((vecBasePos.z - fSoldierSpace) / fSoldierSpace) - 1) * 2) + 1;

            //  先设置地空单位
            Vector3 vecPos = vecBasePos;
            SetMovePos(ref vecPos, m_lstBackMembers, fSoldierSpace, uLineNum, 3);
            SetMovePos(ref vecPos, m_lstMiddleMembers, fSoldierSpace, uLineNum, 2);
            SetMovePos(ref vecPos, m_lstFrontMembers, fSoldierSpace, uLineNum, 1);
        }

        public void RestCloseWall(bool bClose)
        {
            if (m_wall != null)
            {
                m_wall.RestCloseWall(bClose);
            }
        }

        /// <summary>
        /// Every band member is cast to CSCharacter with no null check.
        /// </summary>
        public void SetRestSp(bool bActive)
        {
            for (int i = 0; i < m_lstBackMembers.Count; i++)
            {
                CSCharacter character = m_lstBackMembers[i] as CSCharacter;
                character.SetRestSp(bActive);
            }

            for (int i = 0; i < m_lstMiddleMembers.Count; i++)
            {
                CSCharacter character = m_lstMiddleMembers[i] as CSCharacter;
                character.SetRestSp(bActive);
            }
            for (int i = 0; i < m_lstFrontMembers.Count; i++)
            {
                CSCharacter character = m_lstFrontMembers[i] as CSCharacter;
                character.SetRestSp(bActive);
            }
        }

        //  先设置地面地下士兵，然后设置投石兵，然后设置蛤蟆兵
        void SetMovePos(ref Vector3 vecPos, List<CSBaseSufferer> lstMembers, float fSoldierSpace, int uLineNum, int uIndex)
        {
            // Places the band's living non-gatherers in a zigzag column around the start z: with
            // spacing s they land on z, z+s, z-s, z+2s, z-2s and so on. After uLineNum units the
            // column moves one spacing toward the enemy, +x for the player and -x for the enemy,
            // and restarts at the base z.
            Vector3 vecOrgPos = vecPos;
            int uIndex1 = 0;

            // Each unit rolls 1 to 99 because Unity's integer Random.Range excludes its upper
            // bound; at or below the configured value it gets a fresh rest effect, replacing any
            // old one.
            int uProbability = CSBattleValueCfg.GetData("中场休息表情概率").f_uNum;
            for (int i = 0; i < lstMembers.Count; i++)
            {
                CSCharacter character = lstMembers[i] as CSCharacter;
                // Gatherers keep their current place and take no slot.
                if (character.f_sAIType == "采集")
                {
                    continue;
                }
                if (lstMembers[i] != null)
                {
                    if (!lstMembers[i].f_bIsDie)
                    {

                        int uRandomNum = UnityEngine.Random.Range(1, 100);
                        if (uRandomNum <= uProbability)
                        {
                            if (character.f_goRestSp != null)
                            {
                                GameObject.Destroy(character.f_goRestSp);
                            }

                            character.f_goRestSp = CSPrefabMgr.CreateGameObject("RestSp");
                            character.SetRestSp(true);
                        }

                        character.PlayAni(EActionState.eAS_Run01, true);
                        character.f_RestMovePos = vecOrgPos;
                        uIndex1 += 1;
                        vecOrgPos.z = (uIndex1 % 2) == 1 ? vecOrgPos.z + fSoldierSpace * uIndex1 : vecOrgPos.z - fSoldierSpace * uIndex1;
                        if ((uIndex1 % uLineNum) == 0)
                        {
                            vecPos.x = m_bIsPlayer ? vecPos.x + fSoldierSpace : vecPos.x - fSoldierSpace;
                            vecOrgPos = vecPos;
                        }
                    }
                }
            }

            // The band's x is stored only outside PVP refresh style; PVPSetRestPos sets the band
            // positions in that style.
            if (!CSSceneMgr.f_bPVPRefreshStyle)
            {
                switch (uIndex)
                {
                    case 1:
                        m_fFrontPos = vecPos.x;
                        break;
                    case 2:
                        m_fMiddlePos = vecPos.x;
                        break;
                    case 3:
                        m_fBackPos = vecPos.x;
                        break;
                }
            }

            // One more spacing so the next band starts clear of this one.
            vecPos.x = m_bIsPlayer ? vecPos.x + fSoldierSpace : vecPos.x - fSoldierSpace;
        }

        /// <summary>
        /// Stops one unit. Characters also stand, reset AI and attack rule, drop their target,
        /// optionally move just outside the fort, and sync minimap sign and HP bar to the new
        /// position.
        /// </summary>
        public void GameOverStopAI(CSBaseSufferer baseSufferer, bool bResetPos)
        {
            CSCharacter character = baseSufferer as CSCharacter;
            baseSufferer.GameOverStopAI();

            if (character == null)
            {
                return;
            }

            character.PlayAni(EActionState.eAS_Stand01, true);
            character.f_AI.OnRest();
            character.f_AttackRule.OnRest();

            character.f_target = null;


            if (bResetPos)
            {
                if (m_fort != null)
                {
                    RestResetPos(baseSufferer);
                }
            }

            if (character._characterMapSign != null)
            {
                SCR_MiniMapController._instance.UpdateSoldierSign(character._characterMapSign.transform, character.f_position);
            }

            CSDll2Unity.UpdateSliderPos(character.f_uEntityId, character.f_goTitle.transform.position);
        }

        /// <summary>
        /// Random spot just outside the fort on this team's side: up to 1.5 beyond the radius in x
        /// and within 2.5 of the fort in z. Example: player fort at x 0 with radius 2 gives x
        /// between 2 and 3.5.
        /// </summary>
        void RestResetPos(CSBaseSufferer baseSufferer)
        {
            float x;
            if (m_fort.f_bIsPlayer)
            {
                x = UnityEngine.Random.Range(m_fort.f_position.x + m_fort.f_fRadius, m_fort.f_position.x + m_fort.f_fRadius + 1.5f);
            }
            else
            {
                x = UnityEngine.Random.Range(m_fort.f_position.x - m_fort.f_fRadius - 1.5f, m_fort.f_position.x - m_fort.f_fRadius);
            }

            float y = m_fort.f_position.y;
            float z = UnityEngine.Random.Range(m_fort.f_position.z - 2.5f, m_fort.f_position.z + 2.5f);

            baseSufferer.f_position = new Vector3(x, y, z);
        }

        /// <summary>
        /// Resumes living units, optionally moving them back to the rest positions recorded by
        /// SetMovePos or PVPSetRestPos. With bSetSuperHero false the player's super hero stays
        /// where it is; that test is made only in the floor list. Sky and underground members are
        /// cast without a null check.
        /// </summary>
        public void ReseumSoliderAI( bool bResetPos = false, bool bSetSuperHero = true)
        {
            int i = 0;
            for (i = 0; i < m_lstFloorMembers.Count; i++)
            {
                if (m_lstFloorMembers[i] != null)
                {
                    if (!m_lstFloorMembers[i].f_bIsDie)
                    {

                        var member = m_lstFloorMembers[i] as CSCharacter;
                        if (bResetPos && member != null)
                        {
                            if (bSetSuperHero == true)
                            {
                                member.f_position = member.f_RestMovePos;
                            }
                            else
                            {
                                if (member != CSBattleMgr.f_instance.f_playerTeam.f_SuperMan)
                                {
                                    member.f_position = member.f_RestMovePos;
                                }
                            }
                        }
                        if (member != null)
                        {
                            member.ResetTarget();
                        }
                        m_lstFloorMembers[i].ReseumSoliderAI();


                    }
                }
            }
            for (i = 0; i < m_lstSkyMembers.Count; i++)
            {
                if (m_lstSkyMembers[i] != null)
                {
                    if (!m_lstSkyMembers[i].f_bIsDie)
                    {
                        var member = m_lstSkyMembers[i] as CSCharacter;
                        if (bResetPos)
                        {
                            member.f_position = member.f_RestMovePos;
                        }
                        member.ResetTarget();
                        m_lstSkyMembers[i].ReseumSoliderAI();
                    }
                }
            }
            for (i = 0; i < m_lstUnderMembers.Count; i++)
            {
                if (m_lstUnderMembers[i] != null)
                {
                    if (!m_lstUnderMembers[i].f_bIsDie)
                    {
                        var member = m_lstUnderMembers[i] as CSCharacter;
                        if (bResetPos)
                        {
                            member.f_position = member.f_RestMovePos;
                        }
                        member.ResetTarget();
                        m_lstUnderMembers[i].ReseumSoliderAI();
                    }
                }
            }
            if (m_Boss != null)
            {
                m_Boss.ReseumSoliderAI();
            }
        }
        //关卡资源创建士兵调用
        //超储丢失士兵的时候，调整士兵上限
        public void SetMaxPopulation(int num)
        {

            // Changes the total directly, bypassing the property, then pushes the UI with the
            // player limit; a negative num lowers the count.
            m_uCurPopulation += num;
            //  人口限制 x
            CSDll2Unity.SetPopulation(m_bIsPlayer, m_uCurPopulation, m_bMaxGatherNum,
                CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uPlayerPopulationLimit);
        }

        /// <summary>
        /// Gives the next rest slot for a soldier type in PVP rest. X comes from a stored band
        /// position plus 0.5, or the fort's front edge for "后排", and z alternates around the base.
        /// Slot 0 is at z, 1 at z+s, 2 at z-s, 3 at z+2s; the counter wraps at the row count.
        /// </summary>
        public Vector3 SetRestPos(string sType)
        {

            float fSoldierSpace = CSBattleValueCfg.GetData("中场休息小兵间隔").f_fNum;
            Vector3 vecBasePos = m_fort.f_position + (m_bIsPlayer ? Vector3.right : Vector3.left) * m_fort.f_fRadius;
            //  行数由整队可变换方向的距离决定
            int uLineNum = (((int)((vecBasePos.z - fSoldierSpace) / fSoldierSpace) - 1) * 2) + 1;

            float fx = 0f;
            int uNum = 0;
            switch (sType)
            {
                case "前排":
                    // Front-row units stand half a unit past the stored middle position, and
                    // middle-row, air and hero units half a unit past the back position. Each type sits one band
                    // behind the name it carries.
                    fx = m_fMiddlePos + 0.5f;
                    uNum = m_uPVPRestFront;
                    m_uPVPRestFront++;
                    // With 7 rows the eighth front request wraps back to slot 0.
                    if (m_uPVPRestFront >= uLineNum)
                    {
                        m_uPVPRestFront = 0;
                    }
                    break;
                case "中排":
                case "空军":
                case "英雄":
                    fx = m_fBackPos + 0.5f;
                    uNum = m_uPVPRestMiddle;
                    m_uPVPRestMiddle++;
                    if (m_uPVPRestMiddle >= uLineNum)
                    {
                        m_uPVPRestMiddle = 0;
                    }
                    break;
                case "后排":
                    fx = (m_fort.f_position + (m_bIsPlayer ? Vector3.right : Vector3.left) * m_fort.f_fRadius).x;
                    uNum = m_uPVPRestBack;
                    m_uPVPRestBack++;
                    if (m_uPVPRestBack >= uLineNum)
                    {
                        m_uPVPRestBack = 0;
                    }
                    break;
            }
            vecBasePos.x = fx;
            if (uNum % 2 == 1)
            {
                uNum = (uNum + 1) / 2;
                vecBasePos.z = vecBasePos.z + (fSoldierSpace * uNum);
            }
            else
            {
                uNum = uNum / 2;
                vecBasePos.z = vecBasePos.z - (fSoldierSpace * uNum);
            }

            return vecBasePos;
        }

        /// <summary>
        /// Zeroes the three counters so slot assignment starts from the centre again.
        /// </summary>
        public void ResetPVPRestSoldierNum()
        {
            m_uPVPRestFront = 0;
            m_uPVPRestMiddle = 0;
            m_uPVPRestBack = 0;
        }

        /// <summary>
        /// Fixes the three band positions one unit apart, starting one unit past the fort edge and
        /// mirrored for the enemy, then records each living unit's current position as its rest
        /// position. Example: player fort at x -10 with radius 2 gives back -7, middle -6, front
        /// -5. Without a fort the bands start at 0.
        /// </summary>
        public void PVPSetRestPos()
        {
            if (m_bIsPlayer)
            {
                if (m_fort != null)
                {
                    m_fBackPos = m_fort.f_position.x + m_fort.f_fRadius + 1f;
                }
                else
                {
                    m_fBackPos = 0f;
                }
                m_fMiddlePos = m_fBackPos + 1f;
                m_fFrontPos = m_fMiddlePos + 1f;
            }
            else
            {
                if (m_fort != null)
                {
                    m_fBackPos = m_fort.f_position.x - m_fort.f_fRadius - 1f;
                }
                else
                {
                    m_fBackPos = 0f;
                }
                m_fMiddlePos = m_fBackPos - 1f;
                m_fFrontPos = m_fMiddlePos - 1f;
            }

            for (int i = 0; i < m_lstFloorMembers.Count; i++)
            {
                if (m_lstFloorMembers[i] != null)
                {
                    if (!m_lstFloorMembers[i].f_bIsDie)
                    {
                        var member = m_lstFloorMembers[i] as CSCharacter;
                        if (member != null)
                        {
                            member.f_RestMovePos = member.f_position;
                        }
                    }
                }
            }
            for (int i = 0; i < m_lstSkyMembers.Count; i++)
            {
                if (m_lstSkyMembers[i] != null)
                {
                    if (!m_lstSkyMembers[i].f_bIsDie)
                    {
                        var member = m_lstSkyMembers[i] as CSCharacter;
                        member.f_RestMovePos = member.f_position;
                    }
                }
            }
            for (int i = 0; i < m_lstUnderMembers.Count; i++)
            {
                if (m_lstUnderMembers[i] != null)
                {
                    if (!m_lstUnderMembers[i].f_bIsDie)
                    {
                        var member = m_lstUnderMembers[i] as CSCharacter;
                        member.f_RestMovePos = member.f_position;
                    }
                }
            }
        }
        public bool f_bCanAddSpeedBuff
        {
            get { return m_bCanAddSpeedBuff; }
            set { m_bCanAddSpeedBuff = value; }
        }
        public bool f_bIsStudiedTech
        {
            get
            {
                return m_bIsStudiedTech;
            }

            set
            {
                m_bIsStudiedTech = value;
            }
        }

        public List<CSBaseEntity> f_lstEggs
        {
            get
            {
                return m_lstEggs;
            }
        }

        public float f_fFrontPos
        {
            get
            {
                return m_fFrontPos;
            }
        }

        public float f_fMiddlePos
        {
            get
            {
                return m_fMiddlePos;
            }
        }

        public float f_fBackPos
        {
            get
            {
                return m_fBackPos;
            }
        }

        public float f_fAttackSpeedScale
        {
            get
            {
                return m_AttackSpeedScale;
            }

            set
            {
                m_AttackSpeedScale = value;
            }
        }

        public float f_fMoveSpeedScale
        {
            get
            {
                return m_MoveSpeedScale;
            }

            set
            {
                m_MoveSpeedScale = value;
            }
        }

        /// <summary>
        /// "空军" and "英雄" units are in the middle list and so count under "中排"; other strings give
        /// 0.
        /// </summary>
        public int GetTypeSoliderNum(string sType)
        {
            int uNum = 0;
            switch (sType)
            {
                case "前排":
                    uNum = m_lstFrontMembers.Count;
                    break;
                case "中排":
                    uNum = m_lstMiddleMembers.Count;
                    break;
                case "后排":
                    uNum = m_lstBackMembers.Count;
                    break;
            }

            return uNum;
        }


        /// <summary>
        /// Builds a new list in sky, floor, underground order; gatherers appear only if they are
        /// also in one of these lists.
        /// </summary>
        public List<CSBaseSufferer> GetAllMembers()
        {
            List<CSBaseSufferer> lstAllMember = new List<CSBaseSufferer>();
            for (int i = 0; i < m_lstSkyMembers.Count; i++)
            {
                lstAllMember.Add(m_lstSkyMembers[i]);
            }
            for (int i = 0; i < m_lstFloorMembers.Count; i++)
            {
                lstAllMember.Add(m_lstFloorMembers[i]);
            }
            for (int i = 0; i < m_lstUnderMembers.Count; i++)
            {
                lstAllMember.Add(m_lstUnderMembers[i]);
            }
            return lstAllMember;
        }

        /// <summary>
        /// 0 for names that were never spawned.
        /// </summary>
        public int GetActiveSoliderCount(string sSoliderName)
        {
            if (m_dictActiveSolidersCount.ContainsKey(sSoliderName))
            {
                return m_dictActiveSolidersCount[sSoliderName];
            }

            return 0;
        }

        /// <summary>
        /// Second half of death handling after RemoveMember: lowers the active count, clamped at
        /// zero, takes the character out of its band and reruns the crowd-radius shrink with the
        /// lowered model count.
        /// </summary>
        public void OnSoliderDie(CSCharacter character)
        {
            var sSoliderName = character.f_sModelName;

            if (m_dictActiveSolidersCount.ContainsKey(sSoliderName))
            {
                m_dictActiveSolidersCount[sSoliderName]--;
                if (m_dictActiveSolidersCount[sSoliderName] < 0)
                {
                    m_dictActiveSolidersCount[sSoliderName] = 0;
                }
            }
            //每次消亡减少士兵一个单位的半径
            var model = character.f_sModelName;
            var cfg = CSSoldierCfg.GetData(model);

            // "空军" and "英雄" went into the middle band on spawn and are removed from it here
            // as well.
            switch (cfg.f_sType)
            {
                case "前排":
                    {
                        m_lstFrontMembers.Remove(character);
                        ResetSameModelRvoRadius(m_lstFrontMembers, character, false);
                        break;
                    }
                case "中排":
                case "空军":
                case "英雄":
                    {
                        m_lstMiddleMembers.Remove(character);
                        ResetSameModelRvoRadius(m_lstMiddleMembers, character, false);
                        break;
                    }
                case "后排":
                    {
                        m_lstBackMembers.Remove(character);
                        ResetSameModelRvoRadius(m_lstBackMembers, character, false);
                        break;
                    }
            }
        }

        /// <summary>
        /// Applies one scale to both move speed and attack cooldown of current floor and sky
        /// characters and stores it for later spawns; it also closes this team's morale speed buff.
        /// Gatherers spawned later still get scale 1.
        /// </summary>
        public void GM_AddSpeed(float fSpeedScale)
        {
            f_bCanAddSpeedBuff = false;
            List<CSBaseSufferer> lstMyFloorMembers = f_lstFloorMembers;
            List<CSBaseSufferer> lstMySkyMembers = f_lstSkyMembers;

            for (int i = 0; i < lstMyFloorMembers.Count; i++)
            {
                CSCharacter pChar = lstMyFloorMembers[i] as CSCharacter;
                if (pChar != null)
                {
                    pChar.SetMoveSpeedScale(fSpeedScale);
                    pChar.SetAttackCDScale(fSpeedScale);
                }
            }
            for (int i = 0; i < lstMySkyMembers.Count; i++)
            {
                CSCharacter pChar = lstMySkyMembers[i] as CSCharacter;
                if (pChar != null)
                {
                    pChar.SetMoveSpeedScale(fSpeedScale);
                    pChar.SetAttackCDScale(fSpeedScale);
                }
            }

            f_fAttackSpeedScale = fSpeedScale;
            f_fMoveSpeedScale = fSpeedScale;
        }

        /// <summary>
        /// The battery methods delegate to m_battery, created in the constructor.
        /// </summary>
        public bool GetBatteryState()
        {
            return m_battery.GetBatteryState();
        }

        public bool CanUseBatteryII()
        {

            return m_battery.CanUseBatteryII();
        }

        public void SetBatteryState(bool bState)
        {
            m_battery.SetBatteryState(bState);
        }

        /// <summary>
        /// 电量计算
        /// </summary>
        public void CreateSoldierSetBatteryPercent()
        {
            if (m_battery != null)
            {
                m_battery.SetBatteryPercent();
            }
        }
        /// <summary>
        /// 英雄技能电量计算
        /// </summary>
        public void HeroDoSkillDecreaseBatteryNum()
        {
            if (m_battery != null)
            {
                m_battery.SetBatteryPercent();
            }
        }

        /// <summary>
        /// RemoveMember calls this on the player team for each enemy loss.
        /// </summary>
        public void SetBatteryPercent(CSSoldierCfg soldierCfg)
        {
            if (m_battery != null)
            {
                m_battery.SetBatteryPercent(soldierCfg);
            }
        }

        public void SetBatteryData(int uBatteryNum = 0)
        {
            m_battery.SetBatteryData(uBatteryNum);
        }

        public void SetBatteryTip(GameObject batteryTip)
        {
            m_battery.SetBatteryTip(batteryTip);
        }

        public void DestroyBatteryTip()
        {
            m_battery.DestroyBatteryTip();
        }

        public bool GetBatteryIsOpen()
        {
            return m_battery.GetBatteryIsOpen();

        }





        /// <summary>
        /// Set from outside; Morale and ReseumSoliderAI read it from the player team.
        /// </summary>
        public CSBaseAttacker f_SuperMan
        {
            get
            {
                return m_SuperMan;
            }

            set
            {
                m_SuperMan = value;
            }
        }

        public CSBaseSufferer f_SuperManTarget
        {
            get
            {
                return m_SuperManTarget;
            }

            set
            {
                m_SuperManTarget = value;
            }
        }

        public int f_uSoldierNum
        {
            get
            {
                return m_uSoldierNum;
            }

            set
            {
                m_uSoldierNum = value;
            }
        }

        public CSWoodcutting f_woodcutting
        {
            get
            {
                return m_woodcutting;
            }
        }
    }
}
