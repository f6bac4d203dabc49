/*
 * Keeps one fort technology object per study type for each side, in two static dictionaries keyed
 * by the TaskTechStudyType value. StudyTech creates the object for a known type on first use and
 * moves it from NoStudy to Study, running the StudyFinish hook. UseTech succeeds only for a
 * studied tech whose subclass override acts. CSFortSkill casts a battle skill and stays in the
 * Using state until a one-shot tick returns it to Study. CSFarmerTech can be studied three times,
 * reopening itself after each of the first two.
 */
using System.Collections.Generic;
using GameEngine.Tick;
using GameLogic.Config;

namespace GameLogic.Scene.BattleScene.Tech
{
    class CSBaseFortTech
    {
        /// <summary>
        /// Created lazily by StudyTech; ClearTechState empties the dictionaries but keeps them.
        /// </summary>
        public static Dictionary<int, CSBaseFortTech> ms_dictPlayerFortTech;
        public static Dictionary<int, CSBaseFortTech> ms_dictEnemyFortTech;

        protected int m_uTechLevel = 0;
        protected EFortTechState m_techState;
        protected string m_sTechName;
        protected bool m_bPlayer;
        public CSBaseFortTech(string sName, bool bPlayer = false)
        {
            m_sTechName = sName;
            m_techState = EFortTechState.efts_NoStudy;
            m_bPlayer = bPlayer;
        }

        /// <summary>
        /// Always returns true, which makes the final check in StudyTech succeed.
        /// </summary>
        private bool DoStudy()
        {
            m_techState = EFortTechState.efts_Study;
            StudyFinish();
            return true;
        }

        void OnTick()
        {
            m_techState = EFortTechState.efts_Study;
            StudyFinish();
        }

        protected virtual void StudyFinish()
        { 
        }

        protected virtual bool UseTech()
        {
            return false;
        }

        EFortTechState f_FortTechState { get { return m_techState; } }

        public static EFortTechState GetFortTechState(TaskTechStudyType studyType, bool bPlayer = false)
        {
            // A side with no dictionary yet, or a type never studied, reads as NoStudy.
            Dictionary<int, CSBaseFortTech> mDictFortTech = bPlayer ? ms_dictPlayerFortTech : ms_dictEnemyFortTech;
            if (mDictFortTech == null || !mDictFortTech.ContainsKey((int)studyType))
            {
                return EFortTechState.efts_NoStudy;
            }
            return mDictFortTech[(int)studyType].f_FortTechState;
        }

        public static bool StudyTech(TaskTechStudyType studyType, bool bPlayer = false)
        {
            if (bPlayer && ms_dictPlayerFortTech == null)
            {
                ms_dictPlayerFortTech = new Dictionary<int, CSBaseFortTech>();
            }
            else if (!bPlayer && ms_dictEnemyFortTech == null)
            {
                ms_dictEnemyFortTech = new Dictionary<int, CSBaseFortTech>();
            }

            // An existing entry is kept, so studying a type again does not rebuild it.
            if ((bPlayer && !ms_dictPlayerFortTech.ContainsKey((int)studyType)) ||
                (!bPlayer && !ms_dictEnemyFortTech.ContainsKey((int)studyType)))
            {
                CSBaseFortTech mBaseTech = null;
                switch (studyType)
                {
                    // Types not listed here store no entry.
                    case TaskTechStudyType.出农民:
                        mBaseTech = new CSFarmerTech("出农民", bPlayer);
                        break;
                    case TaskTechStudyType.升级攻防:
                        mBaseTech = new CSUpPropertyTech("升级攻防", bPlayer);
                        break;
                    case TaskTechStudyType.加速:
                        // The base class is used as is, so its UseTech always returns false.
                        mBaseTech = new CSBaseFortTech("加速", bPlayer);
                        break;
                    case TaskTechStudyType.轰炸:
                        mBaseTech = new CSFortSkill("英雄横向冲击波", bPlayer);
                        break;
                    case TaskTechStudyType.回城:
                        mBaseTech = new CSFortSkill("集火", bPlayer);
                        break;
                    case TaskTechStudyType.核武器:
                        mBaseTech = new CSFortSkill("核武器", bPlayer);
                        break;
                }

                if (mBaseTech != null && bPlayer)
                {
                    ms_dictPlayerFortTech[(int)studyType] = mBaseTech;
                }
                else if (mBaseTech != null)
                {
                    ms_dictEnemyFortTech[(int)studyType] = mBaseTech;
                }
            }

            Dictionary<int, CSBaseFortTech> mDictFortTech = bPlayer ? ms_dictPlayerFortTech : ms_dictEnemyFortTech;
            // True in every case: no entry, already studied or in use, or a fresh study through
            // DoStudy, which returns true; the real effect is the state change.
            return mDictFortTech == null || 
                !mDictFortTech.ContainsKey((int)studyType) || 
                mDictFortTech[(int)studyType].m_techState != EFortTechState.efts_NoStudy || 
                mDictFortTech[(int)studyType].DoStudy();
        }

