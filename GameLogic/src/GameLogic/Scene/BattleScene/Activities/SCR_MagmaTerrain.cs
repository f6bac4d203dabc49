/*
 * Burns every player floor member for the current field's building ATK value at intervals of at
 * least one second, with no range check. OnEnable reloads the damage value each time the object is
 * enabled, and Update drives the interval.
 */
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.Fight.Sufferer;
using GameLogic.InitData;
using UnityEngine;

namespace GameLogic.Scene.BattleScene.Activities
{
    class SCR_MagmaTerrain : MonoBehaviour
    {
        private float hurtTimer = 1.0f;
        private float timer = 0;
        private float m_fHurtNum;
        private List<SCR_Character> soldierProperty = new List<SCR_Character>();

        private void OnEnable()
        {
            CSBuildingCfg _buildingInfo = CSBuildingCfg.GetData(CSSceneMgr.f_sCurFieldId);
            m_fHurtNum = _buildingInfo.f_fATK;
        }

        void Update()
        {
            if (timer >= hurtTimer)
            {
                AddDamageOnRange();
                // Resetting to zero drops the overshoot, so each hit comes at least one second
                // plus a frame after the previous one.
                timer = 0;
            }
            else
            {
                timer += Time.deltaTime;
            }
        }

        private void AddDamageOnRange()
        {
            CSBaseSufferer _soldier = null;
            for (int i = 0; i < CSBattleMgr.f_instance.f_playerTeam.f_lstFloorMembers.Count; i++)
            {
                _soldier = CSBattleMgr.f_instance.f_playerTeam.f_lstFloorMembers[i];
                _soldier.Hurt(null, Vector3.zero, Vector3.zero, 0, true, m_fHurtNum, false, " ", " ", 1f);
            }
        }
    }
}
