/*
 * Shows the panel for a PVP state change. Init looks up config text with keys made by joining the
 * state number and a suffix, and fills the title, the group icon and a description naming the
 * former and the next group. Closing the panel requests the PVP award, destroys the player team
 * window if one exists, and then destroys this panel.
 */
using GameLogic.Config;
using GameLogic.Framework;
using UnityEngine;

public class SCR_PVPStatePanel : MonoBehaviour
{
    public GameObject _goCloseBtn;
    public UISprite _groupIcon;
    public UILabel _Desc;
    public UILabel _Title;
    public UILabel _NextAction;

    void Start()
    {
        UIEventListener.Get(_goCloseBtn).onClick = ClosePVPStatePanel;
    }


    public void Init(int uPVPState)
    {
        // For state 2 the key is "2Title"; each lookup is used directly, so each key must exist
        // for the state.
        string _title = CSPVPValueCfg.GetData(uPVPState + "Title").s_sPVPValue;
        string _nextGroupIcon = CSPVPValueCfg.GetData(uPVPState + "NextGroupIcon").s_sPVPValue;
        string _formerGroup = CSPVPValueCfg.GetData(uPVPState + "FormerGroup").s_sPVPValue;
        string _nextGroup = CSPVPValueCfg.GetData(uPVPState + "NextGroup").s_sPVPValue;

        // The last state has no next action, so the label keeps its prefab text.
        if (uPVPState != (int)GameLogic.Config.PVPSTATE.STATE_MAX)
        {
            string _nextAction = CSPVPValueCfg.GetData(uPVPState + "NextAction").s_sPVPValue;
            _NextAction.text = _nextAction;
        }

        _Desc.text = "通过" + _formerGroup + "判定,成为战队[00ff00]" + _nextGroup + "队员[-]";
        _groupIcon.spriteName = _nextGroupIcon;
        _Title.text = _title;
    }


    void ClosePVPStatePanel(GameObject go)
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");
        
        SCR_PVPMgr._instace.GetPVPAward();
        if (SCR_PlayerTeamWndMgr.f_instance != null)
        {
            Destroy(SCR_PlayerTeamWndMgr.f_instance.gameObject);
        }
        Destroy(gameObject);
    }
}
