/*
 * Skill research window for one hero skill slot. Start caches labels and sprites, shows the slot's
 * current skill from SCR_HeroMainSkill, and requests the research count; SetDiamondState prices
 * the next research from that count. A research rolls a quality and a skill from the two random
 * library configs and shows them in the new-skill panel. Confirming copies them to the current
 * panel, sends them with the hero name and slot number, and closes the window. Every way out
 * clears the hero skill window list, destroys this object and calls ShowOrHideModel.
 */
using UnityEngine;
using GameLogic.InitData;
using GameLogic.Config.HeroSkillRandom;
using System;
using System.Collections.Generic;
using System.Linq;


public class SCR_ShowSkillDetailWndMgr : MonoBehaviour
{
    private static SCR_ShowSkillDetailWndMgr ms_instance = null;

    public GameObject   _goCurSkillWnd;
    public GameObject   _goNewSkillWnd;

    public GameObject   _goCurSkillImg;
    public GameObject   _goCurSkillDescribe;

    public GameObject   _goNewSkillImg;
    public GameObject   _goNewSkillDescribe;

    public GameObject  _goSkillResearchBtn;
    public GameObject  _goEnsureBtn;
    public GameObject  _goReturnBtn;

    public GameObject   _goCurSkillName;
    public GameObject   _goNewSkillName;

    public GameObject   _goCurSkillQuality;
    public GameObject   _goNewSkillQuality;

    public GameObject _goDiamondSpriteObj;

    public GameObject   _goDiamondLabelObj;

    public GameObject _goDiamondFreeObj;

    public GameObject _goBackBg;

    private UISprite m_spriteCurImg;
    private UISprite m_spriteNewImg;

    private UISprite m_spriteCurSkillQuality;
    private UISprite m_spriteNewSkillQuality;

    private UILabel m_DiamondCountText;

    private UILabel m_CurSkillText;
    private UILabel m_NewSkillText;

    private UILabel m_CurSkillName;
    private UILabel m_NewSkillName;

    /// <summary>
    /// 存放卡牌库中数据
    /// </summary>
    List<Dictionary<int, string>> m_DicSkillRandomLibrary = new List<Dictionary<int, string>>();

    private string m_uCurResearchSkillName;
    private string m_uPreResearchSkillName;

    private string m_uCurResearchSkillQualityName;
    private string m_uPreResearchSkillQualityName;

    private void Awake()
    {
        // Only the first window becomes the static instance; a later one leaves the earlier
        // reference in place.
        if (ms_instance == null)
        {
            ms_instance = this;
        }
    }

    private void Start()
    {

        UIEventListener.Get(_goSkillResearchBtn).onClick = SkillResearch;
        UIEventListener.Get(_goReturnBtn).onClick = ExitResearchWindow;
        UIEventListener.Get(_goEnsureBtn).onClick = EnsureReceiveSkill;
        UIEventListener.Get(_goBackBg).onClick = ReturnClick;

        m_spriteCurImg = _goCurSkillImg.GetComponent<UISprite>();
        m_spriteNewImg = _goNewSkillImg.GetComponent<UISprite>();

        m_spriteCurSkillQuality = _goCurSkillQuality.GetComponent<UISprite>();
        m_spriteNewSkillQuality = _goNewSkillQuality.GetComponent<UISprite>();

        m_CurSkillText = _goCurSkillDescribe.GetComponent<UILabel>();
        m_NewSkillText = _goNewSkillDescribe.GetComponent<UILabel>();

        m_CurSkillName = _goCurSkillName.GetComponent<UILabel>();
        m_NewSkillName = _goNewSkillName.GetComponent<UILabel>();
        m_DiamondCountText = _goDiamondLabelObj.GetComponent<UILabel>();

        // An empty rolled name and quality mean nothing has been researched yet, which
        // EnsureReceiveSkill checks.
        m_uCurResearchSkillName = "";
        m_uCurResearchSkillQualityName = "";

        SetCurSkillDetailContent();

        CSHeroSkillData.SendToGetSkillResearchCount();

        _goEnsureBtn.SetActive(false);

        _goCurSkillName.SetActive(true);
        _goNewSkillName.SetActive(true);
        _goCurSkillDescribe.SetActive(true);
        _goNewSkillDescribe.SetActive(true);

    }

    private void ReturnClick(GameObject go)
    {
    }

