/*
 * Turns the AI type strings read from attacker, monster and bullet config into AI objects. Each
 * method switches on the exact string and constructs the matching class, passing the owning entity
 * to its constructor. The two CreateAI overloads are picked by the argument's static type,
 * CSBaseAttacker or CSMonster, and both always return an object, while CreateBulletAI can return
 * null. Nothing is cached, so every call yields a fresh AI instance bound to the entity it was
 * given.
 */
using GameLogic.AI.BulletAI;
using GameLogic.ConcretEntity.Monster;
using GameLogic.Fight.Attacker;
using GameLogic.AI.MonsterAI;
using GameLogic.AI.GatherAI;
using GameLogic.ConcretEntity.Bullet;

namespace GameLogic.AI
{
    /// <summary>
    /// Maps config type strings to AI classes. The strings must match the config text exactly.
    /// </summary>
    class CSAIFactory
    {
        /// <summary>
        /// Reads f_sAIType from the attacker, so that field must be set before this is called. The
        /// chosen AI gets the same attacker, and some constructors act at once: CSCocoonAI casts it
        /// to CSCharacter and registers a 15000 ms tick, and CSFissionAI reads a stay time from
        /// CSBattleValueCfg.
        /// </summary>
        public static CSBaseAttackerAI CreateAI(CSBaseAttacker attacker)
        {
            // Unknown or empty attacker AI types fall back to CSNormalAI, so an attacker never
            // gets a null AI.
            CSBaseAttackerAI ai = null;
            // Each case is an exact string equality test, so a value with extra spaces or
            // different wording matches nothing. A null f_sAIType also matches no case label, and
            // both reach the default branch without any error.
            switch (attacker.f_sAIType)
            {
                // The label text and the class it maps to need not echo each other, so trace a
                // config entry through this table rather than by class name.
                case "躲避":
                    ai = new CSGunnersAI(attacker);
                    break;
                case "死后生成障碍":
                    ai = new CSDeathBlockingAI(attacker);
                    break;
                case "裂变":
                    ai = new CSFissionAI(attacker);
                    break;
                case "变茧":
                    ai = new CSVariableCocoonAI(attacker);
                    break;
                case "茧":
                    ai = new CSCocoonAI(attacker);
                    break;
                case "建筑":
                    ai = new CSBuildingAI(attacker);
                    break;
                case "过渡隐藏":
                    ai = new CSFatGunnerAI(attacker);
                    break;
                case "切换状态":
                    ai = new CSMorphAI(attacker);
                    break;
                case "发射小兵":
                    ai = new CSRunAwayAI(attacker);
                    break;
                case "治愈":
                    ai = new CSCureAI(attacker);
                    break;
                case "采集":
                    ai = new CSBaseGatherAI(attacker);
                    break;
                case "长大":
                    ai = new CSDiggerIIAI(attacker);
                    break;
                case "闪电":
                    ai = new CSLineAI(attacker);
                    break;
                case "拉人":
                    ai = new CSComeHereAI(attacker);
                    break;
                case "雷神":
                    ai = new CSLineIIAI(attacker);
                    break;
                case "吞噬":
                    ai = new CSSwallowAI(attacker);
                    break;
                case "自爆":
                    ai = new CSBombAI(attacker);
                    break;
                case "飓风":
                    ai = new CSTyphoonAI(attacker);
                    break;
                case "基地":
                    ai = new CSFortAI(attacker);
                    break;
                case "分身":
                    ai = new CSNinjiaAI(attacker);
                    break;
                case "飞机":
                    ai = new CSPlaneAI(attacker);
                    break;
                case "嘲讽脸":
                    ai = new CSBarrelAI(attacker);
                    break;
                case "投石机":
                    ai = new CSCatapultsAI(attacker);
                    break;
                case "狙击":
                    ai = new CSSnipeAttackerAI(attacker);
                    break;
                case "龙龟":
                    ai = new CSDragonTurtleAI(attacker);
                    break;
                case "冲刺":
                    ai = new CSSprintAI(attacker);
                    break;
                case "离我远点":
                    ai = new CSBigGunAI(attacker);
                    break;
                case "木头":
                    ai = new CSWoodAI(attacker);
                    break;
                case "狂暴骑士":
                    ai = new CSFranticKnightAI(attacker);
                    break;
                default:
                    ai = new CSNormalAI(attacker);
                    break;
            }
            // The default branch always assigns an instance, so this is never null.
            return ai;
        }

        /// <summary>
        /// 子弹的AI类型可以通过逻辑进行自由组合，使用工厂方式进行生成
        /// </summary>
        /// <param name="bullet"></param>
        /// <param name="sBulletAI"></param>
        /// <returns></returns>
        public static CSBaseBulletAI CreateBulletAI(CSBullet bullet, string sBulletAI)
        {
            // Unlike the attacker overload, there is no fallback here, so an unknown bullet AI
            // name returns null.
            CSBaseBulletAI ai = null;
            // A null or unlisted sBulletAI leaves ai unassigned, so callers must check the result
            // for null before using it.
            switch (sBulletAI)
            {
                // One bullet can get its AI from any of these names, each call building a separate
                // instance bound to the same bullet.
                case "普通子弹":
                    ai = new CSNormalBulletAI(bullet);
                    break;
                case "落地伤害":
                    ai = new CSCatapultBulletAI(bullet);
                    break;
                case "落地加兵":
                    ai = new CSCatapultAddSolidersBulletAI(bullet);
                    break;
                case "核武器":
                    ai = new CSBobmBulletAI(bullet);
                    break;
                case "战术导弹":
                    ai = new CSTacticalBulletAI(bullet);
                    break;
                case "反弹子弹":
                    ai = new CSBounceBulletAI(bullet);
                    break;
                case "溅射子弹":
                    ai = new CSSputteringBulletAI(bullet);
                    break;
                default:
                    break;
            }
            return ai;
        }


        /// <summary>
        /// Overload resolution picks this method when the argument's static type is CSMonster. Only
        /// one name is mapped here, so every other value, null included, gets a CSBaseMonsterAI
        /// built around the same monster.
        /// </summary>
        public static CSBaseMonsterAI CreateAI(CSMonster monster)
        {
            // Unknown monster AI types fall back to the base monster AI.
            CSBaseMonsterAI ai = null;
            switch (monster.f_sAIType)
            {
                case "手掌":
                    ai = new CSMonsterPlamAI(monster);
                    break;
                default:
                    ai = new CSBaseMonsterAI(monster);
                    break;
            }
            // Like the attacker overload, this never returns null, because every path through the
            // switch assigns ai.
            return ai;
        }
    }
}
