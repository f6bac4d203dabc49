/*
 * Launches a shock wave using the "飞机横向冲击波" config from the battler toward its target's enemy
 * team.
 */
using GameLogic.Fight.Sufferer;
using UnityEngine;
using GameLogic.ConcretEntity.Character;
using GameLogic.InitData;
using GameLogic.Fight.Magic;
using GameLogic.Config;
using GameLogic.Fight.Attacker;

namespace GameLogic.Fight.MagicOp.MOP
{
    //朝目标最近位置发射一道冲击波
    class CSPlaneVerticalShockWaveMOP : CSFunctionMagicOp
    {
        CSBaseSufferer m_battler;
        public override void Do(CSBaseSufferer battler)
        {
            m_battler = battler;

            CSCharacter attacker = m_battler as CSCharacter;
            // The config is read before the guard, so it is looked up even when the operation then
            // returns early.
            CSShockWaveMagicCfg data = CSShockWaveMagicCfg.GetData("飞机横向冲击波");
            if (attacker == null || attacker.f_bIsDie || attacker.f_target == null)
            {
                return;
            }
            
            // Both points are taken on the y=0 plane. Since vPos + dir equals vPos2, the wave
            // starts at the target's nearest point and heads along the attacker-to-target
            // direction. For example, an attacker at (0,5,0) with a nearest point (3,0,4) starts
            // at (3,0,4) heading (0.6,0,0.8).
            Vector3 vPos = new Vector3(attacker.f_position.x, 0, attacker.f_position.z);
            Vector3 vPos2 = attacker.f_target.GetNearestPos(vPos);
            Vector3 dir = vPos2 - vPos;
            vPos = vPos + dir;
            new CSShockWaveMagic(battler as CSBaseAttacker, vPos, dir.normalized, battler.f_enemyTeam, data, true, false, 0);
        }
    }
}