    /// <summary>
    /// 当前技能内容设置
    /// </summary>
    private void SetCurSkillDetailContent()
    {
        // The slot's current skill and quality come from the hero skill arrays at the selected
        // slot index. They become the previous pair that a new roll is compared against.
        m_uPreResearchSkillName = SCR_HeroMainSkill.f_instance.f_arrSkillIdentifierName[SCR_HeroMainSkill.f_instance.f_uGetCurSkillIndex];
        m_uPreResearchSkillQualityName = SCR_HeroMainSkill.f_instance.f_arrSkillQualityName[SCR_HeroMainSkill.f_instance.f_uGetCurSkillIndex];
        // The current panel is filled only when both names are set and each exists in its config;
        // otherwise it keeps what the prefab shows.
        if (m_uPreResearchSkillName != "" && m_uPreResearchSkillQualityName != "" && CSHeroSkillRandomLibraryCfg.GetKeys().Contains(m_uPreResearchSkillName) && CSHeroSkillQualityRandomLibraryCfg.GetKeys().Contains(m_uPreResearchSkillQualityName))
        {
            string uSkillImg = CSHeroSkillRandomLibraryCfg.GetData(m_uPreResearchSkillName).f_sSkillImg;
            string uSkillDescription = CSHeroSkillRandomLibraryCfg.GetData(m_uPreResearchSkillName).f_sSkillDescription;

            string uSkillQuality = CSHeroSkillQualityRandomLibraryCfg.GetData(m_uPreResearchSkillQualityName).f_sSkillQualityImg;

            m_CurSkillName.text = m_uPreResearchSkillName;
            m_spriteCurImg.spriteName = uSkillImg;
            m_CurSkillText.text = uSkillDescription;

            m_spriteCurSkillQuality.spriteName = uSkillQuality;
        }

        _goDiamondFreeObj.SetActive(false);

    }

    /// <summary>
    /// 设置钻石表现状态
    /// </summary>
    public void SetDiamondState()
    {
        // The cost is looked up for the next research, count plus one; after 2 researches, for
        // example, the entry for 3 is used. A cost of 0 swaps the diamond icon for the free
        // marker.
        if (CSSkillResearchExpenseDiamondCfg.GetKeys().Contains(CSHeroSkillData.ms_SkillResearchCount + 1))
        {
            int diamondCount = CSSkillResearchExpenseDiamondCfg.GetData(CSHeroSkillData.ms_SkillResearchCount + 1).f_uSkillDiamondCount;

            m_DiamondCountText.text = diamondCount.ToString();

            _goDiamondSpriteObj.SetActive(diamondCount == 0 ? false : true);

            _goDiamondFreeObj.SetActive(diamondCount == 0 ? true : false);

        }
        else
        {
            // With no entry for the next count, only the label changes; the diamond and free
            // objects keep their last state.
            m_DiamondCountText.text = ("VIp不足").ToString();
        }

    }

    /// <summary>
    /// 点击研究新技能按钮
    /// </summary>
    private void SkillResearch(GameObject go)
    {
        // The count is raised locally before the record request is sent, so the recorded value
        // includes this research.
        CSHeroSkillData.ms_SkillResearchCount += 1;
        CSHeroSkillData.SendToRecordSkillResearChCount();
    }

    /// <summary>
    /// 随机最新的技能
    /// </summary>
    public void ReturnBeginResearch()
    {
       

        // The quality is rolled first because the quality image read below uses
        // m_uCurResearchSkillQualityName.
        SkillQualityResearch();

        // Unity's integer Random.Range excludes the upper bound, so the roll is 1 to 99. Each
        // skill's stage is a cumulative end value checked in the order GetKeys returns the keys.
        // With stages 30, 70 and 100, a roll of 42 passes the first and picks the second.
        int random = UnityEngine.Random.Range(1, 100);

        string SkillName = "";

        foreach (string keys in CSHeroSkillRandomLibraryCfg.GetKeys())
        {
            float SkillRandomEndValue = CSHeroSkillRandomLibraryCfg.GetData(keys).f_fRandomStage;

            if (random <= SkillRandomEndValue)
            {
                SkillName = keys;
                break;
            }
        }

        m_uCurResearchSkillName = SkillName;
        string keySkillName = SkillName;
        string uSkillImg = CSHeroSkillRandomLibraryCfg.GetData(keySkillName).f_sSkillImg;
        string uSkillDescription = CSHeroSkillRandomLibraryCfg.GetData(keySkillName).f_sSkillDescription;
        string uSkillQuality = CSHeroSkillQualityRandomLibraryCfg.GetData(m_uCurResearchSkillQualityName).f_sSkillQualityImg;

        SetShowNewSkillDetailContent(keySkillName, uSkillImg, uSkillDescription, uSkillQuality);

    }
    /// <summary>
    /// 随机最新的技能品质
    /// </summary>
    private void SkillQualityResearch()
    {
        // Uses the same cumulative-stage pick as the skill roll, over the quality library. The
        // result is only stored, for ReturnBeginResearch and confirmation to read.
        int randomQuality = UnityEngine.Random.Range(1, 100);

        string SkillQualityName = "";

        foreach (string keys in CSHeroSkillQualityRandomLibraryCfg.GetKeys())
        {
            float SkillQualityRandomEndValue = CSHeroSkillQualityRandomLibraryCfg.GetData(keys).f_fRandomStage;

            if (randomQuality <= SkillQualityRandomEndValue)
            {
                SkillQualityName = keys;
                break;
            }
        }

        m_uCurResearchSkillQualityName = SkillQualityName;

    }

