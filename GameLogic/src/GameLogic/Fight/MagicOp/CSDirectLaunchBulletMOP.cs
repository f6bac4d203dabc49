/*
 * Holds the magic-operation handlers that animation effects trigger to fire character bullets and
 * run charge attacks. Each Do finds the character from the effect object's grandparent, which must
 * carry SCR_Character. CSDirectLaunchBulletMOP loads bullets by attack rule, then launches them.
 * The mangonel handlers scatter a named bullet beside the target. CSCatapultCharacterEffect fires
 * one bullet at the aim target. CSChargeMOP moves a character into its target tick by tick and
 * then hurts everything nearby and kills itself.
 */
using GameLogic.AI;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Character.AttackRule;
using GameLogic.Fight.MagicEffect;
using GameLogic.InitData;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;

using Pathfinding;
using UnityEngine;
using System.Collections.Generic;

namespace GameLogic.Fight.MagicOp
{
    /// <summary>
    /// 直接发射子弹
    /// </summary>
    class CSDirectLaunchBulletMOP : CSDoMOP
    {
        public override void Do(GameObject MagicEffectObject)
        {
            CSCharacter character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;

            CSCharacter chara = character;
            // A single space is the "no debuff" and "no bone" value throughout these calls, not an
            // empty string.
            string sDebuff = " ";
            string sBoneName = " ";

            if (character.f_AttackRule is CSVertigoAttackRule)
            {
                sDebuff = (character.f_AttackRule as CSVertigoAttackRule).f_sDebuff;

                // With a debuff, the attack first needs a character target. The debuff applies
                // only if CheckCanAddDebuff accepts the attacker's level against the target's
                // level. A player hero uses its learned skill level, other characters use their
                // own level.
                if (sDebuff != " ")
                {
                    sBoneName = "骷髅1";
                    float fTime = CSBattleValueCfg.GetData("骷髅眩晕持续时间").f_fNum;

                    CSCharacter csChara = character.f_target as CSCharacter;

                    if (csChara != null)
                    {
                        int uLevel = chara.f_bIsPlayer ? CSHeroSkillData.GetSkillLevel(chara.f_sSkillName) : chara.f_uLevel;
                        if (CSHeroSkillMgr.CheckCanAddDebuff(chara.f_sSkillName, uLevel, csChara.f_uLevel))
                        {
                            character.LoadBullet(1, " ", " ", sDebuff, false, fTime, 1, CSHeroSkillProperty.GetOneSkillAtk(character.GetModelName(), chara.f_bIsPlayer), sBoneName);
                        }
                        else
                        {
                            // A failed debuff check still fires the bullet, without the debuff,
                            // and shows a Miss effect bound to the target's title object.
                            character.LoadBullet(1, " ", " ", " ", false, 1, 1, CSHeroSkillProperty.GetOneSkillAtk(character.GetModelName(), chara.f_bIsPlayer), " ");

                            if (csChara != null)
                            {
                                CSEffectControler.CreateParticleEffect("Miss", Vector3.zero, 3, 1, true, csChara.f_goTitle, new Quaternion(), false, false, false);
                            }
                        }
                    }
                    else
                    {
                        character.LoadBullet(1, " ", " ", " ", false, 1, 1, CSHeroSkillProperty.GetOneSkillAtk(character.GetModelName(), chara.f_bIsPlayer), " ");
                    }
                }
                else
                {
                    // With no debuff on the rule, the 骷髅回行镖2 bullet is loaded instead, with a time
                    // value of 0.2.
                    character.LoadBullet(1, "骷髅回行镖2", " ", " ", false, 0.2f, 1, -1f, sBoneName);
                }
            }

            if (character.f_AttackRule is CSSnipeAttackRule)
            {
                // sDebuff is still the no-debuff value here unless the vertigo branch above
                // changed it.
                character.LoadBullet(1, "狙击", " ", sDebuff, false, 1, 1, -1f, " ");
            }

            if (character.f_AttackRule is CSLineAttackRule)
            {
                character.LoadBullet(1, " ", " ", " ", false, 1, 1, -1f, " ");
            }

            // Models whose name contains 尖叫鸡 load one extra bullet. They launch everything at the
            // bomb AI's speed ratio, or 1 when the AI is not a CSBombAI; all other characters
            // launch every loaded bullet at normal speed.
            if (character.GetModelName().Contains("尖叫鸡"))
            {
                character.LoadBullet(1, " ", " ", " ", false, 1f, 1f, -1f, " ");

                float ratio = 1f;

                CSBombAI bombAI = character.f_AI as CSBombAI;
                if (bombAI != null)
                {
                    ratio = bombAI.f_bulletSpeedRatio;
                }

                character.LaunchBullet(-1, ratio);
            }
            else
            {
                character.LaunchBullet(-1, 1f);
            }
        }
    }
    /// <summary>
    /// 投石机子弹动作
    /// </summary>
    class CSMangonelLeftBulletMOP : CSDoMOP
    {
        public override void Do(GameObject MagicEffectObject)
        {
            CSCharacter character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            if (character == null || character.f_target == null)
            {
                return;
            }

            character.LoadBullet(1, "投石机左子弹", "Attack", " ", false, 1, 1, -1f, " ");

            // Sideways offset grows with distance: the configured maximum offset is reached at
            // full attack range. For example, a maximum of 2 with a range of 10 and a target 5
            // away gives an offset of 1.
            float fMaxRadio = CSBattleValueCfg.GetData("投石机子弹最大偏移值").f_fNum / character.attackRange;
            float fBulletOffSet = (character.f_target.f_position - character.f_position).magnitude * fMaxRadio;

            // The offset is mirrored when the target is on the lower-x side, so the same turn of
            // scatter holds whichever way the character faces.
            if (character.f_target.f_position.x < character.f_position.x)
            {
                fBulletOffSet = -fBulletOffSet;
            }

            float fCenterX = character.f_target.f_position.x;
            // The left bullet adds the offset on z while the right bullet subtracts it, so a pair
            // lands on opposite sides of the target; y is fixed at 0.
            float fCenterZ = character.f_target.f_position.z + fBulletOffSet;
            character.LaunchBulletByBulletName("投石机左子弹", new Vector3(fCenterX, 0, fCenterZ));
        }
    }

