/*
 * Handles a click on the counsellor fight button. It reads the centred card's nickname and opens
 * the SelectHero window under the UIRoot in "PVC" mode. It then hides two panels of the main-line
 * window and stores the nickname in CSCounsellor._sFigthNikename for the coming fight. Finally it
 * destroys the whole counsellor UI hierarchy.
 */
using GameEngine.Tick;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Framework;
using GameLogic.InitData;
using GameLogic.Item.Counsellor;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.UI.MainlineScene.PVP;
using UnityEngine;

namespace GameLogic.UI.Counsellor
{
    class SCR_FightCounsellorBtn : MonoBehaviour {

        public GameObject showFightPanel;//显示切磋界面
        public SCR_3DChange scr_3dchange;

        private GameObject goSelectHero = null;
        private SCR_SelectHeroMgr m_scrSelectHeroMgr = null;

        void Start()
        {
            UIEventListener.Get(gameObject).onClick = OnClickFightCounsellor;
        }

        private void OnClickShowFightPanel(GameObject go)
        {
            showFightPanel.SetActive(true);
        }


        private void OnClickFightCounsellor(GameObject go)//切磋
        {
            //显示切磋界面
            //布阵，开启战斗
            string nikeName = scr_3dchange._lstObj[scr_3dchange.UCenterIndex].GetComponent<SCR_CounsellorProperty>().SNikeName;
            // The window is created only on the first click; a later click on this instance reuses
            // it.
            if (goSelectHero == null)
            {
                goSelectHero = CSPrefabMgr.CreateGameObject("SelectHero");
            }
            goSelectHero.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            goSelectHero.transform.localPosition = Vector3.zero;
            goSelectHero.transform.localScale = Vector3.one;
            goSelectHero.SetActive(true);
            m_scrSelectHeroMgr = goSelectHero.GetComponent<SCR_SelectHeroMgr>();
            // The window target and select type are set before Init(0), so Init runs with them in
            // place.
            m_scrSelectHeroMgr._SelectLevelWnd = GameObject.FindGameObjectWithTag("SelectLevelMgr");
            m_scrSelectHeroMgr.m_sSelectType = "PVC";
            m_scrSelectHeroMgr.Init(0);
            GameObject.FindGameObjectWithTag("MainlineWnd").transform.GetChild(2).gameObject.SetActive(false);
            GameObject.FindGameObjectWithTag("MainlineWnd").transform.GetChild(4).gameObject.SetActive(false);

            CSCounsellor._sFigthNikename = nikeName;
            // Destroys the topmost ancestor, which takes this button and the whole panel with it;
            // it comes last because the lines above still read scr_3dchange.
            Destroy(gameObject.transform.root.gameObject);
        }
    }
}
