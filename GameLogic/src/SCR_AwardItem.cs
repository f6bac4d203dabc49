/*
 * A single reward icon in the victory reward list. Init fills a shared item icon and the labels
 * according to the item kind. FlyToBag later tweens the icon to a target position and scale after
 * a delay. The public Init must run before FlyToBag, since it caches the tween components that the
 * fly step uses.
 */
using UnityEngine;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Common.Icon;

public class SCR_AwardItem : MonoBehaviour
{
    public GameObject _goItem;
    public GameObject _goItemNum;
    public GameObject _goBg;
    public GameObject _goCommonBaseItemParent;
    public UILabel _itemName;
    public UILabel _itemNum;

    string m_sItemName;
    int m_uItemCount;

    TweenPosition m_tweenPos;
    TweenScale m_tweenScale;
    Transform m_transUIRoot;

    GameObject m_commonBaseItemObj = null;


    /// <summary>
    /// When bInitShow is true the item is shown at once; otherwise it starts hidden with its
    /// Animation enabled.
    /// </summary>
    void Init(bool bInitShow)
    {
        _goItem.SetActive(bInitShow);
        _goItem.GetComponent<Animation>().enabled = !bInitShow;
        m_tweenPos = GetComponent<TweenPosition>();
        m_tweenScale = GetComponent<TweenScale>();
        m_transUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
    }

    public void FlyToBag(Vector3 vecEndPos, float fFlyTime, float fDelayTime)
    {
        // The tween settings are filled now but only play when Fly runs after fDelayTime seconds;
        // the tween starts from the current local position.
        Invoke("Fly", fDelayTime);
        m_tweenPos.from = transform.localPosition;
        m_tweenPos.to = vecEndPos;
        m_tweenPos.duration = fFlyTime;
        m_tweenScale.duration = fFlyTime;
    }

    void Fly()
    {
        m_tweenPos.PlayForward();
        m_tweenScale.PlayForward();
    }

    public void Init(string sItemName, int uItemCount, bool bInitShow = false, float fItemScale = 0.0f)
    {
        Init(bInitShow);

        m_sItemName = sItemName;
        m_uItemCount = uItemCount;

        // A scale of 0 means the configured reward scale is used, so 0 cannot be passed as a real
        // scale.
        float fScale = fItemScale == 0.0f ? CSBaseScaleValueCfg.GetData("通用物品奖励").f_fItemScale : fItemScale;
        Transform transform = _goCommonBaseItemParent.transform;
        // The icon object is built once per component and reused by later Init calls.
        if (m_commonBaseItemObj == null)
        {
            m_commonBaseItemObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem(transform, fScale);
        }
        CSCommonBaseItem.f_instance.InitCommonBaseItem(m_commonBaseItemObj, sItemName, true, true, 0.5f, 1.0f, 2, false);
        // Names containing "&Solider" are split on '&', and the part before it is the soldier
        // config key used for the display name.
        if(sItemName.Contains("&Solider"))
        {
            string[] sSoldierItemName = sItemName.Split('&');

            sItemName = sSoldierItemName[0] + "灵魂石";
            _itemName.text = CSSoldierCfg.GetData(sSoldierItemName[0]).f_sDisplayName;
            _itemNum.text = uItemCount.ToString();
            _goItemNum.SetActive(true);
            _goBg.SetActive(true);
            _goBg.GetComponent<UISprite>().alpha = 0.5f;
        }
        else
        switch (sItemName)
        {
            // Currency-like rewards show the amount in the name label and hide the count label.
            case "金钱":
            case "金币":
            case "经验":
            case "钻石":
            case "VIP":
            case "PVP积分":
            case "玩法积分":
                _itemName.text = uItemCount.ToString();
                _goItemNum.SetActive(false);
                _goBg.SetActive(true);
                _goBg.GetComponent<UISprite>().alpha = 0.5f;
                break;
            default:
                _itemName.text = CSBaseItemCfg.GetData(sItemName).f_sDisPlayName;
                _itemNum.text = uItemCount.ToString();
                _goItemNum.SetActive(true);
                _goBg.SetActive(false);
                break;
        }        
    }

    public int f_uItemCount
    {
        get { return m_uItemCount; }
    }
}
