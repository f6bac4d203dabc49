/*
 * Runs the pre-battle intro. BattleStartAni shows the mask and spawns the player and enemy
 * portraits under their anchors, adding names in PVP. It loads the enemy half-body texture and
 * icon from the field config, plays the enter animations and spawns the UIBattleStart object.
 * DoHide later hides the mask. For fields whose open style is "舞台" it plays the exit animations
 * and waits their length plus 0.1 s before removing the portraits and showing the HP bars;
 * otherwise it removes them at once and shows the bars only outside PVP. DoEnd clears the start
 * tips and allows auto fight.
 */
using UnityEngine;

using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.PVP;

/// <summary>
/// 战场开始前的效果
/// </summary>
public class SCR_BattleStartPre : MonoBehaviour
{
    public GameObject _goPlayerIcon;            //玩家的头像小图
    public GameObject _goEnemyIcon;             //敌人的头像小图
    public GameObject _goBackground;            //遮罩
    public Transform _transPlayer;              //玩家图标大图
    public Transform _transEnemy;               //敌人图标大图
    public Transform _transPlayerHp;            //玩家的hp
    public Transform _transEnemyHp;             //敌人的hp
    /// <summary>
    /// Becomes true as soon as DoHide starts, not when the exit animations finish.
    /// </summary>
    public bool m_bBattleStartAniEnd = false;

    private GameObject m_goPlayerBigIcon;
    private GameObject m_goEnemyBigIcon;
    private Animation m_aniPlayer;
    private Animation m_aniEnemy;
    private static SCR_BattleStartPre ms_instance;
    private string m_sFieldName;

    void Awake()
    {
        ms_instance = this;

        m_bBattleStartAniEnd = false;
        // The small icons stay hidden until DoBlood shows them.
        _goPlayerIcon.SetActive(false);
        _goEnemyIcon.SetActive(false);
    }

    /// <summary>
    /// 设置敌人的头像小图
    /// </summary>
    /// <param name="sFieldName"></param>
    public void SetEnemyIcon(string sFieldName)
    {
        m_sFieldName = sFieldName;
        _goEnemyIcon.GetComponent<UISprite>().spriteName = CSBattlefieldSceneCfg.GetData(sFieldName).f_sEnemyBattleIcon;
    }

    /// <summary>
    /// 开局动画
    /// </summary>
    /// <param name="sFieldName"></param>
    public void BattleStartAni(string sFieldName, bool bIsPVP = false)
    {
        // Stored for the config lookups in ShowCharacter and DoHide, so it must be set before
        // DoHide runs.
        m_sFieldName = sFieldName;
        //display plotbackground
        _goBackground.SetActive(true);
        ShowCharacter(bIsPVP);
    }

    /// <summary>
    /// 展现话框的动画
    /// </summary>
    private void ShowCharacter(bool bIsPVP = false)
    {
        //获取玩家和敌人的大图标
        m_goPlayerBigIcon = CSPrefabMgr.CreateGameObject("PlayerBigIcon");
        m_goPlayerBigIcon.transform.parent = _transPlayer;
        m_goPlayerBigIcon.transform.localPosition = Vector3.zero;
        m_goPlayerBigIcon.transform.localScale = Vector3.one;
        m_aniPlayer = m_goPlayerBigIcon.GetComponent<Animation>();

        m_goEnemyBigIcon = CSPrefabMgr.CreateGameObject("EnemyBigIcon");
        m_goEnemyBigIcon.transform.parent = _transEnemy;
        m_goEnemyBigIcon.transform.localPosition =Vector3.zero;
        m_goEnemyBigIcon.transform.localScale = Vector3.one;
        m_aniEnemy = m_goEnemyBigIcon.GetComponent<Animation>();

        if (bIsPVP)
        {
            m_goPlayerBigIcon.GetComponentInChildren<UILabel>().text = CSPVPMgr.ms_sSelfName;
            m_goEnemyBigIcon.GetComponentInChildren<UILabel>().text = CSPVPMgr.ms_sEnemyName;
        }

        // The texture path is built from the field's enemy picture name; if nothing exists there,
        // Resources.Load returns null and the portrait has no texture.
        string sPicPath = "Textures/NGUIBigIcon/HalfCharacter/" + CSBattlefieldSceneCfg.GetData(m_sFieldName).f_sEnemyBattlePic;
        Texture pic = Resources.Load(sPicPath, typeof(Texture)) as Texture;
        m_goEnemyBigIcon.GetComponent<UITexture>().mainTexture = pic;
        // The small enemy icon is also set here, so SetEnemyIcon is not needed before
        // BattleStartAni.
        _goEnemyIcon.GetComponent<UISprite>().spriteName = CSBattlefieldSceneCfg.GetData(m_sFieldName).f_sEnemyBattleIcon;

        m_aniPlayer.Play("PlayerEnter");
        m_aniEnemy.Play("EnemyEnter");

        // The battle start object is created in the same call that starts the enter animations,
        // and it receives the PVP flag.
        ShowBattleStart(bIsPVP);
    }

