/*
 * The Unity view for a mine. Awake creates the CSMine logic; Start snaps the object onto the
 * FloorGraph A* graph and caches that position, so f_position is the zero vector until Start has
 * run. Radius and height are read from the logic.
 */
using UnityEngine;
using GameLogic.ConcretEntity.Building.Wall;
using GameLogic.Entity;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Building.Mine;

class SCR_Mine : MonoBehaviour, IMine
{
    private CSMine m_mine;
    private Vector3 m_position;

    #region Messages
    void Awake()
    {
        m_mine = new CSMine(this);
    }

    void Start()
    {
        var constraint = Pathfinding.NNConstraint.Default;
        constraint.graphMask = 1 << (int)AstarPath.active.GetGraphIndexByName("FloorGraph");
        transform.position = AstarPath.active.GetSuitGraphPostion(transform.position, constraint);
        m_position = transform.position;
    }
    #endregion

    public Vector3 f_position { get { return m_position; } }

    public float f_fRadius
    {
        get { return m_mine.f_fRadius; }
    }

    public float f_fHeight
    {
        get { return m_mine.f_fHeight; }
    }

    public CSMine f_mine
    {
        get { return m_mine;}
    }
}
