/*
 * Snaps a slider to three material-quality stops, 0, 0.5 and 1, for low, middle and high. Start
 * positions the slider from CSMultiLevelMatEffect's current material level. On release,
 * PressSlider rereads that level as the reference, and GetCurPart asks CSSystemSetting for a part
 * index based on drag direction and snaps the slider. When the level changes, it only updates
 * f_CurMaterialLevel and closes FPS auto-stat; nothing is saved here.
 */
using UnityEngine;

using GameLogic.Config.MultiLevelMatEffect;
using GameLogic.Settings;
using GameLogic.Scene.BattleScene;


public class SCR_MaterialLevelSelection : MonoBehaviour
{
    public GameObject _goThumb;
    /// <summary>
    /// Part count handed to GetTargetPart; only indices 0 to 2 map to a level.
    /// </summary>
    public int _goPart = 3;

    float m_fSaveValue = 0.0f;  // 读取的设定
    UISlider m_goSlider;

	// Use this for initialization
	void Start () {
	    m_goSlider = this.GetComponent<UISlider>();
        m_fSaveValue = GetMaterialSetValue();
        m_goSlider.value = m_fSaveValue;

        UIEventListener.Get(_goThumb).onPress = PressSlider;
	}

    void PressSlider(GameObject go, bool bIsPress)
    {
        if (bIsPress == false)
        {
            // The reference is refreshed from the live level on each release, so direction is
            // always measured against the current setting.
            m_fSaveValue = GetMaterialSetValue();
            float fCurValue = m_goSlider.value;
            float fTargetValue = 0;
            GetCurPart(fCurValue, out fTargetValue);
            m_goSlider.value = fTargetValue;
        }
    }

    void GetCurPart(float fCurValue, out float fTargetValue)
    {
        // For example, stored 0.0 and released at 0.7 gives fDis 0.7, so bIsLeft is false.
        float fDis = fCurValue - m_fSaveValue;
		bool bIsLeft = fDis < 0;

		int uPartIndex = CSSystemSetting.f_instance.GetTargetPart(fCurValue, bIsLeft, _goPart);

        EMaterialLevel eMaterialLevle = EMaterialLevel.eML_High;
        switch (uPartIndex)
        {
            case 2:
                eMaterialLevle = EMaterialLevel.eML_High;
                fTargetValue = 1.0f;
                break;
            case 1:
                eMaterialLevle = EMaterialLevel.eML_Middle;
                fTargetValue = 0.5f;
                break;
            case 0:
                eMaterialLevle = EMaterialLevel.eML_Low;
                fTargetValue = 0.0f;
                break;
            // An index outside 0 to 2 snaps the slider to 1.0 and keeps eML_High as the level.
            default:
                fTargetValue = 1.0f;
                break;
        }

        if (eMaterialLevle != CSMultiLevelMatEffect.f_CurMaterialLevel)
        {
            CSMultiLevelMatEffect.f_CurMaterialLevel = eMaterialLevle;

            CSStatFPS.CloseAutoStatFPS();
        }
    }

    float GetMaterialSetValue()
    {
        float fTargetValue = 0;
        // A level outside the three cases leaves the slider value at 0.
        switch (CSMultiLevelMatEffect.f_CurMaterialLevel)
        {
            case EMaterialLevel.eML_High:
                fTargetValue = 1.0f;
                break;
            case EMaterialLevel.eML_Middle:
                fTargetValue = 0.5f;
                break;
            case EMaterialLevel.eML_Low:
                fTargetValue = 0.0f;
                break;
        }
        return fTargetValue;
    }
}
