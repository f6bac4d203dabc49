/*
 * Shows one row of the snatch battle report. InitLogItem stores the battle id, both hero ids and
 * the side, and fills the labels and buttons. It then registers the row with CSSnatch. The reply
 * and message buttons open a SnatchMessagePanel under the main-line root. Revenge, on defence rows
 * only, hides the log window, opens or reuses a fight panel and sends a fight request. The detail
 * button asks CSSnatch for the detailed log. RetSnatchMessage finishes a sent message by showing a
 * tip, hiding the used button and destroying the message panel.
 */
using UnityEngine;
using GameLogic.Snatch;
using GameLogic.Common;
using GameLogic.InitData;
using GameLogic.Common.Audio;

public class SCR_SnatchLogItem : MonoBehaviour
{
    /// <summary>
    /// 回复按钮
    /// </summary>
    public GameObject _goReply;

    /// <summary>
    /// 留言按钮
    /// </summary>
    public GameObject _goMessage;

    /// <summary>
    /// 复仇按钮
    /// </summary>
    public GameObject _goAvenger;

    /// <summary>
    /// 查看按钮
    /// </summary>
    public GameObject _goDetailed;

    /// <summary>
    /// 掠夺失败
    /// </summary>
    public GameObject _goResultFailed;

    /// <summary>
    /// 包含掠夺消息和资源信息节点
    /// </summary>
    public GameObject _goMsgAndRes;

    /// <summary>
    /// 玩家头像
    /// </summary>
    public UISprite _spriteIcon;

    /// <summary>
    /// 玩家信息
    /// </summary>
    public UILabel _labelInfo;

    /// <summary>
    /// 掠夺时间
    /// </summary>
    public UILabel _labelTime;

    /// <summary>
    /// 增加的资源数量
    /// </summary>
    public UILabel _labelAddRes;

    /// <summary>
    /// 食物
    /// </summary>
    public UILabel _labelFood;

    /// <summary>
    /// 金币
    /// </summary>
    public UILabel _labelGold;

    /// <summary>
    /// 精灵水晶
    /// </summary>
    public UILabel _labelScroll;

    /// <summary>
    /// 玩家信息
    /// </summary>
    public UILabel _labelMessage;

    /// <summary>
    /// This field and the three below it are set only by InitLogItem; every click handler reads
    /// them, so InitLogItem must run before any click.
    /// </summary>
    private string m_sFightHeroId;
    
    private string m_sDenfenceHeroId;
    private bool m_bDefence;
    private int m_uBattleID;

    /// <summary>
    /// Created on the first revenge click and reused afterwards; a destroyed panel compares equal
    /// to null in Unity, so a new one is made after the old one is destroyed.
    /// </summary>
    private GameObject m_goFightWnd;

    void Start()
	{
        UIEventListener.Get(_goReply).onClick = DoReply;
        // Both buttons share DoReply; the stored m_bDefence passed to the panel tells it whether
        // this is a reply or a new message.
        UIEventListener.Get(_goMessage).onClick = DoReply;
        UIEventListener.Get(_goAvenger).onClick = DoAvenger;
        UIEventListener.Get(_goDetailed).onClick = DoDetailed;        
	}

    void DoReply(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");

        GameObject goPanel = CSPrefabMgr.CreateGameObject("SnatchMessagePanel");
        goPanel.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
        goPanel.transform.localPosition = Vector3.zero;
        goPanel.transform.localScale = Vector3.one;

        SCR_SnatchMessage script = goPanel.GetComponent<SCR_SnatchMessage>();
        script.Init(m_sFightHeroId, m_sDenfenceHeroId, m_uBattleID, m_bDefence);
    }

    void DoAvenger(GameObject go)
    {
        // Revenge only works on defence rows; on snatch rows the click does nothing.
        if (!m_bDefence)
            return;

        if (SCR_SnatchLog.f_instance != null)
            SCR_SnatchLog.f_instance.gameObject.SetActive(false);

        CSAudioMgr.PlaySound("点击界面正确响应");      

        if (m_goFightWnd == null )
        {
            m_goFightWnd = CSPrefabMgr.CreateGameObject("SnatchFightPanel");
            m_goFightWnd.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
            m_goFightWnd.transform.localPosition = Vector3.zero;
            m_goFightWnd.transform.localScale = Vector3.one;
        }
        SCR_SnatchFight fightWnd = m_goFightWnd.GetComponent<SCR_SnatchFight>();
        fightWnd.Init(m_sFightHeroId, true, true);

        // The request targets the attacker of this defence report, the same id that was given to
        // the fight panel.
        CSSnatch.SnatchFight(m_sFightHeroId);
    }

