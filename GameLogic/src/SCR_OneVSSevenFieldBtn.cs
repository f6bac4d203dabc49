/*
 * Sets up one cell of the OneVSSeven level list, either as a level marker or as the final reward
 * box. Init chooses the role from bBox. Box cells build a hidden award preview from the "1vs7通关奖励"
 * config and read CSOneVSSeven.ms_uAwardType, which decides whether pressing the box shows the
 * preview (0) or clicking it claims the award (1).
 */
using UnityEngine;
using GameLogic.Scene.BattleScene.OneVSSeven;
using GameLogic.UI.Common.Reward;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Config;
using GameLogic.Scene.BattleScene;

public class SCR_OneVSSevenFieldBtn : MonoBehaviour {

    public GameObject _goComplete;

    public GameObject _goSelected;

    // 关卡名
    public GameObject _goFieldDesc;

    // 奖励宝箱
    public GameObject _goAwardBox;

    // 骷髅
    public UISprite _BoxSp;

    //奖励道具
    SCR_AwardItemShow m_scrAwardShow;

    /// <summary>
    /// Copied from CSOneVSSeven.ms_uAwardType in Init; 0 enables the press preview and 1 enables
    /// claiming.
    /// </summary>
    int m_uAwardType;

    void Start()
    {
        UIEventListener.Get(_goAwardBox).onClick = DoAward;
        UIEventListener.Get(_goAwardBox).onPress = ShowAward;
    }

    // 显示宝箱奖励道具
    void ShowAward(GameObject go, bool bIsPress)
    {
        if (bIsPress)
        {
            GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");
        }

        // m_scrAwardShow exists only for box cells, so this needs Init to have run with bBox true.
        if (m_uAwardType == 0)
        {
            m_scrAwardShow.gameObject.SetActive(bIsPress);
        }            
    }

    // 点击宝箱领取奖励
    void DoAward(GameObject go)
    {
        if (m_uAwardType == 1)
        {
            GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");
            CSOneVSSeven.GetOneVsSevenAward();
        }
    }

    public void Init(int uIndex, int uCurLevel, bool bBox)
    {
        if (bBox)
        {
            // 创建一个奖励预览
            GameObject obj = CSPrefabMgr.CreateGameObject("AwardShow");
            m_scrAwardShow = obj.GetComponent<SCR_AwardItemShow>();
            m_scrAwardShow.transform.parent = transform;
            m_scrAwardShow.transform.localScale = Vector3.one * .8f;
            m_scrAwardShow.transform.localPosition = Vector3.right * 90;

            string sAwardStr = CSActivitiesStrValueCfg.GetData("1vs7通关奖励").f_sValue;
            // The first list element is used as the item name and the second is parsed as its
            // count.
            System.Collections.Generic.List<string> strlst = CSBattleMgr.f_instance.StrToList(sAwardStr);

            m_scrAwardShow.SetShow(strlst[0], int.Parse(strlst[1]));

            m_scrAwardShow.gameObject.SetActive(false);
        }

        _goFieldDesc.SetActive(!bBox);
        _goAwardBox.SetActive(bBox);
        m_uAwardType = CSOneVSSeven.ms_uAwardType;

        if (bBox)
        {
            _goComplete.SetActive(false);
            _goSelected.SetActive(false);
            // A box cell hides its own sprite and both level markers.
            GetComponent<UISprite>().enabled = false;

            // 判断宝箱状态 骷髅 标志
            _BoxSp.spriteName = m_uAwardType == 0 ? "骷髅2" : "骷髅";

            return;
        }         

        // 显示不同状态的关卡图片
        // 已通关
        if (uIndex < uCurLevel && uIndex != uCurLevel - 1)
        {
            _goComplete.SetActive(true);
            _goSelected.SetActive(false);
        }
        else if ((uCurLevel == 7 && uIndex == 7) || uIndex == uCurLevel - 1)
        {
            // 当前关卡， 或全部通关
            _goComplete.SetActive(false);
            _goSelected.SetActive(true);
        }
        else
        {
            _goComplete.SetActive(false);
            _goSelected.SetActive(false);
        }

        // The label shows the one-based level number.
        _goFieldDesc.GetComponent<UILabel>().text = "第" + (uIndex + 1) + "关";
	}
}
