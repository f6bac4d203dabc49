/*
 * Base for passive skill operations with a press action, a put-up action and a skilling flag.
 */
using GameLogic.Fight.Sufferer;
using UnityEngine;

namespace GameLogic.Fight.PassiveSkillOp
{
    abstract class CSFunctionPassiveSkillOp
    {
        public abstract void Do(CSBaseSufferer battler);

        public abstract void DoPress(string sHeroName);

        public abstract void DoPutup();

        public abstract bool f_bIsSkilling 
        {
            get;
            set;
        }
    }
}
