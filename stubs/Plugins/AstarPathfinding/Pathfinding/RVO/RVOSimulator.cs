// Stands in for A*'s RVOSimulator: the local-avoidance simulator component (only looked up by the game).
using UnityEngine;

namespace Pathfinding.RVO
{
    public class RVOSimulator : MonoBehaviour
    {
    }
}
