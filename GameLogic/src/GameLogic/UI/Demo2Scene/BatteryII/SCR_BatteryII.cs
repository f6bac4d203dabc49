/*
 * Drives the battery meter in the battle UI and the drag-to-place flow for a battery soldier.
 * ShowBattery fills up to three sprites from a battery count and a percent. When the count rises,
 * it plays an effect and raises the use tip, and it may start a one-time guide. UseBatteryII
 * spawns a preview model and freezes time. Update then moves the model to the floor point under
 * the mouse until release, when BatteryCreateSoldier recruits the soldier at the last stored
 * point; a press over UI cancels instead. The static instance is set in Awake and cleared in
 * OnDestroy.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene;
using GameLogic.Config;
using GameLogic.Scene;
using GameLogic.Framework;
using GameLogic.Guide;
using GameLogic.Common;
using GameLogic.Scene.BattleScene.RefreshSoldiers.PlayerRefreshSoldiers;

namespace GameLogic.UI.Demo2Scene.BatteryII
{
    public class SCR_BatteryII : MonoBehaviour 
    {
        public UISprite[]               _BatteryPercent;
        public GameObject               _goUseBatteryTip;
        public GameObject               _goShowTip;     //显示提示按钮
        public GameObject               _goTip;         //提示文字
   
        /// <summary>
        /// Set by the most recent Awake and read by other classes through f_Instance; OnDestroy
        /// sets it back to null.
        /// </summary>
        static SCR_BatteryII            ms_Instance;

        int                             m_uCurBatteryNum;
        /// <summary>
        /// Count from the previous ShowBattery call; only a rise against it plays the full-battery
        /// effect and raises the tip.
        /// </summary>
        int                             m_uPreBatteryNum;
        /// <summary>
        /// Read from config in Start; Update subtracts it from the x of each floor hit.
        /// </summary>
        float                           m_fModelUpDis;
        bool                            m_bUsing;
        bool                            m_bCanBatteryGuide = true;
        bool                            m_bSetTipPos;   //设置tip的位置     使用刷新时保持battle3的位置不变
        string                          m_sBatterySoldier;
        string                          m_sTipText;
        UILabel                         m_labelTip;
        Vector3                         m_vecSoldierPos;
        GameObject                      m_goSoldier;
        public static SCR_BatteryII     f_Instance
        {
            get { return ms_Instance; }
        }

        void Awake()
        {
            ms_Instance = this;
            m_sBatterySoldier = "";
            m_bUsing = false;
            // Vector3.one is the reset value for the drop point; CancelUseBattery(true) restores
            // it.
            m_vecSoldierPos = Vector3.one;
            // onPress passes true on press and false on release, so the tip text shows only while
            // the button is held.
            UIEventListener.Get(_goShowTip).onPress = ShowTip;
        }

        //点击显示提示
        void ShowTip(GameObject go, bool state)
        {
            //防止重复设置
            if (_goTip.activeSelf != state)
            {
                _goTip.SetActive(state);
            }
        }

        void Start()
        {
            // Hiding the object here does not stop the rest of Start, so the config reads below
            // still run.
            if (!CSActionOpen.IsOpenAction("电池", false)
                || CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_sFieldType == "玩法"
               )
            {
                gameObject.SetActive(false);
            }

            m_fModelUpDis = CSBattleValueCfg.GetData("电池兵模型上移").f_fNum;
            m_labelTip = _goTip.GetComponent<UILabel>();
            m_sTipText = CSBattleStrValueCfg.GetData("电池Tip").Value;
            // Progress reads 0 out of 100 until the first ShowBattery call.
            m_labelTip.text = m_sTipText + " 进度 " + 0 + " / 100";
        }


        /// <summary>
        /// 展示电池
        /// </summary>
        /// <param name="uBatteryNum">电池个数</param>
        /// <param name="fBatteryPercent">电池百分比</param>
        /// <param name="bShowUseBatteryTip">显示使用电池兵tip 在宫廷看到battle3.1.4</param>
        public void ShowBattery(int uBatteryNum, float fBatteryPercent, bool bShowUseBatteryTip)
        {
            m_uCurBatteryNum = uBatteryNum;
            // Clears all three sprites, fills the whole batteries, then sets the partial one.
            // Example: uBatteryNum 1 with fBatteryPercent 40 gives fills 1, 0.4 and 0.
            // _BatteryPercent needs three entries, and uBatteryNum must lie in 0 to 3.
            for (int i = 0; i < 3; i++)
                _BatteryPercent[i].fillAmount = 0;
            for (int j = 0; j < uBatteryNum; j++)
                _BatteryPercent[j].fillAmount = 1.0f;
            // With three batteries there is no next slot, so no partial fill is set; the percent
            // is on a 0–100 scale and is divided down to the 0–1 fillAmount.
            if (uBatteryNum != 3)
                _BatteryPercent[uBatteryNum].fillAmount = fBatteryPercent / 100;

            //设置battle3的提示
            if(m_labelTip != null)
            {
                // The cast truncates, so 99.9 shows as 99.
                m_labelTip.text = m_sTipText + " 进度 " + (int)fBatteryPercent + " / 100";
            }

            //电池增加时播放特效
            if (uBatteryNum > 0 && uBatteryNum > m_uPreBatteryNum)
            {
                PlayBatteryFullFx(_BatteryPercent[uBatteryNum - 1].transform);

                //出现使用电池tip
                if (SCR_ArmsBtnMgr.InstancePlayer != null)
                {
                    //宫廷有其他引导 不呼吸
                    SCR_ArmsBtnMgr.InstancePlayer.ArmsBreathOrStop(!CSSceneMgr.f_bPVPRefreshStyle);
                    // Under the PVP refresh style the arms stop breathing and the tip stays
                    // hidden.
                    if (_goUseBatteryTip.activeSelf == false && !CSSceneMgr.f_bPVPRefreshStyle)
                    {
                        _goUseBatteryTip.gameObject.SetActive(true);
                    }
                } 
            }

            // Stored after the comparison so the next call compares against this one.
            m_uPreBatteryNum = uBatteryNum;

            // Runs once per instance, on the first call that sees any arms buttons. It shifts the
            // tip right by 120 per button, so three buttons move it 360.
            if(SCR_ArmsBtnMgr.InstancePlayer != null && SCR_ArmsBtnMgr.InstancePlayer.f_ArmsCount != 0 && m_bSetTipPos == false)
            {
                m_bSetTipPos = true;
                _goUseBatteryTip.transform.localPosition += Vector3.right * 120 * SCR_ArmsBtnMgr.InstancePlayer.f_ArmsCount;
            }

            if (CanBatteryGuide())
            {
                SCR_GuideMgr.SetCutGuide("电池");
                // A zero delay still defers the guide past this call, and BatteryIIGuide re-checks
                // that the battery guide is still the current one.
                Invoke("BatteryIIGuide", 0);
            }
        }

        void BatteryIIGuide()
        {
            if (SCR_GuideMgr.m_sCurGuide == "电池")
            {
                I_Unity2Dll.ShowCommunicationWnd("电池1");
                SCR_GameMain.SetTimeScale(0.0f);
                SCR_ArmsBtnMgr.InstancePlayer.SetCanRefreshSoldier(true);
            }
        }

        /// <summary>
        /// True only when the guide flag is set, the team has 180 MP, the team can use the battery,
        /// the current field index is exactly one past the battery's opening field, and the guide
        /// is not finished. Example: opening index 5 with current index 6 gives true, and 7 gives
        /// false. int.Parse throws if an index is not a whole number.
        /// </summary>
        bool CanBatteryGuide()
        {
            if (m_bCanBatteryGuide == false)
            {
                return false;
            }
            if (!CSBattleMgr.f_instance.IsHaveEnoughMP(180))
            {
                return false;
            }
            if (!CSBattleMgr.f_instance.f_playerTeam.CanUseBatteryII())
            {
                return false;
            }
            string sOpenField = CSActionOpenCfg.GetData("电池").f_sOpenCondition;
            int uPerBatteryIIField = int.Parse(CSBattlefieldSceneCfg.GetData(sOpenField).f_sFieldIndex);
            int uCurField = int.Parse(CSBattlefieldSceneCfg.GetData(CSSceneMgr.f_sCurFieldId).f_sFieldIndex);
            if (uCurField - uPerBatteryIIField == 1 && !I_Unity2Dll.CheckFinished("电池"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// With bCancelUse false, the chosen soldier and drop point are kept, which the release
        /// path needs so that BatteryCreateSoldier can still use them.
        /// </summary>
        void CancelUseBattery(bool bCancelUse)
        {
            m_bUsing = false;
            if (m_goSoldier != null)
                Destroy(m_goSoldier);
            if (bCancelUse == true)
            {
                m_vecSoldierPos = Vector3.one;
                m_sBatterySoldier = "";
            }
            CSBattleMgr.f_instance.f_playerTeam.SetBatteryState(false);
        }
    
        /// <summary>
        /// Recruits the stored soldier at vecPos. It then keeps the arms breathing and the tip
        /// shown only while batteries remain; the tip is left alone under the PVP refresh style.
        /// </summary>
        void BatteryCreateSoldier(Vector3 vecPos)
        {
            CSBattleMgr.f_instance.f_playerTeam.CreateSoldierSetBatteryPercent();
  
            CSParabolicRefreshSoldiers.RecruitSoldiersAndUseMP(m_sBatterySoldier, Vector3.zero, true, true, false, false, 0, vecPos);
            if (SCR_ArmsBtnMgr.InstancePlayer != null)
            {
                //出现使用电池tip
                bool bShowBreath = m_uCurBatteryNum > 0;
                SCR_ArmsBtnMgr.InstancePlayer.ArmsBreathOrStop(bShowBreath);
                //消失使用电池tip
                if (_goUseBatteryTip.activeSelf == !bShowBreath && !CSSceneMgr.f_bPVPRefreshStyle)
                {
                    _goUseBatteryTip.gameObject.SetActive(bShowBreath);
                }
            }
        }

        void Update()
        {
            if (m_bUsing == false)
                return;

            // A press landing on any NGUI collider cancels placement completely.
            if (UICamera.lastHit.collider != null)
            {
                CancelUseBattery(true);
                return;
            }

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // On release the soldier goes to the last stored point, which stays unchanged if the
            // mouse never hit the floor during this drag.
            if (Input.GetMouseButtonUp(0) == true)
            {
                CancelUseBattery(false);
                BatteryCreateSoldier(m_vecSoldierPos);
                return;
            }

            RaycastHit hit;

            // The ray reaches 1000 units, tests only the "dimian" layer, and the object it hits
            // must also carry the Floor tag.
            if (Input.GetMouseButton(0) && Physics.Raycast(ray, out hit, 1000,
                                                     1 << LayerMask.NameToLayer("dimian")) &&
                hit.collider.gameObject.CompareTag("Floor"))
            {
                Vector3 pos = hit.point;
                // Example: a hit at x 5 with an offset of 2 stores x 3.
                pos += Vector3.left * m_fModelUpDis;
                if (m_goSoldier != null)
                    m_goSoldier.transform.position = pos ;

                m_vecSoldierPos = pos;
            }
        }

        public void UseBatteryII(string sSoldierName)
        {
            m_sBatterySoldier = sSoldierName;
            CSSoldierCfg soldierCfg = CSSoldierCfg.GetData(m_sBatterySoldier);
            CSResSoldierScaleCfg modelSacle = CSResSoldierScaleCfg.GetData(m_sBatterySoldier);

            m_goSoldier = CSPrefabMgr.CreateCharacterModelObj(soldierCfg.prefabName, true);

            m_goSoldier.transform.localScale = Vector3.one * modelSacle.modelScale;
            m_goSoldier.animation.enabled = false;
            // Parks the model out of view until the first floor hit moves it.
            m_goSoldier.transform.position = Vector3.down * 100;

            m_bUsing = true;

            m_goSoldier.transform.forward = Vector3.right;

            // Time stays frozen during placement; Update still runs every frame because it does
            // not depend on time scale.
            SCR_GameMain.SetTimeScale(0.0f);
        }

        void PlayBatteryFullFx(Transform transParent)
        {
            // The effect is attached to the given sprite at its local origin with unit scale.
            var go = CSPrefabMgr.CreateGameObject("DianchiFX");
            go.transform.parent      = transParent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale    = Vector3.one;
        }

        void OnDestroy()
        {
            ms_Instance = null;
        }

        //设置电池箭头消失呼吸
        public void SetTipActive(bool bBreath)
        {
            // Calls SetActive only when the tip's state differs from bBreath.
            if (_goUseBatteryTip.activeSelf == !bBreath)
            {
                _goUseBatteryTip.gameObject.SetActive(bBreath);
            }
        }
    }
}
