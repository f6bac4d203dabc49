using UnityEngine;
using GameLogic.Config;
using GameLogic.ConcretEntity.Monster;
using GameLogic.Fight.Magic;
using GameLogic.Fight.Sufferer;

namespace GameLogic.Fight.MagicOp.MOP
{
    /// <summary>
    /// Boss纵向冲击波: the boss fires a laser from above itself down to the ground in front of it,
    /// which then sweeps toward the enemy side.
    /// </summary>
    internal class CSBossVerticalShockWaveMOP : CSFunctionMagicOp
    {
        public override void Do(CSBaseSufferer battler)
        {
            CSMonster boss = battler as CSMonster;
            if (boss == null || boss.f_bIsDie)
            {
                return;
            }
            CSShockWaveMagicCfg cfg = CSShockWaveMagicCfg.GetData("Boss纵向冲击波");
            // The enemy side lies toward +x for the player's boss and toward -x otherwise.
            Vector3 vecDir = boss.f_bIsPlayer ? Vector3.right : Vector3.left;
            Vector3 vecFirst = boss.f_position + Vector3.up * boss.f_fHeight;
            Vector3 vecSecond = new Vector3(boss.f_position.x, 0, boss.f_position.z) + vecDir * boss.f_fRadius;
            new CSLaserShockWaveMagic(boss).DoMagic(vecFirst, vecSecond, vecDir, battler.f_enemyTeam, cfg);
        }
    }
}
