/*
 * Shows a pop-up card for a hero or an item, with name, description, count, stars and, for heroes,
 * unit-type labels. SetShowHero parents the card under the main line root, resets optional
 * widgets, fills data from the soldier or item config and starts the card's position and scale
 * tweens. In battle, stars either appear at once or one every 0.2s through repeated ShowStar
 * calls, and DelaySetTimeScale then pauses game time. Outside battle, stars appear at once.
 * DoClick on the exit object closes the card: battle cards restore time scale and destroy
 * themselves. Other cards update player info, advance the draw-card guide and close through
 * CSShowHero, notifying salvage screens when the card came from salvage.
 */
using UnityEngine;
using GameLogic.Config.ExposeToUnity;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Framework;
using GameLogic.Item.Hero;

public class SCR_ShowHero : MonoBehaviour
{
    /// <summary>
    /// Only the first Awake sets this; later instances leave the existing reference in place.
    /// </summary>
    private static SCR_ShowHero ms_instance = null;
    public GameObject _goExit = null;
    public GameObject _goHeroCard = null;
    public GameObject _goHeroIcon = null;
    public GameObject _goItemIcon = null;
    public GameObject _goShowType = null;
    public GameObject _goCloseText = null;
    public GameObject _goTexture = null;
    public GameObject _goShowHeroText = null;                  //武魂冷却Label
    public GameObject _goShowHeroTextExplain = null;           //武魂说明Label
    public GameObject _goMpType = null;
    /// <summary>
    /// SetShowHero reads indices 0 to 4, so five entries are expected.
    /// </summary>
    public GameObject[] _arrgoShowStar;  //武魂星级
    public UILabel _goShowAptitudetionLabel = null;
    public UILabel _HeroName = null;
    public UILabel _goTipLabel = null;
    public UILabel _goMpLabel = null;
    public UILabel _goCountLabel = null;
    public UILabel _goTypeLabel = null;
    public UISprite _goTypeIcon = null;
    public UILabel _goChangeStoneLabel = null;
    public UILabel _goSoldierDamageType = null;
    public UILabel _goSoldierRefreshType = null;
    public UILabel _goSoldierLocationType = null;

    private TweenScale m_tweenCardScale = null;
    private Animation[] m_animation;
    private Vector3 m_vecPos;

    static public SCR_ShowHero f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    /// <summary>
    /// m_uStarNum is how many stars to show; m_uShowStarNum counts how many ShowStar has revealed
    /// so far.
    /// </summary>
    private int m_uStarNum;
    private int m_uShowStarNum;
    private float m_fTweenTime;
    private bool m_bIsSalvage = false;          //显示的卡片是否为打捞的英雄或道具
    private bool m_bIsEnable = false;           //判断是否点点击关闭
    private bool m_bFromBattleScene = false;    //判断是否从PVE战斗场景中调用
    private bool m_bExitDoNothing = false;      //关闭该界面之后取消调用默认执行的函数

    /// <summary>
    /// Set to true only in the immediate-star battle path when no active select-hero screen exists;
    /// other code reads it through f_bCheckTimeScale.
    /// </summary>
    private bool m_bCheckTimeScale = false;     //是否检查当前界面的时间缩放  

    private void Awake()
    {
        if (ms_instance == null)
        {
            ms_instance = this;
        }
    }

    private void Start()
    {
        UIEventListener.Get(_goExit).onClick = DoClick;
    }

    /// <summary>
    /// Enables the exit object's BoxCollider so clicks on it reach DoClick.
    /// </summary>
    public void OnTweenFinished()
    {
        _goExit.GetComponent<BoxCollider>().enabled = true;
    }

