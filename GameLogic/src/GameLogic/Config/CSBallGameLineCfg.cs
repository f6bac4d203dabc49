/*
 * Loads the ball game table of X-force lists keyed by ID, splitting each ForceX cell on commas
 * into floats. GetForceX returns the list for an ID, or logs and returns null.
 */
using System.IO;
using UnityEngine;
using System.Collections.Generic;
using GameEngine.Loader;

/// <summary>
/// 球球游戏方向区间
/// </summary>
///
namespace GameLogic.Config
{
    class CSBallGameLineCfg
    {
        static CSBallGameLineCfg()
        {
            // In the editor the table loads only if its source .txt exists under Application.dataPath,
            // otherwise m_dicTextData stays null. Built players always load it.
            FileInfo fileInfo = new FileInfo(Application.dataPath + "//Resources//Cfg//Src//Scene//Award//BallGameLineCfg.txt");
            if (fileInfo.Exists == true || !Application.isEditor)
            {
                Load("Scene/Award/BallGameLineCfg");
            }
        }

        public static void Load(string fileName)
        {
            List<Dictionary<string, string>> dictConent = CSCfgLoad.LoadTxtData(fileName);
            // Each Load call makes a new dictionary, so calling Load again replaces the whole
            // table instead of adding to it.
            m_dicTextData = new Dictionary<int, List<float> >();
            for (int i = 1; i < dictConent.Count; ++i)
            {
                List<float> lstForce = new List<float>();

                int nKey = int.Parse(dictConent[i]["Id"]);
                string sForceX = dictConent[i]["ForceX"];

                string[] sForceXStrArr = sForceX.Split(',');
                for (int j = 0; j < sForceXStrArr.Length; j++)
                {
                    // float.Parse throws on an empty piece, so a trailing comma in ForceX aborts
                    // the load.
                    lstForce.Add(float.Parse(sForceXStrArr[j]));
                }

                m_dicTextData[nKey] = lstForce;
            }
        }

        public static List<float> GetForceX(int uIndex)
        {
            // The null check covers the editor case in which the static constructor skipped
            // loading.
            if (m_dicTextData != null && m_dicTextData.ContainsKey(uIndex))
            {
                return m_dicTextData[uIndex];
            }

            Debug.LogError("不存在" + uIndex + "下标");
            return null;
        }


        private static Dictionary<int, List<float>> m_dicTextData;
    }

}
