using System.Collections.Generic;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Rpc;

namespace GameLogic.Item.Equip
{
    /// <summary>
    /// 英雄进阶: the four inlaid equipments are used up and the hero moves to the next stage.
    /// </summary>
    public class CSHeroAdvance
    {
        public static void HeroAdvance(string sHeroName)
        {
            CSGac2GasShellCall.HeroAdvance(sHeroName);
        }

        /// <summary>
        /// uHeroStage is the stage the server reports after the advance. The stage's inlays are
        /// cleared, the properties rebuilt and the added values shown.
        /// </summary>
        public static void ReturnHeroAdvance(bool bIsSuc, string sHeroName, int uHeroStage)
        {
            if (!bIsSuc)
            {
                return;
            }

            CSInitHeroData.DelHeroEquipInlayMsg(sHeroName);
            Dictionary<string, string> dicChangePro = CSHeroData.UpDateHeroStage(sHeroName, uHeroStage);
            CSHeroProperyData.GetData(sHeroName, true).UpdateInlayProperty();

            if (dicChangePro != null)
            {
                CSDll2Unity.ShowAdvanceProperty(dicChangePro);
            }
            CSDll2Unity.UpdateHeroData(sHeroName);
        }
    }
}
