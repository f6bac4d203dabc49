/*
 * Shared base for skill effect units: it holds the operation, once-only flag, percentage flag and
 * value set by CSSkillUnitFactory, and gives subclasses CaculateValue to apply the operation to a
 * stat. Each subclass's Do reads a stat, turns m_fValue into an operand (used as is, or multiplied
 * by the stat in percentage mode) and writes the result back.
 */
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Skill.Framework;
using UnityEngine;

namespace GameLogic.Fight.Skill.RandomSkill.SkillUnit
{
    internal abstract class CSBaseSkillUnit
    {
        protected ESkillUnitOperation m_eOpr;
        protected bool m_bIsOnce;           //是否单次
        protected bool m_bIsPercentage;     //是否按照百分比计算
        protected float m_fValue;           //基础数值或者增加的百分比数值
        public abstract void Do(CSBaseSkill skill, CSBaseAttacker attacker);
        public CSBaseSkillUnit(ESkillUnitOperation opr, bool bIsOnce, bool bIsPercentage, float fValue)
        {
            m_eOpr = opr;
            m_bIsOnce = bIsOnce;
            m_bIsPercentage = bIsPercentage;
            m_fValue = fValue;
        }
        /// <summary>
        /// Returns srcValue combined with operand by oper; float division by zero gives infinity or
        /// NaN rather than throwing. Each call is logged through Debug.Log.
        /// </summary>
        protected float CaculateValue(float srcValue, ESkillUnitOperation oper, float operand)
        {
            float tgtValue = 0;
            switch (oper)
            {
                case ESkillUnitOperation.eSUO_Add:
                    tgtValue = srcValue + operand;
                    break;
                case ESkillUnitOperation.eSUO_Sub:
                    tgtValue = srcValue - operand;
                    break;
                case ESkillUnitOperation.eSUO_Mul:
                    tgtValue = srcValue*operand;
                    break;
                case ESkillUnitOperation.eSUO_Div:
                    tgtValue = srcValue/operand;
                    break;
                default:
                    break;
            }
            Debug.Log("src: " + srcValue + " " + oper + " operand: " + operand + " tgt: " + tgtValue);
            return tgtValue;
        }

        public bool f_bIsOnce
        {
            get { return m_bIsOnce; }
        }
    }
}
