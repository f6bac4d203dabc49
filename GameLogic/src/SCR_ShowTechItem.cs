/*
 * Fills the star shop's detail panel and passes the selection to the buy button. ShowItem reads
 * the technology config by the item's object name, asks SCR_OpenTechBtn for the next item's name
 * and _scrTechMgr for its object, then sets the buy button's targets and enabled state.
 * CreateTechWireFrame frames the item last shown.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Scene;

/// <summary>
/// The detail panel of the star shop: the selected technology, its price, and the player's star
/// count. Selecting an item hands it and the next item of its row to the buy button.
/// </summary>
public class SCR_ShowTechItem : MonoBehaviour
{
    public UISprite _icon;
    public UILabel _nameLabel;
    public UILabel _descLabel;
    public UILabel _consumeLabel;
    public UILabel _starCountLabel;
    public SCR_TechMgr _scrTechMgr;

    private SCR_TechItem m_curItem;

    private static SCR_ShowTechItem ms_instance;

    public static SCR_ShowTechItem f_instance
    {
        get { return ms_instance; }
    }

    void Awake()
    {
        // The most recently awakened panel becomes the shared instance.
        ms_instance = this;
    }

    void OnDestroy()
    {
        // The instance is cleared only when it is still this panel, so a newer panel keeps its
        // registration.
        if (ms_instance == this)
        {
            ms_instance = null;
        }
    }

    public void ShowStarCount(int uStarCount)
    {
        if (_starCountLabel != null)
        {
            _starCountLabel.text = uStarCount.ToString();
        }
    }

    public void ShowItem(SCR_TechItem scrItem)
    {
        m_curItem = scrItem;
        string sItemName = scrItem.gameObject.name;
        CSTechnologyCfg cfg = CSTechnologyCfg.GetData(sItemName);
        // Without a config entry, the labels keep the previous item's text.
        if (cfg != null)
        {
            _icon.spriteName = cfg.f_sNormalSptite;
            _nameLabel.text = cfg.f_sDisplayName;
            _descLabel.text = cfg.f_sDesc;
            _consumeLabel.text = cfg.f_uConsume.ToString();
        }

        GameObject goNext = null;
        if (SCR_OpenTechBtn.f_instance != null && _scrTechMgr != null)
        {
            goNext = _scrTechMgr.GetObjByName(SCR_OpenTechBtn.f_instance.GetNextItemName(sItemName));
        }
        if (SCR_BuyTechBtn.f_instance != null)
        {
            // When no next item is found, as at the end of a row, the selected item is passed
            // twice.
            SCR_BuyTechBtn.f_instance.SetValue(scrItem.gameObject, goNext != null ? goNext : scrItem.gameObject);
            // The buy button is active only for an item that is unlocked but not yet enabled.
            SCR_BuyTechBtn.f_instance.SetBtnState(scrItem.f_bIsUnLocked && !scrItem.f_bIsEnabled);
        }
    }

    /// <summary>
    /// Guide frame around the selected technology.
    /// </summary>
    public void CreateTechWireFrame()
    {
        if (m_curItem == null)
        {
            // Nothing is framed before ShowItem has chosen an item.
            return;
        }
        // Needs an object tagged "UIRoot". The item's world position is converted into UIRoot
        // local space for the frame.
        UIRoot uIRoot = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<UIRoot>();
        UISprite sprite = m_curItem.GetComponent<UISprite>();
        CSWireFrame.CreateWireFrame(uIRoot.transform.InverseTransformPoint(m_curItem.transform.position), sprite.width, sprite.height, CSWireFrame.TipPos.Up, "", false, true, true, false);
    }
}
