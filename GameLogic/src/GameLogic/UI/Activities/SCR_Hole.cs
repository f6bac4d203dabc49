/*
 * Places one hole along the ball game's horizontal row, records its left and right bounds, and
 * shows a floating icon for the award that hole gives. SetHole does all of the setup, and the
 * bound properties read zero until it has run. The award icon is parented under the UIRoot rather
 * than under this hole, so OnDestroy removes it separately.
 */
using GameLogic.Config;
using GameLogic.Common;
using GameLogic.Scene.BattleScene.Activities;


namespace GameLogic.UI.Activities
{
    using UnityEngine;

    public class SCR_Hole : MonoBehaviour
    {
        public GameObject _Left;
        public GameObject _Right;

        private float m_fHoleLeft;
        private float m_fHoleRight;
        
        private GameObject m_goHoleAward;
        public void SetHole(int uHoleIndex,float fHoleSize)
        {
            transform.parent = SCR_BallGame.ms_Instance.transform;
            // The edges sit half a hole size either side of the centre, so the gap between them
            // equals fHoleSize.
            _Left.transform.localPosition = Vector3.left * fHoleSize / 2;
            _Right.transform.localPosition = Vector3.right * fHoleSize / 2;
            Vector3 v0 = transform.localPosition;
            // Holes tile from -88 without gaps. For example, with size 20 and index 1, the centre
            // is -88 + 20 × 1.5 = -58, so the bounds are -68 and -48.
            v0.x = -88 + fHoleSize * (uHoleIndex + 0.5f);
            m_fHoleLeft = v0.x - fHoleSize / 2;
            m_fHoleRight = v0.x + fHoleSize / 2;
            transform.localPosition = v0;

            m_goHoleAward =CSPrefabMgr.CreateGameObject("HoleAward");
            m_goHoleAward.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            m_goHoleAward.transform.localScale = Vector3.one * 50;
            m_goHoleAward.transform.position = transform.position;
            // The icon copies the camera's rotation, so it faces the same way as the view.
            m_goHoleAward.transform.rotation = SCR_BallGame.ms_Instance._Camera.transform.rotation;
            
            string szHoleAwardItem = CSBallGameMgr._lstHoleAwardItem[uHoleIndex];
            // The three currency names are used directly as sprite names. Any other name is looked
            // up in the item config and its colour icon is shown. The index must be within
            // _lstHoleAwardItem.
            switch (szHoleAwardItem)
            {
                case "金币":
                case "金钱":
                case "钻石":
                    m_goHoleAward.GetComponent<UISprite>().spriteName = szHoleAwardItem;
                    break;
                default:
                    m_goHoleAward.GetComponent<UISprite>().spriteName = CSBaseItemCfg.GetData(CSBallGameMgr._lstHoleAwardItem[uHoleIndex]).f_sColorIconId;
                    break;
            }

        }
        public float f_fHoleLeft
        {
            get { return m_fHoleLeft; }
        }

        public float f_fHoleRight
        {
            get { return m_fHoleRight; }
        }


        private void OnDestroy()
        {
            Destroy(m_goHoleAward);
        }
    }
}
