/*
 * Opens the redeem-code window on click and reuses the created object while it exists. A flag
 * blocks further clicks until SCR_CDKeyMgr clears it through f_bIsClick on close.
 */
using UnityEngine;

public class SCR_OpenCDKeyWnd : MonoBehaviour
{
    private static SCR_OpenCDKeyWnd ms_instance;

    private bool m_bIsClick = false;

    private GameObject m_CDKeyWnd = null;

    void Start()
    {
        ms_instance = this;
    }

    void OnClick()
    {
        if (m_bIsClick)
        {
            return;
        }

        m_bIsClick = true;

        GameLogic.Common.Audio.CSAudioMgr.PlaySound("点击界面正确响应");

        // After SCR_CDKeyMgr destroys the window, Unity's overloaded == reports it as null, so a
        // fresh one is created.
        if (m_CDKeyWnd == null)
        {
            m_CDKeyWnd = GameLogic.Common.CSPrefabMgr.CreateGameObject("CDKeyWnd");
        }

        m_CDKeyWnd.transform.parent = SCR_MainLineRoot.GetTransformParent();
        m_CDKeyWnd.transform.localPosition = Vector3.zero;
        m_CDKeyWnd.transform.localScale = Vector3.one;

        m_CDKeyWnd.GetComponent<SCR_CDKeyMgr>().Init();
    }

    public bool f_bIsClick
    {
        set { m_bIsClick = value; }
    }

    /// <summary>返回SCR_OpenCDKeyWnd脚本的实例</summary>
    public static SCR_OpenCDKeyWnd f_instance
    {
        get { return ms_instance; }
    }
}
