/*
 * Shows how many draws are left in the current group of ten, asks the server to save a gift when
 * one is due, then plays the gift animation and shows the reward card. Init sets the count and,
 * when a gift is due, enables the background collider and sends SaveGiveHero. ShowGiveCard stores
 * the gift details and starts the GivePanelAni prefab. ShowHeroCard then shows either exchanged
 * soul-stone items or the whole hero, and unlocks the ten-draw page. Refresh restores the cage
 * afterwards, and pressing the cage shows a tip that is destroyed on release.
 */
using GameLogic.Common;
using GameLogic.Framework;
using GameLogic.Rpc;
using GameLogic.Scene.selectLevelScene.card;
using UnityEngine;

using System.Collections.Generic;



public class SCR_Cage : MonoBehaviour {

    public UILabel _countLabel;                     //距离结果还剩多少次
    public GameObject _goCage;                      //自己的模型
    public GameObject _goBg;                        //背景精灵

    private int m_uShowCount = 0;                   //显示的次数
    private GameObject m_tipsObj = null;            //气泡组件

    private bool m_bIsOnClick = false;//此次赠送是否已经点击过
    /// <summary>
    /// Set in Start to the most recently started instance, so other code can reach the cage without
    /// holding a reference.
    /// </summary>
    public static SCR_Cage f_instance = null;
    private GameObject m_givePanelAni = null;
    /// <summary>
    /// Set by ShowGiveCard: true shows exchanged soul-stone items, false shows the whole hero.
    /// </summary>
    private bool m_bIsChangeStone = false;
    private string m_sHeroName = "";
    private int m_uLevelStar = 1;
    private SCR_DrawCardTenTimes m_csDrawCardTenTimes = null;
    /// <summary>
    /// 组件创建执行方法 
    /// </summary>
    void Start()
    {
        f_instance = this;
        UIEventListener.Get(_goCage).onPress = OnPressCage;         // 添加事件，键值对（按钮所在物体，被调用的方法） 
    }

    /// <summary>
    /// 创建预设
    /// </summary>
    /// <param name="uCount">抽卡次数</param>
    /// <param name="uGive">赠送次数</param>
    public void Init(int uCount, int uGive, SCR_DrawCardTenTimes csDrawCardTenTimes = null)
    {
        m_bIsOnClick = false;
        // Draws left in the current group of ten. For example, uCount 23 gives 10 - 3 = 7, and a
        // multiple of ten such as 0 or 20 gives 10. For non-negative counts the value is always 1
        // to 10.
        m_uShowCount = (10 - uCount % 10);
        _countLabel.text = m_uShowCount.ToString();
        m_csDrawCardTenTimes = csDrawCardTenTimes;
        // A gift is due only when some draws have been made and none has been given yet. The
        // background collider is switched on for it, and Refresh switches it off again.
        if (uCount != 0 && uGive == 0)
        {
            _goBg.GetComponent<BoxCollider>().enabled = true;
            if (!m_bIsOnClick)
            {
                m_bIsOnClick = true;
                // m_bIsOnClick was cleared above, so each Init that finds a gift due sends one
                // save request. Others read the flag through f_bIsOnClick.
                CSGac2GasShellCall.SaveGiveHero();
            }
        }
        // with no gift due, the ten-draw page can be closed at once (else after the gift, ShowHeroCard)
        else if (csDrawCardTenTimes != null)
            csDrawCardTenTimes.f_bIsCanClick = true;
    }
    