    /// <summary>
    /// 设置新技能详细信息
    /// </summary>
    /// <param name="SkillName">技能名称</param>
    /// <param name="SkillImg">技能图标名称</param>
    /// <param name="SkillDescription">技能描述</param>
    /// <param name="SkillQualityImg">技能品质</param>
    private void SetShowNewSkillDetailContent(string SkillName, string SkillImg, string SkillDescription, string SkillQualityImg)
    {
        m_NewSkillName.text = SkillName;
        m_spriteNewImg.spriteName = SkillImg;
        m_NewSkillText.text = SkillDescription;

        m_spriteNewSkillQuality.spriteName = SkillQualityImg;

        // The confirm button appears only after a roll has filled the new panel.
        _goEnsureBtn.SetActive(true);
    }

    /// <summary>
    /// 设置当前技能详细信息
    /// </summary>
    private void SetShowCurSkillDetailContent(string SkillName,string SkillImg,string SkillDescription, string SkillQualityImg)
    {
        m_CurSkillName.text = SkillName;
        m_spriteCurImg.spriteName = SkillImg;
        m_CurSkillText.text = SkillDescription;
        m_spriteCurSkillQuality.spriteName = SkillQualityImg;

        // Accepted values become the previous pair used by the duplicate check.
        m_uPreResearchSkillName = m_uCurResearchSkillName;
        m_uPreResearchSkillQualityName = m_uCurResearchSkillQualityName;
    }

    /// <summary>
    /// 确认接受新洗出的技能
    /// </summary>
    private void EnsureReceiveSkill(GameObject go)
    {
        
        // This check runs first. A roll matching the slot's skill and quality shows a message and
        // keeps the window open. When the slot is empty and nothing was rolled, both pairs are
        // empty and this branch is taken too.
        if (m_uCurResearchSkillName == m_uPreResearchSkillName && m_uCurResearchSkillQualityName == m_uPreResearchSkillQualityName)
        {
            CSShowWaveLabel.ShowWaveLabel("已拥有该品质技能", Vector3.zero, false, 1.0f);
            return;
        }

        // This is reached only when the previous pair is not also empty; then nothing is sent and
        // the window closes.
        if (m_uCurResearchSkillName == "" && m_uCurResearchSkillQualityName == "")
        {
            CSShowWaveLabel.ShowWaveLabel("此次未研究新技能", Vector3.zero, false, 1.0f);

            SCR_HeroMainSkill.f_instance.f_goSkillDetailWndlst.Clear();
            Destroy(gameObject);
            SCR_HeroMainMgr.f_instance.ShowOrHideModel();

            return;
        }

        string keySkillName = m_uCurResearchSkillName;
        string uSkillImg = CSHeroSkillRandomLibraryCfg.GetData(keySkillName).f_sSkillImg;
        string uSkillDescription = CSHeroSkillRandomLibraryCfg.GetData(keySkillName).f_sSkillDescription;
        string uSkillQuality = CSHeroSkillQualityRandomLibraryCfg.GetData(m_uCurResearchSkillQualityName).f_sSkillQualityImg;

        SetShowCurSkillDetailContent(keySkillName, uSkillImg, uSkillDescription, uSkillQuality);

        //将数据传入服务器
        string HeroName = SCR_HeroMainMgr.f_instance.f_sHeroName + (SCR_HeroMainSkill.f_instance.f_uGetCurSkillIndex + 1);

        string SkillName = m_uCurResearchSkillName;

        string SkillQuality = m_uCurResearchSkillQualityName;

        // Newly accepted skills are always sent at level 1.
        int SkillLevel = 1;

       
        CSHeroSkillData.SendToReceiveSkillDetailData(HeroName, SkillName, SkillQuality, SkillLevel);


        // Clearing the list, destroying this window and restoring the hero model is the same close
        // sequence used by ExitResearchWindow and the empty-research case.
        SCR_HeroMainSkill.f_instance.f_goSkillDetailWndlst.Clear();

        Destroy(gameObject);

        SCR_HeroMainMgr.f_instance.ShowOrHideModel();

        
    }



    /// <summary>
    /// 退出研究窗口
    /// </summary>
    private void ExitResearchWindow(GameObject go)
    {
        SCR_HeroMainSkill.f_instance.f_goSkillDetailWndlst.Clear();
        Destroy(gameObject);
        SCR_HeroMainMgr.f_instance.ShowOrHideModel();
    }

    public static SCR_ShowSkillDetailWndMgr f_instance
    {
        get { return ms_instance; }
    }
}
