/*
 * Drives the ball-game window. OpenBallGame attaches it under the main-line root, shows or creates
 * the board, builds one hole per award entry, hides the main-city UI and fills in reset time, gold
 * cooldown and gold icons. StartBallGame drops a Ball prefab with a random sideways push unless
 * the gold cooldown is still running, and locks start and close until
 * SCR_BallGameAward.CloseBallGameAward releases them. Update counts the remaining cooldown down
 * and redraws its label.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene.Activities;
using GameLogic.Config;
using GameLogic.Rpc;
using GameLogic.Engine.DateTimes;
using GameLogic.Common;
using System;

namespace GameLogic.UI.Activities
{
    public class SCR_BallGameMgr : MonoBehaviour
    {
        public static SCR_BallGameMgr ms_Instance;

        #region 公共字段
        public UILabel _RestAwardTime;
        public UILabel _GoldTime;
        public GameObject _Gold;

        /// <summary>
        /// Both flags are cleared while a ball is in play, so the player can neither drop a second
        /// ball nor close the window before the award panel is dismissed.
        /// </summary>
        public bool m_bCanStartBallGame = true;
        public bool m_bCanCloseBallGame = true;
        #endregion
        #region 私有桩字段
        /// <summary>
        /// Seconds of gold cooldown left, kept as a float so Update can subtract frame time; 0
        /// means no countdown.
        /// </summary>
        private float m_uCDTime;
        #endregion

        #region 生命周期
        void Start()
        {
            ms_Instance = this;
        }

        void Update()
        {

            if (m_uCDTime > 0)
            {
                m_uCDTime -= Time.deltaTime;

                // On reaching zero the value is clamped and the label is left as last drawn rather
                // than redrawn.
                if (m_uCDTime <= 0)
                {
                    m_uCDTime = 0;
                    return;
                }

                string sTime = GetTime((int)m_uCDTime);

                _GoldTime.text = "金币" + sTime + "后恢复";
            }
        }
        #endregion

        #region 倒计时
        /// <summary>
        /// Formats whole seconds as MM:SS with zero padding, e.g. 125 gives 02:05; minutes are not
        /// capped, so 6000 gives 100:00.
        /// </summary>
        private string GetTime(int allsScond)
        {
            string sTime = "";

            if (allsScond <= 0) 
                return "00:00";

            int nMin = allsScond / 60;
            int nScond = allsScond % 60;

            if (nMin < 10)
                sTime += "0" + nMin + ":";
            else
                sTime += nMin + ":";

            if (nScond < 10)
                sTime += "0" + nScond;
            else
                sTime += nScond;

            return sTime;
        }
        #endregion

        #region 打开关闭游戏
        /// <summary>
        /// 打开跳一跳活动
        /// </summary>
        public void OpenBallGame()
        {
            this.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
            this.transform.localPosition = Vector3.zero;
            this.transform.localScale = Vector3.one;

            if (SCR_BallGame.ms_Instance == null)
                CSPrefabMgr.CreateGameObject("BallGame");
            else
                SCR_BallGame.ms_Instance.gameObject.SetActive(true);

            // The board sits 300 units right of the origin; SCR_Ball adds the same 300 to each
            // hole's edges when testing where a ball landed.
            SCR_BallGame.ms_Instance.transform.position = Vector3.right * 300;

            // With no award entries no holes are built and starting is disabled, so StartBallGame
            // returns at once.
            if (Scene.BattleScene.Activities.CSBallGameMgr._lstHoleAwardItem.Count > 0)
            {
                m_bCanStartBallGame = true;
                SCR_BallGame.ms_Instance.CreateHole(Scene.BattleScene.Activities.CSBallGameMgr._lstHoleAwardItem.Count);
            }
            else
            {
                m_bCanStartBallGame = false;
            }

            SCR_MainLineWndMgr.f_instance._playInfo.SetActive(false);
            SCR_MainLineWndMgr.f_instance._BtnMenu.SetActive(false);
            Scene.CSSceneMgr.ShowMainCity(false);

            SetBallGameData();
        }

        /// <summary>
        /// 设置跳一跳数据
        /// </summary>
        private void SetBallGameData()
        {
            _RestAwardTime.text = Scene.BattleScene.Activities.CSBallGameMgr.GetNextResetTiem();

            float fCDTime = CSActivitiesValueCfg.GetData("落球金币回复时间").f_fNum;

            if (Scene.BattleScene.Activities.CSBallGameMgr._uGoldCDTime == 0)
            {
                m_uCDTime = 0;

                _GoldTime.gameObject.SetActive(false);
            }
            else
            {
                // Remaining cooldown is the configured duration minus seconds elapsed since
                // _uGoldCDTime: with 600 configured and 120 elapsed, 480 remain for Update to
                // count down.
                m_uCDTime = fCDTime - (CSDateTimes.ConvertDateTimeInt(DateTime.Now) - Scene.BattleScene.Activities.CSBallGameMgr._uGoldCDTime);

                _GoldTime.gameObject.SetActive(true);
            }

            // The first _uGoldNum of _Gold's five children are shown and the rest hidden; GetChild
            // needs each of those indexes to exist.
            for (int i = 0; i < CSBallGameMgr._uGoldNum; i++)
            {
                _Gold.transform.GetChild(i).gameObject.SetActive(true);
            }

            for (int i = CSBallGameMgr._uGoldNum; i < 5; i++)
            {
                _Gold.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 关闭跳一跳游戏
        /// </summary>
        public void CloseBallGame()
        {
            if (!m_bCanCloseBallGame)
                return;

            SCR_MainLineWndMgr.f_instance._playInfo.SetActive(true);
            SCR_MainLineWndMgr.f_instance._BtnMenu.SetActive(true);
            Scene.CSSceneMgr.ShowMainCity(true);

            // Destroy takes effect at the end of the frame, so the following lines still run; the
            // board is only deactivated, letting OpenBallGame reuse it.
            Destroy(gameObject);
            SCR_BallGame.ms_Instance.DestroyHole();
            SCR_BallGame.ms_Instance.gameObject.SetActive(false);
        } 
        #endregion

        #region 开始游戏
        /// <summary>
        /// 开始游戏方法
        /// </summary>
        public void StartBallGame()
        {
            if (!m_bCanStartBallGame)
                return;


            float fCDTime = CSActivitiesValueCfg.GetData("落球金币回复时间").f_fNum;
            float fTime = fCDTime - (CSDateTimes.ConvertDateTimeInt(DateTime.Now) - Scene.BattleScene.Activities.CSBallGameMgr._uGoldCDTime);

            // Same remaining-cooldown sum as in SetBallGameData; while it is positive the drop is
            // refused and the countdown restarted, unless _UseGM bypasses the wait.
            if (!Scene.BattleScene.Activities.CSBallGameMgr._UseGM && fTime > 0)
            {
                m_uCDTime = fTime;
                return;
            }

            m_bCanStartBallGame = false;
            m_bCanCloseBallGame = false;

            Rigidbody goBall = CSPrefabMgr.CreateGameObject("Ball").GetComponent<Rigidbody>();
            // Vector3.left times a random integer in [-1200, 1200) pushes the ball either way
            // horizontally.
            goBall.AddForce(Vector3.left * UnityEngine.Random.Range(-1200, 1200));
        } 
        #endregion

        #region 显示奖励
        /// <summary>
        /// 显示统计的奖励数目
        /// </summary>
        public void ShowAward(string sAwardType, string sAwardName, int uAwardNum)
        {
            // Each call creates a new award panel under the object tagged UIRoot;
            // SCR_BallGameAward closes it and resets the game state.
            GameObject goBallGameAward = GameLogic.Common.CSPrefabMgr.CreateGameObject("BallGameAward");
            goBallGameAward.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            goBallGameAward.transform.localPosition = Vector3.zero;
            goBallGameAward.transform.localScale = Vector3.one;

            SCR_BallGameAward ballGameAwardScript = goBallGameAward.GetComponent<SCR_BallGameAward>();

            ballGameAwardScript.ShowAward(sAwardType, sAwardName, uAwardNum);
        }
        #endregion
    }
}
