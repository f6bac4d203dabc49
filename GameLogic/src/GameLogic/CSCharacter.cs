/*
 * Drives one battlefield unit by wrapping an ICharacter view object and keeping the unit's combat
 * state beside it. Init reads the soldier config for a model name and builds the AI, the attack
 * rule, the action helper and the property helper. It then places the unit, and it either starts
 * the AI or leaves the unit standing idle. Movement and attack calls share the m_bIsRun flag, so
 * the stop and resume calls reach the view only when that flag actually changes. OnDie removes
 * ticks and pooled effects, informs the team, the wave manager and scene-specific modes, and then
 * schedules the model's destruction from config values. Many of the other members simply forward
 * to ICharacter or to CSCharacterProperty.
 */
using System;
using System.Collections.Generic;
using GameLogic.AI;
using GameLogic.ConcretEntity.Character.AttackRule;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Character.AttackImpact;
using GameLogic.Config;
using GameLogic.Config.MultiLevelMatEffect;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Magic;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.PassiveSkillOp;
using GameLogic.Fight.Skill;
using GameLogic.Fight.Skill.Framework;
using GameLogic.Fight.Sufferer;
using GameLogic.Common.Audio;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Activities;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Scene.BattleScene.TaskGoal;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.SuperMan;
using GameLogic.UI.RoadSignAndMiniMap;
using GameEngine.Pool;
using UnityEngine;
using GameEngine.Tick;
using GameLogic.Entity;
using GameLogic.Rpc;
using GameLogic.Common;

namespace GameLogic
{
    namespace ConcretEntity.Character
    {
        /// <summary>
        /// A unit that can both attack and be attacked. The f_target setter registers this instance
        /// as a battler observer on its current target and removes it from the previous one, so
        /// each target holds this unit only while it is targeted.
        /// </summary>
        internal class CSCharacter : CSBaseAttacker, IBattlerObserver
        {
            /// <summary>
            /// Minimap marker for this unit. When it is non-null, OnDie passes it to the minimap
            /// controller to cancel it.
            /// </summary>
            public GameObject _characterMapSign;
            private ICharacter m_character;
            /// <summary>
            /// The sufferer that was last pushed to the ICharacter as its move target.
            /// SetMoveTarget compares against it to skip repeated pushes of the same target.
            /// </summary>
            private CSBaseSufferer m_moveTarget;
            private CSBaseAttackerAI m_ai;
            private CSCharacterAction m_charAction;
            private CSCharacterProperty m_property;
            private CSCharacter m_owner;
            private CSCharacter m_CharacterBullet;
            /// <summary>
            /// Init overwrites this default from config. Only the exact string "TRUE" gives true,
            /// so "true" or an empty value gives false.
            /// </summary>
            private bool m_bCameraMoveIgnore = true;
            /// <summary>
            /// Tick set up by DoPauseAttack. When it fires, OnTick resumes attacking and moving.
            /// </summary>
            private CSTick m_tickImp;
            private CSCharacterSlider m_sliderCS = null;
            /// <summary>
            /// Cleared together with the other ticks by ResetTick when the unit dies.
            /// </summary>
            private CSTick m_tickWait;
            private CSTick m_tickDeathFly;
            private CSTick m_tickCureEffect;//专门用于治愈法师
            private CSBaseSufferer m_DragSufferer = null;//用于拉人
            /// <summary>
            /// Set and read only through f_vecHeadPos in this class.
            /// </summary>
            private Vector3 m_vecHeadPos = Vector3.zero;
            /// <summary>
            /// Target point for the walk out of a boss wall. RandomStartMovePos fills it, and
            /// DoMoveWall steps toward it.
            /// </summary>
            private Vector3 m_StartMovePos = Vector3.zero;
            private Vector3 m_RestMovePos = Vector3.zero;
            private Transform m_LineRender = null;
            private GameObject m_goRestSp = null;
            private string m_sSkillName;
            private string m_sSkillName2;
            /// <summary>
            /// Single-bit pathfinding mask computed by SetGraphMask, with the bit set at the index
            /// of the chosen graph.
            /// </summary>
            private int m_uGraphMask = 0;
            /// <summary>
            /// Wave number passed to the refresh manager when an enemy wave soldier dies.
            /// </summary>
            private int m_uWaveIndex;
            private int m_uLevel;
            /// <summary>
            /// Wait time from the battle config, scaled down by 50 in Init.
            /// </summary>
            private float m_fWaitTime;
            private bool m_bIsRun;
            private bool m_bCanMove;
            private bool m_bIsPlayChargeSkill;
            private bool m_bIsPauseAttack;
            private bool m_bIsImmediately;
            private bool m_bAddPopulation;
            private bool m_bWait;
            private bool m_bRefreshWave;
            private bool m_bWaiting;
            private bool m_bIsAttacking;
            private bool m_IsSkillSoldier;
            private bool m_bCanReduceSpeed;
            private bool m_bIsBatterySoldier;
            private bool m_bIsBattleShow;
            private bool m_bCanSetMoveSpeedScale;
            private bool m_bCanSetAttackSpeedScale;
            private bool m_bIsSilenced;
            private string m_sModelName;//兵物种类
            private string m_sType;
            /// <summary>
            /// Ratio used in the three-headed dragon scene to turn a dead enemy's population into
            /// mana for the player. It is read once per instance in the constructor.
            /// </summary>
            private float m_fAddMagicIndex;
            private Camera m_mainCamera;
            private Camera m_guiCamera;
            /// <summary>
            /// Delay in seconds before the model is destroyed after dying. Init converts it from
            /// milliseconds, so a config value of 2000 becomes 2.0.
            /// </summary>
            private float m_fDieDestroyTime;
            /// <summary>
            /// Real time at which Init ran, which is also settable from outside.
            /// </summary>
            private float m_fBirthTime;
            /// <summary>
            /// Stays null unless InitSkill finds a skill entry for this model. Callers of
            /// f_lstSkill must expect null.
            /// </summary>
            private List<CSBaseSkill> m_lstSkill;
            private GameObject m_goBlood;
            private Transform m_JiYun;
            private GameObject m_goShield;
            private CSTick m_tickShield;
            private CSTick m_tickBlood;
            private GameObject m_goGoldCircle = null; //士兵黄圈

            /// <summary>
            /// Stores the view and marks the sufferer type as "敌人". The mana ratio is read from
            /// config here, once, rather than on each Init.
            /// </summary>
            public CSCharacter(ICharacter character)
                : base(character)
            {
                m_character = character;
                m_suffererType = "敌人";
                m_fAddMagicIndex = CSActivitiesValueCfg.GetData("魔法值比率").f_fNum;
            }

