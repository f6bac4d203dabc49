/*
 * Moves a character in a straight line at a fixed speed of 50 toward a final position, timed with
 * real time so a changed time scale does not slow it. In income mode the character goes to the
 * given position and is then hidden below the ground. Otherwise it is first placed above the own
 * fort's top and sent to a point near the fort, and on arrival it lands with an effect and stands.
 * Movement stops when the character is within 0.5 of the target or when the expected travel time
 * has passed.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Magic;
using GameLogic.Fight.MagicEffect;
using GameLogic.Fight.MagicOp;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Update;
using UnityEngine;
using GameEngine.Tick;
using GameLogic.Config;
using GameLogic.Config.PassiveSkill;

namespace GameLogic.Fight.MagicOp.MOP
{
    class CSGankStopAIMOP : IUpdateObserver
    {
        CSCharacter  m_character;
        CSBaseSufferer m_battler;
        float m_fSpeed = 50;
        Vector3 m_vecFinalPos;
        Vector3 m_vecDir;
        float m_fMoveTime;
        float m_fStartTime;
        float m_fCurTime;
        /// <summary>
        /// 是否收信
        /// </summary>
        bool m_bIncome = false;

        public CSGankStopAIMOP(CSCharacter character, CSBaseSufferer battler, Vector3 vecFinalPos, bool bIncome)
        {
            // With no fort on the battler's team the constructor returns before registering, so
            // this object never moves anything.
            if (battler.f_ownTeam.f_fort == null) 
            {
                return;
            }
            m_vecFinalPos = vecFinalPos;
            if (!bIncome) 
            {
                // Start point: the fort top's position with fixed y 3.5 and z 3, and the x of the
                // requested final position.
                Vector3 vec = battler.f_ownTeam.f_vec3FortTopPos;
                vec.y = 3.5f;
                vec.z = 3;
                vec.x = m_vecFinalPos.x;
                character.f_position = vec;

                //策划配表看起来是兵营的，其实是兵战距离离兵营的距离
                CSPlayerAddSoldierCfg cfg = CSPlayerAddSoldierCfg.GetDataByIndex(1);
                // The int overload of Random.Range excludes the maximum, so the z jitter is a
                // whole number from -4 to 3.
                int z = UnityEngine.Random.Range(-4, 4);
                m_vecFinalPos = battler.f_ownTeam.f_fort.f_position + cfg.armsPos + new Vector3(0, 0, z);
            }
            m_bIncome = bIncome;
            
            var data = CSSoldierCfg.GetData(character.f_sModelName);

            m_character = character;
            m_battler = battler;
            m_fStartTime = Time.realtimeSinceStartup;
            m_fCurTime = m_fStartTime;
            Vector3 vecDis = this.m_vecFinalPos - character.f_position;
            m_vecDir = vecDis.normalized;
            // Expected travel time: a distance of 25 at speed 50 gives 0.5 seconds; this limit
            // ends the move even if the 0.5 distance check is never met.
            m_fMoveTime = vecDis.magnitude / this.m_fSpeed;

            CSUpdateMgr.RegisterUpdate(this);
        }

        public void OnUpdate()
        {
            float fTimeScale = Time.realtimeSinceStartup;
            // Steps by real time elapsed since the previous tick, so frame-rate changes alter the
            // step size but not the overall speed.
            this.m_character.f_position += m_vecDir * m_fSpeed * (fTimeScale - m_fCurTime);
            m_fCurTime = fTimeScale;

            // Either test ends the move, and the position is then snapped or hidden, so any
            // overshoot from the last step is removed.
            if ((this.m_vecFinalPos - this.m_character.f_position).magnitude < 0.5f || fTimeScale - this.m_fStartTime >= m_fMoveTime)
            {
                if (m_bIncome)
                {
                    m_character.f_position = new Vector3(0, -10, 0);//回城不显示
                }
                else 
                {
                    m_character.f_position = this.m_vecFinalPos;
                    CSEffectControler.CreateParticleEffect("HuiChengDown", m_character.f_position, 5, CSResSoldierScaleCfg.GetData(m_character.f_sModelName).modelScale);
                    
                    m_character.DoActionState(EActionState.eAS_Stand01);
                }

                CSUpdateMgr.UnRegisterUpdate(this);
                
            }
        }
    }
}
