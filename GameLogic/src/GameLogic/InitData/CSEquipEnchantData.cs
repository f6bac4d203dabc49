using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Framework;

namespace GameLogic.InitData
{
    /// <summary>
    /// 英雄附魔数据, as the server sends it for each hero.
    /// </summary>
    class CSEquipEnchantData
    {
        private string m_sContent;      //附魔内容
        private int m_uTotalCount;      //附魔总次数
        private int m_uSpentCount;      //已用次数

        private static Dictionary<string, CSEquipEnchantData> ms_dicEnchantData = new Dictionary<string, CSEquipEnchantData>();

        /// <summary>
        /// A later message for the same hero replaces the earlier one.
        /// </summary>
        public static void UpdateHeroEnchantMsg(string sHeroName, string sContent, int uTotalCount, int uSpentCount)
        {
            if (!ms_dicEnchantData.ContainsKey(sHeroName))
            {
                ms_dicEnchantData[sHeroName] = new CSEquipEnchantData();
            }
            CSEquipEnchantData data = ms_dicEnchantData[sHeroName];
            data.m_sContent = sContent;
            data.m_uTotalCount = uTotalCount;
            data.m_uSpentCount = uSpentCount;
            // an open enchant window shows the new levels (no one listens while it is closed)
            RetHeroEnchantEquip(sHeroName);
        }

        /// <summary>
        /// Sends the hero's equipment slots to the enchant view: the inlaid item (or the one the
        /// hero's stage needs), its colour or grey icon, quality frame, enchant level and whether the
        /// slot is inlaid. The content is read as one enchant level per slot, comma-separated in slot
        /// order; a slot without one shows level 0.
        /// </summary>
        public static void RetHeroEnchantEquip(string sHeroName)
        {
            CSHeroData heroData = CSHeroData.GetHeroData(sHeroName);
            int uHeroStage = heroData != null ? heroData.f_uHeroStage : 1;
            Dictionary<int, string> dicInlay = CSInitHeroData.GetHeroEquipInlayMsg(sHeroName);
            string[] arrLevel = (ms_dicEnchantData.ContainsKey(sHeroName) && ms_dicEnchantData[sHeroName].m_sContent != null)
                ? ms_dicEnchantData[sHeroName].m_sContent.Split(',') : new string[0];

            List<string> lstItemName = new List<string>();
            List<string> lstImg = new List<string>();
            List<string> lstQuality = new List<string>();
            List<int> lstEnchantLevel = new List<int>();
            List<bool> lstHaveEquip = new List<bool>();
            int uPartNum = CSMainLineValueCfg.GetData("装备个数").num;
            for (int uPart = 1; uPart <= uPartNum; uPart++)
            {
                bool bHave = CSInitHeroData.RetEquipInlayState(sHeroName, uPart);
                string sItemName = bHave ? dicInlay[uPart] : CSHeroAdvanceCfg.GetData(sHeroName + "_" + uHeroStage).GetNeedItemName(uPart);
                CSBaseItemCfg cfg = CSBaseItemCfg.GetData(sItemName);
                int uLevel = 0;
                if (uPart <= arrLevel.Length)
                {
                    int.TryParse(arrLevel[uPart - 1], out uLevel);
                }
                lstItemName.Add(sItemName);
                lstImg.Add(bHave ? cfg.f_sColorIconId : cfg.f_sGreyIconId);
                lstQuality.Add(cfg.f_sQualityImageId);
                lstEnchantLevel.Add(uLevel);
                lstHaveEquip.Add(bHave);
            }
            CSDll2Unity.SetEnchantEquip(lstItemName, lstImg, lstQuality, lstEnchantLevel, lstHaveEquip);
        }

        public static void ClearData()
        {
            ms_dicEnchantData.Clear();
        }
    }
}