            /// <summary>
            /// Resets a pooled or new unit for a spawn, so every per-life flag is written again
            /// here. Config is read first, because the AI factory and the attack rule factory read
            /// the AI and rule fields set just above them. The property helper must be initialized
            /// before SetAttackerProperty hands it to the base class. The fort or boss branch
            /// decides whether the unit starts outside a wall. The final block either starts the AI
            /// or parks the unit standing.
            /// </summary>
            public void Init(bool bIsPlayer, string sModelName, CSTeam team, Vector3 pos, bool bAddpopulation, CSCharacter owner = null, bool bIsBattery = false, bool bRefreshWave = false, int uWaveIndex = 0, float fDataScale = 1.0f, float fAttackSpeedScale = 1.0f, float fMoveSpeedScale = 1.0f, bool bIsSkillSoldier = false)
            {
                // Per-life flags are cleared here because a reused instance keeps the values from
                // its previous life.
                m_bIsSilenced = false;
                m_IsSkillSoldier = false;
                m_bIsBatterySoldier = bIsBattery;
                m_bIsBattleShow = false;
                m_bCanReduceSpeed = true;
                m_bIsAttacking = false;
                m_bWait = false;
                m_bWaiting = false;
                m_bIsPlayer = bIsPlayer;
                m_sModelName = sModelName;
                m_team = team;
                m_bIsDie = false;
                // m_bIsRun starts as true so that the DoStopMove call further down does pass its
                // check and really stops the view. Without it the view could keep its previous
                // move state.
                m_bIsRun = true;
                m_bIsImmediately = false;
                m_bAddPopulation = bAddpopulation;
                m_moveTarget = null;
                m_bRefreshWave = bRefreshWave;
                m_uWaveIndex = uWaveIndex;
                // Unscaled real time, so game time scaling does not affect the birth stamp.
                m_fBirthTime = Time.realtimeSinceStartup;
                // Converts the configured milliseconds to seconds.
                m_fDieDestroyTime = CSBattleValueCfg.GetData("死亡消失时间").f_fNum/1000f;
                
                CSSoldierCfg data = CSSoldierCfg.GetData(sModelName);
                CSResSoldierScaleCfg resData = CSResSoldierScaleCfg.GetData(sModelName);
                m_sSoliderType = data.f_sSoliderType;
                m_sAttackSolidersType = data.f_sAttackSolidersType;
                m_sType = data.f_sType;
                SetGraphMask(data.f_sSoliderType);
                m_bCameraMoveIgnore = data.f_sCameraMoveIgnore == "TRUE";
                // The base for the two skill names comes from the follow-soldier field if that
                // field is set, otherwise from the model name. The suffix is appended as text, so
                // a base of "X" gives "X1" and "X2".
                if(data.f_sPropertyFollowSolider != "")
                {
                    m_sSkillName = data.f_sPropertyFollowSolider+1;
                    m_sSkillName2 = data.f_sPropertyFollowSolider+2;
                }
                else
                {
                    m_sSkillName = m_sModelName + 1;
                    m_sSkillName2 = m_sModelName + 2;
                }
                m_sAIAttackRule = data.attackRule;
                m_sAIType = data.f_sAIType;
                m_sAITypeNeed = data.f_sAITypeNeed;
                // The AI factory receives this unit, and the AI type fields are set just above, so
                // these assignments must stay before this call.
                m_ai = CSAIFactory.CreateAI(this);
                m_attackRule = CSAttackRuleFactory.CreateAttackRule(data.attackRule, this);
                m_sImpacts = data.f_sAttackImpacts;

                // The action helper, the property helper and the impact manager are created new
                // for each spawn, so no state carries over from a pooled previous life.
                m_charAction = new CSCharacterAction(this);
                m_property = new CSCharacterProperty(this);
                m_implactManager = new CSAttackImpactManager();
                m_property.Init(data, resData, sModelName, fDataScale, fAttackSpeedScale, fMoveSpeedScale);
                m_IsSkillSoldier = bIsSkillSoldier;

                this.SetAttackerProperty(m_property);

                m_dicButtle = CSSoldierInitBullectCfg.GetData(sModelName);
                m_bCanMove = true;
                m_bIsPlayChargeSkill = false;
                m_bIsPauseAttack = false;
                m_lstBattlerObserver = new List<IBattlerObserver>();
                // Places the view at the spawn position with the side flag and the data scale
                // before any AI or movement call touches it.
                m_character.Reset(pos, m_bIsPlayer,fDataScale);
                m_owner = owner;
                m_CharacterBullet = null;
                // A team with a fort puts units outside the wall and gives them a target at once.
                // Ground units, except those with the "采集" AI type, are also registered as
                // inside-wall characters with the fort. A team with a boss instead starts inside
                // the wall with a random exit point.
                if (m_team.f_fort != null)
                {
                    m_ai.f_bIsOutWall = true;
                    ResetTarget();
                    if (data.f_sSoliderType == "地面" && data.f_sAIType != "采集")
                    {
                        m_team.f_fort.AddInWallCharacter(this);
                    }
                }
                else if (m_team.f_Boss != null)
                {
                    m_ai.f_bIsOutWall = false;
                    RandomStartMovePos();
                }
                // Stops the view right after placement. This takes effect because m_bIsRun was set
                // true earlier in Init.
                DoStopMove();
                // Battery soldiers get a death tick from the AI.
                if (bIsBattery)
                {
                    m_ai.SetDeathTick();
                }

                // The battle config value is divided by 50, so a configured 100 gives a wait time
                // of 2.
                m_fWaitTime = I_Unity2Dll.RetBattleValueCfgNum("等待时间") / 50f;
                // During rest time, after game over, or for the "木头" model, the AI stays stopped
                // and the unit plays its standing animation. Otherwise the AI starts immediately.
                if (CSBattleMgr.f_instance.f_bIsRestTime || m_sModelName == "木头" || CSBattleMgr.f_instance.f_bGameOver )
                {
                    GameOverStopAI();
                    PlayAni(EActionState.eAS_Stand01, true);
                    this.f_AI.OnRest();
                }
                else
                {
                    m_ai.StartAI();
                }
                // In the survival task, each enemy spawn is reported to the task goal tracker.
                if (CSTaskGoalStar.ms_bSurvivalTask && !m_bIsPlayer && CSTaskGoalStar.f_instance != null)
                {
                    CSTaskGoalStar.f_instance.SoldierBirth(this, sModelName);
                }
                // Only units on the player side that are not the team's super man get their hero
                // skills built.
                if (m_bIsPlayer == true && this != m_team.f_SuperMan)
                {
                    InitSkill();
                }
                // Runs last, because SetLevel reads the model name and the scene state and does
                // not depend on anything built above.
                SetLevel();
            }

            /// <summary>
            /// Player units take their level from saved hero data, or 1 when there is none. Enemy
            /// units in PVP refresh mode take a level from the scene. In the "pvp1" field the level
            /// is 1. In other PVP fields it is the level recorded for this model, or the highest
            /// recorded level when this model has none. Outside PVP, the level is the monster level
            /// of the current field.
            /// </summary>
            private void SetLevel()
            {
                if (m_bIsPlayer)
                {
                    if (CSHeroData.GetHeroData(f_sModelName) != null)
                    {
                        m_uLevel = CSHeroData.GetHeroData(f_sModelName).f_uCurHeroLevel;
                    }
                    else
                    {
                        m_uLevel = 1;
                    }
                }
                else
                {
                    if (CSSceneMgr.f_bPVPRefreshStyle)
                    {
                        if (CSSceneMgr.f_sCurFieldId == "pvp1")
                        {
                            m_uLevel = 1;
                        }
                        else
                        {
                            if(CSRefreshSoldiersMgr.instance.f_dictPvpEnemyPlayerSoldierInfos.ContainsKey(this.f_sModelName))
                                m_uLevel = CSRefreshSoldiersMgr.instance.f_dictPvpEnemyPlayerSoldierInfos[this.f_sModelName];
                            else
                            {
                                // The fallback starts at 1, so an empty dictionary gives level 1.
                                // With {A:3, B:5} and an unlisted model, the loop ends with a
                                // level of 5.
                                int maxCount = 1;
                                foreach (var item in CSRefreshSoldiersMgr.instance.f_dictPvpEnemyPlayerSoldierInfos)
                                {
                                    if(item.Value > maxCount)
                                    {
                                        maxCount = item.Value;
                                    }
                                }
                                m_uLevel = maxCount;
                            }

                        }
                    }
                    else
                    {
                        m_uLevel = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_uMonsterLevel;
                    } 

                }
            }

            /// <summary>
            /// Builds one skill per entry in the hero's skill table and skips the entry whose key
            /// is 1. Returns with m_lstSkill left as it was when the model has no table. For a
            /// table with keys 1, 2 and 3, two skills are created, from keys 2 and 3.
            /// </summary>
            private void InitSkill()
            {
                if (!CSHeroSkillProperty.f_dicHeroSkillProperty.ContainsKey(m_sModelName))
                {
                    return;
                }
                m_lstSkill = new List<CSBaseSkill>();
                Dictionary<int, CSHeroSkillProperty> dicSkillInfo = CSHeroSkillProperty.f_dicHeroSkillProperty[m_sModelName];
                foreach (var pair in dicSkillInfo)
                {
                    if(pair.Key == 1)
                    {
                        continue;
                    }
                    string sSkillName = pair.Value.f_sSkillName;
                    CSBaseSkill skill = CSSkillFactory.Create(this, sSkillName, true);
                    m_lstSkill.Add(skill);
                }
            }

            /// <summary>
            /// The unit is re-targeted after the mesh info arrives, but only when the team has a
            /// fort.
            /// </summary>
            public override void OnInitMeshInfo()
            {
                if (m_team.f_fort != null)
                {
                    ResetTarget();
                }
            }

            public void ChangeModelScale(float Xscale, float Yscale, float Zscale)
            {
                m_character.ChangeModelScale(new Vector3(Xscale, Yscale, Zscale));
            }

            /// <summary>
            /// 改变人物的材质
            /// </summary>
            /// <param name="specifiedMaterialName">指定变换的材质名字</param>
            public void ChangeMaterial(string specifiedMaterialName, bool bForceChange = true)
            {
                m_character.ChangeMaterial(m_bIsPlayer, specifiedMaterialName, bForceChange);
            }

