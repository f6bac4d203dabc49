using System.Xml;
using UnityEngine;
using GameEngine.Pool;

namespace GameLogic.Scene.BattleScene
{
    /// <summary>
    /// Readies the battle's effects listed in Resources "etc/EffectPrefabs", an XML file of
    /// &lt;Effect name="..." count="..."/&gt; entries; each named effect pool gets that many idle
    /// instances. A missing file readies nothing.
    /// </summary>
    class CSLoadEffectPrefabs
    {
        public static void ReadEffectPrefabXML()
        {
            TextAsset xmlFile = Resources.Load("etc/EffectPrefabs", typeof(TextAsset)) as TextAsset;
            if (xmlFile == null || string.IsNullOrEmpty(xmlFile.text))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlFile.text);
            XmlNodeList lstNode = doc.GetElementsByTagName("Effect");
            for (int i = 0; i < lstNode.Count; i++)
            {
                XmlElement element = lstNode[i] as XmlElement;
                int uCount;
                if (element != null && int.TryParse(element.GetAttribute("count"), out uCount))
                {
                    CSPoolManager.f_instance.InitSpawn(element.GetAttribute("name"), uCount);
                }
            }
        }
    }
}
