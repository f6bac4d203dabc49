/*
 * Runs one countdown per activity type for the main city's build-study rewards and asks the server
 * for the award when it runs out. SetBuildStudyInfo stores the count and bubble flag for a type
 * and, for a non-zero count, calls StartTick, which replaces any running tick for that type with a
 * 1000-interval tick. Each tick handler takes one off the count until it is zero or less, then
 * unregisters itself and calls CSGac2GasShellCall.AddAward. Bubble and building objects are looked
 * up in f_dicBuildBubble and f_dicBuildObj, and the singleton is created lazily through
 * f_instance.
 */
using System.Collections.Generic;
using GameEngine.Tick;
using GameLogic.Config;
using GameLogic.InitData;
using GameLogic.Rpc;
using GameLogic.Scene.BattleScene;
using UnityEngine;
using GameLogic.Common;
using GameLogic.Common.Audio;
using GameLogic.Scene.BattleScene.PVP;

namespace GameLogic.Scene.MainlineScene.MainCity
{
    class CSBuildStudyAwardMgr
    {
        /// <summary>
        /// Remaining count per activity type. StartTick and the tick handlers read and decrement
        /// it, so SetBuildStudyInfo must set the entry first.
        /// </summary>
        private Dictionary<string, int> m_typeAndTimecount;
        private Dictionary<string, bool> m_typeAndIsShow;
        private Dictionary<string, CSTick> m_dicTick;
        private Dictionary<string, GameObject> m_dicBuildBubble;
        private Dictionary<string, GameObject> m_dicBuildObj;
        private static CSBuildStudyAwardMgr m_instance;

        //开始tick
        public void StartTick(string sActivityType, int uTimeCount)
        {
            if (m_dicTick == null) 
            {
                m_dicTick = new Dictionary<string, CSTick>();
            }
            //先移除已有tick
            if (m_dicTick.ContainsKey(sActivityType) && m_dicTick[sActivityType] != null)
            {
                SCR_TickMgr.UnRegisterTick(m_dicTick[sActivityType]);
            }
            //再添加新的tick
            switch (sActivityType)
            {
                case "threeMinutes":
                    m_dicTick[sActivityType] = SCR_TickMgr.RegisterTick(ThreeMinutesOnTick, 1000);
                    break;
                case "FightGoldHill":
                    m_dicTick[sActivityType] = SCR_TickMgr.RegisterTick(FightGoldHillOnTick, 1000);
                    break;
                case "NewGamingType":
                    m_dicTick[sActivityType] = SCR_TickMgr.RegisterTick(NewGamingTypeOnTick, 1000);
                    break;
            }
            // The first unit is taken as soon as the tick starts. With a count of 3, StartTick
            // leaves 2, the first tick leaves 1 and the second leaves 0; the third tick finds 0
            // and requests the award. A count of 1 requests it here at once.
            m_typeAndTimecount[sActivityType]--;
            //到点停止tick，显示奖励气泡
            if (m_typeAndTimecount[sActivityType] <= 0)
            {
                SCR_TickMgr.UnRegisterTick(m_dicTick[sActivityType]);
                m_dicTick[sActivityType] = null;
                
                CSGac2GasShellCall.AddAward(sActivityType);
                
            }
        }

        // threeMinutes 计时器
        private void ThreeMinutesOnTick()
        {
            // The count is checked before decrementing, so the award is requested on the tick
            // after the count reaches zero.
            if (m_typeAndTimecount["threeMinutes"] <= 0)
            {
                SCR_TickMgr.UnRegisterTick(m_dicTick["threeMinutes"]);
                m_dicTick["threeMinutes"] = null;
                
                CSGac2GasShellCall.AddAward("threeMinutes");
            }
            else
            {
                m_typeAndTimecount["threeMinutes"]--;
            }
        }

        // 金山 计时器
        private void FightGoldHillOnTick()
        {
            // Same rule as ThreeMinutesOnTick, applied to the FightGoldHill entry.
            if (m_typeAndTimecount["FightGoldHill"] <= 0)
            {
                SCR_TickMgr.UnRegisterTick(m_dicTick["FightGoldHill"]);
                m_dicTick["FightGoldHill"] = null;
                
                CSGac2GasShellCall.AddAward("FightGoldHill");
            }
            else
            {
                m_typeAndTimecount["FightGoldHill"]--;
            }
        }

