/*
 * Turns the berserk mark on or off on each arms button that the SCR_ArmsBtnMgr on the same object
 * lists. The list is fetched in Start, and DoBuffEffect and StopBuffEffect then loop over it.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Framework;

public class SCR_BerserkBuff : MonoBehaviour
{
    /// <summary>
    /// Starts as an empty list, so calls made before Start loop over nothing.
    /// </summary>
    private List<SCR_ArmsBtn> m_lstArmsBtn = new List<SCR_ArmsBtn>();               //摆放的兵ArmsBtn的list
    private string m_sBerserkEffectName = "";	//berserk的buffname

    // Use this for initialization
    void Start ()
    {
        m_lstArmsBtn = GetComponent<SCR_ArmsBtnMgr>().f_lstArmsBtn;
    }

    /// <summary>
    /// 内插图片切换
    /// </summary>
    public void DoBuffEffect()
    {
        // The buff name is read from config under "狂暴" on the first call and cached in the field.
        if (m_sBerserkEffectName == "")
        {
            m_sBerserkEffectName = I_Unity2Dll.RetBuffCfgStringValue("狂暴");
        }

        for (int i = 0; i < m_lstArmsBtn.Count; i++)
        {
            m_lstArmsBtn[i]._goBerserkMark.SetActive(true);
        }
    }
    /// <summary>
    /// 停止狂暴状态图片切换
    /// </summary>
    public void StopBuffEffect()
    {
        for (int i = 0; i < m_lstArmsBtn.Count; i++)
        {
            m_lstArmsBtn[i]._goBerserkMark.SetActive(false);
        }
    }
}
