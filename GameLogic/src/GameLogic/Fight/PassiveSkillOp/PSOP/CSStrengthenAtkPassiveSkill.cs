/*
 * Doubles a character's ATK for ten seconds and attaches a body effect to its model. The
 * constructor saves the old ATK, doubles it, registers and starts the clock. OnUpdate adds elapsed
 * time, and at ten seconds it takes the saved amount back off, destroys the effect, unregisters
 * and clears the owner's skilling flag. If the character dies first, it unregisters, destroys the
 * effect and clears the flag without changing ATK. A battler that is not a CSCharacter is never
 * registered.
 */
using UnityEngine;
using GameEngine.TimeMgr;
using GameLogic.AI;
using GameLogic.Buff;
using GameLogic.Common;
using GameLogic.Framework;
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Sufferer;
using GameLogic.Fight.MagicEffect;
using GameLogic.Scene.BattleScene.Update;
using GameLogic.ConcretEntity.Character;
using GameLogic.Config;
using GameLogic.Config.PassiveSkill;

namespace GameLogic.Fight.PassiveSkillOp.PSOP
{
    class CSStrengthenAtkPassiveSkill : IUpdateObserver
    {
       
        //技能时间统计
        private CSTimeCheckPoint m_timeCheckPoint;
        //速度加速时间
        private float m_fTimes;
        //技能影响前的攻击
        private float m_fOldAtk;
        //玩家
        private CSBaseSufferer m_battler;
        //体表特效
        private GameObject m_goFx;

        private CSFunctionPassiveSkillOp m_csPassiveSkillOp;
        public CSStrengthenAtkPassiveSkill(CSBaseSufferer battler,CSFunctionPassiveSkillOp passiveSkillOp)
        {
          
            m_battler = battler;
            m_csPassiveSkillOp = passiveSkillOp;
            CSCharacter cha = m_battler as CSCharacter;
            if (cha != null)
            {

                m_fTimes = 0;
                // The attack before the boost is kept so the same amount can be taken back off
                // later.
                m_fOldAtk = cha.ATK;
                //攻击力增加
                cha.ATK = cha.ATK * 2;

                CSUpdateMgr.RegisterUpdate(this);

                m_timeCheckPoint = new CSTimeCheckPoint();

                //体表特效
                m_goFx = CSPrefabMgr.CreateGameObject("PressiveSkillFx");
                // Parenting to the model makes the effect follow it, and a local zero position
                // with unit scale puts it at the model's origin.
                m_goFx.transform.parent = cha.f_goRVOModel.transform;
                m_goFx.transform.localPosition = Vector3.zero;
                m_goFx.transform.localScale = Vector3.one;
            }
        }

        public  void OnUpdate()
        {
            CSCharacter cha = m_battler as CSCharacter;
            if (cha != null && cha.f_bIsDie == false)
            {
                // The boost lasts 10 seconds of measured time.
                if (m_fTimes >= 10f)
                {
                    m_fTimes = 0f;
                    //攻击力改变
                    cha.ATK -= m_fOldAtk;
                    if (m_goFx != null)
                    {
                        GameObject.Destroy(m_goFx);
                    }

                    CSUpdateMgr.UnRegisterUpdate(this);
                    m_csPassiveSkillOp.f_bIsSkilling = false;
                    return;
                }
                // Elapsed time is read before the checkpoint resets, so the first frame counts
                // from construction.
                m_fTimes += m_timeCheckPoint.GetElapse();
                m_timeCheckPoint.SetCheckPoint();
            }
            else if (cha.f_bIsDie)
            {
                m_fTimes = 0f;

                CSUpdateMgr.UnRegisterUpdate(this);
                m_csPassiveSkillOp.f_bIsSkilling = false;
                if (m_goFx != null)
                {
                    GameObject.Destroy(m_goFx);
                }
            }
        }
    }
}