        // 发育新玩法 计时器
        private void NewGamingTypeOnTick()
        {
            // Same rule as ThreeMinutesOnTick, applied to the NewGamingType entry.
            if (m_typeAndTimecount["NewGamingType"] <= 0)
            {
                SCR_TickMgr.UnRegisterTick(m_dicTick["NewGamingType"]);
                m_dicTick["NewGamingType"] = null;
                
                CSGac2GasShellCall.AddAward("NewGamingType");
                
            }
            else
            {
                m_typeAndTimecount["NewGamingType"]--;
            }
        }

        //设置读秒数据，气泡的显示状态，并开始tick
        public void SetBuildStudyInfo(string sActivityType, int uTimeCount, bool bIsShowAward)
        {
            if (m_typeAndTimecount == null)
            {
                m_typeAndTimecount = new Dictionary<string, int>();
            }
            m_typeAndTimecount[sActivityType] = uTimeCount;

            if (m_typeAndIsShow == null)
            {
                m_typeAndIsShow = new Dictionary<string, bool>();
            }
            m_typeAndIsShow[sActivityType] = bIsShowAward;

            // A count of zero starts no tick and requests no award; only the bubble flag is
            // applied.
            if (uTimeCount != 0)
            {
                StartTick(sActivityType, uTimeCount);
            }
            
            // The bubble is updated only if one has been registered for the type.
            if (f_dicBuildBubble.ContainsKey(sActivityType) && f_dicBuildBubble[sActivityType] != null)
            {
                f_dicBuildBubble[sActivityType].SetActive(bIsShowAward);
            }
        }

        public void ShowGetAwardInfo(bool bIsSuccess, string sMsg, int uAwardCount, string sActivityType) 
        {
            if (!bIsSuccess)
            {
                CSShowWaveLabel.ShowWaveLabel(sMsg, Vector3.zero, false, 1f);
                return;
            }

            // The label is placed from the "AwardParent" child of the building for sActivityType;
            // without that building or child no label shows.
            Transform _goAwardParent = null;
            if (f_dicBuildObj.ContainsKey(sActivityType) && f_dicBuildObj[sActivityType] != null)
            {
                _goAwardParent = f_dicBuildObj[sActivityType].transform.FindChild("AwardParent");
            }
            if (_goAwardParent == null)
            {
                return;
            }
            GameObject _goFlyLabel = CSPrefabMgr.CreateGameObject("FlyLabel");
            _goFlyLabel.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            // Position is set in world space after parenting, so the localPosition read for the
            // tween is already relative to UIRoot.
            _goFlyLabel.transform.position = _goAwardParent.transform.position + Vector3.down * 3;
            // Copying the main camera's rotation makes the label face the camera.
            _goFlyLabel.transform.rotation = Camera.main.transform.rotation;
            _goFlyLabel.transform.localScale = Vector3.one * 30;
            _goFlyLabel.GetComponent<UILabel>().text = ((int)uAwardCount).ToString();

            // The label rises 600 local units over 2.5 seconds and is destroyed as the tween ends.
            TweenPosition.Begin(_goFlyLabel, 2.5f, _goFlyLabel.transform.localPosition + Vector3.up * 600);
            Object.Destroy(_goFlyLabel, 2.5f);
        }


        public bool RetAwardBubbleState(string sAcitivityType)
        {
            // Types that were never set report false, so their bubbles are hidden.
            if (m_typeAndIsShow != null && m_typeAndIsShow.ContainsKey(sAcitivityType))
            {
                return m_typeAndIsShow[sAcitivityType];
            }
            return false;
        }
        public static CSBuildStudyAwardMgr f_instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new CSBuildStudyAwardMgr();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Created empty on first access, so lookups never see null.
        /// </summary>
        public Dictionary<string, GameObject> f_dicBuildBubble
        {
            get 
            {
                if (m_dicBuildBubble == null)
                {
                    m_dicBuildBubble = new Dictionary<string, GameObject>();
                }
                return m_dicBuildBubble;
            }
        }

        /// <summary>
        /// Created empty on first access; ShowGetAwardInfo reads each type's building object from
        /// here.
        /// </summary>
        public Dictionary<string, GameObject> f_dicBuildObj
        {
            get
            {
                if (m_dicBuildObj == null)
                {
                    m_dicBuildObj = new Dictionary<string, GameObject>();
                }
                return m_dicBuildObj;
            }
        }
    }
}
