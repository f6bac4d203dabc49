/*
 * Snaps a slider to three effect-quality stops, 0, 0.5 and 1, for low, middle and high. Start
 * positions the slider from CSMultiLevelMatEffect's current level. On release, PressSlider rereads
 * that level as the reference, and GetCurPart asks CSSystemSetting for a part index based on drag
 * direction and snaps the slider. Only when the level actually changes does it store the new
 * level, save it and clear FPS auto-stat and loaded effect prefab data.
 */
using UnityEngine;

using GameLogic.Config.MultiLevelMatEffect;
using GameLogic.Settings;
using GameLogic.Scene.BattleScene;

public class SCR_EffectLevelSelection : MonoBehaviour
{
    public GameObject _goThumb;
    /// <summary>
    /// Part count handed to GetTargetPart; the switch in GetCurPart maps only indices 0 to 2.
    /// </summary>
    public int _goPart = 3;

    float m_fSaveValue = 0.0f;  // 读取的设定
    UISlider m_goSlider;

	// Use this for initialization
	void Start ()
    {
        m_goSlider = this.GetComponent<UISlider>();
        m_fSaveValue = GetEffectSetValue();
        m_goSlider.value = m_fSaveValue;

        UIEventListener.Get(_goThumb).onPress = PressSlider;
	}

    void PressSlider(GameObject go, bool bIsPress)
    {
        // Only the release snaps and applies the level; the press itself does nothing.
        if (bIsPress == false)
        {
            m_fSaveValue = GetEffectSetValue();
            float fCurValue = m_goSlider.value;
            float fTargetValue = 0;
            GetCurPart(fCurValue, out fTargetValue);
            m_goSlider.value = fTargetValue;
        }
    }

    void GetCurPart(float fCurValue, out float fTargetValue)
    {
        // Direction is measured against the current setting: stored 0.5 and released at 0.3 gives
        // fDis -0.2, so bIsLeft is true.
        float fDis = fCurValue - m_fSaveValue;
        bool bIsLeft = fDis < 0;

            int uPartIndex = CSSystemSetting.f_instance.GetTargetPart(fCurValue, bIsLeft, _goPart);

        EEffectComplexLevel eEffectComplexLevle = EEffectComplexLevel.eECL_Middle;
        switch (uPartIndex)
        {
            case 0:
                eEffectComplexLevle = EEffectComplexLevel.eECL_Low;
                fTargetValue = 0.0f;
                break;
            case 1:
                eEffectComplexLevle = EEffectComplexLevel.eECL_Middle;
                fTargetValue = 0.5f;
                break;
            case 2:
                eEffectComplexLevle = EEffectComplexLevel.eECL_High;
                fTargetValue = 1.0f;
                break;
            // An index outside 0 to 2 snaps the slider to 1.0 but leaves the level at eECL_Middle.
            default:
                fTargetValue = 1.0f;
                break;
        }

        // Nothing is saved or cleared when the snapped level equals the current one.
        if (eEffectComplexLevle != CSMultiLevelMatEffect.f_CurEffectComplexLevel)
        {
            CSMultiLevelMatEffect.f_CurEffectComplexLevel = eEffectComplexLevle;
            GameEngine.SaveData.CSSaveData.saveData("特效等级", (int)eEffectComplexLevle, "登录前数据");

            CSStatFPS.CloseAutoStatFPS();
            GameLogic.Config.CSPrefabCfg.ClearLoadedEffectPrefabData();
        }
    }

    float GetEffectSetValue()
    {
        float fTargetValue = 0;
        // A level outside the three cases leaves the slider value at 0.
        switch (CSMultiLevelMatEffect.f_CurEffectComplexLevel)
        {
            case EEffectComplexLevel.eECL_High:
                fTargetValue = 1.0f;
                break;
            case EEffectComplexLevel.eECL_Middle:
                fTargetValue = 0.5f;
                break;
            case EEffectComplexLevel.eECL_Low:
                fTargetValue = 0.0f;
                break;
        }
        return fTargetValue;
    }
}
