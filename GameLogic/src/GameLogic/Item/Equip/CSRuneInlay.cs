/*
 * Sends a rune inlay request to the server only when the bag holds at least one of that rune, and
 * logs the success or failure reported back. A request with none of the rune in the bag is dropped
 * without notice.
 */
namespace GameLogic.Item.Equip
{
    public class CSRuneInlay
    {
        /// <summary>
        /// 符文镶嵌
        /// </summary>
        public static void HeroRuneInlay(string sHeroName, string sRuneName, int uPart)
        {
            int uCount = InitData.CSInitHeroData.GetBagItemCount(sRuneName);
            if (uCount > 0)
            {
                Rpc.CSGac2GasShellCall.HeroRuneInlay(sHeroName, sRuneName, uPart);
            }
        }

        /// <summary>
        /// 号牌符文镶嵌返回
        /// </summary>
        public static void ReturnHeroRuneInlay(bool bIsSuc, string sHeroName)
        {
            if (bIsSuc)
            {
                UnityEngine.Debug.Log("镶嵌成功");
                return;
            }
            UnityEngine.Debug.Log("镶嵌失败");
        }
    }
}
