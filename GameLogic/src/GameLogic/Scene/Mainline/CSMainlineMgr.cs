/*
 * Holds one shared instance that builds the main-city scene. It spawns a walking model for each
 * cached hero name, places the fort base, and owns a bubble object that is created on first use
 * and that heroes are added to and removed from. The hero names come from one comma-separated
 * string, which is split and cached; InitMainlineMgr spawns models only after that cache has been
 * filled. DestroyBubble returns the bubble to the pool and clears the field, so the next AddBubble
 * spawns a new one. The instance also stores a skill-point recover countdown that other code sets
 * and reads.
 */
using System;
using UnityEngine;
using GameLogic.Config;
using GameLogic.Item;
using GameLogic.Common;
using GameEngine.Pool;
using GameLogic.Common.Audio;
using GameLogic.InitData;

namespace GameLogic.Scene.Mainline
{
    class CSMainlineMgr
    {
        static CSMainlineMgr ms_instance;

        /// <summary>
        /// Created on the first AddBubble and shared by all heroes. Null means none exists, and
        /// every bubble method checks for that.
        /// </summary>
        SCR_MainCityBubble m_scrBubble = null;

        string[] m_arrShowHeroName;
        int m_uShowHeroNum;

        //M：193 新增主线关卡技能点获取倒计时
        int m_uSkillPointRecoverTime;

        private CSMainlineMgr()
        {
        }

        /// <summary>
        /// An empty string leaves the array null and the count at zero. Otherwise "A,B,C" gives
        /// three names, and an empty entry between two commas is kept as an empty name.
        /// </summary>
        void InitShowHeroName()
        {
            string sHeroName = CSInitHeroData.GetAllUnlockedHeroName();
            if (sHeroName.Length == 0)
            {
                return;
            }
            m_arrShowHeroName = sHeroName.Split(',');
            m_uShowHeroNum = m_arrShowHeroName.Length;
        }

        public void InitMainlineMgr()
        {
            // A zero count means no names were cached, so no models are spawned.
            if (m_uShowHeroNum == 0)
            {
                return;
            }
            
            InitShowHero();
        }

        void InitShowHero()
        {
            for (int i = 0; i < m_uShowHeroNum; i++)
            {
                string sHeroName = m_arrShowHeroName[i];
                CSSoldierCfg soliderCfg = CSSoldierCfg.GetData(sHeroName);
                // Each hero gets its own model from its config prefab. SCR_MainCitySolider.Init
                // then scales, places and animates it.
                GameObject modelObj = CSPrefabMgr.CreateCharacterModelObj(soliderCfg.prefabName, true);
                SCR_MainCitySolider mainCitySolider = modelObj.AddComponent<SCR_MainCitySolider>();
                mainCitySolider.Init(sHeroName, soliderCfg);
            }
        }

        public string[] f_arrShowHeroName
        {
            get { return m_arrShowHeroName; }
        }

        public void InitShowFort()
        {
            GameObject baseObj = CSPrefabMgr.CreateGameObject("Base");
            baseObj.transform.localPosition = new Vector3(-23.87f, 3, -33.6f);
            baseObj.transform.localRotation = Quaternion.Euler(0, 140, 0);
            baseObj.transform.localScale = new Vector3(2, 2, 2);

            baseObj.AddComponent<BoxCollider>();
            BoxCollider boxCollider = baseObj.GetComponent<BoxCollider>();
            // Box size is in the base object's local units, so with the 2x scale it covers twice
            // that in the world.
            boxCollider.size = new Vector3(6.63f, 6.87f, 2.04f);

            SCR_SceneFortMgr scrSceneFort = baseObj.AddComponent<SCR_SceneFortMgr>();
            scrSceneFort.SceneFortShape();
        }

        public void AddBubble(string sHeroName, GameObject goHero)
        {
            if (m_scrBubble == null)
            {
                GameObject bubbleObj = CSPrefabMgr.CreateGameObject("MainCityBubble");
                m_scrBubble = bubbleObj.GetComponent<SCR_MainCityBubble>();
            }
            m_scrBubble.AddHero(sHeroName, goHero.transform);
        }

        public void RemoveBubble(string sHeroName)
        {
            if (m_scrBubble != null)
            {
                m_scrBubble.RemoveHero(sHeroName);
            }
        }

        public void DestroyBubble()
        {
            if (m_scrBubble != null)
            {
                // The bubble goes back to the pool rather than being destroyed. Clearing the field
                // makes the next AddBubble spawn a fresh one.
                CSPoolManager.Despawn(m_scrBubble.gameObject);
                m_scrBubble = null;
            }
        }

        public void RefreshBubble()
        {
            if (m_scrBubble != null)
            {
                m_scrBubble.RefreshBubble();
            }
        }

        /// <summary>
        /// Creates the instance only if it is absent. f_instance does the same on first read, so
        /// either path yields the one shared object.
        /// </summary>
        public static void Init()
        {
            if (ms_instance == null)
            {
                ms_instance = new CSMainlineMgr();
            }
        }

        public static CSMainlineMgr f_instance
        {
            get
            {
                if (ms_instance == null)
                {
                    ms_instance = new CSMainlineMgr();
                }
                return ms_instance;
            }
        }
        //M:193 新增关卡技能点倒计时
        public int f_uSkillPointRecoverTime
        {
            get { return m_uSkillPointRecoverTime; }
            set { m_uSkillPointRecoverTime = value; }
        }

    }
}
