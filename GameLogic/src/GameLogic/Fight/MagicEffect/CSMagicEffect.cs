/*
 * Maps a role's animation keyframe to the magic operations it should run. Init must be called
 * first. It fills a static table that maps each operation name to one shared operation instance.
 * Each constructor then finds the keyframe's config by joining the role, animation and key names.
 * It reads the effect entries that config names and appends the matching shared instance for each
 * entry to m_MOPList. Because every CSMagicEffect reuses the same instances, an operation that
 * keeps fields holds them across all effects that use it.
 */
using System.Collections.Generic;
using GameLogic.ConcretEntity;
using GameLogic.ConcretEntity.Character;
using GameLogic.Fight.Sufferer;
using GameLogic.Scene.BattleScene;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Fight.MagicOp;

namespace GameLogic.Fight.MagicEffect
{
    /// <summary>
    /// One object per keyframe. An empty m_MOPList means the keyframe has no config.
    /// </summary>
    internal class CSMagicEffect
    {
        //魔法事件注册
        public static void Init()
        {
            // Each key must match an effect entry's f_sMOPName. A name missing here makes the
            // constructor's dictionary indexer throw KeyNotFoundException.
            m_MOP["多子弹发射"] = new CSCreateParabolaBulletOP();
            m_MOP["伤害效果"] = new CSDoHurtMOP();
            m_MOP["创建单体子弹"] = new CSDoNormalBulletHurtOP();
            m_MOP["喷火伤害"] = new CSFlameMOP();
            m_MOP["冲锋"] = new CSChargeEffect();
            m_MOP["人间大炮加兵"] = new CSCatapultCharacterEffect();
            m_MOP["普通扇形群攻"] = new CSDoSectorHurtMOP();
            m_MOP["投石机左子弹"] = new CSMangonelLeftBulletMOP();
            m_MOP["投石机右子弹"] = new CSMangonelRightBulletMOP();
            m_MOP["单体子弹不上镗"] = new CSDirectLaunchBulletMOP();
            m_MOP["伸长天线"] = new CSComeHereMOP();
            m_MOP["手榴弹"] = new CSFireInTheHoleMOP();
            m_MOP["仙人掌转圈"] = new CSCircleMOP();
            m_MOP["人间大炮子弹"] = new CSStoneMOP();
            m_MOP["吞噬"] = new CSSwallowMOP();
            m_MOP["飓风"] = new CSTyphoonMOP();
            m_MOP["臭鸡蛋"] = new CSEggMOP();
            m_MOP["闪电"] = new CSLightingMOP();
            m_MOP["关键帧发射单体子弹"] = new CSDoAniBulletHurtOP();
            m_MOP["技能单体伤害"] = new CSDoSkillHurtMOP();
            m_MOP["狙击弹"] = new CSSniperMOP();
            m_MOP["变羊"] = new CSSheepMOP();
            m_MOP["全场沉默"] = new CSSilencingAllMOP();
        }

        //构造函数
        public CSMagicEffect( string sRoleName, string sAniName, string sKeysName)
        {
            // The lookup key is a plain concatenation with no separator. For example, role "A",
            // animation "Atk" and key "K1" give "AAtkK1".
            CSAniEventEffectCfg tmpCfgData = CSAniEventEffectCfg.GetData( sRoleName + sAniName + sKeysName);
            if( null == tmpCfgData )
            {
                // Leaving here keeps m_MOPList empty, so this keyframe runs no operations.
                return;
            }

            //创建魔法操作
            List<CSEffectCfg> tmpData = CSEffectCfg.GetData( tmpCfgData.f_sMagicEffectName );
            for( int ixEffect = 0; ixEffect < tmpData.Count; ixEffect++ )
            {
                // A name listed twice adds the same instance twice, so that operation runs once
                // per entry.
                m_MOPList.Add( m_MOP[tmpData[ixEffect].f_sMOPName] );
            }
        }
        //关键帧事件记录
        public List<MagicOp.CSDoMOP>     m_MOPList  = new List<MagicOp.CSDoMOP>();
        //管理的魔法操作
        private static Dictionary<string, MagicOp.CSDoMOP> m_MOP = new Dictionary<string, MagicOp.CSDoMOP>(); 
    }
}