    /// <summary>
    /// 显示赠送物体的动画
    /// </summary>
    public void ShowGiveCard(bool bIsSuccess, bool bIsChangeStone, string sHeroName, int uLevelStar)
    {
        m_bIsChangeStone = bIsChangeStone;
        m_sHeroName = sHeroName;
        m_uLevelStar = uLevelStar;
        ShowGiveAni();
    }
    /// <summary>
    /// 显示赠送的武将卡片
    /// </summary>
    public void ShowHeroCard()
    {
        // Dropping the reference makes the next ShowGiveAni create a fresh GivePanelAni prefab
        // instead of reusing this one.
        m_givePanelAni = null;
        int uCount = 1;
        // 碎片
        if (m_bIsChangeStone)
        {
            // A missing config row logs an error and returns before the ten-draw page is unlocked.
            if (GameLogic.Config.CSHeroSoulStoneCfg.GetData(m_sHeroName, m_uLevelStar) == null)
            {
                Debug.LogError("在HeroSoulStoneCfg表中未找到 名字:[" + m_sHeroName + "],星级:" + m_uLevelStar + "的行");
                return;
            }
            string sItemName = GameLogic.Config.CSHeroSoulStoneCfg.GetData(m_sHeroName, m_uLevelStar).f_sExchangeStoneName;
            uCount = GameLogic.Config.CSHeroSoulStoneCfg.GetData(m_sHeroName, m_uLevelStar).f_uExchangeStoneNum;
            CSCardMgr.f_instance.CreateShowGetItem(sItemName, uCount, m_bIsChangeStone);
        }
        // 完整宠物
        else
        {
            List<Dictionary<string, string>> tmpInfoList = new List<Dictionary<string, string>>();
            Dictionary<string, string> tmpDic = new Dictionary<string, string>();
            // ShowHero takes a list of name-to-type maps; here a single entry marks the name as a
            // hero.
            tmpDic[m_sHeroName] = "Hero";
            uCount = 1;
            tmpInfoList.Add(tmpDic);
            I_Unity2Dll.ShowHero(tmpInfoList, uCount, true);
        }
        if (m_csDrawCardTenTimes != null)
        {
            m_csDrawCardTenTimes.f_bIsCanClick = true;
        }
    }    
    /// <summary>
    /// 显示赠送的动画
    /// </summary>
    private void ShowGiveAni()
    {
        // Hides the cage while the gift plays. The animation object is reused until ShowHeroCard
        // clears the reference.
        _goCage.SetActive(false);
        if (m_givePanelAni == null)
        {
            m_givePanelAni = CSPrefabMgr.CreateGameObject("GivePanelAni");
        }
        Transform tf = m_givePanelAni.transform;
        // Placed as a sibling of the cage, at the parent's origin with unit scale, so it overlays
        // the same panel.
        tf.parent = this.transform.parent;
        tf.localScale = Vector3.one;
        tf.localPosition = Vector3.zero;
        SCR_CageAni gpa = m_givePanelAni.GetComponent<SCR_CageAni>();
        gpa.PlayAni();
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {
        _goBg.GetComponent<BoxCollider>().enabled = false;
        // m_uShowCount is 0 only before Init has run; in that case the label shows 10.
        _countLabel.text = m_uShowCount == 0 ? (10).ToString() : m_uShowCount.ToString();
        _goCage.SetActive(true);
    }

    /// <summary>
    /// 按钮替身绑定的方法
    /// </summary>
    /// <param name="go">按钮身上绑定的对象</param>
    /// <param name="bIsPress">当按钮按下的时候ture 当按钮抬起的时候false</param>
    void OnPressCage(GameObject go, bool bIsPress)
    {
        if (bIsPress)
        {
            ShowTips();
        }
        else
        {
            // Release destroys the tip, so the next press builds it again with the current count.
            Destroy(m_tipsObj);
        }
    }

    /// <summary>
    /// 显示气泡
    /// </summary>
    private void ShowTips()
    {
        if (m_tipsObj == null)
        {
            m_tipsObj = CSPrefabMgr.CreateGameObject("Tips");
            // The text is set only when the tip is created.
            m_tipsObj.GetComponentInChildren<UILabel>().text = "再抽" + m_uShowCount + "次可以获得3星兵种";
        }
        m_tipsObj.transform.parent = _goCage.transform;
        m_tipsObj.transform.localScale = new Vector3(1, 1, 1);
        // Hangs the tip under the cage, 50 units above its centre.
        m_tipsObj.transform.localPosition = new Vector3(0, 50, 0);
        m_tipsObj.SetActive(true);
    }

    //是否已经点击过
    public bool f_bIsOnClick
    {
        get { return m_bIsOnClick; }
    }
}
