/*
 * Hero AI that adds a leap skill on top of the normal attacker behaviour. When the target is a
 * character in skill range, OnUpdate plays the up animation and precomputes a parabola. A tick
 * then switches into jump state, where each update moves the hero by hand through a rising phase
 * and a falling phase. On landing it damages nearby enemies, shakes the camera, and after the down
 * clip a second tick restores normal movement. m_bUp, m_bJump, m_bDown and m_bDownEnd sequence
 * these phases. The base update runs only when neither m_bUp nor m_bJump is set.
 */
using System.Collections.Generic;
using GameEngine;
using GameEngine.Tick;
using GameEngine.Pool;
using GameLogic;
using GameLogic.ConcretEntity;
using GameLogic.ConcretEntity.Character;
using UnityEngine;
using GameEngine.TimeMgr;
namespace GameLogic.AI
{
    class CSSwallowAI : CSBaseAttackerAI
    {
        CSCharacter m_character;
        /// <summary>
        /// Duration of the rising phase in seconds; the horizontal speeds are also sized so the
        /// full horizontal distance is covered in this time.
        /// </summary>
        float m_fJumpUpTime = 0.4f;

        /// <summary>
        /// Duration of the falling phase; SetParabolic sizes the fall acceleration so the jump
        /// height is dropped in this time.
        /// </summary>
        float m_fJumpDownTime = 0.07f;

        CSTick m_tickJumpUp;

        CSTick m_tickDown;

        /// <summary>
        /// Measures time since the previous update; it drives the horizontal step and is reset at
        /// the end of every OnUpdate.
        /// </summary>
        CSTimeCheckPoint m_checkPoint;

        Config.CSHeroFightSkillCfg m_SkillOneCfg;

        string m_sSkillName;

        float m_fSkillRange;

        float m_fSkillHurtValue;

        Vector3 m_vecStartPos;

        /// <summary>
        /// Time.time when the current phase began; it is reset once more when the fall starts.
        /// </summary>
        float m_fJumpStartTime;

        float m_fJumpHeight;

        float m_fSpeedX;

        float m_fSpeedY;

        float m_fSpeedZ;

        /// <summary>
        /// Vertical acceleration of the current phase (negative), used as fy = vy*t + k*t²/2.
        /// </summary>
        float m_fK;

        Vector3 m_JumpDir;

        bool m_bJump;//是否在跳崖状态

        /// <summary>
        /// Set when the rising phase ends; it selects the landing check instead of the apex check.
        /// </summary>
        bool m_bDown;

        /// <summary>
        /// True from the skill trigger until the up tick fires; while it is set, neither the jump
        /// nor the base update runs.
        /// </summary>
        bool m_bUp;

        /// <summary>
        /// Set on landing to stop the manual position updates while the down animation plays;
        /// cleared again in OnTickUp.
        /// </summary>
        bool m_bDownEnd = false;

        public CSSwallowAI(Fight.Attacker.CSBaseAttacker character)
            : base(character)
        {
            m_character = character as CSCharacter;

            m_bJump = false;

            m_bUp = false;
            
            // The skill config is looked up by the character's skill name.
            m_sSkillName =  m_character.f_sSkillName;

            m_SkillOneCfg = Config.CSHeroFightSkillCfg.GetData(m_sSkillName);

            m_fSkillRange = m_SkillOneCfg.f_fSkillRange;

            m_checkPoint = new CSTimeCheckPoint ();

            m_fSkillHurtValue = InitData.CSHeroSkillProperty.GetOneSkillAtk(m_character.GetModelName(),m_attacker.f_bIsPlayer );

            m_fJumpHeight = Config.CSSkillValueCfg.GetData("恐龙跃进高度").f_fNum;
        }

