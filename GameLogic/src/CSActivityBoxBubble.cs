/*
 * Shows one reward bubble for an activity box at a time. The static helper destroys any existing
 * bubble, creates the "ActivityBoxBubble" prefab under the activity panel and passes the box name
 * and position to the bubble's component. That component looks up the box's rewards and sizes its
 * background to the reward count. It then places the background, spawns one "AwardItem" per reward
 * under a grid and asks the grid to lay them out. ms_bShow records whether a bubble currently
 * exists, so callers can toggle it.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common;
using GameLogic.Config;
/// <summary>
/// 活动奖励气泡产生
/// </summary>
public class CSActivityBoxBubble : MonoBehaviour
{
    public static bool ms_bShow = false;
    static GameObject ms_goAwardBubble;

    public static void CreateBubble(string sActivityBox, Vector3 vexPos)
    {
        // Destroying first keeps a single bubble, because the static reference is overwritten just
        // below.
        DestoryBubble();
        ms_bShow = true;
        ms_goAwardBubble = CSPrefabMgr.CreateGameObject("ActivityBoxBubble");
        // Requires SCR_ActivityPanel.f_instance to exist; the bubble is parented to the panel.
        ms_goAwardBubble.transform.parent = SCR_ActivityPanel.f_instance.transform;
        ms_goAwardBubble.transform.localPosition = Vector3.zero;
        ms_goAwardBubble.transform.localScale = Vector3.one;

        SCR_ActivityBoxBubble pSC = ms_goAwardBubble.GetComponent<SCR_ActivityBoxBubble>();
        pSC.ShowAwardBubble(sActivityBox, vexPos);
    }

    public static void DestoryBubble()
    {
        // ms_bShow is only cleared when a bubble object is held.
        if (ms_goAwardBubble != null)
        {
            ms_bShow = false;
            Destroy(ms_goAwardBubble);
            ms_goAwardBubble = null;
        }
    }
}

public class SCR_ActivityBoxBubble : MonoBehaviour
{
    public GameObject _goGrid;
    public GameObject _goChild;
    public void ShowAwardBubble(string sActivityBox, Vector3 vexPos)
    {
        Dictionary<string, int> dicItem = CSActivitiesBoxAwardCfg.GetAward(sActivityBox);

        UIGrid pGrid = _goGrid.GetComponent<UIGrid>();
        UISprite pChild = _goChild.GetComponent<UISprite>();

        // Background width grows with the reward count, e.g. 3 rewards with cellWidth 100 give 3 ×
        // 100 + 50 = 350.
        pChild.width = (int)(dicItem.Count * pGrid.cellWidth) + 50;
        // vexPos is a struct copy, so shifting it by half a cell (50 for cellWidth 100) does not
        // change the caller's vector.
        vexPos.x += pGrid.cellWidth * 0.5f;
        _goChild.transform.localPosition = vexPos;

        foreach (KeyValuePair<string, int> keyValue in dicItem)
        {
            GameObject pAwardEffect = CSPrefabMgr.CreateGameObject("AwardItem");
            pAwardEffect.transform.parent = _goGrid.transform;
            pAwardEffect.transform.localPosition = Vector3.zero;
            pAwardEffect.transform.localScale = Vector3.one;
            SCR_AwardItem pSC = pAwardEffect.GetComponent<SCR_AwardItem>();
            pSC.Init(keyValue.Key, keyValue.Value, true, 0f);
        }

        // Setting repositionNow makes the UIGrid lay out the newly added children on its next
        // update.
        pGrid.repositionNow = true;
    }
}
