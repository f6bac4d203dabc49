/*
 * Reads a text table of per-skill-level values into a static dictionary keyed by skill level and
 * exposes each row through read-only properties. The static constructor fills the table from a
 * fixed path on first use of the type, so callers only need GetData. Load writes into the same
 * shared dictionary. A later call therefore adds new levels and replaces existing ones rather than
 * starting over. Nothing outside Load changes a row once it is stored.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config {
/// <summary>
/// Skill attack and HP values per skill level, with per-skill percentage and flat increases and
/// combat-power values.
/// </summary>
class CSHeroFightSkillLevelPropertyCfg
{
    /// <summary>
    /// Shared by every caller and never cleared. Each key is the parsed skill level, not the row's
    /// position in the file.
    /// </summary>
    private static Dictionary<int, CSHeroFightSkillLevelPropertyCfg> m_dictTextData;
    /// <summary>
    /// Parsed with int.Parse, so a cell such as "3.0" throws even though the other columns accept
    /// decimals.
    /// </summary>
    private int m_uSkillLevel;//技能等级
    private float m_fSkillOneAtk;//技能1攻击
    private float m_fSkillTwoAtk;//技能2攻击
    private float m_fSkillThreeHp;//技能3生命
    private float m_fSkillFourAtk;//技能4攻击
    private float m_fSkillFourHp;//技能4生命
    /// <summary>
    /// The percentage and flat-increase columns are stored exactly as read. Any scaling of these
    /// values is left to the code that reads them.
    /// </summary>
    private float m_fSkillTwoUpValue;//二技能提升百分比
    private float m_fSkillThreeUpValue;//三技能提升百分比
    private float m_fSkillFourUpValue;//四技能提升百分比
    private float m_fSkillTwoAtkUpValue;//二技能提升攻击固定值
    private float m_fTwoHpUpValue;//二技能提升生命固定值
    private float m_fThreeAtkUpValue;//三技能提升攻击固定值
    private float m_fThreeHpUpValue;//三技能提升生命固定值
    private float m_fFourAtkUpValue;//四技能提升攻击固定值
    private float m_fFourHPUpValue;//四技能提升生命固定值
    private float m_fSkillLevelValue;//技能战斗力
    private float m_fFightSkillValueTwo;//二技能战斗力
    private float m_fFightSkillValueThree;//三技能战斗力
    private float m_fFightSkillValueFour;//四技能战斗力

    /// <summary>
    /// Every column below is parsed with float.Parse, so an empty cell throws during type
    /// initialisation.
    /// </summary>
    static CSHeroFightSkillLevelPropertyCfg() {
        // Must exist before Load runs, because Load only writes into it.
        m_dictTextData = new Dictionary<int, CSHeroFightSkillLevelPropertyCfg>();
        // Runs once, on first access to the type. A parse error here surfaces as a
        // TypeInitializationException and leaves the type unusable for the rest of the process.
        Load("Fight/Skill/HeroFightSkillPropertyCfg");
    }

    public static void Load(string fileName) {
        // Each entry maps a column header to that row's cell text. The first entry is skipped by
        // the loop below.
        List<Dictionary<string, string>> list_dict = CSCfgLoad.LoadTxtData(fileName);
        // ignore table head
        for (int i = 1; i < list_dict.Count; i++) {
            CSHeroFightSkillLevelPropertyCfg cCfg = new CSHeroFightSkillLevelPropertyCfg();
            // A header missing from a row makes the indexer throw KeyNotFoundException, which
            // aborts the whole load.
            cCfg.m_uSkillLevel = int.Parse(list_dict[i]["技能等级"]);
            // float.Parse uses the current culture, so the decimal separator in the file has to
            // match it.
            cCfg.m_fSkillOneAtk = float.Parse(list_dict[i]["技能1攻击"]);
            cCfg.m_fSkillTwoAtk = float.Parse(list_dict[i]["技能2攻击"]);
            cCfg.m_fSkillThreeHp = float.Parse(list_dict[i]["技能3生命"]);
            cCfg.m_fSkillFourAtk = float.Parse(list_dict[i]["技能4攻击"]);
            cCfg.m_fSkillFourHp = float.Parse(list_dict[i]["技能4生命"]);
            cCfg.m_fSkillTwoUpValue = float.Parse(list_dict[i]["二技能提升百分比"]);
            cCfg.m_fSkillTwoAtkUpValue = float.Parse(list_dict[i]["二技能提升攻击固定值"]);
            cCfg.m_fTwoHpUpValue = float.Parse(list_dict[i]["二技能提升生命固定值"]);
            cCfg.m_fSkillThreeUpValue = float.Parse(list_dict[i]["三技能提升百分比"]);
            cCfg.m_fThreeAtkUpValue = float.Parse(list_dict[i]["三技能提升攻击固定值"]);
            cCfg.m_fThreeHpUpValue = float.Parse(list_dict[i]["三技能提升生命固定值"]);
            cCfg.m_fSkillFourUpValue = float.Parse(list_dict[i]["四技能提升百分比"]);
            cCfg.m_fFourAtkUpValue = float.Parse(list_dict[i]["四技能提升攻击固定值"]);
            cCfg.m_fFourHPUpValue = float.Parse(list_dict[i]["四技能提升生命固定值"]);
            cCfg.m_fSkillLevelValue = float.Parse(list_dict[i]["技能战斗力"]);
            cCfg.m_fFightSkillValueTwo = float.Parse(list_dict[i]["二技能战斗力"]);
            cCfg.m_fFightSkillValueThree = float.Parse(list_dict[i]["三技能战斗力"]);
            cCfg.m_fFightSkillValueFour = float.Parse(list_dict[i]["四技能战斗力"]);

            // A repeated skill level keeps the last row.
            m_dictTextData[cCfg.m_uSkillLevel] = cCfg;
        }
    }

    /// <summary>
    /// Each property returns one stored column of the row without computing anything.
    /// </summary>
    public float f_fSkillLevelValue
    {
        get
        {
            return m_fSkillLevelValue;
        }
    }

    public float f_fSkillOneAtk
    {
        get
        {
            return m_fSkillOneAtk;
        }
    }

    public float f_fSkillTwoAtk
    {
        get
        {
            return m_fSkillTwoAtk;
        }
    }

    public float f_fSkillThreeHp
    {
        get
        {
            return m_fSkillThreeHp;
        }
    }

    public float f_fSkillFourAtk
    {
        get
        {
            return m_fSkillFourAtk;
        }
    }

    public float f_fSkillFourHp
    {
        get
        {
            return m_fSkillFourHp;
        }
    }

    public float f_fSkillTwoUpValue
    {
        get
        {
            return m_fSkillTwoUpValue;
        }
    }

    public float f_fSkillTwoAtkUpValue
    {
        get
        {
            return m_fSkillTwoAtkUpValue;
        }
    }

    public float f_fTwoHpUpValue
    {
        get
        {
            return m_fTwoHpUpValue;
        }
    }

    public float f_fSkillThreeUpValue
    {
        get
        {
            return m_fSkillThreeUpValue;
        }
    }

    public float f_fThreeAtkUpValue
    {
        get
        {
            return m_fThreeAtkUpValue;
        }
    }

    public float f_fSkillFourUpValue
    {
        get
        {
            return m_fSkillFourUpValue;
        }
    }

    public float f_fFourAtkUpValue
    {
        get
        {
            return m_fFourAtkUpValue;
        }
    }

    public float f_fFourHPUpValue
    {
        get
        {
            return m_fFourHPUpValue;
        }
    }

    public float f_fThreeHpUpValue
    {
        get
        {
            return m_fThreeHpUpValue;
        }
    }

    public float f_fFightSkillValueTwo
    {
        get
        {
            return m_fFightSkillValueTwo;
        }
    }

    public float f_fFightSkillValueThree
    {
        get
        {
            return m_fFightSkillValueThree;
        }
    }

    public float f_fFightSkillValueFour
    {
        get
        {
            return m_fFightSkillValueFour;
        }
    }

    /// <summary>
    /// Throws for a level with no row.
    /// </summary>
    public static CSHeroFightSkillLevelPropertyCfg GetData(int uSkillIndex)
    {
        // The argument is a skill level. For example, GetData(3) returns the last row whose 技能等级
        // cell parsed to 3.
        return m_dictTextData[uSkillIndex];
    }
}
}
