/*
 * Drives a levelled HP slider with an opening fill animation. SetHpSliderPos parents the bar,
 * empties it and refills it in 0.01 steps on a repeating invoke. Depending on the field,
 * InvokeDoBlood runs either at once or after the fill, and for a non-player bar it ends the
 * battle-start sequence. SetHpValue then shows the current ratio and level.
 */
using UnityEngine;

public class SCR_MonsterHP : MonoBehaviour
{
    public UILabel _labelText;
    
    public UISprite _foreground;
    public UISprite _background;
    public UILabel _HPLabel;
    private UISlider m_HpUISlider;
    private int m_uCurLevel = -1;
    private float m_fWidth;
    private float m_fHeight;
    private float m_fBloodTime;
    private bool m_bIsPlayer;
    void Awake()
    {
        m_HpUISlider = gameObject.GetComponent<UISlider>();
        m_fWidth = m_HpUISlider.foregroundWidget.width;
        m_fHeight = m_HpUISlider.foregroundWidget.height;

        // The step interval is a hundredth of the configured fill time, since 100 steps of 0.01
        // fill the bar: a 2 s setting gives one step every 0.02 s.
        m_fBloodTime = GameLogic.Framework.I_Unity2Dll.RetBattleValueCfgFloatNum("战场开场血条涨满时间") * 0.01f;
        if (GameLogic.Scene.BattleScene.CSBattleMgr.ms_bShowEnemyInfo)
        {
            if (_labelText != null)
            {
                _labelText.gameObject.SetActive(true);
            }
        }
        else
        {
            if (_labelText != null)
            {
                _labelText.gameObject.SetActive(false);
            }
        }
    }

    public void SetHpValue(bool bIsPlayer, float fCurLevelHP, float fCurLevelMaxHP, int uCurLevel, bool bIsMonsterLevel = true)
    {
        // m_uCurLevel starts at -1, so the first call always runs ChangeSprite; later calls run it
        // only when the level changes.
        if (m_uCurLevel != uCurLevel)
        {

            m_uCurLevel = uCurLevel;
            ChangeSprite();
            
        }
        _HPLabel.text = uCurLevel.ToString();

        m_HpUISlider.value = fCurLevelHP / fCurLevelMaxHP;
        if (GameLogic.Scene.BattleScene.CSBattleMgr.ms_bShowEnemyInfo && _labelText != null)
        {
            _labelText.text = fCurLevelHP + "/" + fCurLevelMaxHP;
        }
    }

    public void SetHpSliderPos(Transform transParent, bool bIsPlayer)
    {
        transform.parent = transParent;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        m_bIsPlayer = bIsPlayer;
        m_HpUISlider.value = 0;
        // On fields whose id contains "threeMinutes", the hand-off waits for the fill to finish
        // plus 0.5 s; elsewhere it happens at once, while the fill is still running.
        if (!GameLogic.Scene.CSSceneMgr.f_sCurFieldId.Contains("threeMinutes"))         //除3分钟城战外，出生换血
        {
            InvokeDoBlood();
        }
        InvokeRepeating("DoBlood", 0.01f, m_fBloodTime);

    }

    void DoBlood()
    {
        m_HpUISlider.value += 0.01f;
        if (m_HpUISlider.value >= 1.0f)
        {
            m_HpUISlider.value = 1.0f;
            CancelInvoke("DoBlood");
            if (GameLogic.Scene.CSSceneMgr.f_sCurFieldId.Contains("threeMinutes"))      //3分钟城战位置初始在中心，所以延迟0.5秒开始换血
            {
                Invoke("InvokeDoBlood", 0.5f);
            }
        }
    }

    void InvokeDoBlood()
    {
        if (!m_bIsPlayer)      //换一次血条即创建新血条
        {
            SCR_Demo2SceneObj.f_instance._scrBattleStartPre.DoEnd();
        }

    }
    
    public void EnemyFortHPBar()
    {
        _HPLabel.gameObject.SetActive(false);
    }
    void ChangeSprite()
    {
    }
}
