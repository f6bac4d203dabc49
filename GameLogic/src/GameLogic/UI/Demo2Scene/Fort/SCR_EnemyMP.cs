/*
 * Holds the labels for the enemy water value and the enemy fort level. Awake records the static
 * instance and shows or hides the object according to CSBattleMgr.ms_bShowEnemyInfo. Callers push
 * text through f_instance using SetLable and SetFortLevelInfo.
 */
using GameLogic.Config;
using GameLogic.Scene.BattleScene;
using UnityEngine;

namespace GameLogic.UI.Demo2Scene.Fort
{
    /// <summary>
    /// 敌方水量UI更新
    /// </summary>
    public class SCR_EnemyMP : MonoBehaviour
    {
        public UILabel _lableMP;
        public UILabel _FortLevelText;

        private static SCR_EnemyMP ms_instance;

        void Awake()
        {
            ms_instance = this;
            // Visibility is decided once, in Awake; later changes to the flag do not affect this
            // object.
            if (CSBattleMgr.ms_bShowEnemyInfo)
            {
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 按钮上label的改变
        /// </summary>
        public void SetLable(string str)
        {
            _lableMP.text = str;
        }

        /// <summary>
        /// 按钮上等级提升
        /// </summary>
        public void SetFortLevelInfo(string str)
        {
            // The level label is optional; without it the call does nothing.
            if(_FortLevelText != null)
            {
                _FortLevelText.text = str;
            }
        }

        public static SCR_EnemyMP f_instance
        {
            get { return ms_instance; }
        }
    }

}
