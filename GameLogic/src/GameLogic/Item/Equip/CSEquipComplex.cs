/*
 * Passes the outcome of an equipment merge to the Unity side; only the success flag is forwarded.
 */
using GameLogic.Framework;

namespace GameLogic.Item.Equip
{
    /// <summary>
    /// 装备合成的返回
    /// </summary>
    public class CSEquipComplex
    {
        public static void ReturnEquipComplex(bool bIsSuc, string sEquipName)
        {
            CSDll2Unity.RetEquipComplexRes(bIsSuc);
        }
    }
}
