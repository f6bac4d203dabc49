using UnityEngine;
using GameLogic.Config;
using GameLogic.Framework;

/// <summary>
/// One technology of the star shop. The object is named "index_row" as in the technology config.
/// Bought items show normal; unlocked ones can be bought; the rest stay locked.
/// </summary>
public class SCR_TechItem : MonoBehaviour
{
    public UISprite _icon;
    public GameObject _goLock;          //未解锁标记
    public GameObject _goBought;        //已购买标记

    private bool m_bIsUnLocked = false;
    private bool m_bIsEnabled = false;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnClickItem;
    }

    /// <summary>
    /// bIsEnabled is true once the technology is bought.
    /// </summary>
    public void SetIsEnabled(bool bIsEnabled)
    {
        m_bIsEnabled = bIsEnabled;
        CSTechnologyCfg cfg = CSTechnologyCfg.GetData(gameObject.name);
        if (_icon != null && cfg != null)
        {
            _icon.spriteName = cfg.f_sNormalSptite;
        }
        if (_goBought != null)
        {
            _goBought.SetActive(m_bIsEnabled);
        }
        if (_goLock != null)
        {
            _goLock.SetActive(!m_bIsEnabled && !m_bIsUnLocked);
        }
    }

    void OnClickItem(GameObject go)
    {
        I_Unity2Dll.PlaySound("点击界面正确响应");
        if (SCR_ShowTechItem.f_instance != null)
        {
            SCR_ShowTechItem.f_instance.ShowItem(this);
        }
    }

    public bool f_bIsUnLocked
    {
        get { return m_bIsUnLocked; }
        set { m_bIsUnLocked = value; }
    }

    public bool f_bIsEnabled
    {
        get { return m_bIsEnabled; }
    }
}
