/*
 * Drives the main-screen player header. It fills the level, experience bar, name, icon, fight
 * value, gold, currency, power and stamina labels, and opens the buy and info windows. Awake
 * registers the component with CSInitIntegral, caches components and config, and fills the level
 * block; Start then wires the button and press handlers. Each purchase takes two steps: a click
 * sends a prepare request, and a public Show method later opens SCR_BuyToken with the values
 * passed in. The stamina countdown and the power-recovery hint run on Invoke timers.
 */
using UnityEngine;
using GameLogic.Common;
using GameLogic.Common.Audio;

#region 主界面玩家信息
/// <summary>
/// 主界面玩家信息UI控制器
/// </summary>
public class SCR_PlayerInfo : MonoBehaviour
{
    /// <summary>
    /// Awake runs before Start, so the recovery label and icon sprite are cached before any handler
    /// can read them. The per-tick recovery amount read here is what SetRecoverDesc shows in its
    /// countdown text.
    /// </summary>
    private void Awake()
    {
        GameLogic.InitData.CSInitIntegral.RegisterPlayerInfo(this);
        m_spritePlayerIcon = _goPlayerBtn.GetComponent<UISprite>();

        m_uPreRecoverPower = GameLogic.Config.CSUserValueCfg.GetData("每次恢复体力数值").f_uNum;
        m_RecoverDescLabel = _goRecoverDesc.GetComponent<UILabel>();

        //请求服务器数据
        GameLogic.Framework.I_Unity2Dll.InitUserIntegral();
        // Fills the level block from the current CSUserData values. Both flags are left false, so
        // FightValueChange does nothing here: no popup and no baseline write.
        SetPlayerLevelInfo(GameLogic.InitData.CSUserData.f_uLevel, GameLogic.InitData.CSUserData.f_uLevelExp,GameLogic.InitData.CSUserData.f_uVIPLevel);

        // The mask is optional and starts hidden; SetMaskState toggles it later.
        if (_goMask != null)
            _goMask.SetActive(false);
    }

    private void Start()
    {
        UIEventListener.Get(_goPlayerBtn).onClick = ShowPlayerInfo;
        UIEventListener.Get(_goBuyGoldBtn).onClick = ClickBuyGoldBtn;
        UIEventListener.Get(_goBuyTicketBtn).onClick = ClickBuyTicketBtn;
        UIEventListener.Get(_goBuyPowerBtn).onClick = ClickBuyPower;
        // The power background and the power icon share one press handler. Holding either shows
        // the recovery hint, and releasing hides it.
        UIEventListener.Get(_goPowerBg).onPress = ShowPowerRecover;
        UIEventListener.Get(_goPowerIcon).onPress = ShowPowerRecover;
        UIEventListener.Get(_goBuyStaminaBtn).onClick = ClickBuyStamina;
        UIEventListener.Get(_goOpenVIPWnd).onClick = ClickOpenVIPWnd;
    }

    void ClickOpenVIPWnd(GameObject go)
    {
        GameLogic.Scene.MainlineScene.VIP.CSVIPMgr.f_instance.OpenVIPWnd();
    }

    /// <summary>
    /// Loops the breathing clip on the gold animation, and GoldBreathStop ends it after fTime
    /// seconds.
    /// </summary>
    public void GoldBreath(float fTime)
    {
        _aniGoldBreath.Play("BreathQ_Ani");
        _aniGoldBreath.wrapMode = WrapMode.Loop;
        Invoke("GoldBreathStop", fTime);
    }

    void GoldBreathStop()
    {
        _aniGoldBreath.Stop("BreathQ_Ani");
    }

    /// <summary>
    /// Same pattern as GoldBreath, for the power animation.
    /// </summary>
    public void PowerBreath(float fTime)
    {
        _aniPowerBreath.Play("BreathQ_Ani");
        _aniPowerBreath.wrapMode = WrapMode.Loop;
        Invoke("PowerBreathStop", fTime);
    }

    void PowerBreathStop()
    {
        _aniPowerBreath.Stop("BreathQ_Ani");
    }