        public override void OnUpdate()
        {
            // CanSkillJump refuses while m_bUp or m_bJump is set, so this block runs once per
            // leap.
            if (CanSkillJump())
            {
                m_bUp = true;

                SetParabolic();

                m_character.PlayAni(EActionState.eAS_Up, false);

                // Delay in milliseconds is 60% of the up clip; e.g. a 0.5 s clip fires OnTickUp
                // after 300 ms.
                m_tickJumpUp = Scene.BattleScene.CSBattleMgr.f_instance.RegisterTick(OnTickUp, (int)(1000 * m_character.GetClipLength(EActionState.eAS_Up) * 0.6f));
            }
            if (m_bUp == false)
            {
                if (m_bJump)//进入跳崖状态
                {
                    if (m_bDownEnd == false)
                    {
                        float timeElapse = Time.time - m_fJumpStartTime;

                        // With vy = 2H/T and k = -2H/T², the height at t = T is exactly H.
                        // Example: H = 2, T = 0.4 gives k = -25 and vy = 10, so at t = 0.2 the
                        // height is 2 - 0.5 = 1.5.
                        float fy = m_fSpeedY * timeElapse + m_fK * timeElapse * timeElapse / 2f;


                        //角色下一秒的位置
                        float position_x = m_character.f_position.x + m_fSpeedX * m_checkPoint.GetElapse();
                        //角色下一秒的位置
                        float position_z = m_character.f_position.z + m_fSpeedZ * m_checkPoint.GetElapse();

                        // Height is measured from the phase start position rather than
                        // accumulated, so frame timing does not drift the arc.
                        float height = m_vecStartPos.y + fy;

                        Vector3 position = new Vector3(position_x, height, position_z);//计算出下一时刻的位置

                        Vector3 dir = (position - m_character.f_position).normalized;
                        m_character.f_position = position;

                        // Facing is kept on the flattened jump direction for the whole leap.
                        m_character.f_vecDir = m_JumpDir;
                        if (m_bDown == false)
                        {
                            // The rise ends at the apex or when it overruns its time. The fall
                            // restarts the clock from the current position with no velocity and
                            // with k = -2H/Tdown². Example: H = 2, Tdown = 0.07 gives k ≈ -816.
                            if (fy >= m_fJumpHeight || timeElapse > m_fJumpUpTime)
                            {
                                m_fJumpStartTime = Time.time;

                                m_fSpeedX = 0;
                                m_fSpeedY = 0;
                                m_fSpeedZ = 0;

                                m_vecStartPos = m_character.f_position;

                                m_fK = -(2 * m_fJumpHeight / (m_fJumpDownTime * m_fJumpDownTime));

                                m_bDown = true;
                            }
                        }
                        else
                        {
                            float minHeight = Scene.BattleScene.CSBattleMgr.f_instance.GetFloorHeight(m_character.f_position).y;

                            // Landing happens on touching the floor under the hero or when the
                            // fall overruns its time; y is then snapped to the floor.
                            if (m_character.f_position.y <= minHeight || timeElapse > m_fJumpDownTime)
                            {
                                m_character.f_position = new Vector3(position_x, minHeight, position_z);
                                OnJumpEnd();
                            }
                        }
                    }
                }
                else
                {
                    base.OnUpdate();
                }
            }
            
            // Falling to this depth kills the character whatever phase it is in.
            if (m_character.f_position.y <= -49.95f)
            {
                 m_character.Death(Vector3.zero, Vector3.zero);
            }
            
            m_checkPoint.SetCheckPoint();
        }

        /// <summary>
        /// Landing: clears m_bUp, plays the down clip, and schedules OnTickDown for that clip's
        /// length. Setting m_bDownEnd stops the position updates. m_bJump stays true until
        /// OnTickDown, which keeps the base update suppressed during the landing animation.
        /// </summary>
        void OnJumpEnd()
        {
            m_bUp = false;

            m_character.PlayAni(EActionState.eAS_Down, false);

            m_tickDown = Scene.BattleScene.CSBattleMgr.f_instance.RegisterTick(OnTickDown, (int)(1000 * m_character.GetClipLength(EActionState.eAS_Down)));

            m_bDownEnd = true;

            Fight.MagicEffect.CSEffectControler.CreateParticleEffect("Hero12Tiao", m_character.f_position, 1, 1);

            // Area damage is applied at the landing position before the target is reset.
            SetAroundTargetVertigo();

            m_character.ResetTarget();

            Framework.CSDll2Unity.ShakeCamera(m_character.f_position, 1f);
        }

