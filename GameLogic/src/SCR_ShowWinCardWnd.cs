/*
 * Shows a won item with its name, count, description, icon cell and a success animation. InitWnd
 * fills the window and allows exit only after the main scale tween's duration has passed. A
 * background click then closes the display through the card manager and calls the return or
 * refresh step of whichever screen has its skip or click flag set.
 */
using UnityEngine;

/// <summary>
/// 赢得物品奖励提示窗口
/// </summary>
public class SCR_ShowWinCardWnd : MonoBehaviour
{
    public GameObject _goMainCenter;

    public GameObject _goBigBG;

    public GameObject _goCommonBaseItemParent;

    public UILabel _goDescLabel;

    public UILabel _goItemName;

    public UILabel _goItemCount;

    public GameObject _goStoneDesc;

    bool m_bCanExit;

    TweenScale m_tweenScale;

    GameObject m_goSuccessAni;


    void Awake()
    {
        m_tweenScale = _goMainCenter.GetComponent<TweenScale>();
    }

    void Start()
    {
        UIEventListener.Get(_goBigBG).onClick = DoExit;
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    public void InitWnd(string sName, int uCount, bool bIsStone)
    {
        //设置英雄之石专属属性
        _goStoneDesc.SetActive(bIsStone);

        //设置描述
        _goDescLabel.text = GameLogic.Config.CSBaseItemCfg.GetData(sName).f_sItemDes;

        //设置名称
        _goItemName.text = sName;

        //设置数量
        _goItemCount.text = uCount + "";

        // The icon cell's scale is read from config under a fixed key.
        float fCommonBaseItemScale = GameLogic.Config.CSBaseScaleValueCfg.GetData("打捞获得物品缩放").f_fItemScale;
        //创建物品格子
        Transform csParent = _goCommonBaseItemParent.transform;
        GameObject goCommonBaseItem = GameLogic.Common.Icon.CSCommonBaseItem.f_instance.CreateCommonBaseItem(csParent, fCommonBaseItemScale);
        //生成具体道具格子
        GameLogic.Common.Icon.CSCommonBaseItem.f_instance.InitCommonBaseItem(goCommonBaseItem, sName, true, true);

        // m_bCanExit is set only after the opening tween's length, so background clicks that come
        // earlier are ignored.
        Invoke("TweenScaleEnd", m_tweenScale.duration);

        //创建一个成功动画，已创建则不再创建
        if (m_goSuccessAni == null)
        {
            m_goSuccessAni = GameLogic.Common.CSPrefabMgr.CreateGameObject("SusseedAni");
        }
        m_goSuccessAni.transform.parent = this.transform;
        m_goSuccessAni.transform.localPosition = Vector3.zero;
        m_goSuccessAni.transform.localScale = Vector3.one;
    }

    void TweenScaleEnd()
    {
        m_bCanExit = true;
    }

    private void DoExit(GameObject go)
    {
        if (m_bCanExit)
        {
            GameLogic.Scene.selectLevelScene.card.CSCardMgr.f_instance.DestroyShowWnd();
            // These checks are independent, so every manager that exists with its flag set is
            // acted on.
            if (SCR_RaceMgr.f_instance != null && SCR_RaceMgr.f_instance.f_bIsClickSkipBtn)
            {
                SCR_RaceMgr.f_instance.ShowHeroReturnToMainLine();
            }
            if (SCR_CardWndMgr.f_instance != null && SCR_CardWndMgr.f_instance.f_bIsClickSkipBtn)
            {
                SCR_CardWndMgr.f_instance.ShowHeroReturnToMainLine();
            }
            if (SCR_Cage.f_instance != null && SCR_Cage.f_instance.f_bIsOnClick)
            {
                SCR_Cage.f_instance.Refresh();
            }
        }
    }

}
