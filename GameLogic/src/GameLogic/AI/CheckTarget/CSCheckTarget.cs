/*
 * Chooses battle targets for AI units and collects the entities caught by area damage, reading
 * team member lists, each unit's view-range list, the battle manager and the battle camera. The
 * single-target pickers scan the attacker's f_lstViewRange first, then the target team's gather
 * list, then fall back to the team's wall, boss and fort, and hand one result, possibly null, to
 * an OnChecktargetDelegate or return it. The hurt checks instead invoke the callback once per
 * entity inside a circle, cone or strip around a centre point. The static ms_bCheckFort flag
 * decides in every method whether buildings take part. The static ms_layer mask is written only by
 * the target-based branch of the sector check but is read by the raycasts of both the sector and
 * the rectangle checks, so CheckRectHurtTarget depends on a sector check having run before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Entity;
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Sufferer;
using GameLogic.Fight.Attacker;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Building.Wall;
using GameLogic.ConcretEntity.Building.Fort;
using GameEngine.Utilities;

namespace GameLogic.AI.CheckTarget
{
    /// <summary>
    /// Holds no instance state; everything is static, so the constructor creates an object with
    /// nothing to keep.
    /// </summary>
    class CSCheckTarget
    {
        /// <summary>
        /// The single argument is the chosen target for the picker methods, which may pass null to
        /// mean nothing was found, or one hit entity per call for the hurt checks.
        /// </summary>
        public delegate void OnChecktargetDelegate(CSBaseSufferer attacker);
        /// <summary>
        /// Raycast layer mask: player attackers get only the "Enemy" layer bit and others only the
        /// "Player" layer bit, so if "Enemy" were layer 9 the mask would be 1 &lt;&lt; 9 = 512.
        /// Being static, its last written value carries over into later calls, including fort-mode
        /// sector checks and CheckRectHurtTarget, which never write it.
        /// </summary>
        static LayerMask ms_layer;
        /// <summary>
        /// Process-wide switch read by every method here. When true, pickers that found no unit
        /// fall back to the wall, boss and fort, and hurt checks also test those three buildings;
        /// when false, pickers discard a CSFort or CSWall they picked from the lists and hurt
        /// checks skip buildings entirely.
        /// </summary>
        public static bool ms_bCheckFort { get; set; }

        public CSCheckTarget()
        {
        }

        /// <summary>
        /// Entry point for ordinary attack targeting against the enemy team with buildings allowed.
        /// Attackers whose own f_sSoliderType is "天空" go through the camera-front picker; every
        /// other attacker uses the general overload. A null attacker returns at once without
        /// invoking the callback.
        /// </summary>
        public static void CheckAttackTarget(CSBaseAttacker attacker, OnChecktargetDelegate callback)
        {
            if (attacker == null) return;
            if (attacker.f_sSoliderType == "天空")
            {
                CheckAttackTargetByFront(attacker, false, false, callback);
                return;
            }

            CheckAttackTarget(attacker, false, false, callback);
        }

        /// <summary>
        /// Picks one target in priority order: the camera-tracked front character of the opposing
        /// side, then the nearest live view entry, then the nearest live gather member of the
        /// chosen team, then that team's buildings. bTarIsSelfTeam only changes whose gather list
        /// and buildings are used; the camera step and the view scan do not consult it.
        /// bOnlySolider excludes "箭塔" sufferers and the building fallback. The callback is invoked
        /// exactly once whenever attacker is non-null.
        /// </summary>
        public static void CheckAttackTargetByFront(CSBaseAttacker attacker, bool bTarIsSelfTeam, bool bOnlySolider, OnChecktargetDelegate callback)
        {
            if (attacker == null) return;
            // tarTeam is the attacker's own team when bTarIsSelfTeam is true, otherwise its enemy
            // team.
            CSTeam tarTeam = (bTarIsSelfTeam == true) ? (attacker.f_ownTeam) : (attacker.f_enemyTeam);
            List<CSBaseEntity> view = attacker.f_lstViewRange;
            CSBaseSufferer reSuffer = null;
            float minDis = float.MaxValue;
            int minIndex = -1;
            string tarSolType = attacker.f_sAttackSolidersType;
            List<CSBaseSufferer> lstSky = tarTeam.f_lstSkyMembers;
            List<CSBaseSufferer> lstFloor = tarTeam.f_lstFloorMembers;
            List<CSBaseSufferer> lstUnder = tarTeam.f_lstUnderMembers;
            List<CSBaseSufferer> lstGather = tarTeam.f_lstGatherMembers;
            List<CSBaseSufferer> lstNeutral = CSBattleMgr.f_instance.f_lstNeutrality;
            if (reSuffer == null)
            {
                if (SCR_BattleCameraMove.f_instance != null)     //优先攻击血量不为－1且最靠近摄像机的敌人。
                {
                    // A player-side attacker qualifies once its x reaches the enemy front line:
                    // with f_fEnemyFrontPosX at 10, an attacker at x 12 gives 2 >= 0 and takes the
                    // camera's live enemy character, while one at x 8 gives -2 and falls through
                    // to the scans below.
                    if (attacker.f_bIsPlayer && (attacker.f_position.x - SCR_BattleCameraMove.f_instance.f_fEnemyFrontPosX >= 0f)
                        && SCR_BattleCameraMove.f_instance.f_curEnemyCharacter != null && !SCR_BattleCameraMove.f_instance.f_curEnemyCharacter.f_bIsDie)
                    {
                        reSuffer = SCR_BattleCameraMove.f_instance.f_curEnemyCharacter;
                    }
                    // Mirror test for non-player attackers: they take the camera's live player
                    // character once their x is at or below f_fPlayerFrontPosX. Only one of the
                    // two tests can apply, since f_bIsPlayer selects between them.
                    if (!attacker.f_bIsPlayer && (attacker.f_position.x - SCR_BattleCameraMove.f_instance.f_fPlayerFrontPosX <= 0f)
                        && SCR_BattleCameraMove.f_instance.f_curPlayerCharacter != null && !SCR_BattleCameraMove.f_instance.f_curPlayerCharacter.f_bIsDie)
                    {
                        reSuffer = SCR_BattleCameraMove.f_instance.f_curPlayerCharacter;
                    }
                }

                if (reSuffer == null)
                {
                    // Nearest-wins scan over the view list; entries that are not sufferers and
                    // dead ones are skipped, and strict less-than keeps the earlier entry on equal
                    // distances. Distance is measured from the attacker's position with zero extra
                    // radius.
                    for (int i = 0; i < view.Count; i++)
                    {
                        CSBaseSufferer sug = view[i] as CSBaseSufferer;
                        if (sug == null || sug.f_bIsDie) continue;
                        float dis = sug.GetBattleDistance(attacker.f_position, 0f);
                        // An entry whose battle distance comes back as -1 is never chosen; with
                        // bOnlySolider set, "箭塔" sufferers are also passed over.
                        if (dis != -1 && ((bOnlySolider == false) || (sug.f_suffererType != "箭塔")))
                        {
                            if (dis < minDis)
                            {
                                minDis = dis;
                                minIndex = i;
                            }
                        }
                    }
                    if (minIndex >= 0)
                    {
                        reSuffer = view[minIndex] as CSBaseSufferer;
                    }

                }
            }
            // Reached only if neither the camera step nor the view scan produced a target. minDis
            // is still float.MaxValue here, since it only changes when a view entry was picked, so
            // any reachable live gather member can win.
            if (reSuffer == null)
            {
                minIndex = -1;
                for (int i = 0; i < lstGather.Count; i++)
                {
                    CSBaseSufferer sug = lstGather[i];
                    if (sug.f_bIsDie == false)
                    {
                        float dis = sug.GetBattleDistance(attacker.f_position, 0f);
                        if (dis != -1 && ((bOnlySolider == false) || (sug.f_suffererType != "箭塔")))
                        {
                            if (dis < minDis)
                            {
                                minDis = dis;
                                minIndex = i;
                            }
                        }
                    }
                }
                if (minIndex >= 0)
                {
                    reSuffer = lstGather[minIndex];
                }
            }

            // Fallback chain wall, then boss, then fort, each tried only while nothing is chosen
            // and bOnlySolider is false; boss and fort are assigned even when null, which simply
            // leaves reSuffer null.
            if (ms_bCheckFort)
            {
                if (reSuffer == null && tarTeam.f_wall != null && bOnlySolider == false) reSuffer = tarTeam.f_wall;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_Boss;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_fort;
            }
            else
            {
                // With buildings switched off, a fort or wall that came out of the view or gather
                // scan is dropped, so the callback receives null instead.
                if (reSuffer is CSFort || reSuffer is CSWall)
                {
                    reSuffer = null;
                }
            }

            // Invoked once with the result, which may be null; callers have to treat null as no
            // target.
            callback(reSuffer);
        }

        /// <summary>
        /// General target picker. Attackers with f_sAIType "治愈" look for the most wounded
        /// character, falling back to the nearest enemy floor character; all other attackers take
        /// the nearest live view entry, in two passes so that characters with the "闪电" attack rule
        /// first try non-"天空" targets. Anything still unset then falls back to the nearest gather
        /// member of tarTeam and, when ms_bCheckFort is true, to buildings. The callback is invoked
        /// once unless attacker is null.
        /// </summary>
        public static void CheckAttackTarget(CSBaseAttacker attacker, bool bTarIsSelfTeam, bool bOnlySolider, OnChecktargetDelegate callback)
        {
            if (attacker == null) return;
            // Null for attackers that are not characters, which turns off the "闪电" rule below.
            CSCharacter vlChar = attacker as CSCharacter;
            #region  基础算法
            CSTeam tarTeam = (bTarIsSelfTeam == true) ? (attacker.f_ownTeam) : (attacker.f_enemyTeam);
            List<CSBaseEntity> view = attacker.f_lstViewRange;
            CSBaseSufferer reSuffer = null;
            float minDis = float.MaxValue;
            float minHPPer = float.MaxValue;
            int minIndex = -1;

            string tarSolType = attacker.f_sAttackSolidersType;
            List<CSBaseSufferer> lstSky = tarTeam.f_lstSkyMembers;
            List<CSBaseSufferer> lstFloor = tarTeam.f_lstFloorMembers;
            List<CSBaseSufferer> lstUnder = tarTeam.f_lstUnderMembers;
            List<CSBaseSufferer> lstGather = tarTeam.f_lstGatherMembers;
            List<CSBaseSufferer> lstNeutral = CSBattleMgr.f_instance.f_lstNeutrality;
            #endregion

            if (attacker.f_sAIType == "治愈")
            {
                minIndex = -1;
                // Lowest-health scan over tarTeam's floor list; tarTeam is the enemy team unless
                // bTarIsSelfTeam is true. The attacker itself, dead units, non-characters, models
                // whose name contains "治疗" and units at or above full HP are skipped.
                for (int i = 0; i < lstFloor.Count; i++)
                {
                    CSBaseSufferer sug = lstFloor[i];
                    if (sug == attacker) continue;
                    if (sug.GetModelName().Contains("治疗") == true) continue;
                    if (sug.f_bIsDie) continue;
                    if (bOnlySolider && sug.f_suffererType == "箭塔") continue;
                    if (!(sug is CSCharacter)) continue;
                    if (sug.f_Property.m_fCurHP >= sug.f_Property.m_fMaxHP) continue;
                    // Ranks by current over max HP: a unit at 30/100 (0.30) loses to one at 50/200
                    // (0.25), so the second is chosen. Strict greater-than keeps the first of
                    // equal fractions.
                    if (minHPPer > (sug.f_Property.m_fCurHP / sug.f_Property.m_fMaxHP))
                    {
                        minIndex = i;
                        minHPPer = sug.f_Property.m_fCurHP / sug.f_Property.m_fMaxHP;
                    }

                }
                if (minIndex >= 0)
                {
                    reSuffer = lstFloor[minIndex];
                }

                // No wounded candidate: fall back to the nearest live character in the enemy
                // team's floor list, which is always the enemy team whatever bTarIsSelfTeam says,
                // skipping -1 distances and, with bOnlySolider, "箭塔" sufferers.
                if (reSuffer == null)
                {
                    CSTeam enemyTeam = attacker.f_enemyTeam;
                    List<CSBaseSufferer> lstEnemy = enemyTeam.f_lstFloorMembers;
                    minIndex = -1;

                    for (int i = 0; i < lstEnemy.Count; i++)
                    {
                        CSBaseSufferer sug = lstEnemy[i];
                        if (sug.f_bIsDie) continue;
                        float dis = sug.GetBattleDistance(attacker.f_position, 0f);
                        if (dis == -1)
                        {
                            continue;
                        }
                        if (bOnlySolider && sug.f_suffererType == "箭塔") continue;
                        if (!(sug is CSCharacter)) continue;

                        if (dis < minDis)
                        {
                            minDis = dis;
                            minIndex = i;
                        }
                    }
                    if (minIndex >= 0)
                    {
                        reSuffer = lstEnemy[minIndex];
                    }
                }
            }
            else
            {
                // Two passes over the view list. The condition lets pass 0 run only for characters
                // whose f_sAIAttackRule is "闪电"; pass 1 runs for everyone but only if nothing was
                // chosen yet. minIndex and minDis are written only when a candidate is found, so a
                // fruitless pass 0 leaves pass 1 starting from float.MaxValue.
                for (int j = 0; j < 2; j++)
                {
                    if (!(vlChar == null || vlChar.f_sAIAttackRule != "闪电") || j != 0)
                    {
                        if (reSuffer == null)
                        {
                            for (int i = 0; i < view.Count; i++)
                            {
                                CSBaseSufferer sug = view[i] as CSBaseSufferer;
                                if (sug == null || sug.f_bIsDie) continue;
                                // Unlike most other pickers, this scan passes the attacker's
                                // radius into GetBattleDistance.
                                float dis = sug.GetBattleDistance(attacker.f_position, attacker.f_fRadius);
                                if (dis == -1 || sug.f_sAIType == "Application.loadedLevelName")
                                {
                                    continue;
                                }
                                if (bOnlySolider && sug.f_suffererType == "箭塔") continue;
                                // Pass 0 filter: a "闪电" character skips "天空" targets, so a ground
                                // target at distance 6 beats a sky target at distance 2; only when
                                // no other target exists does pass 1 consider the sky one.
                                if (j == 0 && vlChar != null && vlChar.f_sAIAttackRule == "闪电" && sug.f_sSoliderType == "天空") continue;
                                if (dis < minDis)
                                {
                                    minDis = dis;
                                    minIndex = i;
                                }
                            }
                            if (minIndex >= 0)
                            {
                                reSuffer = view[minIndex] as CSBaseSufferer;
                            }
                        }
                    }
                }
            }
            // Gather fallback shared by both branches above; minDis still holds float.MaxValue
            // whenever nothing was picked, so the scan starts fresh.
            if (reSuffer == null)
            {
                minIndex = -1;
                for (int i = 0; i < lstGather.Count; i++)
                {
                    CSBaseSufferer sug = lstGather[i];
                    if (sug.f_bIsDie == false)
                    {
                        float dis = sug.GetBattleDistance(attacker.f_position, 0f);
                        if (dis == -1)
                        {
                            continue;
                        }
                        if (bOnlySolider == false || sug.f_suffererType != "箭塔")
                        {
                            if (dis < minDis)
                            {
                                minDis = dis;
                                minIndex = i;
                            }
                        }
                    }
                }
                if (minIndex >= 0)
                {
                    reSuffer = lstGather[minIndex];
                }
            }

            // Same wall, boss, fort chain as the other pickers, drawn from tarTeam.
            if (ms_bCheckFort)
            {
                if (reSuffer == null && tarTeam.f_wall != null && bOnlySolider == false) reSuffer = tarTeam.f_wall;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_Boss;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_fort;
                // Healers that still have nothing try the enemy team's buildings. This only has an
                // effect when bOnlySolider is false and tarTeam has no wall, boss or fort, since
                // otherwise reSuffer is already set or every assignment is blocked.
                if (attacker.f_sAIType == "治愈" && reSuffer == null)
                {
                    #region 查找敌军附属建筑
                    CSTeam enemyTeam = attacker.f_enemyTeam;
                    if (reSuffer == null && enemyTeam.f_wall != null && bOnlySolider == false) reSuffer = enemyTeam.f_wall;
                    if (reSuffer == null && bOnlySolider == false) reSuffer = enemyTeam.f_Boss;
                    if (reSuffer == null && bOnlySolider == false) reSuffer = enemyTeam.f_fort;
                    #endregion
                }
            }
            else
            {
                if (reSuffer is CSFort || reSuffer is CSWall)
                {
                    reSuffer = null;
                }
            }

            callback(reSuffer);
        }

        /// <summary>
        /// Hands up to three targets to the callback, one call each, for a skill whose range comes
        /// from the "雷神1" hero skill config. If any floor or sky enemy is configured as "大型", only
        /// such entries within range are targeted; if none of them is in range, the method falls
        /// back to enemy floor members within range. Distance is horizontal, between centres minus
        /// both radii: centres 5 apart with radii 0.5 and 1 give 3.5, inside a range of 4. The
        /// callback may not be called at all.
        /// </summary>
        public static void CheckLineIILstTarget(CSBaseAttacker attacker, OnChecktargetDelegate callback)
        {
            if (attacker == null) return;
            CSTeam enemyTeam = attacker.f_enemyTeam;
            #region  基础算法
            // Floor members come before sky members, so with more than three candidates the floor
            // ones are served first.
            List<CSBaseSufferer> lstSuffer = new List<CSBaseSufferer>();
            lstSuffer.AddRange(enemyTeam.f_lstFloorMembers);
            lstSuffer.AddRange(enemyTeam.f_lstSkyMembers);
            #endregion

            float Range = CSHeroFightSkillCfg.GetData("雷神1").f_fSkillRange;

            bool bBigTarget = false;
            // Detection pass: a single "大型" entry anywhere in the combined list, alive or not and
            // in range or not, switches to the large-target mode.
            for (int i = 0; i < lstSuffer.Count; i++)
            {
                CSBaseSufferer sug = lstSuffer[i];
                CSSoldierCfgInfo vlConfig = CSSoldierCfg.GetData(sug.GetModelName());
                string SpeDefType = vlConfig.f_sSpecificDefense;
                if (SpeDefType == "大型")
                {
                    bBigTarget = true;
                    break;
                }
            }

            if (bBigTarget)
            {
                int vlLineNum = 0;
                for (int i = 0; i < lstSuffer.Count; i++)
                {
                    // Checked at the top of each iteration, so after the third hit the next
                    // iteration leaves the method entirely, skipping the fallback below.
                    if (vlLineNum == 3)
                    {
                        return;
                    }
                    CSBaseSufferer sug = lstSuffer[i];
                    CSSoldierCfgInfo vlConfig = CSSoldierCfg.GetData(sug.GetModelName());
                    string SpeDefType = vlConfig.f_sSpecificDefense;
                    if (SpeDefType == "大型")
                    {
                        if (sug == null || sug.f_bIsDie)
                        {
                            continue;
                        }


                        // Heights are zeroed so only x and z count; the result goes negative when
                        // the two bodies overlap, which still passes the range test.
                        float vlDis = (Vector3.Distance(new Vector3(sug.f_position.x, 0, sug.f_position.z), new Vector3(attacker.f_position.x, 0, attacker.f_position.z))) - sug.f_fRadius - attacker.f_fRadius;
                        if (vlDis <= Range)
                        {
                            callback(sug);
                            vlLineNum++;
                        }
                    }
                }
                // Large targets existed but none was in range, so the floor-member pass below runs
                // instead.
                if (vlLineNum == 0)
                {
                    bBigTarget = false;
                }
            }

            // Fallback over enemy floor members only, with the same three-hit cap and distance
            // rule.
            if (!bBigTarget)
            {
                int vlLineNum = 0;
                List<CSBaseSufferer> lstFloor = enemyTeam.f_lstFloorMembers;
                for (int i = 0; i < lstFloor.Count; i++)
                {
                    if (vlLineNum == 3)
                    {
                        return;
                    }
                    CSBaseSufferer sug = lstFloor[i];
                    if (sug == null || sug.f_bIsDie)
                    {
                        continue;
                    }

                    float vlDis = (Vector3.Distance(new Vector3(sug.f_position.x, 0, sug.f_position.z), new Vector3(attacker.f_position.x, 0, attacker.f_position.z))) - sug.f_fRadius - attacker.f_fRadius;
                    if (vlDis <= Range)
                    {
                        callback(sug);
                        vlLineNum++;
                    }
                }
            }
        }

        /// <summary>
        /// Picks a random live view entry whose f_sSoliderType equals sSoliderType and that lies
        /// near vecTarPos: its battle distance from that point must not exceed its own radius plus
        /// fRange, so with fRange 2 and radius 0.5 a distance of 2.3 qualifies and 2.6 does not.
        /// Without such an entry it takes the nearest gather member of tarTeam measured from the
        /// attacker, then buildings. bOnlySolider affects only the gather and building steps.
        /// </summary>
        public static void CheckAttackTargetRangeRandom(CSBaseAttacker attacker, Vector3 vecTarPos, float fRange, string sSoliderType, bool bTarIsSelfTeam, bool bOnlySolider, OnChecktargetDelegate callback)
        {
            if (attacker == null) return;
            CSTeam tarTeam = (bTarIsSelfTeam == true) ? (attacker.f_ownTeam) : (attacker.f_enemyTeam);
            List<CSBaseEntity> view = attacker.f_lstViewRange;
            CSBaseSufferer reSuffer = null;
            float minDis = float.MaxValue;
            int minIndex = -1;
            string tarSolType = attacker.f_sAttackSolidersType;
            List<CSBaseSufferer> lstGather = tarTeam.f_lstGatherMembers;
            List<CSBaseSufferer> vlListRandom = new List<CSBaseSufferer>();

            if (reSuffer == null)
            {
                for (int i = 0; i < view.Count; i++)
                {
                    CSBaseSufferer sug = view[i] as CSBaseSufferer;
                    if (sug == null || sug.f_bIsDie)
                        continue;
                    if (sug.f_sSoliderType != sSoliderType)
                        continue;
                    float dis = sug.GetBattleDistance(vecTarPos, 0f);
                    if (dis == -1)
                        continue;
                    if (dis > sug.f_fRadius + fRange)
                        continue;
                    vlListRandom.Add(sug);
                }
            }
            if (vlListRandom.Count > 0)
            {
                // UnityEngine.Random.Range with int arguments excludes the upper bound, so the
                // index always falls inside the list.
                int vlRan = UnityEngine.Random.Range(0, vlListRandom.Count);
                reSuffer = vlListRandom[vlRan];
            }
            if (reSuffer == null)
            {
                minIndex = -1;
                for (int i = 0; i < lstGather.Count; i++)
                {
                    CSBaseSufferer sug = lstGather[i];
                    if (sug.f_bIsDie == false)
                    {
                        float dis = sug.GetBattleDistance(attacker.f_position, 0f);
                        if (dis == -1)
                        {
                            continue;
                        }
                        if (bOnlySolider == false || sug.f_suffererType != "箭塔")
                        {
                            if (dis < minDis)
                            {
                                minDis = dis;
                                minIndex = i;
                            }
                        }
                    }
                }
                if (minIndex >= 0)
                {
                    reSuffer = lstGather[minIndex];
                }
            }
            if (ms_bCheckFort)
            {
                if (reSuffer == null && tarTeam.f_wall != null && bOnlySolider == false) reSuffer = tarTeam.f_wall;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_Boss;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_fort;
            }
            else
            {
                if (reSuffer is CSFort || reSuffer is CSWall)
                {
                    reSuffer = null;
                }
            }

            callback(reSuffer);
        }

        /// <summary>
        /// Targets enemies by their own attack range. Live view attackers with attackRange above
        /// fMaxRange form a pool picked at random, and that random pick overrides everything else;
        /// otherwise the entry with the largest attackRange not above fMaxRange wins. With
        /// fMaxRange 4, ranges 6, 3 and 2.5 give the 6 unit; ranges 3 and 2.5 give the 3 unit.
        /// Failing both, the gather member with the largest range is used, then buildings.
        /// </summary>
        public static void CheckAttackTargetMaxRange(CSBaseAttacker attacker, bool bOnlySolider, OnChecktargetDelegate callback, float fMaxRange = 4.0f)
        {
            if (attacker == null) return;
            CSTeam tarTeam = attacker.f_enemyTeam;
            List<CSBaseEntity> view = attacker.f_lstViewRange;
            CSBaseSufferer reSuffer = null;
            // Starts at float.MinValue so any attack range, even zero, beats it; ties keep the
            // earliest entry.
            float maxRange = float.MinValue;
            int minIndex = -1;
            List<CSBaseSufferer> lstGather = tarTeam.f_lstGatherMembers;
            List<CSBaseSufferer> vlListLong = new List<CSBaseSufferer>();
            if (reSuffer == null)
            {
                // A null view list is tolerated here and simply leaves both the pool and the best
                // index empty.
                if (view != null)
                {
                    for (int i = 0; i < view.Count; i++)
                    {
                        CSBaseAttacker tatar = view[i] as CSBaseAttacker;
                        if (tatar == null || tatar.f_bIsDie)
                            continue;
                        float TarRange = tatar.attackRange;
                        if (bOnlySolider == true && tatar.f_suffererType == "箭塔")
                            continue;
                        if (TarRange > fMaxRange)
                        {
                            vlListLong.Add(view[i] as CSBaseSufferer);
                        }
                        else if (maxRange < TarRange)
                        {
                            maxRange = TarRange;
                            minIndex = i;
                        }

                    }
                    if (minIndex >= 0)
                    {
                        reSuffer = view[minIndex] as CSBaseSufferer;
                    }
                }
            }
            // Runs after the short-range pick and replaces it whenever the pool is non-empty.
            if (vlListLong.Count > 0)
            {
                int vlRan = UnityEngine.Random.Range(0, vlListLong.Count);
                reSuffer = vlListLong[vlRan];
            }
            // Reached only when the view produced neither a pool nor a short-range candidate, so
            // maxRange is still float.MinValue.
            if (reSuffer == null)
            {
                minIndex = -1;
                for (int i = 0; i < lstGather.Count; i++)
                {
                    CSBaseAttacker sug = lstGather[i] as CSBaseAttacker;
                    if (sug.f_bIsDie == false)
                    {
                        float TarRange = sug.attackRange;
                        if (bOnlySolider == false || sug.f_suffererType != "箭塔")
                        {
                            if (TarRange > maxRange)
                            {
                                maxRange = TarRange;
                                minIndex = i;
                            }
                        }
                    }
                }
                if (minIndex >= 0)
                {
                    reSuffer = lstGather[minIndex];
                }
            }
            if (ms_bCheckFort)
            {
                if (reSuffer == null && tarTeam.f_wall != null && bOnlySolider == false) reSuffer = tarTeam.f_wall;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_Boss;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_fort;
            }
            else
            {
                if (reSuffer is CSFort || reSuffer is CSWall)
                {
                    reSuffer = null;
                }
            }
            callback(reSuffer);
        }

        /// <summary>
        /// Nearest-of-preferred-type picker: the nearest live view entry whose f_sSoliderType
        /// equals sFirstSoliderType wins over any entry of another type, however close; a preferred
        /// unit at 8 beats another at 2. Without a preferred entry the nearest other one is used,
        /// then the nearest gather member of tarTeam, then buildings. bOnlySolider only affects the
        /// gather and building steps.
        /// </summary>
        public static void CheckAttackTargetBySoliderTypeOrder(CSBaseAttacker attacker, float fAddRange, string sFirstSoliderType, bool bTarIsSelfTeam, bool bOnlySolider, OnChecktargetDelegate callback)
        {
            if (attacker == null) return;
            CSTeam tarTeam = (bTarIsSelfTeam == true) ? (attacker.f_ownTeam) : (attacker.f_enemyTeam);
            List<CSBaseEntity> view = attacker.f_lstViewRange;
            CSBaseSufferer reSuffer = null;
            float minDis = float.MaxValue;
            int minIndex = -1;
            float firstDis = float.MaxValue;
            int firstIndex = -1;
            string tarSolType = attacker.f_sAttackSolidersType;
            List<CSBaseSufferer> lstGather = tarTeam.f_lstGatherMembers;
            if (reSuffer == null)
            {
                for (int i = 0; i < view.Count; i++)
                {
                    CSBaseSufferer sug = view[i] as CSBaseSufferer;
                    if (sug == null || sug.f_bIsDie)
                        continue;
                    float dis = sug.GetBattleDistance(attacker.f_position, 0f);
                    if (dis == -1)
                    {
                        continue;
                    }
                    // Two independent minimum trackers fill in one pass: one for entries of the
                    // preferred type and one for all others.
                    if (dis < minDis && sug.f_sSoliderType != sFirstSoliderType)
                    {
                        minDis = dis;
                        minIndex = i;
                    }
                    if (dis < firstDis && sug.f_sSoliderType == sFirstSoliderType)
                    {
                        firstDis = dis;
                        firstIndex = i;
                    }
                }
                if (firstIndex >= 0)
                {
                    reSuffer = view[firstIndex] as CSBaseSufferer;
                }
                else if (minIndex >= 0)
                {
                    reSuffer = view[minIndex] as CSBaseSufferer;
                }
            }
            // Both trackers came up empty, so minDis is still float.MaxValue for the gather scan.
            if (reSuffer == null)
            {
                minIndex = -1;
                for (int i = 0; i < lstGather.Count; i++)
                {
                    CSBaseSufferer sug = lstGather[i];
                    if (sug.f_bIsDie == false)
                    {
                        float dis = sug.GetBattleDistance(attacker.f_position, 0f);
                        if (dis == -1)
                        {
                            continue;
                        }
                        if (bOnlySolider == false || sug.f_suffererType != "箭塔")
                        {
                            if (dis < minDis)
                            {
                                minDis = dis;
                                minIndex = i;
                            }
                        }
                    }
                }
                if (minIndex >= 0)
                {
                    reSuffer = lstGather[minIndex];
                }
            }

            if (ms_bCheckFort)
            {
                if (reSuffer == null && tarTeam.f_wall != null && bOnlySolider == false) reSuffer = tarTeam.f_wall;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_Boss;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_fort;
            }
            else
            {
                if (reSuffer is CSFort || reSuffer is CSWall)
                {
                    reSuffer = null;
                }
            }
            callback(reSuffer);
        }

        /// <summary>
        /// Picks the live enemy with the largest attackRange, considering only entries whose
        /// f_suffererType is "敌人": first among view entries, then among the enemy team's gather
        /// members. Ties keep the earliest. bOnlySolider only blocks the building fallback.
        /// </summary>
        public static void CheckAttackTargetByAttackRange(CSBaseAttacker attacker, bool bOnlySolider, OnChecktargetDelegate callback)
        {
            if (attacker == null) return;
            CSTeam tarTeam = attacker.f_enemyTeam;
            List<CSBaseEntity> view = attacker.f_lstViewRange;
            CSBaseSufferer reSuffer = null;
            float maxRange = float.MinValue;
            int minIndex = -1;

            List<CSBaseSufferer> lstGather = tarTeam.f_lstGatherMembers;
            if (reSuffer == null)
            {
                if (view != null)
                {
                    for (int i = 0; i < view.Count; i++)
                    {
                        CSBaseAttacker tatar = view[i] as CSBaseAttacker;
                        if (tatar == null || tatar.f_bIsDie)
                            continue;
                        if (tatar.f_suffererType != "敌人")
                            continue;
                        float TarRange = tatar.attackRange;
                        if (TarRange > maxRange)
                        {
                            maxRange = TarRange;
                            minIndex = i;
                        }

                    }
                    if (minIndex >= 0)
                    {
                        reSuffer = view[minIndex] as CSBaseSufferer;
                    }
                }
            }
            // When the view scan found nothing, maxRange is still float.MinValue, so any live "敌人"
            // gather member qualifies.
            if (reSuffer == null)
            {
                minIndex = -1;
                for (int i = 0; i < lstGather.Count; i++)
                {
                    CSBaseAttacker sug = lstGather[i] as CSBaseAttacker;
                    if (sug.f_bIsDie == false)
                    {
                        float TarRange = sug.attackRange;
                        if (sug.f_suffererType != "敌人")
                            continue;
                        if (TarRange > maxRange)
                        {
                            maxRange = TarRange;
                            minIndex = i;
                        }
                    }
                }
                if (minIndex >= 0)
                {
                    reSuffer = lstGather[minIndex];
                }
            }

            if (ms_bCheckFort)
            {
                if (reSuffer == null && tarTeam.f_wall != null && bOnlySolider == false) reSuffer = tarTeam.f_wall;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_Boss;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_fort;
            }
            else
            {
                if (reSuffer is CSFort || reSuffer is CSWall)
                {
                    reSuffer = null;
                }
            }
            callback(reSuffer);
        }

        /// <summary>
        /// Live view attackers with attackRange above 3 form a pool from which one is chosen at
        /// random; otherwise the nearest view entry by battle distance is taken, skipping -1
        /// distances. The random pool pick overrides the nearest pick. With no candidate at all,
        /// the enemy gather member with the largest attack range is used, then buildings;
        /// bOnlySolider removes "箭塔" sufferers and the building fallback.
        /// </summary>
        public static void CheckAttackTargetByAttackRandomRange(CSBaseAttacker attacker, bool bOnlySolider, OnChecktargetDelegate callback)
        {
            if (attacker == null) return;
            CSTeam tarTeam = attacker.f_enemyTeam;
            List<CSBaseEntity> view = attacker.f_lstViewRange;
            CSBaseSufferer reSuffer = null;
            float maxRange = float.MinValue;
            float minDis = float.MaxValue;
            int minIndex = -1;

            List<CSBaseSufferer> lstGather = tarTeam.f_lstGatherMembers;
            List<CSBaseSufferer> vlListLong = new List<CSBaseSufferer>();
            if (reSuffer == null)
            {
                if (view != null)
                {
                    for (int i = 0; i < view.Count; i++)
                    {
                        CSBaseAttacker tatar = view[i] as CSBaseAttacker;
                        if (tatar == null || tatar.f_bIsDie)
                            continue;

                        float TarRange = tatar.attackRange;

                        float tarDis = tatar.GetBattleDistance(attacker.f_position, 0f);

                        if (bOnlySolider == true && tatar.f_suffererType == "箭塔")
                            continue;
                        // Long-range units join the pool whatever their distance: with ranges 5, 2
                        // and 1.5 only the first goes into the pool, and it is chosen even when
                        // one of the others stands closer.
                        if (TarRange > 3.0f)
                        {
                            vlListLong.Add(view[i] as CSBaseSufferer);
                        }
                        else if (tarDis != -1 && tarDis < minDis)
                        {
                            minDis = tarDis;
                            minIndex = i;
                        }
                    }
                    if (minIndex >= 0)
                    {
                        reSuffer = view[minIndex] as CSBaseSufferer;
                    }
                }
            }

            if (vlListLong.Count > 0)
            {
                int vlRan = UnityEngine.Random.Range(0, vlListLong.Count);
                reSuffer = vlListLong[vlRan];
            }
            if (reSuffer == null)
            {
                minIndex = -1;
                for (int i = 0; i < lstGather.Count; i++)
                {
                    CSBaseAttacker sug = lstGather[i] as CSBaseAttacker;
                    if (sug.f_bIsDie == false)
                    {
                        float TarRange = sug.attackRange;
                        if (bOnlySolider == false || sug.f_suffererType != "箭塔")
                        {
                            if (TarRange > maxRange)
                            {
                                maxRange = TarRange;
                                minIndex = i;
                            }
                        }
                    }
                }
                if (minIndex >= 0)
                {
                    reSuffer = lstGather[minIndex];
                }
            }

            if (ms_bCheckFort)
            {
                if (reSuffer == null && tarTeam.f_wall != null && bOnlySolider == false) reSuffer = tarTeam.f_wall;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_Boss;
                if (reSuffer == null && bOnlySolider == false) reSuffer = tarTeam.f_fort;
            }
            else
            {
                if (reSuffer is CSFort || reSuffer is CSWall)
                {
                    reSuffer = null;
                }
            }
            callback(reSuffer);
        }

        /// <summary>
        /// Bullet-centred circular hurt check with an explicit radius, using the bullet's owner as
        /// the attacker.
        /// </summary>
        public static void CheckGatherSoldiersTarget(CSBullet bullet, float Range, OnChecktargetDelegate callback)
        {
            CSCheckTarget.CheckNormalHurtTarget(bullet.owner, bullet, true, Range, false, callback);
        }

        /// <summary>
        /// Bullet-centred circular hurt check sized by the bullet's own f_fHurtRange.
        /// </summary>
        public static void CheckNormalHurtTarget(CSBullet bullet, OnChecktargetDelegate callback)
        {
            CSCheckTarget.CheckNormalHurtTarget(bullet.owner, bullet, true, bullet.f_fHurtRange, false, callback);
        }

        /// <summary>
        /// Attacker-centred circular hurt check sized by the attacker's f_fhurtRange, limited to
        /// layers shared by the current target and the attacker.
        /// </summary>
        public static void CheckNormalHurtTarget(CSBaseAttacker attacker, OnChecktargetDelegate callback)
        {
            CSCheckTarget.CheckNormalHurtTarget(attacker, null, false, attacker.f_fhurtRange, false, callback);
        }

        /// <summary>
        /// As above, but with bOnlySameType true every layer the attacker can attack is hit,
        /// whatever the current target's type.
        /// </summary>
        public static void CheckNormalHurtTarget(CSBaseAttacker attacker, OnChecktargetDelegate callback, bool bOnlySameType)
        {
            CSCheckTarget.CheckNormalHurtTarget(attacker, null, false, attacker.f_fhurtRange, bOnlySameType, callback);
        }

        /// <summary>
        /// Core circular hurt check. The centre is the bullet's position for bullet checks and the
        /// attacker's otherwise; each enemy member on an eligible layer whose centre lies within
        /// Range plus its radius, plus the attacker's radius for non-bullet checks, is passed to
        /// the callback, once per member. Distance is full 3D. With ms_bCheckFort true, the enemy
        /// wall, boss and fort are tested afterwards.
        /// </summary>
        static void CheckNormalHurtTarget(CSBaseAttacker attacker, CSBullet bullet, bool bBullet, float Range, bool bOnlySameType, OnChecktargetDelegate callback)
        {
            CSTeam enemyTeam = attacker.f_enemyTeam;
            #region  基础算法
            CSBaseSufferer targetSufferer = bBullet ? (bullet.target) : (attacker.f_target);
            if (attacker == null) return;
            string solType = attacker.f_sAttackSolidersType;
            Vector3 HurtInfo = bBullet ? (bullet.f_position) : (attacker.f_position);
            // With no target every layer name is concatenated, so each Contains test below
            // succeeds and the layer choice falls to the attacker's f_sAttackSolidersType alone.
            string tarType = targetSufferer != null ? (targetSufferer.f_sSoliderType) : (SystemConstant.SoliderType_Sky + SystemConstant.SoliderType_Floor + SystemConstant.SoliderType_Under);
            // A layer is hit when the attacker can attack it and either the target is on it or
            // bOnlySameType is set; a sky target and an attacker that attacks sky and floor hit
            // only the sky list unless bOnlySameType is true.
            bool bSky = ((tarType.Contains(SystemConstant.SoliderType_Sky) || bOnlySameType) && solType.Contains(SystemConstant.SoliderType_Sky));
            bool bFloor = ((tarType.Contains(SystemConstant.SoliderType_Floor) || bOnlySameType) && solType.Contains(SystemConstant.SoliderType_Floor));
            bool bUnder = ((tarType.Contains(SystemConstant.SoliderType_Under) || bOnlySameType) && solType.Contains(SystemConstant.SoliderType_Under));
            // Bullets count as points, so only non-bullet checks widen the circle by the
            // attacker's radius: Range 2, member radius 0.5 and attacker radius 1 reach a centre
            // distance of 3.5.
            float radius = bBullet ? 0f : attacker.f_fRadius;
            #endregion

            if (bSky)
            {
                #region 查找一定范围内的空中成员
                for (int i = 0; i < enemyTeam.f_lstSkyMembers.Count; i++)
                {
                    CSBaseSufferer sug = enemyTeam.f_lstSkyMembers[i];
                    Vector3 vlDis = (sug.f_position - HurtInfo);
                    if (vlDis.magnitude <= Range + sug.f_fRadius + radius)
                    {
                        callback(sug);
                    }
                }
                #endregion
            }

            if (bFloor)
            {
                #region 查找一定范围内的地面成员
                for (int i = 0; i < enemyTeam.f_lstFloorMembers.Count; i++)
                {
                    CSBaseSufferer sug = enemyTeam.f_lstFloorMembers[i];
                    Vector3 vlDis = (sug.f_position - HurtInfo);
                    if (vlDis.magnitude <= Range + sug.f_fRadius + radius)
                    {
                        callback(sug);
                    }
                }
                #endregion
            }

            if (bUnder)
            {
                #region 查找一定范围内的地下成员
                for (int i = 0; i < enemyTeam.f_lstUnderMembers.Count; i++)
                {
                    CSBaseSufferer sug = enemyTeam.f_lstUnderMembers[i];
                    Vector3 vlDis = (sug.f_position - HurtInfo);
                    if (vlDis.magnitude <= Range + sug.f_fRadius + radius)
                    {
                        callback(sug);
                    }
                }
                #endregion
            }
            if (ms_bCheckFort)
            {
                #region 查找敌军附属建筑
                if (attacker.f_enemyTeam.f_wall != null)
                {
                    Vector3 vlDis;
                    // Attackers with f_sAIType "切换状态" measure to the building's centre; all others
                    // measure to the building's nearest point from GetNearestPos, which reaches
                    // large buildings sooner.
                    if (attacker.f_sAIType == "切换状态")
                    {
                        vlDis = (attacker.f_enemyTeam.f_wall.f_position - HurtInfo);
                    }
                    else
                    {
                        vlDis = (attacker.f_enemyTeam.f_wall.GetNearestPos(HurtInfo) - HurtInfo);
                    }

                    if (vlDis.magnitude <= Range + attacker.f_enemyTeam.f_wall.f_fRadius + radius)
                    {
                        callback(attacker.f_enemyTeam.f_wall);
                    }
                }
                if (attacker.f_enemyTeam.f_Boss != null)
                {
                    Vector3 vlDis;
                    if (attacker.f_sAIType == "切换状态")
                    {
                        vlDis = (attacker.f_enemyTeam.f_Boss.f_position - HurtInfo);
                    }
                    else
                    {
                        vlDis = (attacker.f_enemyTeam.f_Boss.GetNearestPos(HurtInfo) - HurtInfo);
                    }

                    if (vlDis.magnitude <= Range + attacker.f_enemyTeam.f_Boss.f_fRadius + radius)
                    {
                        callback(attacker.f_enemyTeam.f_Boss);
                    }
                }

                if (attacker.f_enemyTeam.f_fort != null)
                {
                    Vector3 vlDis;
                    if (attacker.f_sAIType == "切换状态")
                    {
                        vlDis = (attacker.f_enemyTeam.f_fort.f_position - HurtInfo);
                    }
                    else
                    {
                        vlDis = (attacker.f_enemyTeam.f_fort.GetNearestPos(HurtInfo) - HurtInfo);
                    }

                    if (vlDis.magnitude <= Range + attacker.f_enemyTeam.f_fort.f_fRadius + radius)
                    {
                        callback(attacker.f_enemyTeam.f_fort);
                        return;
                    }
                }
                #endregion

            }
            else
            {
                if (targetSufferer is CSFort || targetSufferer is CSWall)
                {
                    targetSufferer = null;
                }
            }
        }

        /// <summary>
        /// Point-centred circular hurt check with no attacker: members of the player team when
        /// bPlayerTeam is true, else of the enemy team, whose centres lie within Range plus their
        /// own radius of vecPointPos are passed to the callback. Layers come from sTarType alone.
        /// With ms_bCheckFort true, the team's wall, boss and fort are tested by their nearest
        /// point.
        /// </summary>
        public static void CheckNormalHurtTarget(Vector3 vecPointPos, string sTarType, float Range, OnChecktargetDelegate callback, bool bPlayerTeam)
        {
            CSTeam enemyTeam = bPlayerTeam ? (CSBattleMgr.f_instance.f_playerTeam) : (CSBattleMgr.f_instance.f_enemyTeam);
            Vector3 HurtInfo = vecPointPos;
            string tarType = sTarType;
            // sTarType is matched by substring, so a value that joins several layer names selects
            // each of them.
            bool bSky = (tarType.Contains(SystemConstant.SoliderType_Sky));
            bool bFloor = (tarType.Contains(SystemConstant.SoliderType_Floor));
            bool bUnder = (tarType.Contains(SystemConstant.SoliderType_Under));
            if (bSky)
            {
                #region 查找一定范围内的空中成员
                for (int i = 0; i < enemyTeam.f_lstSkyMembers.Count; i++)
                {
                    CSBaseSufferer sug = enemyTeam.f_lstSkyMembers[i];
                    Vector3 vlDis = (sug.f_position - HurtInfo);

                    if (vlDis.magnitude <= Range + sug.f_fRadius)
                    {
                        callback(sug);
                    }
                }
                #endregion
            }

            if (bFloor)
            {
                #region 查找一定范围内的地面成员
                for (int i = 0; i < enemyTeam.f_lstFloorMembers.Count; i++)
                {
                    CSBaseSufferer sug = enemyTeam.f_lstFloorMembers[i];
                    Vector3 vlDis = (sug.f_position - HurtInfo);
                    if (vlDis.magnitude <= Range + sug.f_fRadius)
                    {
                        callback(sug);
                    }
                }
                #endregion
            }

            if (bUnder)
            {
                #region 查找一定范围内的地下成员
                for (int i = 0; i < enemyTeam.f_lstUnderMembers.Count; i++)
                {
                    CSBaseSufferer sug = enemyTeam.f_lstUnderMembers[i];
                    Vector3 vlDis = (sug.f_position - HurtInfo);
                    if (vlDis.magnitude <= Range + sug.f_fRadius)
                    {
                        callback(sug);
                    }
                }
                #endregion
            }

            if (ms_bCheckFort)
            {
                #region 查找敌军附属建筑
                if (enemyTeam.f_wall != null)
                {
                    Vector3 vlDis = (enemyTeam.f_wall.GetNearestPos(HurtInfo) - HurtInfo);
                    if (vlDis.magnitude <= Range + enemyTeam.f_wall.f_fRadius)
                    {
                        callback(enemyTeam.f_wall);
                    }
                }

                if (enemyTeam.f_Boss != null)
                {
                    Vector3 vlDis = (enemyTeam.f_Boss.GetNearestPos(HurtInfo) - HurtInfo);
                    if (vlDis.magnitude <= Range + enemyTeam.f_Boss.f_fRadius)
                    {
                        callback(enemyTeam.f_Boss);
                    }
                }

                if (enemyTeam.f_fort != null)
                {
                    Vector3 vlDis = (enemyTeam.f_fort.GetNearestPos(HurtInfo) - HurtInfo);
                    if (vlDis.magnitude <= Range + enemyTeam.f_fort.f_fRadius)
                    {
                        callback(enemyTeam.f_fort);
                        return;
                    }
                }
                #endregion

            }
        }

        /// <summary>
        /// Attacker-centred cone check sized by the attacker's f_fhurtRange, with physics occlusion
        /// on by default.
        /// </summary>
        public static void CheckSectorHurtTarget(CSBaseAttacker attacker, OnChecktargetDelegate callback, bool checkPhy = true)
        {
            CSCheckTarget.CheckSectorHurtTarget(attacker, null, false, checkPhy, attacker.f_fhurtRange, false, callback);
        }

        /// <summary>
        /// Forwards to the circular bullet-centred check with the bullet's f_fHurtRange, so hits
        /// are chosen by distance alone, without a cone or raycast.
        /// </summary>
        public static void CheckSectorHurtTarget(CSBullet bullet, bool bBullet, OnChecktargetDelegate callback, bool checkPhy = true)
        {
            CSCheckTarget.CheckNormalHurtTarget(bullet.owner, bullet, true, bullet.f_fHurtRange, false, callback);
        }

        /// <summary>
        /// Public entry for the cone check with every option; vecHurtPos left at its default means
        /// the bullet or attacker position stays the centre.
        /// </summary>
        public static void CheckSectorHurtTarget(CSBaseAttacker attacker, OnChecktargetDelegate callback, bool bOnlySameType, bool checkPhy = true, bool bTargetIsPlayer = false, bool bIsFort = false, Vector3 vecHurtPos = default(Vector3), string sHurtType = "", bool bTargetSector = false)
        {
            CSCheckTarget.CheckSectorHurtTarget(attacker, null, false, checkPhy, attacker.f_fhurtRange, bOnlySameType, callback, bTargetIsPlayer, bIsFort, vecHurtPos, sHurtType, bTargetSector);
        }

        /// <summary>
        /// Core cone check. A sufferer is hit when its centre lies within Range plus its radius
        /// plus the attacker's radius of the centre point, the dot product of the cone axis with
        /// the offset to it exceeds the threshold from SetAngle, and, while checkPhy is on, a
        /// raycast toward it hits nothing in ms_layer. Unit layers are tested sky, floor, under,
        /// then the wall, boss and fort when ms_bCheckFort is true. bTargetIsPlayer takes victims
        /// from the attacker's own team instead of the enemy.
        /// </summary>
        static void CheckSectorHurtTarget(CSBaseAttacker attacker, CSBullet bullet, bool bBullet, bool checkPhy, float Range, bool bOnlySameType, OnChecktargetDelegate callback, bool bTargetIsPlayer = false, bool bIsFort = false, Vector3 vecHurtPos = default(Vector3), string sHurtType = "", bool bTargetSector = false)
        {
            float vlHurtAngle;
            #region  基础算法
            CSTeam enemyTeam = !bTargetIsPlayer ? (attacker.f_enemyTeam) : (attacker.f_ownTeam);
            CSBaseSufferer targetSufferer;
            bool bSky, bFloor, bUnder;
            Vector3 HurtInfo = bBullet ? (bullet.f_position) : (attacker.f_position);

            // Vector3.zero doubles as no hurt position given, so a requested centre exactly at the
            // origin is treated as unset.
            if (vecHurtPos != Vector3.zero)
            {
                HurtInfo = vecHurtPos;
            }
            // bTargetSector takes precedence over vecHurtPos and centres the cone on the current
            // target; the cone then points on along the line from the attacker to the target.
            if (bTargetSector && attacker.f_target != null)
            {
                HurtInfo = attacker.f_target.f_position;
            }
            Vector3 ForWard;
            // Normal mode needs a current target, from the bullet or the attacker; without one the
            // method returns and no callback runs.
            if (!bIsFort)
            {
                targetSufferer = bBullet ? (bullet.target) : (attacker.f_target);
                if (targetSufferer == null) return;
                string solType = attacker.f_sAttackSolidersType;
                string tarType = targetSufferer != null ? (targetSufferer.f_sSoliderType) : (SystemConstant.SoliderType_Sky + SystemConstant.SoliderType_Floor + SystemConstant.SoliderType_Under);
                bSky = ((tarType.Contains(SystemConstant.SoliderType_Sky) && solType.Contains(SystemConstant.SoliderType_Sky)));
                bFloor = ((tarType.Contains(SystemConstant.SoliderType_Floor) && solType.Contains(SystemConstant.SoliderType_Floor)));
                bUnder = ((tarType.Contains(SystemConstant.SoliderType_Under) && solType.Contains(SystemConstant.SoliderType_Under)));
                // Written here before any raycast of this call, and left in place for later calls.
                ms_layer = attacker.f_bIsPlayer ? (1 << LayerMask.NameToLayer("Enemy")) : (1 << LayerMask.NameToLayer("Player"));
                // Without bTargetSector the axis runs from the centre to the target's nearest
                // point.
                ForWard = bTargetSector ? (targetSufferer.f_position - attacker.f_position) : (targetSufferer.GetNearestPos(HurtInfo) - HurtInfo);
                vlHurtAngle = SetAngle(attacker.f_fhurtAngle);
                // A hurt type of "天空" narrows the hit to the sky layer; any other value leaves the
                // layers as computed.
                switch (sHurtType)
                {
                    case "天空":
                        bFloor = false;
                        bUnder = false;
                        break;
                    default:
                        break;
                }
            }
            else//箭塔奶塔无目标时单独处理。
            {
                // All layers are eligible, the cone points along +x, and the width comes from the
                // fort's own f_fHurtAngle; attacker has to be a CSFort for that cast. ms_layer is
                // not refreshed in this branch.
                bSky = true;
                bFloor = true;
                bUnder = true;
                ForWard = Vector3.right;
                CSFort vlFort = attacker as CSFort;
                vlHurtAngle = SetAngle(vlFort.f_fHurtAngle);
            }

            float vlAngleA = Mathf.Atan2(ForWard.z, ForWard.x);
            #endregion
            if (bSky)
            {
                #region 查找一定范围内的空中成员
                for (int i = 0; i < enemyTeam.f_lstSkyMembers.Count; i++)
                {
                    CSBaseSufferer sug = enemyTeam.f_lstSkyMembers[i];
                    Vector3 vlForWard = (sug.f_position - HurtInfo);
                    // Reach test: Range 3, sufferer radius 0.5 and attacker radius 1 allow a
                    // centre distance up to 4.5.
                    if (vlForWard.magnitude <= Range + sug.f_fRadius + attacker.f_fRadius)
                    {
                        if (Vector3.Dot(ForWard, vlForWard) > vlHurtAngle)
                        {
                            // Clear gap between the two bodies, shortened by a 0.2 margin so the
                            // ray stops before the target; a centre distance of 4 with radii 0.5
                            // and 1 gives a ray 2.3 long.
                            float lengh = vlForWard.magnitude - sug.f_fRadius - attacker.f_fRadius - 0.2f;

                            // A gap of 0.2 or less leaves no ray length, so occlusion is not
                            // tested.
                            if (lengh <= 0f)
                            {
                                checkPhy = false;
                            }

                            // The ray has to miss everything on ms_layer; anything on that layer
                            // in between blocks the hit.
                            if (!checkPhy || (!Physics.Raycast(HurtInfo, vlForWard, lengh, ms_layer.value)))
                            {
                                callback(sug);
                            }
                        }
                    }
                }
                #endregion
            }

            if (bFloor)
            {
                #region 查找一定范围内的地面成员
                for (int i = 0; i < enemyTeam.f_lstFloorMembers.Count; i++)
                {
                    CSBaseSufferer sug = enemyTeam.f_lstFloorMembers[i];
                    Vector3 vlForWard = (sug.f_position - HurtInfo);
                    if (vlForWard.magnitude <= Range + sug.f_fRadius + attacker.f_fRadius)
                    {
                        if (Vector3.Dot(ForWard, vlForWard) > vlHurtAngle)
                        {
                            float lengh = vlForWard.magnitude - sug.f_fRadius - attacker.f_fRadius - 0.2f;

                            if (lengh <= 0f)
                            {
                                checkPhy = false;
                            }

                            if (!checkPhy || (!Physics.Raycast(HurtInfo, vlForWard, lengh, ms_layer.value)))
                            {
                                callback(sug);
                            }
                        }
                    }
                }
                 #endregion
            }

            if (bUnder)
            {
                #region 查找一定范围内的地下成员
                for (int i = 0; i < enemyTeam.f_lstUnderMembers.Count; i++)
                {
                    CSBaseSufferer sug = enemyTeam.f_lstUnderMembers[i];
                    Vector3 vlForWard = (sug.f_position - HurtInfo);
                    if (vlForWard.magnitude <= Range + sug.f_fRadius + attacker.f_fRadius)
                    {
                        if (Vector3.Dot(ForWard, vlForWard) > vlHurtAngle)
                        {
                            float lengh = vlForWard.magnitude - sug.f_fRadius - attacker.f_fRadius - 0.2f;

                            if (lengh <= 0f)
                            {
                                checkPhy = false;
                            }

                            if (!checkPhy || (!Physics.Raycast(HurtInfo, vlForWard, lengh, ms_layer.value)))
                            {
                                callback(sug);
                            }
                        }
                    }
                }
                #endregion
            }

            if (ms_bCheckFort)
            {
                #region 查找敌军附属建筑
                if (enemyTeam.f_wall != null)
                {
                    // Buildings are measured to their nearest point from the centre, but their
                    // occlusion rays start at the attacker's position rather than the centre.
                    Vector3 vlForWard = (enemyTeam.f_wall.GetNearestPos(HurtInfo) - HurtInfo);
                    if (vlForWard.magnitude <= Range + enemyTeam.f_wall.f_fRadius + attacker.f_fRadius)
                    {
                        if (Vector3.Dot(ForWard, vlForWard) > vlHurtAngle)
                        {
                            float lengh = vlForWard.magnitude - enemyTeam.f_wall.f_fRadius - attacker.f_fRadius - 0.2f;

                            if (lengh <= 0f)
                            {
                                checkPhy = false;
                            }

                            if (!checkPhy || (!Physics.Raycast(attacker.f_position, vlForWard, lengh, ms_layer.value)))
                            {
                                callback(enemyTeam.f_wall);
                            }
                        }
                    }
                }
                if (enemyTeam.f_Boss != null)
                {
                    Vector3 vlForWard = (enemyTeam.f_Boss.GetNearestPos(HurtInfo) - HurtInfo);
                    if (vlForWard.magnitude <= Range + enemyTeam.f_Boss.f_fRadius + attacker.f_fRadius)
                    {
                        if (Vector3.Dot(ForWard, vlForWard) > vlHurtAngle)
                        {
                            float lengh = vlForWard.magnitude - enemyTeam.f_Boss.f_fRadius - attacker.f_fRadius - 0.2f;

                            if (lengh <= 0f)
                            {
                                checkPhy = false;
                            }

                            if (!checkPhy || (!Physics.Raycast(attacker.f_position, vlForWard, lengh, ms_layer.value)))
                            {
                                callback(enemyTeam.f_Boss);
                            }
                        }
                    }

                }

                if (enemyTeam.f_fort != null)
                {
                    // The fort, unlike the wall and boss, is measured to its centre.
                    Vector3 vlForWard = (enemyTeam.f_fort.f_position - HurtInfo);
                    if (vlForWard.magnitude <= Range + enemyTeam.f_fort.f_fRadius + attacker.f_fRadius)
                    {
                        if (Vector3.Dot(ForWard, vlForWard) > vlHurtAngle)
                        {
                            float lengh = vlForWard.magnitude - enemyTeam.f_fort.f_fRadius - attacker.f_fRadius - 0.2f;
                            if (lengh <= 0f)
                            {
                                checkPhy = false;
                            }

                            if (!checkPhy || (!Physics.Raycast(attacker.f_position, vlForWard, lengh, ms_layer.value)))
                            {
                                callback(enemyTeam.f_fort);
                            }
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Turns a full cone angle in degrees into the dot-product threshold used by the cone
        /// tests. The angle is halved, then mapped linearly: half-angles below 90 give 1 minus half
        /// over 90, larger ones give minus the excess over 90 divided by 90. So 120 degrees gives
        /// 60 and a threshold of 0.333, 180 gives 0, 240 gives 120 and -0.333, and 0 gives 1.
        /// </summary>
        static float SetAngle(float fAngle)
        {
            fAngle = fAngle / 2f;
            float vlHurtAngle;
            if (fAngle < 90f)
            {
                vlHurtAngle = 1f - fAngle / 90f;
            }
            else
            {
                vlHurtAngle = -((fAngle - 90f) / 90f);
            }
            return vlHurtAngle;
        }

        /// <summary>
        /// Returns the nearest live enemy on the layer named by sType, where "天空", "地面" and "地下"
        /// select the sky, floor and under lists, skipping "箭塔" sufferers. Distance is horizontal
        /// from the attacker to the sufferer's nearest point and must be strictly below fDis plus
        /// both radii: with fDis 3 and radii 0.5 each, 3.9 qualifies and 4.0 does not. Any other
        /// sType leaves the list empty and returns null.
        /// </summary>
        public static CSBaseSufferer CheckOneTarget(CSBaseAttacker attacker, string sType, float fDis)
        {
            CSTeam enemyTeam = attacker.f_enemyTeam;
            List<CSBaseSufferer> lstTS = new List<CSBaseSufferer>();
            switch (sType)
            {
                case "天空":
                    lstTS = enemyTeam.f_lstSkyMembers;
                    break;
                case "地面":
                    lstTS = enemyTeam.f_lstFloorMembers;
                    break;
                case "地下":
                    lstTS = enemyTeam.f_lstUnderMembers;
                    break;

            }
            int minIndex = -1;
            float minDis = float.MaxValue;
            CSBaseSufferer TargetTS = null;
            for (int i = 0; i < lstTS.Count; i++)
            {
                CSBaseSufferer sug = lstTS[i];
                if (sug.f_bIsDie == true)
                    continue;
                Vector3 vec = sug.GetNearestPos(attacker.f_position);
                // y is dropped so height differences do not count.
                Vector3 disVec = new Vector3(vec.x, 0, vec.z) - new Vector3(attacker.f_position.x, 0, attacker.f_position.z);
                float dis = fDis + sug.f_fRadius + attacker.f_fRadius;

                if (dis == -1)
                {
                    continue;
                }
                if (sug.f_suffererType == "箭塔")
                {
                    continue;
                }
                if (disVec.magnitude >= dis)
                    continue;
                if (disVec.magnitude < minDis)
                {
                    minDis = disVec.magnitude;
                    minIndex = i;
                }
            }
            if (minIndex >= 0)
            {
                TargetTS = lstTS[minIndex];
            }
            return TargetTS;
        }

        /// <summary>
        /// Picks a random live enemy character from the floor and sky lists whose soldier config
        /// marks it "空军" and whose battle distance is within fSkillRange plus both radii. On
        /// success it calls the callback once with that character and returns true; with no
        /// candidate it returns false without calling the callback.
        /// </summary>
        public static bool FatGunnerCheckTarget(CSBaseAttacker attacker,float fSkillRange,OnChecktargetDelegate callback)
        {
            CSTeam enemyTeam = attacker.f_enemyTeam;
            List<CSBaseSufferer> lstSuffer = new List<CSBaseSufferer>();
            lstSuffer.AddRange(enemyTeam.f_lstFloorMembers);
            lstSuffer.AddRange(enemyTeam.f_lstSkyMembers);
            List<CSBaseSufferer> lstAir = new List<CSBaseSufferer>();
            for (int i = 0; i < lstSuffer.Count; i++)
            {
                // Floor and sky members that are live characters are looked up in the soldier
                // config.
                CSCharacter vlCha = lstSuffer[i] as CSCharacter;
                if (vlCha == null || vlCha.f_bIsDie) continue;
                CSSoldierCfgInfo vlConfig = CSSoldierCfg.GetData(vlCha.GetModelName());
                string SpecificDef = vlConfig.f_sSpecificDefense;
                if (SpecificDef == "空军")
                {
                    // The attacker's radius is passed into GetBattleDistance and is also added to
                    // the allowed range below.
                    float dis = vlCha.GetBattleDistance(attacker.f_position, attacker.f_fRadius);
                    if (dis != -1 && dis <= fSkillRange + attacker.f_fRadius + vlCha.f_fRadius)
                    {
                        lstAir.Add(vlCha);
                    }
                }
            }
            if (lstAir.Count > 0)
            {
                int vlRan = UnityEngine.Random.Range(0, lstAir.Count);
                callback(lstAir[vlRan]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the enemy floor attacker with the highest f_uArmsDamageFortMP config value
        /// within fRange plus both radii, skipping dead units, "系统兵种" units and "箭塔" sufferers.
        /// bOnlyRemoteSoldiers further drops units with f_bDrag set or an attackRange below 2.
        /// minCost starts at 0 and the comparison is strict, so a unit whose value is 0 is never
        /// chosen and ties keep the earliest. With no unit found and ms_bCheckFort true, the wall,
        /// boss and fort follow unless bOnlySolider is set.
        /// </summary>
        public static CSBaseSufferer CheckMostExpensiveTarget(CSBaseAttacker attacker, bool bOnlySolider, float fRange,bool bOnlyRemoteSoldiers)
        {
            CSTeam enemyTeam = attacker.f_enemyTeam;
            List<CSBaseSufferer> lstSuffer = enemyTeam.f_lstFloorMembers;
            int Index = -1;
            int minCost = 0;
            // Minimum attack range for counting as a remote soldier; CheckComeHereTarget uses the
            // same value 2.
            float SoldierRange = 2f;
            CSBaseSufferer TargetSuffer = null;
            for (int i = 0; i < lstSuffer.Count; i++)
            {
                CSBaseAttacker vlSuffer = lstSuffer[i] as CSBaseAttacker;
                if (vlSuffer == null)
                    continue;
                if (vlSuffer.f_bIsDie == true)
                    continue;
                string sSystemType = CSSoldierCfg.GetData(vlSuffer.GetModelName()).f_sSystemSoldierType;
                if (sSystemType == "系统兵种")
                    continue;
                if (vlSuffer.f_suffererType == "箭塔")
                    continue;
                float dis = vlSuffer.GetBattleDistance(attacker.f_position, attacker.f_fRadius);
                if (dis == -1)
                {
                    continue;
                }
                if (bOnlyRemoteSoldiers)
                {
                    if(vlSuffer.f_bDrag == true)
                        continue;

                    if (dis > fRange + attacker.f_fRadius + vlSuffer.f_fRadius )
                        continue;

                    if (vlSuffer.attackRange < SoldierRange)
                        continue;

                    int vlCost = CSSoldierCfg.GetData(vlSuffer.f_sModelName).f_uArmsDamageFortMP;

                    if (vlCost > minCost)
                    {
                        minCost = vlCost;
                        Index = i;
                    }
                }
                else 
                {
                    if (dis > fRange + attacker.f_fRadius + vlSuffer.f_fRadius)
                        continue;

                    int vlCost = CSSoldierCfg.GetData(vlSuffer.f_sModelName).f_uArmsDamageFortMP;

                    if (vlCost > minCost)
                    {
                        minCost = vlCost;
                        Index = i;
                    }
                }
            }
            if (Index >= 0)
            {
                TargetSuffer = lstSuffer[Index];
            }

            if (TargetSuffer == null)
            {
                if (ms_bCheckFort)
                {
                    if (TargetSuffer == null && enemyTeam.f_wall != null && bOnlySolider == false) TargetSuffer = enemyTeam.f_wall;
                    if (TargetSuffer == null && bOnlySolider == false) TargetSuffer = enemyTeam.f_Boss;
                    if (TargetSuffer == null && bOnlySolider == false) TargetSuffer = enemyTeam.f_fort;
                }
                else
                {
                    if (TargetSuffer is CSFort || TargetSuffer is CSWall)
                    {
                        TargetSuffer = null;
                    }
                }
            }


            return TargetSuffer;
        }

        /// <summary>
        /// Returns the nearest live enemy attacker on the same layer as the attacker's own
        /// f_sSoliderType, excluding "系统兵种" units, "箭塔" sufferers, units with f_bDrag set and units
        /// with attackRange below 2. The battle distance has to be strictly below fRange plus both
        /// radii: with the default 5 and radii 0.5 each, anything under 6. An unknown soldier type
        /// leaves the list empty and returns null.
        /// </summary>
        public static CSBaseSufferer CheckComeHereTarget(CSBaseAttacker attacker, float fRange = 5f)
        {
            CSTeam enemyTeam = attacker.f_enemyTeam;
            String soliderType = attacker.f_sSoliderType;
            List<CSBaseSufferer> lstSuffer = new List<CSBaseSufferer>();
            switch (soliderType)
            {
                case "天空":
                    lstSuffer = enemyTeam.f_lstSkyMembers;
                    break;
                case "地面":
                    lstSuffer = enemyTeam.f_lstFloorMembers;
                    break;
                case "地下":
                    lstSuffer = enemyTeam.f_lstUnderMembers;
                    break;
            }
            int Index = -1;
            float SoldierRange = 2f;
            float minDis = float.MaxValue;
            CSBaseSufferer TargetSuffer = null;
            for (int i = 0; i < lstSuffer.Count; i++)
            {
                CSBaseAttacker vlSuffer = lstSuffer[i] as CSBaseAttacker;
                if (vlSuffer == null)
                    continue;
                if (vlSuffer.f_bIsDie == true)
                    continue;
                string sSystemType = CSSoldierCfg.GetData(vlSuffer.GetModelName()).f_sSystemSoldierType;
                if (sSystemType == "系统兵种")
                    continue;
                float dis = vlSuffer.GetBattleDistance(attacker.f_position, 0f);
                if (dis == -1)
                {
                    continue;
                }
                if (vlSuffer.f_suffererType == "箭塔")
                    continue;
                // Entries no nearer than the current best are dropped before the remaining filters
                // run.
                if (minDis <= dis)
                    continue;
                if (vlSuffer.f_bDrag == true)
                    continue;
                if (vlSuffer.attackRange < SoldierRange)
                    continue;
                if (dis < fRange + attacker.f_fRadius + vlSuffer.f_fRadius)
                {
                    minDis = dis;
                    Index = i;
                }
            }
            if (Index >= 0)
            {
                TargetSuffer = lstSuffer[Index];
            }
            return TargetSuffer;
        }

        /// <summary>
        /// Finds the nearest live floor member for the given uState, then falls back to buildings
        /// of vlTeam. States 0 and 2 search the player team's floor list with the enemy team
        /// supplying buildings; state 1 searches the enemy team's floor list with the player team
        /// supplying buildings. State 0 additionally searches the enemy floor list. The callback is
        /// called once, possibly with null.
        /// </summary>
        public static void CheckHouseTarget(CSBaseAttacker attacker,int uState, OnChecktargetDelegate callback)
        {
            if (attacker == null) return;
            CSTeam vlTeam = null;
            List<CSBaseSufferer> lstSuffer = new List<CSBaseSufferer>();
            List<CSBaseSufferer> lstPlayerFloor = CSBattleMgr.f_instance.f_playerTeam.f_lstFloorMembers;
            List<CSBaseSufferer> lstEnemyFloor = CSBattleMgr.f_instance.f_enemyTeam.f_lstFloorMembers;
            switch (uState)
            {
                case 0://后门。
                    lstSuffer = lstPlayerFloor;
                    vlTeam = CSBattleMgr.f_instance.f_enemyTeam;
                    break;
                case 1://前门。
                    lstSuffer = lstEnemyFloor;
                    vlTeam = CSBattleMgr.f_instance.f_playerTeam;
                    break;
                case 2://箭塔检测。
                    lstSuffer = lstPlayerFloor;
                    vlTeam = CSBattleMgr.f_instance.f_enemyTeam;
                    break;
            }
            int minIndex = -1;
            float minDis = float.MaxValue;
            CSBaseSufferer vlSuffer = null;
            for (int i = 0; i < lstSuffer.Count; i++)
            {
                CSBaseSufferer sug = lstSuffer[i];
                if (sug.f_bIsDie == true)
                    continue;
                float dis = sug.GetBattleDistance(attacker.f_position, 0f);
                if (dis == -1)
                {
                    continue;
                }
                if (dis < minDis)
                {
                    minDis = dis;
                    minIndex = i;
                }
            }
            if (minIndex >= 0)
            {
                vlSuffer = lstSuffer[minIndex];
            }
            minIndex = -1;
            // minDis carries over from the first scan, so an enemy-floor member replaces the
            // player-side pick only when strictly nearer: a player unit at 4 and an enemy at 3
            // give the enemy.
            if(uState == 0)//如果检测的是后门则检测前门的敌人。
            {
                for (int i = 0; i < lstEnemyFloor.Count; i++)
                {
                    CSBaseSufferer sug = lstEnemyFloor[i];
                    if (sug.f_bIsDie == true)
                        continue;
                    float dis = sug.GetBattleDistance(attacker.f_position, 0f);
                    if (dis == -1)
                    {
                        continue;
                    }
                    if (dis < minDis)
                    {
                        minDis = dis;
                        minIndex = i;
                    }
                }
                if (minIndex >= 0)
                {
                    vlSuffer = lstEnemyFloor[minIndex];
                }
            }

            if (ms_bCheckFort)
            {
                // A fort result counts as empty here, so the wall replaces it when present; boss
                // and fort are then tried only while still nothing is set.
                if (vlSuffer == null || vlSuffer is CSFort)
                {
                    if (vlTeam.f_wall != null)
                    {
                        vlSuffer = vlTeam.f_wall;
                    }
                }
                if (vlSuffer == null)
                {
                    vlSuffer = vlTeam.f_Boss;
                }
                if (vlSuffer == null)
                {
                    vlSuffer = vlTeam.f_fort;
                }
            }
            else
            {
                if (vlSuffer is CSFort || vlSuffer is CSWall)
                {
                    vlSuffer = null;
                }
            }
            callback(vlSuffer);
        }

        /// <summary>
        /// Uses RangeWidth as a cone angle: SetAngle turns it into a dot threshold against the
        /// normalised attacker-to-target direction. Enemy floor members are tested, then the wall,
        /// boss and fort when ms_bCheckFort is true, each passed to the callback when within Range
        /// plus both radii and not blocked by a raycast on ms_layer as the last sector check left
        /// it. Without a current target it returns with no callback.
        /// </summary>
        public static void CheckRectHurtTarget(CSBaseAttacker attacker, float RangeWidth, float Range, OnChecktargetDelegate callback)
        {
            if (attacker == null) return;
            if (attacker.f_target == null) return;
            CSTeam enemyTeam = attacker.f_enemyTeam;
            Vector3 HurtInfo = attacker.f_position;
            Vector3 ForWard = (attacker.f_target.f_position - HurtInfo).normalized;
            float vlHurtAngle = SetAngle(RangeWidth);
            for (int i = 0; i < enemyTeam.f_lstFloorMembers.Count; i++)
            {
                CSBaseSufferer sug = enemyTeam.f_lstFloorMembers[i];
                Vector3 vlForWard = (sug.f_position - HurtInfo);
                if (vlForWard.magnitude <= Range + sug.f_fRadius + attacker.f_fRadius)
                {
                    if (Vector3.Dot(ForWard, vlForWard) > vlHurtAngle)
                    {
                        float lengh = vlForWard.magnitude - sug.f_fRadius - attacker.f_fRadius-0.2f;
                        // A gap of zero or less skips the raycast and counts as a hit directly.
                        if (lengh <= 0 || (!Physics.Raycast(HurtInfo, vlForWard, lengh,ms_layer.value)))
                        {
                            callback(sug);
                        }
                    }
                }
            }

            if (ms_bCheckFort)
            {
                if (attacker.f_enemyTeam.f_wall != null)
                {
                    Vector3 vlForWard = (attacker.f_enemyTeam.f_wall.GetNearestPos(HurtInfo) - HurtInfo);
                    if (vlForWard.magnitude <= Range + attacker.f_enemyTeam.f_wall.f_fRadius + attacker.f_fRadius)
                    {
                        if (Vector3.Dot(ForWard, vlForWard) > vlHurtAngle)
                        {
                            float lengh = vlForWard.magnitude - attacker.f_enemyTeam.f_wall.f_fRadius - attacker.f_fRadius - 0.2f;
                            if (lengh <= 0 || (!Physics.Raycast(attacker.f_position, vlForWard, lengh, ms_layer.value)))
                            {
                                callback(attacker.f_enemyTeam.f_wall);
                            }
                        }
                    }
                }
                if (attacker.f_enemyTeam.f_Boss != null)
                {
                    Vector3 vlForWard = (attacker.f_enemyTeam.f_Boss.GetNearestPos(HurtInfo) - HurtInfo);
                    if (vlForWard.magnitude <= Range + attacker.f_enemyTeam.f_Boss.f_fRadius + attacker.f_fRadius)
                    {
                        if (Vector3.Dot(ForWard, vlForWard) > vlHurtAngle)
                        {
                            float lengh = vlForWard.magnitude - attacker.f_enemyTeam.f_Boss.f_fRadius - attacker.f_fRadius - 0.2f;
                            if (lengh <= 0 || (!Physics.Raycast(attacker.f_position, vlForWard, lengh, ms_layer.value)))
                            {
                                callback(attacker.f_enemyTeam.f_Boss);
                            }
                        }
                    }

                }
                if (attacker.f_enemyTeam.f_fort != null)
                {
                    Vector3 vlForWard = (attacker.f_enemyTeam.f_fort.GetNearestPos(HurtInfo) - HurtInfo);
                    if (vlForWard.magnitude <= Range + attacker.f_enemyTeam.f_fort.f_fRadius + attacker.f_fRadius)
                    {
                        if (Vector3.Dot(ForWard, vlForWard) > vlHurtAngle)
                        {
                            float lengh = vlForWard.magnitude - attacker.f_enemyTeam.f_fort.f_fRadius - attacker.f_fRadius - 0.2f;
                            if (lengh <= 0 || (!Physics.Raycast(attacker.f_position, vlForWard, lengh, ms_layer.value)))
                            {
                                callback(attacker.f_enemyTeam.f_fort);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls Callback for each enemy on the sky list when the attacker's current target is of
        /// sky type, otherwise on the floor list, whose centre lies within HurtRange plus its
        /// radius of AttackPoint, measured in 3D. attacker.f_target has to be set, since its type
        /// is read first.
        /// </summary>
        public static void CheckTargetAroundTarget(CSBaseAttacker attacker, Vector3 AttackPoint, float HurtRange, OnChecktargetDelegate Callback)
        {
            CSTeam enemyTeam = attacker.f_enemyTeam;
            List<CSBaseSufferer> vlList = attacker.f_target.f_sSoliderType == SystemConstant.SoliderType_Sky?enemyTeam.f_lstSkyMembers:enemyTeam.f_lstFloorMembers;
            for (int i = 0; i < vlList.Count; i++)
            {
                CSBaseSufferer Sufferer = vlList[i];
                float Dis = (AttackPoint - Sufferer.f_position).magnitude;
                if (Dis <= HurtRange + Sufferer.f_fRadius)
                {
                    Callback(Sufferer);
                }
            }
        }

        /// <summary>
        /// Returns a new list of enemies from the sky, floor and under lists, in that order, whose
        /// centres lie within HurtRange plus both radii of the attacker; HurtRange 2 with radii 0.5
        /// and 1 reaches 3.5. The list is empty, not null, when nothing is in reach, and buildings
        /// are never added.
        /// </summary>
        public static List<CSBaseSufferer> CheckSelfAroundTargets(CSBaseAttacker attacker, float HurtRange)
        {
            CSTeam enemyTeam = attacker.f_enemyTeam;
            List<CSBaseSufferer> vlList = new List<CSBaseSufferer>();
            for (int i = 0; i < enemyTeam.f_lstSkyMembers.Count; i++)
            {
                CSBaseSufferer Sufferer = enemyTeam.f_lstSkyMembers[i];
                Vector3 Dis = (Sufferer.f_position - attacker.f_position);
                if (Dis.magnitude <= HurtRange + Sufferer.f_fRadius + attacker.f_fRadius)
                {
                    vlList.Add(Sufferer);
                }
            }
            for (int i = 0; i < enemyTeam.f_lstFloorMembers.Count; i++)
            {
                CSBaseSufferer Sufferer = enemyTeam.f_lstFloorMembers[i];
                Vector3 Dis = (Sufferer.f_position - attacker.f_position);
                if (Dis.magnitude <= HurtRange + Sufferer.f_fRadius + attacker.f_fRadius)
                {
                   vlList.Add(Sufferer);
                }
            }
            for (int i = 0; i < enemyTeam.f_lstUnderMembers.Count; i++)
            {
                CSBaseSufferer Sufferer = enemyTeam.f_lstUnderMembers[i];
                Vector3 Dis = (Sufferer.f_position - attacker.f_position);
                if (Dis.magnitude <= HurtRange + Sufferer.f_fRadius + attacker.f_fRadius)
                {
                    vlList.Add(Sufferer);
                }
            }

            return vlList;

        }
    }
}
