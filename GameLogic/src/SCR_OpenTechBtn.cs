/*
 * Drives the shop-entry button on the level select screen. It shows the account star count and
 * lights an animated star texture when the balance covers the summed cost of the next item in each
 * of rows 0 to 3. GetConsumeAllStar builds item names of the form "index_row": for a row with a
 * record in f_dicRowitem, GetNextItemName finds the next existing index; for a row without a
 * record, it uses index 0. Clicking swaps the level select window for the shop window and
 * initializes the shop manager. Awake publishes the static instance.
 */
using UnityEngine;
using GameLogic.Scene;
using GameLogic.Config;
using GameLogic.Common.Audio;
using GameLogic.Framework;

public class SCR_OpenTechBtn : MonoBehaviour
{
    public GameObject _goStarNum;
    public GameObject _shopWnd;
    public GameObject _selectLevelWnd;
    public TweenPosition _tweenPosUp;
    public GameObject _starTexture;
    SCR_TechMgr m_csShopMgr;
    UILabel m_StarNumLabel;
    static SCR_OpenTechBtn ms_instance;
    Animation m_animation;

    public static SCR_OpenTechBtn f_instance
    {
        get
        {
            return ms_instance;
        }
    }

    void Awake()
    {
        ms_instance = this;
        // Resolved in Awake so that Refresh, called from Start, can play or stop it.
        m_animation = _starTexture.GetComponent<Animation>();
    }

    void Start()
    {
        m_csShopMgr = _shopWnd.GetComponent<SCR_TechMgr>();
        m_StarNumLabel = _goStarNum.GetComponent<UILabel>();
        ShowStarCount(GameLogic.Scene.SCR_AccountDataMgr.f_uAccountStarCount);
        Refresh();
    }

    public void ShowStarCount(int uAccountStarCount)
    {
        if (uAccountStarCount > 0)
        {
            _goStarNum.SetActive(true);
            // The label shows the live account value. The argument is used only for the
            // greater-than-zero test.
            m_StarNumLabel.text = GameLogic.Scene.SCR_AccountDataMgr.f_uAccountStarCount.ToString();
        }
        else
        {
            _goStarNum.SetActive(false);
        }
    }
    public void Refresh()
    {
        int iAllStar = GetConsumeAllStar();
        // A total of zero never lights the star, even when the balance is also zero.
        if (GameLogic.Scene.SCR_AccountDataMgr.f_uAccountStarCount >= iAllStar && iAllStar != 0)
        {
            _starTexture.SetActive(true);
            m_animation.Play();
        }
        else
        {
            _starTexture.SetActive(false);
            m_animation.Stop();
        }
    }

    int GetConsumeAllStar()
    {
        System.Collections.Generic.Dictionary<int, int> dicRowItem = GameLogic.Scene.SCR_AccountDataMgr.f_dicRowitem;
        int iAllStar = 0;
        // Covers rows 0 through 3 inclusive, which is four rows.
        for (int i = 0; i <= 3; i++)
        {
            if (dicRowItem != null && dicRowItem.ContainsKey(i))
            {
                // A record of 2 for row 1 gives "2_1", and the cost of its successor is added if
                // one exists.
                string sCurItemName = dicRowItem[i] + "_" + i;
                string sNextItemName = GetNextItemName(sCurItemName);
                // A row whose recorded item has no successor adds nothing.
                if (sNextItemName != "")
                {
                    iAllStar += CSTechnologyCfg.GetData(sNextItemName).f_uConsume;
                }
            }
            else
            {
                // A row with no record adds the cost of its first item, "0_" plus the row.
                string sCurItemName = 0 + "_" + i;
                iAllStar += CSTechnologyCfg.GetData(sCurItemName).f_uConsume;
            }
        }
        return iAllStar;
    }

    public string GetNextItemName(string sCuritemName)
    {
        string[] arrCurItemName = sCuritemName.Split('_');
        string sNextItemName = "";
        int iRowCount = GameLogic.Framework.I_Unity2Dll.GetRowCount();

        // Scans upward from the next index. For example, "2_1" with a row count of 5 checks "3_1"
        // and then "4_1", returning the first that IsHaveItem accepts, or "" when none does.
        for (int i = int.Parse(arrCurItemName[0]) + 1; i < iRowCount; i++)
        {
            if (i > iRowCount - 1)
            {
                i = iRowCount - 1;
            }
            string snextRowItemname = i + "_" + arrCurItemName[1];
            if (GameLogic.Framework.I_Unity2Dll.IsHaveItem(snextRowItemname))
            {
                sNextItemName = snextRowItemname;
                break;
            }
        }
        return sNextItemName;
    }

    public void CreateShopWireFrame()
    {
        UIRoot uIRoot = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<UIRoot>();
        UISprite btnSprite = this.GetComponent<UISprite>();
        CSWireFrame.CreateWireFrame(uIRoot.transform.InverseTransformPoint(btnSprite.transform.position), btnSprite.width, btnSprite.height, CSWireFrame.TipPos.Up, "进入星星商店", false, true, true, false);
    }

    void OnClick()
    {
        GameLogic.Framework.I_Unity2Dll.PlaySound("界面打开");
        _selectLevelWnd.SetActive(false);
        _shopWnd.SetActive(true);
        m_csShopMgr.Init();
        // Only during this guide step does opening the shop remove the guide mark.
        if (SCR_GuideMgr.m_sCurGuide == "星星商店1")
            SCR_GuideMgr.DestroyGuideMark();
    }

    void CreateTechWireFrame()
    {
        SCR_ShowTechItem.f_instance.CreateTechWireFrame();
    }

    public void ShowTechEnterBtn()
    {
        _tweenPosUp.PlayForward();
    }
}
