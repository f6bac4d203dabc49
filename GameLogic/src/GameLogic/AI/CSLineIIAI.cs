/*
 * Runs a hero that must deploy before it attacks, pack up before it moves, and repair itself when
 * badly hurt. ReadyAttack plays the start clip and OnTickStart ends the deploy. ReadyMove plays
 * the over clip, OnTickBack chains the back clip, and OnTickMove resumes walking, each step on a
 * one-shot tick. DoAttack refuses a new target while an attack is continuing and raises
 * m_bAttackerChangeTarget; OnUpdate then packs up, and through m_bPlayAttack the unit redeploys
 * once walking resumes. The repair branch of OnUpdate runs only when the constructor created the
 * repair effect.
 */
using UnityEngine;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Building;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.AI;
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Skill;
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene.Update;
using GameEngine.Tick;
using GameEngine.Pool;
using GameLogic.Common;
using GameLogic.AI.CheckTarget;

namespace GameLogic.AI
{
    class CSLineIIAI : CSBaseAttackerAI
    {
        CSCharacter m_character;
        CSHeroFightSkillCfg m_SkillHp;
        /// <summary>
        /// Target of the last attack that went through; DoAttack compares it with m_target to spot
        /// a target change.
        /// </summary>
        public CSBaseSufferer m_lastTarget;

        CSTick m_tickMove;
        CSTick m_tickAttack;

        string m_sSkillName2;

        float m_fAddHp;
        /// <summary>
        /// Seconds without damage before repair may start; the -999 last-damage time below means
        /// the unit starts with no recent damage.
        /// </summary>
        float m_fSufferTime = 5;
        float m_fLastSufferTime = -999;
        /// <summary>
        /// The three repair values are percentages of max HP, and the constructor replaces these
        /// defaults with values from CSSkillValueCfg.
        /// </summary>
        float m_fRepaireMaxLimit = 100;
        float m_fRepaireMinLimit;
        float m_fRepaireValue = 5;
        /// <summary>
        /// A negative value means no HP has been recorded yet, and the first repair pass sets it to
        /// max HP.
        /// </summary>
        float m_fLastHp = -999;

        bool m_bAttacked;
        bool m_bReadyMove;
        bool m_bReadyAttack;
        bool m_bRepair;
        bool m_bContinueAttacking;
        bool m_bAttackerChangeTarget;
        bool m_bPlayAttack;

        public GameObject m_LineI;
        public GameObject m_LineII;

        public GameObject m_LineBD;
        public GameObject m_FHZ;

        public Transform m_Repair;
        public CSLineIIAI(CSBaseAttacker character)
            : base(character)
        {
            m_character = m_attacker as CSCharacter;
            m_sSkillName2 = m_character.f_sSkillName;

            m_SkillHp = CSHeroFightSkillCfg.GetData(m_sSkillName2);

            m_bAttacked = false;
            if (CSHeroSkillData.CheckIsHaveSkill(m_sSkillName2,m_character.f_bIsPlayer))
            {
                // The repair effect exists only if the hero has the skill, and OnUpdate skips all
                // repair logic while it is null.
                m_Repair = CSPrefabMgr.CreateGameObject("Hero30Repair").transform;
                m_Repair.gameObject.SetActive(false);
            }

            m_bCanMove = true;
            m_bReadyAttack = false;

            m_fRepaireMaxLimit = CSSkillValueCfg.GetData("雷神维修回复上限").f_fNum;
            m_fRepaireMinLimit = CSSkillValueCfg.GetData("雷神维修触发百分比").f_fNum;
            m_fRepaireValue = CSSkillValueCfg.GetData("雷神维修恢复值").f_fNum;
        }