            /// <summary>
            /// Maps the soldier type to a pathfinding graph name, and any type other than "天空" uses
            /// the floor graph. The graph's index becomes a single-bit mask, so index 2 gives 1
            /// &lt;&lt; 2 = 4. Only the local field is written here. The setter of f_uGraphMask is
            /// the path that also pushes the mask to the view.
            /// </summary>
            private void SetGraphMask(string sSoliderTypeName)
            {
                string sGraphName = "";
                switch (sSoliderTypeName)
                {
                    case "地面":
                        sGraphName = "FloorGraph";
                        break;
                    case "天空":
                        sGraphName = "SkyGraph";
                        break;
                    default:
                        sGraphName = "FloorGraph";
                        break;
                }
                int uGraphIndex = (int)AstarPath.active.GetGraphIndexByName(sGraphName);
                m_uGraphMask = 1 << uGraphIndex;
            }

            /// <summary>
            /// Picks a point behind the unit for the walk out of the boss wall. X is between 3 and
            /// 4.5 units below the current x, z is within 2 units either side, and y is fixed at
            /// -0.2.
            /// </summary>
            private void RandomStartMovePos()
            {
                float f_fX;
                float f_fZ;
                float f_fY;
                f_fY = -0.2f;
                f_fX = UnityEngine.Random.Range(this.f_position.x - 3f, this.f_position.x - 4.5f);
                f_fZ = UnityEngine.Random.Range(this.f_position.z - 2f, this.f_position.z + 2f);
                m_StartMovePos = new Vector3(f_fX, f_fY , f_fZ);
            }

            /// <summary>
            /// Turns this unit into a gatherer. The old AI is stopped before it is replaced with a
            /// normal AI, so it does not keep running. Wall state is set again the same way Init
            /// sets it. Then the unit faces the nearest point of its target and the AI is resumed.
            /// m_target must be non-null at this point, because its nearest position is read
            /// directly.
            /// </summary>
            public void ChangeGatherAI()
            {
                m_character.AddGatherScriptBySkill();
                StopAI();
                m_ai = new CSNormalAI(this);
                if (m_team.f_fort != null)
                {
                    m_ai.f_bIsOutWall = true;
                    ResetTarget();
                    m_team.f_fort.AddInWallCharacter(this);
                }
                else if (m_team.f_Boss != null)
                {
                    m_ai.f_bIsOutWall = false;
                }
                // Both points are flattened to y = 0, so the unit turns only around the vertical
                // axis.
                Vector3 pos = m_target.GetNearestPos(f_position);
                Vector3 dir = new Vector3(pos.x, 0f, pos.z) - new Vector3(f_position.x, 0f, f_position.z);
                // The facing applies because StopAI above cleared m_bIsRun through DoStopMove, and
                // f_vecDirectDir is ignored while the unit is running.
                f_vecDirectDir = dir.normalized;
                ResumeAI(true);
            }

            public void SetDir(Vector3 vecDir)
            {
                m_character.f_vecDir = Quaternion.Euler(vecDir);
            }

            #region character接口

            public override String f_sModelName
            {
                get
                {
                    return m_sModelName;
                }
            }

            public Vector3 f_vecDir
            {
                get { return m_character.f_vecDir.eulerAngles; }
                // Changes the heading only while the unit is stopped. It turns part of the way
                // each call, by the AI's elapsed time times 10. An elapse of 0.05 moves the
                // heading halfway toward the requested direction, and an elapse of 0.1 or more
                // snaps it there.
                set { if (!m_bIsRun) m_character.f_vecDir = Quaternion.Lerp(m_character.f_vecDir, Quaternion.LookRotation(value == Vector3.zero ? Vector3.zero : value), m_ai.m_timeCheckPoint.GetElapse() * 10.0f); }
            }

            public Vector3 f_vecDirectDir
            {
                // Sets the heading in one step, with no interpolation, and also only while the
                // unit is stopped.
                set { if (!m_bIsRun) m_character.f_vecDir = Quaternion.LookRotation(value == Vector3.zero ? Vector3.zero : value); }
            }

            /// <summary>
            /// Removes this unit as an observer from the previous target before it registers with
            /// the new one. Assigning null only removes it.
            /// </summary>
            public override CSBaseSufferer f_target
            {
                set 
                {
                    if(m_target!=null)
                        m_target.RemoveBattlerObserver(this);
                    m_target = value;
                    if (m_target != null)
                        m_target.AddBattlerObserver(this);
                }
            }

            public override Vector3 f_position
            {
                set { m_character.f_position = value; }
            }

            public override Quaternion f_quaRotation
            {
                get
                {
                    return m_character.f_quaRotation;
                }
                set
                {
                    m_character.f_quaRotation = value;
                }
            }

            public override GameObject GetChildren(string sName)
            {
                return m_character.GetChildren(sName);
            }

            public void SetColliderIsTrigger(bool bValue)
            {
                m_character.SetColliderIsTrigger(bValue);
            }

            public void SetIsKinematic()
            {
                m_character.SetIsKinematic();
            }

            public void OnSufferCharge()
            {
                m_character.OnSufferCharge();
            }

            /// <summary>
            /// Unregisters every per-unit tick that is still live and then clears all six
            /// references. This way, no callback fires on a dead unit and a later spawn starts with
            /// no ticks.
            /// </summary>
            private void ResetTick()
            {
                if (m_tickImp != null)
                {
                    CSBattleMgr.f_instance.UnRegisterTick(m_tickImp);
                }
                if (m_tickWait != null)
                {
                    CSBattleMgr.f_instance.UnRegisterTick(m_tickWait);
                }
                if (m_tickDeathFly != null)
                {
                    CSBattleMgr.f_instance.UnRegisterTick(m_tickDeathFly);
                }
                if (m_tickCureEffect != null)
                {
                    CSBattleMgr.f_instance.UnRegisterTick(m_tickCureEffect);
                }
                if (m_tickShield != null)
                {
                    CSBattleMgr.f_instance.UnRegisterTick(m_tickShield);
                }
                if (m_tickBlood != null)
                {
                    CSBattleMgr.f_instance.UnRegisterTick(m_tickBlood);
                }
                m_tickImp = null;
                m_tickWait = null;
                m_tickDeathFly = null;
                m_tickCureEffect = null;
                m_tickShield = null;
                m_tickBlood = null;
            }

            /// <summary>
            /// Returns the pooled effects to the pool and clears the references. The rest sprite is
            /// destroyed outright instead of despawned, because SetRestSp also destroys it rather
            /// than pooling it.
            /// </summary>
            private void ResetParticle()
            {
                if (m_JiYun != null)
                {
                    CSPoolManager.Despawn(m_JiYun.gameObject);
                }
                if (m_goShield != null)
                {
                    CSPoolManager.Despawn(m_goShield);
                }
                if (m_goBlood != null)
                {
                    CSPoolManager.Despawn(m_goBlood);
                }
                if (m_goRestSp != null)
                {
                    GameObject.Destroy(m_goRestSp);
                }
                if (m_goGoldCircle != null)
                {
                    CSPoolManager.Despawn(m_goGoldCircle);
                }
                m_JiYun = null;
                m_goShield = null;
                m_goBlood = null;
                m_goRestSp = null;
                m_goGoldCircle = null;
            }

