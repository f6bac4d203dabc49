/*
 * Shows the reward pop-up. ShowReward stores the awards and calls Reward at once, or shows the
 * level-up screen first and sets Reward as its callback. Reward shows the window and plays its
 * animation, and at 80% of it one AwardItem is created per award and they are revealed one at a
 * time. Clicking the background or OK during the reveal shows all items at once. Once every item
 * is shown, OK sends them flying to the bag with a staggered delay and destroys the window after
 * the last one lands. Awake hides the window, so nothing shows until Reward runs.
 */
using UnityEngine;
using System.Collections.Generic;

using GameLogic.InitData;
using GameLogic.Scene.BattleScene.PVP;
using GameLogic.UI.Common;
using GameLogic.Framework;


public class SCR_RewardMgr : MonoBehaviour
{
    public GameObject _goClickBg;
    public GameObject _goGrid;
    public GameObject _goOkBtn;
    public GameObject _goBagIcon;
    public UILabel _PVPTip;
    public UILabel _PVPPosTip;
    public UISprite _TitleSp;
    

    UIGrid m_grid;
    List<SCR_AwardItem> m_lstRewardItem = new List<SCR_AwardItem>();
    Dictionary<string, int> m_dictAward = new Dictionary<string, int>();
    Animation m_animation;
    float m_fAniLength;
    float m_fFlyTime;
    float m_fDelayTime;
    int m_uAwardIndex;
    /// <summary>
    /// True only once every item is visible; it decides whether OK skips the reveal or starts the
    /// fly.
    /// </summary>
    bool m_bEnable;
    /// <summary>
    /// Read in Start, which runs only after Reward activates the object, so PVPSetOKBtnState must
    /// be called before then.
    /// </summary>
    bool m_bPVPAward;

	void Awake () 
    {
        m_bEnable = false;
        m_bPVPAward = false;
        m_uAwardIndex = 0;
        m_fFlyTime = 0.3f;
        m_fDelayTime = 0.1f;
        gameObject.SetActive(false);
        _goBagIcon.SetActive(false);
	}

    void Start()
    {
        UIEventListener.Get(_goClickBg).onClick = OnClickBg;
        UIEventListener.Get(_goOkBtn).onClick = FlyToBag;

        if(m_bPVPAward)
        {
            CSPVPMgr.ShowPVPAward();
        }
    }

    void OnClickBg(GameObject go)
    {
        if (!m_bEnable)
        {
            m_bEnable = true;
            CancelInvoke("PlayNextAnimation");
            // Items before m_uAwardIndex are already visible; only the rest are shown.
            for(int i = m_uAwardIndex; i < m_lstRewardItem.Count; i++)
            {
                m_lstRewardItem[i]._goItem.SetActive(true);
            }
        }
    }

    void FlyToBag(GameObject go)
    {
        GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");
        if (!m_bEnable)
        {
            m_bEnable = true;
            CancelInvoke("PlayNextAnimation");
            for (int i = m_uAwardIndex; i < m_lstRewardItem.Count; i++)
            {
                m_lstRewardItem[i]._goItem.SetActive(true);
            }
            return;
        }
        _goBagIcon.SetActive(true);
        for (int i = 0; i < m_lstRewardItem.Count; i++)
        {
            // The target is the bag's offset from the grid, and item i starts i times 0.1 s later.
            m_lstRewardItem[i].FlyToBag(_goBagIcon.transform.localPosition - m_grid.transform.localPosition, m_fFlyTime, i * m_fDelayTime);
        }
        // With 4 items this is 0.3 + 3 × 0.1 = 0.6 s, when the last item arrives. With none it is
        // 0.2 s.
        float fTime = m_fFlyTime + (m_lstRewardItem.Count - 1) * m_fDelayTime;
        Invoke("InvokeAward", fTime);
    }

    void InvokeAward()
    {
        GameObject.Destroy(gameObject);
        // Opens the achievement prompt only when the achievement step is finished and the
        // equipment step is not.
        if (I_Unity2Dll.CheckFinished("加成就") && !I_Unity2Dll.CheckFinished("升级穿装备") && SCR_AchievementMgr.f_instance != null)
        {
            SCR_AchievementMgr.f_instance.CreateCloseWireFrame();
        }
    }