        public static void ClearTechState()
        {
            if (ms_dictPlayerFortTech != null)
            {
                ms_dictPlayerFortTech.Clear();
            }
            if (ms_dictEnemyFortTech != null)
            {
                ms_dictEnemyFortTech.Clear();
            }
        }

        public static bool UseTech(TaskTechStudyType studyType, bool bPlayer = false)
        {
            // A missing dictionary is replaced by an empty local one, so the lookup fails and
            // false is returned; nothing is stored.
            Dictionary<int, CSBaseFortTech> mDictPlayer = bPlayer ? ms_dictPlayerFortTech : ms_dictEnemyFortTech;
            if (mDictPlayer == null)
            {
                mDictPlayer = new Dictionary<int, CSBaseFortTech>();
            }
            // Requires the Study state, so a skill in Using or a tech not yet studied cannot fire.
            return mDictPlayer.ContainsKey((int)studyType) && 
                mDictPlayer[(int)studyType].f_FortTechState == EFortTechState.efts_Study && 
                mDictPlayer[(int)studyType].UseTech();
        }
    }

    class CSFortSkill : CSBaseFortTech
    {
        CSBattlefieldSoliderCfg m_BattlefieldSolidesCfg;
        CSTick m_tick;
        public CSFortSkill(string sName, bool bPlayer = false)
            :
            base(sName, bPlayer)
        {
            // Config is read for the field that is current when the tech is first studied.
            m_BattlefieldSolidesCfg = CSBattlefieldSoliderCfg.GetData(CSSceneMgr.f_sCurFieldId);
        }

        protected override bool UseTech()
        {
            bool bSuccess = CSBattleMgr.f_instance.DoSkill(m_sTechName, false);
            if (bSuccess)
            {
                // The config value times 1000: 2.5 gives a tick interval of 2500.
                int uTime = (int)(CSSkillValueCfg.GetData(m_sTechName).f_fNum * 1000f);
                // Using blocks further UseTech calls until OnTick restores Study.
                m_techState = EFortTechState.efts_Using;
                m_tick = CSBattleMgr.f_instance.RegisterTick(OnTick, uTime);
            }
            return bSuccess;
        }

        void OnTick()
        {
            m_techState = EFortTechState.efts_Study;
            // Unregistered on its first firing, so the tick acts once per use.
            CSBattleMgr.f_instance.UnRegisterTick(m_tick);
        }
    }

    class CSFarmerTech : CSBaseFortTech
    {
        string m_sTechName;
        public CSFarmerTech(string sName, bool bPlayer = false)
            :
            base(sName, bPlayer)
        {
            // Holds the same name as the base field and is used for the UI lookup below.
            m_sTechName = sName;
            m_uTechLevel = 0;
        }

        protected override void StudyFinish()
        {
            CSBattleMgr.f_instance.TechUpgrade(false);
            // Studies one and two give levels 1 and 2 and reopen the tech as NoStudy; the third
            // leaves it in Study, so no further study is taken.
            m_uTechLevel += 1;
            if (m_uTechLevel < 3)
            {
                m_techState = EFortTechState.efts_NoStudy;
                // On each reopening study, the enemy tech UI item of this name is told that a
                // study finished.
                GameLogic.UI.Demo2Scene.Fort.SCR_EnemyLevelTechMgr.f_instance.GetCSEnemyTechItem(m_sTechName).StudyFinish();
            }
        }
    }
}
