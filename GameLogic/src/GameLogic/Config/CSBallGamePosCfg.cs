/*
 * Loads the ball game's starting layouts once, on first use, as a list of rows that hold X and Y
 * position, Z direction and X and Y scale. Rows keep file order and have no key, and callers get
 * the whole list from GetLstBallGamePos.
 */
using System.Collections.Generic;
using GameEngine.Loader;

/// <summary>
/// 球球游戏球球初始坐标位置、方向、缩放
/// </summary>
///
namespace GameLogic.Config
{
    class CSBallGamePosCfg
    {
        static CSBallGamePosCfg()
        {
            Load("Scene/Award/BallGamePosCfg");
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> dictConent = CSCfgLoad.LoadTxtData(fileName);
            // Row 0 is skipped and every later row is appended, so a second Load call adds another
            // copy of the rows after the first set.
            for (int i = 1; i < dictConent.Count; ++i)
            {
                CSBallGamePosCfg data = new CSBallGamePosCfg();
                // All five columns use float.Parse, so a blank cell throws FormatException and
                // stops the load.
                data.m_fPosX = float.Parse(dictConent[i]["PosX"]);
                data.m_fPosY = float.Parse(dictConent[i]["PosY"]);
                data.m_fDirZ = float.Parse(dictConent[i]["DirZ"]);
                data.m_fScaleX = float.Parse(dictConent[i]["ScaleX"]);
                data.m_fScaleY = float.Parse(dictConent[i]["ScaleY"]);

                m_lstTextData.Add(data);
            }
        }

        public static List<CSBallGamePosCfg> GetLstBallGamePos()
        {
            // Returns the stored list itself, so changes made by one caller are seen by every
            // later caller.
            return m_lstTextData;
        }

        public float f_fPosX
        {
            get
            {
                return m_fPosX;
            }
        }

        public float f_fPosY
        {
            get
            {
                return m_fPosY;
            }
        }

        public float f_fDirZ
        {
            get
            {
                return m_fDirZ;
            }
        }

        public float f_fScaleX
        {
            get
            {
                return m_fScaleX;
            }
        }

        public float f_fScaleY
        {
            get
            {
                return m_fScaleY;
            }
        }

        /// <summary>
        /// Rows in load order; a row's index in this list is the only way to tell rows apart.
        /// </summary>
        private static List<CSBallGamePosCfg> m_lstTextData = new List<CSBallGamePosCfg>();

        /// <summary>
        /// 坐标x
        /// </summary>
        private float m_fPosX;

        /// <summary>
        /// 坐标y
        /// </summary>
        private float m_fPosY;

        /// <summary>
        /// z轴方向
        /// </summary>
        private float m_fDirZ;

        /// <summary>
        /// x轴缩放
        /// </summary>
        private float m_fScaleX;

        /// <summary>
        /// y轴缩放
        /// </summary>
        private float m_fScaleY;

    }
}
