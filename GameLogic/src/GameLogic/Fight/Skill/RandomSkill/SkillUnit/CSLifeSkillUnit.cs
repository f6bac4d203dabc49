/*
 * Skill unit that changes the attacking character's current HP, caps it at max HP and refreshes
 * the HP display.
 */
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Skill.Framework;

namespace GameLogic.Fight.Skill.RandomSkill.SkillUnit
{
    internal class CSLifeSkillUnit : CSBaseSkillUnit
    {
        public CSLifeSkillUnit(ESkillUnitOperation opr, bool bIsOnce, bool bIsPercentage, float fValue)
            : base(opr, bIsOnce, bIsPercentage, fValue)
        {

        }
        public override void Do(CSBaseSkill skill, CSBaseAttacker attacker)
        {
            CSCharacter self = attacker as CSCharacter;
            if (self == null)
            {
                //目前该技能只有CSCharacter类型的攻击者才会用到
                return;
            }

            float initHp = m_fValue;
            if (m_bIsPercentage)
            {
                // The percentage base is max HP, not current HP: a value of 0.1 with max HP 1000
                // and Add heals 100.
                initHp = self.maxHP * m_fValue;
            }

            self.curHP = CaculateValue(self.curHP, m_eOpr, initHp);
            // The cap is applied before RefreshHP, so the display gets the final value; for
            // example, 950 plus 100 is stored as 1000.
            if (self.curHP > self.maxHP)
            {
                self.curHP = self.maxHP;
            }
            self.RefreshHP(self.curHP, self.maxHP);
            // The HP bar and highlight are shown only while the model object is active.
            if (self.f_character.f_goModel.activeSelf)
            {
                self.SufferShowHpBar();
                self.SufferHightlight();
            }
        }
    }
}