            /// <summary>
            /// 死亡后
            /// </summary>
            /// <param name="vecDir"></param>
            protected override void OnDie(Vector3 vecDir, Vector3 vecPos, bool bPlayAction = true,bool bBattleShow = false,CSBaseAttacker attacker = null)
            {
                // The three-headed dragon field counts down remaining enemies. Each enemy death
                // gives mana equal to its population times the ratio, truncated. For example, a
                // population of 4 with a ratio of 1.5 gives 6. A "+6" label floats at the unit's
                // title for 0.5 seconds.
                if (CSSceneMgr.f_sCurFieldId.Contains("FightThreeHeadsDragon") && !f_bIsPlayer)
                {
                    CSFightThreeDragon._instace.amountWaveNum--;
                    string f_sModelName = m_character.GetModelName();
                    int population = CSSoldierCfg.GetData(f_sModelName).population;
                    int temp = (int)(population * m_fAddMagicIndex);   
                    m_guiCamera = GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Camera>();
                    m_mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
                    GameObject goMagicLabel = CSPrefabMgr.CreateGameObject("MagicLabel");
                    goMagicLabel.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
                    goMagicLabel.transform.localPosition = Vector3.zero;
                    goMagicLabel.transform.localScale = Vector3.one*5;
                    goMagicLabel.transform.rotation = m_mainCamera.transform.rotation;
                    Vector3 pos = m_character.f_goTitle.transform.position;
                    goMagicLabel.transform.position = pos;
                    goMagicLabel.GetComponentInChildren<UILabel>().text = "+" + temp;
                    UnityEngine.Object.Destroy(goMagicLabel,0.5f);
                    CSBattleMgr.f_instance.GM_RecoverMP(temp);
                    // When the last enemy of the wave dies, the close button's collider is
                    // disabled. Waves below 4 trigger half time, and later waves stop all AI on
                    // both sides. The wave is then reported to the server as text, such as
                    // "3Wave".
                    if (CSFightThreeDragon._instace.amountWaveNum == 0)
                    {
                        GameObject.FindGameObjectWithTag("CloseGameBtn").GetComponent<BoxCollider>().enabled = false;
                        if (CSFightThreeDragon._instace.waveCount < 4)
                        {
                            SCR_BattleDuration.f_instance.TriggerHalfTime();
                        }
                        else
                        {
                            //停止双方的ai,包括建筑，木头，木雕
                            CSBattleMgr.f_instance.f_playerTeam.f_fort.GameOverStopAI();
                            CSBattleMgr.f_instance.f_enemyTeam.f_fort.GameOverStopAI();
                            CSBattleMgr.f_instance.GameOverStopSoliderAI(true);
                        }
                        string sEncounter = CSFightThreeDragon._instace.waveCount.ToString()+"Wave";
                        CSGac2GasShellCall.ThreeHeadsDragon(sEncounter);
                    }
                }
                else if (CSSceneMgr.f_sCurFieldId.Contains("NewGamingType") && f_bIsPlayer)
				{
					Vector3 fort_pos = m_character.f_position;
					GameObject tag = CSPrefabMgr.CreateGameObject ("shizijia");
					tag.transform.position = fort_pos;
				}

                if (m_sModelName == "木头")
                {
                    CSBattleMgr.f_instance.f_enemyTeam.f_woodcutting.SetWoodBlood(0, true);
                }

                // The team's soldier count goes down before the action limit and the PVP game-over
                // checks run, so those checks see this death.
                this.m_team.f_uSoldierNum -= 1;
                CSBattleMgr.f_instance.SetActionLimit();

                CSPVPMgr.CheckPVPGameOver(m_bIsPlayer);

                CSBaseAttacker oldSuperMan = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan;
                // If this unit was the player team's super man, its controller stops updating.
                if (oldSuperMan != null && oldSuperMan as CSCharacter == this)
                {
                    CSSuperMan.ms_Instance.UnRegisterUpdate();
                }

                CSBattleMgr.f_instance.ResetDeath(m_sModelName, m_bIsPlayer);

                if (m_bIsBattleShow)
                {
                    CSBattleShowMgr.RemoveCharacter(m_bIsPlayer);
                }

                // Ticks and effects are removed before the base death handling runs, so no tick
                // callback or pooled effect refers to the dying unit afterwards.
                ResetTick();
                ResetParticle();
                // 移除关联的被击者，攻击者
                base.OnDie(vecDir, vecPos, bPlayAction, bBattleShow, attacker);
                // 给team同步信息
                this.m_team.OnSoliderDie(this);


                float forceValue = 0;

                m_ai.OnDie();
                m_attackRule.OnDie();
                // An immediate death destroys the model now and skips all death effects, sounds
                // and sinking.
                if (m_bIsImmediately)
                {
                    m_character.DestroyPlayer(0);
                }
                else
                {
                    CSSoldierCfg cfgData = CSSoldierCfg.GetData(m_sModelName);
                    string sDieSound = cfgData.f_sDieSound;
                    string sParticleName;
                    sParticleName = m_bIsPlayer ? cfgData.f_sDieFx : cfgData.f_sDieFxEnemy;
                    string sType = cfgData.f_sSoliderType;
                    float f_fDieFxShowTime = cfgData.f_fDieFxShowTime;
                    int f_uIsPlayDieAction = cfgData.f_uIsPlayDieAction;
                    int f_uDieShowModel = cfgData.f_uDieShowModel;
                    // Config can only suppress the die action. A caller's true stays true only
                    // when f_uIsPlayDieAction is 1, and a caller's false is never turned into
                    // true.
                    if (bPlayAction)
                    {
                        if (f_uIsPlayDieAction == 1)
                        {
                            bPlayAction = true;
                        }
                        else
                        {
                            bPlayAction = false;
                        }
                    }


                    //DieShowModel 0：直接消失。1：播放动作以后消失。2：下沉
                    if (f_uDieShowModel == 0)
                    {
                        // Show model 0 destroys the model right away, but the death particle below
                        // is still spawned at the last position.
                        m_character.DestroyPlayer(0);
                    }
                    float particleScale = CSResSoldierScaleCfg.GetData(m_sModelName).f_fHeroDieScale;

                    RandomDieEffect();
                    // Sky units get their death particle one unit higher. The die sound plays only
                    // when a particle name is configured.
                    if (sParticleName.Length != 0)
                    {
                        if (sType != "天空")
                        {
                            CSEffectControler.CreateParticleEffect(sParticleName, f_position, f_fDieFxShowTime,  particleScale, false, null, default(Quaternion), false, false, true, true);
                        }
                        else
                        {
                            CSEffectControler.CreateParticleEffect(sParticleName, f_position + Vector3.up, f_fDieFxShowTime, particleScale, false, null, default(Quaternion), false, false, true, true);
                        }
                        if (sDieSound == "Hero_die1")
                        {
                            CSAudioMgr.PlaySound("英雄死亡1");
                        }
                        if (sDieSound == "Hero_die2")
                        {
                            CSAudioMgr.PlaySound("英雄死亡2");
                        }
                        if (sDieSound == "Hero_die3")
                        {

                            CSAudioMgr.PlaySound("英雄死亡3");
                        }

                    }

                    if (bPlayAction == true && f_uDieShowModel == 1 && sType != "天空")
                    {
                        float dieActionTime = m_character.GetDieActionStateTime();
                    }


                    // Sinking death, show model 2. If the attacker's config has f_uDieShowSink as
                    // 0, the model is destroyed now. Otherwise it is destroyed after the die clip
                    // plus the death delay, for example 1.2 + 2.0 = 3.2 seconds. A clip length of
                    // 0 falls back to the effect show time.
                    if (bPlayAction == true && f_uDieShowModel == 2)
                    {
                        if (sType != "天空" || m_sModelName != "木桶")
                        {
                            int f_uDieShowSink = 0;
                            if (attacker != null)
                            {
                                CSCharacter Shanghaishibing = (CSCharacter)attacker;
                                CSSoldierCfg shanghaiData = CSSoldierCfg.GetData(Shanghaishibing.f_sModelName);
                                f_uDieShowSink = shanghaiData.f_uDieShowSink;
                            }

                            if (f_uDieShowSink == 0)
                            {
                                m_character.DestroyPlayer(0);
                            }
                            else
                            {
                                m_character.GetDieActionStateTime();
                                float annimationTime = m_character.GetClipLength(EActionState.eAS_Die01);
                                if (annimationTime == 0)
                                {
                                    annimationTime = f_fDieFxShowTime;
                                }
                                m_character.DestroyPlayer(annimationTime + m_fDieDestroyTime);
                            }

                        }
                    }
                    else if (f_uDieShowModel == 2)
                    {
                        m_character.DestroyPlayer(0);
                    }

                    // Show model 1 destroys the model after the die clip, or after the effect show
                    // time when the clip length is 0.
                    if (f_uDieShowModel == 1)
                    {
                        float annimationTime = m_character.GetClipLength(EActionState.eAS_Die01);
                        if (annimationTime == 0)
                        {
                            annimationTime = f_fDieFxShowTime;
                        }

                        m_character.DestroyPlayer(annimationTime);
                    }

                }

                m_character.SetRVOState(false);
                // Only enemy units spawned by the wave refresher report their death to it, with
                // the wave index they were spawned with.
                if (!m_bIsPlayer && m_bRefreshWave)
                {
                    CSRefreshSoldiersMgr.instance.OnWaveSoldierDie(m_uWaveIndex, this);
                }

                m_ai.DeathImplact(forceValue * vecDir);

                if (bPlayAction)
                {
                    m_charAction.DoActionState(EActionState.eAS_Die01,false);
                }

                CSDll2Unity.DestroyHpBar(f_uEntityId);
                // A living owner is told to attack again when this unit, which it spawned, dies.
                if (m_owner != null && !m_owner.f_bIsDie)
                {
                    m_owner.Attack();
                }
                if (f_sliderCS != null)
                {
                    CSUpdateMgr.UnRegisterUpdate(f_sliderCS);
                }
                if (this._characterMapSign != null)
                {
                    SCR_MiniMapController._instance.CancelSoldierSign(this._characterMapSign);
                }

                // The AI is stopped last, after every callback above has finished using it.
                m_ai.StopAI();
            }

