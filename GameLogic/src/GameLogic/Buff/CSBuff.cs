using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;

namespace GameLogic.Buff
{
    /// <summary>
    /// Battle buffs, made once per battle by CSTeam.InitBuff. "狂暴" (owned through the account's
    /// tech) starts when the player's fort HP falls to the tech's percentage and ends when it
    /// rises above it. "加速" speeds up the player's soldiers and "加速敌" the enemy's, by the buff
    /// table's value, once the morale burst fires.
    /// </summary>
    class CSBuff
    {
        private static Dictionary<string, CSBuff> ms_dicBuff = new Dictionary<string, CSBuff>();

        private bool m_bActive = false;

        /// <summary>
        /// A new battle replaces the buff of the same name, so it starts inactive again. Every
        /// buff is made by the player's team; its name says which side it acts on.
        /// </summary>
        public static void CreateBuff(string sName, bool bIsPlayer)
        {
            ms_dicBuff[sName] = new CSBuff();
        }

        /// <summary>
        /// Applies a speed buff to every soldier of its side and to the ones spawned later. A team
        /// under a manual speed scale (f_bCanAddSpeedBuff false) is left alone.
        /// </summary>
        public static void SetSoldierSpeed(string sName)
        {
            CSBuff buff;
            if (!ms_dicBuff.TryGetValue(sName, out buff) || buff.m_bActive)
            {
                return;
            }
            CSTeam team = sName == "加速敌" ? CSBattleMgr.f_instance.f_enemyTeam : CSBattleMgr.f_instance.f_playerTeam;
            if (team == null || !team.f_bCanAddSpeedBuff)
            {
                return;
            }
            buff.m_bActive = true;

            float fScale = CSBuffCfg.GetData(sName).f_fValue;
            SetSpeedScale(team.f_lstFloorMembers, fScale);
            SetSpeedScale(team.f_lstSkyMembers, fScale);
            team.f_fAttackSpeedScale = fScale;
            team.f_fMoveSpeedScale = fScale;
        }

        private static void SetSpeedScale(List<CSBaseSufferer> lstMembers, float fScale)
        {
            for (int i = 0; i < lstMembers.Count; i++)
            {
                CSCharacter character = lstMembers[i] as CSCharacter;
                if (character != null && !character.f_bIsDie)
                {
                    character.SetMoveSpeedScale(fScale);
                    character.SetAttackCDScale(fScale);
                }
            }
        }

        /// <summary>
        /// Player fort HP in percent. The berserk threshold is the value of the owned "狂暴" tech,
        /// e.g. 30 starts berserk at 30% HP or less.
        /// </summary>
        public static void SetHpValue(int uCurPercentage)
        {
            CSBuff buff;
            if (!ms_dicBuff.TryGetValue("狂暴", out buff) || !SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("狂暴"))
            {
                return;
            }
            float fThreshold = CSTechnologyCfg.GetData(SCR_AccountDataMgr.f_dicUserFinalOwn["狂暴"]).f_fValue;
            bool bBerserk = uCurPercentage > 0 && uCurPercentage <= fThreshold;
            if (bBerserk && !buff.m_bActive)
            {
                buff.m_bActive = true;
                CSDll2Unity.BerserkBuffBegin();
            }
            else if (!bBerserk && buff.m_bActive)
            {
                buff.m_bActive = false;
                CSDll2Unity.BerserkBuffEnd();
            }
        }
    }
}
