/*
 * Renders one row of the achievement list and sends the claim request for it. The owner must set
 * f_sAchievementName and f_bIsCanReceive before calling Init. Init reads the config entry for that
 * name, looks up the player's progress in CSAchievementMgr, and fills the icon, name, progress
 * label, progress bar and reward grid. Start wires the claim button to OnClickGetBtn, which marks
 * the row as clicked, calls the server and, during the achievement guide step, ends that guide and
 * re-enables list scrolling. The manager reads the click flag through f_bIsClickGetBtn.
 */
using System.Collections.Generic;
using GameLogic;
using GameLogic.Config;
using GameLogic.Config.Achievement;
using GameLogic.Rpc;
using GameLogic.Scene.MainlineScene.Achievement;
using UnityEngine;

using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Item;

public class SCR_AchievementItem : MonoBehaviour
{
	public UISprite _icon;
    public UILabel _name;
    public UILabel _plan;
    public UIGrid _rewardGrid;
    public GameObject _getBtn;
    public UISlider _goProgressBar;

    private string m_sAchievementName;
    private bool m_bIsCanReceive;
    private string m_sAchievementType;

    /// <summary>
    /// Set on the first claim click and never reset in this class; read through f_bIsClickGetBtn
    /// and used to ignore later button clicks on this row.
    /// </summary>
    private bool m_bIsClickGetBtn;

    void Start()
    {
        // Assigning with = replaces any earlier onClick handler on the button rather than adding
        // another one.
        UIEventListener.Get(_getBtn).onClick = OnClickGetBtn;
    }


    /// <summary>
    /// 初始化成就内容
    /// </summary>
    public void Init()
    {
        //图标
        _icon.spriteName = CSAchievementCfg.GetData(m_sAchievementName).f_sNormalSprite;
        //名称和需求
        _name.text = m_sAchievementName;

        //判断成就类型
        var sEachAchievement = CSAchievementCfg.GetData(m_sAchievementName).f_sAchievementType;
        m_sAchievementType = CSAchievementCfg.GetData(m_sAchievementName).f_sAchievementType;

        //字段表
        List<int> maxvalue = CSAchievementCfg.GetData(m_sAchievementName).f_lstMaxValue;
        // A one-element f_lstMaxValue is a plain target for the type, read from f_dicOneValueType.
        // Otherwise element 0 is a sub-key into f_dicTwoValeType and element 1 is the target.
        // Example: {3, 10} looks up f_dicTwoValeType[type][3] and shows it against 10.
        if (maxvalue.Count == 1)
        {
            int hadMaxValue = 0;
            // A missing dictionary or a missing type key both count as zero progress, so the row
            // still shows 0/target.
            if (CSAchievementMgr.f_instance.f_dicOneValueType == null ||
                !CSAchievementMgr.f_instance.f_dicOneValueType.ContainsKey(m_sAchievementType))
            {
                hadMaxValue = 0;
            }
            else
            {
                hadMaxValue = CSAchievementMgr.f_instance.f_dicOneValueType[m_sAchievementType];
            }
            // Progress below the target gets one color tag and progress that reaches the target
            // gets another. [-] closes the tag so only the current count is colored; for example,
            // 4 of 10 renders as a colored 4 followed by /10.
            if (hadMaxValue < maxvalue[0])
            {
                _plan.text = "[fe0303]" + hadMaxValue + "[-]" + "/" + maxvalue[0];
            }
            else
            {
                _plan.text = "[f3e560]" + hadMaxValue + "[-]" + "/" + maxvalue[0];
            }
            
            // The bar fill is progress divided by target, so 4 of 10 gives 0.4.
            _goProgressBar.value = ((float)hadMaxValue) / ((float)maxvalue[0]);
        }
        else
        {
            int hadMaxValue = 0;
            // Zero is used when the dictionary is missing or either key level lacks the key, so a
            // player with no recorded progress for that sub-key still gets a row.
            if (CSAchievementMgr.f_instance.f_dicTwoValeType == null || 
                !CSAchievementMgr.f_instance.f_dicTwoValeType.ContainsKey(m_sAchievementType) || 
                !CSAchievementMgr.f_instance.f_dicTwoValeType[m_sAchievementType].ContainsKey(maxvalue[0]))
            {
                hadMaxValue = 0;

            }
            else
            {
                hadMaxValue = CSAchievementMgr.f_instance.f_dicTwoValeType[m_sAchievementType][maxvalue[0]];
            }
            if (hadMaxValue < maxvalue[1])
            {
                _plan.text = "[fe0303]" + hadMaxValue +"[-]" +"/" + maxvalue[1];
            }
            else
            {
                _plan.text = "[f3e560]" + hadMaxValue + "[-]" + "/" + maxvalue[1];
            }
            
            _goProgressBar.value = (float)hadMaxValue / (float)maxvalue[1];
        }


        // One reward icon is spawned under the grid for each reward entry. All of them share the
        // scale from the named CSBaseScaleValueCfg entry.
        List<CSAchievementRewardCfg> lstAward = CSAchievementRewardCfg.GetData(m_sAchievementName);
        for (int i = 0; i < lstAward.Count; i++)
        {
            GameObject item = CSPrefabMgr.CreateGameObject("AchievementAwardItem");
            item.transform.parent = _rewardGrid.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            SCR_MemoAwardItem scrAwardItem = item.GetComponent<SCR_MemoAwardItem>();
            // A prefab without SCR_MemoAwardItem is only logged, and its object stays in the grid
            // uninitialized.
            if (scrAwardItem != null)
            {
                scrAwardItem.Init(lstAward[i].f_sRewardItemName, lstAward[i].f_uRewardItemNum,
                    CSBaseScaleValueCfg.GetData("成就奖励物品显示").f_fItemScale, true);
            }
            else
            {
                Debug.Log("PRE_AchievementAwardItem预设上缺少脚本[SCR_MemoAwardItem]");
            }
        }

        // Asks UIGrid to lay out the new children on its next update rather than immediately.
        _rewardGrid.repositionNow = true;
        
        // The button is clickable only for rows the manager created as claimable.
        _getBtn.GetComponent<UIButton>().isEnabled = m_bIsCanReceive;

    }

