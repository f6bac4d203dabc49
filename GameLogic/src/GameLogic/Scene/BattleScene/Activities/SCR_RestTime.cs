/*
 * Runs a PVP rest countdown in tenths of a second on a label, then clears the
 * CSInitHeroData.ms_bReallyEnemmy flag and destroys its own object.
 */
using UnityEngine;

namespace GameLogic.Scene.BattleScene.Activities
{
    class SCR_RestTime : MonoBehaviour
    {
        public GameObject _goMpSp;
        public UILabel _MpValue;
        public UILabel _Time;
        public UILabel _Rest;
        public UILabel _RestTime;

        //点击战斗界面，刷新倒计时动画播放没一秒调用的接口
        public void OnTweenFinish()
        {
            //隐藏对战模式下的刷新倒计时按钮
            _goMpSp.SetActive(false);
        }

        private int m_uTimer;

        public void PVPRest(int uTimer)
        {
            InvokeRepeating("InvokePVPRest", 0.1f, 0.1f);
            // The count is in tenths to match the 0.1 second repeat: PVPRest(3) shows 30 and
            // reaches zero after about three seconds.
            m_uTimer = uTimer * 10;
            _Rest.text = "士兵列阵中";
            _RestTime.text = m_uTimer.ToString();

            Common.Audio.CSAudioMgr.PlaySound("战斗倒计时");
        }

        //pvp休息的倒计时方法
        void InvokePVPRest()
        {
            m_uTimer--;
            _RestTime.text = m_uTimer.ToString();
            if (m_uTimer == 0)
            {
                CancelInvoke("InvokePVPRest");

                InitData.CSInitHeroData.ms_bReallyEnemmy = false;

                Object.Destroy(this.gameObject);
            }
        }
    }
}
