/*
 * Holds the label of one leadership bonus row, which SCR_HeroLeaderShipWnd fills. Awake keeps the
 * first instance as the static f_instance.
 */
using UnityEngine;

public class SCR_HeroLeaderShipValue : MonoBehaviour
{
    private static SCR_HeroLeaderShipValue ms_instance;
    public UILabel _EffectValueLabel;

    void Awake()
    {
        if (null == ms_instance)
        {
            ms_instance = this;
        }
    }

    /// <summary>
    /// 领导力数值项实例
    /// </summary>
    public static SCR_HeroLeaderShipValue f_instance
    {
        get
        {
            return ms_instance;
        }
    }

}
