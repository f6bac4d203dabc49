/*
 * Tracks race bonds for the heroes and partners in the lineup: how many of each race are deployed,
 * which bond tiers those counts reach, and the summed property bonuses of those tiers. Tiers come
 * from CSRaceYokePropertyCfg.GetYokeCount for a race and a count. AddHero and DelHero adjust one
 * hero at a time and pop up the gained or lost bonuses. Reset rebuilds everything from the
 * client's lineup data without pop-ups. The lazily created singleton holds this state for every
 * caller.
 */
using System;
using System.Collections.Generic;
using GameLogic.Scene.selectLevelScene.card;
using GameLogic.Config;
using GameLogic.Scene;
using GameLogic.Framework;
using GameLogic.Rpc;
using GameLogic.InitData;
using GameLogic.Guide;
using GameLogic.Common;
using GameLogic.Common.Audio;
using UnityEngine;
using GameLogic.Item.Hero;

namespace GameLogic.Scene.selectLevelScene
{
	/// <summary>
	/// 种族羁绊管理
	/// 羁绊对应等级而不是英雄数量
	/// </summary>
    class CSRaceYokeMgr
    {
        private CSRaceYokeMgr()
        {
            m_dictRaceCount = new Dictionary<string, int>();
            m_dictRaceHeros = new Dictionary<string, List<string>>();
            m_dictYokes = new Dictionary<string, List<int>>();
            m_dictRaceYokePro = new Dictionary<string, Dictionary<string, int>>();
        }
        /// <summary>
        /// 弹出全部羁绊
        /// </summary>
        void ShowAllYokeWnd()
        {
            // Builds one line for each race whose bonus map is not empty. Each property is listed
            // as its name, "+", its value and "%", padded with spaces. It then creates one window
            // with one item per such race.
            Dictionary<string, string> dictShowYoke = new Dictionary<string, string>();
            foreach (KeyValuePair<string,Dictionary<string,int>> pair in m_dictRaceYokePro)
            {
                string sHaveProPro = "";


                Dictionary<string, int> dictTemp = pair.Value;

                if (dictTemp.Count == 0)
                    continue;

                foreach (KeyValuePair<string, int> kvp in dictTemp)
                {
                    sHaveProPro += kvp.Key + "+" + kvp.Value + "%      ";
                }
                dictShowYoke[pair.Key] = sHaveProPro;
            }

                GameObject goShowWindow = CSPrefabMgr.CreateGameObject("ShowYokeWnd");

                foreach (KeyValuePair<string, string> pair in dictShowYoke)
                {
                    string title = "激活"+ pair.Key + "羁绊";
                    GameObject goItem = CSPrefabMgr.CreateGameObject("YokeItem");
                    CSDll2Unity.ShowYokeWnd(goShowWindow, goItem, title, pair.Value);
                }
        }

		private void ShowDelyokePro(string sProType, int uProValue)
		{
            // Pops up a lost bonus as its property name followed by a minus sign, the value and a
            // percent, for example "name -10%".
            CSDll2Unity.ShowWaveLabel(sProType + " -" + uProValue + "%");
		}
		
		/// <summary>
		/// 弹出单个种族达成羁绊
		/// </summary>
        void ShowAddYokePro(string sRaceName, Dictionary<string, int> dictPro)
        {
            // Shows only the bonuses of the newly reached tier passed in, not the race's running
            // total; an empty map shows nothing.
            Dictionary<string, string> dictShowYoke = new Dictionary<string, string>();
            string sHaveProPro = "";
            if (dictPro.Count == 0)
                return;

            foreach (KeyValuePair<string, int> kvp in dictPro)
            {
                sHaveProPro += kvp.Key + "+" + kvp.Value + "%      ";
            }

                GameObject goShowWindow = CSPrefabMgr.CreateGameObject("ShowYokeWnd");
                string title = "激活" + sRaceName + "羁绊";
                GameObject goItem = CSPrefabMgr.CreateGameObject("YokeItem");
                CSDll2Unity.ShowYokeWnd(goShowWindow, goItem, title, sHaveProPro);
        }
        /// <summary>
        /// 置空羁绊
        /// </summary>
        public void Reset()
        {
            // Every map is cleared before the lineup is replayed. The counts therefore start at
            // zero, and each hero raises tiers just as AddHero would.
            m_dictRaceCount.Clear();
            m_dictRaceHeros.Clear();
            m_dictYokes.Clear();
            m_dictRaceYokePro.Clear();

            string heros = I_Unity2Dll.RetClientDataInfo("上阵英雄");
            string[] heroTemp = heros.Split(',');
            for (int i = 0; i < heroTemp.Length; i++)
            {
                // Empty names, such as those from an empty string or trailing commas, are skipped.
                // Passing bStart as true suppresses the bond pop-ups.
                if (heroTemp[i].Length != 0)
                    AddHero(heroTemp[i], true);
            }
            string huoban = I_Unity2Dll.RetClientDataInfo("上阵伙伴");
            string[] huobanTemp = huoban.Split(',');
            for (int i = 0; i < huobanTemp.Length; i++)
            {
                if (huobanTemp[i].Length != 0)
                    AddHero(huobanTemp[i], true);
            }
        }

