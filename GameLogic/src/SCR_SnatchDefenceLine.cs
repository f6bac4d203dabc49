/*
 * Shows one enemy defence lineup in the snatch fight panel and starts a fight against it.
 * DefenceLine must run first. It stores the enemy ID, type and fight state, and fills the static
 * CSRefreshSoldiersMgr and CSPVPMgr fields for a player or a robot. It also builds one
 * SnatchDefenceIcon per hero and assembles m_sEnemyInfo. SetFightState then uses m_uFightState to
 * decide whether the fight button and the result sprite show, and whether the panel exits after
 * one second. DoSnatch is wired to the button in Start; it copies the stored values into CSSnatch
 * and CSPVPMgr statics before sending the fight request.
 */
using UnityEngine;
using GameLogic;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Snatch;
using GameLogic.Common.Audio;
using GameLogic.InitData;
using GameLogic.Scene.BattleScene.RefreshSoldiers;
using GameLogic.Rpc;
using GameLogic.Framework;

public class SCR_SnatchDefenceLine : MonoBehaviour
{
    public GameObject			_goGrey;
	public GameObject			_goColor;
	public GameObject			_goSnatch;							//掠夺按钮
	public GameObject			_goGrid;							//抢夺阵容展示
	public GameObject			_goResourceInfo;					//掠夺没有胜利时的物资
	public UISprite				_FightState;						//战斗结果
    public UISprite             _ResIcon;                           //资源图标
	public UILabel				_ButtonLabel;						//按钮上的文字内容
	public UILabel				_FightValue;						//防守阵容
	public UILabel				_Resource;							//防守资源收获

	private string				m_sEnemyID					= "";	//敌人ID
	private string				m_sDefenceType				= "";	//防御类型
	private string[]			m_arrSnatchOrder;					//可掠夺资源顺序 
	/// <summary>
	/// 0 means this lineup has not been fought, 1 shows the win sprite and 2 the loss sprite; any
	/// value above 0 blocks DoSnatch.
	/// </summary>
	private int					m_uFightState;						//防守战斗胜负情况


	private int					m_uCurOrder;						//当前第几次防守了（不论结果好坏）

	void Awake()
	{
		string sSnatchOrder = CSActivitiesStrValueCfg.GetData("可掠夺资源顺序").f_sValue;
		m_arrSnatchOrder = sSnatchOrder.Split(',');
		// The button and the result sprite stay hidden until SetFightState decides to show them.
		_goSnatch.SetActive (false);
		_FightState.gameObject.SetActive (false);
	}
	
	void Start()
	{
		UIEventListener.Get(_goSnatch).onClick	= DoSnatch;
	}

