// Stands in for NGUI's UIGrid: lays its active children out in cells, row by row, from its origin.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine = 0;          // 0: one endless line
    public bool repositionNow = false;  // lay out again on the next Update

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    // The children that take a cell, in hierarchy order.
    List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        Transform grid = transform;
        for (int i = 0; i < grid.childCount; ++i)
        {
            Transform t = grid.GetChild(i);
            if (t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index < list.Count ? list[index] : null;
    }

    public void Reposition()
    {
        int x = 0;
        int y = 0;
        foreach (Transform t in GetChildList())
        {
            float fDepth = t.localPosition.z;
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, fDepth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
