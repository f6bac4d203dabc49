/*
 * Runs the redeem-code window. The close button tears it down, and the OK button sends the typed
 * code through CSGac2GasShellCall.CDKeyCollect. Init must run before any click, because it fetches
 * the UIInput that DoCollect reads. ShowCDKeyAward handles the reply: it either shows the message
 * as a floating label or builds a reward window from the item string. Other code reaches that
 * method through the static instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogic.InitData;
using GameLogic.Rpc;
using GameLogic.Framework;

public class SCR_CDKeyMgr : MonoBehaviour
{
    public GameObject _closeBtn; //关闭按钮

    public GameObject _oKBtn; //兑换码领取按钮

    public GameObject _input; //输入框

    UIInput m_inputObj; //兑换码输入框

    /// <summary>
    /// Set in Start, so it points at the most recently started window.
    /// </summary>
    public static SCR_CDKeyMgr ms_instance;

	// Use this for initialization
	void Start () 
    {
        ms_instance = this;

        UIEventListener.Get(_closeBtn).onClick = DoExit;
        UIEventListener.Get(_oKBtn).onClick = DoCollect;
	}

    //初始化界面
    public void Init()
    {
        m_inputObj = _input.GetComponent<UIInput>();
        m_inputObj.value = "";

        m_inputObj.label.text = "";
    }

    //请求领取兑换码
    void DoCollect(GameObject go)
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");

        string sCode = m_inputObj.value;

        // An empty code never reaches the server; a floating warning is shown instead.
        if (string.IsNullOrEmpty(sCode))
        {
            GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel("兑换码不能为空", Vector3.zero, true, 1f);

            return;
        }

        CSGac2GasShellCall.CDKeyCollect(sCode);
    }

    void DoExit(GameObject go)
    {
        I_Unity2Dll.PlaySound("关闭界面");

        // Clears the opener's guard flag so the window can be opened again.
        SCR_OpenCDKeyWnd.f_instance.f_bIsClick = false;

        Destroy(gameObject, 0.1f);
    }

    //领取兑换码请求的返回
    public void ShowCDKeyAward(bool bIsSucc, string sMsg, int uKind, string sItemInfo)
    {
        // On failure, sMsg is shown as a floating label and no reward window is created.
        if (!bIsSucc)
        {
            GameLogic.InitData.CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, true, 1f);

            return;
        }

        //兑换码领取成功，打开奖励界面

        //动态加载奖励界面
        GameObject rewardWnd = GameLogic.Common.CSPrefabMgr.CreateGameObject("RewardWnd");

        // Attached under the object tagged UIRoot, then reset to zero offset and unit scale.
        rewardWnd.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
        rewardWnd.transform.localPosition = Vector3.zero;
        rewardWnd.transform.localScale = Vector3.one;

        //解析奖励物品
        var dicRewardItem = new Dictionary<string, int>();

        // sItemInfo holds '&'-separated "name,count" entries. For example, "a,2&b,5&" gives a→2
        // and b→5. The empty piece after a trailing '&' is skipped.
        string[] arrItemInfo = sItemInfo.Split('&');

        for (int i = 0; i < arrItemInfo.Length; i++)
        {
            if (!string.IsNullOrEmpty(arrItemInfo[i]))
            {
                string[] arrSingleItemInfo = arrItemInfo[i].Split(',');

                // A name that repeats keeps its last count. int.Parse throws on a non-numeric
                // count, and an entry without a comma throws on index 1.
                dicRewardItem[arrSingleItemInfo[0]] = int.Parse(arrSingleItemInfo[1]);
            }
        }

        //显示奖励界面
        SCR_RewardMgr rewardMgr = rewardWnd.GetComponent<SCR_RewardMgr>();
        rewardMgr.ShowReward(dicRewardItem);
    }
}
