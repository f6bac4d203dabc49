/*
 * Shows the reward from one ball drop and, when closed, hands control back to SCR_BallGameMgr. The
 * start and close flags are re-enabled, the board's holes are removed, and fresh game data is
 * requested over RPC with the seconds elapsed since the gold cooldown began.
 */
using UnityEngine;

namespace GameLogic.UI.Activities
{
    /// <summary>
    /// 跳一跳 奖励物品脚本
    /// </summary>
    public class SCR_BallGameAward : MonoBehaviour
    {
        public UIGrid _grid;


        public void ShowAward(string sAwardType, string sAwardName, int uAwardNum)
        {
            // A zero or negative amount adds no item, leaving the panel with an empty grid.
            if (uAwardNum > 0)
            {
                GameObject goAwardItem = GameLogic.Common.CSPrefabMgr.CreateGameObject("AwardItem");
                goAwardItem.transform.parent = _grid.transform;
                goAwardItem.transform.localPosition = Vector3.zero;
                goAwardItem.transform.localScale = Vector3.one;

                SCR_AwardItem awardItem = goAwardItem.GetComponent<SCR_AwardItem>();
                awardItem.Init(sAwardName, uAwardNum, false, 0f);
                awardItem._goItem.SetActive(true);
            }
        }

        public void CloseBallGameAward()
        {
            Destroy(gameObject);

            if (SCR_BallGameMgr.ms_Instance != null)
            {
                SCR_BallGameMgr.ms_Instance.m_bCanStartBallGame = true;
                SCR_BallGameMgr.ms_Instance.m_bCanCloseBallGame = true;
                Scene.BattleScene.Activities.CSBallGameMgr._UpdateBallGame = true;
                SCR_BallGame.ms_Instance.DestroyHole();

                // A zero _uGoldCDTime means no cooldown is running, so 0 is sent; otherwise the
                // current time converted by ConvertDateTimeInt minus the stored start.
                int uDaltTime = Scene.BattleScene.Activities.CSBallGameMgr._uGoldCDTime == 0 ? 0 : (int)(Engine.DateTimes.CSDateTimes.ConvertDateTimeInt(System.DateTime.Now) - Scene.BattleScene.Activities.CSBallGameMgr._uGoldCDTime);

                Rpc.CSGac2GasShellCall.GetBallGameData(uDaltTime);
            }
        }
    }
}