        /// <summary>
        /// 添加英雄触发羁绊
        /// </summary>
        public void AddHero(string sHeroName, bool bStart = false)
        {
            if (CSActionOpen.IsOpenAction("羁绊", false, null) == false)
                return;

            int Yokecount = 0;
            int currentYokecount = 0;
            string sRace = CSSoldierCfg.GetData(sHeroName).f_sRace;
            //刷新种类检查是否有激活羁绊
            if (!m_dictRaceCount.ContainsKey(sRace))
                m_dictRaceCount[sRace] = 0;
            if (!m_dictRaceHeros.ContainsKey(sRace))
                m_dictRaceHeros[sRace] = new List<string>();
            
            m_dictRaceHeros[sRace].Add(sHeroName);

            // The tier is read before and after the count goes up, and bonuses are added only when
            // it rises. For example, if GetYokeCount gives 0 for one hero and 2 for two, the
            // second hero of that race records tier 2 and adds that tier's bonuses.
            Yokecount = CSRaceYokePropertyCfg.GetYokeCount(sRace, m_dictRaceCount[sRace]);
			m_dictRaceCount[sRace]++;

            //计算最大条件
            currentYokecount = CSRaceYokePropertyCfg.GetYokeCount(sRace, m_dictRaceCount[sRace]);
           
            //调整属性
            if (currentYokecount > Yokecount) //触发羁绊
            {
                if (!m_dictYokes.ContainsKey(sRace))
                    m_dictYokes[sRace] = new List<int>();
                if (!m_dictRaceYokePro.ContainsKey(sRace))
                    m_dictRaceYokePro[sRace] = new Dictionary<string,int>();
                // m_dictYokes keeps each tier reached, in order. Only the new tier's bonuses are
                // added on top of the earlier totals, so the totals hold all reached tiers
                // together.
                m_dictYokes[sRace].Add(currentYokecount);

                CSRaceYokePropertyCfg data = CSRaceYokePropertyCfg.GetDataByYokeCount(sRace, currentYokecount);
                Dictionary<string, int> data1 = data.f_dictYokePro;
                foreach (KeyValuePair<string,int> pPair in data1)
                {
                    if (!m_dictRaceYokePro[sRace].ContainsKey(pPair.Key))
                        m_dictRaceYokePro[sRace][pPair.Key] = 0;
                    m_dictRaceYokePro[sRace][pPair.Key] += pPair.Value;
                }
                if (!bStart)
                    ShowAddYokePro(sRace, data1);
            }
        }

        /// <summary>
        /// 移除
        /// </summary>
        public void DelHero(string sHeroName)
        {
            int Yokecount = 0; //羁绊数目
            int currentYokecount = 0;
            string sRace = CSSoldierCfg.GetData(sHeroName).f_sRace;
            // A race that was never counted leaves both tiers at 0, so nothing is removed.
            // Otherwise the count drops by one. When the tier changes, the old tier is taken off
            // m_dictYokes and its bonuses are subtracted. A total that falls to 0 or below loses
            // its entry, and each subtracted bonus pops up.
            if (m_dictRaceCount.ContainsKey(sRace))
            {
                Yokecount = CSRaceYokePropertyCfg.GetYokeCount(sRace, m_dictRaceCount[sRace]);
                m_dictRaceCount[sRace]--;
                currentYokecount = CSRaceYokePropertyCfg.GetYokeCount(sRace, m_dictRaceCount[sRace]);
            }
            if (m_dictRaceHeros.ContainsKey(sRace))
            {
                // Removes only the first matching name when a race lists the same hero more than
                // once.
                m_dictRaceHeros[sRace].Remove(sHeroName);
            }

            if (currentYokecount != Yokecount)
            {
                CSRaceYokePropertyCfg data = CSRaceYokePropertyCfg.GetDataByYokeCount(sRace, Yokecount);
                CSRaceYokePropertyCfg data2 = CSRaceYokePropertyCfg.GetDataByYokeCount(sRace, currentYokecount);
                if (!m_dictYokes.ContainsKey(sRace))
                    m_dictYokes[sRace] = new List<int>();
                m_dictYokes[sRace].Remove(Yokecount);
                if (data != null)
                {
                    Dictionary<string, int> data1 = data.f_dictYokePro;
                    foreach (KeyValuePair<string, int> pPair in data1)
                    {
                        m_dictRaceYokePro[sRace][pPair.Key] -= pPair.Value;
                        if (m_dictRaceYokePro[sRace][pPair.Key] <= 0)
                            m_dictRaceYokePro[sRace].Remove(pPair.Key);
						ShowDelyokePro(pPair.Key, pPair.Value);
                    }
                }
            }
        }

        /// <summary>
        /// 进入关卡设置羁绊属性
        /// </summary>
        public void EnterBattlerSetYokePro()
        {

        }

        public static CSRaceYokeMgr f_instance
        {
            get
            {
                if (ms_instance == null)
                    ms_instance = new CSRaceYokeMgr();
                return ms_instance;
            }
        }

        
        //外面获取羁绊增加比例是乘上100后的值
        //例如a:10表示百分之十,b:0.2转化成c:20，也是表示20%
        //种族名字 -> 上阵英雄数量
        Dictionary<string, int> m_dictRaceCount;

        /// <summary>
        /// Maps a race name to the names of its counted heroes and partners, in the order they were
        /// added.
        /// </summary>
        Dictionary<string, List<string>> m_dictRaceHeros;

        //种族名字 -> 激活的羁绊对应的人数列表，最后一个显示的是最大的羁绊
        Dictionary<string, List<int>> m_dictYokes;
        //种族名字 -> 属性提升百分比
        Dictionary<string, Dictionary<string, int>> m_dictRaceYokePro;

        static CSRaceYokeMgr ms_instance;

    }

}
