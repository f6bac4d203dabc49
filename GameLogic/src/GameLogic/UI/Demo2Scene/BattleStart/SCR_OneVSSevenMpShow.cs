/*
 * Animates an MP bar in two phases. First it counts the initial MP label down while the slider
 * fills. After a half-second pause it counts the residue label down while the slider keeps
 * filling. SetShowMp must run first, because FixedUpdate does nothing until it sets the flag. When
 * everything is drained, it hands the total to SCR_SetCurMagicValue and destroys its own object
 * half a second later.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene.OneVSSeven;

namespace GameLogic.UI.Demo2Scene.BattleStart
{
    public class SCR_OneVSSevenMpShow : MonoBehaviour
    {
        public UILabel _InitialMp;          //初始玩家剩余MP
        public UILabel _ResidueMp;          //刷兵后的剩余MP

        enum ShowMpType
        {
            Initial,
            Residue,
        }

        UISlider        m_Slider;
        ShowMpType      m_ShowMpType;
        float           m_fMaxMp;
        /// <summary>
        /// A running total that is never reset between phases, so the residue phase compares it
        /// against the combined amount.
        /// </summary>
        float           m_fCurShowMp;
        float           m_fShowSpeed;
        bool            m_bCanShowMp;


        public void SetShowMp(UISlider slider, int uMaxMagic)
        {
            m_Slider = slider;
            m_fMaxMp = uMaxMagic;
            m_fCurShowMp = 0;
            // With zero initial MP the first phase is skipped.
            if (CSOneVSSeven.ms_uInitialMp != 0)
            {
                m_ShowMpType = ShowMpType.Initial;
            }
            else
            {
                m_ShowMpType = ShowMpType.Residue;
            }
            _InitialMp.text = CSOneVSSeven.ms_uInitialMp.ToString();
            _ResidueMp.text = CSOneVSSeven.ms_uMp.ToString();
            // The step is sized so the combined amount drains over four seconds of fixed updates,
            // not counting the pause. Example: 300 plus 100 MP with 0.02 s steps gives 2 per step,
            // which takes 200 steps.
            m_fShowSpeed = (CSOneVSSeven.ms_uInitialMp + CSOneVSSeven.ms_uMp) * Time.fixedDeltaTime / (float)4;
            m_bCanShowMp = true;
        }

        void FixedUpdate()
        {
            if (!m_bCanShowMp)
            {
                return;
            }

            m_fCurShowMp += m_fShowSpeed;
            // Past the maximum, the slider is set directly to the total's share of the maximum.
            if (m_fCurShowMp < m_fMaxMp)
            {
                m_Slider.value = m_fCurShowMp / m_fMaxMp;
            }
            else
            {
                m_Slider.value = (CSOneVSSeven.ms_uMp + CSOneVSSeven.ms_uInitialMp) / m_fMaxMp;
            }

            switch (m_ShowMpType)
            {
                case ShowMpType.Initial :
                    // Once the drained amount passes the initial MP, phase one stops and phase two
                    // resumes after 0.5 s.
                    if (m_fCurShowMp > CSOneVSSeven.ms_uInitialMp)
                    {
                        m_bCanShowMp = false;
                        m_ShowMpType = ShowMpType.Residue;
                        _InitialMp.text = "0";
                        Invoke("InvokeStartShowResidueMp", 0.5f);
                    }
                    else
                    {
                        // Shows what is left, truncated to a whole number.
                        _InitialMp.text = ((int)(CSOneVSSeven.ms_uInitialMp - m_fCurShowMp)).ToString();
                    }
                    break;

                case ShowMpType.Residue:
                    // Finishes when the running total passes initial plus residue MP.
                    if (m_fCurShowMp > CSOneVSSeven.ms_uMp + CSOneVSSeven.ms_uInitialMp)
                    {
                        m_bCanShowMp = false;
                        _ResidueMp.text = "0";
                        SCR_SetCurMagicValue.f_instance.SetCurMaigcValue(true, CSOneVSSeven.ms_uInitialMp + CSOneVSSeven.ms_uMp, (int)m_fMaxMp);
                        Invoke("InvokeShowMpEnd", 0.5f);
                    }
                    else
                    {
                        _ResidueMp.text = ((int)(CSOneVSSeven.ms_uMp + CSOneVSSeven.ms_uInitialMp - m_fCurShowMp)).ToString();
                    }
                    break;
            }
        }

        //开始显示剩余MP
        void InvokeStartShowResidueMp()
        {
            m_bCanShowMp = true;
        }

        void InvokeShowMpEnd()
        {
            Destroy(gameObject);
        }
    }
}
