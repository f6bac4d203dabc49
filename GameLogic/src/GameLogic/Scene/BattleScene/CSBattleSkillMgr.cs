using System.Collections.Generic;

namespace GameLogic.Scene.BattleScene
{
    /// <summary>
    /// The hero skills the player casts in a battle: each cast goes to the hero on the field and
    /// is counted; the counts are settled and cleared when the battle ends or is left.
    /// </summary>
    class CSBattleSkillMgr
    {
        private static CSBattleSkillMgr ms_instance;

        //技能名 - 本场释放次数
        private Dictionary<string, int> m_dicSkillCount = new Dictionary<string, int>();

        public void InitBattleSkill()
        {
            m_dicSkillCount.Clear();
        }

        /// <summary>
        /// False when the battle is over or the hero is not on the field.
        /// </summary>
        public bool DoPassiveSkill(string sSkillName, string sHeroName)
        {
            if (CSBattleMgr.f_instance == null || CSBattleMgr.f_instance.f_bGameOver)
            {
                return false;
            }
            if (!CSBattleMgr.f_instance.DoPassiveSkill(sSkillName, sHeroName))
            {
                return false;
            }
            int uCount;
            m_dicSkillCount.TryGetValue(sSkillName, out uCount);
            m_dicSkillCount[sSkillName] = uCount + 1;
            return true;
        }

        /// <summary>
        /// 技能结算：清除本场的技能记录
        /// </summary>
        public void SkillAccounts()
        {
            m_dicSkillCount.Clear();
        }

        public static CSBattleSkillMgr f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSBattleSkillMgr();
                }
                return ms_instance;
            }
        }
    }
}
