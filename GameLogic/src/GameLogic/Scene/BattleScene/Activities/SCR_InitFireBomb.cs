/*
 * Burns the player's floor members within a radius of a fireball once per second for a configured
 * duration, then destroys the fireball's parent object. Awake reads the radius and damage from the
 * current field's building config and the duration from the activities value config. Start
 * schedules the teardown and fixes the damage center, and Update fires AddDamageOnRange at each
 * whole second. In NewGamingType fields, a burned soldier whose HP drops to zero is replaced by a
 * recruited RecreateSoldierName soldier at the same spot.
 */
using System.Collections.Generic;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Fight.Sufferer;
using GameLogic.InitData;
using UnityEngine;

namespace GameLogic.Scene.BattleScene.Activities
{
    class SCR_InitFireBomb : MonoBehaviour
    {
        /// <summary>
        /// Elapsed time, in seconds, at which the next hit lands; it advances by one after each
        /// hit, so with a duration of 3.5 hits land at 1, 2 and 3.
        /// </summary>
        private float hurtTimer = 1.0f;
        private List<SCR_Character> soldierProperty = new List<SCR_Character>();
        private string RecreateSoldierName = "岩浆龙龟";
        private float m_fHurtRange;
        private float m_fHurtNum;
        private float m_fDuration;
        private float timer = 0; 
        private Vector3 pos;
        private string m_sFieldType;
        void Awake()
        {
            m_sFieldType = CSSceneMgr.f_sCurFieldId;
            // Every field whose id contains FightThreeHeadsDragon shares one building config row
            // under that fixed key; any other field uses its own id as the key.
            if (m_sFieldType.Contains("FightThreeHeadsDragon"))
            {
                CSBuildingCfg _buildingInfo = CSBuildingCfg.GetData("FightThreeHeadsDragon");
                m_fHurtRange = _buildingInfo.f_fHurtRange;
                m_fHurtNum = _buildingInfo.f_fATK;
            }
            else
            {
                CSBuildingCfg _buildingInfo = CSBuildingCfg.GetData(m_sFieldType);
                m_fHurtRange = _buildingInfo.f_fHurtRange;
                m_fHurtNum = _buildingInfo.f_fATK;

            }
            
            CSActivitiesValueCfg _ActivitiesValueCfg = CSActivitiesValueCfg.GetData("三头蛇持续伤害时间");
            m_fDuration = _ActivitiesValueCfg.f_fNum;
        }

        void Start()
        {
            Invoke("DestroyFireBall", m_fDuration);
            // The position is captured once, so the damage center stays where the fireball was at
            // Start even if the object moves later.
            pos = this.transform.position;
        }

        void Update()
        {
            if (timer < m_fDuration)
            {
                timer += Time.deltaTime;
                if (timer >= hurtTimer)
                {
                    AddDamageOnRange();
                    hurtTimer = hurtTimer + 1.0f;
                }
            }
        }

        private void AddDamageOnRange()
        {
            CSBaseSufferer _soldier = null; float _distance = 0;
            for (int i = 0; i < CSBattleMgr.f_instance.f_playerTeam.f_lstFloorMembers.Count; i++)
            {
                _soldier = CSBattleMgr.f_instance.f_playerTeam.f_lstFloorMembers[i];
                _distance = Mathf.Abs((_soldier.f_position - pos).magnitude);

                if (_distance <= m_fHurtRange)
                {
                    _soldier.Hurt(null, Vector3.zero, Vector3.zero, 0, true, m_fHurtNum, false, " ", " ", 1f);
                    // Excluding soldiers that already have RecreateSoldierName's model keeps a
                    // recruited replacement from spawning another one when it dies.
                    if (m_sFieldType.Contains("NewGamingType") && _soldier.f_Property.m_fCurHP <= 0 && _soldier.GetModelName() != RecreateSoldierName)
                    {   
                        Vector3 xpos = _soldier.f_position;
                        GameObject _go = CSPrefabMgr.CreateGameObject("Hero32_birth");
                        _go.transform.position = xpos;
                        CSBattleMgr.f_instance.RecruitSoldiers(RecreateSoldierName, 1, xpos, false, false, true, false, false, 0, 1f, false, false, false);
                    }
                }
            }
        }

        void DestroyFireBall()
        {
            Destroy(gameObject.transform.parent.gameObject);
        }
    }
}
