using System.Collections.Generic;

namespace GameLogic.Config.MultiLevelMatEffect
{
    /// <summary>
    /// The effect prefabs loaded so far, by name (CSPrefabCfg adds one per loaded effect).
    /// </summary>
    public class CSEffectData
    {
        private static Dictionary<string, CSEffectData> ms_dicEffectData = new Dictionary<string, CSEffectData>();

        private string m_sName;

        public CSEffectData(string sName)
        {
            m_sName = sName;
        }

        public static void AddEffectData(CSEffectData effectData)
        {
            ms_dicEffectData[effectData.m_sName] = effectData;
        }
    }
}