    /// <summary>
    /// 展现battle start
    /// </summary>
    private void ShowBattleStart(bool bIsPVP = false)
    {
        GameObject buildingInfo = CSPrefabMgr.CreateGameObject("UIBattleStart");
        buildingInfo.transform.parent = transform;
        buildingInfo.transform.localPosition = Vector3.zero;
        buildingInfo.transform.localScale = Vector3.one;

        SCR_BattleStart sCR_BattleStart = buildingInfo.GetComponent<SCR_BattleStart>();
        sCR_BattleStart.f_bIsPVP = bIsPVP;
    }

    /// <summary>
    /// 隐藏开局动画
    /// </summary>
    public void DoHide(bool bIsPVP = false)
    {
        _goBackground.SetActive(false);
        m_bBattleStartAniEnd = true;

        if (GameLogic.Config.CSBattlefieldSceneCfg.GetData(m_sFieldName).f_sOpenStyle == "舞台")
        {
            m_aniPlayer.Play("PlayerOut");
            m_aniEnemy.Play("EnemyOut");
            // Only the player clip length sets the delay; a 1.2 s "PlayerOut" clip schedules
            // InvokeFlyEnd at 1.3 s.
            float fAniTime = m_aniPlayer["PlayerOut"].clip.length + 0.1f;
            // Invoke uses the method name as a string, so renaming InvokeFlyEnd breaks this call
            // without a compile error.
            Invoke("InvokeFlyEnd", fAniTime);
        }
        else
        {
            // In PVP this path skips DoBlood.
            FlyEnd(bIsPVP);
        }
    }
    

    /// <summary>
    /// 退场动画结束0.1s后调用
    /// </summary>
    private void InvokeFlyEnd()
    {
        Destroy(m_goPlayerBigIcon);
        Destroy(m_goEnemyBigIcon);

        // InvokeFlyEnd takes no PVP flag, so on stage-style fields the HP bars are shown in PVP
        // too.
        DoBlood();
    }

    /// <summary>
    /// 飞机动画结束
    /// </summary>
    private void FlyEnd(bool bIsPVP = false)
    {
        Destroy(m_goPlayerBigIcon);
        Destroy(m_goEnemyBigIcon);

        if (!bIsPVP)
        {
            DoBlood();
        }
    }

    /// <summary>
    /// 展现血条
    /// </summary>
    public void DoBlood()
    {
        _goPlayerIcon.SetActive(true);
        _goEnemyIcon.SetActive(true);

        // Relies on SCR_HpBarMgr having created both HP bar objects; each bar is activated and
        // anchored to its slot, with true passed for the player bar and false for the enemy bar.
        GameObject goHpBar = SCR_HpBarMgr.ms_goPlayerHP;
        goHpBar.SetActive(true);
        goHpBar.GetComponent<SCR_MonsterHP>().SetHpSliderPos(_transPlayerHp, true);
        goHpBar = SCR_HpBarMgr.ms_goMonsterHP;
        goHpBar.SetActive(true);
        goHpBar.GetComponent<SCR_MonsterHP>().SetHpSliderPos(_transEnemyHp, false);
    }

    /// <summary>
    /// 开局结束
    /// </summary>
    public void DoEnd()
    {
        I_Unity2Dll.DestroyBattleStartTips();
        // Auto fight is allowed only once the intro has ended.
        SCR_AutoFishFightBtn.ms_bCanAutoFight = true;
    }

    public static SCR_BattleStartPre f_instance
    {
        get { return ms_instance; }
    }
}