            /// <summary>
            /// Runs once. It unregisters itself before stopping the AI and the movement.
            /// </summary>
            void OnTickDeathFly()
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickDeathFly);
                m_tickDeathFly = null;
                this.UnRegistUpdate(true);
            }

            public override void GameOverStopAI()
            {
                StopAI();
            }
            public override void ReseumSoliderAI()
            {
                ResumeAI();
            }

            /// <summary>
            /// Spawns one of three blood decals on the ground plane at y = 0. The roll decides
            /// which one is used, and each decal has its own scale from config.
            /// </summary>
            void BloodRandom()
            {
                float iRandomSec = UnityEngine.Random.value * 90;
                Vector3 pos = m_character.f_position;
                pos.y = 0;
                iRandomSec = 20;
                if (iRandomSec > 0 && iRandomSec <= 30)
                {
                    float Scale = CSResSoldierScaleCfg.GetData(m_sModelName).f_fXueScale;
                    var test1 = new CSGradientMagic("Xue", pos, Scale);
                }
                else if (iRandomSec > 30 && iRandomSec <= 60)
                {
                    float Scale1 = CSResSoldierScaleCfg.GetData(m_sModelName).f_fXueScaleOne;
                    var test1 = new CSGradientMagic("Xue1", pos, Scale1);
                }
                else
                {
                    float Scale2 = CSResSoldierScaleCfg.GetData(m_sModelName).f_fXueScaleSecond;
                    var test1 = new CSGradientMagic("Xue2", pos, Scale2);
                }
            }

            /// <summary>
            /// Returns 1 for a roll in (0, 50] and 2 otherwise, so a roll of exactly 0 also gives
            /// 2.
            /// </summary>
            private int RandomDieEffect()
            {
                float iRandomSec = UnityEngine.Random.value * 100;
                if (iRandomSec > 0 && iRandomSec <= 50)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }

            /// <summary>
            /// When paused, the call does nothing. Otherwise it stops movement and tells the attack
            /// rule whether this call actually stopped a running unit.
            /// </summary>
            public void Attack()
            {
                if (m_bIsPauseAttack)
                {
                    return;
                }
                bool bIsStopMove = DoStopMove();
                m_attackRule.DoAttack(bIsStopMove);
            }

            public float GetAnilength()
            {
                return m_attackRule.GetAnilength();
            }

            #endregion

            public override void DoActionState(EActionState eActionState, bool bClampForever = false)
            {
                m_charAction.DoActionState(eActionState, bClampForever);
            }

            public void PlayAni(EActionState eActionState,bool bClampForever = false)
            {
                m_character.PlayAni(eActionState, bClampForever);
            }

            public void PlayAnimation(EActionState eActionState, bool bClampForever = false)
            {
                m_character.PlayAnimation(eActionState, bClampForever);
            }

            /// <summary>
            /// Resumes movement and starts attacking without stopping, but only when the unit is
            /// alive, allowed to move, currently stopped and has a target.
            /// </summary>
            public void DoMoveAndAttack(bool bCanMove, bool bCamAttack)
            {
                if (f_target != null && m_bCanMove && !f_bIsDie && !m_bIsRun && m_target != null)
                {
                    m_bIsRun = true;
                    m_character.DoResumeMove();
                    m_attackRule.DoAttack(false);
                }
            }

            /// <summary>
            /// Ignored while a charge skill plays. Otherwise it clears any bullet. With a target
            /// and movement allowed, it also stops attacking and resumes moving.
            /// </summary>
            public void DoMove()
            {
                if (m_bIsPlayChargeSkill)
                {
                    return;
                }
                ClearBullet();
                if(f_target != null && m_bCanMove)
                {
                    m_attackRule.DoStopAttack();
                    DoResumeMove();
                }
            }

