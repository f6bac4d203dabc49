// Stands in for the RadarGraph script: a radar chart of the values in m_fNum (nothing is drawn here).
using System.Collections.Generic;
using UnityEngine;

public class RadarGraph : MonoBehaviour
{
    public List<float> m_fNum = new List<float>();

    public void Draw(bool bMainline)
    {
    }
}
