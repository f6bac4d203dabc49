/*
 * Starts a multi-bullet volley for the character on the effect object's grandparent transform. A
 * character whose attack rule is "雷神" passes that rule to CSLaunchBullets. Every other character
 * passes the empty rule, which takes the random-offset target path in CSLaunchBullets.
 */
using UnityEngine;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using GameEngine.Tick;
using GameLogic.AI.CheckTarget;

namespace GameLogic.Fight.MagicOp
{
    /// <summary>
    /// 创建多个抛物线轨迹子弹
    /// </summary>
    internal class CSCreateParabolaBulletOP : CSDoMOP
    {
        override public void Do(GameObject MagicEffectObject)
        {
            CSCharacter tmpCharacter = MagicEffectObject.transform.parent.parent.GetComponent<SCR_Character>().f_character;
            string sRuleName = "";
            if (tmpCharacter.f_sAIAttackRule == "雷神")
            {
                sRuleName = "雷神";
            }
            CSLaunchBullets launchBullets = new CSLaunchBullets(tmpCharacter, sRuleName);
            launchBullets.Launch();

        }
    }
}
