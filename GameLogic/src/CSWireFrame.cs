/*
 * Builds and removes the tutorial guide overlay. The overlay is a root object holding a highlight
 * frame around a target rectangle, a particle effect on the target, an optional tip bubble beside
 * it, and four mask rectangles over the rest of the screen. CreateWireFrameByName finds a named
 * target's sprite, converts its position into the chosen root's local space and hands it to
 * CreateWireFrame. CreateWireFrame stores the screen size before CreateMask lays out the masks
 * through CreateMaskItem. At most one overlay is held, in ms_goWireFrame, and DestroyWireFrame
 * removes it and clears the dialog pairing in CSCommuicationPosMgr.
 */
using System;
using GameLogic;
using UnityEngine;
using GameLogic.Fight.MagicEffect;

/// <summary>
/// class Name  :  CSWireFrame
/// Description :  显示指引界面
/// </summary>
public class CSWireFrame
{
    /// <summary>
    /// Center matches no case in CreateWireFrame, so with it the bubble keeps its existing local
    /// position.
    /// </summary>
    public enum TipPos
    {
        Center,
        Up,
        Down,
        Left,
        Right,
    }
    public static GameObject ms_goWireFrame = null;
    private static UIRoot ms_root;
    /// <summary>
    /// Copied in CreateWireFrame and read by CreateMask, so CreateMask must run after they are set.
    /// </summary>
    private static int ms_uScreenHeight;
    private static int ms_uScreenWidth;
    
    /// <summary>
    /// 创建一个配合WireFrame的遮罩
    /// </summary>
    /// <param name="sTargetName">目标名称</param>
    /// <param name="tipPos">提示位置</param>
    /// <param name="sTipName">提示</param>
    public static void CreateWireFrameByName(string sTargetName, CSWireFrame.TipPos tipPos, string sTipName, bool bShowMask = true)
    {
        Transform transParent;
        bool b3D;
        // Names containing "3DGuide_" are measured against the PVP-tagged root and all others
        // against the UIRoot-tagged root. b3D passes the same choice on, so the overlay is
        // parented to the root the position was converted for.
        if (sTargetName.Contains("3DGuide_"))
        {
            transParent = GameObject.FindGameObjectWithTag("PVP").transform;
            b3D = true;
        }
        else
        {
            transParent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            b3D = false;
        }
        GameObject go = GameObject.Find(sTargetName);
        UISprite sprTarget = go.GetComponent<UISprite>();
        // Falls back to the first UISprite among the children. That sprite's width and height
        // become the highlighted area.
        if (sprTarget == null)
        {
            sprTarget = go.GetComponentInChildren<UISprite>();
        }
        Vector3 vecTargetPos = transParent.InverseTransformPoint(sprTarget.transform.position);
        CreateWireFrame(vecTargetPos, sprTarget.width, sprTarget.height, tipPos, sTipName, b3D, bShowMask);
    }

    /// <summary>
    /// 创建WireFram界面
    /// </summary>
    /// <param name="vecTargetPos">目标的世界坐标</param>
    /// <param name="fWidth">目标显示区域长</param>
    /// <param name="fHeight">目标显示区域宽</param>
    public static void CreateWireFrame(Vector3 vecTargetPos, float fWidth, float fHeight, CSWireFrame.TipPos uTipPos = TipPos.Center, string sTip = "", bool b3D = false,bool bShowMask = true,bool bShowWireFrame = true, bool bChangeSp = false)
    {
        // Requests made while an overlay exists are ignored until DestroyWireFrame clears
        // ms_goWireFrame.
        if (ms_goWireFrame)
            return;
        Transform transParent;
        if (b3D)
        {
            transParent = GameObject.FindGameObjectWithTag("PVP").transform;
            ms_root = transParent.GetComponent<UIRoot>();
        }
        else
        {
            transParent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            ms_root = transParent.GetComponent<UIRoot>();
        }
        ms_goWireFrame = GameLogic.Framework.I_Unity2Dll.CreateGameObject("WireFrame");
        ms_goWireFrame.transform.parent = transParent;
        ms_goWireFrame.transform.localPosition = Vector3.zero;
        ms_goWireFrame.transform.localScale = Vector3.one;

        ms_uScreenHeight = GameLogic.InitData.SCR_RunningUISize.f_uRealHeight;
        ms_uScreenWidth = GameLogic.InitData.SCR_RunningUISize.f_uRealWidth;

        if (bShowMask)
        {
            CreateMask(ms_goWireFrame.transform, vecTargetPos, fWidth, fHeight);
        }

        // The created object must carry an SCR_WireFrame in itself or its children. Its _Particle
        // node is moved onto the target, so the effect parented to it below sits at the target
        // centre.
        SCR_WireFrame scr = ms_goWireFrame.GetComponentInChildren<SCR_WireFrame>();
        scr.SetWireFrame(vecTargetPos, fWidth, fHeight, ms_uScreenWidth, ms_uScreenHeight);
        scr._Particle.localPosition = vecTargetPos;
        GameObject goParticle = CSEffectControler.CreateParticleEffect("PressiveSkillFx", Vector3.zero, 1f, 1f, false);
        goParticle.transform.parent = scr._Particle;
        goParticle.transform.localPosition = Vector3.zero;


        if (sTip != "")
        {
            UISprite sprBack = scr._Tip.transform.parent.GetComponent<UISprite>();
            sprBack.gameObject.SetActive(true);
            scr._Tip.text = sTip;
            switch (uTipPos)
            {
                case CSWireFrame.TipPos.Up:
                    // Half the target plus half the bubble makes their edges meet. A 100-high
                    // target and a 60-high bubble put the bubble centre 80 above the target
                    // centre.
                    sprBack.transform.localPosition = vecTargetPos + Vector3.up * (fHeight / 2 + sprBack.height / 2);
                    break;

                case CSWireFrame.TipPos.Down:
                    sprBack.transform.localPosition = vecTargetPos + Vector3.down * (fHeight / 2 + sprBack.height / 2);
                    break;

                case CSWireFrame.TipPos.Left:
                    sprBack.transform.localPosition = vecTargetPos + Vector3.left * (fWidth / 2 + sprBack.width / 2);
                    break;

                case CSWireFrame.TipPos.Right:
                    sprBack.transform.localPosition = vecTargetPos + Vector3.right * (fWidth / 2 + sprBack.width / 2);
                    break;
            }
            TweenPosition _tweenPosition = sprBack.transform.GetComponent<TweenPosition>();
            // With bChangeSp, the sprite and text are swapped according to the current guide name.
            // The tween then runs from the placed position to 40 units higher, since subtracting
            // Vector3.down adds to y. Without it, the tween is disabled.
            if (bChangeSp)
            {
                sprBack.spriteName = "创建气泡";
                if (SCR_GuideMgr.m_sCurGuide == "碎卡")
                {
                    scr._Tip.text = "按住查看碎裂卡牌";
                }
                else
                {
                    scr._Tip.text = "点击建造";
                }
                scr._Tip.transform.localPosition = Vector3.up * 13;
                _tweenPosition.from = sprBack.transform.localPosition;
                _tweenPosition.to = sprBack.transform.localPosition - Vector3.down * 40;
            }
            else
            {
                _tweenPosition.enabled = false;
            }
        }
        if (!bShowWireFrame)
        {
            scr.gameObject.SetActive(false);
        }        
    }

