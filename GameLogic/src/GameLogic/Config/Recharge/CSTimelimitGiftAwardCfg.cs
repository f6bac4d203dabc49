/*
 * Groups the time-limited gift award rows by gift name. Each gift holds a list of items with their
 * names, counts and types in file order. Lookups return the whole list, a single item by name, or
 * a name-to-count map built from the list. All three read the map filled once by the static
 * constructor.
 */
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config.Recharge
{
    class CSTimelimitGiftAwardCfg
    {
        private string m_sRealName;
        private string m_sItemName;
        private int m_uItemNum;
        private string m_sItemType;

        static Dictionary<string, List<CSTimelimitGiftAwardCfg>> m_dicData = new Dictionary<string, List<CSTimelimitGiftAwardCfg>>();

        static CSTimelimitGiftAwardCfg()
        {
            Load("Recharge/TimelimitGiftAwardCfg");
        }

        static void Load(string sFileName)
        {
            List<Dictionary<string, string>> file = CSCfgLoad.LoadTxtData(sFileName);
            int num = file.Count;

            for (int i = 1; i < num; i++)
            {
                CSTimelimitGiftAwardCfg data = new CSTimelimitGiftAwardCfg();

                data.m_sRealName = file[i]["礼包名"];
                data.m_sItemName = file[i]["物品名"];
                data.m_uItemNum = int.Parse(file[i]["物品数量"]);
                data.m_sItemType = file[i]["物品类型"];

                // The first row for a gift creates its list, and later rows with the same gift
                // name append to it, so one gift may hold many items.
                if(!m_dicData.ContainsKey(data.m_sRealName))
                {
                    m_dicData[data.m_sRealName] = new List<CSTimelimitGiftAwardCfg>();
                }

                m_dicData[data.m_sRealName].Add(data);
            }
        }

        //得到一个礼包下所有奖励的配置信息和对应信息的CSTimelimitGiftAwardCfg的实例
        public static List<CSTimelimitGiftAwardCfg> GetData(string sRealName)
        {
            // Returns null for an unknown gift name.
            if(m_dicData.ContainsKey(sRealName))return m_dicData[sRealName];
            return null;
        }

        //得到其中一个物品的配置信息和对应信息的CSTimelimitGiftAwardCfg实例
        public static CSTimelimitGiftAwardCfg GetData(string sRealName, string sItemName )
        {
            // The gift name must exist: this branch only logs, and the list fetched next is used
            // without a null check.
            if (!m_dicData.ContainsKey(sRealName))
            {
                Debug.LogError("TimelimitGiftAwardCfg配置表中没有索引:" + sRealName);
            }
            CSTimelimitGiftAwardCfg Item = null;
            List<CSTimelimitGiftAwardCfg> ItemList = GetData(sRealName);
            // The loop does not stop at a match, so if one gift lists the same item name twice,
            // the later row is returned.
            for (int i = 0; i < ItemList.Count; i++)
            {
                if (ItemList[i].f_sItemName == sItemName)
                {
                    Item = ItemList[i];
                }
            }
            if(Item==null)
            {
                Debug.LogError("TimelimitGiftAwardCfg配置表中索引为:" + sRealName + "的没有配置物品:" + sItemName);
            }
            return Item;
        }

        //根据礼包名得到该礼包奖励实物的名称以及对应的个数信息
        public static Dictionary<string, int> GetAward(string sRealName )
        {
            Dictionary<string, int> ItemNameCount = new Dictionary<string, int>();
            // The gift name must exist, since the list is used without a null check. An item name
            // listed twice keeps the count of its later row: A×1 then A×3 gives A→3.
            List<CSTimelimitGiftAwardCfg> ItemList = GetData(sRealName);
            for (int i = 0; i < ItemList.Count; i++)
            {
                ItemNameCount[ItemList[i].f_sItemName] = ItemList[i].f_uItemNum;
            }

            return ItemNameCount;
        }

        public string f_sItemName
        {
            get { return m_sItemName; }
        }
        public int f_uItemNum
        {
            get { return m_uItemNum; }
        }
        public string f_sItemType
        {
            get { return m_sItemType; }
        }
    }
}
