/*
 * Shows one rune slot on the hero screen in one of three states chosen by the caller's state code:
 * hidden, an empty '+' marker, or the equipped rune's icon. The '+' and icon states are shown only
 * when the DLL reports equip state 4 for the hero and part; any other value hides the whole slot.
 * The icon is a CommonBaseItem created once under _goCommonBaseItemParent on first need, then
 * reused and re-initialised on later calls.
 */
using UnityEngine;
using GameLogic.Common.Icon;
using GameLogic.Framework;
using GameLogic.Config;
using GameLogic.Common;
public class SCR_ComplexRune : MonoBehaviour {
    /// <summary>
    /// 如果是符文 ，则需要将脚本挂上去
    /// </summary>
    public GameObject _add;      //当显示为'+'的时候需要显示
    /// <summary>
    /// Used to look up the equipped rune, while the uPart argument of InitState is what gets passed
    /// to the equip-state check.
    /// </summary>
    public int _uPartID;           //符文编号
    public GameObject _goCommonBaseItemParent;  //此物体绑定CommonBaseItem的transform信息 
    private GameObject m_commonBaseItemObj = null;

    /// <summary>
    /// Null until InitState has shown a rune icon for the first time.
    /// </summary>
    public GameObject f_commonBaseItemObj
    {
        get
        {
            return m_commonBaseItemObj;
        }
    }

    public void InitState(int uPartState, string sHeroRealName, int uPart)
    {
        // State values other than 0, 1 and 2 fall through with no change to visibility.
        switch (uPartState)
        {
            case 0://不显示
                {
                    gameObject.SetActive(false);
                    _goCommonBaseItemParent.SetActive(false);
                }
                break;
            case 1://显示"+"
                {
                    gameObject.SetActive(true);
                    _add.SetActive(true);
                    _goCommonBaseItemParent.SetActive(false);
                    int uState=I_Unity2Dll.RetEquipState(sHeroRealName, uPart);
                    if (uState != 4)
                    {
                        gameObject.SetActive(false);
                        _add.SetActive(false);
                        _goCommonBaseItemParent.SetActive(false);
                    }
                }
                break;
            case 2://显示装备了的符文  //符文是不可卸下装备的  显示符文icon  按装符文

                {
                    gameObject.SetActive(true);
                    _add.SetActive(false);
                    int uState = I_Unity2Dll.RetEquipState(sHeroRealName, uPart);
                    _goCommonBaseItemParent.SetActive(true);
                    // The return skips the rune lookup entirely when the slot is not in state 4.
                    if (uState != 4)
                    {
                        gameObject.SetActive(false);
                        _add.SetActive(false);
                        _goCommonBaseItemParent.SetActive(false);
                        return;
                    }
                    string sItemName = I_Unity2Dll.RetRuneItem(sHeroRealName, _uPartID);
                    // "none" means no rune in this slot: the parent stays active but no icon is
                    // created or refreshed.
                    if (sItemName != "none")
                    {

                        float fScale = CSBaseScaleValueCfg.GetData("英雄主界面符文装备").f_fItemScale;
                        Transform transParent = _goCommonBaseItemParent.transform;
                        // The item is created only once, with the scale from the hero-screen rune
                        // config entry; later calls reuse it.
                        if (m_commonBaseItemObj == null)
                        {
                            m_commonBaseItemObj = CSCommonBaseItem.f_instance.CreateCommonBaseItem(transParent, fScale);
                        }
                        m_commonBaseItemObj.SetActive(true);
                        CSCommonBaseItem.f_instance.InitCommonBaseItem(m_commonBaseItemObj, sItemName, false, true, 1, 1, 2, false);
                    }
                }
                break;
        }
    }

    void OnDestroy(){
        // Only the cached reference is dropped here.
        m_commonBaseItemObj = null;
    }

}