    public void ShowReward(Dictionary<string, int> dictAward)
    {
        m_dictAward = dictAward;
        if (!CSUserData.f_bPlayerUpLevel)
        {
            Reward();
        }
        else
        {
            CSUserData.PlayerUpLevelShow();
            SCR_PlayerUpLevelShow.SetPlayerUpLevelCallBackFun(Reward);
        }
    }

    public void PVPSetOKBtnState()
    {
        m_bPVPAward = true;
    }

    void Reward()
    {
        I_Unity2Dll.PlaySound("获得奖励");
        gameObject.SetActive(true);
        m_animation = GetComponent<Animation>();
        m_fAniLength = m_animation["RewardWnd_Ani"].clip.length;
        m_animation.Play("RewardWnd_Ani");
        // The items start while the window animation is still playing, at 80% of its length.
        Invoke("ShowRewardItem", m_fAniLength * 0.8f);
    }

    void ShowRewardItem()
    {
        m_uAwardIndex = 0;
        m_lstRewardItem.Clear();
        m_grid = _goGrid.GetComponent<UIGrid>();
        // Shifts the grid left by half its span to center it. For example, 3 items and a cell
        // width of 100 shift it 100 units left.
        _goGrid.transform.localPosition = Vector3.left * (m_dictAward.Count - 1) * m_grid.cellWidth / 2;
        foreach (KeyValuePair<string, int> _keyvalue in m_dictAward)
        {
            GameObject _goAwardItem = GameLogic.Common.CSPrefabMgr.CreateGameObject("AwardItem");
            _goAwardItem.transform.parent = _goGrid.transform;
            _goAwardItem.transform.localPosition = Vector3.zero;
            _goAwardItem.transform.localScale = Vector3.one;
            SCR_AwardItem _awardItem = _goAwardItem.GetComponent<SCR_AwardItem>();
            _awardItem.Init(_keyvalue.Key, _keyvalue.Value,false);
            m_lstRewardItem.Add(_awardItem);
           
        }
        m_grid.repositionNow = true;
        PlayAnimation();
    }

    void PlayAnimation()
    {
        if(m_lstRewardItem.Count > 0)
        {
            m_lstRewardItem[m_uAwardIndex]._goItem.SetActive(true);
            // The first item appears at once, then one more every 0.15 s.
            InvokeRepeating("PlayNextAnimation", 0.15f, 0.15f);
        }
        else
        {
            // With no awards there is nothing to reveal, so OK can close the window at once.
            m_bEnable = true;
        }
    }

    void PlayNextAnimation()
    {
        m_uAwardIndex++;
        // Stops the repeat after the last index, so the index never goes past the list.
        if(m_uAwardIndex == m_lstRewardItem.Count)
        {
            m_bEnable = true;
            CancelInvoke("PlayNextAnimation");
        }
        else
        {
            m_lstRewardItem[m_uAwardIndex]._goItem.SetActive(true);
        }
    }

	// 设置PVP提示信息
	public void SetPVPTip(bool bOnlyOne, string sPVPPosTip, string sNextPVPAward)
	{
		if (bOnlyOne)
		{
			string _time;
 			_time = GameLogic.Config.CSRefreshTimeCfg.GetData("PVP").Time;
			// Drops the first and the last character of the configured time before showing it.
			_time = _time.Substring(1, _time.Length - 2);

			_PVPTip.text = "每天" + _time + "根据您当日的排名发放奖励";
            _TitleSp.spriteName = "PvP_每日";
			_PVPTip.gameObject.SetActive(true);
		}
		else
		{
			string _levelPos;
			// The first two characters are skipped; the rest is the minimum level shown.
			_levelPos = sPVPPosTip.Substring (0,2);
			string _minLevel = sPVPPosTip.Substring (2);

			_PVPPosTip.text = "等级达到" + _minLevel + "级";
			_PVPPosTip.gameObject.SetActive(true);

			// The next-level tip appears only when the text is not the literal none marker.
			if(sNextPVPAward != "无")
			{
				string _levelPos1;
				_levelPos1 = sNextPVPAward.Substring (0,2);
				string _minLevel1 = sNextPVPAward.Substring (2);
				
				_PVPTip.text = "下一次可以获得奖励的等级为" + _minLevel1 + "级";
				_PVPTip.gameObject.SetActive(true);
			}
		}
	}
}
