/*
 * The Unity view of a building, which creates its CSBuilding in Awake. Awake snaps the object onto
 * a suitable node of the A* graph named FloorGraph, caches that position, sets the layer from the
 * logic's player flag and finds the Title child used for the HP bar. AddWall creates CSWall
 * objects around the building according to its ownership state and adds each slot to the battle
 * manager's neutral list. The other members answer CSBuilding's queries for position, size, hit
 * effect points and walls, and despawn the object through the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameEngine.Pool;
using GameLogic.Common;
using GameLogic.ConcretEntity.Building.Building;
using GameLogic.ConcretEntity.Building.Wall;
using GameLogic.ConcretEntity.Character;
using GameLogic.Scene.BattleScene;

class SCR_Building : MonoBehaviour, IBuilding
{
    private CSBuilding m_building;
    private GameObject m_goTitle;
    private Vector3 m_position;
    /// <summary>
    /// Parallel arrays: slot i holds a wall's GameObject and its CSWall logic. Both start with four
    /// null slots.
    /// </summary>
    private GameObject[] m_arrWall = new GameObject[4];
    private CSWall[] m_wall = new CSWall[4];

    #region Messages
    void Awake()
    {
        var constraint = Pathfinding.NNConstraint.Default;
        // The mask limits snapping to the FloorGraph graph only.
        constraint.graphMask = 1 << (int)AstarPath.active.GetGraphIndexByName("FloorGraph");
        transform.position = AstarPath.active.GetSuitGraphPostion(transform.position, constraint);
        m_position = transform.position;
        m_building = new CSBuilding(this);
        string sLayerName = m_building.f_bIsPlayer ? "Player" : "Enemy";
        gameObject.layer = LayerMask.NameToLayer(sLayerName);
        // Title must be a child of this transform; CSBuilding.Init reads its position for the HP
        // bar.
        m_goTitle = gameObject.transform.FindChild("Title").gameObject;
    }
    #endregion

    public void Reset(string sBuildingName, int uState)
    {
    }

    public void DestroyHouseBtn()
    {
    }

    private void AddWall()
    {
        // State 0 fills all four slots at six radii to each side, with the left slots for the
        // enemy team and the right slots for the player team. For example, radius 2 places them 12
        // units out. States 1 and 2 build at most one wall, three radii out on the owner's side.
        switch (m_building.f_uState)
        {
            case 0:
                m_wall[0] = CSPrefabMgr.CreateWall(out m_arrWall[0], f_position + Vector3.left * f_fRadius * 6f, transform, CSBattleMgr.f_instance.f_enemyTeam, -1f, 30f, 0);
                m_wall[1] = CSPrefabMgr.CreateWall(out m_arrWall[1], f_position + Vector3.right * f_fRadius * 6f, transform, CSBattleMgr.f_instance.f_playerTeam, -1f, 30f, 0);
                m_wall[2] = CSPrefabMgr.CreateWall(out m_arrWall[2], f_position + Vector3.left * f_fRadius * 6f, transform, CSBattleMgr.f_instance.f_enemyTeam, -1f, 30f, 0);
                m_wall[3] = CSPrefabMgr.CreateWall(out m_arrWall[3], f_position + Vector3.right * f_fRadius * 6f, transform, CSBattleMgr.f_instance.f_playerTeam, -1f, 30f, 0);
                break;
            case 1:
                m_wall[0] = null;
                // Slot 1 is the right-side player wall. It is built only if the first entry in the
                // battle manager's neutral list has f_bCreateWall set.
                m_wall[1] = (CSBattleMgr.f_instance.f_lstNeutrality[0] as CSBuilding).f_bCreateWall ? CSPrefabMgr.CreateWall(out m_arrWall[1], f_position + Vector3.right * f_fRadius * 3f, transform, CSBattleMgr.f_instance.f_playerTeam, -1f, 30f, 1) : null;
                break;
            case 2:
                m_wall[0] = (CSBattleMgr.f_instance.f_lstNeutrality[0] as CSBuilding).f_bCreateWall ? CSPrefabMgr.CreateWall(out m_arrWall[0], f_position + Vector3.left * f_fRadius * 3f, transform, CSBattleMgr.f_instance.f_enemyTeam, -1f, 30f, 2) : null;
                m_wall[1] = null;
                break;
        }

        // Each created wall is shown and plays its birth animation. Every slot, including null
        // ones, is added to the neutral list.
        for (int i = 0; i < m_arrWall.Length; i++)
        {
            if (m_arrWall[i] != null)
            {
                m_arrWall[i].SetActive(true);
                m_wall[i].PlayAni(EActionState.eAS_Birth);
            }
            CSBattleMgr.f_instance.f_lstNeutrality.Add(m_wall[i]);
        }
    }

    /// <summary>
    /// Releases the entity id that CSBuilding.Init registered.
    /// </summary>
    void OnDestroy()
    {
        CSEntityMgr.f_Inst.DestroyEntityId(m_building.f_uEntityId);
    }

    public void DestroyBuilding(float fDestroyTime)
    {
        // Returns the object to the pool after the delay rather than destroying it.
        CSPoolManager.DespawnAfterSeconds(gameObject, fDestroyTime, null);
    }

    /// <summary>
    /// The building is treated as a point: the snapped position is returned whatever the query.
    /// </summary>
    public Vector3 GetNearestPos(Vector3 vec3Pos)
    {
        return m_position;
    }

    public string GetModelName()
    {
        return m_building.f_sBuildingName;
    }

    /// <summary>
    /// Prefers descendants whose names contain Suffer and flags the result as multiple. Otherwise
    /// it falls back to Chest matches with the flag set to false, and that list may also be empty.
    /// </summary>
    public void SetSufferEffectPoint(out List<GameObject> lstSufferPoints, out bool bMulSufferPoints)
    {
        lstSufferPoints = GetChildrens("Suffer");
        bMulSufferPoints = true;
        if (lstSufferPoints.Count == 0)
        {
            lstSufferPoints = GetChildrens("Chest");
            bMulSufferPoints = false;
        }
    }

    /// <summary>
    /// Visits every transform under this object, including itself, and checks each one's direct
    /// children with a substring match, so each descendant is tested once through its parent.
    /// </summary>
    private List<GameObject> GetChildrens(string sName)
    {
        List<GameObject> lstResult = new List<GameObject>();
        Transform[] childTransArray = (gameObject.GetComponentsInChildren<Transform>());
        foreach (Transform child in childTransArray)
        {
            int nChildCount = child.childCount;
            for (int i = 0; i < nChildCount; i++)
            {
                string sChildName = child.GetChild(i).gameObject.name;
                if (sChildName.Contains(sName))
                {
                    lstResult.Add(child.GetChild(i).gameObject);
                }
            }
        }
        return lstResult;
    }

    /// <summary>
    /// Exact name match. The break leaves only the inner loop, so scanning continues over the
    /// remaining transforms and a later match replaces an earlier one.
    /// </summary>
    public GameObject GetChildren(string sName)
    {
        GameObject returnOb = null;
        Transform[] childTransArray = (gameObject.GetComponentsInChildren<Transform>());
        foreach (Transform child in childTransArray)
        {
            int nChildCount = child.childCount;
            for (int i = 0; i < nChildCount; i++)
            {
                string sChildName = child.GetChild(i).gameObject.name;
                if (sChildName == sName)
                {
                    returnOb = child.GetChild(i).gameObject;
                    break;
                }
            }
        }
        return returnOb;
    }

    public bool f_bIsPlayer
    {
        get { return m_building.f_bIsPlayer; }
    }

    public CSBuilding f_building
    {
        get { return m_building; }
    }

    public Vector3 f_position
    {
        get { return m_position; }
    }

    public float f_fRadius
    {
        get { return m_building.f_fRadius; }
    }

    public float f_fHeight
    {
        get { return m_building.f_fHeight; }
    }

    /// <summary>
    /// Buildings always report that they are not inside a wall.
    /// </summary>
    public bool f_bInsideOfWall
    {
        get { return false; }
    }

    public GameObject f_goTitle
    {
        get { return m_goTitle; }
    }

    public CSWall[] f_arrWall
    {
        get { return m_wall; }
    }

    /// <summary>
    /// tarBone is ignored. The bullet is parented to the building root and takes its position and
    /// rotation.
    /// </summary>
    public void BindingBullet(GameObject goBullet, string tarBone)
    {
        goBullet.transform.parent = transform;
        goBullet.transform.position = transform.position;
        goBullet.transform.rotation = transform.rotation;
    }
}
