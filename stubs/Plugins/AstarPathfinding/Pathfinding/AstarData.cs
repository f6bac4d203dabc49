// Stands in for A*'s AstarData: the graphs of an AstarPath, here only their names.
using System.Collections.Generic;
using Pathfinding.Serialization;

namespace Pathfinding
{
    public class AstarData
    {
        readonly List<string> m_lstGraphNames = new List<string>();

        public int GetGraphIndex(string sName)
        {
            int index = m_lstGraphNames.IndexOf(sName);
            if (index < 0)
            {
                m_lstGraphNames.Add(sName);
                index = m_lstGraphNames.Count - 1;
            }
            return index;
        }

        // Graph data is not read here (the serializer opens nothing), so there is nothing to add.
        public void DeserializeGraphsPart(AstarSerializer sr)
        {
        }
    }
}
