/*
 * Loads the gold needed per skill level from Fight/Skill/UpgradeHeroSkillMoneyCfg into a static
 * dictionary keyed by level. GetMoney looks up a cost after shifting the level by the skill index.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config {
class CSUpgradeHeroSkillMoneyCfg
{
    private int m_uSkillLevel;

    private int m_uNeedMoney;

    private static Dictionary<int, CSUpgradeHeroSkillMoneyCfg> m_dictTextData;
    static CSUpgradeHeroSkillMoneyCfg() {
        m_dictTextData = new Dictionary<int, CSUpgradeHeroSkillMoneyCfg>();
        Load("Fight/Skill/UpgradeHeroSkillMoneyCfg");
    }

    public static void Load(string fileName) {
        List<Dictionary<string, string>> list_dict = CSCfgLoad.LoadTxtData(fileName);
        // ignore table head
        for (int i = 1; i < list_dict.Count; i++) {
            CSUpgradeHeroSkillMoneyCfg cCfg = new CSUpgradeHeroSkillMoneyCfg();
            cCfg.m_uSkillLevel = int.Parse(list_dict[i]["技能等级"]);
            cCfg.m_uNeedMoney = int.Parse(list_dict[i]["需要金币"]);

            m_dictTextData[cCfg.m_uSkillLevel] = cCfg;
        }
    }

    public int f_uNeedMoney
    {
        get{
            return m_uNeedMoney;
        }
    }

    /// <summary>
    /// Index 3 adds 20 and index 4 adds 40 to the level, and any other index uses the level as is.
    /// Example: level 5 at index 4 reads row 45. A key with no row returns 0.
    /// </summary>
    public static int GetMoney(int uLevel, int uIndex) {
        int level = uLevel;
        if (uIndex == 3)
            level = level + 20;
        else if (uIndex == 4) {
            level = level + 40;
        }

        if (m_dictTextData.ContainsKey(level))
            return m_dictTextData[level].m_uNeedMoney;

        return 0;
    }
}
}
