/*
 * Tracks one battle's star task goal and feeds its progress to the SCR_TaskGoalStar UI.
 * ShowTaskGoal creates or reuses a single static instance. InitTaskGoal reads the field's task
 * type and goal from config, parses the type string into a category plus parameters, and builds
 * the TaskGoal prefab under UIRoot. Battle code then calls the Ret* methods, each of which ignores
 * events unless the category matches and pushes the new count to the UI. Survival tasks also keep
 * a list of live soldiers and a periodic tick that shows the time left, and PauseTime shifts their
 * birth times so frozen time is not counted.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Common;
using GameLogic.Config;
using GameEngine.Tick;
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene.BattleScene;

namespace GameLogic.Scene.BattleScene.TaskGoal
{
    class CSTaskGoalStar
    {
        /// <summary>
        /// Category after InitTaskGoal parsing, such as "死亡", "击杀" or "存活"; types with no parsed
        /// prefix or suffix keep their full config string.
        /// </summary>
        string m_sTaskType;
        int m_uGoalValue;
        GameObject m_goTaskGoal;

        int m_uDeathCount;  //英雄死亡数
        string m_sDeathType;

        int m_uSummonCount;  // 召唤物创建数
        string m_sSummonType;

        int m_uKillCount;  //击杀数
        string m_sKillAttacker;
        string m_sKillSufferer;

        /// <summary>
        /// Created only for survival tasks; PauseTime and GameStart read it directly.
        /// </summary>
        List<CSCharacter> m_lstSurvivalSoldier;   // 存活的兵
        static public bool ms_bSurvivalTask;
        string m_sSurvivalSoldier;
        float m_fSurvivalTime;
        /// <summary>
        /// Real time when the current pause began; 0 means no pause is pending.
        /// </summary>
        float m_fPauseTime;
        bool m_bGameStart = false;
        CSTick m_tickSurvival;

        int m_uBattleTime ;  //战斗时间
        int m_uFortLevel;   //基地等级

        /// <summary>
        /// Last time scale seen by PauseTime; it starts at -1 so the first pause is recorded.
        /// </summary>
        float fPreTimeScale = -1;

        static CSTaskGoalStar ms_instance;

        CSTaskGoalStar()
        {
        }

        public static void ShowTaskGoal(bool bShow, string sCurFieldId)
        {
            // Cleared on every call; InitTaskGoal sets it again only for a survival task.
            ms_bSurvivalTask = false;
            if (bShow)
            {
                // An existing instance is reinitialised rather than replaced.
                if (ms_instance == null)
                    ms_instance = new CSTaskGoalStar();

                ms_instance.InitTaskGoal(sCurFieldId);
            }
            else
                ms_instance = null;
            
        }

        void InitTaskGoal(string sCurFieldID)
        {
            m_uDeathCount = 0;
            m_uKillCount = 0;
            m_uSummonCount = 0;
            m_sSurvivalSoldier = "";
            m_bGameStart = false;
            m_sTaskType = CSBattleTaskGaolCfg.GetData(sCurFieldID).f_sTaskType;
            m_uGoalValue = CSBattleTaskGaolCfg.GetData(sCurFieldID).f_uGoalValue;
            if (m_sTaskType.Contains("死亡"))
            {
                // Drops the two-character suffix, so "全部死亡" gives the death type "全部".
                m_sDeathType = m_sTaskType.Substring(0, m_sTaskType.Length - 2);
                m_sTaskType = "死亡";
            }
            else if (m_sTaskType.Contains("基地升级"))
            {
                m_uBattleTime = CSBattleValueCfg.GetData("战斗时间").f_uNum;
                // The characters after the four-character prefix are the target fort level, so
                // "基地升级3" gives 3; int.Parse throws if they are not digits.
                m_uFortLevel = int.Parse(m_sTaskType.Substring(4, m_sTaskType.Length - 4));
                m_sTaskType = "基地升级";             
            }
            else if (m_sTaskType.Contains("时间"))
            {
                // "逆时间" also reaches this branch and keeps its full name, which RetTimeCount
                // handles alongside "时间".
                switch (sCurFieldID)
                {
                    case "NewGamingType":
                        m_uBattleTime = CSActivitiesValueCfg.GetData("NewGamingType").f_uNum;
                        break;
                    case "threeMinutes":
                        m_uBattleTime = CSActivitiesValueCfg.GetData("threeMinutes").f_uNum;
                        break;
                    case "FightGoldHill":
                        m_uBattleTime = CSActivitiesValueCfg.GetData("FightGoldHill").f_uNum;
                        break;
                    case "Woodcutting1":
                        m_uBattleTime = CSBattleValueCfg.GetData("伐木时间").f_uNum;
                        break;
                    default:
                        m_uBattleTime = CSBattleValueCfg.GetData("战斗时间").f_uNum;
                        break;
                }
            }
            else if (m_sTaskType.Contains("召唤"))
            {
                // Drops the two-character prefix, so "召唤X" gives the summon type X.
                m_sSummonType = m_sTaskType.Substring(2, m_sTaskType.Length - 2);
                m_sTaskType = "召唤";
            }
            else if (m_sTaskType.Contains("击杀"))
            {
                // "A击杀B" splits into attacker A and sufferer B; both sides must be non-empty, or
                // index 1 is out of range.
                string[] sKillType = m_sTaskType.Split(new string[] { "击杀" }, System.StringSplitOptions.RemoveEmptyEntries);
                m_sKillAttacker = sKillType[0];
                m_sKillSufferer = sKillType[1];
                m_sTaskType = "击杀";
            }
            else if (m_sTaskType.Contains("存活"))
            {
                m_lstSurvivalSoldier = new List<CSCharacter>();
                ms_bSurvivalTask = true;
                // The soldier name part before the two-character suffix; SoldierBirth and
                // SoldierDeath match it as a substring.
                m_sSurvivalSoldier = m_sTaskType.Substring(0, m_sTaskType.Length - 2);
                m_sTaskType = "存活";
            }

            m_goTaskGoal = CSPrefabMgr.CreateGameObject("TaskGoal");
            m_goTaskGoal.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            m_goTaskGoal.transform.localPosition = Vector3.zero;
            m_goTaskGoal.transform.localScale = Vector3.one;

            SCR_TaskGoalStar taskScript = m_goTaskGoal.GetComponent<SCR_TaskGoalStar>();
            taskScript.ShowTaskGoal(m_sTaskType, m_uGoalValue, sCurFieldID, m_sSurvivalSoldier);
        }

        /// <summary>
        /// 处理生存时间区域停顿问题
        /// </summary>
        /// <param name="fTimeScale"></param>
        public void PauseTime(float fTimeScale)
        {
            int nCount = m_lstSurvivalSoldier.Count;
            // Nothing is adjusted when no soldiers are tracked or the game is over.
            if (nCount > 0 && !CSBattleMgr.f_instance.f_bGameOver)
            {
                // Repeated calls with scale 0 keep the first pause start, because fPreTimeScale is
                // already 0.
                if (fTimeScale == 0)
                {
                    if (fPreTimeScale != 0)
                        m_fPauseTime = Time.realtimeSinceStartup;
                    fPreTimeScale = 0;
                }
                else
                {
                    // Acts only after a recorded pause; a nonzero scale with nothing pending
                    // changes nothing.
                    if (m_fPauseTime > 0)
                    {
                        // Paused duration: a pause from 10 s to 14 s real time adds 4 to every
                        // tracked soldier's birth time, so the survival countdown ignores it.
                        m_fPauseTime = Time.realtimeSinceStartup - m_fPauseTime;
                        for (int i = 0; i < nCount; i++)
                        {
                            m_lstSurvivalSoldier[i].f_fBirthTime += m_fPauseTime;
                        }
                        m_fPauseTime = 0;
                        fPreTimeScale = fTimeScale;
                    }
                }
            }
        }

        public void GameStart()
        {
            m_bGameStart = true;
            int nCount = m_lstSurvivalSoldier.Count;
            if (m_bGameStart && ms_bSurvivalTask && m_tickSurvival == null && m_lstSurvivalSoldier.Count > 0)
            {
                // Every soldier already tracked restarts its survival time from game start.
                float fTime = Time.realtimeSinceStartup;
                for (int i = 0; i < nCount; i++)
                {
                    m_lstSurvivalSoldier[i].f_fBirthTime = fTime;
                }
                // The m_tickSurvival null check keeps a second GameStart from registering another
                // tick.
                m_tickSurvival = CSBattleMgr.f_instance.RegisterTick(RefreshSurvivalTime, 100);
                SCR_TaskGoalStar.f_instance.CreateSurvivalSlider(true);
            }
        }

        public void SoldierBirth(CSCharacter character, string sSoldierName)
        {
            if (m_sTaskType != "存活" || !sSoldierName.Contains(m_sSurvivalSoldier) || !SCR_TaskGoalStar.f_instance.HasCompleteTask())
                return;

            m_lstSurvivalSoldier.Add(character);
            // Before GameStart the soldier is only recorded; GameStart then registers the tick.
            if (m_bGameStart && m_tickSurvival == null)
            {
                m_tickSurvival = CSBattleMgr.f_instance.RegisterTick(RefreshSurvivalTime, 100);
                SCR_TaskGoalStar.f_instance.CreateSurvivalSlider(true);
            }
        }

        public void SoldierDeath(CSCharacter character, string sSoldierName)
        {
            if (m_sTaskType != "存活" || !sSoldierName.Contains(m_sSurvivalSoldier))
                return;

            m_lstSurvivalSoldier.Remove(character);

            // The tick and slider go away when the last tracked soldier dies; a later birth
            // registers them again.
            if (m_lstSurvivalSoldier.Count == 0)
            {
                UnRegisterSurvivalTick();
            }
        }

        public void UnRegisterSurvivalTick()
        {
            // Returns early when no tick is registered, so repeated calls do nothing.
            if(m_tickSurvival == null)
            {
                return;
            }

            if (SCR_TaskGoalStar.f_instance != null)
            {
                SCR_TaskGoalStar.f_instance.DestroySurvivalSlider();
            }
            CSBattleMgr.f_instance.UnRegisterTick(m_tickSurvival);
            m_tickSurvival = null;
        }

        void RefreshSurvivalTime()
        {
            int nCount = m_lstSurvivalSoldier.Count;
            if (nCount > 0)
            {
                // Finds the earliest birth time, so the countdown follows
                // the longest-lived tracked soldier.
                float fEarliestSoldierBirthTime = m_lstSurvivalSoldier[0].f_fBirthTime;
                for (int i = 0; i < nCount; i++)
                {
                    float fTemp = m_lstSurvivalSoldier[i].f_fBirthTime;
                    if (fTemp < fEarliestSoldierBirthTime)
                    {
                        fEarliestSoldierBirthTime = fTemp;
                    }
                }
                // Goal minus elapsed time: a goal of 60 with the earliest birth 20 s ago gives 40;
                // the value can go below 0.
                m_fSurvivalTime = m_uGoalValue - (Time.realtimeSinceStartup - fEarliestSoldierBirthTime);
                SCR_TaskGoalStar.f_instance.RefreshSurvivalTime(m_fSurvivalTime, m_uGoalValue);
            }
            else
            {
                SCR_TaskGoalStar.f_instance.DestroySurvivalSlider();
            }
        }

        public void RetKillSoldierCount(string sAttacker, string sSufferer)
        {
            if (m_sTaskType != "击杀")
                return;

            if (sAttacker == m_sKillAttacker && sSufferer == m_sKillSufferer)
            {
                // Both names must match exactly; the pre-increment sends the new count.
                SCR_TaskGoalStar.f_instance.RetTaskGoalInfo(m_sTaskType, ++m_uKillCount, m_uGoalValue);
            }
        }

        public void RetKillCount()
        {
            if (m_sTaskType != "杀敌")
                return;

            // Every call counts one kill for the "杀敌" task.
            SCR_TaskGoalStar.f_instance.RetTaskGoalInfo(m_sTaskType, ++m_uKillCount, m_uGoalValue);
        }

        public void RetHeroDeath(string sHero)
        {
            if (m_sTaskType != "死亡")
                return;

            // "全部" counts every hero's death; the UI is refreshed even when the hero does not
            // match.
            if (m_sDeathType == "全部" || m_sDeathType == sHero)           
                m_uDeathCount++;           

            SCR_TaskGoalStar.f_instance.RetTaskGoalInfo(m_sTaskType, m_uDeathCount, m_uGoalValue);
        }

        public void RetTimeCount(int uCount)
        {
            switch (m_sTaskType)
            {
                case "时间":
                case "逆时间":
                    // Turns the count into goal time left: battle time 180, goal 60 and a count of
                    // 150 give 60 - (180 - 150) = 30.
                    uCount = m_uGoalValue - (m_uBattleTime - uCount);
                    // Once the result is negative, the UI is no longer updated.
                    if (uCount < 0)
                        break;
                    SCR_TaskGoalStar.f_instance.RetTaskGoalInfo(m_sTaskType, uCount, -1);
                    break;
                case "基地升级":
                    uCount = m_uGoalValue - (m_uBattleTime- uCount);
                    if (uCount < 0)
                        break;
                    // Passes the target fort level where the time tasks pass -1.
                    SCR_TaskGoalStar.f_instance.RetTaskGoalInfo(m_sTaskType, uCount, m_uFortLevel);
                    break;
            }
            
        }

        public void RetSummonCount(string sHero)
        {
            if (m_sTaskType != "召唤")
                return;

            if (m_sSummonType == sHero)
                ++m_uSummonCount;
            // The UI is refreshed on every summon event, matched or not.
            SCR_TaskGoalStar.f_instance.RetTaskGoalInfo(m_sTaskType, m_uSummonCount, m_uGoalValue);
        }

        public void RetGoldCount(int uCount)
        {
            if (m_sTaskType != "伤害统计")
                return;

            // The given count is shown as it is, with no goal (-1).
            SCR_TaskGoalStar.f_instance.RetTaskGoalInfo(m_sTaskType, uCount, -1);
        }

        /// <summary>
        /// 限时杀敌关卡
        /// </summary>
        /// <param name="uCount"></param>
        public void RetDeathCount(int uCount)
        {
            if (m_sTaskType != "限时杀敌")
                return;

            // Reaching the goal ends the battle through TimeGameOver(true) before the final count
            // is shown.
            if (uCount >= m_uGoalValue)
            {
                SCR_BattleDuration.f_instance.TimeGameOver(true);
            }
            SCR_TaskGoalStar.f_instance.RetTaskGoalInfo(m_sTaskType, uCount, m_uGoalValue);
        }
        

        public static CSTaskGoalStar f_instance
        {
            get { return ms_instance; }
            set { ms_instance = value; }
        }
    }
}
