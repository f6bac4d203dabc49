/*
 * Keeps the fort upgrade button and its prompt in step with current magic, the upgrade cost and
 * the fort level. Level and cost arrive through static SCR_Dll2Unity events, while magic is pushed
 * in through f_uCurMP. Each of the three inputs re-runs RefreshFortIcon, so the display always
 * reflects the latest values together.
 */
using UnityEngine;

public class SCR_FortIconMgr : MonoBehaviour
{

    public UILabel _fortLevel;
    public UILabel _consumeValue;
    public UIButton _fortBtn;
    public GameObject _Prompt;

    private int m_uCurMP;
    private int m_uCurLevel;
    private int m_uMaxLevel;
    private int m_uConsumeValue;

    void Awake()
    {
        // Level and upgrade cost arrive through static events; these handlers are removed in
        // OnDestroy.
        SCR_Dll2Unity.RefreshFortLevelEvent += RefreshFortLevel;
        SCR_Dll2Unity.SetUpConsumeValueEvent += SetUpConsumeValue;

    }

    void OnDestroy()
    {
        SCR_Dll2Unity.RefreshFortLevelEvent -= RefreshFortLevel;
        SCR_Dll2Unity.SetUpConsumeValueEvent -= SetUpConsumeValue;
    }

    void RefreshFortLevel(int uCurLevel, int uMaxLevel)
    {
        m_uCurLevel = uCurLevel;
        m_uMaxLevel = uMaxLevel;

        _fortLevel.text = uCurLevel.ToString() + "级";

        RefreshFortIcon();
    }

    void SetUpConsumeValue(int uConsumeValue)
    {
        // 升级基地所需魔法数的设置
        _consumeValue.text = uConsumeValue.ToString();
        m_uConsumeValue = uConsumeValue;

        RefreshFortIcon();
    }

    public int f_uCurMP
    {
        get { return m_uCurMP; }
        set
        {
            m_uCurMP = value;

            RefreshFortIcon();
        }
    }

    void RefreshFortIcon()
    {
        // 更新基地图标的状态
        if (m_uCurMP >= m_uConsumeValue)
        {
            if (_fortBtn)
                _fortBtn.isEnabled = true;

            if (_Prompt)
                _Prompt.SetActive(true);
        }
        else
        {
            if (_fortBtn)
                _fortBtn.isEnabled = false;

            if (_Prompt)
                _Prompt.SetActive(false);
        }

        // At or past the top level the prompt is hidden even with enough magic, but the button's
        // enabled state is left as set above.
        if (_Prompt && m_uCurLevel >= m_uMaxLevel)
        {
            _Prompt.SetActive(false);
        }
    }

}
