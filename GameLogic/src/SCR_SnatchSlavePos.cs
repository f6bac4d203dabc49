/*
 * Shows one worker slot that is either open or locked. Init compares the slot index with the
 * number of unlocked slots: for example, 3 unlocked and index 4 means locked. A locked slot shows
 * its cost from CSSnatchSlavePosCfg. Clicking the lock asks for confirmation with that cost, and
 * on OK sends BuySlavePos.
 */
using UnityEngine;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Common.Audio;
using GameLogic.Rpc;


public class SCR_SnatchSlavePos : MonoBehaviour
{
    /// <summary>
    /// 锁
    /// </summary>
    public GameObject _goLock;

    /// <summary>
    /// 解锁图片
    /// </summary>
    public GameObject _goUnLock;

    /// <summary>
    /// 解锁所需花费
    /// </summary>
    public UILabel _labelConsume;

    /// <summary>
    /// 当前奴隶栏位花费
    /// </summary>
    private int m_uBuyCost;
	
	void Start ()
	{
        UIEventListener.Get(_goLock).onClick = DoBuySlavePos;
	}

    public void Init(int uSlavePos, int uIndex)
    {
        // Indices up to and including uSlavePos count as unlocked, so the cost is looked up only
        // for locked slots.
        if (uIndex > uSlavePos)
        {
            m_uBuyCost = CSSnatchSlavePosCfg.GetData(uIndex).f_uBuyCost;
            _goLock.SetActive(true);
            _goUnLock.SetActive(false);
            _labelConsume.text = m_uBuyCost.ToString();
        }
        else
        {
            _goLock.SetActive(false);
            _goUnLock.SetActive(true);
        }
    }

    void DoBuySlavePos(GameObject go)
    {
        CSAudioMgr.PlaySound("点击界面正确响应");
        string sTips = "确定花费" + m_uBuyCost + "钻石购买一个工人？";
        SCR_ConfirmWnd.CreateConfirmWnd(sTips, false, DoTicketOK, DoTicketCancel);       
    }

    /// <summary>
    /// Only the purchase request is sent here; the slot's look stays unchanged until Init is called
    /// again.
    /// </summary>
    void DoTicketOK()
    {
        CSGac2GasShellCall.BuySlavePos();
    }

    void DoTicketCancel()
    {
    }

}