	/// <summary>
	/// 防守可进行的信息.
	/// </summary>
	/// <param name="sEnemyID">玩家合法ID.</param>
	/// <param name="sType">类型.</param>
	/// <param name="sHero">英雄ID/等级/星级/装备.</param>
	/// <param name="uResource">收获物资</param>
	/// <param name="uFightState">战败情况</param>
	/// <param name="uOrder">第几次防守.</param>
	public void DefenceLine(string sEnemyID, string sType, string sHero, int uResource, int uFightState, int uOrder, bool bAvenger)
	{
		m_sEnemyID = sEnemyID;
		m_sDefenceType = sType;
		m_uFightState = uFightState;

        // bAvenger only changes the caption, 复仇 instead of 战斗; DoSnatch sends the same request
        // either way.
        _ButtonLabel.text = bAvenger ? "复仇" : "战斗";


		int iID;
		// An enemy ID that parses as an int is a real player, whose sHero is already the lineup
		// string. Any other ID is a robot, whose sHero must itself parse as an int robot config
		// ID.
		if(int.TryParse(sEnemyID, out iID))
		{//玩家
			CSRefreshSoldiersMgr._isRobot = false;
			CSRefreshSoldiersMgr._pvpPlayerSoldierInfo = sHero;
		}
		else
		{//机器人
			int iRobotID;
			// If a robot's sHero does not parse, none of the robot fields are set here and sHero
			// goes on unchanged to the empty check and parsing below.
			if(int.TryParse(sHero, out iRobotID))
			{
				string sRobotHero = "";
				// The defence type picks which robot table is read; for any other type sRobotHero
				// stays empty, which leads to the grey view below.
				switch(sType)
				{
				case "食物":
					sRobotHero = CSPVPRobotSoldierRuleCfg.DictTextData1[iRobotID];
					break;
				case "金币":
					sRobotHero = CSPVPRobotSoldierRuleCfg.DictTextData2[iRobotID];
					break;
				case "卷轴":
					sRobotHero = CSPVPRobotSoldierRuleCfg.DictTextData3[iRobotID];
					break;
				}
				// Robot rules separate heroes with '/', which is turned into ',' to match the
				// format split below, so 'a/b' becomes 'a,b' and each robot entry then holds only
				// a hero ID.
				sHero = sRobotHero == "" ? "" : sRobotHero.Replace("/", ",");
				CSRefreshSoldiersMgr._isRobot = true;
				CSRefreshSoldiersMgr._configId = iRobotID;
				// Every robot hero is shown at this level, taken from the enemy's entry in
				// CSSnatch.ms_dicEnemyData.
				CSRefreshSoldiersMgr._robotLevel = CSSnatch.ms_dicEnemyData[sEnemyID].m_uEnemyLevel;
				GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_sEnemyHero = sHero;
			}
		}
		CSRefreshSoldiersMgr.instance.SetEnemyPvpInfo (sType, m_sEnemyID);


		// An empty lineup shows only the grey view and returns, so no icons are built, the labels
		// keep their old text and m_sEnemyInfo is not touched.
		if(sHero == "")
		{//没有阵容信息
			_goColor.SetActive(false);
			_goGrey.SetActive(true);
			return;
		}
		else
		{
			_goColor.SetActive(true);
			_goGrey.SetActive(false);
		}

		// Player format: heroes separated by ',' and each hero written as ID/level/star/quality,
		// so an entry like '101/20/3/蓝' splits into four fields.
		string[] arr1 = sHero.Split(',');
		int uLen1 	= arr1.Length;
		int uHeroFightValue = 0;

		// The shown fight value is the sum of GetEnemyFightValue over every hero ID in the lineup.
		for(int i = 0; i < uLen1; i++)
		{
			string[] arr2 = arr1[i].Split('/');
			//战斗力(敌人战斗力提升由玩家等级决定)
			uHeroFightValue += CSHeroProperyData.GetEnemyFightValue(arr2[0]);
		
			//创建英雄
			GameObject go 	= CSPrefabMgr.CreateGameObject("SnatchDefenceIcon");
			go.transform.parent 		= _goGrid.transform;
			go.transform.localPosition	= Vector3.zero;
			go.transform.localScale 	= Vector3.one;
			SCR_SnatchDefenceIcon scrIcon = go.GetComponent<SCR_SnatchDefenceIcon>();
			// Robots use _robotLevel, star 0 and quality 白; players read fields 1 to 3, so a
			// player entry with fewer than four fields throws here.
			string sHeroLevel = CSRefreshSoldiersMgr._isRobot ? CSRefreshSoldiersMgr._robotLevel.ToString() : arr2[1];
			int uHeroStar = CSRefreshSoldiersMgr._isRobot ? 0 : int.Parse(arr2[2]);
			string sHeroQuality = CSRefreshSoldiersMgr._isRobot ? "白" : arr2[3];
			scrIcon.CreateHero(arr2[0], sHeroLevel, sHeroQuality, uHeroStar, false);
            // Each hero is written back as ID/level/star/quality plus a trailing comma; a robot
            // hero 101 at level 30 becomes '101/30/0/白,'.
            m_sEnemyInfo += arr2[0] + "/" + sHeroLevel + "/" + uHeroStar + "/" + sHeroQuality + ",";
		}
		// Removes the final comma; Split always returns at least one element, so the loop has
		// appended at least once and the string is not empty.
		m_sEnemyInfo = m_sEnemyInfo.Substring(0, m_sEnemyInfo.Length - 1);
		_goGrid.GetComponent<UIGrid>().repositionNow = true;

		//战斗文字
		_FightValue.text = "防守阵容" + uOrder + "        战斗力：" + uHeroFightValue;
		//收获资源
		_Resource.text	= uResource.ToString();
	}
    /// <summary>
    /// Hero list in ID/level/star/quality form, handed to CSPVPMgr.ms_sEnemyHeroInfos when DoSnatch
    /// starts the fight.
    /// </summary>
    private string m_sEnemyInfo = "";
	/// <summary>
	/// 设置战斗状态.
	/// </summary>
	/// <param name="uCurOrder">当前第几次防守.</param>
	/// <param name="uOrder">本阵容的防守次序.</param>
	/// <param name="bShowNext">是否出现“战斗”按钮.</param>
	public void SetFightState(int uCurOrder, int uOrder, bool bShowNext)
	{
        m_uCurOrder = uCurOrder;
        // Only the row whose order equals the current defence count can show the fight button, and
        // when it does the method returns before any result sprite is shown.
        if (uCurOrder == uOrder)
        {
            //在当前防守次数的情况下是否出现“战斗”按钮
            if (bShowNext)
            {
                _goSnatch.SetActive(true);
                return;
            }
            else
            {
                _goSnatch.SetActive(false);
            }
        }
        else
        {
            _goSnatch.SetActive(false);
        }

		switch(m_uFightState)
		{
		case 0:
			break;
		case 1:
			_FightState.gameObject.SetActive(true);
			_FightState.spriteName = "掠夺成功";

            // After a win, rounds up to 3 set SCR_SnatchFight.ms_bBattleUndone; a win at round 4
            // or later, like any loss, leaves the panel one second later through DoExitSnatch.
            if (uCurOrder <= 3)
            {
                SCR_SnatchFight.ms_bBattleUndone = true;
            }
            else
            {
                Invoke("DoExitSnatch", 1f);
            }
			break;
		case 2:
			_FightState.gameObject.SetActive(true);
			_FightState.spriteName = "掠夺失败";
            Invoke("DoExitSnatch", 1f);
			break;
		}
	}

