/*
 * Handles one fetter hero slot in the current-fetter window. Clicking the slot removes the hero
 * assigned to it and rebuilds the window's fetter list. Pressing the cover sprite shows a
 * fight-value tip that is destroyed on release. Both handlers read
 * SCR_CurFetterStateWndMgr.f_instance (cover object list, slot-to-index dictionary, name list), so
 * that window must exist. Awake keeps the first instance as the static f_instance.
 */
using UnityEngine;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Item.Hero;
using GameLogic.InitData;

public class SCR_HeroCurFetterPicture : MonoBehaviour
{
    private static SCR_HeroCurFetterPicture ms_instance;
    public UISprite _HeroCurCoverSprite;
    public UISprite _spriteHeroName;
    public UILabel FightValueLabel;
    public UILabel _HeroNameLabel;// 羁绊英雄名
    public UILabel _ExtraLeaderShipLevel;      //领导力增加等级字符串
    private GameObject m_goHeroFetterSeatTips;   //显示位置引导Tips
    private Transform m_UIRoottransForm;

    //背景图底板GameObject对象
    public UnityEngine.GameObject _goHeroFetterBg;

    void Awake()
    {
        if (null == ms_instance)
        {
            ms_instance = this;
        }
    }

    /// <summary>
    /// 游戏开始时
    /// </summary>
    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = GetHeroFetterLocalIndex;
        UIEventListener.Get(_HeroCurCoverSprite.gameObject).onPress = SetFightValueTips;

    }

    /// <summary>
    /// 长按英雄遮罩符号时显示战力提升引导Tips
    /// </summary>
    /// <param name="go">长按的英雄遮罩符号，判断开启的位置已达到多少个，获取相应文字描述</param>
    /// <param name="bIsPress">长按为true，否则false</param>
    void SetFightValueTips(GameObject go, bool bIsPress)
    {
        if (bIsPress)
        {
            // iSeatedIndex is the 1-based position of the pressed object in the cover list, and
            // stays 0 if it is not found.
            int iSeatedIndex = 0;
            float fFightValue = 0;
            for (int i = 0; i < SCR_CurFetterStateWndMgr.f_instance.f_HeroCoverObjlst.Count; i++)
            {
                if (SCR_CurFetterStateWndMgr.f_instance.f_HeroCoverObjlst[i] == go)
                {
                    iSeatedIndex = i + 1;
                }
            }


            // Finds the band where the previous threshold < iSeatedIndex <= threshold i and takes
            // fight value i-1. For example, with thresholds [0,3,6], seat 4 matches i=2 and uses
            // value 1. A seat outside every band keeps 0, and the i>0 test keeps i-1 in range.
            for (int i = 0; i < GameLogic.InitData.CSFightValueData.ms_fUnlockSeatedIndex.Count; i++)
            {
                if (i >0 && iSeatedIndex <= GameLogic.InitData.CSFightValueData.ms_fUnlockSeatedIndex[i] && iSeatedIndex>GameLogic.InitData.CSFightValueData.ms_fUnlockSeatedIndex[i-1])
                {
                    fFightValue = GameLogic.Config.CSFightValueCfg.ms_fHeroFightValueIndex[i-1];
                }
            }
            m_UIRoottransForm = GameObject.FindGameObjectWithTag("UIRoot").transform;
            GameObject goPressSeatTips = CSPrefabMgr.CreateGameObject("HeroFetterSeatTips");
            goPressSeatTips.transform.parent = m_UIRoottransForm.transform;
            goPressSeatTips.transform.localScale = Vector3.one;
            // The tip is placed under UIRoot at the pressed object's local position, which is
            // taken in its own parent's space.
            goPressSeatTips.transform.localPosition = go.transform.localPosition;

            SCR_HeroPressSeatTips HeroPressSeatTips = goPressSeatTips.GetComponent<SCR_HeroPressSeatTips>();

            HeroPressSeatTips.ShowHeroTips(fFightValue);


            // Stored so that the release branch can destroy this tip.
            m_goHeroFetterSeatTips = goPressSeatTips;
        }
        else
        {
            Destroy(m_goHeroFetterSeatTips);
        }

    }


    /// <summary>
    /// 获得点击羁绊插槽对应的本地实体文件ID 
    /// </summary>
    /// <param name="go">点击的插槽对应的Sprite对象</param>
    void GetHeroFetterLocalIndex(UnityEngine.GameObject go)
    {
        
        // The indexer throws KeyNotFoundException if the clicked object was never registered as a
        // slot.
        int iFetterIndex = SCR_CurFetterStateWndMgr.f_instance.f_dicHeroFetterIndex[go];

        if (GameLogic.InitData.CSHeroFetterProperty.m_dicHeroFetterData.ContainsKey(iFetterIndex))
        {
           
            // The name has to be removed before the entry below, because it is read from that
            // entry.
            SCR_CurFetterStateWndMgr.f_instance.f_HeroName.Remove(GameLogic.InitData.CSHeroFetterProperty.m_dicHeroFetterData[iFetterIndex]);
            

            GameLogic.InitData.CSHeroFetterProperty.m_dicHeroFetterData.Remove(iFetterIndex);
            _spriteHeroName.spriteName = "透明贴图";
            _HeroNameLabel.text = "";

            // Recheck the fetter first, then destroy and rebuild the list so that it reflects the
            // removal.
            SCR_CurFetterStateWndMgr.f_instance.CheckCurHeroFetter();
            
            SCR_CurFetterStateWndMgr.f_instance.DestroyHeroFetterList();
            SCR_CurFetterStateWndMgr.f_instance.CreatNewHeroFetterList();





        }
       
    }



    /// <summary>
    /// Shows or hides the cover sprite's object.
    /// </summary>
    public void SetCoverBgActive(bool bActive)
    {
        _HeroCurCoverSprite.gameObject.SetActive(bActive);
    }
    /// <summary>
    /// 获取羁绊英雄图片实例
    /// </summary>
    public static SCR_HeroCurFetterPicture f_instance
    {
        get
        {
            return ms_instance;
        }
    }

}
