/*
 * Shows one enemy tech as an icon under a countdown mask that drains over a set study time. The
 * caller sets f_sIconName before Init, which copies the name onto the icon. StudyFinish refills
 * the mask, and DoStudy starts the drain, which Update runs each frame. The countdown stops by
 * itself once the fill leaves the (0, 1] range.
 */
using UnityEngine;

namespace GameLogic.UI.Demo2Scene.Fort
{
    public class SCR_EnemyTechItem : MonoBehaviour
    {

        public UISprite _countdownMask;
        public UISprite _techIcon;

        private string m_sTechName;
        private float m_fSpeed;
        private bool m_bIsStart;
        private string m_sIconName;



        public void Init()
        {
            _techIcon.spriteName = m_sIconName;
        }

        void Update()
        {
            // 点击研发科技后会经过一段预设的时间后科技研发才会成功
            if (m_bIsStart)
            {
                // A fill of exactly 0 also stops the countdown, so the mask must be refilled with
                // StudyFinish before DoStudy for anything to drain.
                if (_countdownMask.fillAmount <= 1.0f && _countdownMask.fillAmount > 0.0f)
                {
                    _countdownMask.fillAmount -= m_fSpeed * Time.deltaTime;
                }
                else
                {
                    m_bIsStart = false;
                }
            }
        }

        public void DoStudy(float fStudyTime)
        {
            // The speed is fill per second, so a full mask empties in fStudyTime seconds; for
            // example, 4 s gives 0.25 per second.
            m_fSpeed = 1.0f / fStudyTime;
            m_bIsStart = true;
        }

        public void StudyFinish()
        {
            _countdownMask.fillAmount = 1.0f;
        }

        public string f_sTechName
        {
            get { return m_sTechName; }
            set { m_sTechName = value; }
        }

        public string f_sIconName
        {
            get { return m_sIconName; }
            set { m_sIconName = value; }
        }


    }
}
