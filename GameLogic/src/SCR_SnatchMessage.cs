/*
 * A message window for a snatch battle. Awake publishes this instance through the static
 * f_instance, and Start wires the OK and exit buttons. Init has to store both hero ids, the battle
 * id and the reply flag before OK is pressed, because DoMessage passes them, with the typed text,
 * to CSGac2GasShellCall.SnatchMessage.
 */
using UnityEngine;
using GameLogic.Common.Audio;
using GameLogic.Rpc;
using GameLogic.InitData;

public class SCR_SnatchMessage : MonoBehaviour {

    public GameObject _goOkBtn;
    public GameObject _goExitBtn;
    public UIInput _inputMessage;

    /// <summary>
    /// Holds the most recently awakened window, so a second window replaces the first one here.
    /// </summary>
    private static SCR_SnatchMessage ms_instance = null;

    private string m_sFightHeroId;
    private string m_sDenfenceHeroId;
    private int m_uBattleID;
    private bool m_bReply;

    void Awake()
    {
        ms_instance = this;
    }

    void Start()
    {
        UIEventListener.Get(_goOkBtn).onClick = DoMessage;
        UIEventListener.Get(_goExitBtn).onClick = DoExit;
    }

    public static SCR_SnatchMessage f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    public void Init(string sFightHeroId, string sDenfenceHeroId, int uBattleID, bool bReply)
    {
        m_sFightHeroId = sFightHeroId;
        m_sDenfenceHeroId = sDenfenceHeroId;
        m_uBattleID = uBattleID;
        m_bReply = bReply;
    }

    void DoExit(GameObject go)
    {
        CSAudioMgr.PlaySound("返回关闭按钮");
        GameObject.Destroy(this.gameObject);
    }
    /// <summary>
    /// Length is counted in UTF-16 characters, so a 20-character limit allows 20 CJK characters.
    /// The window stays open after sending.
    /// </summary>
    void DoMessage(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        string strMessage = _inputMessage.value;

        // Only empty text is rejected, so text made only of spaces passes and is sent.
        if (strMessage.Length <= 0)
        {
            CSShowWaveLabel.ShowWaveLabel("多少写点什么吧..", Vector3.zero);
            return;
        }
        if (strMessage.Length > 20)
        {
            CSShowWaveLabel.ShowWaveLabel("不可超过20个字符，请重新输入..", Vector3.zero);
            return;
        }

        CSGac2GasShellCall.SnatchMessage(m_sFightHeroId, m_sDenfenceHeroId, m_uBattleID, strMessage, m_bReply);
    }
}
