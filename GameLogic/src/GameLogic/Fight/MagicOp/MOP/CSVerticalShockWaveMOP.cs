using UnityEngine;
using GameLogic.Config;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Magic;
using GameLogic.Fight.Sufferer;

namespace GameLogic.Fight.MagicOp.MOP
{
    /// <summary>
    /// 英雄纵向冲击波: one shock wave from the caster straight toward the enemy side, along its
    /// fort's facing, hitting the enemy's ground units.
    /// </summary>
    internal class CSVerticalShockWaveMOP : CSFunctionMagicOp
    {
        public override void Do(CSBaseSufferer battler)
        {
            if (battler == null || battler.f_bIsDie || battler.f_ownTeam.f_fort == null)
            {
                return;
            }
            CSShockWaveMagicCfg cfg = CSShockWaveMagicCfg.GetData("英雄纵向冲击波");
            Vector3 vecDir = battler.f_ownTeam.f_fort.f_vecFortDir;
            vecDir.y = 0;
            Vector3 vecStart = new Vector3(battler.f_position.x, 0, battler.f_position.z);
            new CSShockWaveMagic(battler as CSBaseAttacker, vecStart, vecDir.normalized, battler.f_enemyTeam, cfg, true, false, 0);
        }
    }
}
