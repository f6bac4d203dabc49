/*
 * Shows the enemy fort's sprite, level and upgrade countdown on a widget just in front of the
 * enemy fort, kept facing the camera. Init does nothing else for fields whose id contains
 * "FightGoldHill". Otherwise it places the object, spawns the display prefab, finds its three
 * child widgets and fills the sprite and level from CSFortLevelCfg. DoUpgrade makes Update fill
 * the countdown sprite to 1 over the given seconds. EnemyFortUpgradeFinish refreshes the sprite
 * and level.
 */
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Scene.BattleScene;
using UnityEngine;
using GameLogic.Framework;
using GameLogic.Scene;

public class SCR_EnemyFortShowMgr : MonoBehaviour
{
    public static SCR_EnemyFortShowMgr f_instance;
    private UISprite m_EnemyFortSprite;
    private UILabel m_EnemyFortLevel;
    private UISprite m_CountDownSprite;

    private Transform m_transCamera;
    private Vector3 m_vecEnemyFortPos;
    private float m_fCurFortLevel;
    private string m_sNormalSprite;
    private bool m_bIsStartUpgrade;
    private float m_fUpgradeSpeed;

    void Start()
    {
        f_instance = this;
    }

    public void Init()
    {
        m_transCamera = Camera.main.transform;
        m_vecEnemyFortPos = CSBattleMgr.f_instance.f_vec3EnemyFortPos;

        string sCurFieldId = CSSceneMgr.f_sCurFieldId;
        if (!sCurFieldId.Contains("FightGoldHill"))
        {
            Create();
            SetValue();
        }
    }

    /// <summary>
    /// create
    /// </summary>
    private void Create()
    {
        //节点朝向摄像机
        transform.rotation = m_transCamera.rotation;
        // Sits 1 unit toward negative z from the enemy fort, at the same x and y.
        transform.position = new Vector3(m_vecEnemyFortPos.x , m_vecEnemyFortPos.y , m_vecEnemyFortPos.z - 1f);

        GameObject goEnemyFortLevelShow = CSPrefabMgr.CreateGameObject("EnemyFortLevelShow");
        goEnemyFortLevelShow.transform.parent = transform;
        // The prefab is shown at three times its size.
        goEnemyFortLevelShow.transform.localScale = Vector3.one * 3;
        goEnemyFortLevelShow.transform.localPosition = Vector3.zero;

        //查找组件gameobject
        GameObject goSprite = goEnemyFortLevelShow.transform.FindChild("EnemyFortSprite").gameObject;
        GameObject goLevel = goEnemyFortLevelShow.transform.FindChild("EnemyFortLevel").gameObject;
        GameObject goCountDown = goEnemyFortLevelShow.transform.FindChild("CountDownSprite").gameObject;
        //查找组件uiwidget
        m_EnemyFortSprite = goSprite != null ? goSprite.GetComponent<UISprite>() : null;
        m_EnemyFortLevel = goLevel != null ? goLevel.GetComponent<UILabel>() : null;
        m_CountDownSprite = goCountDown != null ? goCountDown.GetComponent<UISprite>() : null;
    }

    

    void Update()
    {
        if (m_bIsStartUpgrade)
        {
            // With fTime 4 the speed is 0.25 per second, so the fill rises from 0 to 1 in about 4
            // s. Once fillAmount is no longer below 1, the next frame stops the countdown and
            // resets the fill to 0.
            if (m_CountDownSprite.fillAmount < 1f && m_CountDownSprite.fillAmount >= 0f)
            {
                m_CountDownSprite.fillAmount += m_fUpgradeSpeed * Time.deltaTime;
            }
            else
            {
                m_bIsStartUpgrade = false;
                m_CountDownSprite.fillAmount = 0f;
            }
        }

        // m_transCamera is null until Init, so the object does not turn before then.
        if (transform != null && m_transCamera != null && transform.rotation != m_transCamera.rotation)
        {
            transform.rotation = m_transCamera.rotation;
        }
    }

    public void DoUpgrade(float fTime)
    {
        // The speed is the inverse of the duration; an fTime of 0 gives infinite speed, so the
        // fill jumps in one frame and resets on the next.
        m_fUpgradeSpeed = 1f / fTime;
        m_bIsStartUpgrade = true;
    }

    public void EnemyFortUpgradeFinish()
    {
        SetValue();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void SetValue()
    {
        // If the enemy team or fort is missing, the last level and sprite name are kept; on the
        // first call these are 0 and null.
        if(CSBattleMgr.f_instance.f_enemyTeam != null && CSBattleMgr.f_instance.f_enemyTeam.f_fort != null)
        {
            m_fCurFortLevel = CSBattleMgr.f_instance.f_enemyTeam.f_fort.f_fFortLevel;
            m_sNormalSprite = GameLogic.Config.CSFortLevelCfg.GetData(m_fCurFortLevel).f_sNormalSprite;
        }
        
        if (m_EnemyFortSprite != null)
        {
            m_EnemyFortSprite.spriteName = m_sNormalSprite;
        }

        if (m_EnemyFortLevel != null)
        {
            // The level is a float, so a level of 3 prints as "LV:3".
            m_EnemyFortLevel.text = "LV:" + m_fCurFortLevel;
        }
    }
}
