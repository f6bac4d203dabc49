/*
 * Loads draw-card race projects keyed by project number and, in the same pass, spreads each row
 * across static lookups: project numbers grouped by type A, B or C, and three maps from project to
 * its seventh, eighth and ninth stage times. The per-stage speed list stays on the row object and
 * is reached only through GetStageSpeed.
 */
using System.Collections.Generic;
using GameEngine.Loader;
using UnityEngine;

namespace GameLogic.Config
{
    /// <summary>
    /// 抽卡赛跑的方案：类型 A/B/C，到达第 7、8、9 阶段的时间，以及每个阶段的速度。方案从 1 连续编号。
    /// </summary>
    public class CSDrawCardMoveCfg
    {
        private int m_uProject;
        private string m_sType;
        private float m_fSevenTime;
        private float m_fEightTime;
        private float m_fNineTime;
        private List<float> m_lstStageSpeed;

        private static Dictionary<int, CSDrawCardMoveCfg> m_dictTextData = new Dictionary<int, CSDrawCardMoveCfg>();
        /// <summary>
        /// Filled in file order, one entry per row of that type; a type other than A, B or C puts
        /// the project in none of the three lists.
        /// </summary>
        private static List<int> ms_listProjectA = new List<int>();
        private static List<int> ms_listProjectB = new List<int>();
        private static List<int> ms_listProjectC = new List<int>();
        /// <summary>
        /// Each time map is keyed by project number, so a repeated project keeps the last row's
        /// time, as the main dictionary does.
        /// </summary>
        private static Dictionary<int, float> ms_dictSeven = new Dictionary<int, float>();
        private static Dictionary<int, float> ms_dictEight = new Dictionary<int, float>();
        private static Dictionary<int, float> ms_dictNine = new Dictionary<int, float>();

        static CSDrawCardMoveCfg()
        {
            Load("DrawCard/DrawCardMoveCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> records = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped, so data starts at row 1.
            for (int i = 1; i < records.Count; ++i)
            {
                Dictionary<string, string> oneRecord = records[i];
                CSDrawCardMoveCfg info = new CSDrawCardMoveCfg();
                info.m_uProject = int.Parse(oneRecord["方案"]);
                info.m_sType = oneRecord["类型"];
                info.m_fSevenTime = float.Parse(oneRecord["七阶段时间"]);
                info.m_fEightTime = float.Parse(oneRecord["八阶段时间"]);
                info.m_fNineTime = float.Parse(oneRecord["九阶段时间"]);
                // "1.5,2,3" gives [1.5, 2, 3]; an empty cell gives an empty list, and then
                // GetStageSpeed throws for every stage.
                info.m_lstStageSpeed = oneRecord["阶段速度"] == "" ? new List<float>() : new List<float>(System.Array.ConvertAll(oneRecord["阶段速度"].Split(','), float.Parse));

                m_dictTextData[info.m_uProject] = info;
                ms_dictSeven[info.m_uProject] = info.m_fSevenTime;
                ms_dictEight[info.m_uProject] = info.m_fEightTime;
                ms_dictNine[info.m_uProject] = info.m_fNineTime;
                // The match is exact and case-sensitive, so "a" or " A" is not grouped.
                switch (info.m_sType)
                {
                    case "A":
                        ms_listProjectA.Add(info.m_uProject);
                        break;
                    case "B":
                        ms_listProjectB.Add(info.m_uProject);
                        break;
                    case "C":
                        ms_listProjectC.Add(info.m_uProject);
                        break;
                }
            }
        }

        public static List<int> f_listProjectA
        {
            get { return ms_listProjectA; }
        }

        public static List<int> f_listProjectB
        {
            get { return ms_listProjectB; }
        }

        public static List<int> f_listProjectC
        {
            get { return ms_listProjectC; }
        }

        public static Dictionary<int, float> f_dictSeven
        {
            get { return ms_dictSeven; }
        }

        public static Dictionary<int, float> f_dictEight
        {
            get { return ms_dictEight; }
        }

        public static Dictionary<int, float> f_dictNine
        {
            get { return ms_dictNine; }
        }

        /// <summary>
        /// Speed of a project in stage uStage (1-based).
        /// </summary>
        public static float GetStageSpeed(int uProjectIndex, int uStage)
        {
            // Stage is 1-based: GetStageSpeed(p, 2) reads element 1, which is 2 for the list
            // above. An unknown project throws KeyNotFoundException without any log, and stage 0
            // or a stage past the end of the list throws ArgumentOutOfRangeException.
            return m_dictTextData[uProjectIndex].m_lstStageSpeed[uStage - 1];
        }
    }
}
