/*
 * Shows a level-up popup whose rows for level, physical value, physical limit, base HP and an
 * optional newly opened action appear one by one on timed Invoke calls. PlayerUpLevelShow must run
 * first: it fills every label from CSUserData and the level configs, schedules the reveals and
 * enables clicks. The first click on the background skips to showing every row at once. The next
 * click runs the static callback once, clears the CSUserData level-up flag and destroys the popup.
 * The callback is static, so it is shared by all popups and is set through
 * SetPlayerUpLevelCallBackFun.
 */
using GameLogic.InitData;
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Common.Audio;

namespace GameLogic.UI.Common
{
    public class SCR_PlayerUpLevelShow : UnityEngine.MonoBehaviour
    {
        public delegate void PlayerUpLevelCallBackFun();
        /// <summary>
        /// Static, so it outlives any popup; DoClick clears it after one call so a later popup does
        /// not run it again.
        /// </summary>
        private static PlayerUpLevelCallBackFun ms_PlayerUpLevelCallBack = null;

        public UnityEngine.GameObject _goLevel;
        public UnityEngine.GameObject _goPhysical;
        public UnityEngine.GameObject _goPhysicalLimit;
        public UnityEngine.GameObject _goBaseHp;
        public UnityEngine.GameObject _goActionOpen;
        public UnityEngine.GameObject _goClickBg;

        public UILabel _OldLevelLabel;
        public UILabel _NewLevelLabel;

        public UILabel _OldPhysicalLabel;
        public UILabel _NewPhysicalLabel;

        public UILabel _OldPhysicalLimitLabel;
        public UILabel _NewPhysicalLimitLabel;

        public UILabel _OldBaseHP;
        public UILabel _NewBaseHP;

        public UILabel _ActionName;
        public UILabel _ActionDesc;
        public UILabel _ConditionDesc;

        public UISprite _ActionIcon;
        public UISprite _Seal;

        private string m_sActionName = null;
        /// <summary>
        /// Set only when the new level opens an action; it decides whether an action row is
        /// revealed.
        /// </summary>
        private bool m_bActionOpen = false;
        /// <summary>
        /// Decides what a click does: false skips to showing every row, true closes the popup.
        /// </summary>
        private bool m_bHasShowAll = false;
        /// <summary>
        /// Stays false until PlayerUpLevelShow has filled the labels, so clicks before that only
        /// play the sound.
        /// </summary>
        private bool m_bIsEnable = false;

        void Awake()
        {
            m_bActionOpen = false;
            m_bHasShowAll = false;
            m_bIsEnable = false;
            m_sActionName = null;

            UIEventListener.Get(_goClickBg).onClick = DoClick;
        }

        private void DoClick(UnityEngine.GameObject go)
        {
            // The sound plays even while clicks are still disabled.
            CSAudioMgr.PlaySound("点击界面正确响应");

            if (!m_bIsEnable)
                return;

            if (!m_bHasShowAll)
            {
                _goLevel.SetActive(true);
                _goPhysical.SetActive(true);
                _goPhysicalLimit.SetActive(true);
                _goBaseHp.SetActive(true);
                _goActionOpen.SetActive(m_bActionOpen);

                // Cancelling the pending reveals matters: otherwise a later BaseHPShow could set
                // m_bHasShowAll back to false when an action is open, and the next click would
                // skip again instead of closing.
                CancelInvoke();
                m_bHasShowAll = true;
                return;
            }

            if (ms_PlayerUpLevelCallBack != null)
            {
                ms_PlayerUpLevelCallBack();
                ms_PlayerUpLevelCallBack = null;
            }

            // Clears the shared level-up flag only when the popup actually closes.
            CSUserData.f_bPlayerUpLevel = false;
            Destroy(gameObject);
        }

        private void LevelShow()
        {
            _goLevel.SetActive(true);
        }

        private void PhysicalShow()
        {
            _goPhysical.SetActive(true);
        }

        private void PhysicalLimitShow()
        {
            _goPhysicalLimit.SetActive(true);
        }

        private void BaseHPShow()
        {
            _goBaseHp.SetActive(true);
            // When no action opens, base HP is the last row, so everything is now shown. Otherwise
            // ActionShow at 2.5 s sets the flag.
            m_bHasShowAll = !m_bActionOpen;
        }

        private void ActionShow()
        {
            _goActionOpen.SetActive(true);
            m_bHasShowAll = true;
        }

        public void PlayerUpLevelShow()
        {
            _goLevel.SetActive(false);
            _goPhysical.SetActive(false);
            _goPhysicalLimit.SetActive(false);
            _goBaseHp.SetActive(false);
            _goActionOpen.SetActive(false);

            // Rows appear at 0.5 s steps. Invoke finds the methods by their string names, so
            // renaming a reveal method silently stops its row from appearing.
            Invoke("LevelShow", 0.5f);
            Invoke("PhysicalShow", 1f);
            Invoke("PhysicalLimitShow", 1.5f);
            Invoke("BaseHPShow", 2f);

            // Works the old physical value back from the current one by subtracting each gained
            // level's addition. Example: last level 3, level 5, current 50, additions 10 for level
            // 4 and 12 for level 5, giving 50 - 10 - 12 = 28.
            int nOldPhysical = CSInitIntegral.f_uPhysical;
            for (int i = CSUserData.f_uLastLevel + 1; i <= CSUserData.f_uLevel; i++)
            {
                nOldPhysical -= CSPlayerLevelHPLimitCfg.GetData(i).f_uUpLevelAddHP;
            }

            _OldLevelLabel.text = CSUserData.f_uLastLevel.ToString();
            _NewLevelLabel.text = CSUserData.f_uLevel.ToString();

            _OldPhysicalLabel.text = nOldPhysical.ToString();
            _NewPhysicalLabel.text = CSInitIntegral.f_uPhysical.ToString();

            _OldPhysicalLimitLabel.text = CSPlayerLevelHPLimitCfg.GetData(CSUserData.f_uLastLevel).f_uPlayerHPLimit.ToString();
            _NewPhysicalLimitLabel.text = CSPlayerLevelHPLimitCfg.GetData(CSUserData.f_uLevel).f_uPlayerHPLimit.ToString();

            _OldBaseHP.text = CSBuildingLevelPropertyCfg.GetData(CSUserData.f_uLastLevel).f_fHp.ToString();
            _NewBaseHP.text = CSBuildingLevelPropertyCfg.GetData(CSUserData.f_uLevel).f_fHp.ToString();

            // The config is keyed by the level as a string; a null result means no action opens at
            // this level, and the action row stays hidden.
            m_sActionName = CSActionOpenCfg.GetOpenActionName(CSUserData.f_uLevel.ToString());
            if (m_sActionName != null)
            {
                m_bActionOpen = true;
                CSActionOpenCfg cSActionOpenCfg = CSActionOpenCfg.GetData(m_sActionName);
                _ActionName.text = m_sActionName;
                _ActionIcon.spriteName = cSActionOpenCfg.f_sShowIcon;
                _ConditionDesc.text = cSActionOpenCfg.f_sConditionDesc;
                _ActionDesc.text = cSActionOpenCfg.f_sActionDesc;
                Invoke("ActionShow", 2.5f);
            }

            m_bIsEnable = true;

            // Publishes the current physical value once the popup is set up.
            CSInitIntegral.NotifyPalyerHP(CSInitIntegral.f_uPhysical);
        }

        public static void SetPlayerUpLevelCallBackFun(PlayerUpLevelCallBackFun PlayerUpLevelCallBack)
        {
            ms_PlayerUpLevelCallBack = PlayerUpLevelCallBack;
        }
    }
}
