/*
 * Silences every character on the caster's enemy team, then registers a battle tick that lifts the
 * silence after a configured time. Each enemy in the sky, floor and under member lists is
 * considered, and only CSCharacter members pass CheckCanAddDebuff or show "Miss". Casting again
 * before the timer fires cancels the pending release and starts a new one. Release clears the flag
 * on all current enemy characters without a check.
 */
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Sufferer;
using GameLogic.Config;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.MagicEffect;
using GameEngine.Tick;
using GameEngine;
using GameLogic.InitData;

namespace GameLogic.Fight.MagicOp
{
    class CSSilencingAllMOP : CSDoMOP
    {
        /// <summary>
        /// Read from config once when the operation is constructed and passed to RegisterTick as
        /// the interval.
        /// </summary>
        int m_fSilenceTime = 0;
        CSTick m_tickReleaseSilence;
        CSTeam m_enemyTeam;

        public CSSilencingAllMOP()
        {
            m_fSilenceTime = CSBattleValueCfg.GetData("冰龙沉默持续时间").f_uNum;
        }
        
        public override void Do(UnityEngine.GameObject MagicEffectObject)
        {
            CSCharacter object_ = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            CSEffectControler.CreateParticleEffect("ChenMo", object_.f_goTitle.transform.position, 2f, 1f, false, null, default(UnityEngine.Quaternion), false, false, true, true);
            m_enemyTeam = object_.f_enemyTeam;

            // Keeps at most one pending release per instance. A new cast restarts the wait instead
            // of adding a second timer.
            if (m_tickReleaseSilence != null)
            {
                CSBattleMgr.f_instance.UnRegisterTick(m_tickReleaseSilence);
                m_tickReleaseSilence = null;
            }

            // The caster is passed along so each enemy's debuff check can use its skill and level.
            DoSilenceOrNot(true, object_);

            m_tickReleaseSilence = CSBattleMgr.f_instance.RegisterTick(OnReleaseSilence, m_fSilenceTime);
        }
        
        /// <summary>
        /// Applying needs a non-null character for the level check. Removing ignores it, which is
        /// why release passes null.
        /// </summary>
        private void DoSilenceOrNot(CSBaseSufferer target, bool bSilence, CSCharacter character = null)
        {
            if (target is CSCharacter)//Buff或Debuff
            {
                CSCharacter cbeSuffer = (CSCharacter)target;

                if (bSilence)//添加是debuff
                {
                    if (CSHeroSkillMgr.CheckCanAddDebuff(character.f_sSkillName, character.f_bIsPlayer ? CSHeroSkillData.GetSkillLevel(character.f_sSkillName) : character.f_uLevel, cbeSuffer.f_uLevel))
                    {
                        cbeSuffer.f_bIsSilenced = bSilence;
                    }
                    else
                    {
                        CSEffectControler.CreateParticleEffect("Miss", UnityEngine.Vector3.zero, 3f, 1f, true, cbeSuffer.f_goTitle, default(UnityEngine.Quaternion), false, false, false, true);
                    }
                }
                else//移除
                {
                    cbeSuffer.f_bIsSilenced = bSilence;
                }
            }       
        }

        /// <summary>
        /// Walks the sky, floor and under member lists of the enemy team saved by the latest Do
        /// call.
        /// </summary>
        private void DoSilenceOrNot(bool bSilence, CSCharacter character = null)//解除Debuff不需要判断
        {
            for (int i = 0; i < m_enemyTeam.f_lstSkyMembers.Count; ++i)
            {
                CSBaseSufferer battler = m_enemyTeam.f_lstSkyMembers[i];
                DoSilenceOrNot(battler,bSilence,character);
            }

            for (int i = 0; i < m_enemyTeam.f_lstFloorMembers.Count; ++i)
            {
                CSBaseSufferer battler = m_enemyTeam.f_lstFloorMembers[i];
                DoSilenceOrNot(battler, bSilence, character);
            }

            for (int i = 0; i < m_enemyTeam.f_lstUnderMembers.Count; ++i)
            {
                CSBaseSufferer battler = m_enemyTeam.f_lstUnderMembers[i];
                DoSilenceOrNot(battler, bSilence, character);
            }
        }

        private void OnReleaseSilence()
        {
            // The null check makes a callback arriving after cancellation do nothing.
            // Unregistering right after the release keeps it from firing again.
            if (m_tickReleaseSilence != null)
            {
                this.DoSilenceOrNot(false, null);

                CSBattleMgr.f_instance.UnRegisterTick(m_tickReleaseSilence);
                m_tickReleaseSilence = null;
            }
        }
    }
}
