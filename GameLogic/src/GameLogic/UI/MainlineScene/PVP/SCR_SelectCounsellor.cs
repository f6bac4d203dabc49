/*
 * Drives one counsellor entry in the PVP selection list and its detail popup. Start wires the
 * click handlers and fills the detail labels from the counsellor's config row. Clicking the sprite
 * makes this entry the single selection, held in the shared static
 * CSCounsellor._OnBattleCounsellor. The detail button plays a timed sequence of tweens through
 * Invoke and then reveals the OK button, which closes the popup.
 */
using UnityEngine;

using GameLogic.Item.Counsellor;
using GameLogic.Config;

namespace GameLogic.UI.MainlineScene.PVP
{
    public class SCR_SelectCounsellor : MonoBehaviour
    {
        public UILabel _Name;
        public UILabel _Skill;

        public UISprite _Sp;
        public SCR_SelectCounsellorMgr scrSelectCounsellorMgr;

        public GameObject selectedIcon;
        public string currentCounsellorName;

        public GameObject ShowDetailBtn;
        public GameObject ShowDetailOfCounsellor;

        public GameObject OK_Btn;
        #region 右侧显示职业部分细节的变量
        public UILabel _skill;
        public UILabel _deSkill;
        public UILabel _name;
        public UILabel _desc;
        public UISprite _showHeroPic;
        public GameObject _SkillProperty;
        public GameObject _DescInfo;
        public GameObject _ShowHeroPic;
        private TweenPosition[] showSkillProperty;
        private TweenPosition[] showDescInfo;
        private TweenScale expandHeroPic;

        #endregion 
        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(_Sp.gameObject).onClick = OnClickSp;
            UIEventListener.Get(ShowDetailBtn).onClick = OnClickTipBtn;
            UIEventListener.Get(OK_Btn).onClick = OnClickCloseInfoPanel;
            UIEventListener.Get(OK_Btn).onPress = OnPressOKBtn;
            CSCounsellorCfg currentCounsellor = CSCounsellorCfg.GetData(currentCounsellorName);
            // SIntro must contain at least one '/', or reading index 1 throws; "A/B" gives skill
            // text A and second skill text B.
            string[] descriptionCut = currentCounsellor.SIntro.Split(new char[] { '/' });
            _skill.text = descriptionCut[0];
            _deSkill.text = descriptionCut[1];
            _name.text = currentCounsellor.SDisplayName;
            _desc.text = currentCounsellor.SIntroduction;
            _showHeroPic.spriteName = currentCounsellor.SImgName;
            // Only element 0 of each TweenPosition array is played, so the detail objects need at
            // least one TweenPosition, and _ShowHeroPic needs a TweenScale.
            showSkillProperty = _SkillProperty.GetComponents<TweenPosition>();
            showDescInfo = _DescInfo.GetComponents<TweenPosition>();
            expandHeroPic = _ShowHeroPic.GetComponent<TweenScale>();
        }

        /// <summary>
        /// The static field holds one selected entry across all entries. Selecting turns off the
        /// sixth child of the previous holder, then takes its place.
        /// </summary>
        private void OnClickSp(GameObject go)
        {
            if (CSCounsellor._OnBattleCounsellor == null)
            {
                selectedIcon.SetActive(true);
                CSCounsellor._OnBattleCounsellor = gameObject;
                return;
            }
            CSCounsellor._OnBattleCounsellor.transform.GetChild(5).gameObject.SetActive(false);
            CSCounsellor._OnBattleCounsellor = gameObject;
            selectedIcon.SetActive(true);
        }


        private void OnPressOKBtn(GameObject go, bool isPress)
        {
            if (isPress)
            {
                go.GetComponent<UISprite>().spriteName = "蓝按钮_按下";
                return;
            }
            go.GetComponent<UISprite>().spriteName = "蓝按钮_正常";
        }

        private void OnClickTipBtn(GameObject go)
        {
            ShowDetailOfCounsellor.SetActive(true);

            // Resetting first lets the sequence replay from the start each time the popup reopens.
            expandHeroPic.ResetToBeginning();
            showSkillProperty[0].ResetToBeginning();
            showDescInfo[0].ResetToBeginning();
            expandHeroPic.PlayForward();
            // Invoke looks methods up by name, so renaming ShowTweenPos or ShowOKBtn breaks the
            // sequence. The OK button appears about six seconds after the click.
            Invoke("ShowTweenPos", 1f);
        }
        private void ShowTweenPos()
        {
            showSkillProperty[0].PlayForward();
            showDescInfo[0].PlayForward();
            Invoke("ShowOKBtn", 5f);
        }
        private void ShowOKBtn()
        {
            OK_Btn.SetActive(true);
        }
        public void OnClickCloseInfoPanel(GameObject go)
        {
            OK_Btn.SetActive(false);
            ShowDetailOfCounsellor.SetActive(false);
        }
    }
}
