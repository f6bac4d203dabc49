// Stands in for the A* Pathfinding Project's AstarPath with the game's additions; no graph data is read, so a point's nearest node is itself.
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class AstarPath : MonoBehaviour
{
    public struct AstarWorkItem
    {
        public Func<bool, bool> update;

        public AstarWorkItem(Func<bool, bool> update)
        {
            this.update = update;
        }
    }

    public static AstarPath active;

    public AstarData astarData = new AstarData();

    readonly Queue<AstarWorkItem> m_queWorkItems = new Queue<AstarWorkItem>();

    void Awake()
    {
        active = this;
    }

    public void AddWorkItem(AstarWorkItem item)
    {
        m_queWorkItems.Enqueue(item);
    }

    // Runs the queued items now, each forced to complete.
    public void FlushWorkItems()
    {
        while (m_queWorkItems.Count > 0)
        {
            AstarWorkItem item = m_queWorkItems.Dequeue();
            if (item.update != null)
            {
                item.update(true);
            }
        }
    }

    // Graphs are numbered in the order their names are first asked for.
    public uint GetGraphIndexByName(string sName)
    {
        return (uint)astarData.GetGraphIndex(sName);
    }

    public NNInfo GetNearest(Vector3 position, NNConstraint constraint)
    {
        return new NNInfo(new GraphNode((Int3)position));
    }

    public Vector3 GetSuitGraphPostion(Vector3 position, NNConstraint constraint)
    {
        return (Vector3)GetNearest(position, constraint).node.position;
    }

    public Vector3 GetSuitGraphPostion(Vector3 position, string sGraphName)
    {
        NNConstraint constraint = NNConstraint.Default;
        constraint.graphMask = 1 << (int)GetGraphIndexByName(sGraphName);
        return GetSuitGraphPostion(position, constraint);
    }
}
