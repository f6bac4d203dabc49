/*
 * Shows one speech bubble at a time. ShowBubble first destroys any existing bubble, then spawns a
 * "Bubble" object under the given parent and sets its label text. It places the bubble at the
 * given height, and on the right side it mirrors the sprite and shifts it by the sprite's width.
 * The static fields hold the current bubble and its type, and every caller shares them.
 */
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Scene.BattleScene;
using UnityEngine;

/// <summary>
/// 气泡显示静态类
/// </summary>
public class CSBubble
{
    public static GameObject g_goBubble;     //气泡对象

    public static eBubbleType g_eBubbleType; //气泡类型

    /// <summary>
    /// 展示气泡
    /// </summary>
    /// <param name="desc">气泡的descprtion</param>
    /// <param name="parent">父节点</param>
    /// <param name="height">显示高度</param>
    /// <param name="bubbleType">bubble type</param>
    public static void ShowBubble(string desc, Transform parent, float height, eBubbleType bubbleType, bool bIsRight = false, float fWidth = 0.0f )
    {
        // The previous bubble is destroyed before the static reference is replaced, so only one
        // bubble exists.
        DestoryBubble();

        g_eBubbleType = bubbleType;

        g_goBubble = I_Unity2Dll.CreateGameObject("Bubble");
        g_goBubble.GetComponentInChildren<UILabel>().text = desc;
        g_goBubble.transform.parent = parent;
        g_goBubble.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        if (bIsRight)
        {
            UISprite uiSprite = g_goBubble.GetComponent<UISprite>();
            uiSprite.flip = UISprite.Flip.Horizontally;
            // A mirrored bubble is moved right by its own width so it stays beside the anchor;
            // with fWidth 10 and sprite width 80, x becomes 90.
            g_goBubble.transform.localPosition = new Vector3(fWidth + uiSprite.width, height, 0.0f);
        }
        else
        {
            g_goBubble.transform.localPosition = new Vector3(fWidth, height, 0.0f);
        }
    }

    /// <summary>
    /// destory bubble tips
    /// </summary>
    public static void DestoryBubble()
    {
        // Unity's object truth test is false both for null and for an already destroyed object.
        if (g_goBubble)
        {
            GameObject.Destroy(g_goBubble);
        }
    }
}
