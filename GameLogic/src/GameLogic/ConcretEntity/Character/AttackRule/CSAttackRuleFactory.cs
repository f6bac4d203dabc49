/*
 * Builds a new rule object on every call, bound to the attacker passed in, so no two attackers
 * share a rule. The lookup is an exact, case-sensitive string match, and a name from a table must
 * appear as a case here before its class can be used.
 */
using GameLogic.Fight.Attacker;

namespace GameLogic.ConcretEntity.Character.AttackRule
{
    /// <summary>
    /// Maps the attack rule name of the soldier and building tables to its rule class. Rules named
    /// after an AI type pair with that AI (闪电, 狙击, 雷神, 飞机 are also tested by name in the
    /// code); the others carry the name their class describes. An unknown or empty name gets
    /// the plain timed rule, so an attacker never has a null rule.
    /// </summary>
    class CSAttackRuleFactory
    {
        public static CSBaseAttackRule CreateAttackRule(string sAttackRule, CSBaseAttacker attacker)
        {
            CSBaseAttackRule rule = null;
            // A null name matches no case and falls to default, as does a name with stray spaces
            // such as "蓄力 ".
            switch (sAttackRule)
            {
                case "基地":
                    rule = new CSFortBulletAttackRule(attacker);
                    break;
                case "投石攻击":
                    rule = new CSBulletAttackRule(attacker);
                    break;
                case "播放动作攻击":
                    rule = new CSAniAttackRule(attacker);
                    break;
                case "播放动作射击攻击":
                    rule = new CSAniBulletAttackRule(attacker);
                    break;
                // Differs from 播放动作射击攻击 only in the class chosen, so the two strings must not be
                // swapped in the tables.
                case "骁龙播放动作射击攻击":
                    rule = new CSAniCharacterBulletAttackRule(attacker);
                    break;
                case "蓄力":
                    rule = new CSAniChargeAttackRule(attacker);
                    break;
                case "治愈":
                    rule = new CSCureAttackRule(attacker);
                    break;
                case "闪电":
                    rule = new CSLineAttackRule(attacker);
                    break;
                // 雷神 maps to CSLineIIAttackRule, while 闪电 above maps to CSLineAttackRule.
                case "雷神":
                    rule = new CSLineIIAttackRule(attacker);
                    break;
                case "狙击":
                    rule = new CSSnipeAttackRule(attacker);
                    break;
                case "飞机":
                    rule = new CSPlaneAttackRule(attacker);
                    break;
                case "拉人":
                    rule = new CSComeHereAttackRule(attacker);
                    break;
                case "吞噬":
                    rule = new CSSwallowAttackRule(attacker);
                    break;
                case "投石机":
                    rule = new CSCatapultsAttackRule(attacker);
                    break;
                case "切换状态":
                    rule = new CSMorphAttackRule(attacker);
                    break;
                case "过渡隐藏":
                    rule = new CSFatGunnerAttackRule(attacker);
                    break;
                // Class names here don't echo their strings (嘲讽脸 gives CSBarrelAttackRuie, 过渡隐藏
                // gives CSFatGunnerAttackRule), so go by this mapping rather than by the names.
                case "嘲讽脸":
                    rule = new CSBarrelAttackRuie(attacker);
                    break;
                // 长大 gives CSDiggerIIAttackRule, while 钻地 below gives CSDiggerAttackRule.
                case "长大":
                    rule = new CSDiggerIIAttackRule(attacker);
                    break;
                case "钻地":
                    rule = new CSDiggerAttackRule(attacker);
                    break;
                case "蝙蝠":
                    rule = new CSBatAttackRule(attacker);
                    break;
                case "变羊":
                    rule = new CSSheepAttackRule(attacker);
                    break;
                case "眩晕":
                    rule = new CSVertigoAttackRule(attacker);
                    break;
                case "多重子弹":
                    rule = new CSMultipleBulletAttackRule(attacker);
                    break;
                case "范围伤害":
                    rule = new CSFakeBulletAttackRule(attacker);
                    break;
                case "剑气":
                    rule = new CSSwordAttackRule(attacker);
                    break;
                // 替换 is the only string that builds CSAniAttackReplacementRule.
                case "替换":
                    rule = new CSAniAttackReplacementRule(attacker);
                    break;
                case "敌方英雄":
                    rule = new CSEnemySuperManAttackRule(attacker);
                    break;
                // Nothing is logged here, so a misspelled rule name in a table silently yields the
                // plain CSBaseAttackRule.
                default:
                    rule = new CSBaseAttackRule(attacker);
                    break;
            }
            return rule;
        }
    }
}
