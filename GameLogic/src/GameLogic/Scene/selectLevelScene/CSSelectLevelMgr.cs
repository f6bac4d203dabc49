/*
 * Gives the level-select screen a hero's stats, taken from CSRadarPropertyCfg and
 * CSHeroProperyData, through a singleton created on first access. Both public methods start by
 * calling SetCurProperty, which loads the named hero's current stats into instance fields. The
 * methods then read those fields, so the fields always hold the hero from the most recent query.
 * GetPropertyScale returns five current-to-maximum ratios. GetCurProperty returns six raw values
 * in a different order.
 */
using UnityEngine;
using GameLogic.Item;
using System.Collections.Generic;
using GameLogic.Config;
using GameLogic.InitData;

namespace GameLogic.Scene.selectLevelScene
{
    class CSSelectLevelMgr
    {
        private static CSSelectLevelMgr ms_instance;

        public static string ms_SelectTypeFrom //来自于哪种模式，pvp和
        {
            get;
            set;
        }

        public static CSSelectLevelMgr f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSSelectLevelMgr();
                }
                return ms_instance;
            }
        }

        /// <summary>
        /// These fields act as shared scratch space. SetCurProperty overwrites them on every query,
        /// and each public method reads them straight afterwards.
        /// </summary>
        float fCurAttackPower;
        float m_fCurLifeValue;
        float m_fCurMoveSpeed;
        float m_fCurAttackRange;
        float m_fCurHurtRange;
        float m_fAvdioCur;
        private void SetCurProperty(string sName)
        {
            CSRadarPropertyCfg radarProperty = CSRadarPropertyCfg.GetData(sName);
            fCurAttackPower = radarProperty.f_fCurAttackPower;
            m_fCurLifeValue = radarProperty.f_fCurLifeValue;
            m_fCurMoveSpeed = radarProperty.f_fCurMoveSpeed;
            m_fCurAttackRange = radarProperty.f_fCurAttackRange;
            m_fCurHurtRange = radarProperty.f_fCurHurtRange;
            // Avoidance comes from the hero property data, not the radar config. It has no
            // maximum, so only GetCurProperty returns it.
            CSHeroProperyData data = CSHeroProperyData.GetData(sName, true);
            m_fAvdioCur = data.f_fAvoid;
        }

        /// <summary>
        /// The ratios come in this order: attack power, life, move speed, attack range, hurt range.
        /// For example, a current attack of 30 against a maximum of 120 gives 0.25. A zero maximum
        /// yields 0 instead of the Infinity or NaN that float division would produce.
        /// </summary>
        public List<float> GetPropertyScale(string sName)
        {
            SetCurProperty(sName);
            CSRadarPropertyCfg radarProperty = CSRadarPropertyCfg.GetData(sName);
            List<float> listScale = new List<float>();
            float fMaxAttackPower = radarProperty.f_fMaxAttackPower;
            float fMaxLifeValue = radarProperty.f_fMaxLifeValue;
            float fMaxMoveSpeed = radarProperty.f_fMaxMoveSpeed;
            float fMaxAttackRange = radarProperty.f_fMaxAttackRange;
            float fMaxHurtRange = radarProperty.f_fMaxHurtRange;
            if(fMaxAttackPower != 0)
            {
                listScale.Add(fCurAttackPower / fMaxAttackPower);
            }
            else
            {
                listScale.Add(0);
            }
            if(fMaxLifeValue != 0)
            {
                listScale.Add(m_fCurLifeValue / fMaxLifeValue);
            }
            else
            {
                listScale.Add(0);
            }
            if(fMaxMoveSpeed != 0)
            {
                listScale.Add(m_fCurMoveSpeed / fMaxMoveSpeed);
            }
            else
            {
                listScale.Add(0);
            }
            if(fMaxAttackRange != 0)
            {
                listScale.Add(m_fCurAttackRange / fMaxAttackRange);
            }
            else
            {
                listScale.Add(0);
            }            
            if(fMaxHurtRange !=0)
            {
                listScale.Add(m_fCurHurtRange / fMaxHurtRange);
            }
            else
            {
                listScale.Add(0);
            }
            return listScale;
        }

        List<float> m_curPropertyList;
        /// <summary>
        /// This order (attack power, attack range, life, hurt range, move speed, avoidance) differs
        /// from GetPropertyScale, so an index means a different stat in each list.
        /// </summary>
        public List<float> GetCurProperty(string sName)
        {
            SetCurProperty(sName);
            // A new list is built on each call, so a list returned earlier is not changed by later
            // queries.
            m_curPropertyList = new List<float>();
            m_curPropertyList.Add((float)fCurAttackPower);
            m_curPropertyList.Add(m_fCurAttackRange);
            m_curPropertyList.Add(m_fCurLifeValue);
            m_curPropertyList.Add(m_fCurHurtRange);
            m_curPropertyList.Add(m_fCurMoveSpeed);
            m_curPropertyList.Add(m_fAvdioCur);
            return m_curPropertyList;
        }
    }

}
