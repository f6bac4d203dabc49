/*
 * Loads the time-limited gift table into one object per gift name. Each object holds the display
 * name, icon, discount text, order, required level, current and original price, and duration. The
 * static constructor loads it on first use, and GetData returns the row for a gift name or null.
 */
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Loader;

namespace GameLogic.Config.Recharge
{
    class CSTimelimitGiftCfg
    {
        //时间,所需vip等级,原价，现价，优惠（描述），礼包icon名
        //礼包名，显示名,礼包类型,权重
        private string m_sRealName;
        private string m_sDisplayName;
        private string m_sGiftIcon;
        private string m_sFavorable;
        private int m_uOrder;
        private int m_uLevel;
        private int m_uNowPrice;
        private int m_uOldPrice;
        private float m_fTime;
        
        /// <summary>
        /// Keyed by the gift-name column; a later row with the same name replaces an earlier one.
        /// </summary>
        static Dictionary<string, CSTimelimitGiftCfg> m_dicData = new Dictionary<string,CSTimelimitGiftCfg>();

        static CSTimelimitGiftCfg()
        {
            Load("Recharge/TimelimitGiftCfg");
        }

        static void Load(string sFileName)
        {
            List<Dictionary<string, string>> file = CSCfgLoad.LoadTxtData(sFileName);
            int num = file.Count;

            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < num; i++)
            {
                CSTimelimitGiftCfg data = new CSTimelimitGiftCfg();

                data.m_sRealName = file[i]["礼包名"];
                data.m_sGiftIcon = file[i]["贴图名"];
                data.m_sDisplayName = file[i]["显示名"];
                data.m_sFavorable = file[i]["优惠"];
                // Order, level and both prices use int.Parse, and the duration uses float.Parse. A
                // blank or malformed cell throws and ends the load, leaving only the rows read
                // before it.
                data.m_uOrder = int.Parse(file[i]["顺序"]);
                data.m_uLevel = int.Parse(file[i]["等级"]);
                data.m_uNowPrice = int.Parse(file[i]["现价"]);
                data.m_uOldPrice = int.Parse(file[i]["原价"]);
                data.m_fTime = float.Parse(file[i]["时间"]);

                m_dicData[data.m_sRealName] = data;
            }
        }

        //得到该限时礼包的配置信息和该CSTimelimitGiftCfg的实例
        public static CSTimelimitGiftCfg GetData(string sRealName)
        {
            // An unknown name returns null here without logging.
            if (m_dicData.ContainsKey(sRealName)) return m_dicData[sRealName];

            return null;
        }


        //得到显示名
        public string f_sDisplayName
        {
            get { return m_sDisplayName; }
        }

        //得到大图名
        public string f_sGiftIcon
        {
            get { return m_sGiftIcon; }
        }

        //得到描述文本
        public string f_sFavorable
        {
            get { return m_sFavorable; }
        }

        //得到顺序
        public int f_uOrder
        {
            get { return m_uOrder; }
        }

        //得到该礼包所需充值等级
        public int f_uLevel
        {
            get { return m_uLevel; }
        }

        //得到礼包现值
        public int f_uNowPrice
        {
            get { return m_uNowPrice; }
        }

        //得到礼包原价
        public int f_uOldPrice
        {
            get { return m_uOldPrice; }
        }

        //得到礼包持续时间
        public float f_fTime
        {
            get { return m_fTime; }
        }
    }
}
