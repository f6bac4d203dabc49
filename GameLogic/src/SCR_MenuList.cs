/*
 * Plays staggered bounce-in and bounce-out animations on a list of menu buttons. Entry 0 is always
 * played first, directly. After that, each FineNext or FindNextHide call plays one more button
 * picked at random from m_bCount, which ResetCountList refills with indexes 1 to Count-1 on every
 * open and close. ms_bCanEquip is static, so the equip hint state is shared with any later
 * instance, and the hint also needs the action-open check.
 */
using UnityEngine;
using System.Collections.Generic;

public class SCR_MenuList : MonoBehaviour
{
    public List<Animation> _lstMenuAniList = new List<Animation>();
    /// <summary>
    /// Remaining button indexes still to animate; index 0 is never in it, so 0 means none are left.
    /// </summary>
    List<int> m_bCount = new List<int>();
    int m_uCount;
    static bool ms_bCanEquip;

    static SCR_MenuList ms_instance;
    public static SCR_MenuList f_instance
    {
        get { return ms_instance; }
    }

    public GameObject _goHeroBtnTips;

    void Awake()
    {
        ms_instance = this;
        m_uCount = 0;
        ms_bCanEquip = false;
        _goHeroBtnTips.SetActive(false);
    }

	void Start () 
    {
        // Starts at 1: clicking any button except entry 0 resets all buttons to their resting
        // transforms.
        for (int i = 1; i < _lstMenuAniList.Count; i++)
        {
            UIEventListener.Get(_lstMenuAniList[i].gameObject).onClick = DoClosePrepare;
        }
	}

    public void SetCanEquip(bool bCanEquip)
    {
        ms_bCanEquip = bCanEquip;
        _goHeroBtnTips.SetActive(bCanEquip && GameLogic.Guide.CSActionOpen.IsOpenAction("兵种"));
    }

    void OnEnable()
    {
        DoOpenMenuAni();
    }

    void DoOpenMenuAni()
    {
        DoOpenPrepare();
        ResetCountList();
        _goHeroBtnTips.SetActive(ms_bCanEquip && GameLogic.Guide.CSActionOpen.IsOpenAction("兵种"));
        //播放第一帧
        _lstMenuAniList[0]["MenuBounce"].time = 0;
        _lstMenuAniList[0].Play("MenuBounce");
    }

    void DoOpenPrepare()
    {
        for (int i = 0; i < _lstMenuAniList.Count; i++)
        {
            _lstMenuAniList[i].Stop("MenuBounceHide");
            _lstMenuAniList[i].transform.localScale = Vector3.one;
            // Open starts every button at y -150 with the hide animation stopped.
            _lstMenuAniList[i].transform.localPosition = new Vector3(0, -150, 0);
        }
    }

    public void FineNext()
    {
        int uIndex = Find();
        if (uIndex != 0)
        {
            _lstMenuAniList[uIndex]["MenuBounce"].time = 0;
            _lstMenuAniList[uIndex].Play("MenuBounce");
        }
    }

    public void DoCloseMenuAni()
    {
        DoClosePrepare();
        ResetCountList();
        //播放第一帧
        _lstMenuAniList[0]["MenuBounceHide"].time = 0;
        _lstMenuAniList[0].Play("MenuBounceHide");
    }

    public void DoClosePrepare(GameObject go = null)
    {
        for (int i = 0; i < _lstMenuAniList.Count; i++)
        {
            _lstMenuAniList[i].Stop("MenuBounce");
            _lstMenuAniList[i].transform.localScale = Vector3.one;
            _lstMenuAniList[i].transform.localPosition = Vector3.zero;
        }
    }

    public void FindNextHide()
    {
        int uIndex = Find();
        if (uIndex != 0)
        {
            _lstMenuAniList[uIndex]["MenuBounceHide"].time = 0;
            _lstMenuAniList[uIndex].Play("MenuBounceHide");
        }
    }

    /// <summary>
    /// Random.Range with integers excludes the upper bound, so with 5 indexes left the pick is at
    /// position 0, 1 or 2. The value is then removed so it is not played twice, and 0 is returned
    /// once the list is empty.
    /// </summary>
    int Find()
    {
        if (m_bCount.Count > 0)
        {
            int uCount = Random.Range(0, m_bCount.Count - 2);
            m_uCount = m_bCount[uCount];
            m_bCount.Remove(m_bCount[uCount]);
        }
        else
        {
            m_uCount = 0;
        }
        return m_uCount;
    }

    void ResetCountList()
    {
        m_bCount.Clear();
        for (int i = 1; i < _lstMenuAniList.Count; i++)
        {
            m_bCount.Add(i);
        }
    }

}