    public void StaminaBreath(float fTime)
    {
        _aniStaminaBreath.Play("BreathQ_Ani");
        _aniStaminaBreath.wrapMode = WrapMode.Loop;
        Invoke("StaminaBreath", fTime);
    }

    void StaminaBreath()
    {
        _aniStaminaBreath.Stop("BreathQ_Ani");
    }

    public void ClickBuyTicketBtn(GameObject go = null)
    {
        // Hides the main hero model while the confirm dialog is up. Both dialog callbacks show it
        // again.
        if (SCR_HeroMainMgr.f_instance && SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
        {
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(false);
        }
        CSAudioMgr.PlaySound("点击界面正确响应");
        SCR_ConfirmWnd.CreateConfirmWnd(GameLogic.Config.ExposeToUnity.I_StaticTextCfg.GetStaticText(10013), false, DoTicketOK, DoTicketCancel);
    }

    private void DoTicketOK()
    {
        if (SCR_HeroMainMgr.f_instance && SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
        {
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
        }

        // If a time-limited gift is current (its name is not empty), the player goes to that
        // gift's window instead of the general recharge window.
        string sName = GameLogic.UI.MainlineScene.Recharge.TimelimitGift.CSTimelimitGiftMgr.f_instance.f_sCurGiftName;
        if (sName != "")
        {
            GameLogic.Scene.MainlineScene.Recharge.CSRechargeMgr.f_instance.OpenTimelimitWnd();
            return;
        }
        GameLogic.Scene.MainlineScene.Recharge.CSRechargeMgr.f_instance.OpenRechargeWnd();
    }

    private void DoTicketCancel()
    {
        if (SCR_HeroMainMgr.f_instance && SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
        {
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
        }
    }

    public void ClickBuyGoldBtn(GameObject go = null)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        // Only asks the server to prepare the purchase. The window opens when ShowBuyGoldWnd is
        // called with the prices.
        GameLogic.Rpc.CSGac2GasShellCall.PrepareBuyGold();
    }

    public void ShowBuyGoldWnd(int uTicket, int uGold, int uCount, int uLimitCount)
    {
        if (SCR_HeroMainMgr.f_instance && SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
        {
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(false);
        }
        // Gold has no bag item to spend, so the item count is passed as 0. DoCancel is the only
        // callback here that shows the hero model again.
        SCR_BuyToken.BuyTokenWnd(DoBuy, DoUse, DoGet, DoCancel, uTicket, uGold, 0, uCount, uLimitCount, "金币");
    }

    private void DoBuy()
    {
        GameLogic.Rpc.CSGac2GasShellCall.BuyGold();
    }

    private void DoUse()
    {

    }

    private void DoGet()
    {
        string sContentBuffer = "请从[00ff00]主界面的    金矿[-]建筑进入金币训练玩法获取";
        SCR_TipsWnd.CreateTipsWnd(sContentBuffer, false, "训练馆产出物");
    }

    private void DoCancel()
    {
        if (SCR_HeroMainMgr.f_instance && SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
        {
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
        }
    }

    public void ClickBuyPower(GameObject go = null)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        GameLogic.Rpc.CSGac2GasShellCall.PrepareBuyPower();
    }

    public void ShowBuyPowerWnd(int uTicket, int uGold, int uCount, int uLimitCount)
    {
        if (SCR_HeroMainMgr.f_instance && SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
        {
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(false);
        }
        // The bag count of the power potion feeds the window's use option, which DoPowerUse spends
        // through I_Unity2Dll.
        int itemCount = GameLogic.InitData.CSBagItemData.GetItemCount("小体力药水");
        SCR_BuyToken.BuyTokenWnd(DoPowerBuy, DoPowerUse, DoPowerGet, DoPowerCancel, uTicket, uGold, itemCount, uCount, uLimitCount, "体力");
    }

    private void DoPowerBuy()
    {
        GameLogic.Rpc.CSGac2GasShellCall.BuyPower();
    }

    private void DoPowerUse()
    {
        GameLogic.Framework.I_Unity2Dll.UsePhysicalItem("小体力药水");
    }

    private void DoPowerGet()
    {
    }

    private void DoPowerCancel()
    {
        if (SCR_HeroMainMgr.f_instance && SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
        {
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
        }
    }

    public void ClickBuyStamina(GameObject go = null)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        GameLogic.Rpc.CSGac2GasShellCall.PrepareBuyStamina();
    }

    public void ShowBuyStamina(int uTicket, int uStamina, int uCount, int uLimitCount)
    {
        if (SCR_HeroMainMgr.f_instance && SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
        {
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(false);
        }
        // Same shape as the power window, using the stamina potion's bag count.
        int itemCount = GameLogic.InitData.CSBagItemData.GetItemCount("耐力药水");
        SCR_BuyToken.BuyTokenWnd(DoStaminaBuy, DoStaminaUse, DoStaminaGet, DoStaminaCancel, uTicket, uStamina, itemCount, uCount, uLimitCount, "耐力");
    }

    private void DoStaminaBuy()
    {
        GameLogic.Rpc.CSGac2GasShellCall.BuyStamina();
    }

    private void DoStaminaUse()
    {
        GameLogic.Framework.I_Unity2Dll.UseStaminaItem("耐力药水");
    }

    private void DoStaminaGet()
    {
    }

    private void DoStaminaCancel()
    {
        if (SCR_HeroMainMgr.f_instance && SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
        {
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(true);
        }
    }

    public void ShowBuyEliteCountWnd(int uTicket, int uElite, int uCount, int uLimitCount)
    {
        // Unlike the other buy windows, this one leaves the hero model alone, and only the buy
        // callback does anything.
        SCR_BuyToken.BuyTokenWnd(DoEliteBuy, DoEliteUse, DoEliteGet, DoEliteCancel, uTicket, uElite, 0, uCount, uLimitCount, "精英本次数");
    }

    private void DoEliteBuy()
    {
        GameLogic.Rpc.CSGac2GasShellCall.BuyEliteCount();
    }

    private void DoEliteUse()
    {

    }

    private void DoEliteGet()
    {

    }

    private void DoEliteCancel()
    {
            
    }
    /// <summary>
    /// 按键主界面恢复体力图标，打开体力恢复提示窗口，
    /// </summary>
    /// <param name="go"></param>
    /// <param name="isPressed"></param>
    private void ShowPowerRecover(GameObject go, bool isPressed)
    {
        if (isPressed == true)
        {
            // The text is refreshed before the label is activated, so it already holds current
            // values when it appears.
            SetRecoverDesc();
            _goRecoverDesc.SetActive(true);
        }
        else
        {
            // Stops the once-a-second refresh that SetRecoverDesc schedules for itself while power
            // is below the cap.
            CancelInvoke("SetRecoverDesc");
            _goRecoverDesc.SetActive(false);
        }
    }

    /// <summary>
    /// 打开体力恢复提示窗口后，文字表述内容。
    /// </summary>
    private void SetRecoverDesc()
    {

        // At or above the cap, nothing is recovering. The text states the configured interval and
        // amount, and no refresh is scheduled.
        if (m_uPlayerPower >= m_uPlayerPowerLimit)
        {
            int uDurationTime = GameLogic.Config.CSUserValueCfg.GetData("每次恢复体力时间").f_uNum;
            int uRecoverPower = GameLogic.Config.CSUserValueCfg.GetData("每次恢复体力数值").f_uNum;
            m_RecoverDescLabel.text = "体力" + uDurationTime + "分钟恢复" + uRecoverPower + "点";
        }
        else
        {
            // f_fSurplusTime is truncated to whole seconds. For example, 125 gives min 2 and sed
            // 5, shown as "02:05". The method then reschedules itself every second until the press
            // ends.
            m_uSurplusTime = (int)GameLogic.InitData.SCR_PlayerHPReply.f_fSurplusTime;
            int min = m_uSurplusTime / 60;
            int sed = (m_uSurplusTime - (60 * min));
            m_RecoverDescLabel.text = min.ToString("00") + ":" + sed.ToString("00") + "后恢复" + m_uPreRecoverPower + "点";
            Invoke("SetRecoverDesc", 1.0f);
        }
    }

    /// <summary>
    /// 点击玩家Icon,则隐藏主界面英雄模型和主菜单，打开玩家信息窗口，
    /// </summary>
    /// <param name="go"></param>
    private void ShowPlayerInfo(GameObject go)
    {
        // Only one info window exists at a time. Unity's overloaded bool check treats a destroyed
        // window as absent, so the window can be opened again once it has been closed.
        if (m_goPlayerInfo)
        {
            return;
        }

        GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");

        //打开玩家信息窗口的时候需要将主界面英雄模型隐藏掉
        if (SCR_HeroMainMgr.f_instance && SCR_HeroMainMgr.f_instance.f_bNeedShowHeroModel)
        {
            SCR_HeroMainMgr.f_instance.ShowOrHideModel(false);
        }

        // The main menu is hidden only when SCR_MainLineRoot reports it as shown, mirroring the
        // hero-model check above.
        if (SCR_MainLineRoot.f_instance && SCR_MainLineRoot.ms_bNeedShowMainMenu)
        {
            SCR_MainLineRoot.f_instance.ShowMainlineMenu(false, false);
        }

        // The window is parented under the mainline root and reset to local origin and unit scale.
        // It is then filled with the level and experience values cached by SetPlayerLevelInfo.
        m_goPlayerInfo = CSPrefabMgr.CreateGameObject("PlayerInfo");
        m_goPlayerInfo.transform.parent = SCR_MainLineRoot.GetTransformParent();
        m_goPlayerInfo.transform.localPosition = Vector3.zero;
        m_goPlayerInfo.transform.localScale = Vector3.one;
        SCR_PlayerDisplayInfo playerInfo = m_goPlayerInfo.GetComponent<SCR_PlayerDisplayInfo>();
        playerInfo.InitPlayerInfo(GameLogic.InitData.CSUserData.f_sPlayerName, m_uPlayerLevel, m_uPlayerExp, m_uPlayerNeedExp);
    }

    /// <summary>
    /// 主界面显示玩家金币
    /// </summary>
    /// <param name="uGoldCount"></param>
    public void ShowGold(int uGoldCount)
    {
        // This digit-only custom format renders zero as an empty string, which is why zero gets an
        // explicit "0". For example, 1234567 becomes "1,234,567".
        _goldLabel.text = (uGoldCount == 0) ? "0" : uGoldCount.ToString("###,###,###");

        if (SCR_HeroMainSkill.f_instance != null)
        {
            // When SCR_HeroMainSkill exists, it gets every new gold total so its state follows
            // gold changes.
            SCR_HeroMainSkill.f_instance.SetGoldState(uGoldCount);
        }
    }

    /// <summary>
    /// 主界面显示荧光点
    /// </summary>
    /// <param name="uDiamondCount"></param>
    public void ShowDiamond(int uDiamondCount)
    {
        _diamondLabel.text = uDiamondCount.ToString();
    }

    /// <summary>
    /// 主界面显示玩家耐力
    /// </summary>
    /// <param name="uStaminaCount"></param>
    public void ShowStamina(int uStaminaCount, int uCDTime)
    {
        _StaminaLabel.text = uStaminaCount.ToString() + "/" + GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_uAllStamina;
        // Besides updating the label, this writes the count into CSPVPMgr.ms_uPVPStamina, which
        // other PVP code shares.
        GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_uPVPStamina = uStaminaCount;

        // Below the cap, any running countdown is cancelled before a new one starts, so only one
        // ticks. The new countdown first fires after one second and then every second.
        if (uStaminaCount < GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_uAllStamina)
        {
            m_uStaminaCD = uCDTime;
            CancelInvoke("CheckStaminaTime");
            InvokeRepeating("CheckStaminaTime", 1, 1);
        }
    }

    private void CheckStaminaTime()
    {
        // Counts down one per second. For example, with uCDTime 3 the stamina request goes out on
        // the third tick and the countdown stops.
        m_uStaminaCD--;
        if (m_uStaminaCD == 0)
        {
            CancelInvoke("CheckStaminaTime");
            GameLogic.Rpc.CSGac2GasShellCall.GetStamina();
        }
    }

    /// <summary>
    /// 主界面显示玩家体力
    /// </summary>
    /// <param name="uPlayerPower"></param>
    public void SetPalyerHP(int uPlayerPower)
    {
        // Stores power and its level-based cap; SetRecoverDesc compares these two values. The
        // power label is optional.
        m_uPlayerLevel = GameLogic.InitData.CSUserData.f_uLevel;
        m_uPlayerPower = uPlayerPower;
        m_uPlayerPowerLimit = GameLogic.Config.CSPlayerLevelHPLimitCfg.GetData(GameLogic.InitData.CSUserData.f_uLevel).f_uPlayerHPLimit;

        if (_PowerLabel != null)
        {
            _PowerLabel.text = uPlayerPower + "/" + m_uPlayerPowerLimit;
        }
    }

    /// <summary>
    /// 主界面显示玩家等级
    /// </summary>
    /// <param name="uLevel"></param>
    public void SetPlayerLevelInfo(int uLevel, int uExp, int uVIPLevel, bool SendToCreatObj = false, bool CheckWhetherNeed = false)
    {
        m_uPlayerLevel = uLevel;
        m_uPlayerExp = uExp;
        m_uPlayerNeedExp = GameLogic.Config.CSUserLevelExpCfg.GetData(uLevel).f_uNeedExp;

        // For example, 250 of 1000 gives 0.25, shown as "25.0%" with a quarter-filled bar. When
        // both values are 0, the division gives NaN, which is shown as 100% and a full bar.
        float temp = (float)uExp / (float)m_uPlayerNeedExp;
        float temp2 = float.IsNaN(temp * 100) ? 100 : temp * 100;

        _LevelLabel.text = uLevel.ToString();
        _ExpLabel.text = temp2.ToString("#0.0") + "%";
        _ExpSlider.fillAmount = float.IsNaN(temp) ? 1 : temp;

        // The fight value sums the soldiers from a comma-separated list of all configured soldier
        // names. Names without hero data, or with the excluded system soldier type, add nothing.
        string soldierName = GameLogic.Config.CSSoldierCfg.GetAllSoldiersName();
        string[] sAllSoldier = soldierName.Split(',');
        float temDate = 0;
        for (int i = 0; i < sAllSoldier.Length; i++)
        {
            GameLogic.Config.CSSoldierCfg mCSSoldierCfg = GameLogic.Config.CSSoldierCfg.GetData(sAllSoldier[i]);
            GameLogic.InitData.CSHeroData heroData = GameLogic.InitData.CSHeroData.GetHeroData(sAllSoldier[i]);
            string varSoldierType = mCSSoldierCfg.f_sSystemSoldierType;
            if (heroData != null && varSoldierType != "系统兵种")
            {
                temDate += GameLogic.InitData.CSHeroProperyData.GetSoliderFightValue(sAllSoldier[i]);
            }
        }

        _FightValueLabel.text = "战力:" + temDate;
        _goVIPLevel.text = uVIPLevel.ToString();
        _goScrollLabel.text = GameLogic.InitData.CSBagItemData.GetItemCount("绿色合成卷轴").ToString();

        _NameLabel.text = GameLogic.InitData.CSUserData.f_sPlayerName;
        // A null or empty icon name falls back to a fixed default sprite name.
        m_spritePlayerIcon.spriteName = string.IsNullOrEmpty(GameLogic.InitData.CSUserData.f_sPlayerIdSprite) ? "透明贴图" : GameLogic.InitData.CSUserData.f_sPlayerIdSprite;

        FightValueChange(temDate, SendToCreatObj, CheckWhetherNeed);
    }

    /// <summary>
    /// CSUserData.m_fFightValueData is the baseline the popup compares against. With
    /// CheckWhetherNeed set, the baseline is overwritten first, so if SendToCreatObj is also set
    /// the difference is 0 and no popup appears. With only SendToCreatObj set, a baseline of 0
    /// counts as unset: it is filled and nothing is shown. Otherwise a rise, say from 1000 to 1200,
    /// opens the popup with 200 and 1000, and the baseline becomes 1200. A drop only updates the
    /// baseline.
    /// </summary>
    private void FightValueChange(float fFightValue, bool SendToCreatObj, bool CheckWhetherNeed)
    {
        if (CheckWhetherNeed)
        {
            GameLogic.InitData.CSUserData.m_fFightValueData = fFightValue;
        }

        if (SendToCreatObj)
        {
            if (GameLogic.InitData.CSUserData.m_fFightValueData == 0)
            {
                GameLogic.InitData.CSUserData.m_fFightValueData = fFightValue;
                return;
            }

            float temDate = fFightValue - GameLogic.InitData.CSUserData.m_fFightValueData;

            if (temDate > 0)
            {
                // The hero model is hidden behind the popup only when its manager object is
                // active.
                if(SCR_HeroMainMgr.f_instance != null && SCR_HeroMainMgr.f_instance.gameObject.activeSelf)
                {
                    SCR_HeroMainMgr.f_instance.ShowOrHideModel(false);
                }
                    
                GameObject tem;
                tem = GameLogic.Common.CSPrefabMgr.CreateGameObject("FightValueUpWnd");
                // The popup goes under the object tagged PVP when one exists, otherwise under the
                // UI root.
                GameObject root = GameObject.FindGameObjectWithTag("PVP");
                if(root == null)
                {
                    root = GameObject.FindGameObjectWithTag("UIRoot");
                }
                tem.transform.parent = root.transform;
                tem.transform.localPosition = new Vector3(0, 0, 0);
                tem.transform.localScale = Vector3.one;
                SCR_HeroFightValueWndMgr light = tem.GetComponent<SCR_HeroFightValueWndMgr>();
                light.CheckFightValueUpData(temDate, GameLogic.InitData.CSUserData.m_fFightValueData);
            }

            GameLogic.InitData.CSUserData.m_fFightValueData = fFightValue;
        }
    }
    
    Vector3 m_vecDifferFoodObj = Vector3.one;
    Vector3 m_VecFoodObj = Vector3.one;
    
    /// <summary>
    /// Compares the feed count in the bag with the count stored in CSUserData.ms_fFoodCurNum. When
    /// they differ, any earlier difference label is destroyed. If the add-experience window is
    /// open, a new label shows the signed difference (bag 8, stored 10 gives "-2") and tweens down
    /// while fading. The stored count is updated either way.
    /// </summary>
    private void FoodReduce()
    {
        float nCurFoodNum = GameLogic.InitData.CSBagItemData.GetItemCount("小饲料");//获取背包中的饲料数

        float nShopFoodNum = GameLogic.InitData.CSUserData.ms_fFoodCurNum;

        string temStr = (nCurFoodNum - nShopFoodNum).ToString();

        if (nCurFoodNum != nShopFoodNum)
        {
            if (m_goDifferFoodNum != null)
            {
                Destroy(m_goDifferFoodNum);
            }

            Vector3 ObjPos = Vector3.one;
            if (SCR_HeroAddExpMgr.f_instance != null && SCR_HeroAddExpMgr.f_instance.f_bCheckAddExpWndOpen == true)
            {
                GameObject LabelObj = GameLogic.Common.CSPrefabMgr.CreateGameObject("HeroProperty");
                GameObject root = GameObject.FindGameObjectWithTag("PVP");
                if(root == null)
                {
                    root = GameObject.FindGameObjectWithTag("UIRoot");
                }
                LabelObj.transform.parent = root.transform;
                LabelObj.transform.localScale = Vector3.one;

                // Starting from (1,1,1), this gives (101,-49,1), and the tween below runs to y
                // -89.
                ObjPos.x = ObjPos.x + 100;//将位置初始化在粮食标签的下面
                ObjPos.y = ObjPos.y - 50;
                LabelObj.transform.localPosition = ObjPos;

                LabelObj.GetComponent<UILabel>().text = temStr;

                m_goDifferFoodNum = LabelObj;
                m_vecDifferFoodObj = LabelObj.transform.localPosition;

                // m_vecDifferFoodObj keeps the tween's end point, which FixedUpdate uses to decide
                // when to destroy the label.
                m_VecFoodObj = m_vecDifferFoodObj;
                m_vecDifferFoodObj.y = m_vecDifferFoodObj.y - 40;

                LabelObj.transform.GetComponent<TweenPosition>().from = m_VecFoodObj;
                LabelObj.transform.GetComponent<TweenPosition>().to = m_vecDifferFoodObj;

                LabelObj.GetComponent<TweenPosition>().enabled = true;
                LabelObj.GetComponent<TweenAlpha>().enabled = true;
            }

            GameLogic.InitData.CSUserData.ms_fFoodCurNum = nCurFoodNum;
        }
    }

    private void FixedUpdate()//为了让对比饲料数的Obj在飘到指定的位置后就删除掉
    {
        // Unity's Vector3 equality is approximate, so the label is destroyed once the tween brings
        // it within a tiny tolerance of the end point.
        if (m_goDifferFoodNum != null && m_goDifferFoodNum.transform.localPosition == m_vecDifferFoodObj)
        {
            Destroy(m_goDifferFoodNum);
        }
    }

    public void RefreshItemInfo()
    {
        // Updates only the scroll count, without the fight-value recalculation that
        // SetPlayerLevelInfo does.
        _goScrollLabel.text = GameLogic.InitData.CSBagItemData.GetItemCount("绿色合成卷轴").ToString();
    }

    /// <summary>
    /// 显示战力时候的蒙版状态
    /// </summary>
    /// <param name="bIsShow"></param>
    public void SetMaskState(bool bIsShow)
    {
        if (_goMask != null)
        {
            _goMask.SetActive(bIsShow);
        }
    }

    void OnEnable()
    {
        // Asks the server for current stamina each time the header is enabled.
        GameLogic.Rpc.CSGac2GasShellCall.GetStamina();
    }

    void OnDestroy()
    {
        // Stops the stamina countdown started in ShowStamina.
        CancelInvoke("CheckStaminaTime");
    }

    /// <summary>
    /// These are the header's buttons and press targets. Start attaches handlers to all of them
    /// except _goRecoverDesc and _goMask.
    /// </summary>
    public GameObject _goPlayerBtn;
    public GameObject _goBuyGoldBtn;
    public GameObject _goBuyTicketBtn;
    public GameObject _goBuyPowerBtn;
    public GameObject _goPowerBg;
    public GameObject _goPowerIcon;
    public GameObject _goRecoverDesc;
    public GameObject _goBuyStaminaBtn;
    public GameObject _goOpenVIPWnd;
    public GameObject _goMask;

    public Animation _aniGoldBreath;
    public Animation _aniPowerBreath;
    public Animation _aniStaminaBreath;

    public UISprite _ExpSlider;
    public UILabel _ExpLabel;

    public UILabel _LevelLabel;
    public UILabel _NameLabel;

    public UILabel _PowerLabel;
    public UILabel _goldLabel;
    public UILabel _diamondLabel;
    public UILabel _StaminaLabel;

    public UILabel _FightValueLabel;

    public UILabel _goVIPLevel;
    public UILabel _goScrollLabel;

    /// <summary>
    /// Holds the open info window; ShowPlayerInfo uses it to block a second copy.
    /// </summary>
    private GameObject m_goPlayerInfo;
    /// <summary>
    /// Holds the floating feed difference label, which FixedUpdate destroys or FoodReduce replaces.
    /// </summary>
    private GameObject m_goDifferFoodNum;
    private UISprite m_spritePlayerIcon;
    private UILabel m_RecoverDescLabel;

    /// <summary>
    /// Seconds left before the next stamina request, counted down by CheckStaminaTime.
    /// </summary>
    private int m_uStaminaCD;
    /// <summary>
    /// The level and experience fields below are cached for the info window.
    /// </summary>
    private int m_uPlayerLevel;
    private int m_uPlayerPower;
    private int m_uPlayerPowerLimit;
    private int m_uPlayerExp;
    private int m_uPlayerNeedExp;
    /// <summary>
    /// Power recovered per tick, read once in Awake from config.
    /// </summary>
    private int m_uPreRecoverPower;
    private int m_uSurplusTime;
}
#endregion
