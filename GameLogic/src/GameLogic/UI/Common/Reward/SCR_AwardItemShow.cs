/*
 * Shows one reward item as an icon and a label of the form "name X count"; 5 of an item shows its
 * name followed by X 5. Clicking the collider deactivates the panel instead of destroying it, so
 * the same object can be shown again.
 */
using UnityEngine;
using GameLogic.Config;

namespace GameLogic.UI.Common.Reward
{
    public class SCR_AwardItemShow : MonoBehaviour
    {
        public UISprite _AwardItemSp;
        public UISprite _AwardFragmentSp;
        public UILabel _AwardItemNum;
        public GameObject _Collider;

        void Awake()
        {
            UIEventListener.Get(_Collider).onClick = OnClickAction;
        }

        void OnClickAction(GameObject go)
        {
            gameObject.SetActive(false);
        }

        public void SetShow(string sItemName, int uItemNum)
        {
            _AwardItemSp.spriteName = CSBaseItemCfg.GetData(sItemName).f_sColorIconId;
            _AwardItemNum.text = sItemName + " X " + uItemNum.ToString();
        }
    }
}
