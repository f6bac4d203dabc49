using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config {
/// <summary>
/// Level ranges that map a hero's level to a skill stage.
/// </summary>
class CSHeroFightSkillStageCfg
{
    /// <summary>
    /// Carries across every row read. Each row's minimum is the previous row's maximum plus 1, except
    /// a hero's first row, which starts at 1, so row order in the file defines the ranges.
    /// </summary>
    private static int m_uLevel = 1;
    private static Dictionary<string, List<CSHeroFightSkillStageCfg>> m_dictTextData;
    private string m_sHeroName;
    private int m_uStage;
    private int m_uMinLevel;
    private int m_uMaxLevel;

    static CSHeroFightSkillStageCfg() {
        m_dictTextData = new Dictionary<string, List<CSHeroFightSkillStageCfg>>();
        Load("Fight/Skill/HeroFightSkillStageCfg");
    }

    public static void Load(string fileName) {
        List<Dictionary<string, string>> list_dict = CSCfgLoad.LoadTxtData(fileName);
        // ignore table head
        for (int i = 1; i < list_dict.Count; i++) {
            CSHeroFightSkillStageCfg cCfg = new CSHeroFightSkillStageCfg();
            cCfg.m_sHeroName = list_dict[i]["英雄名"];
            cCfg.m_uStage = int.Parse(list_dict[i]["阶段"]);
            // The first row of each hero starts at level 1.
            cCfg.m_uMinLevel = m_dictTextData.ContainsKey(cCfg.m_sHeroName) ? m_uLevel : 1;
            cCfg.m_uMaxLevel = int.Parse(list_dict[i]["最大等级"]);

            if (!m_dictTextData.ContainsKey(cCfg.m_sHeroName)) {
                m_dictTextData[cCfg.m_sHeroName] = new List<CSHeroFightSkillStageCfg>();
            }

            m_dictTextData[cCfg.m_sHeroName].Add(cCfg);
            m_uLevel = cCfg.m_uMaxLevel + 1;
        }
    }

    /// <summary>
    /// Returns the first stage whose range contains the level. It returns 0 for an unknown hero or
    /// a level outside every range.
    /// </summary>
    public static int GetStage(string sHeroName, int uLevel) {
        int uStage = 0;
        if (m_dictTextData.ContainsKey(sHeroName)) {
            for (int i = 0; i < m_dictTextData[sHeroName].Count; i++) {
                if ((uLevel >= m_dictTextData[sHeroName][i].m_uMinLevel) && (uLevel <= m_dictTextData[sHeroName][i].m_uMaxLevel)) {
                    uStage = m_dictTextData[sHeroName][i].m_uStage;
                    break;
                }
            }
        }
        return uStage;
    }
}
}