    public void SetShowHero(string sHeroRealName, string sType, int uCount, int uStarLevel, 
        bool IsSalvage = false, bool FromHeroList = false, bool FromBattleScene = false, 
        bool bShowParticle = true, bool ShowTextExplain = false, bool ImmediatelyShowStar = false, 
        Vector3 vecPos = new Vector3())
    {
        m_vecPos = vecPos;
        m_bIsSalvage = IsSalvage;
        m_bFromBattleScene = FromBattleScene;
        // Reparenting comes first, so the local position and scale reset below are relative to the
        // new parent.
        gameObject.transform.parent = SCR_MainLineRoot.GetTransformParent();
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
        _goShowType.SetActive(false);
        _goMpType.SetActive(false);
        _goChangeStoneLabel.gameObject.SetActive(false);
        _goShowHeroText.SetActive(false);
        _goShowHeroTextExplain.SetActive(false);
        _goShowAptitudetionLabel.transform.gameObject.SetActive(false);
        _goSoldierDamageType.transform.gameObject.SetActive(false);
        _goSoldierLocationType.transform.gameObject.SetActive(false);
        _goSoldierRefreshType.transform.gameObject.SetActive(false);
        // Hero-list mode places the card at x = -405 and drops the background texture, close text
        // and exit sprite.
        if (FromHeroList)
        {
            _goTexture.SetActive(false);
            _goCloseText.SetActive(false);
            _goExit.GetComponent<UISprite>().enabled = false;
            gameObject.transform.localPosition = new Vector3(-405, 0, 0);
        }
        //pve战斗场景中调用
        if (FromBattleScene)
        {
            _goTexture.SetActive(false);
            _goCloseText.SetActive(false);
            _goExit.GetComponent<UISprite>().enabled = true;
            gameObject.transform.localPosition = new Vector3(1, 1, 1);

            //调整弹出英雄卡牌动效
            TweenScale HeroArmsScale = _goHeroCard.GetComponent<TweenScale>();
            HeroArmsScale.duration = 0.2f;
            HeroArmsScale.from = new Vector3(0.7f, 0.7f, 0.7f);
            HeroArmsScale.to = new Vector3(1.0f, 1.0f, 1.0f);

            if (ShowTextExplain)
            {
                _goShowHeroText.SetActive(true);
                _goShowHeroTextExplain.SetActive(true);
                UILabel HeroShowCDLabel = _goShowHeroText.GetComponent<UILabel>();
                UILabel HeroShowCDExplainLabel = _goShowHeroTextExplain.GetComponent<UILabel>();
                // The dictionary indexer throws if sHeroRealName has no arms card, so this path
                // needs the hero to be on the player's arms bar.
                GameObject armsBtnObj = SCR_ArmsBtnMgr.InstancePlayer.f_dicArmsCardObj[sHeroRealName];
                SCR_ArmsBtn HeroSump = armsBtnObj.GetComponent<SCR_ArmsBtn>();
                int uCardBlood = HeroSump.m_uCardBlood;
                // Shows the card's m_uCardBlood value over a fixed 30 seconds.
                HeroShowCDLabel.text = "当前冷却时间 : " + uCardBlood + "/30秒";
                HeroShowCDExplainLabel.text = "使用次数越多，冷却时间越长";
            }
        }

        if (!bShowParticle)
        {
            _goTexture.SetActive(false);
        }

        // Only "Hero" reads the soldier config; any other sType is treated as an item id.
        if (sType == "Hero")//用英雄ID得到英雄信息 
        {
            _goShowAptitudetionLabel.transform.gameObject.SetActive(true);

            int iAptitudetion = CSSoldierCfg.GetData(sHeroRealName).f_uAptitudetion;
            _goShowAptitudetionLabel.text = iAptitudetion.ToString();
        
            _goHeroIcon.SetActive(true);
            _goItemIcon.SetActive(false);
            CSSoldierCfg HeroSoldierCfg = CSSoldierCfg.GetData(sHeroRealName);
            CSCardSpriteCfg HeroCardSpriteCfg = CSCardSpriteCfg.GetData(sHeroRealName);
            string sPath = "Textures/NGUIBigIcon/ArmsColor/" + HeroCardSpriteCfg.f_sDeathSprite;
            //获取预制体
            Texture tHeroIcon = Resources.Load(sPath, typeof(Texture)) as Texture;
           
            _goHeroIcon.GetComponent<UITexture>().mainTexture = tHeroIcon;

            _HeroName.text = HeroSoldierCfg.f_sDisplayName;
            _goTipLabel.text = HeroSoldierCfg.f_sDescribe;
            _goMpLabel.text = HeroSoldierCfg.f_uArmsDamageFortMP.ToString();
            _goCountLabel.text = "X" + uCount;

            string attackType = HeroSoldierCfg.f_sSpecificAttack;
            string locationType = HeroSoldierCfg.f_sSpecificDefense;
            // The two checks are mutually exclusive. A unit that is both group-attack and air
            // matches neither, so _goShowType stays hidden as reset above.
            if (attackType == "群攻" && locationType != "空军")
            {
                _goShowType.SetActive(true);
                _goTypeLabel.text = I_StaticTextCfg.GetStaticText(10016);
                _goTypeIcon.spriteName = "详细_群";
            }
            if (attackType != "群攻" && locationType == "空军")
            {
                _goShowType.SetActive(true);
                _goTypeLabel.text = I_StaticTextCfg.GetStaticText(10017);
                _goTypeIcon.spriteName = "透明贴图";
            }
            // Any f_sAttackWay other than 1, any refresh count other than 1 and any soldier type
            // other than "地面" fall to the second text.
            _goSoldierDamageType.text = HeroSoldierCfg.f_sAttackWay == 1 ? "单攻伤害" : "群攻伤害";
            _goSoldierRefreshType.text = HeroSoldierCfg.f_uRefreshNum == 1 ? "大型单位" : "小型单位";
            _goSoldierLocationType.text = HeroSoldierCfg.f_sSoliderType == "地面" ? "地面单位" : "空军单位";
        }
        else//用道具ID得到道具信息
        {
            //武魂改时显示
            if (sType == "ChangeStone")
            {
                _goChangeStoneLabel.text = I_StaticTextCfg.GetStaticText(10031);
                _goChangeStoneLabel.gameObject.SetActive(true);
            }
            _goHeroIcon.SetActive(false);
            _goSoldierDamageType.transform.gameObject.SetActive(false);
            _goSoldierLocationType.transform.gameObject.SetActive(false);
            _goSoldierRefreshType.transform.gameObject.SetActive(false);
            _goItemIcon.SetActive(true);
            CSBaseItemCfg ItemConfig = CSBaseItemCfg.GetData(sHeroRealName);
            _goItemIcon.GetComponent<UISprite>().spriteName = ItemConfig.f_sColorIconId;
            _HeroName.text = ItemConfig.f_sDisPlayName;
            _goTipLabel.text = ItemConfig.f_sItemDes;
            _goMpLabel.text = "";
            _goCountLabel.text = "X" + uCount;

        }
        //武魂星级
        m_animation = new Animation[5];
        for (int i = 0; i < 5; i++)
        {
            m_animation[i] = _arrgoShowStar[i].GetComponent<Animation>();
            _arrgoShowStar[i].SetActive(false);
        }
        m_uStarNum = uStarLevel;
        m_uShowStarNum = 0;
        m_bIsEnable = true;

        TweenPosition cardPos = _goHeroCard.GetComponent<TweenPosition>();
        // The card flies in from vecPos, which defaults to the origin.
        cardPos.from = vecPos;
        cardPos.PlayForward();
        m_tweenCardScale = _goHeroCard.GetComponent<TweenScale>();
        // The scale tween's duration sets when the first animated star appears.
        m_fTweenTime = m_tweenCardScale.duration;

        float delayTime = 0;

        if (FromBattleScene)
        {
            m_bExitDoNothing = true;
            if (ImmediatelyShowStar)
            {
                // Stars appear without animation. Time is paused at once only when no select-hero
                // screen is active; otherwise the method falls through and time keeps running.
                SetShowStarImmediately();
                delayTime = 0;

                //君主技弹出的英雄卡不设置时间缩放
                if (SCR_SelectHeroMgr.f_instance == null
                    || SCR_SelectHeroMgr.f_instance != null && !SCR_SelectHeroMgr.f_instance.gameObject.activeSelf)
                {
                    m_bCheckTimeScale = true;
                    Invoke("DelaySetTimeScale", delayTime);
                    return;
                }
            }
            else
            {
                // Stars appear every 0.2s after the scale tween, and time pauses at 1.5s. For
                // example, a 0.2s tween with 5 stars reveals the last star at 1.0s. Invoke runs on
                // scaled time, so any ShowStar still pending after the pause waits until the scale
                // is raised.
                InvokeRepeating("ShowStar", m_fTweenTime, 0.2f);
                delayTime = 1.5f;
                Invoke("DelaySetTimeScale", delayTime);
                return;
            }        
        }
        else
        {
            SetShowStarImmediately();
        }
    }

