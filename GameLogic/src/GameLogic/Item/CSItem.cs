using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Rpc;

namespace GameLogic.Item
{
    /// <summary>
    /// GM commands that give items.
    /// </summary>
    public class CSItem
    {
        //GM 一次给全部物品时每种的个数
        private const int ms_uGMAllItemCount = 99;

        /// <summary>
        /// Input is "name" or "name,count"; without a count one item is given.
        /// </summary>
        public static void GM_AddItem(string sInput)
        {
            string[] arrInput = sInput.Split(',');
            int uCount = arrInput.Length > 1 ? int.Parse(arrInput[1]) : 1;
            CSGac2GasShellCall.GM_AddItem(arrInput[0], uCount);
        }

        public static void GM_AddItemAll()
        {
            List<string> lstAllItem = CSBaseItemCfg.GetAllItem();
            for (int i = 0; i < lstAllItem.Count; i++)
            {
                CSGac2GasShellCall.GM_AddItem(lstAllItem[i], ms_uGMAllItemCount);
            }
        }
    }
}
