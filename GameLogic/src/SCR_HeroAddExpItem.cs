/*
 * Shows an item tip after a one-second press on a hero experience item. Pressing records the item
 * index from _ItemIndexLabel, the press position and the time. Update creates the tip once the
 * press has lasted a second, and releasing destroys it. A click plays a sound and reads the same
 * index.
 */
using UnityEngine;
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.Framework;

public class SCR_HeroAddExpItem : MonoBehaviour
{

    private static SCR_HeroAddExpItem ms_instance;

    public UISprite _spriteItem;
    public UILabel _labelItemNum;

    public UILabel _ItemIndexLabel;

    private float m_fTimeLast;
    private bool m_bCheckPress;
    private GameObject m_goBagItemtips;

    private int m_uIndex;

    private Vector3 m_vecPos = Vector3.zero;

    void Awake()
    {
        ms_instance = null;
        m_bCheckPress = false;
    }
    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = ItemClick;
        UIEventListener.Get(this.gameObject).onPress = CteatTips;
    }

	public void ItemClick(GameObject go)
    {
		I_Unity2Dll.PlaySound ("点击界面正确响应");

        // int.Parse throws a FormatException if the label text is not an integer.
        int uItemIndex = int.Parse(_ItemIndexLabel.text);
        
    }

    void CteatTips(GameObject go, bool IsPress)
    {
        if (IsPress)
        {
            m_uIndex = int.Parse(_ItemIndexLabel.text);
            m_vecPos = go.transform.position;
            m_bCheckPress = true;
            // realtimeSinceStartup ignores Time.timeScale, so the hold time counts even while game
            // time is slowed or stopped.
            m_fTimeLast = Time.realtimeSinceStartup;
        }
        else
        {
            m_bCheckPress = false;
            GameObject.Destroy(m_goBagItemtips);
        }
    }

    void Update()
    {
        if (m_bCheckPress)
        {
            if (Time.realtimeSinceStartup - m_fTimeLast >= 1.0f)
            {
                GameObject goTips = GameLogic.Common.CSPrefabMgr.CreateGameObject("BagItemTips");
                // The tip is placed under the "PVP"-tagged object when one exists, otherwise under
                // UIRoot.
                GameObject goParent = GameObject.FindGameObjectWithTag("PVP");
                if (goParent == null)
                {
                    goParent = GameObject.FindGameObjectWithTag("UIRoot");
                }
                goTips.transform.parent = goParent.transform;
                goTips.transform.localScale = Vector3.one;
                Vector3 vec = goParent.transform.InverseTransformPoint(m_vecPos);
                // The tip is shifted 300 units right, in the parent's local space, from the
                // pressed item.
                vec.x += 300;
                goTips.transform.localPosition = vec;
                // Clearing the flag means only one tip is created per press.
                m_bCheckPress = false;
                m_goBagItemtips = goTips;
                SCR_HeroBagItemTips bagItemTips = goTips.GetComponent<SCR_HeroBagItemTips>();
                bagItemTips.TipsContent(m_uIndex);
            }
        }
    }

    public int f_uIndex
    {
        get { return m_uIndex; }
    }


    public SCR_HeroAddExpItem()
    {
    }

    public static SCR_HeroAddExpItem f_instance
    {
        get { return ms_instance; }
    }

}