    //配置后需要直接展现星星
    private void SetShowStarImmediately()
    {
        // Activates the first m_uStarNum stars without animation; a count above the array length
        // shows all, and zero or less shows none.
        for (int i = 0; i < _arrgoShowStar.Length; i++)
        {
            if (i < m_uStarNum)
            {
                _arrgoShowStar[i].SetActive(true);
            }
        }
    }

    //延迟将游戏的Timescale设为0，给显示星星的效果留一定缓冲时间
    private void DelaySetTimeScale()
    {
        SCR_GameMain.SetTimeScale(0);
    }

    private void DoClick(GameObject go)
    {
        // Cleared on every click, whichever branch follows.
        CSShowHero.ms_bControlShowHero = false;
        // Battle cards skip the normal close path: time resumes except during the "扫荡" guide, and
        // the card destroys itself directly.
        if (m_bExitDoNothing)
        {
            if (SCR_GuideMgr.m_sCurGuide != "扫荡")
            {
                SCR_GameMain.SetTimeScale(1f);
            }
            if (SCR_HeroCurFetterLabel.f_instance != null && SCR_HeroCurFetterLabel.f_instance.gameObject != null)
            {
                Destroy(SCR_HeroCurFetterLabel.f_instance.gameObject);       //英雄必杀技特殊特效中代用的，突破界面中点掉会有问题，故销毁
            }
            Destroy(gameObject);
            return;
        }
        bool bIsRemoteCall = false;
        // Re-applies the player's current level, experience and VIP values.
        CSUserData.SetPlayerInfo(CSUserData.f_uLevel, CSUserData.f_uLevelExp, CSUserData.f_uVIPLevel, false, false);
        CSAudioMgr.PlaySound("关闭界面");  
        // This is the close of a guided draw. If the "打捞前" value is "章节", the exit window is shown
        // and the main line is flagged. Otherwise the draw guide is closed, the main line level
        // opens, and bIsRemoteCall suppresses the salvage notifications below.
        if (SCR_CardWndMgr.f_instance != null && SCR_CardWndMgr.f_instance.f_bIsFinishedGuide)
        {
            SCR_CardWndMgr.f_instance.CloseBtnState(true);
            SCR_CardWndMgr.f_instance.f_bIsFinishedGuide = false;
            if (CSBattleStrValueCfg.GetData("打捞前").Value == "章节")
            {
                I_Unity2Dll.ShowCommunicationWnd("退出打捞");
                SCR_CardWndMgr.f_instance.f_bTriggerMainline = true;
            }
            else if (SCR_CardWndMgr.f_instance != null)
            {
                SCR_GuideMgr.ms_bEnterLevel = true;
                SCR_CardWndMgr.f_instance.GuideCloseDrawCard();
                if (SCR_MainlineBtn.f_instance != null)
                {
                    SCR_MainlineBtn.f_instance.OpenMainLineLevel(null);
                }
                bIsRemoteCall = true;
            }
        }
        if (m_bIsEnable)
        {
            // CSShowHero receives the start position so the close can mirror the fly-in.
            CSShowHero.f_instance.DestroyShowHero(m_vecPos, gameObject);
            if (!bIsRemoteCall)
            {
                // Only salvaged cards notify the race, card-window and cage screens, each only
                // when its own flag is set.
                if (m_bIsSalvage && SCR_RaceMgr.f_instance != null && SCR_RaceMgr.f_instance.f_bIsClickSkipBtn)
                {
                    SCR_RaceMgr.f_instance.ShowHeroReturnToMainLine();
                }
                if (m_bIsSalvage && SCR_CardWndMgr.f_instance != null && SCR_CardWndMgr.f_instance.f_bIsClickSkipBtn)
                {
                    SCR_CardWndMgr.f_instance.ShowHeroReturnToMainLine();
                }
                if (m_bIsSalvage && SCR_Cage.f_instance != null && SCR_Cage.f_instance.f_bIsOnClick)
                {
                    SCR_Cage.f_instance.Refresh();
                }
            }
        }
        else
        {
            // Skip branch: pending stars are cancelled, the card snaps to full size and all stars
            // show without animation.
            m_bIsEnable = true;
            CancelInvoke("ShowStar");
            m_tweenCardScale.enabled = false;
            _goHeroCard.transform.localScale = Vector3.one;
            for (int i = 0; i < m_uStarNum; i++)
            {
                m_animation[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 显示各个星星，播放动画
    /// </summary>
    private void ShowStar()
    {
        // With zero stars the repetition ends on its first call. Otherwise, e.g. with 3 stars,
        // indices 0, 1 and 2 are revealed and the third call cancels the repetition.
        if (m_uStarNum > 0)
        {
            m_animation[m_uShowStarNum].gameObject.SetActive(true);
            m_animation[m_uShowStarNum].Play("HeroShow_Star");
            m_uShowStarNum++;
            if (m_uStarNum == m_uShowStarNum)
            {
                m_bIsEnable = true;
                CancelInvoke("ShowStar");
            }
        }
        else
        {
            m_bIsEnable = true;
            CancelInvoke("ShowStar");
        }
        
    }

    /// <summary>
    /// Write-only; lets a caller switch a card to the battle-style close without going through
    /// SetShowHero.
    /// </summary>
    public bool f_bExitDoNothing
    {
        set
        {
            m_bExitDoNothing = value;
        }
    }

    public bool f_bCheckTimeScale
    {
        get
        {
            return m_bCheckTimeScale;
        }

        set
        {
            m_bCheckTimeScale = value;
        }
    }
}
