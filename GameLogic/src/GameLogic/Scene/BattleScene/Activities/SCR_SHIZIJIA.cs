/*
 * Three seconds after Start, recruits one RecreateSoldierName soldier where this object stands,
 * spawns the Hero32_birth effect there, and destroys itself 0.1 seconds later.
 */
using GameLogic.InitData;
using GameLogic.Common;
using UnityEngine;

namespace GameLogic.Scene.BattleScene.Activities
{
    class SCR_SHIZIJIA : MonoBehaviour
    {
        private string RecreateSoldierName = "岩浆龙龟";
        void Start()
        {
            Invoke("Destroy", 3.0f);
        }

        void Destroy()
        {
            CSBattleMgr.f_instance.RecruitSoldiers(RecreateSoldierName, 1, transform.position, false, false, true, false, false, 0, 1f, false, false, false);
            GameObject _go = CSPrefabMgr.CreateGameObject("Hero32_birth");
            _go.transform.position = this.transform.position;
            Object.Destroy(gameObject, 0.1f);
        }
    }
}
