/*
 * A popup panel that closes when clicked. Awake records the first instance as the static
 * f_instance, and Start binds the panel's own click to CloseHeroFetterLabel. Closing destroys the
 * panel and, when a SCR_ShowHero instance exists, destroys that too and clears
 * CSShowHero.ms_bControlShowHero. SCR_HeroLeaderShipWnd spawns this panel and fills its fields.
 */
using GameLogic.Item.Hero;
using UnityEngine;

public class SCR_HeroCurFetterLabel : MonoBehaviour
{
    //UI信息
    public UILabel _HeroName;//当前领悟的羁绊名
    public UnityEngine.GameObject _goNextFunction; //下一个英雄刷出时间
    public UIGrid  _goGrid; //原来的显示已有羁绊属性的tab，目前已经没有用，只是占位
    public UIGrid  _LoadWayGrid; //羁绊描述栏的Grid组件
    public UIGrid  _goLeaderGrid; //描述英雄领导力额外加成的Grid组件
    private static SCR_HeroCurFetterLabel ms_instance;  //本类实例化   
    
    //碰撞物体
    public GameObject _ColliderBg;  //碰撞物体
    
	void Awake()
    {
        // Only the first instance to wake is recorded; later instances leave ms_instance
        // unchanged.
        if (null == ms_instance)
        {
            ms_instance = this;
            
        }
    }

    /// <summary>
    /// 游戏开始时，添加点击关闭英雄物语属性加成tab
    /// </summary>
	void Start ()
    {
        
        //绑定事件
        UIEventListener.Get(this.gameObject).onClick = CloseHeroFetterLabel;

	}

    /// <summary>
    /// 关闭物语描述界面
    /// </summary>
    /// <param name="go">物语描述界面对象</param>
    void CloseHeroFetterLabel(UnityEngine.GameObject go)
    {
        UnityEngine.Object.Destroy(this.gameObject);
        // The hero display is torn down only when it exists, so closing also works without it.
        if (null != SCR_ShowHero.f_instance && null != SCR_ShowHero.f_instance.gameObject)
        {
            Destroy(SCR_ShowHero.f_instance.gameObject);
            CSShowHero.ms_bControlShowHero = false;
        }
    }

    /// <summary>
    /// 获取物语文字描述实例
    /// </summary>
    public static SCR_HeroCurFetterLabel f_instance
    {
        get
        {
            return ms_instance;
        }
    }

}
