/*
 * Creates, updates and removes the HP bars that float over battle entities, driven entirely by
 * events raised through SCR_Dll2Unity. CreateHpBar spawns a pooled bar prefab under the UIRoot and
 * registers its SCR_FortHP component in the static ms_dictHpBar by entity id. The value, position,
 * MP, collect-count and destroy handlers look up that map and silently ignore unknown ids. Soldier
 * bars are also kept in m_sliderObj; ShowHPBar picks the damaged ones into m_showObjList, which
 * Update fades every frame. The two large monster and player bars are separate, addressed by the
 * sentinel ids -1 and -2. The lists exist only after Start has run and subscribed the handlers.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using GameLogic;
using GameEngine.Pool;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Common;
using GameLogic.Config;
public class SCR_HpBarMgr : MonoBehaviour
{
    /// <summary>
    /// Static map from entity id to its bar; only entities registered here receive updates, and
    /// since it is static it outlives this component until Reset or OnPreLoadLevel clears it.
    /// </summary>
    public static Dictionary<int, SCR_FortHP> ms_dictHpBar = new Dictionary<int, SCR_FortHP>();

    public static SCR_HpBarMgr ms_instance;

    /// <summary>
    /// Holds soldier bars only (added in CreateHpBar when bIsSoldier is true); it is the pool
    /// ShowOrHideSlider chooses from.
    /// </summary>
    ArrayList m_sliderObj;
    /// <summary>
    /// Subset of m_sliderObj rebuilt by ShowOrHideSlider(true) and faded by Update each frame.
    /// </summary>
    ArrayList m_showObjList;

    public static GameObject ms_goPlayerHP;
    public static GameObject ms_goMonsterHP;
    Transform m_transUIRoot;
    SCR_MonsterHP m_MonsterHP;
    SCR_MonsterHP m_PlayerHP;

    /// <summary>
    /// Last value given to ShowOrHideSlider; Update passes it to Gradually, so hiding fades out the
    /// bars that were last shown.
    /// </summary>
    bool m_bIsShow; 
    void Start()
    {
        ms_instance = this;
        SCR_Dll2Unity.CreateHpBarEvent += CreateHpBar;
        SCR_Dll2Unity.SufferShowHpBarEvent += SufferShowHpBar;
        SCR_Dll2Unity.SetHpValueEvent += SetHpValue;
        SCR_Dll2Unity.CreateMonsterHpBarEvent += CreateMonsterHpBar;
        SCR_Dll2Unity.SetMonsterHpValueEvent += SetMonsterHpValue;
        SCR_Dll2Unity.DestroyHpBarEvent += DestroyHpBar;
        SCR_Dll2Unity.OnPreLoadLevelEvent += OnPreLoadLevel;
        SCR_Dll2Unity.SetRecoverMPEvent += SetRecoverMP;
        SCR_Dll2Unity.UpdateSliderPosEvent += UpdateSliderPos;
        SCR_Dll2Unity.SetCollectCountEvent += SetCollectCount;
        SCR_Dll2Unity.OnBattleStartEvent += OnBattleStart;

        m_sliderObj = new ArrayList();
        m_showObjList = new ArrayList();
        m_bIsShow = false;

     }

    void OnBattleStart()
    {
    }

    /// <summary>
    /// Only clears bookkeeping; the bar GameObjects themselves are not despawned here.
    /// </summary>
    public void Reset()
    {
        m_sliderObj.Clear();
        m_showObjList.Clear();
        ms_dictHpBar.Clear();
    }

    /// <summary>
    /// Bars still in their birth display or a damage-triggered display are skipped, so Gradually
    /// never fights those states.
    /// </summary>
    void Update()
    {
        if (m_showObjList != null)
        {
            for (int i = 0; i < m_showObjList.Count; i++)
            {
                SCR_FortHP fortHP = ((GameObject)m_showObjList[i]).GetComponent<SCR_FortHP>();
                if (!fortHP.f_bBirthShowBar && !fortHP.f_bIsSufferShowBar)
                {
                    fortHP.Gradually(m_bIsShow);
                }
                
            }

        }

     }
    /// <summary>
    /// Unknown ids are ignored.
    /// </summary>
    public void SetHpBarActive(int uEntityId,bool bIsActive){
        if(ms_dictHpBar.ContainsKey(uEntityId)){
            ms_dictHpBar[uEntityId].gameObject.SetActive(bIsActive);
        }  
    }
    /// <summary>
    /// A duplicate id logs an error and returns, leaving the existing bar in place. fBarScale is
    /// used as a pixel width for soldier bars and is also stored on the bar as its scale.
    /// </summary>
    void CreateHpBar(int uEntityId, Vector3 titlePos, bool bIsPlayerFort,bool bIsBerserkBuff, string sHeroName, bool bIsPlayer = false, bool bIsSoldier = false, string sType = "", float fBarScale = 1.0f, string sBuildingType = "")
    {
        if (ms_dictHpBar.ContainsKey(uEntityId))
        {
            Debug.LogError("该uEntityId已被使用：" + uEntityId);
            return;
        }
        GameObject sliderFort = null;
        // UIRoot is looked up once and cached for later bars.
        if (m_transUIRoot == null)
        {
            m_transUIRoot = GameObject.FindGameObjectWithTag("UIRoot").transform;
        }
       
        if (bIsSoldier)
        {
            // Soldiers whose config type equals the given marker string use the soldier prefab;
            // all others, such as heroes, use the hero prefab.
            if (CSSoldierCfg.GetData(sHeroName).f_sSystemSoldierType == "非系统兵种")
            {
                sliderFort = CSPrefabMgr.CreateGameObject("HPSoldierSlider");
            }
            else
            {
                sliderFort = CSPrefabMgr.CreateGameObject("HeroHpSlider");
            }
        }
        else
        {
            sliderFort = CSPrefabMgr.CreateGameObject("HPFortSlider");
        }
        
        sliderFort.transform.parent = m_transUIRoot;
        sliderFort.transform.localScale = Vector3.one * SCR_FortHP.ms_fScaling;
        if (bIsSoldier)
        {
            // Only soldier bars enter m_sliderObj, so fort bars never take part in
            // ShowHPBar/HideHPBar.
            m_sliderObj.Add(sliderFort);
            SetUpSliderColor(sliderFort, bIsPlayer);
            // Soldier bars start fully transparent and flagged as birth display, which keeps them
            // out of Update and ShowOrHideSlider until SCR_FortHP clears that flag.
            sliderFort.GetComponent<UISlider>().alpha = 0;
            SCR_FortHP soldierHp = sliderFort.GetComponent<SCR_FortHP>();
            soldierHp._goCenterSlider.alpha = 0;
            soldierHp.f_bBirthShowBar = true;
            soldierHp.f_bIsShowCharacterHp = true;
            soldierHp.f_sHeroName = sHeroName;
            //HP底
            sliderFort.transform.FindChild("Background").GetComponent<UISprite>().width = (int)fBarScale + 8;
                sliderFort.transform.FindChild("Foreground").GetComponent<UISprite>().width = (int)fBarScale;
                sliderFort.transform.FindChild("CenterSlider").FindChild("Foreground").GetComponent<UISprite>().width = (int)fBarScale;
        }
        else
        {
            SCR_FortHP fort = sliderFort.GetComponent<SCR_FortHP>();
            fort.f_sBuildingType = sBuildingType;
           SetUpSliderColor(sliderFort, bIsPlayerFort);
        }

        SCR_FortHP fortHP = sliderFort.GetComponent<SCR_FortHP>();
        fortHP.f_fHpBarScale = fBarScale;
        fortHP.SetFortHpPosInfo(titlePos);
        ms_dictHpBar[uEntityId] = fortHP;
        // The woodcutting entity's bar is handed to CSWoodcutting and starts hidden.
        if (uEntityId == CSWoodcutting.ms_uWoodEntityID)
        {
            CSWoodcutting.ms_goHpBar = sliderFort;
            sliderFort.SetActive(false);
        }
    }

    /// <summary>
    /// Only the sentinel ids act: -2 creates the player bar, -1 the monster bar, and any other id
    /// does nothing. Calling again replaces the stored reference, and each bar starts inactive.
    /// </summary>
    void CreateMonsterHpBar(int uEntityId, Vector3 Pos, int uHPlevel,bool bIsMonsterLevel=true)
    {
        GameObject UIRoot = GameObject.FindGameObjectWithTag("UIRoot");
        if (uEntityId == -2)
        {
            ms_goPlayerHP = CSPrefabMgr.CreateGameObject("PlayerHpSlider");
            m_PlayerHP = ms_goPlayerHP.GetComponent<SCR_MonsterHP>();
            m_PlayerHP.EnemyFortHPBar();
            ms_goPlayerHP.SetActive(false);
        }
        else if (uEntityId == -1)
        {
            ms_goMonsterHP = CSPrefabMgr.CreateGameObject("MonsterHpSlider");
            m_MonsterHP = ms_goMonsterHP.GetComponent<SCR_MonsterHP>();
            m_MonsterHP.EnemyFortHPBar();
            ms_goMonsterHP.SetActive(false);
        }
    }
    /// <summary>
    /// Restarts the damage display timer and sets the flag that excludes this bar from Update
    /// fading and ShowOrHideSlider.
    /// </summary>
    void SufferShowHpBar(int uEntityId)
    {
        if (ms_dictHpBar.ContainsKey(uEntityId))
        {
            ms_dictHpBar[uEntityId].f_fSufferShowTime = 0;
            ms_dictHpBar[uEntityId].f_bIsSufferShowBar = true;
            ms_dictHpBar[uEntityId].f_bIsShowCenterground = true;
            ms_dictHpBar[uEntityId].f_bIsShowCharacterHp = true;

        }
    }
    void UpdateSliderPos(int uEntityId, Vector3 pos)
    {
        if (ms_dictHpBar.ContainsKey(uEntityId))
        {
            ms_dictHpBar[uEntityId].SetFortHpPosInfo(pos);
        }
    }
    void SetHpValue(int uEntityId, float fCurHP, float fMaxHP, bool bIsPlayerFort,bool bIsEnemyFort=false,bool bFirst=false)
    {
        if (ms_dictHpBar.ContainsKey(uEntityId))
        {
            ms_dictHpBar[uEntityId].SetHpValue(fCurHP, fMaxHP, bIsPlayerFort, bIsEnemyFort, bFirst);          
        }
    }

    /// <summary>
    /// Routes by the same sentinels as CreateMonsterHpBar; the monster bar call also passes a
    /// trailing true.
    /// </summary>
    void SetMonsterHpValue(int uEntityId, float fCurLevelHP, float fCurLevelMaxHP, int uCurLevel)
    {
        

        if (m_MonsterHP != null && uEntityId == -1 )
        {
            m_MonsterHP.SetHpValue(false, fCurLevelHP, fCurLevelMaxHP, uCurLevel, true);
        }


        if (m_PlayerHP != null && uEntityId ==-2 )
        {
            m_PlayerHP.SetHpValue(true, fCurLevelHP, fCurLevelMaxHP, uCurLevel);
        }

    }

    void SetRecoverMP(int uEntityId, int uRecoverMP,bool bIsPlayer, int uPreSecondRecover,bool bIsGuide=false)
    {
        if (ms_dictHpBar.ContainsKey(uEntityId))
        {
            ms_dictHpBar[uEntityId].SetRecoverMP(bIsPlayer, uPreSecondRecover, bIsGuide);
        }
    }
    void SetCollectCount(int uEntityId, int uCollectCount)
    {
        if (ms_dictHpBar.ContainsKey(uEntityId))
        {
            ms_dictHpBar[uEntityId].SetCollectCount(uCollectCount);
        }
    }

    /// <summary>
    /// The entry is removed from the dictionary last because every earlier step reads its
    /// GameObject through it.
    /// </summary>
    void DestroyHpBar(int uEntityId)
    {
        
        if (ms_dictHpBar.ContainsKey(uEntityId))
        {
            ms_dictHpBar[uEntityId].DestroyHpBar();
            CSPoolManager.Despawn(ms_dictHpBar[uEntityId].gameObject);
            m_sliderObj.Remove(ms_dictHpBar[uEntityId].gameObject);
            m_showObjList.Remove(ms_dictHpBar[uEntityId].gameObject);
            ms_dictHpBar.Remove(uEntityId);
            
        }          
    }

    /// <summary>
    /// Same clearing as Reset, run before a level loads.
    /// </summary>
    void OnPreLoadLevel()
    {
        m_sliderObj.Clear();
        m_showObjList.Clear();
        ms_dictHpBar.Clear();
    }



    /// <summary>
    /// Bars are shown when the battle setting is null, empty or "ON"; any other value leaves the
    /// current state untouched.
    /// </summary>
    public void ShowHPBar()
    {
        string sHpBarSelectState = CSBattleMgr.f_instance.f_sHPBarSetState;
        if (sHpBarSelectState == null || sHpBarSelectState == "" || sHpBarSelectState == "ON")
        {
            ShowOrHideSlider(true);
        }
    }

    public void HideHPBar()
    {
        ShowOrHideSlider(false);
    }

    /// <summary>
    /// Hiding only records the flag and returns, keeping m_showObjList so Update fades those bars
    /// out. Showing rebuilds the list from soldier bars not in birth or damage display: each is
    /// flagged for character HP, but only damaged ones are added, e.g. 40/100 is added while
    /// 100/100 is not.
    /// </summary>
    void ShowOrHideSlider(bool bIsShow)
    {
        m_bIsShow = bIsShow;
        if (bIsShow)
        {
            m_showObjList.Clear();
        }
        else
        {
            return;
        }

        for (int i = 0; i < m_sliderObj.Count; i++)
        {
            GameObject sliderObject = (GameObject)m_sliderObj[i];
            SCR_FortHP curFortHP = sliderObject.GetComponent<SCR_FortHP>();

            if (!curFortHP.f_bBirthShowBar && !curFortHP.f_bIsSufferShowBar)
            {
                
                curFortHP.f_bIsShowCharacterHp = true;
                if (curFortHP.f_fCurHp != curFortHP.f_fMaxHP && !m_showObjList.Contains(sliderObject))
                {
                    m_showObjList.Add(sliderObject);
                }
            }
        }
    }

    /// <summary>
    /// Unsubscribes so the static events no longer call into a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        SCR_Dll2Unity.CreateHpBarEvent -= CreateHpBar;
        SCR_Dll2Unity.SufferShowHpBarEvent -= SufferShowHpBar;
        SCR_Dll2Unity.SetHpValueEvent -= SetHpValue;
        SCR_Dll2Unity.CreateMonsterHpBarEvent -= CreateMonsterHpBar;
        SCR_Dll2Unity.SetMonsterHpValueEvent -= SetMonsterHpValue;
        SCR_Dll2Unity.DestroyHpBarEvent -= DestroyHpBar;
        SCR_Dll2Unity.OnPreLoadLevelEvent -= OnPreLoadLevel;
        SCR_Dll2Unity.SetRecoverMPEvent -= SetRecoverMP;
        SCR_Dll2Unity.UpdateSliderPosEvent -= UpdateSliderPos;
        SCR_Dll2Unity.SetCollectCountEvent -= SetCollectCount;
        SCR_Dll2Unity.OnBattleStartEvent -= OnBattleStart;
    }

    /// <summary>
    /// Iterating a Transform visits direct children only, so the nested CenterSlider foreground
    /// keeps its sprite; the top Foreground gets one of two sprite names chosen by bIsPlayer.
    /// </summary>
    void SetUpSliderColor(GameObject slider, bool bIsPlayer)
    {
        foreach (Transform trans in slider.transform)
        {
            UISprite sprite = trans.GetComponent<UISprite>();
            if(trans.name == "Foreground")
            {
                if (bIsPlayer)
                {
                    sprite.spriteName = "怪物进度条_绿色";
                }
                else
                {
                    sprite.spriteName = "怪物进度条_红色";
                }
            }
        }
    }
}
