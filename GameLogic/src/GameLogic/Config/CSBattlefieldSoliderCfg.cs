/*
 * Loads per-level soldier settings from the "Scene/BattlefieldSoliderCfg" table the first time the
 * class is touched. Each row becomes an instance stored in a static dictionary keyed by level ID.
 * Load parses the bracketed weight list and soldier list through SetWeights and SetSoliders, and
 * it turns the resource percentage into a fraction. GetData returns null for an unknown ID instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config
{
    class CSBattlefieldSoliderCfg
    {
        //缓存
        private static Dictionary<string, CSBattlefieldSoliderCfg> ms_dictData = new Dictionary<string, CSBattlefieldSoliderCfg>();

        string m_sFieldId;
        int[] m_arrWeight;//权重分配
        float m_fFortLevel;//出现该带兵时, 敌方基地等级
        string[] m_arrSoliders;//该权重对应的带兵信息
        /// <summary>
        /// Stored as a fraction because the table value is divided by 100, so 150 becomes 1.5.
        /// </summary>
        float m_fAllResScal;

        static CSBattlefieldSoliderCfg()
        {
            Load("Scene/BattlefieldSoliderCfg");
        }
        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> lstData = CSCfgLoad.LoadTxtData(fileName);

            // Starting at 1 skips row 0 of the loaded data.
            for(int i=1; i<lstData.Count; i++)
            {
                CSBattlefieldSoliderCfg cfg = new CSBattlefieldSoliderCfg();
                cfg.m_sFieldId = lstData[i]["关卡ID"];
                cfg.SetWeights(lstData[i]["权重比例"]);

                cfg.SetSoliders(lstData[i]["带兵"]);

                cfg.m_fFortLevel = float.Parse(lstData[i]["基地提升等级"]);
                cfg.m_fAllResScal = float.Parse(lstData[i]["资源总比例"]) / 100f;

                ms_dictData[cfg.m_sFieldId] = cfg;
            }
        }

        /// <summary>
        /// A value that contains a comma is treated as wrapped in one bracket character at each
        /// end. Substring strips those before the split, so "{3,5,2}" gives [3,5,2]. Without a
        /// comma the whole string is parsed as one number, so "7" gives [7], and a single value
        /// still wrapped in brackets would make int.Parse throw.
        /// </summary>
        private void SetWeights(string sWeight)
        {
            if (sWeight.Contains(","))
            {
                sWeight = sWeight.Substring(1, sWeight.Length - 2);
                string[] arrWeight = sWeight.Split(new Char[] { ',' });
                m_arrWeight = new int[arrWeight.Length];
                for (int i = 0; i < arrWeight.Length; i ++)
                {
                    m_arrWeight[i] = int.Parse(arrWeight[i]);
                }
            }
            else
            {
                m_arrWeight = new int[1];
                m_arrWeight[0] = int.Parse(sWeight);
            }
        }

        /// <summary>
        /// Empty text leaves m_arrSoliders null, so f_arrSolider can return null for that level.
        /// Otherwise it strips brackets like SetWeights, and a lone value is kept exactly as
        /// written.
        /// </summary>
        private void SetSoliders(string sSolider)
        {
            if (sSolider.Length == 0)
            {
                return;
            }
            if (sSolider.Contains(","))
            {
                sSolider = sSolider.Substring(1, sSolider.Length - 2);
                m_arrSoliders = sSolider.Split(new Char[] { ',' });
            }
            else //只有一个兵的时候, 就不带括号了
            {
                m_arrSoliders = new string[1];
                m_arrSoliders[0] = sSolider;
            }
        }

        public int[] f_arrWeight
        {
            get { return m_arrWeight; }
        }
        public string[] f_arrSolider
        {
            get { return m_arrSoliders; }
        }

        public float f_fAllResScal
        {
            get { return m_fAllResScal; }
        }
        public float f_fFortLevel
        {
            get { return m_fFortLevel; }
        }

        public static CSBattlefieldSoliderCfg GetData(string sFieldId)
        {
            if (ms_dictData.ContainsKey(sFieldId))
            {
                return ms_dictData[sFieldId];
            }
            return null;
        }
    }
}
