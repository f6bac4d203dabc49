/*
 * Fills the three labels of a hero skill tip: the skill description, the effect at the current
 * level and the effect at the next level. uPart picks the source. A value of 0 uses the hero's
 * fight skill config with attack, damage or heal figures; other values use the upgrade text or the
 * random skill library. Any text left unset stays empty.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Config.HeroSkillRandom;
using GameLogic.Common;
using GameLogic.Framework;

//猎人技能提示脚本
public class SCR_HeroSkillTip : MonoBehaviour
{


    public UILabel _goSkillDesc;
    public UILabel _goCurGradeDesc;
    public UILabel _goNextGradeDesc;
    string m_sHeroName;

    public void Init(string sSkillName, int uPart, string sHeroName)
    {
        m_sHeroName = sHeroName;
        CSHeroFightSkillCfg heroSkillCfg = CSHeroFightSkillCfg.GetData(sSkillName);

        string sSkillShuoMing = "";
        string sSkillName1;
        string sCurDesc = "";
        string sNextDesc = "";

        int uSkillLevel = CSHeroSkillData.GetSkillLevel(sSkillName);
        if (uPart == 0)//如果是由英雄主动技能。TalentLabel
        {
            sSkillShuoMing = heroSkillCfg.f_sSkillDescription;
            float skillWay = CSSoldierCfg.GetData(sHeroName).f_fSkillWay;
            // A skillWay other than 1 shows extra attack; exactly 1 shows skill damage with the
            // success probability text appended.
            if (skillWay != 1)//如果是攻击型英雄
            {
                float extraAtk = CSHeroSkillDetailContent.GetCurOneSkillLevelExtraAtk(uSkillLevel, m_sHeroName);
                float nextLevelHpExtra = CSHeroSkillDetailContent.GetCurOneSkillLevelExtraAtk(uSkillLevel + 1, m_sHeroName);

                // The "#0.0" format keeps one decimal, so 12.34 shows as "12.3".
                sCurDesc = "当前额外攻击加成：" + extraAtk.ToString("#0.0");
                sNextDesc = "下一级额外攻击加成：" + nextLevelHpExtra.ToString("#0.0");
            }
            else
            {
                float skillDamage = CSHeroSkillDetailContent.GetCurOneSkillLevelSkillDamage(uSkillLevel, sSkillName, m_sHeroName);
                float nextLevelskillDamage = CSHeroSkillDetailContent.GetCurOneSkillLevelSkillDamage(uSkillLevel + 1, sSkillName, m_sHeroName);

                sCurDesc = "当前技能伤害：" + skillDamage.ToString("#0.0") + CSHeroSkillDetailContent.SkillSuccProb(sHeroName, sSkillName, uSkillLevel);
                sNextDesc = "下一级技能伤害：" + nextLevelskillDamage.ToString("#0.0") + CSHeroSkillDetailContent.SkillSuccProb(sHeroName, sSkillName, uSkillLevel + 1);
            }
            // For "木桶" the heal figures replace the text set above. The rate is base + (level − 1)
            // × coefficient, with the level taken from the hero skill property table rather than
            // uSkillLevel; base 5, coefficient 2 and level 3 give 9 now and 11 next.
            if (sHeroName == "木桶")
            {
                float fBase = CSSkillValueCfg.GetData("木桶恢复基数").f_fNum;
                float fmulitiply = CSSkillValueCfg.GetData("木桶恢复系数").f_fNum;
                float curHpSped = fBase + (CSHeroSkillProperty.f_dicHeroSkillProperty["木桶"][1].f_uSkillLevel - 1) * fmulitiply;
                sCurDesc = "当前木桶每秒恢复血量为：" + curHpSped;
                sNextDesc = "下一级木桶每秒恢复血量为:" + (curHpSped + fmulitiply);
            }

        }
        else
        {
            sSkillName1 = heroSkillCfg.f_sSkillName;
            // For uPart 1 on "英雄", the upgrade description replaces the level effects and the
            // next-level line is left blank.
            if (uPart == 1 && m_sHeroName == "英雄")
            {
                sSkillShuoMing = heroSkillCfg.f_sSkillDescription;
                sCurDesc = heroSkillCfg.f_sSkillUpgradeDescription;
                sNextDesc = "";
            }
            // Heroes other than "英雄" with a non-empty skill name read their description from the
            // random skill library, and their effects for uSkillLevel and the next level.
            if (sSkillName1 != "" && m_sHeroName != "英雄")
            {
                CSHeroSkillRandomLibraryCfg cfg = CSHeroSkillRandomLibraryCfg.GetData(sSkillName1);
                sSkillShuoMing = cfg.f_sSkillDescription;
                sCurDesc = "当前效果:" + CSHeroSkillDetailContent.RandomSkillPropertyDetailContent(sHeroName, sSkillName, uSkillLevel);
                sNextDesc = "下级效果:" + CSHeroSkillDetailContent.RandomSkillPropertyDetailContent(sHeroName, sSkillName, uSkillLevel + 1);
            }
        }
        _goSkillDesc.text = sSkillShuoMing.ToString();
        _goCurGradeDesc.text = sCurDesc.ToString();
        _goNextGradeDesc.text = sNextDesc.ToString();
    }

}
