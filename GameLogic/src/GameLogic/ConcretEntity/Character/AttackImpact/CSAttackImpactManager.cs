/*
 * Applies on-hit impacts to a sufferer from a text spec. DoImpacts parses the spec into entries,
 * takes each entry's type from the text before '|', creates one impact object per type the first
 * time it is met and calls its DoImpact on the target. The cache lasts as long as the manager, so
 * an impact keeps the parameter text of the entry that first created its type, and unknown types
 * are cached as null and skipped.
 */
using System;
using System.Collections.Generic;
using GameLogic.Fight.Sufferer;
using GameLogic.Config;

namespace GameLogic.ConcretEntity.Character.AttackImpact
{
    class CSAttackImpactManager
    {
        private CSBaseSufferer m_target;
        private string[] m_arrImpacts;

        private CSBaseAttackImpact m_attackImpact;
        private Dictionary<string, CSBaseAttackImpact> m_dictImpact = new Dictionary<string, CSBaseAttackImpact>();

        public CSAttackImpactManager()
        {
        }

        private void InitImpact(string impatcs)
        {
            if (impatcs == null || impatcs.Length == 0)
            {
                m_arrImpacts = null;
                return;
            }

            // Comma lists lose their first and last characters: "{a|1,b|2}" becomes ["a|1",
            // "b|2"]; a single entry is kept whole.
            if (impatcs.Contains(","))
            {
                impatcs = impatcs.Substring(1, impatcs.Length - 2);
                m_arrImpacts = impatcs.Split(new char[] { ',' });
            }
            else
            {
                m_arrImpacts = new string[] { impatcs };
            }
        }

        private void CreateImpact(string sImpactType, string sNeedPro)
        {
            if (sImpactType.Length == 0)
            {
                return;
            }
            // Types not listed get null cached, so they are skipped later without another switch.
            switch (sImpactType)
            {
                case "降低移动速度":
                    m_attackImpact = new CSBaseAttackImpact(sNeedPro);
                    break;
                case "降低攻击速度":
                    m_attackImpact = new CSSlowAttackSpeedImpact(sNeedPro);
                    break;
                default:
                    m_attackImpact = null;
                    break;
            }
            // Callers check ContainsKey first, since Add throws on a repeated key.
            m_dictImpact.Add(sImpactType, m_attackImpact);
        }

        public void DoImpacts(CSBaseSufferer target, string sImpacts)
        {
            m_target = target;
            InitImpact(sImpacts);
            // An empty sImpacts clears m_arrImpacts, so nothing is applied.
            if (target == null || m_arrImpacts == null)
            {
                return;
            }

            for (int i = 0; i < m_arrImpacts.Length; i++)
            {
                // An empty entry stops the loop, so "{a,,b}" applies only a.
                if (m_arrImpacts[i].Length == 0)
                {
                    return;
                }
                string type = m_arrImpacts[i];
                if (m_arrImpacts[i].Contains("|"))
                {
                    // "x|y" gives type x; "|y" keeps the whole entry as the type.
                    string[] strImpact = m_arrImpacts[i].Split(new char[] { '|' });
                    if (strImpact[0].Length != 0)
                    {
                        type = strImpact[0];
                    }
                }
                if (!m_dictImpact.ContainsKey(type))
                {
                    CreateImpact(type, m_arrImpacts[i]);
                }
                if (m_dictImpact[type] != null)
                {
                    m_dictImpact[type].DoImpact(target);
                }
            }
        }
    }
}