    class CSMangonelRightBulletMOP : CSDoMOP
    {
        public override void Do(GameObject MagicEffectObject)
        {
            CSCharacter character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            if (character == null || character.f_target == null)
            {
                return;
            }

            character.LoadBullet(1, "投石机右子弹", "Attack1", " ", false, 1, 1, -1f, " ");

            // Same offset rule as the left bullet: config maximum divided by attack range, times
            // the distance to the target.
            float fMaxRadio = CSBattleValueCfg.GetData("投石机子弹最大偏移值").f_fNum / character.attackRange;
            float fBulletOffSet = (character.f_target.f_position - character.f_position).magnitude * fMaxRadio;

            if (character.f_target.f_position.x < character.f_position.x)
            {
                fBulletOffSet = -fBulletOffSet;
            }

            float fCenterX = character.f_target.f_position.x;
            float fCenterZ = character.f_target.f_position.z - fBulletOffSet;
            character.LaunchBulletByBulletName("投石机右子弹", new Vector3(fCenterX, 0, fCenterZ));
        }
    }

    /// <summary>
    /// 投石机子弹动作
    /// </summary>
    class CSCatapultCharacterEffect : CSDoMOP
    {
        CSCharacter m_character;
        /// <summary>
        /// First position is the nav-graph node nearest the target. The other tarNum−1 positions
        /// lie evenly on a 1.5-unit circle around tarPos, each snapped to its nearest node. tarNum
        /// 4 gives the centre plus points at 90°, 180° and 270°; tarNum 1 or less gives only the
        /// centre.
        /// </summary>
        List<Vector3> CreatSolidersPos(Vector3 tarPos, int tarNum)
        {
            List<Vector3> solidersPos = new List<Vector3>();
            Vector3 referencePos = (Vector3)AstarPath.active.GetNearest(tarPos, NNConstraint.Default).node.position;
            solidersPos.Add(referencePos);

            for (int i = 1; i < tarNum; i++)
            {
                float rdian = ((float)i / tarNum) * Mathf.PI * 2;
                Vector3 pos = new Vector3((float)System.Math.Cos(rdian), 0f, (float)System.Math.Sin(rdian)) * 1.5f + tarPos;
                pos = (Vector3)AstarPath.active.GetNearest(pos, NNConstraint.Default).node.position;
                solidersPos.Add(pos);
            }
            return solidersPos;
        }

        public override void Do(GameObject MagicEffectObject)
        {
            RecruitSoldiers(MagicEffectObject);
        }

