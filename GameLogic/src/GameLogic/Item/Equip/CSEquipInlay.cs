using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Item.Hero;

namespace GameLogic.Item.Equip
{
    /// <summary>
    /// 英雄镶嵌装备的返回
    /// </summary>
    public class CSEquipInlay
    {
        /// <summary>
        /// On success the equipment is stored in the part of the hero's current stage that needs
        /// it, and the hero's properties and the hero window are refreshed.
        /// </summary>
        public static void ReturnHeroEquipInlay(bool bIsSuc, string sHeroName, string sEquipName)
        {
            if (bIsSuc)
            {
                CSHeroData heroData = CSHeroData.GetHeroData(sHeroName);
                int uHeroStage = heroData != null ? heroData.f_uHeroStage : 1;
                CSHeroAdvanceCfg advanceCfg = CSHeroAdvanceCfg.GetData(sHeroName + "_" + uHeroStage);
                if (advanceCfg != null)
                {
                    // Parts are 1 to 4.
                    for (int uPart = 1; uPart <= 4; uPart++)
                    {
                        if (advanceCfg.GetNeedItemName(uPart) == sEquipName)
                        {
                            CSInitHeroData.InitHeroEquipInlayMsgBegin(sHeroName, uPart, sEquipName);
                            break;
                        }
                    }
                }
            }

            CSDll2Unity.RetEquipInlayRes(bIsSuc);

            if (bIsSuc && SCR_HeroMainMgr.f_instance != null)
            {
                CSHeroMain.GetHeroMainData(sHeroName);
            }
        }
    }
}
