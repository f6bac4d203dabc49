/*
 * Abstract base for skills, holding the owner, name and type along with the begin and end triggers
 * and the trigger probability. It also holds the cooldown, duration and polling settings with
 * their tick timers. Subclasses implement DoSkill, OnSkillBegin and OnSkillEnd.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Fight.Skill.Framework.SkillTrigger;
using GameEngine.Tick;
using GameLogic.Fight.Attacker;

namespace GameLogic.Fight.Skill.Framework
{
   abstract class CSBaseSkill
   {
       protected CSBaseAttacker m_attacker;                   //技能主人
       protected string m_sName;                      //技能名
       protected ESkillType m_eSkillType;            //技能类型

       //技能开始条件和技能结束条件的触发器
       protected CSSkillTriggerBase m_beginSkillTrigger;
       protected CSSkillTriggerBase m_endSkillTrigger;

       //该技能是否已经执行过
       protected bool m_bHasDoneSkill;

       //技能的触发概率
       protected float m_fTriggerProbability;

       //技能CD相关参数
       protected int m_uCDTime;                        //技能冷却时间
       protected CSTick m_tickCD;                      //技能冷却计时器

       //技能持续相关参数
       protected int m_uDurationTime;                 //技能持续时间
       protected CSTick m_tickAutoEnd;                //技能结束自动计时器

       //技能开始/结束的轮询时间间隔参数
       protected CSTick m_tickInterval;
       protected int m_uIntervalTime;

       // 技能品质对应技能等级，默认为1
       protected int m_uLevel = 1;
       public string f_sName
       {
           get { return m_sName; }
       }
       /// <summary>
       /// Writable from outside, unlike the name and owner, which only the constructor sets.
       /// </summary>
       public int f_uLevel
       {
           get { return m_uLevel; }
           set { m_uLevel = value; }
       }

       public CSBaseAttacker f_owner
       {
           get { return m_attacker; }
       }

       /// <summary>
       /// Starts with no triggers or timers and every time and probability at zero. m_uLevel is not
       /// touched here and keeps its initializer value.
       /// </summary>
       public CSBaseSkill(CSBaseAttacker attacker, string name, ESkillType eSkillType)
       {
           m_attacker = attacker;
           m_sName = name;
           m_eSkillType = eSkillType;
           m_beginSkillTrigger = null;
           m_endSkillTrigger = null;
           m_bHasDoneSkill = false;
           m_fTriggerProbability = 0.0f;
           m_uCDTime = 0;
           m_tickCD = null;
           m_uDurationTime = 0;
           m_tickAutoEnd = null;
           m_tickInterval = null;
           m_uIntervalTime = 0;
       }

       public abstract bool DoSkill();
       protected abstract bool OnSkillBegin();
       protected abstract void OnSkillEnd();
   }
}
