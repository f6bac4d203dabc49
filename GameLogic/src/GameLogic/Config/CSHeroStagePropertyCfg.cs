/*
 * Loads per-stage hero stats once and keeps two parallel tables keyed by hero name and then stage.
 * One table holds the hero on the player's side; the other is built from the 敌方 columns for the
 * same hero as an enemy. GetData picks a table by bPlayer, and GetProperty reads HP, attack and
 * defence from whichever instance it is given. GetUpGradeStageChangePro combines two player rows
 * with the CSHeroPropertyProportionCfg ratios to build a before/after preview.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;
using GameLogic.ConcretEntity.Character.Property;

namespace GameLogic.Config
{
    /// <summary>
    /// 英雄每个阶段增加的生命、攻击、防御；"敌方" 列是同一英雄做敌人时的数值
    /// </summary>
    public class CSHeroStagePropertyCfg
    {
        private string m_sHeroName;
        private int m_uStage;
        private float m_fHp;
        private float m_fAtk;
        private float m_fDef;
        /// <summary>
        /// Filled only on player instances. The enemy copy carries these values in m_fHp, m_fAtk
        /// and m_fDef, and leaves these three at 0.
        /// </summary>
        private float m_fEnemyHp;
        private float m_fEnemyAtk;
        private float m_fEnemyDef;

        private static Dictionary<string, Dictionary<int, CSHeroStagePropertyCfg>> m_dictTextData = new Dictionary<string, Dictionary<int, CSHeroStagePropertyCfg>>();
        /// <summary>
        /// Has the same shape as m_dictTextData and is filled in the same loop iteration, with no
        /// parsing in between, so both tables hold the same hero/stage keys.
        /// </summary>
        private static Dictionary<string, Dictionary<int, CSHeroStagePropertyCfg>> m_dictEnemyTextData = new Dictionary<string, Dictionary<int, CSHeroStagePropertyCfg>>();

        static CSHeroStagePropertyCfg()
        {
            Load("Hero/HeroStagePropertyCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSHeroStagePropertyCfg info = new CSHeroStagePropertyCfg();
                info.m_sHeroName = oneRecord["英雄名"];
                info.m_uStage = int.Parse(oneRecord["阶段"]);
                info.m_fHp = float.Parse(oneRecord["生命"]);
                info.m_fAtk = float.Parse(oneRecord["攻击"]);
                info.m_fDef = float.Parse(oneRecord["防御"]);
                info.m_fEnemyHp = float.Parse(oneRecord["敌方生命"]);
                info.m_fEnemyAtk = float.Parse(oneRecord["敌方攻击"]);
                info.m_fEnemyDef = float.Parse(oneRecord["敌方防御"]);

                // A repeated hero and stage replaces the earlier row in both tables.
                if (!m_dictTextData.ContainsKey(info.m_sHeroName))
                    m_dictTextData[info.m_sHeroName] = new Dictionary<int, CSHeroStagePropertyCfg>();
                m_dictTextData[info.m_sHeroName][info.m_uStage] = info;
                
                // The enemy row reuses the same fields, so GetProperty serves both sets.
                CSHeroStagePropertyCfg infoEnemy = new CSHeroStagePropertyCfg();
                infoEnemy.m_sHeroName = info.m_sHeroName;
                infoEnemy.m_uStage = info.m_uStage;
                infoEnemy.m_fHp = info.m_fEnemyHp;
                infoEnemy.m_fAtk = info.m_fEnemyAtk;
                infoEnemy.m_fDef = info.m_fEnemyDef;
                if (!m_dictEnemyTextData.ContainsKey(infoEnemy.m_sHeroName))
                    m_dictEnemyTextData[infoEnemy.m_sHeroName] = new Dictionary<int, CSHeroStagePropertyCfg>();
                m_dictEnemyTextData[infoEnemy.m_sHeroName][infoEnemy.m_uStage] = infoEnemy;
            }
        }

        /// <summary>
        /// HP, attack and defence (avoid) of the stage; any other property gives 0.
        /// </summary>
        public float GetProperty(EProperty ePro)
        {
            switch (ePro)
            {
                case EProperty.eP_MaxHp:
                    return m_fHp;
                case EProperty.eP_ATK:
                    return m_fAtk;
                case EProperty.eP_Avoid:
                    return m_fDef;
            }
            return 0;
        }

        /// <summary>
        /// The player (bPlayer) or enemy values of a hero's stage; null when there is no row.
        /// </summary>
        public static CSHeroStagePropertyCfg GetData(string sHeroName, int uStage, bool bPlayer)
        {
            // Example: GetData("X", 3, false) reads m_dictEnemyTextData, and calling
            // GetProperty(eP_ATK) on the result returns that row's 敌方攻击 value.
            Dictionary<string, Dictionary<int, CSHeroStagePropertyCfg>> dictData = bPlayer ? m_dictTextData : m_dictEnemyTextData;
            if (!dictData.ContainsKey(sHeroName) || !dictData[sHeroName].ContainsKey(uStage))
            {
                return null;
            }
            return dictData[sHeroName][uStage];
        }

        /// <summary>
        /// Preview of a stage change as "old,new" under 生命值, 攻击 and 防御, scaled by the hero's
        /// property ratios. A stage without a row counts as 0.
        /// </summary>
        public static Dictionary<string, string> GetUpGradeStageChangePro(string sHeroName, int uPreStage, int uCurStage)
        {
            Dictionary<string, string> dictChangePro = new Dictionary<string, string>();
            // Both lookups pass true, so the preview always uses player values and never enemy
            // values.
            CSHeroStagePropertyCfg preCfg = GetData(sHeroName, uPreStage, true);
            CSHeroStagePropertyCfg curCfg = GetData(sHeroName, uCurStage, true);
            CSHeroPropertyProportionCfg proportionCfg = CSHeroPropertyProportionCfg.GetData(sHeroName);

            // Example: a stage HP of 100 with f_fHpRadio 1.5 gives 150, so moving from a stage
            // with no row to that stage yields "0,150".
            float fPreHp = preCfg != null ? preCfg.m_fHp * proportionCfg.f_fHpRadio : 0;
            float fCurHp = curCfg != null ? curCfg.m_fHp * proportionCfg.f_fHpRadio : 0;
            // Add throws on a duplicate key; each of the three labels is written exactly once per
            // call into a fresh dictionary.
            dictChangePro.Add("生命值", fPreHp + "," + fCurHp);

            float fPreAtk = preCfg != null ? preCfg.m_fAtk * proportionCfg.f_fAtkRadio : 0;
            float fCurAtk = curCfg != null ? curCfg.m_fAtk * proportionCfg.f_fAtkRadio : 0;
            dictChangePro.Add("攻击", fPreAtk + "," + fCurAtk);

            // Defence is scaled by f_fAvdioRadio, consistent with GetProperty serving m_fDef under
            // eP_Avoid.
            float fPreDef = preCfg != null ? preCfg.m_fDef * proportionCfg.f_fAvdioRadio : 0;
            float fCurDef = curCfg != null ? curCfg.m_fDef * proportionCfg.f_fAvdioRadio : 0;
            dictChangePro.Add("防御", fPreDef + "," + fCurDef);
            return dictChangePro;
        }
    }
}
