/*
 * Sets up a main-city building's floating name tag from building config keyed by tag, and shows
 * the name icon greyed while the linked activity is not open. For the salvage activity it also
 * shows a flag with the number of salvage tickets in the bag. Awake records the instance and hides
 * the flag. Init must then supply the tag and activity name, and RefreshSalvageBtn can be called
 * again to update the count.
 */
using UnityEngine;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Guide;
using GameLogic.InitData;

public class SCR_MainCityName : MonoBehaviour
{
    /// <summary>
    /// Overwritten by each Awake, so it refers to the most recently awakened name tag.
    /// </summary>
    private static SCR_MainCityName ms_instance;

    public GameObject _goFlag;
    public Transform _transName;
    public UITexture _textureName;
    public UILabel _labelName;
    public UILabel _labelCount;
    public UISprite _spNameIcon;
    public UISprite _spProductionIcon;

    string m_sActivityName;

    void Awake()
    {
        ms_instance = this;
        _goFlag.SetActive(false);
    }

    public void Init(string sTag, string sActivityName)
    {
        m_sActivityName = sActivityName;
        CSBuildingNamePosCfg cfg = CSBuildingNamePosCfg.GetData(sTag);
        _labelName.text = cfg.f_sBuildingName;
        _spNameIcon.spriteName = CSActionOpen.IsOpenAction(sActivityName) ? cfg.f_sNameIcon : cfg.f_sNameGreyIcon;
        _spProductionIcon.spriteName = cfg.f_sProductionIcon;

        // Two-character names shift the production icon 30 units to the right. The shift is added,
        // so a second Init call shifts it again.
        if (cfg.f_sBuildingName.Length == 2)
        {
            _spProductionIcon.transform.localPosition += Vector3.right * 30;
        }

        _transName.localPosition = cfg.f_vecBuildingPos;
        _transName.localEulerAngles = cfg.f_vecBuildingRotate; ;
        _goFlag.transform.localPosition = cfg.f_vecBuildingPos;

        RefreshSalvageBtn();
    }
    /// <summary>
    /// 刷新打捞按钮显示，打捞开启才刷新
    /// </summary>
    public void RefreshSalvageBtn()
    {
        // Returns without changes for any other activity, or while salvage is closed, so the flag
        // keeps the hidden state set by Awake.
        if (m_sActivityName != "打捞" || CSActionOpen.IsOpenAction("打捞") == false)
            return;

        int itemNum = CSBagItemData.GetItemCount("打捞券");
        // The flag and count appear only when at least one ticket is held; with zero tickets the
        // flag is hidden.
        if (itemNum > 0)
        {
            _labelCount.text = itemNum.ToString();
            _goFlag.SetActive(true);
        }
        else
        {
            _goFlag.SetActive(false);
        }
    }
}
