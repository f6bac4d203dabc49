/*
 * Computes and holds a wall's hit points, levels and HP-bar updates. InitProperty builds the
 * maximum HP in stages. It starts from the scene's fort HP times a level multiplier, applies a
 * percentage taken from config or from the player's account technology, and then adds any
 * counsellor bonuses. It finishes by setting current HP to that maximum and pushing both values to
 * the wall. After that, the base class's Damage path lowers the HP and calls OnDamageEnd, which
 * refreshes the wall's HP display.
 */
using System;
using System.Linq;

using GameLogic.Fight.Sufferer;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Item.Counsellor;

namespace GameLogic.ConcretEntity.Building.Wall
{
	/// <summary>
	/// 围墙属性
	/// </summary>
	class CSWallProperty : CSBaseSuffererProperty
	{
        private CSWall m_wall;
        /// <summary>
        /// 最高等级
        /// </summary>
        private int m_uMaxLevel;
        /// <summary>
        /// 当前等级
        /// </summary>
        private int m_uCurLevel;

        public CSWallProperty(CSWall wall)
            : base(wall)
        {
            m_wall = wall;
        }

        public void InitProperty(CSTeam team)
        {
            // The config key is chosen by the team's player flag, while the branches below use the
            // wall's own f_bIsPlayer flag.
            string f_sSelfname = team.f_bIsPlayer? "围墙占基地血量" : "敌方围墙占基地血量";
            // The value is a percentage of the fort HP: it is divided by 100 when the maximum is
            // computed.
            float fBloodpercent = CSBattleValueCfg.GetData(f_sSelfname).f_fNum;
            float fFortHp = 100;
            CSBattlefieldSceneCfg sceneCfg = CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId);
            if (m_wall.f_bIsPlayer)
            {
                // Player walls scale with the account level, not with a wall level, so the
                // m_uCurLevel field plays no part here.
                fFortHp = sceneCfg.f_fPlayerFortHP * CSBuildingLevelPropertyCfg.GetData(CSUserData.f_uLevel).f_fHp;//策划说，玩家不要升级，读玩家等级
            }
            else
            {
                fFortHp = sceneCfg.f_fEnemyFortHP * CSBuildingLevelPropertyCfg.GetData(sceneCfg.f_uMonsterLevel).f_fHp;
            }
            int i = 1;
            // Keys are probed as "围墙血量1", "围墙血量2" and so on, stopping at the first missing index,
            // and only for player walls. Each hit overwrites the percentage, so the last
            // consecutive key wins. For example, if keys 1 and 2 exist but 3 does not, the
            // technology named by key 2 supplies the value.
            while(SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("围墙血量"+ i.ToString()) && m_wall.f_bIsPlayer)
            {
                string technologyName = SCR_AccountDataMgr.f_dicUserFinalOwn["围墙血量" + i.ToString()];
                fBloodpercent = CSTechnologyCfg.GetData(technologyName).f_fValue;//基地现在改为养成技能提升血量
                i++;
            }
            // Example: a fort HP of 2000 and a percentage of 30 give 2000 × 30 / 100 = 600.
            m_fMaxHP = (fFortHp) * (fBloodpercent) / 100f;

            // On the "test" field, the whole calculation above is replaced by the fixed HP from
            // the building config. Counsellor bonuses below still apply on top of it.
            if (CSSceneMgr.f_sCurFieldId == "test")
            {
                m_fCurHP = Config.CSBuildingCfg.GetData("围墙").f_fHP;
                m_fMaxHP = m_fCurHP;
            }

            // Each counsellor entry whose skill name contains "围墙" multiplies the running maximum
            // by (1 + number), so bonuses compound. For example, 600 with two entries of 0.1
            // becomes 660 and then 726.
            if (CSCounsellor._sOnBattleCounsellorName != null && m_wall.f_bIsPlayer)
            {
                CSCounsellorCfg cfg = CSCounsellorCfg.GetData(CSCounsellor._sOnBattleCounsellorName);
                for (int j = 0; j < cfg.addInfoNum; j++)
                {
                    string skillName;
                    string addSkillType;
                    float number;
                    cfg.GetASkillAddInfo(j, out skillName, out addSkillType, out number);
                    if (skillName.Contains("围墙"))
                    {
                        m_fMaxHP += (m_fMaxHP * number);
                    }
                }
            }
            // The wall starts at full health; the true flag marks this as the initial refresh,
            // while OnDamageEnd passes false.
            m_fCurHP = m_fMaxHP;
            m_wall.RefreshHP(m_fCurHP, m_fMaxHP, true);
        }

        /// <summary>
        /// The base class calls this after every applied hit and from ChangeMaxHp, once HP has
        /// already been clamped to the maximum.
        /// </summary>
        protected override void OnDamageEnd()
        {
            m_wall.RefreshHP(m_fCurHP, m_fMaxHP, false);
            m_wall.SufferShowHpBar();
        }

        #region property

        public int f_uMaxLevel
        {
            get { return m_uMaxLevel; }
            set { m_uMaxLevel = value; }
        }
        public int f_uCurLevel
        {
            get { return m_uCurLevel; }
            set { m_uCurLevel = value; }
        }
        /// <summary>
        /// Setting HP through these properties does not refresh the wall's display. Use ChangeMaxHp
        /// when the bar must update.
        /// </summary>
        public float f_fMaxHP
        {
            get { return m_fMaxHP; }
            set { m_fMaxHP = value; }
        }
        public float f_fCurHP
        {
            get { return m_fCurHP; }
            set { m_fCurHP = value; }
        }
        #endregion
    }
}
