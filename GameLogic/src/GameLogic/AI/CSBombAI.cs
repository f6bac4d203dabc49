/*
 * Drives the screaming-chicken unit. Every frame it switches a frantic mode on or off from the
 * total unit count on both teams. Once current HP falls to a fifth of max HP, it lets the base AI
 * run until an attack begins, then leaps along a parabola and explodes on landing. Frantic mode
 * scales the model, swaps its material and multiplies attack animation speed, and
 * f_bulletSpeedRatio exposes the matching bullet speed factor. SetParabolic writes the jump state
 * (speeds, parabola parameters, direction, jump and descending flags), and OnUpdate reads it each
 * frame until Bomb ends the unit.
 */
using GameLogic.Config;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.Sufferer;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Scene.BattleScene;
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic.AI {
    /// <summary>
    /// 尖叫鸡专用AI
    /// </summary>
    class CSBombAI : CSBaseAttackerAI {
        CSCharacter m_character = null;
        GameEngine.Tick.CSTick m_tick = null;
        List<CSBaseSufferer> m_lstTarget = new List<CSBaseSufferer>();
        float m_fSkillAtk;
        float m_fHPOnBomb;
        bool m_IsFrantic;
        float m_oldScale;
        float m_scaleRatio;
        int m_franticNum;
        float m_attackSpeedRatioOnFrantic;
        float m_bulletSpeedRatioOnFrantic;
        float m_fSpeedX;
        float m_fSpeedZ;
        float fTopX;
        float fTopY;
        float fK;
        Vector3 m_JumpDir;
        bool m_bJump;
        bool m_bDown;
        /// <summary>
        /// Horizontal jump length. The constructor replaces this default with the configured value,
        /// and SetJumpEndPos uses it to place the landing point and hence the apex.
        /// </summary>
        float m_fJumpDis = 6f;

        public CSBombAI(CSBaseAttacker character) : base(character) {
            m_character = character as CSCharacter;
            m_fSkillAtk = CSHeroSkillProperty.GetOneSkillAtk(m_attacker.GetModelName(), m_attacker.f_bIsPlayer);
            m_fJumpDis = CSSkillValueCfg.GetData("自爆鸡跳跃距离").f_fNum;

            m_IsFrantic = false;
            // The unscaled model size is kept so that leaving frantic mode restores it directly,
            // without undoing the scaled value.
            m_oldScale = CSResSoldierScaleCfg.GetData(m_character.f_sModelName).modelScale;
            m_scaleRatio = CSBattleValueCfg.GetData("尖叫鸡狂暴时身体缩放倍数").f_fNum;
            m_franticNum = CSBattleValueCfg.GetData("尖叫鸡狂暴条件").f_uNum;
            m_attackSpeedRatioOnFrantic = CSBattleValueCfg.GetData("尖叫鸡狂暴时攻击频率倍数").f_fNum;
            m_bulletSpeedRatioOnFrantic = CSBattleValueCfg.GetData("尖叫鸡狂暴时子弹速度倍数").f_fNum;
        }

        public override void OnUpdate() {
            CheckIfNeedFrantic();
            // The bomb threshold is computed on the first update that finds it zero. For example,
            // a max HP of 500 gives 100, and the jump sequence starts once current HP is at or
            // below that.
            if (m_fHPOnBomb == 0) {
                m_fHPOnBomb = m_character.f_Property.m_fMaxHP * 0.2f;
            }
            if (m_character.f_Property.m_fCurHP <= m_fHPOnBomb) {
                if (m_bJump) {
                    float x = m_character.f_position.x + m_fSpeedX * Time.deltaTime;
                    float z = m_character.f_position.z + m_fSpeedZ * Time.deltaTime;
                    // Height follows the parabola along the horizontal jump direction, so a jump
                    // straight along z also rises and falls; landing depends on the descending flag
                    // and floor height.
                    float y = fK * Mathf.Pow(x * m_JumpDir.x + z * m_JumpDir.z - fTopX, 2) + fTopY;
                    Vector3 v3 = new Vector3(x, y, z);
                    Vector3 dir = (v3 - m_character.f_position).normalized;
                    m_character.f_position = v3;
                    m_character.f_vecDir = m_JumpDir;
                    // The descending flag is raised only after the unit climbs within 1 of the
                    // apex (above 2 with the apex at 3). This keeps the start of the jump, which
                    // is at floor level, from counting as a landing.
                    if (m_character.f_position.y > fTopY - 1)
                        m_bDown = true;
                    float height = CSBattleMgr.f_instance.GetFloorHeight(m_character.f_position).y;
                    //如果跳跃点在平面以下，表示已落地
                    if (m_character.f_position.y <= height + 0.2f && m_bDown) {
                        m_bJump = false;
                        // Landing clears the jump flag and stops the AI before exploding, so the
                        // jump branch does not run the explosion again on a later frame.
                        m_character.StopAI();
                        Bomb();
                    }
                    // The shadow is kept on the floor navigation graph under the airborne unit,
                    // lifted 0.1 above it.
                    m_character.f_gShadow.transform.position = AstarPath.active.GetSuitGraphPostion(m_character.f_position, "FloorGraph") + Vector3.up * 0.1f;
                    m_character.PlayAni(EActionState.eAS_Run01, false);
                }
                else {
                    // Below the threshold the unit still uses the base behaviour until the
                    // m_bAttacking flag left by an earlier base update is set. That first attack
                    // is turned into the jump instead.
                    if (!m_bAttacking) {
                        base.OnUpdate();
                    }
                    else {
                        // Movement and the RVO controller are switched off because from here the
                        // position is written directly every frame along the jump curve.
                        SetParabolic();
                        m_bJump = true;
                        m_character.DoStopMove();
                        m_character.SetRvoControllerActive(false);
                    }
                }
            }
            else {
                base.OnUpdate();
            }
        }

        /// <summary>
        /// 检查是否需要进入狂暴状态
        /// </summary>
        void CheckIfNeedFrantic() {
            //统计存活的怪物数量
            List<CSBaseSufferer> lstMyLand = m_character.f_ownTeam.f_lstFloorMembers;
            List<CSBaseSufferer> lstMySky = m_character.f_ownTeam.f_lstSkyMembers;
            List<CSBaseSufferer> lstMyWater = m_character.f_ownTeam.f_lstUnderMembers;

            List<CSBaseSufferer> lstEnemyLand = m_character.f_enemyTeam.f_lstFloorMembers;
            List<CSBaseSufferer> lstEnemySky = m_character.f_enemyTeam.f_lstSkyMembers;
            List<CSBaseSufferer> lstEnemyWater = m_character.f_enemyTeam.f_lstUnderMembers;

            // Counts members of the ground, sky and underwater lists of both teams. For example,
            // with a threshold of 10, a total of 12 turns frantic mode on and a drop to 9 turns it
            // off.
            int currentNum = lstMyLand.Count + lstMySky.Count + lstMyWater.Count + 
                lstEnemyLand.Count + lstEnemySky.Count + lstEnemyWater.Count;

            // The flag makes each change apply once per transition. Attack speed is multiplied on
            // entry and divided by the same ratio on exit, so it returns to its earlier value.
            if (!m_IsFrantic && currentNum >= m_franticNum) {
                float newScale = m_oldScale * m_scaleRatio;
                m_character.ChangeModelScale(newScale, newScale, newScale);
                m_character.ChangeMaterial("Mat_Hero28red_0", true);
                m_character.attackAniSpeed = m_character.attackAniSpeed * m_attackSpeedRatioOnFrantic;
                m_IsFrantic = true;
            }
            else if(m_IsFrantic && currentNum < m_franticNum){
                m_character.ChangeModelScale(m_oldScale, m_oldScale, m_oldScale);
                m_character.ChangeMaterial("Mat_Hero28_0", true);
                m_character.attackAniSpeed = m_character.attackAniSpeed / m_attackSpeedRatioOnFrantic;
                m_IsFrantic = false;
            }
        }

        /// <summary>
        /// 子弹速度比率
        /// </summary>
        public float f_bulletSpeedRatio {
            // Returns the configured bullet multiplier only while frantic, and 1 otherwise, so
            // bullet speed is unchanged outside frantic mode.
            get {
                if (m_IsFrantic) {
                    return m_bulletSpeedRatioOnFrantic;
                }
                else {
                    return 1;
                }
            }
        }
        /// <summary>
        /// 设置水平速度和y加速度
        /// </summary>
        void SetParabolic() {
            // With no target the jump follows the current facing instead of the direction toward
            // the target.
            m_JumpDir = (m_target == null) ? m_character.f_vecDir.normalized : (m_target.f_position - m_character.f_position).normalized;
            //让方向平行于平面
            m_JumpDir.y = 0;

            Vector3 startPos = m_character.f_position;
            Vector3 endPos = SetJumpEndPos();

            //x轴方向与z轴方向速度
            float ratio = 1f;
            // Horizontal speed is 6 along the flattened direction whatever the jump distance. For
            // a unit-length flat direction and a jump distance of 6, the flight lasts about one
            // second.
            m_fSpeedX = m_JumpDir.x * 6f * ratio;
            m_fSpeedZ = m_JumpDir.z * 6f * ratio;

            //固定抛物线方程y = k(x-fTopX)2+fTopY的参数
            fTopX = ((startPos.x + endPos.x) * m_JumpDir.x + (startPos.z + endPos.z) * m_JumpDir.z) / 2;
            fTopY = 3;
            // Solves k so the curve passes through the start: start y 0, apex 3, start 0, apex 3
            // along the jump direction gives k = -3/9. Positions are measured along the jump
            // direction, so a jump with no x component still has a distance to the apex.
            fK = (startPos.y - fTopY) / Mathf.Pow(startPos.x * m_JumpDir.x + startPos.z * m_JumpDir.z - fTopX, 2);
        }

        Vector3 SetJumpEndPos() {
            Vector3 endPos = m_character.f_position + m_JumpDir * m_fJumpDis;
            return endPos;
        }

        void Bomb() {
            I_Unity2Dll.PlaySound("尖叫鸡爆炸");
            // The list is cleared first so units collected by an earlier call are not hurt again.
            // CheckTarget drops targets the checker reports more than once.
            m_lstTarget.Clear();
            AI.CheckTarget.CSCheckTarget.CheckNormalHurtTarget(m_attacker, new AI.CheckTarget.CSCheckTarget.OnChecktargetDelegate(CheckTarget), false);
            for (int i = 0; i < m_lstTarget.Count; i++) {
                // Every collected target takes the skill attack read at construction, truncated to
                // an integer.
                m_lstTarget[i].Hurt(m_attacker, Vector3.zero, Vector3.zero, 0, true,
                    (int)m_fSkillAtk, false, " ", " ", 1.0f);
            }
            CSEffectControler.CreateParticleEffect("Hero28BZ", m_character.f_position, 3f, 1f, false, null, default(Quaternion), false, false, true, true);
            // The immediate flag is set before Death, so Death runs with it already set.
            m_character.f_bIsImmediately = true;

            m_character.Death(Vector3.zero, Vector3.zero, false, true, false, null);
        }
        void CheckTarget(CSBaseSufferer target) {
            if (!m_lstTarget.Contains(target)) {
                m_lstTarget.Add(target);
            }
        }

        public override void OnDie() {
            // The tick is unregistered only if one is held, and the frantic flag is cleared on
            // death.
            if (m_tick != null) {
                CSBattleMgr.f_instance.UnRegisterTick(m_tick);
                m_tick = null;
            }
            m_IsFrantic = false;
        }
    }
}