    /// <summary>
    /// 第三轮获胜之后刷新掠夺界面
    /// </summary>
    private void DoExitSnatch()
    {
        // The unfinished flag is cleared before SCR_SnatchFight.f_instance is asked to exit, so
        // f_instance must still exist when this invoke fires.
        SCR_SnatchFight.ms_bBattleUndone = false;
        SCR_SnatchFight.f_instance.DoExitSnatch();
    }

	public void DoSnatch(GameObject go)
	{
		// A recorded result of 1 or 2 blocks a second fight on this row with the error sound and a
		// tip.
		if(m_uFightState > 0)
		{
			CSAudioMgr.PlaySound("点击界面错误反馈");
			CSShowWaveLabel.ShowWaveLabel("战斗已完成", Vector3.zero);
			return;
		}
        else
        {
            // The enemy hero info is handed over only when the fight goes ahead.
            GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_sEnemyHeroInfos = m_sEnemyInfo;
        }

		CSAudioMgr.PlaySound("点击界面响应");

		// The enemy ID also serves as the PVP enemy name, and the CSSnatch fields record which
		// enemy and type the running fight is against.
		CSSnatch.ms_CurFightEnemy = m_sEnemyID;
		GameLogic.Scene.BattleScene.PVP.CSPVPMgr.ms_sEnemyName = m_sEnemyID;
		CSSnatch.ms_CurFightType = m_sDefenceType;
		//开始战斗请求
		CSGac2GasShellCall.SnatchFight(m_sEnemyID, m_sDefenceType);
	}
}
