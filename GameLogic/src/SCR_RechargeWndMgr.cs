/*
 * Drives the recharge window. Start publishes the instance and wires the close and VIP buttons.
 * OpenRechargeWnd fills the VIP progress labels and builds one item per recharge config entry
 * under the grid, keyed by money amount so RefrshItem and UpDateState can find it later. Both exit
 * paths free the open-recharge button, clear the manager's window reference and destroy the
 * window.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common.Audio;
using GameLogic.Config.Recharge;
using GameLogic.Scene.MainlineScene.VIP;
using GameLogic.Scene.MainlineScene.Recharge;
using GameLogic;
using GameLogic.Common;
using GameLogic.InitData;

public class SCR_RechargeWndMgr : MonoBehaviour
{
	public UILabel _goTotalDiamoud;			// 剩余钻石数量
	public UILabel _goVIPLevel;				// VIP等级
	public UILabel _goOnSliderLevel;		// 进度条上的当前VIP数量
	public UILabel _goNextVIPLevelNeed;		// 下个VIP需要数量
	public UILabel _goNextVIPLevel;			// 下个VIP等级
	public UISlider _goSlider;				// 进度条
	public GameObject _goCloseBtn;			// 关闭按钮
	public GameObject _goGrid;				// 充值Grid
	public GameObject _goVIP;				// VIP按钮
	
	/// <summary>
	/// Keyed by f_uMoney; two entries with the same amount leave both items in the grid but only
	/// the later one in the dictionary.
	/// </summary>
	Dictionary<int, GameObject> m_dicRechargeItem;	// 充值项集合
	
	private static SCR_RechargeWndMgr ms_instance;
	public static SCR_RechargeWndMgr f_instance
	{
		get { return ms_instance; }
	} 

	void Start()
	{
		ms_instance = this;
	
		UIEventListener.Get(_goCloseBtn).onClick = DoExit;
		UIEventListener.Get(_goVIP).onClick = OpenVIPWnd;
	}
	
	#region 窗口数值
	
	// 设置界面数值
	void SetWndValues()
	{
		// 下一个VIP等级
		int uNextLv = CSRechargeMgr.f_instance.f_uNextVIPLevel;
		// 下一个VIP需要的钻石
		int uNextNeed = CSVIPLevelCfg.GetData(uNextLv).f_uNeedDiamond;
		// 总共充值钻石
		int uTotal = CSRechargeMgr.f_instance.f_uTotalRechargeDiamond;
		
		_goTotalDiamoud.text = CSInitIntegral.f_uDiamond.ToString();
		_goVIPLevel.text = "VIP" + CSUserData.f_uVIPLevel;
		_goOnSliderLevel.text = uTotal + "/" + uNextNeed;
		
		// Float division, so 300 of 1000 gives 0.3; a need of 0 yields infinity or NaN instead of
		// an exception.
		_goSlider.value = (float)uTotal/(float)uNextNeed;
		
		// Clipped at 0 once the total meets or passes the next level's need.
		_goNextVIPLevelNeed.text = (uNextNeed - uTotal) > 0? (uNextNeed - uTotal).ToString() : "0";
		_goNextVIPLevel.text = "VIP" + uNextLv;
	}
	
	#endregion
	
	#region 实例充值选项
	
	// 实例充值项
	public void OpenRechargeWnd()
	{
		if (m_dicRechargeItem == null)
		{
			m_dicRechargeItem = new Dictionary<int, GameObject>();
		}

		// Items are built only once. A later call returns before SetWndValues, so values refresh
		// only through RefrshData.
		if (m_dicRechargeItem.Count > 0)
		{
			return;
		}

		SetWndValues();

		// 获取配表
		List<CSRechargeCfg> cfg = CSRechargeCfg.f_lstRecharge;
		int iCount = CSRechargeCfg.f_uCount;
		
		for (int i = 0; i < cfg.Count; i++)
		{
			GameObject item = CSPrefabMgr.CreateGameObject("RechargeItem");
			Transform t = item.transform;
			t.parent = _goGrid.transform;
			t.localPosition = Vector3.zero;		// item初始坐标
			t.localScale = Vector3.one;

			// 获取 item 上的脚本
			SCR_RechargeItem script = item.GetComponent<SCR_RechargeItem>();
			
			script.f_uMoneyValue = cfg[i].f_uMoney;

			script.InitItem();

			m_dicRechargeItem[cfg[i].f_uMoney] = item;
		}

		UIGrid grid = _goGrid.GetComponent<UIGrid>();
		// Every item was placed at zero, and the grid lays them out on its next update.
		grid.repositionNow = true;
	}
	#endregion

	// 刷新对应金额Item
	public void RefrshItem(int uMoney)
	{
		// Throws if the window was never opened or if no item has this amount.
		GameObject go = m_dicRechargeItem[uMoney];
		SCR_RechargeItem script = go.GetComponent<SCR_RechargeItem>();
		script.RefreshState();
	}

	// 刷新数值
	public void RefrshData()
	{
		SetWndValues();
	}

	#region 重设Item的状态
	// 更新Item的状态
	public void UpDateState(int uMoney)
	{
		GameObject go = m_dicRechargeItem[uMoney];
		
		// 获取 item 上的脚本
		SCR_RechargeItem script = go.GetComponent<SCR_RechargeItem>();
		
		// false可以点击,true不可以点击
		script.f_bIsClick = false;
	}
	
	// 重设Item的状态
	public void ResetValue()
	{
		// Marks every built item clickable again through its money key.
		foreach( var pair in m_dicRechargeItem )
        {
			UpDateState(pair.Key);
		}
	}
	#endregion
	
	#region 打开VIP 窗口
	private void OpenVIPWnd(GameObject go)
	{
		// 打开VIP界面
		CSVIPMgr.f_instance.OpenVIPWnd();
			
		if(SCR_OpenRecharge.f_instance != null)
		{
			SCR_OpenRecharge.f_instance.f_bIsClick = false;		// 改为可以点击
		}
			
		// 必须立刻设置这个为null
		CSRechargeMgr.f_instance.f_rechargeWnd = null;

		Destroy(this.gameObject);
	}
	#endregion

	#region 退出场景
	// 退出场景
	private void DoExit(GameObject obj)
	{
		CSAudioMgr.PlaySound("关闭界面");
		
		if (SCR_OpenRecharge.f_instance != null)
		{
			SCR_OpenRecharge.f_instance.f_bIsClick = false;		// 改为可以点击
		}
		
		// 必须立刻设置这个为null
		CSRechargeMgr.f_instance.f_rechargeWnd = null;
		
		// 如果是从主城打开- 那么就要显示MainLineRoot
		if (SCR_MainLineRoot.f_instance != null)
		{
			// Restores the main-line menu when that root exists.
			SCR_MainLineRoot.f_instance.ShowMainlineMenu(true, true);
		}
		
		Destroy(this.gameObject);
	}
	#endregion
}
