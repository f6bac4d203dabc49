/*
 * Builds and runs the PVP counsellor selection panel. CreateSelectCounsellor makes one card per
 * chosen name, taken either from the names stored in CSCounsellor._RandomCounsellorNames or, when
 * that string holds "not exist", from up to three random owned counsellors. It writes the shown
 * names back to that static string, passes them to InsertRandomCounsellorNames and hands the cards
 * to ShowSelectCounsellor. The OK button's sprite follows CSCounsellor._OnBattleCounsellor every
 * frame, and clicking OK while it is set records the choice, returns to the main city, starts PVP
 * hero selection and destroys this panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Scene;
using GameLogic.Config;
using GameLogic.Item.Counsellor;
using GameLogic.Common;
using GameLogic.Rpc;

namespace GameLogic.UI.MainlineScene.PVP
{
    public class SCR_SelectCounsellorMgr : MonoBehaviour
    {
        public Transform _SelectCounsellorBg;
        public SCR_PVPBtn _scrPVPBtn;
        /// <summary>
        /// True only between a press and a release on OK while a counsellor is selected; Update
        /// reads it to choose the pressed sprite.
        /// </summary>
        bool m_isPressOKBtn;
        /// <summary>
        /// When true, CreateSelectCounsellor only reactivates this panel instead of building new
        /// cards.
        /// </summary>
        public static bool isCreateCounsellor; 
        GameObject m_OKBtn;

        UISprite m_SpriteOKBtn;
        void Start()
        {
            // Child index 1 must be the OK button; the listeners are added with += so any others
            // already on it stay attached.
            m_OKBtn = transform.GetChild(1).gameObject;
            m_SpriteOKBtn = m_OKBtn.GetComponent<UISprite>();
            m_SpriteOKBtn.spriteName = "蓝按钮_不可用";
            UIEventListener.Get(m_OKBtn).onClick += OnClickOKBtn;
            UIEventListener.Get(m_OKBtn).onPress += OnPressOKBtn;
            m_isPressOKBtn = false; 
        }

        void Update()
        {
            // Repaints every frame, so the sprite tracks selection changes made elsewhere; with
            // nothing selected the sprite set in Start is forced and the press flag is ignored.
            if(CSCounsellor._OnBattleCounsellor == null)
            {
                m_SpriteOKBtn.spriteName = "蓝按钮_不可用";
                return;
            }
            if (m_isPressOKBtn == false)
                m_SpriteOKBtn.spriteName = "蓝按钮_正常";
            else
                m_SpriteOKBtn.spriteName = "蓝按钮_按下";
        }

        /// <summary>
        /// Each card is reparented under _SelectCounsellorBg with unit scale and zero local
        /// position, so all cards start stacked at its centre.
        /// </summary>
        public void ShowSelectCounsellor(List<GameObject> lstCounsellor)
        {
            for (int i = 0; i < lstCounsellor.Count; i++)
            {
                lstCounsellor[i].transform.parent = _SelectCounsellorBg;
                lstCounsellor[i].transform.localScale = Vector3.one;
                lstCounsellor[i].transform.localPosition = Vector3.zero;
            }

            gameObject.SetActive(true);
        }

        public void CreateSelectCounsellor()
        {
            if (isCreateCounsellor == true)
                gameObject.SetActive(true);
            else
            {
                List<string> lstTempName = new List<string>();
                // "not exist" marks that no draw is stored, so the candidates are every owned
                // counsellor key; otherwise the stored names are reused and the same cards come
                // back.
                if (CSCounsellor._RandomCounsellorNames == "not exist")
                {
                    foreach (string first in CSCounsellor.OwneredCounsellorList.Keys)
                    {
                        lstTempName.Add(first);
                    }
                }
                else
                {
                    // Expects up to three names joined by '/', as built below.
                    string[] arrStr = CSCounsellor._RandomCounsellorNames.Split('/');
                    lstTempName.AddRange(arrStr);
                }

                string[] arrSCounsellorName = lstTempName.ToArray();
                List<int> lstCounsellorRancom = new List<int>();
                List<GameObject> tempStrLstCounsellor = new List<GameObject>();

                if (CSCounsellor._RandomCounsellorNames == "not exist")
                {
                    // Draws three distinct indexes, or as many as there are owned adjutants.
                    while (lstCounsellorRancom.Count < Math.Min(3, arrSCounsellorName.Length))
                    {
                        // Repeated indexes are dropped and drawn again, e.g. with 5 owned names
                        // the loop stops after 3 distinct indexes such as 4, 0, 2; with 2 owned it
                        // stops at 2.
                        int nRandom = UnityEngine.Random.Range(0, arrSCounsellorName.Length);
                        if (!lstCounsellorRancom.Contains(nRandom))
                            lstCounsellorRancom.Add(nRandom);
                    }
                }
                else
                {
                    // Every stored name is used, in its stored order.
                    for (int n = 0; n < arrSCounsellorName.Length; n++)
                        lstCounsellorRancom.Add(n);
                }
                // Cleared here and rebuilt in the loop, so it ends up holding exactly the names
                // shown.
                CSCounsellor._RandomCounsellorNames = ""; 
                for (int i = 0; i < lstCounsellorRancom.Count; i++)
                {
                    GameObject tempCounsellor = CSPrefabMgr.CreateGameObject("Counsellor");
                    SCR_SelectCounsellor scrTempSelect = tempCounsellor.GetComponent<SCR_SelectCounsellor>();
                    scrTempSelect.currentCounsellorName = arrSCounsellorName[lstCounsellorRancom[i]];
                    // Each name needs a config entry, and SIntro needs a '/' because its parts 0
                    // and 1 fill label children 2 and 3.
                    CSCounsellorCfg info = CSCounsellorCfg.GetData(arrSCounsellorName[lstCounsellorRancom[i]]);
                    tempCounsellor.transform.GetChild(0).GetComponent<UISprite>().spriteName = info.SImgName;
                    tempCounsellor.transform.GetChild(1).GetComponent<UILabel>().text = info.SDisplayName;
                    string[] strAttribute = info.SIntro.Split('/');
                    tempCounsellor.transform.GetChild(2).GetComponent<UILabel>().text = strAttribute[0];
                    tempCounsellor.transform.GetChild(3).GetComponent<UILabel>().text = strAttribute[1];
                    TweenPosition tpTemp = tempCounsellor.GetComponent<TweenPosition>();
                    // Card 0 slides 361 units left, card 1 stays centred and card 2 slides 361
                    // right; child 6 is moved the opposite way by the same amount, offsetting that
                    // slide.
                    switch (i)
                    {
                        case 0:
                            tpTemp.to = Vector3.left * 361;
                            tempCounsellor.gameObject.transform.GetChild(6).gameObject.transform.position += (Vector3.right * 361);
                            break;
                        case 1:
                            break;
                        case 2:
                            tpTemp.to = Vector3.right * 361;
                            tempCounsellor.gameObject.transform.GetChild(6).gameObject.transform.position += (Vector3.left * 361);
                            break;
                    }
                    CSCounsellor ccTempcfg = CSCounsellor.OwneredCounsellorList[arrSCounsellorName[lstCounsellorRancom[i]]];
                    // Appends with a trailing '/', e.g. three cards A, B, C give "A/B/C/".
                    CSCounsellor._RandomCounsellorNames += arrSCounsellorName[lstCounsellorRancom[i]] + "/";
                    tempStrLstCounsellor.Add(tempCounsellor.gameObject);
                }

                // Strips only that last '/', turning "A/B/C/" into "A/B/C".
                string strNames = CSCounsellor._RandomCounsellorNames.Remove(CSCounsellor._RandomCounsellorNames.LastIndexOf('/'), 1);
                CSGac2GasShellCall.InsertRandomCounsellorNames(strNames);
                ShowSelectCounsellor(tempStrLstCounsellor);
            }
        }
        public void OnPressOKBtn(GameObject go, bool isPress)
        {
            if (isPress)
            {
                // A press is ignored while nothing is selected, so the button never shows as
                // pressed then.
                if (CSCounsellor._OnBattleCounsellor != null)
                {
                    m_SpriteOKBtn.spriteName = "蓝按钮_按下";
                    m_isPressOKBtn = true;
                }
            }
            else
            {
                // A release always clears the press flag and restores the sprite that matches the
                // current selection.
                m_isPressOKBtn = false;
                if (CSCounsellor._OnBattleCounsellor == null)
                    m_SpriteOKBtn.spriteName = "蓝按钮_不可用";
                else
                    m_SpriteOKBtn.spriteName = "蓝按钮_正常";
            }
        }
        public void OnClickOKBtn(GameObject go)
        {
            // Clicking with no selection does nothing; otherwise the chosen card's name is stored
            // in _sOnBattleCounsellorName, and the main city and PVP hero selection take over
            // before this panel is destroyed.
            if (CSCounsellor._OnBattleCounsellor != null)
            {
                CSCounsellor._sOnBattleCounsellorName = CSCounsellor._OnBattleCounsellor.GetComponent<SCR_SelectCounsellor>().currentCounsellorName;
                CSCounsellor._OnBattleCounsellor.transform.GetChild(5).gameObject.SetActive(false);
                m_SpriteOKBtn.spriteName = "副官_ 按钮不可用";
                // Close
                CSSceneMgr.ShowMainCity(true);
                _scrPVPBtn.CreatePVPSelectHero();
                _scrPVPBtn._PVPPanelBg.SetActive(false);
                Destroy(gameObject);
            }
        }
    }
}