            /// <summary>
            /// Returns true only when this call switched the unit from running to stopped. Dead or
            /// already stopped units are left alone and return false.
            /// </summary>
            public bool DoStopMove()
            {
                if (!f_bIsDie && m_bIsRun)
                {
                    m_bIsRun = false;
                    m_character.DoStopMove();
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Needs a target. Without one, the unit stays stopped even if m_bIsRun is false.
            /// </summary>
            public void DoResumeMove()
            {
                if (!f_bIsDie && !m_bIsRun && m_target != null)
                {
                    m_bIsRun = true;
                    m_character.DoResumeMove();
                }
            }

            /// <summary>
            /// Points the view at a fixed position and starts moving. Unlike DoResumeMove, this
            /// does not require a target.
            /// </summary>
            public void DoMoveByPos(Vector3 hidePos)
            {
                if (m_bCanMove)
                {
                    m_character.SetMoveVecTarget(hidePos);
                    m_character.DoResumeMove();
                    m_bCanMove = true;
                    m_bIsRun = true;
                }
            }

            /// <summary>
            /// Called repeatedly while inside the boss wall. Each call moves the unit by the move
            /// speed times 0.013 toward its start point, so a speed of 5 moves it 0.065 units. Once
            /// outside, the AI is marked as out of the wall and the unit stands.
            /// </summary>
            public void DoMoveWall()
            {


                // Reads the team's boss directly, so this applies only to teams that have a boss.
                if (this.m_team.f_Boss.CheckInWall(this.f_position))
                {

                    m_bCanMove = true;
                    DoActionState(EActionState.eAS_Run01);
                    Vector3 dir = m_StartMovePos - m_character.f_position;
                    m_character.f_position = m_character.f_position + dir.normalized * f_fMoveSpeed * 0.013f;
                    f_vecDir = dir.normalized;
                }
                else
                {
                    m_ai.f_bIsOutWall = true;
                    DoActionState(EActionState.eAS_Stand01);
                }
            }

            /// <summary>
            /// Fires once after a pause. It resumes the unit and unregisters the pause tick.
            /// </summary>
            void OnTick()
            {
                DoContinueAttack();
                if (m_tickImp != null)
                {
                    CSBattleMgr.f_instance.UnRegisterTick(m_tickImp);
                }
            }

            /// <summary>
            /// Freezes both attack and movement, then schedules OnTick to undo the pause. Any
            /// earlier pause tick is unregistered first, so repeated shocks restart the wait
            /// instead of stacking resumes.
            /// </summary>
            public void DoPauseAttack()
            {
                m_bIsPauseAttack = true;
                m_bCanMove = false;
                DoStopMove();
                if (m_tickImp != null)
                {
                    CSBattleMgr.f_instance.UnRegisterTick(m_tickImp);
                }
                // The tick is registered with 3000 and calls OnTick to resume.
                m_tickImp = CSBattleMgr.f_instance.RegisterTick(OnTick, 3000);
            }

            /// <summary>
            /// m_bIsRun is forced to false so that the DoResumeMove check passes and the resume
            /// reaches the view, even if the flag was left true.
            /// </summary>
            public void DoContinueAttack()
            {
                m_bIsPauseAttack = false;
                m_bCanMove = true;
                m_bIsRun = false;
                DoResumeMove();
            }

            public void RefreshHP(float fCurHP, float fMaxHP)
            {
                CSDll2Unity.SetHpValue(f_uEntityId, fCurHP, fMaxHP, false, false, false);
            }

            /// <summary>
            /// A unit with no team, or whose team has neither a fort nor a boss, counts as inside.
            /// The fort is checked before the boss.
            /// </summary>
            public bool CheckInsideOfWall()
            {

                if(m_team == null)
                {
                    return true;
                }

                if (m_team.f_fort != null)
                {
                    return m_team.f_fort.CheckInWall(f_position);
                }
                else if (m_team.f_Boss != null)
                {
                    return m_team.f_Boss.CheckInWall(f_position);
                }
                return true;
            }

            /// <summary>
            /// Mirrors the Init registration. Only ground units of a fort team are removed from the
            /// inside-wall list.
            /// </summary>
            public void DeleteInWallCharacter()
            {
                if (m_team.f_fort != null && CSSoldierCfg.GetData(m_sModelName).f_sSoliderType == "地面")
                {
                    m_team.f_fort.DeleteInWallCharacter(this);
                }
            }

            //拉人
            public GameObject AddLineRenderer(int uIndex = 1)
            {
                string sParticleName;
                switch (m_sAIType)
                {
                    //治愈
                    case "治愈":
                        sParticleName = "HeroCureFX" + uIndex;
                        break;
                    //拉人
                    case "拉人":
                        sParticleName = "Hero27FX" + uIndex;
                        break;
                    //电
                    case "闪电":
                        sParticleName = "Hero27FX" + uIndex;
                        break;
                    //雷神金箍棒
                    case "雷神":
                        sParticleName = "Hero30FX";
                        break;
                    //蛋壳
                    case "蛋壳":
                        sParticleName = "CureEffect";
                        break;
                    //小恶魔吸血
                    case "小恶魔":
                        sParticleName = "Hero27FX" + uIndex;
                        break;
                    default:
                        return null;
                }

                // Created at the origin with duration -1. Both line ends are then set to zero, so
                // the beam stays invisible until SetLinePosition gets real points.
                GameObject temp = CSEffectControler.CreateParticleEffect(sParticleName, Vector3.zero, -1, 1f, false, null, default(Quaternion), false, false, true, true);
                SetLinePosition(Vector3.zero, Vector3.zero, temp != null ? temp.GetComponentInChildren<LineRenderer>() : null);
                return temp;
            }

            /// <summary>
            /// Sets the two ends of a line renderer. When none is given, it falls back to the first
            /// line renderer under the chest bone, and does nothing when the chest has no children
            /// or no line renderer.
            /// </summary>
            public void SetLinePosition(Vector3 first, Vector3 second, LineRenderer lineRenderer = null)
            {
                if (lineRenderer != null)
                {
                    lineRenderer.SetPosition(0, first);
                    lineRenderer.SetPosition(1, second);
                }
                else
                {
                    if (f_goChest.transform.childCount != 0)
                    {
                        LineRenderer temp = f_goChest.GetComponentInChildren<LineRenderer>();
                        if (temp == null)
                        {
                            return;
                        }
                        temp.SetPosition(0, first);
                        temp.SetPosition(1, second);
                    }
                }
            }

            /// <summary>
            /// gObj must have at least one child, because every lookup goes through its first
            /// child. "Particle1" and "guang" are placed at the caster. "Particle2" and "Particle3"
            /// are placed at the target, and "Particle2" faces from the caster to the target. When
            /// both points are equal, it gets the identity rotation instead of a zero-direction
            /// LookRotation.
            /// </summary>
            public void SetParticlePos(GameObject gObj, Vector3 vecSelfPos, Vector3 vecTargetPos)
            {
                if (gObj == null)
                {
                    return;
                }
                //蓝色
                Transform particle1 = gObj.transform.GetChild(0).FindChild("Particle1");
                if (particle1 != null)
                {
                    particle1.position = vecSelfPos;

                    //设置孩子
                    Transform[] childTransform = particle1.GetComponentsInChildren<Transform>();
                    foreach (Transform f_transChild in childTransform)
                    {
                        for (int i = 0; i < f_transChild.childCount; i++)
                        {
                            if (f_transChild.GetChild(i).GetComponent<ParticleSystem>() != null)
                            {
                                f_transChild.GetChild(i).transform.position = vecSelfPos;
                            }
                        }
                    }
                }

                //灵魂喷射
                particle1 = gObj.transform.GetChild(0).FindChild("Particle2");
                if (particle1 != null)
                {
                    particle1.position = vecTargetPos;

                    Vector3 vecDir = vecTargetPos - vecSelfPos;
                    if (vecDir != Vector3.zero)
                        particle1.rotation = Quaternion.LookRotation(vecDir);
                    else
                        particle1.rotation = Quaternion.Euler(Vector3.zero);

                    //设置孩子
                    Transform[] childTransform = particle1.GetComponentsInChildren<Transform>();
                    foreach (Transform f_transChild in childTransform)
                    {
                        for (int i = 0; i < f_transChild.childCount; i++)
                        {
                            if (f_transChild.GetChild(i).GetComponent<ParticleSystem>() != null)
                            {
                                f_transChild.GetChild(i).transform.position = vecTargetPos;
                            }
                        }
                    }
                }

                //爆炸
                particle1 = gObj.transform.GetChild(0).FindChild("Particle3");
                if (particle1 != null)
                {
                    particle1.position = vecTargetPos;

                    //设置孩子
                    Transform[] childTransform = particle1.GetComponentsInChildren<Transform>();
                    foreach (Transform f_transChild in childTransform)
                    {
                        for (int i = 0; i < f_transChild.childCount; i++)
                        {
                            if (f_transChild.GetChild(i).GetComponent<ParticleSystem>() != null)
                            {
                                f_transChild.GetChild(i).transform.position = vecTargetPos;
                            }
                        }
                    }
                }

                //光
                particle1 = gObj.transform.GetChild(0).FindChild("guang");
                if (particle1 != null)
                {
                    particle1.position = vecSelfPos;

                    //设置孩子
                    Transform[] childTransform = particle1.GetComponentsInChildren<Transform>();
                    foreach (Transform f_transChild in childTransform)
                    {
                        for (int i = 0; i < f_transChild.childCount; i++)
                        {
                            if (f_transChild.GetChild(i).GetComponent<ParticleSystem>() != null)
                            {
                                f_transChild.GetChild(i).transform.position = vecSelfPos;
                            }
                        }
                    }
                }
            }

             /// <summary>
             /// Enables or disables a line renderer. With no argument, it uses the same chest-bone
             /// fallback as SetLinePosition.
             /// </summary>
             public void SetLineActive(bool isEnable, LineRenderer lineRender = null)
            {
                if(lineRender != null)
                {
                    lineRender.enabled = isEnable;
                }
                else
                {
                    if (f_goChest.transform.childCount != 0)
                    {
                        LineRenderer temp = f_goChest.GetComponentInChildren<LineRenderer>();
                        if (temp == null)
                        {
                            return;
                        }
                        temp.enabled = isEnable;
                    }
                }
            }

            /// <summary>
            /// Detaches the chest's first child before despawning it, so the pooled object no
            /// longer follows this unit's bone.
            /// </summary>
            public void RemoveLineRender()
            {
                if (f_goChest.transform.childCount != 0)
                {
                    GameObject go = f_goChest.transform.GetChild(0).gameObject;
                    go.transform.parent = null;
                    CSPoolManager.Despawn(go);
                }
            }

            /// <summary>
            /// 伤害显示血条
            /// </summary>
            public void SufferShowHpBar()
            {
                CSDll2Unity.SufferShowHpBar(f_uEntityId);
            }

            /// <summary>
            /// 受伤高亮
            /// </summary>
            public void SufferHightlight()
            {

                // The hit highlight is skipped at the lowest effect complexity level.
                if (CSMultiLevelMatEffect.f_CurEffectComplexLevel != EEffectComplexLevel.eECL_Low)
                {
                    m_character.SufferHightlight();
                }
            }

            /// <summary>
            /// 攻击动作速度
            /// </summary>
            public float attackAniSpeed
            {
                get { return m_property.attackAniSpeed; }
                set { m_property.attackAniSpeed = value; }
            }

            /// <summary>
            /// 移动动画播放速率
            /// </summary>
            public float moveAniPercent
            {
                get { return m_property.moveAniPercent; }
            }

            /// <summary>
            /// 避让半径
            /// </summary>
            public float f_fRvoRadius
            {
                get { return m_property.f_fRvoRadius; }
                set { m_property.f_fRvoRadius = value; }
            }

            /// <summary>
            /// 避让碰撞体高度
            /// </summary>
            public float f_fRvoHeight
            {
                get { return m_property.f_fRvoHeight; }
            }

            /// <summary>
            /// 碰撞体半径
            /// </summary>
            public float f_fColliderRadius
            {
                get { return m_property.f_fColliderRadius; }
            }

            /// <summary>
            /// 最大生命值
            /// </summary>
            public float maxHP
            {
                get { return m_property.maxHP; }
            }

            /// <summary>
            /// 当前生命值
            /// </summary>
            public float curHP
            {
                get { return m_property.curHP; }
                set { m_property.curHP = value; }
            }

            /// <summary>
            /// 克制属性修改列表
            /// </summary>
            public Dictionary<string, float> f_dicRestrainRatio
            {
                get { return m_property.f_dicRestrainRatio; }
            }

            public bool canMove
            {
                get { return m_bCanMove; }
                set { m_bCanMove = value; }
            }

            public bool isAttack
            {
                get { return m_character.isAttack(); }
            }

            public bool isSkill
            {
                get { return m_character.isSkill(); }
            }

            /// <summary>
            /// Radius and height are the avoidance values, not the collider values. AddShield and
            /// AddBlood raise their effects by this radius.
            /// </summary>
            public override float f_fRadius
            {
                get
                {
                    return m_property.f_fRvoRadius;
                }
            }

            public override float f_fHeight
            {
                get
                {
                    return m_property.f_fRvoHeight;
                }
            }

            public override float f_fMoveSpeed
            {
                get
                {
                    return m_property.f_fMoveSpeed;
                }
                set { m_property.f_fMoveSpeed = value; }
            }

            public float f_fMoveSpeedScale
            {
                get { return m_property.f_fMoveSpeedScale;}
            }

            public bool playChargeSkill
            {
                get { return m_bIsPlayChargeSkill; }
                set { m_bIsPlayChargeSkill = value; }
            }

            public bool IsPauseAttack
            {
                get { return m_bIsPauseAttack; }
            }

            public void SetMoveSpeedScale(float fScale)
            {
                m_property.SetMoveSpeedScale(fScale);
            }

            public void SetAttackCDScale(float fScale)
            {
                m_property.SetAttackCD(fScale);
            }
            /// <summary>
            /// The AI chooses the target first. Every AI type except "采集" then pushes that target
            /// to the view as its move target.
            /// </summary>
            public void ResetTarget()
            {
                m_ai.ResetTarget();
                if (m_sAIType != "采集")
                {
                    SetMoveTarget();
                }
            }

            public void ObserverDie()
            {

            }

            /// <summary>
            /// Needs a team with a fort. The MP check and the MP spend both pass 1 as their second
            /// argument.
            /// </summary>
            public bool IsHaveEnoughFortMP(int uDam)
            {
                return m_team.f_fort.IsHaveEnoughMP(uDam, 1);
            }

            public void DamageFortMP(int uDam)
            {
                m_team.f_fort.UseMP(uDam, 1);
            }

            /// <summary>
            /// 设置被击盒开关
            /// </summary>
            public void SetHitBoxActive(bool bFlag)
            {
                m_character.SetHitBoxActive(bFlag);
            }

            /// <summary>
            /// The unit is paused first, which also starts the timed resume, and then the view
            /// receives the explosion values.
            /// </summary>
            public void SufferShock(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
            {
                canMove = false;
                DoPauseAttack();
                m_character.OnSufferShock(explosionForce, explosionPosition, explosionRadius, upwardsModifier);
            }

            /// <summary>
            /// 设置移动的目标
            /// </summary>
            public void SetMoveTarget()
            {
                // Skips the push when the target has not changed, including when both are null.
                if (m_moveTarget == m_target)
                {
                    return;
                }
                m_character.SetMoveBattlerTarget(m_target);
                m_moveTarget = m_target;
            }

            /// <summary>
            /// 是否是被地刺锁定*
            /// </summary>
            public bool isLocked
            {
                get
                {
                    return m_character.isLocked;
                }
            }

            public ICharacter f_character
            {
                get
                {
                    return m_character;
                }
            }

            public bool f_bIsImmediately
            {
                get { return m_bIsImmediately; }
                set { m_bIsImmediately = value; }
            }

            public CSCharacterSlider f_sliderCS
            {
                get { return m_sliderCS; }
                set { m_sliderCS = value; }
            }

            public GameObject f_goRestSp
            {
                get { return m_goRestSp; }
                set { m_goRestSp = value; }
            }

            public GameObject f_goModel { get { return m_character.f_goModel; } }
            public Vector3 f_RestMovePos { get { return m_RestMovePos; } set { m_RestMovePos = value; } }

            public bool f_bCameraMoveIgnore { get { return m_bCameraMoveIgnore; } }
            public string f_sSkillName { get { return m_sSkillName; } }
            public string f_sSkillName2 { get { return m_sSkillName2; } }
            public string f_sType { get { return m_sType; } }

            public bool f_bIsSilenced
            {
                get { return m_bIsSilenced; }
                set { m_bIsSilenced = value; }
            }

            /// <summary>
            /// Stops the AI. Movement is also stopped unless the caller passes false.
            /// </summary>
            public void UnRegistUpdate(bool bStopMove = true)
            {
                m_ai.StopAI();
                if (bStopMove)
                {
                    DoStopMove();
                }

            }

            public void SetRvoControllerActive(bool bState)
            {
                m_character.SetRvoControllerActive(bState);
            }

            /// <summary>
            /// Along with the AI and the movement, it turns off the avoidance controller. ResumeAI
            /// turns the controller back on.
            /// </summary>
            public void StopAI()
            {
                m_ai.StopAI();
                DoStopMove();
                m_character.SetRvoControllerActive(false);
            }

            public void ResumeAI(bool bResumeMove = true)
            {
                // The player's super man stays stopped unless it is in auto mode. "木头" is never
                // resumed here.
                CSBaseAttacker oldSuperMan = CSBattleMgr.f_instance.f_playerTeam.f_SuperMan;
                if (oldSuperMan != null && oldSuperMan as CSCharacter == this && !CSSuperMan.ms_Instance.f_bIsAuto)
                {
                    return;
                }
                if (m_sModelName == "木头")
                {
                    return;
                }
                m_ai.StartAI();
                if (bResumeMove)
                {
                    DoResumeMove();
                }
                m_character.SetRvoControllerActive(true);
            }

            /// <summary>
            /// When bActive is true, m_goRestSp must already be set. The sprite is picked at
            /// random, and the integer Random.Range excludes its upper bound, so with 3 names the
            /// index is 0, 1 or 2. When bActive is false, the sprite is destroyed and the reference
            /// is cleared.
            /// </summary>
            public void SetRestSp(bool bActive)
            {
                if (bActive)
                {
                    m_goRestSp.SetActive(true);
                    int uSpNum = CSBattleMgr.f_instance.f_arrRestSpName.Length;
                    int uRandom = UnityEngine.Random.Range(0, uSpNum);
                    m_goRestSp.GetComponent<UISprite>().spriteName = CSBattleMgr.f_instance.f_arrRestSpName[uRandom];
                }
                else
                {
                    if (m_goRestSp != null)
                    {
                        GameObject.Destroy(m_goRestSp);
                    }
                    m_goRestSp = null;
                }
            }

            /// <summary>
            /// The shield is created once and attached to the avoidance model at the unit's radius
            /// height. A call made while the hide tick is pending does nothing. Otherwise the
            /// shield takes the unit's heading, tilted by -30 degrees about x, and a tick
            /// registered with 700 calls ResetShield.
            /// </summary>
            public void AddShield()
            {
                if (m_goShield == null)
                {
                    float particleScale = CSResSoldierScaleCfg.GetData(m_sModelName).f_fDefenseShield;
                    m_goShield = CSEffectControler.CreateParticleEffect("FangHuDun", Vector3.zero, 1f, particleScale, false, null, default(Quaternion), false, false, true, false);
                    m_goShield.transform.position = f_position + f_fRadius * Vector3.up;
                    m_goShield.transform.parent = this.f_goRVOModel.transform;
                }
                else if (m_tickShield != null)
                {
                    return;
                }
                m_goShield.transform.eulerAngles = f_vecDir;
                m_goShield.transform.Rotate(new Vector3(-30, 0, 0));
                m_goShield.SetActive(true);
                m_tickShield = CSBattleMgr.f_instance.RegisterTick(ResetShield, 700);
            }

            /// <summary>
            /// Created once and attached at the origin of the avoidance model with the scale from
            /// config. Sky units never get one.
            /// </summary>
            public void AddGoldCircle()
            {
                if (m_goGoldCircle == null)
                {
                    if (CSSoldierCfg.GetData(m_sModelName).f_sSoliderType == "天空")
                        return;
                    float particleScale = CSResSoldierScaleCfg.GetData(m_sModelName).f_fGoldRingScale;
                    m_goGoldCircle = CSPrefabMgr.CreateGameObject("YellowCircle");
                    m_goGoldCircle.transform.parent = this.m_character.f_transRVOModel;
                    m_goGoldCircle.transform.localPosition = Vector3.zero;
                    m_goGoldCircle.transform.localScale = Vector3.one * particleScale;
                }
            }

            /// <summary>
            /// Unregisters the hide tick and hides the shield, but keeps it so the next AddShield
            /// can reuse it.
            /// </summary>
            public void ResetShield()
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickShield);
                m_tickShield = null;
                if (m_goShield != null)
                {
                    m_goShield.SetActive(false);
                }
            }



            /// <summary>
            /// Works like AddShield, but the blood effect is not attached to the unit, and a failed
            /// creation leaves no tick behind.
            /// </summary>
            public void AddBlood()
            {
                if (m_goBlood == null)
                {
                    m_goBlood = CSEffectControler.CreateParticleEffect("Bloods", Vector3.zero, 1f, 1f, false, null, default(Quaternion), false, false, true, false);
                    if (m_goBlood != null)
                    {
                        m_goBlood.transform.position = f_position + f_fRadius * Vector3.up;
                    }
                }
                else if (m_tickBlood != null)
                {
                    return;
                }
                if (m_goBlood == null)
                {
                    return;
                }
                m_goBlood.SetActive(true);
                m_tickBlood = CSBattleMgr.f_instance.RegisterTick(ResetBlood, 700);
            }

            /// <summary>
            /// Unregisters the hide tick and hides the blood effect for reuse.
            /// </summary>
            public void ResetBlood()
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickBlood);
                m_tickBlood = null;
                if (m_goBlood != null)
                {
                    m_goBlood.SetActive(false);
                }
            }

            public void AddAttackEffect(CSBaseSufferer target = null, bool bBinding = false)
            {
                m_attackRule.AddEffect(target, bBinding);
            }

            public bool f_bAddPopulation
            {
                get { return m_bAddPopulation; }
            }

            public Vector3 f_vecHeadPos
            {
                set { m_vecHeadPos = value; }
                get { return m_vecHeadPos; }
            }

            public CSCharacter f_owner
            {
                get { return m_owner; }
            }

            public CSCharacter f_CharacterBullet
            {
                set { m_CharacterBullet = value; }
                get { return m_CharacterBullet; }
            }

            /// <summary>
            /// Unlike SetGraphMask, setting this property also updates the view's mask.
            /// </summary>
            public int f_uGraphMask
            {
                get { return m_uGraphMask; }
                set { m_uGraphMask = value; m_character.f_uGraphMask = value; }
            }

            public override void BindingBullet(GameObject gameObject, string tarBone)
            {
                m_character.BindingBullet(gameObject, tarBone);
            }

            public bool IsPlaying(EActionState eState)
            {
                return m_character.IsPlaying(eState);
            }

            public bool f_bInsideOfWall
            {
                get { return m_character.f_bInsideOfWall; }
            }
            public float GetClipLength(EActionState uState)
            {
                return m_character.GetClipLength(uState);
            }

            public override void OnAddViewRange(CSBaseEntity member)
            {
               
                this.m_ai.OnAddViewRange(member);
            }

            /// <summary>
            /// 返回子弹的位置
            /// </summary>
            /// <returns></returns>
            public Vector3 GetAttackPos(int uBulletNum)
            {
                return m_character.GetAttackPos(uBulletNum);
            }

            /// <summary>
            /// A unit is visible exactly when its view is not inside the wall.
            /// </summary>
            public override bool CheckVisible()
            {
                return !this.m_character.f_bInsideOfWall;
            }

            #region fields

            public GameObject f_gModel
            {
                get
                {
                    return m_character.f_gModel;
                }
            }

            public GameObject f_goRVOModel
            {
                get
                {
                    return m_character.f_goRVOModel;
                }
            }

            public Transform f_transRVOModel
            {
                get
                {
                    return m_character.f_transRVOModel;
                }
            }

            public GameObject f_goChest
            {
                get
                {
                    return m_character.f_goChest;
                }
            }

            public GameObject f_goTitle
            {
                get
                {
                    return m_character.f_goTitle;
                }
            }

            public Transform f_transTitle
            {
                get
                {
                    return m_character.f_transTitle;
                }
            }

            public GameObject f_goAttack
            {
                get
                {
                    return m_character.f_goAttack;
                }
            }

            public GameObject f_gShadow
            {
                get
                {
                    return m_character.f_gShadow;
                }
            }

            public Transform f_transShadow
            {
                get
                {
                    return m_character.f_transShadow;
                }
            }

            public GameObject f_goGongji
            {
                get { return m_character.f_goGongji; }
            }

            public GameObject f_goGongji1
            {
                get { return m_character.f_goGongji1; }
            }

            public GameObject f_goHead
            {
                get { return m_character.f_goHead; }
            }

            public GameObject f_goTrail
            {
                get { return m_character.f_goTrail; }
            }

            public GameObject f_Pocket
            {
                get { return m_character.f_Pocket; }
            }

            public bool f_bCanUpdateRVORotation
            {
                set { m_character.f_bCanUpdateRVORotation = value; }
            }

            public bool f_bIsGameOver
            {
                get { return m_character.f_bIsGameOver; }
                set { m_character.f_bIsGameOver = value; }
            }

            /// <summary>
            ///  这个函数是用于GameOver的时候停止骑兵移动过冲人墙的现象
            /// </summary>
            public bool f_bWait
            {
                get { return m_bWait; }
                set { m_bWait = value; }
            }

            public bool f_bWaiting
            {
                get { return m_bWaiting; }
                set { m_bWaiting = value; }
            }

            public List<CSBaseSkill> f_lstSkill
            {
                get { return m_lstSkill; }
            }

            public bool f_bIsAttacking
            {
                get { return m_bIsAttacking; }
                set { m_bIsAttacking = value; }
            }

            public Transform f_LineRender
            {
                set { m_LineRender = value; }
                get { return m_LineRender; }
            }

            

            public CSBaseSufferer f_DragSufferer
            {
                set { m_DragSufferer = value; }
                get { return m_DragSufferer; }
            }

            public CSBaseAttackerAI f_AI
            {
                get { return m_ai; }
            }

            public bool f_IsSkillSoldier
            {
                get { return m_IsSkillSoldier; }
            }

            public bool f_bIsRun
            {
                get { return m_bIsRun; }
            }

            public bool f_bLog
            {
                get { return m_character.f_bLog; }
            }

            public bool f_bIsBatterySoldier
            {
                get { return m_bIsBatterySoldier; }
                set { m_bIsBatterySoldier = value; }
            }

            public bool f_bCanReduceSpeed
            {
                get { return m_bCanReduceSpeed; }
                set { m_bCanReduceSpeed = value; }
            }

            public bool f_bIsBattleShow
            {
                get { return m_bIsBattleShow; }
                set { m_bIsBattleShow = value; }
            }

            /// <summary>
            /// 用于野人的治愈在播放特效，拖动英雄移动的时候，如果特效没有停止，去掉特效
            /// </summary>
            public CSTick f_tickCureEffect
            {
                set { m_tickCureEffect = value; }
                get { return m_tickCureEffect; }
            }

            public Transform f_goJiYun
            {
                set { m_JiYun = value; }
                get { return m_JiYun; }
            }
            
            public GameObject f_goShield 
            {
                set { m_goShield = value; }
                get { return m_goShield; }
            }

            public GameObject f_goBlood
            {
                set { m_goBlood = value; }
                get { return m_goBlood; }
            }

            public bool f_bCanSetMoveSpeedScale
            {
                set { m_bCanSetMoveSpeedScale = value; }
                get { return m_bCanSetMoveSpeedScale; }
            }

            public bool f_bCanSetAttackSpeedScale
            {
                set { m_bCanSetAttackSpeedScale = value; }
                get { return m_bCanSetAttackSpeedScale; }
            }

            public int f_uLevel { get { return m_uLevel; } }

            public float f_fBirthTime { get { return m_fBirthTime; } set { m_fBirthTime = value; } }
            #endregion

            /// <summary>
            /// Forwards to the passive-skill operation manager with this unit as the owner and
            /// returns its result.
            /// </summary>
            public bool DoPassiveSkill(string sSkillName)
            {
                return CSHeroPassiveSkillOpMgr.DoPassiveSkillOp(sSkillName,this);
            }
            
        }
    }
}