        public override void OnUpdate()
        {
            if (m_character == null)
            {
                return;
            }

            // While stunned, pending deploy or pack-up ticks are cancelled, their flags are reset
            // through OnTickReadyMove and OnTickReadyAttack, and the unit is held in place each
            // frame.
            if (m_bVertigo)
            {
                m_bAttackerChangeTarget = false;

                if (m_tickMove != null)
                {
                    CSBattleMgr.f_instance.UnRegisterTick(m_tickMove);
                    m_tickMove = null;
                    OnTickReadyMove();
                }

                if (m_tickAttack != null)
                {
                    CSBattleMgr.f_instance.UnRegisterTick(m_tickAttack);
                    m_tickAttack = null;
                    OnTickReadyAttack();
                }

                m_character.DoStopMove();
                return;
            }

            m_bPlayAttack = false;
            // A target change mid-attack packs the unit up first. m_bPlayAttack makes OnTickMove
            // redeploy afterwards, and clearing m_bContinueAttacking lets the next DoAttack accept
            // the new target.
            if (m_bAttackerChangeTarget)
            {
                m_bCanMove = false;
                m_bPlayAttack = true;
                m_bContinueAttacking = false;
                ReadyMove(m_character);
                return;
            }

            // While m_bReadyAttack or m_bReadyMove is set, repair and the base update are skipped
            // for the frame.
            if (m_bReadyAttack || m_bReadyMove)
            {
                return;
            }

            m_bAttacked = m_character.f_bIsAttacking;

            if (m_Repair != null)
            {
                float fCurHp = m_character.curHP;
                float fMaxHp = m_character.maxHP;
                float fCurValue = fCurHp / fMaxHp * 100;

                if (m_fLastHp < 0)
                {
                    m_fLastHp = m_character.maxHP;
                }

                // Any drop in HP since the last frame counts as damage and restarts the
                // m_fSufferTime wait.
                if (m_fLastHp > m_character.curHP)
                {
                    m_fLastSufferTime = Time.time;
                }

                // m_bRepair latches: once on, it stays on above the trigger percentage for as long
                // as no damage comes in, so healing carries on up to the cap; new damage turns it
                // off.
                if (m_bRepair || fCurValue <= m_fRepaireMinLimit)
                {
                    if (Time.time - m_fLastSufferTime >= m_fSufferTime)
                    {
                        m_bRepair = true;
                    }
                    else
                    {
                        m_bRepair = false;
                    }
                }
                else
                {
                    m_bRepair = false;
                }

                if (m_bRepair && m_character.f_Property.m_fCurHP < m_character.f_Property.m_fMaxHP && fCurValue < m_fRepaireMaxLimit && CSHeroSkillMgr.CheckPlaySkill(m_sSkillName2, m_character, m_character.f_target))
                {
                    // The heal amount is fixed on first use, e.g. 5 percent of 2000 max HP gives
                    // 100 per update.
                    if (m_fAddHp == 0)
                    {
                        m_fAddHp = m_fRepaireValue * m_character.maxHP / 100;
                    }

                    float fCheckMaxValue = m_fRepaireMaxLimit * fMaxHp / 100;
                    float fAddHp = m_fAddHp;
                    // The heal is cut so HP ends at the cap, e.g. a cap of 80 percent on 2000 max
                    // HP is 1600, so at 1550 HP only 50 is added.
                    if (m_fAddHp + fCurHp >= fCheckMaxValue)
                    {
                        fAddHp = fCheckMaxValue - fCurHp;
                    }

                    m_character.f_Property.m_fCurHP = Mathf.Min(m_character.f_Property.m_fCurHP + fAddHp, m_character.f_Property.m_fMaxHP);
                    m_Repair.gameObject.SetActive(true);

                    m_character.SufferShowHpBar();
                    m_character.RefreshHP(m_character.curHP, m_character.maxHP);
                }
                else if (!m_bRepair || fCurValue >= m_fRepaireMaxLimit)
                {

                    // The effect is hidden when repair is off or HP has reached the cap.
                    m_Repair.gameObject.SetActive(false);
                }

                if (m_Repair.gameObject.activeSelf)
                {
                    m_Repair.position = m_character.f_position;
                }

                m_fLastHp = m_character.curHP;
            }
           
            base.OnUpdate();

            // Stored after the base update so the next DoAttack knows whether the previous frame
            // was still attacking.
            m_bContinueAttacking = m_bAttacking;
        }

        protected override void DoAttack()
        {
            // No attack is made on a new target while attacking continues; OnUpdate handles the
            // flag on the next frame.
            if (m_bContinueAttacking && m_lastTarget != m_target)
            {
                m_bAttackerChangeTarget = true;
                return;
            }
            m_lastTarget = m_target;
            m_bContinueAttacking = true;
            base.DoAttack();
        }

        public override void OnDie()
        {
            base.OnDie();
            // Each object is nulled after despawning, so a repeated call does no further work.
            if (m_LineI != null)
            {
                m_character.SetLinePosition(Vector3.zero, Vector3.zero, m_LineI.GetComponentInChildren<LineRenderer>());
                CSPoolManager.Despawn(m_LineI);
                m_LineI = null;
            }
            if (m_LineII != null)
            {
                m_character.SetLinePosition(Vector3.zero, Vector3.zero, m_LineII.GetComponentInChildren<LineRenderer>());
                CSPoolManager.Despawn(m_LineII);
                m_LineII = null;
            }

            if (m_LineBD != null)
            {
                CSPoolManager.Despawn(m_LineBD);
                m_LineBD = null;
            }

            if (m_FHZ != null)
            {
                CSPoolManager.Despawn(m_FHZ);
                m_FHZ = null;
            }

            if (m_Repair != null)
            {
                CSPoolManager.Despawn(m_Repair.gameObject);
                m_Repair = null;
            }
        }

