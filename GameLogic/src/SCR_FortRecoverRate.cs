/*
 * Shows the fort's magic recovery rate as a label that appears at full opacity and then fades out.
 * Start reads the fade time from battle config, writes the starting rate and makes the sprite
 * transparent. ShowFortRecoverRate refreshes the rate from CSFortMp and sets alpha to 1, and
 * HideFortRecoverRate starts the fade, which Update runs until alpha reaches 0. f_instance is set
 * only in Start.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.ConcretEntity.Building.Fort;

public class SCR_FortRecoverRate : MonoBehaviour
{

    public bool _bIsShowRate = true;
    public UILabel _recoverLabel;
    public static SCR_FortRecoverRate f_instance;

    private float m_fMoveSpeed = 1.0f;
    private float m_fMoveTime = 0.5f;
    private bool m_bIsStartHide;


    void Start()
    {
        f_instance = this;

        // 设置渐变消失的统一参数
        m_fMoveTime = CSBattleValueCfg.GetData("点击屏幕出现的渐隐渐现的统一时间").f_fNum;
        // A full fade lasts the configured time; for example, 0.5 s gives a speed of 2 alpha per
        // second.
        m_fMoveSpeed = 1 / m_fMoveTime;

        // 回复魔法标签的初始设置
        _recoverLabel.text = I_Unity2Dll.GetFortRecoverMPRate().ToString() + "/s";

        // 透明度的初始设置
        Color colorInit = GetComponent<UISprite>().color;
        colorInit.a = 0.0f;
        gameObject.GetComponent<UISprite>().color = colorInit;
    }

    void Update()
    {
        if (m_bIsStartHide)
        {
            GraduallyHide();
        }
    }

    void GraduallyHide()
    {
        float paramColor = gameObject.GetComponent<UIWidget>().alpha;

        if (paramColor > 0.0f)
        {
            paramColor -= m_fMoveSpeed * Time.deltaTime;
            gameObject.GetComponent<UIWidget>().alpha = paramColor;
        }
        else
        {
            m_bIsStartHide = false;
        }
    }

    public void ShowFortRecoverRate()
    {
        // Cancels any fade in progress, so a show during a fade snaps straight back to full
        // opacity.
        m_bIsStartHide = false;

        _recoverLabel.text = CSFortMp.CurMagicRecover.ToString() + "/s";

        gameObject.GetComponent<UIWidget>().alpha = 1.0f;
    }

    public void HideFortRecoverRate()
    {
        m_bIsStartHide = true;
    }

}
