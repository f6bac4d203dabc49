/*
 * Shows the hero advancement panel. Init reads the hero's current stage and builds or reuses
 * portrait widgets for the current and next stage. It then fills four required-equipment slots
 * from the advance config and compares each one with the hero's inlaid equipment. The advance
 * button is live only when the inlay map has at least four entries; otherwise a grey button shows
 * a message. After Init, PlayNextEquipAni repeats every 0.1 s, spawns an effect for each inlaid
 * slot and schedules PlayAni 0.3 s later. Both methods walk the slots in order and cancel
 * themselves after the last one.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Common.Icon;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Item.Equip;
using GameLogic.Guide;
using GameLogic.Framework;
using GameLogic.Common;
using GameLogic.Common.Audio;


public class SCR_HeroAdvancedWnd : MonoBehaviour
{
    public Transform _goCurStageCommonParent;

    public Transform _goNextStageCommonParent;

    public GameObject[] _equipItemParent;
        

    public GameObject _goAdvancedBtn;

    public GameObject _goAdvanceGreyBtn;

    public GameObject _closeBtn;

    public SCR_HeroAdvanceSucceed _scrHeroAdvanceSucceed;

    private string m_sHeroName;

    public string f_sHeroName
    {
        set
        {
            m_sHeroName = value;
        }
        get
        {
            return m_sHeroName;
        }
    }

    private string m_sNextColor;

    private string m_sCurColor;

    private SCR_HeroMainMgr m_scrheromainMgr;

    /// <summary>
    /// 获取英雄需要国器的
    /// </summary>
    private Dictionary<int, string> m_EquipInlayMsgData;
    
    // 控制当前国器的特效显示
    private int m_uFxOrder;

    // 控制当前国器显示动画
    private int m_uAnimationOrder;

    private int m_uNextStage;

    private int m_uCurStage;

    /// <summary>
    /// Slot widgets keyed by zero-based slot index 0..3. They are created on first need and reused
    /// across Init calls.
    /// </summary>
    private Dictionary<int, GameObject> m_dicCommBaseItemObj;

    private GameObject m_curStageCommonHero;

    private GameObject m_NextStageCommonHero;

    void Start()
    {
        UIEventListener.Get(_closeBtn).onClick = ClickCloseWnd;

        UIEventListener.Get(_goAdvancedBtn).onClick = ClickAdvanced;

        UIEventListener.Get(_goAdvanceGreyBtn).onClick = ClickGreyAdvance;
    }

    void ClickCloseWnd(GameObject go)
    {
        I_Unity2Dll.PlaySound("返回关闭按钮");
        gameObject.SetActive(false);
        // m_scrheromainMgr must have been set through f_scrheromainMgr before the window is
        // closed.
        m_scrheromainMgr.ShowOrHideModel(true);
        m_scrheromainMgr.SetAdvanceEnable();
        // Cancels any pending slot animation calls, because the panel is now hidden.
        CancelInvoke("PlayAni");
        CancelInvoke("PlayNextEquipAni");
    }

    void ClickAdvanced(GameObject go)
    {
        I_Unity2Dll.PlaySound("弹出二级菜单");
        SCR_GuideMgr.DestroyGuideMark();
        gameObject.SetActive(false);

        // The advance is applied first, then the success window is shown for the same hero name.
        CSHeroAdvance.HeroAdvance(m_sHeroName);
        _scrHeroAdvanceSucceed.ShowAdvanceSucceedWnd(m_sHeroName);
        CancelInvoke("PlayAni");
        CancelInvoke("PlayNextEquipAni");
    }

    void ClickGreyAdvance(GameObject go)
    {
        CSShowWaveLabel.ShowWaveLabel(10012, false);
    }

    public void Init()
    {
        m_uFxOrder = 0;
        m_uAnimationOrder = 0;

        // 获取当前英雄的阶数以及进阶之后的阶数
        m_uCurStage = CSHeroData.GetHeroData(m_sHeroName).f_uHeroStage;
        // The next stage is the current stage plus one, so a stage 3 hero shows the quality colors
        // of stages 3 and 4.
        m_uNextStage = m_uCurStage + 1;

        // 获取进阶前和进阶后的头像颜色
        m_sNextColor = CSStageCfg.GetData(m_uNextStage).f_sOutBattleQuality;
        m_sCurColor = CSStageCfg.GetData(m_uCurStage).f_sOutBattleQuality;

        float fScale = CSBaseScaleValueCfg.GetData("进阶英雄头像缩放").f_fItemScale;

        // Portrait widgets are created only on the first Init and reinitialized in place
        // afterwards, so repeated opens do not stack copies.
        if (m_curStageCommonHero == null)
        {
            m_curStageCommonHero = CSCommonBaseHero.f_instance.CreateCommonBaseHero(_goCurStageCommonParent, fScale);
        }

        CSCommonBaseHero.f_instance.InitCommonBaseHero(m_curStageCommonHero, m_sCurColor,
                                                       CSCardSpriteCfg.GetData(m_sHeroName).f_sSelectSprite,
                                                       2, true);

        if (m_NextStageCommonHero == null)
        {
            m_NextStageCommonHero = CSCommonBaseHero.f_instance.CreateCommonBaseHero(_goNextStageCommonParent, fScale);
        }

        CSCommonBaseHero.f_instance.InitCommonBaseHero(m_NextStageCommonHero, m_sNextColor,
                                                       CSCardSpriteCfg.GetData(m_sHeroName).f_sSelectSprite,
                                                       2, true);


        // 数据层获取英雄的进阶信息
        m_EquipInlayMsgData = CSInitHeroData.GetHeroEquipInlayMsg(m_sHeroName);
              

        // 如果装备数量大于等于4则可以突破
        if (m_EquipInlayMsgData != null && m_EquipInlayMsgData.Count >= 4)
        {
            _goAdvancedBtn.SetActive(true);
            _goAdvanceGreyBtn.SetActive(false);
        }
        else  // 否则突破按钮不可点击
        {
            _goAdvancedBtn.SetActive(false);
            _goAdvanceGreyBtn.SetActive(true);
        }

        if (m_dicCommBaseItemObj == null)
        {
            m_dicCommBaseItemObj = new Dictionary<int, GameObject>();
        }

        // i runs from 1 to 4. It is the inlay key and the slot number asked of the advance config,
        // while i - 1 indexes _equipItemParent and the widget dictionary, so the array needs at
        // least four entries.
        for (int i = 1; i <= 4; i++)
        {
            // Every slot starts at zero scale. Only a slot whose required item is not inlaid is
            // set back to full scale below.
            _equipItemParent[i-1].transform.localScale = Vector3.zero;

            Transform tr = _equipItemParent[i-1].transform;

            int iStage = CSHeroData.GetHeroData(m_sHeroName).f_uHeroStage;
            // The config key is the hero name, an underscore and the current stage; a hero at
            // stage 2 reads its own name followed by _2.
            string needEquipment = CSHeroAdvanceCfg.GetData(m_sHeroName + "_" + iStage).GetNeedItemName(i);

            float fItemScale = CSBaseScaleValueCfg.GetData("进阶面板").f_fItemScale;

            if (!m_dicCommBaseItemObj.ContainsKey(i - 1))
            {
                GameObject obj = CSCommonBaseItem.f_instance.CreateCommonBaseItem(tr, fItemScale);
                m_dicCommBaseItemObj[i - 1] = obj;
            }

            // 如果传承装备里有这个进阶需要的装备
            if (m_EquipInlayMsgData != null && m_EquipInlayMsgData.ContainsKey(i) && needEquipment == m_EquipInlayMsgData[i])
            {
                // A slot counts as filled only when the inlay map has key i and its value equals
                // the required item name. A filled slot stays collapsed here and its item is drawn
                // at scale 1.
                _equipItemParent[i - 1].transform.localScale = Vector3.zero;
                CSCommonBaseItem.f_instance.InitCommonBaseItem(m_dicCommBaseItemObj[i - 1], needEquipment, false, true, 1f, 1f, 2);
            }
            else
            {
                // An unfilled slot is visible at once, with its item drawn at 0.4 scale.
                _equipItemParent[i - 1].transform.localScale = Vector3.one;
                CSCommonBaseItem.f_instance.InitCommonBaseItem(m_dicCommBaseItemObj[i - 1], needEquipment, false, false, 0.4f, 0.4f, 2);
            }
        }

        gameObject.SetActive(true);

        // The first tick comes after 0.1 s and then one every 0.1 s. Both order counters were
        // reset to zero at the top of Init.
        InvokeRepeating("PlayNextEquipAni", 0.1f, 0.1f);
    }

    /// <summary>
    /// Handles one slot per call, at index m_uAnimationOrder. It plays the birth animation only
    /// when inlay key index + 1 exists, then advances and cancels itself once the index reaches the
    /// array length.
    /// </summary>
    void PlayAni()
    {
        // With inlay keys {1, 3}, the calls for indices 0 and 2 animate, while indices 1 and 3
        // only advance.
        if (!m_EquipInlayMsgData.ContainsKey(m_uAnimationOrder + 1))
        {
            m_uAnimationOrder++;
            if (m_uAnimationOrder == _equipItemParent.Length)
            {
                CancelInvoke("PlayAni");
            }
            return;
        }

        Animation anim = _equipItemParent[m_uAnimationOrder].GetComponent<Animation>();

        if (anim != null)
        {
            anim.Play("HeroAdvNeedEquipBirth");
        }

        m_uAnimationOrder++;
        if (m_uAnimationOrder == _equipItemParent.Length)
        {
            CancelInvoke("PlayAni");
        }
    }

    /// <summary>
    /// 播放下一个装备的特效和Icon进入动画
    /// </summary>
    void PlayNextEquipAni()
    {
        // Without inlay data nothing plays, and the repeating call continues until close or
        // advance cancels it.
        if (m_EquipInlayMsgData == null)
        {
            return;
        }

        // The sound plays on every tick, including ticks for slots that are not inlaid.
        CSAudioMgr.PlaySound("小黑板弹出装备时");

        // A slot with no inlay gets no effect, but PlayAni is still scheduled so the two counters
        // stay in step.
        if (!m_EquipInlayMsgData.ContainsKey(m_uFxOrder + 1))
        {
            m_uFxOrder++;
            this.Invoke("PlayAni", 0.3f);

            if (m_uFxOrder == _equipItemParent.Length)
            {
                CancelInvoke("PlayNextEquipAni");
            }
            return;
        }

        // The effect is parented to the slot's parent rather than the slot, so it is not hidden by
        // the slot's zero scale.
        GameObject fx = CSPrefabMgr.CreateGameObject("AdvanceSucceedFx");
        fx.transform.parent = _equipItemParent[m_uFxOrder].transform.parent;
        fx.transform.localPosition = Vector3.zero;
        fx.transform.localScale = Vector3.one;

        this.Invoke("PlayAni", 0.3f);

        // The effect lives as long as its child Effect particle system lasts, so the prefab needs
        // that child.
        Destroy(fx, fx.transform.FindChild("Effect").GetComponent<ParticleSystem>().duration);
        m_uFxOrder++;
        if (m_uFxOrder == _equipItemParent.Length)
        {
            CancelInvoke("PlayNextEquipAni");
        }
    }

    public SCR_HeroMainMgr f_scrheromainMgr
    {
        set
        {
            m_scrheromainMgr = value;
        }
        get
        {
            return m_scrheromainMgr;
        }
    }

    void OnDestroy()
    {
        m_dicCommBaseItemObj = null;
    }
}