    void DoDetailed(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        // The battle is identified to CSSnatch by both hero ids plus the battle id.
        CSSnatch.GetFightDetailedLog(m_sFightHeroId, m_sDenfenceHeroId, m_uBattleID);      
    }

    public void InitLogItem(int uBattleID, string sFightHeroId, string sDenfenceHeroId, string sName, string sIcon, int uLevel,
        int uTime, bool bResult, int uFood, int uGold, int uScroll, string sMsg, string sReply, bool bAvenger, bool bDefence)
    {
        m_uBattleID = uBattleID;
        m_sFightHeroId = sFightHeroId;
        m_sDenfenceHeroId = sDenfenceHeroId;
        m_bDefence = bDefence;

        _goAvenger.SetActive(bAvenger);
        _goResultFailed.SetActive(!bResult);
        _spriteIcon.spriteName = sIcon;
        // Shows name and level separated by a slash, e.g. level 12 gives "X/12".
        _labelInfo.text = sName + "/" + uLevel;
        _labelFood.text = uFood.ToString();
        _labelGold.text = uGold.ToString();
        _labelScroll.text = uScroll.ToString();
        // uTime is treated as hours. 0 gives "刚刚", 5 gives "5小时前", and 50 gives 50/24 = 2, so
        // "2天前". Integer division truncates, so 47 hours still shows "1天前".
        if (uTime == 0)
        {
            _labelTime.text = "刚刚"; 
        }
        else
        {
            int day = uTime / 24;
            _labelTime.text = day == 0 ? uTime + "小时前" : day + "天前";
        }

        // On a defence row, the message and resource block shows only when the defence failed. The
        // reply button shows only if no reply exists yet, and the label shows the attacker's
        // message. The snatch branch mirrors this: the block shows on a win, the message button
        // shows when no message exists, and the label shows the reply. Both sMsg and sReply must
        // be non-null because their Length is read.
        if (bDefence)
        {            
            _goMsgAndRes.SetActive(!bResult);
            _goReply.SetActive(sReply.Length <= 0);
            _goMessage.SetActive(false);
            _labelMessage.text = sMsg.Length <= 0 ? "这家伙很懒，什么也没留下" : sMsg;

            int uHeroID;
            // If the opponent id parses as an int, the amount is shown as a one-off gain;
            // otherwise it gets the per-two-hours suffix. Both forms use uFood.
            if(int.TryParse(sFightHeroId, out uHeroID))
            {
                _labelAddRes.text = "技能点 +" + uFood;
            }
            else
            {
                _labelAddRes.text = "技能点 +" + uFood + "/两小时";
            }
        }
        else
        {      
            _goMsgAndRes.SetActive(bResult);
            _goMessage.SetActive(sMsg.Length <= 0);
            _goReply.SetActive(false);
            _labelMessage.text = sReply.Length <= 0 ? "这家伙很懒，什么也没留下" : sReply;

            int uHeroID;
            if(int.TryParse(sDenfenceHeroId, out uHeroID))
            {
                _labelAddRes.text = "技能点 +" + uFood;
            }
            else
            {
                _labelAddRes.text = "技能点 +" + uFood + "/两小时";
            }
        }

        // Both branches make the same call, passing the side, the battle id and this row.
        if (bDefence)
            CSSnatch.Regisest(bDefence, m_uBattleID, this);
        else
            CSSnatch.Regisest(bDefence, m_uBattleID, this);
    }

    /// <summary>
    /// Called when a message is sent. true means a defender reply, which hides the reply button;
    /// false hides the message button. A SCR_SnatchMessage instance must still exist, because its
    /// object is destroyed here.
    /// </summary>
    public void RetSnatchMessage(bool bDefence)
    {
        string sTips = bDefence ? "回复成功" : "留言成功";
        CSShowWaveLabel.ShowWaveLabel(sTips, Vector3.zero,true,1);

        if (bDefence)
            _goReply.SetActive(false);
        else
            _goMessage.SetActive(false);
        Destroy(SCR_SnatchMessage.f_instance.gameObject);
    }
}
