/*
 * Handles the battle pause button. It hides itself in Awake and appears when SCR_Dll2Unity raises
 * its battle-start event. A click opens the PauseGame prefab under the main-line root, destroys
 * any wave labels and calls SetTimeScale(0). The handler is added to the static event in Awake and
 * removed in OnDestroy.
 */
using UnityEngine;
using GameLogic;
using GameLogic.InitData;
using GameLogic.Common;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.PVP;

public class SCR_CloseGameBtn : MonoBehaviour
{

    void Awake()
    {
        SCR_Dll2Unity.OnBattleStartEvent += SetCloseGameBtnActive;
        gameObject.SetActive(false);
    }

    void SetCloseGameBtnActive()
    {
        gameObject.SetActive(true);
    }

    void OnClick()
    {
        // Clicks do nothing during the PVP pre-start phase or once the battle is over, so the
        // pause panel opens only mid-battle.
        if (CSPVPMgr.ms_bPVPStartPre == true)
        {
            return;
        }

        if (CSBattleMgr.f_instance.f_bGameOver == true)
        {
            return;
        }

        GameObject goPause = CSPrefabMgr.CreateGameObject("PauseGame");
        goPause.transform.parent = SCR_MainLineRoot.GetTransformParent();
        goPause.transform.localPosition = Vector3.zero;
        goPause.transform.localScale = Vector3.one;

        // 如果波数文本存在那么销毁它们

        System.Collections.Generic.List<GameObject> listWave = CSShowWaveLabelMgr.f_lstWaveObj;
        if (listWave != null && listWave.Count > 0)
        {
            for (int i = 0; i < listWave.Count; i++)
            {
                Destroy(CSShowWaveLabelMgr.f_lstWaveObj[i]);
            }
            // The shared list is cleared after its objects are destroyed, so it keeps no
            // references to destroyed labels.
            CSShowWaveLabelMgr.f_lstWaveObj.Clear();
        }

        SCR_GameMain.SetTimeScale(0);
    }

    void OnDestroy()
    {
        SCR_Dll2Unity.OnBattleStartEvent -= SetCloseGameBtnActive;
    }
}
