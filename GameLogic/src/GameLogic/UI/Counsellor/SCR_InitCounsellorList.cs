/*
 * Builds the counsellor carousel in Awake, one CounsellorCard prefab per name in
 * CSCounsellorCfg.LNameList, in list order. Each card is tagged with its name, given its
 * unselected sprite, parented under the first child and appended to the SCR_3DChange list. The
 * carousel component is enabled only after every card has been added.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene;
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Common;

namespace GameLogic.UI.Counsellor
{
    class SCR_InitCounsellorList : MonoBehaviour
    {
        void Awake()
        {
           //添加Counsellor
            List<string> lNameList = CSCounsellorCfg.LNameList;
            for (int i = 0; i < lNameList.Count; i++)
            {

                GameObject objCounsillorCard_Local = CSPrefabMgr.CreateGameObject("CounsellorCard");
                //添加脚本控件
                objCounsillorCard_Local.GetComponent<SCR_CounsellorProperty>().SNikeName = lNameList[i];
                CSCardSpriteCfg temp = CSCardSpriteCfg.GetData(lNameList[i]);

                objCounsillorCard_Local.GetComponent<UISprite>().spriteName = temp.f_sSelectUnSprite;
                objCounsillorCard_Local.transform.parent = gameObject.transform.GetChild(0);

                //将加入的子物体添加到3DChange里完成后续操作
                GetComponentInChildren<SCR_3DChange>()._lstObj.Add(objCounsillorCard_Local);
            }
            //刷新3DChange
            GetComponentInChildren<SCR_3DChange>().enabled = true;
        }
    }
}