        /// <summary>
        /// Allows a leap only when all of these hold: there is a target and no leap is in progress,
        /// the target is not a wall or fort, and the hero is running or standing. The target must
        /// also be in skill range, be a character that is not itself mid-leap, and pass the skill
        /// manager's check.
        /// </summary>
        bool CanSkillJump()
        {
            if (m_target == null)
            {
                return false;
            }

            if (m_bJump || m_bUp)
            {
                return false;
            }

            if (m_target is GameLogic.ConcretEntity.Building.Wall.CSWall || m_target is GameLogic.ConcretEntity.Building.Fort.CSFort)
            {
                return false;
            }

            if (!(m_character.IsPlaying(EActionState.eAS_Run01) || m_character.IsPlaying(EActionState.eAS_Stand01)))
            {
                return false;
            }

            // Straight-line distance against skill range plus both radii.
            if (Vector3.Distance(m_character.f_position, m_target.f_position) > m_SkillOneCfg.f_fSkillRange + m_character.f_fRadius + m_target.f_fRadius)
            {
                return false;
            }

            CSCharacter typeCharacter = m_target as CSCharacter;
            CSSwallowAI ai=null;
            if (typeCharacter != null)
            {
                ai = typeCharacter.f_AI as CSSwallowAI;
            }
            else
            {
                // Non-character targets are rejected; this also guarantees the CSCharacter cast in
                // SetJumpEndPos succeeds.
                return false;
            }

            // Avoids leaping at another leaper that is already in the air.
            if (ai != null && ai.f_bJump == true)
            {
                return false;
            }

            if(CSHeroSkillMgr.CheckPlaySkill(m_sSkillName,m_character,m_target,"")==false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ends the leap: clearing m_bJump hands control back to the base update, and movement and
        /// RVO are re-enabled.
        /// </summary>
        void OnTickDown()
        {
            m_bJump = false;

            m_character.DoResumeMove();

            m_character.SetRvoControllerActive(true);

            Scene.BattleScene.CSBattleMgr.f_instance.UnRegisterTick(m_tickDown);

            m_tickDown = null;
        }

        /// <summary>
        /// Starts the airborne phase. The one-shot tick is unregistered first. Normal movement and
        /// RVO are turned off so they do not fight the hand-set positions, and the fall flags and
        /// phase clock are reset.
        /// </summary>
        void OnTickUp()
        {
            Scene.BattleScene.CSBattleMgr.f_instance.UnRegisterTick(m_tickJumpUp);

            m_tickJumpUp = null;

            m_bUp = false;

            m_bJump = true;

            m_character.DoStopMove();

            m_character.SetRvoControllerActive(false);

            m_bDown = false;

            m_bDownEnd = false;

            m_fJumpStartTime = Time.time;

            m_character.PlayAni(EActionState.eAS_Jump, false);
        }

        void SetParabolic()
        {
           // The direction is normalized before y is zeroed, so it is flat but not unit length
           // when the two heights differ.
           m_JumpDir = (m_target.f_position - m_character.f_position).normalized;

           m_JumpDir.y = 0f;

           m_vecStartPos = m_character.f_position;

           Vector3 vecPos = SetJumpEndPos();

           float sX = (vecPos.x - m_vecStartPos.x);

           float sZ = (vecPos.z - m_vecStartPos.z);

           // Horizontal speed covers the distance in the rise time; e.g. 3 units in 0.4 s is 7.5
           // units per second.
           m_fSpeedX = sX / m_fJumpUpTime;

           m_fSpeedZ = sZ / m_fJumpUpTime;

           m_fK = -(2 * m_fJumpHeight / (m_fJumpUpTime * m_fJumpUpTime));

           // vy = -k*T makes the vertical velocity reach zero at T, i.e. the apex.
           m_fSpeedY = -m_fK * m_fJumpUpTime;
        }

        /// <summary>
        /// Chooses the landing point in front of the target along the jump direction: one radius
        /// sum back if the target is attacking, two if not. If the battle distance is 1 or less,
        /// the landing point is the hero's own position. Example: radii 0.5 each, target at x 10,
        /// direction +x gives x 9 or x 8.
        /// </summary>
        Vector3 SetJumpEndPos()
        {
            Vector3 vecPos;

            Fight.Sufferer.CSBaseSufferer sufferer = m_target;

            float distance = sufferer.GetBattleDistance(m_character.f_position, m_character.f_fRadius);

            if (distance > 1)
            {
                if ((m_target as CSCharacter).f_bIsAttacking)
                {
                    vecPos = m_target.f_position - (m_target.f_fRadius + m_character.f_fRadius) * m_JumpDir;
                }
                else
                {
                    vecPos = m_target.f_position - (m_target.f_fRadius + m_character.f_fRadius) * m_JumpDir * 2;
                }
            }
            else
            {
                vecPos = m_character.f_position;
            }

            return vecPos;
        }

        /// <summary>
        /// If the hero dies mid-leap, movement and RVO are restored as OnTickDown would do.
        /// </summary>
        public override void OnDie()
        {
            base.OnDie();
            if (m_bJump)
            {
                m_bJump = false;
                m_character.DoResumeMove();
                m_character.SetRvoControllerActive(true);
            }
        }

        /// <summary>
        /// Hits every floor member of the enemy team within 2.5 plus both radii of the landing
        /// point. Characters that pass the debuff check take the skill damage tagged "眩晕". All
        /// others in range take untagged damage, and characters among them also show the "Miss"
        /// effect on their title object.
        /// </summary>
        void SetAroundTargetVertigo()
        {
            List<Fight.Sufferer.CSBaseSufferer> members = m_character.f_enemyTeam.f_lstFloorMembers;

            for (int i = 0; i < members.Count; ++i)
            {
                Fight.Sufferer.CSBaseSufferer sufferer = members[i];

                if ((sufferer.f_position - m_character.f_position).magnitude <= 2.5f + sufferer.f_fRadius + m_character.f_fRadius)
                {
                    
                    CSCharacter target = sufferer as CSCharacter;

                    if (target != null)
                    {
                        // The attacker level is the hero's skill level on the player side and the
                        // character level otherwise.
                        if (CSHeroSkillMgr.CheckCanAddDebuff(m_sSkillName, 
                            m_character.f_bIsPlayer ? InitData.CSHeroSkillData.GetSkillLevel(m_character.f_sSkillName) : m_character.f_uLevel,
                            target.f_uLevel))
                        {
                            sufferer.f_Property.Damage(m_attacker, m_fSkillHurtValue, Vector3.zero, Vector3.zero, false, "眩晕");
                            // The continue keeps a debuffed target from also taking the plain
                            // damage below.
                            continue;
                        }
                    }

                    if (target != null)
                    {
                        Fight.MagicEffect.CSEffectControler.CreateParticleEffect("Miss", Vector3.zero, 3, 1, true, target.f_goTitle);
                    }

                    sufferer.f_Property.Damage(m_attacker, m_fSkillHurtValue, Vector3.zero, Vector3.zero, false," ");
                }
            }
        }

        /// <summary>
        /// Read by other leapers in CanSkillJump so they do not target a character already in the
        /// air.
        /// </summary>
        public bool f_bJump
        {
            get
            {
                return m_bJump;
            }
        }
    }
}
