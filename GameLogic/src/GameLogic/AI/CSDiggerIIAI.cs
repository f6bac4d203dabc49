/*
 * Runs a one-time birth sequence on the first update: it stops the AI, plays the birth animation,
 * moves nearby enemy ground units and schedules a tick that resumes the AI shortly before the clip
 * ends. After that, each update refreshes the time checkpoint and defers to the base AI.
 */
using GameLogic.Config;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using UnityEngine;
using GameEngine.TimeMgr;
using GameEngine.Tick;

namespace GameLogic.AI
{
    /// <summary>
    /// 矿工2号AI
    /// </summary>
    internal class CSDiggerIIAI : CSBaseAttackerAI
    {
        CSCharacter m_character;
        CSTick m_tick;

        CSTimeCheckPoint m_timeCheckPoint;

        /// <summary>
        /// Allows the birth sequence to run once; the first update clears it.
        /// </summary>
        bool m_bCanBirth;
        public CSDiggerIIAI(CSBaseAttacker attacker)
            : base(attacker)
        {
            m_bIsDiggerII = true;
            m_character = attacker as CSCharacter;//实例化一个角色指针
            m_timeCheckPoint = new CSTimeCheckPoint();
            m_bCanBirth = true;
        }


        public override void OnUpdate()
        {
            if (m_bCanBirth)
            {
                //关闭Ai
                m_character.StopAI();

                //播送召唤动画
                m_character.PlayAnimation(EActionState.eAS_Birth, false);

                float birthTime = m_character.GetClipLength(EActionState.eAS_Birth);                

                // The delay is the birth clip length in milliseconds minus 100. For example, a 1.5
                // second clip gives 1400 ms, so the AI resumes slightly before the animation
                // finishes.
                m_tick = CSBattleMgr.f_instance.RegisterTick(new TickDelegate(OnTickBirth), (int)(birthTime*1000) - 100);

                m_bCanBirth = false;

                CheckHurtMove();
            }

            m_timeCheckPoint.SetCheckPoint();
            base.OnUpdate();
        }

        /// <summary>
        /// 检测碰撞顶飞小兵
        /// </summary>
        private void CheckHurtMove()
        {
            if (m_character == null)
                return;
            if (m_character.f_bIsDie)
                return;
            CSTeam oEnemyTeam = m_character.f_enemyTeam;

            //地面单位
            System.Collections.Generic.List<CSBaseSufferer> soldiers = oEnemyTeam.f_lstFloorMembers;
            // Each living enemy ground unit within 3 of this character is passed to SetMove with
            // this character as the source.
            for (int i = 0; i < soldiers.Count; i++)
            {
                if (soldiers[i] != null && soldiers[i].f_bIsDie == false)
                {
                    CSCharacter target = soldiers[i] as CSCharacter;

                    if(target == null)
                        return;
                    float dis = Vector3.Distance(m_character.f_position, target.f_position);
                    if (dis < 3f)
                    {
                        target.SetMove(m_character, 5, 1);
                    }
                }
            }
        }

        public void OnTickBirth()
        {
            // The tick unregisters itself so it fires once. The AI then resumes, and the
            // checkpoint is reset so the next elapsed time is measured from the resume.
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
            m_tick = null;

            m_character.ResumeAI(true);
            
            m_timeCheckPoint.SetCheckPoint();
        }
    }
}
