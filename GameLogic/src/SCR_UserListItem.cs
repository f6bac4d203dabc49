/*
 * Handles a click on one remembered user name. If saved login details exist for it on the current
 * server, it fills the name field, shows a fixed mask as the password text and records the name as
 * SCR_Init's recent user. Otherwise it shows the message box and blanks both inputs. SCR_UserList
 * sets all fields before any click.
 */
using UnityEngine;
using GameLogic.Framework;

public class SCR_UserListItem : MonoBehaviour
{
    private string m_sUsername;

    private GameObject _MessageBox;
    private GameObject _CurrentServer;
    private GameObject _UserNameInput;
    private GameObject _PasswordInput;
    private SCR_Init m_scrInit;

    void OnClick()
    {
        SCR_CurrentServer csCurrentServer = _CurrentServer.GetComponent<SCR_CurrentServer>();
        if (!I_Unity2Dll.CheckAutoFillLoginInfo(m_sUsername, csCurrentServer.f_sCurServerName, csCurrentServer.f_sServerIp, csCurrentServer.f_uServerPort))
        {
            _MessageBox.SetActive(true);
            _MessageBox.GetComponentInChildren<UILabel>().text = "未能在本地找到对应的账号记录，请手动输入账号密码";
            _UserNameInput.GetComponent<UIInput>().label.text = null;
            _PasswordInput.GetComponent<UIInput>().label.text = null;
        }
        else
        {
            _UserNameInput.GetComponent<UIInput>().label.text = m_sUsername;
            // Only a fixed mask is shown; no stored password is written into the field here.
            _PasswordInput.GetComponent<UIInput>().label.text = "******";
            // Recording the recent user lets SCR_ServerListItem check saved details again after a
            // server change.
            m_scrInit.f_RecentUserName = m_sUsername;
        }
    }


    public string f_sUsername
    {
        set { m_sUsername = value; }
    }

    public GameObject f_MessageBox
    {
        set { _MessageBox = value; }
    }

    public GameObject f_CurrentServer
    {
        set { _CurrentServer = value; }
    }

    public GameObject f_UserNameInput
    {
        set { _UserNameInput = value; }
    }

    public GameObject f_PasswordInput
    {
        set { _PasswordInput = value; }
    }

    public SCR_Init f_scrInit
    {
        set { m_scrInit = value; }
    }
}