        void RecruitSoldiers(GameObject MagicEffectObject)
        {
            CSCharacter character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;

            if (character == null || character.f_target == null)
            {
                return;
            }

            // Only one bullet character at a time: while the previous one is alive, nothing is
            // fired.
            if (character.f_CharacterBullet != null && !character.f_CharacterBullet.f_bIsDie)
            {
                return;
            }

            m_character = character;

            if (character.f_AimTarget != null && !character.f_AimTarget.f_bIsDie)
            {
                var direction = (character.f_AimTarget.f_position - character.f_position).normalized;
                // Aims one unit short of the aim target along the line from the character, using
                // the normalised direction.
                m_character.LaunchBullet(1, character.f_AimTarget.f_position - direction, true);
            }
            else
            {
                m_character.PlayAni(EActionState.eAS_Stand01);
            }
        }
    }
    class CSChargeEffect : CSDoMOP
    {
        public override void Do(GameObject MagicEffectObject)
        {
            // A new CSChargeMOP per trigger, so overlapping charges each keep their own state
            // while their tick is registered.
            CSChargeMOP charge = new CSChargeMOP();
            charge.Do(MagicEffectObject);
        }
    }
    class CSChargeMOP
    {
        private GameEngine.Tick.CSTick m_tick;
        private float m_fDistance;
        CSCharacter m_character;
        protected float m_fAnilength;
        Vector3 tarPos;
        private string m_sTargetType;

        private List<Fight.Sufferer.CSBaseSufferer> m_lstTargets;

        public void Do(GameObject MagicEffectObject)
        {
            m_character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;

            CSCharacter chara = m_character;

            // Charge speed is the target distance divided by the Attack01 clip length, so the run
            // takes about as long as the attack animation.
            m_fAnilength = chara.GetClipLength(EActionState.eAS_Attack01);

            if (chara.f_target == null || chara.f_target.f_bIsDie)
            {
                return;
            }
            m_sTargetType = m_character.f_sSoliderType;
            m_fDistance = Vector3.Distance(chara.f_target.f_position, chara.f_position);
            // The target position is copied once, so the charge heads for where the target stood,
            // not where it moves.
            tarPos = chara.f_target.f_position;
            m_tick = CSBattleMgr.f_instance.RegisterTick(OnTick, 20);
            // Normal updates and RVO avoidance are turned off so that only OnTick moves the
            // character during the charge.
            chara.UnRegistUpdate(true);
            chara.SetRvoControllerActive(false);
        }

        private void OnTick()
        {
            CSCharacter chara = m_character;
            if (chara.f_bIsDie)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tick);
                m_tick = null;
                return;
            }
            Vector3 distance = tarPos - chara.f_position;
            // The step per tick is speed × 0.02. A distance of 6 with a clip of 1.2 gives speed 5
            // and a step of 0.1; arrival is when the remaining distance is one step or less.
            if (distance.magnitude > ((m_fDistance / m_fAnilength) * (0.02f)))
            {
                chara.f_position = chara.f_position + (distance.normalized) * ((m_fDistance / m_fAnilength)) * (0.02f);
            }
            else
            {
                if (m_lstTargets == null)
                {
                    m_lstTargets = new List<Fight.Sufferer.CSBaseSufferer>();
                }
                // The list is reused between uses and cleared; CheckNormalHurtTarget fills it
                // through the SetTargets callback.
                m_lstTargets.Clear();
                AI.CheckTarget.CSCheckTarget.CheckNormalHurtTarget(m_character, SetTargets, true);

                for (int i = 0; i < m_lstTargets.Count; i++)
                {
                    if (m_character == null)
                    {
                        return;
                    }
                    if (m_lstTargets[i] != null)
                    {
                        // Each target is hurt along the direction from the charger to the target's
                        // nearest point.
                        Vector3 srcPos = m_lstTargets[i].GetNearestPos(m_character.f_position) - m_character.f_position;
                        m_lstTargets[i].Hurt(m_character, (srcPos).normalized, Vector3.zero);
                    }
                }

                // After the hit the tick is removed and the charger dies at once, followed by an
                // explosion effect 0.3 units above it.
                CSBattleMgr.f_instance.UnRegisterTick(m_tick);
                m_tick = null;
                chara.f_bIsImmediately = true;
                chara.Death(Vector3.zero, chara.f_position, false, true, false);
                CSSoldierCfg.GetData(chara.f_sModelName);
                CSEffectControler.CreateParticleEffect("wenzibaozhaEffect", chara.f_position + Vector3.up * 0.3f);
            }
        }

        private void SetTargets(Fight.Sufferer.CSBaseSufferer target)
        {
            m_lstTargets.Add(target);
        }
    }

    class CSDoNormalBulletHurtOP : CSDoMOP
    {
        public override void Do(GameObject MagicEffectObject)
        {
            CSCharacter character = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            // -1 launches every bullet the character currently has loaded.
            character.LaunchBullet(-1);
        }
    }
}
