using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.ConcretEntity.Character.Property;

namespace GameLogic.Item.Equip
{
    /// <summary>
    /// Sum of the properties of the equipment inlaid on one hero, read from each item's rows in
    /// CSItemPropertyCfg.
    /// </summary>
    public class CSEquipInlayProperty
    {
        private Dictionary<EProperty, float> m_dicProperty = new Dictionary<EProperty, float>();

        /// <summary>
        /// Built from the hero's current inlays; null when nothing is inlaid.
        /// </summary>
        public static CSEquipInlayProperty GetInlayPropertyData(string sHeroName)
        {
            Dictionary<int, string> dicInlay = CSInitHeroData.GetHeroEquipInlayMsg(sHeroName);
            if (dicInlay == null || dicInlay.Count == 0)
            {
                return null;
            }

            CSEquipInlayProperty data = new CSEquipInlayProperty();
            foreach (string sItemName in dicInlay.Values)
            {
                List<CSItemPropertyCfg> lstProperty = CSItemPropertyCfg.GetData(sItemName);
                if (lstProperty == null)
                {
                    continue;
                }
                for (int i = 0; i < lstProperty.Count; i++)
                {
                    // Property names as the rune suits name them; other rows (e.g. "经验") are
                    // not equipment properties.
                    EProperty eP;
                    switch (lstProperty[i].f_sItemType)
                    {
                        case "生命": eP = EProperty.eP_MaxHp; break;
                        case "攻击": eP = EProperty.eP_ATK; break;
                        case "闪避": eP = EProperty.eP_Avoid; break;
                        default: continue;
                    }
                    if (!data.m_dicProperty.ContainsKey(eP))
                    {
                        data.m_dicProperty[eP] = 0;
                    }
                    data.m_dicProperty[eP] += lstProperty[i].f_uPropertyValue;
                }
            }
            return data;
        }

        public float GetProperty(EProperty ePro)
        {
            if (m_dicProperty.ContainsKey(ePro))
            {
                return m_dicProperty[ePro];
            }
            return 0;
        }
    }
}
