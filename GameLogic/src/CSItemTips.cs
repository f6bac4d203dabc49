/*
 * Shows one item tooltip at a time. CreateItemTips first destroys any earlier tip and skips items
 * that have no tip config. It then plays a click sound, builds the tip prefab under the given
 * parent and hands the name and position to SCR_AwardItemTips.
 */
using UnityEngine;
using GameLogic.Common;


internal class CSItemTips
{
    static GameObject ms_goTips;

    public static void CreateItemTips(Transform transform, Vector3 vecPos, string sItemName)
    {
        DestroyTips();
        if (false == GameLogic.Config.CSBaseItemCfg.HaveItemTips(sItemName))//没有物品
        {
            return;
        }
        GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");
        ms_goTips = CSPrefabMgr.CreateGameObject("ItemTips");
        ms_goTips.transform.parent = transform;
        ms_goTips.transform.localScale = Vector3.one;

        SCR_AwardItemTips scrAwardItemTips = ms_goTips.GetComponent<SCR_AwardItemTips>();
        scrAwardItemTips.Init(sItemName, vecPos);
    }

    public static void DestroyTips()
    {
        if (ms_goTips)
        {
            Object.Destroy(ms_goTips);
            ms_goTips = null;
        }
    }
}