        public override void OnRest()
        {

            // Unlike OnDie, resting only hides these objects and keeps them for reuse.
            if (m_LineI != null)
            {
                m_character.SetLinePosition(Vector3.zero, Vector3.zero, m_LineI.GetComponentInChildren<LineRenderer>());
                m_LineI.SetActive(false);
            }

            if (m_LineII != null)
            {
                m_character.SetLinePosition(Vector3.zero, Vector3.zero, m_LineII.GetComponentInChildren<LineRenderer>());
                m_LineII.SetActive(false);
            }

            if (m_LineBD != null)
            {
                m_LineBD.SetActive(false);
            }

            if (m_FHZ != null)
            {
                m_FHZ.SetActive(false);
            }

            if (m_Repair != null)
            {
                m_Repair.gameObject.SetActive(false);
            }
            base.OnRest();

        }
        /// <summary>
        /// Plays the start clip and only sets m_bReadyAttack once it finishes, so attacks wait for deployment.
        /// </summary>
        protected override void ReadyAttack(CSCharacter character)
        {
            // m_bReadyAttack is set at once, so repeated calls during the start clip return here
            // and OnUpdate stops at its early return.
            if (m_bReadyAttack)
            {
                return;
            }

            m_bReadyAttack = true;
            m_bCanMove = false;
            character.DoStopMove();
            int nDelayTime = (int)(m_character.GetClipLength(EActionState.eAS_Start) * 1000);
            m_character.PlayAni(EActionState.eAS_Start, false);

            if (m_tickAttack == null)
            {
                // Fires once the start clip ends, e.g. a 0.7 s clip gives 700 ms.
                m_tickAttack = CSBattleMgr.f_instance.RegisterTick(OnTickStart, nDelayTime);
            }

            m_bAttackerChangeTarget = false;
        }

        void OnTickStart()
        {
            m_bReadyAttack = false;
            m_bReadyAttack = true;
            // One-shot: the tick unregisters itself and leaves m_bReadyAttack set.
            CSBattleMgr.f_instance.UnRegisterTick(m_tickAttack);
            m_tickAttack = null;
        }

        protected override void ReadyMove(CSCharacter character)
        {
            // Guarded like ReadyAttack. The over clip, then the back clip, then OnTickMove follow,
            // e.g. clips of 0.6 s and 0.4 s resume walking 1000 ms after this call.
            if (m_bReadyMove)
            {
                return;
            }
            m_bReadyAttack = false;
            m_bReadyMove = true;
            character.DoStopMove();

            int nDelayTime = (int)(m_character.GetClipLength(EActionState.eAS_Over) * 1000);

            m_character.PlayAni(EActionState.eAS_Over, false);

            m_tickMove = null;
            m_tickMove = CSBattleMgr.f_instance.RegisterTick(OnTickBack, nDelayTime);
        }

        void OnTickBack()
        {
            int nDelayTime = (int)(m_character.GetClipLength(EActionState.eAS_Back) * 1000);
            m_character.PlayAni(EActionState.eAS_Back, false);
            
            CSBattleMgr.f_instance.UnRegisterTick(m_tickMove);
            m_tickMove = null;
            m_tickMove = CSBattleMgr.f_instance.RegisterTick(OnTickMove, nDelayTime);
        }

        void OnTickMove()
        {
           
            m_character.DoResumeMove();
            CSBattleMgr.f_instance.UnRegisterTick(m_tickMove);
            m_tickMove = null;
            m_bCanMove = true;
            m_bReadyMove = false;
            // Set only on the target-change path, so the unit deploys again straight away for the
            // new target.
            if (m_bPlayAttack)
            {
                ReadyAttack(m_character);
            }
        }

        /// <summary>
        /// Called only while stunned: it abandons a pending pack-up as if it had finished, leaving
        /// the unit free to move.
        /// </summary>
        void OnTickReadyMove()
        {
            m_bCanMove = true;
            m_bReadyMove = false;
            m_bPlayAttack = false;
        }

        /// <summary>
        /// Called only while stunned: it abandons a pending deploy, leaving the unit neither ready
        /// nor free to move.
        /// </summary>
        void OnTickReadyAttack()
        {
            m_bReadyAttack = false;
            m_bCanMove = false;
        }
    }
}