    /// <summary>
    /// 创建遮罩
    /// </summary>
    /// <param name="transParent">父节点</param>
    /// <param name="vecTargetPos">目标位置</param>
    /// <param name="fWidth">宽</param>
    /// <param name="fHeight">高</param>
    public static void CreateMask(Transform transParent, Vector3 vecTargetPos, float fWidth, float fHeight)
    {
        // Values are rounded up to whole units because sprite sizes are integers.
        int halfWidth = Mathf.CeilToInt(fWidth * 0.5f);
        int halfHeight = Mathf.CeilToInt(fHeight * 0.5f);
        int intX = Mathf.CeilToInt(vecTargetPos.x);
        int intY = Mathf.CeilToInt(vecTargetPos.y);

        int width;
        int height;
        int width2;
        int height2;
        int width3;
        int height3;
        int width4;
        int height4;

        Vector3 vec1 = Vector3.zero;
        Vector3 vec2 = Vector3.zero;
        Vector3 vec3 = Vector3.zero;
        Vector3 vec4 = Vector3.zero;

        // width spans from the screen's left edge to the target's left edge, and height from the
        // screen top to the target's bottom. Read each position as a rectangle's top-left corner.
        // For a 1280×720 screen and a 200×100 target at (100, 50): item 1 is 640×360 at (-640,
        // 360), item 2 is 840×360 at (-640, 0), item 3 is 640×260 at (0, 360) and item 4 is
        // 440×460 at (200, 100). Only x 0–200, y 0–100 is left uncovered.
        width = intX + Mathf.CeilToInt(ms_uScreenWidth * 0.5f) - halfWidth;
        height = -intY + Mathf.CeilToInt(ms_uScreenHeight * 0.5f) + halfHeight;
        
        vec1.x = intX - width - halfWidth;
        vec1.y = intY + height - halfHeight;
        
        CreateMaskItem(transParent, vec1, width, height);

        width2 = width + halfWidth * 2;
        height2 = ms_uScreenHeight - height;

        vec2.x = vec1.x;
        vec2.y = vec1.y - height;

        CreateMaskItem(transParent, vec2, width2, height2);

        width3 = ms_uScreenWidth - width;
        height3 = height - halfHeight * 2;

        vec3.x = vec1.x + width;
        vec3.y = vec1.y;

        CreateMaskItem(transParent, vec3, width3, height3);

        width4 = ms_uScreenWidth - width2;
        height4 = ms_uScreenHeight - height3;

        vec4.x = vec2.x + width2;
        vec4.y = vec3.y - height3;

        CreateMaskItem(transParent, vec4, width4, height4);
    }

    /// <summary>
    /// 创建遮罩项
    /// </summary>
    /// <param name="vecBasePos">基础位置</param>
    /// <param name="uWidth">宽</param>
    /// <param name="uHeight">高</param>
    public static void CreateMaskItem(Transform transParent, Vector3 vecBasePos, int uWidth, int uHeight)
    {
        GameObject goMask = GameLogic.Framework.I_Unity2Dll.CreateGameObject("WireFrameMask");
        goMask.transform.parent = transParent;
        goMask.transform.localPosition = vecBasePos;
        goMask.transform.localScale = Vector3.one;
        UISprite sprMask = goMask.GetComponent<UISprite>();
        sprMask.width = uWidth;
        sprMask.height = uHeight;
    }

    /// <summary>
    /// 销毁WireFrame界面
    /// </summary>
    public static void DestroyWireFrame()
    {
        if (ms_goWireFrame)
        {
            // Destroying the root also removes its masks and other children. Clearing the field
            // lets the next CreateWireFrame call proceed.
            UnityEngine.Object.Destroy(ms_goWireFrame);
            ms_goWireFrame = null;
            CSCommuicationPosMgr.Reset();
        }
    }
}
