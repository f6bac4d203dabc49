/*
 * Lets a tutorial dialog be placed over a guide's highlighted area, whichever of the two is set up
 * first. SetWireFrame and SetCommunication each check whether the other side is already waiting in
 * the static fields. If it is, the dialog's sprite mask and collider are turned off, the dialog
 * gets the guide's position and size through SetDialogPos, and SetNull clears everything. If it is
 * not, the caller's side is stored to wait.
 */
using UnityEngine;
using GameLogic;

/// <summary>
/// class Name  :  CSCommuicationPosMgr
/// Description :  对话和指引两种新手操作顺序问题的控制
/// </summary>
public class CSCommuicationPosMgr
{
    /// <summary>
    /// 设置指引的属性
    /// </summary>
    /// <param name="scrWireFrame">脚本</param>
    /// <param name="pos">位置</param>
    /// <param name="fWidth">宽</param>
    /// <param name="fHeight">高</param>
    public static void SetWireFrame(SCR_WireFrame scrWireFrame, Vector3 pos, float fWidth, float fHeight)
    {
        if (ms_scrCommunicationMgr)
        {
            ms_scrCommunicationMgr._spriteMask.enabled = false;
            ms_scrCommunicationMgr._colliderDialog.enabled = false;
            ms_scrCommunicationMgr.SetDialogPos(pos, fWidth, fHeight);
            SetNull();
        }
        else
        {
            // Position and size are stored with the guide reference, so the values
            // SetCommunication reads belong to that guide.
            ms_scrWireFrame = scrWireFrame;
            ms_vecPos = pos;
            ms_fWidth = fWidth;
            ms_fHeight = fHeight;
        }
    }

    /// <summary>
    /// 设置对话的属性
    /// </summary>
    /// <param name="scrCommunicationMgr">脚本</param>
    public static void SetCommunication(SCR_CommunicationMgr scrCommunicationMgr)
    {
        if (ms_scrWireFrame)
        {
            scrCommunicationMgr._spriteMask.enabled = false;
            scrCommunicationMgr._colliderDialog.enabled = false;
            scrCommunicationMgr.SetDialogPos(ms_vecPos, ms_fWidth, ms_fHeight);
            SetNull();
        }
        else
        {
            ms_scrCommunicationMgr = scrCommunicationMgr;
        }
    }

    /// <summary>
    /// 置零操作
    /// </summary>
    public static void SetNull()
    {
        ms_scrCommunicationMgr = null;
        ms_scrWireFrame = null;
        ms_vecPos = Vector3.zero;
        ms_fWidth = 0f;
        ms_fHeight = 0f;
    }

    /// <summary>
    /// 重置
    /// </summary>
    public static void Reset()
    {
        // Position and size are left as they are. They are only read while ms_scrWireFrame is set,
        // and SetWireFrame rewrites them together with it.
        ms_scrCommunicationMgr = null;
        ms_scrWireFrame = null;
    }

    private static SCR_CommunicationMgr ms_scrCommunicationMgr;             /// 对话控制
    private static SCR_WireFrame ms_scrWireFrame;                           /// 指引控制
    private static Vector3 ms_vecPos;                                       /// 区域位置
    private static float ms_fWidth;                                         /// 区域宽度
    private static float ms_fHeight;                                        /// 区域高度
}
