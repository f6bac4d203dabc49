using UnityEngine;
using GameLogic.Config;
using GameLogic.Common;
/// <summary>
/// Holds the hero name, group and leadership widgets, assigned in the editor, for the hero detail
/// view.
/// </summary>
public class SCR_HeroCurFetterState : MonoBehaviour 
{
    /// <summary>
    /// 设置英雄详情的脚本 
    /// </summary>
    private static SCR_HeroCurFetterState ms_instance;//静态实例化本类

    /// <summary>
    /// 名字
    /// </summary>
    public UISprite _spriteHeroName;
    public UILabel _HeroNamelLabel;

    /// <summary>
    /// 本组武将
    /// </summary>
    public UISprite _spriteClickName;

    /// <summary>
    /// 组合称号 是 领导力
    /// </summary>
    public UILabel _HeroLeaderShipValueLabel;

    /// <summary>
    /// 开关
    /// </summary>
    public GameObject _goHeroLeaderShip;

    void Awake()
    {
        // Only the first instance that wakes is recorded; any later one is not reachable through
        // f_instance.
        if (ms_instance == null)
        {
            ms_instance = this;
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    public static SCR_HeroCurFetterState f_instance//实例化
    {
        get { return ms_instance; }
    }
}