    /// <summary>
    /// 点击获取奖励按钮
    /// </summary>
    public void OnClickGetBtn(GameObject go = null)
    {
        // This guard blocks repeat clicks on one row; the reconnect's resend (CSLoginMgr, go null)
        // passes it.
        if (m_bIsClickGetBtn && go != null) return;
        CSAudioMgr.PlaySound("点击界面正确响应");
        // The flag is set before the server call, so a second click with a non-null sender on this
        // row returns early.
        m_bIsClickGetBtn = true;
        CSGac2GasShellCall.UpdateAchievement(m_sAchievementName);

        //Add:新手
        switch (SCR_GuideMgr.m_sCurGuide)
        {
            // Finishing the achievement guide re-enables the scroll that CreateWireFrame disabled.
            case "加成就":
                SCR_GuideMgr.DestroyGuideMark();    //删除引导标记
                SCR_GuideMgr.CanFinishGuide();
                SCR_GuideMgr.FinishedGuide();
                SCR_AchievementMgr.f_instance.EnableAchievementScroll(true);
                break;
            default:
                break;
        }
    }


    void Update()
    {
        
    }

    /// <summary>
    /// 成就名称，创建成就之前必须赋值
    /// </summary>
    public string f_sAchievementName
    {
        get { return m_sAchievementName; }
        set { m_sAchievementName = value; }
    }

    /// <summary>
    /// Must be set before Init, which copies it onto the button's isEnabled.
    /// </summary>
    public bool f_bIsCanReceive
    {
        get { return m_bIsCanReceive; }
        set { m_bIsCanReceive = value; }
    }

    /// <summary>
    /// 判断是否点击过领取成就奖励按钮
    /// </summary>
    public bool f_bIsClickGetBtn
    {
        get { return m_bIsClickGetBtn; }
    }



}
