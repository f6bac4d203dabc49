/*
 * Fills the elite-stage first-clear reward panel. Init sets the count label to "5" and builds one
 * common item icon under _goItem from the reward string in CSBattleStrValueCfg. No Unity callback
 * here calls Init; it runs only when invoked.
 */
using UnityEngine;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Common;
using GameLogic.Common.Icon;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Statistics;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameEngine.Tick;
using GameLogic.Scene.BattleScene.BattleAddSoldier;
using GameLogic.Scene;
using GameLogic.Config;

public class SCR_EliteExtraAward : MonoBehaviour 
{
    public GameObject _goItem;
    public UILabel _labelCount;

    public void Init()
    {
        _labelCount.text = "5";
        string sReward = CSBattleStrValueCfg.GetData("精英本首次通关奖励").Value;

        // The icon is created as a child of _goItem at scale 1 and then initialised from the
        // reward string.
        GameObject objItem = CSCommonBaseItem.f_instance.CreateCommonBaseItem(_goItem.transform, 1f);
        CSCommonBaseItem.f_instance.InitCommonBaseItem(objItem, sReward, true, true, 1f, 1f, 1, false);
    }
}
