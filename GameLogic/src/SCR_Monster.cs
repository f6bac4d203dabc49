/*
 * Couples a pooled monster's scene object to its CSMonster logic. Init sets the facing, animation
 * and title. Reset places the monster for each use, works out its wall line and shows it.
 * LateUpdate drives the logic only while the monster is alive and belongs to a team.
 * DestoryImmediately hands the object back to the pool instead of destroying it.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Pool;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Monster;

/// <summary>
/// Unity side of a monster. The CSMonster is made in Awake, so a pooled monster keeps it. A
/// boss has a wall fWallDistance in front of it, toward the other side; its soldiers start
/// behind that wall.
/// </summary>
internal class SCR_Monster : MonoBehaviour, IMonster
{
    private CSMonster m_monster;
    private Animation m_animation;
    private GameObject m_goTitle;
    private string m_sPrefabName;
    private string m_sMonsterName;
    private bool m_bIsPlayer;
    /// <summary>
    /// Set by Reset and read by CheckInWall and f_fWallPosX.
    /// </summary>
    private float m_fWallPosX;

    /// <summary>
    /// Body radius, set on the prefab.
    /// </summary>
    public float _fRadius = 1f;
    /// <summary>
    /// Cleared by Reset, so a reused monster starts without the push-over state.
    /// </summary>
    private bool m_bPlayPushOver;

    void Awake()
    {
        m_monster = new CSMonster(this);
    }

    void LateUpdate()
    {
        // m_monster always exists here because Awake builds it first. A monster with no team yet
        // is skipped.
        if (!m_monster.f_bIsDie && m_monster.f_ownTeam != null)
        {
            m_monster.OnLateUpdate();
        }
    }

    public void Init(float fAngle, string sPrefabName)
    {
        m_sPrefabName = sPrefabName;
        transform.eulerAngles = new Vector3(0f, fAngle, 0f);
        m_animation = gameObject.GetComponentInChildren<Animation>();
        GameObject goTitle = GetChildren("Title");
        m_goTitle = goTitle != null ? goTitle : gameObject;
    }

    public void Reset(string sMonsterName, Vector3 pos, bool bIsPlayer, float fWallDistance)
    {
        m_sMonsterName = sMonsterName;
        m_bIsPlayer = bIsPlayer;
        transform.position = pos;
        // Example: a player monster at x = 10 with a distance of 4 gets a wall at x = 14. An enemy
        // monster gets a wall at x = 6.
        m_fWallPosX = pos.x + (bIsPlayer ? fWallDistance : -fWallDistance);
        m_bPlayPushOver = false;
        gameObject.SetActive(true);
    }

    public bool CheckInWall(Vector3 vec3Pos)
    {
        // Player side: points with a smaller x than the wall are inside. Enemy side: points with a
        // larger x are inside.
        return m_bIsPlayer ? vec3Pos.x < m_fWallPosX : vec3Pos.x > m_fWallPosX;
    }

    public void SetParent(GameObject parent)
    {
        transform.parent = parent != null ? parent.transform : null;
    }

    public void DestoryImmediately()
    {
        // Because the object is pooled rather than destroyed, Awake does not run again on reuse.
        CSPoolManager.Despawn(gameObject);
    }

    public void PlayAni(EActionState eActionState, bool bClampForever = false)
    {
        string sClip = GetClipName(eActionState);
        // A clip that is already playing is left alone, so repeated calls neither restart it nor
        // change its wrap mode.
        if (sClip == null || m_animation.IsPlaying(sClip))
        {
            return;
        }
        m_animation.wrapMode = eActionState == EActionState.eAS_Stand01 ? WrapMode.Loop : (bClampForever ? WrapMode.ClampForever : WrapMode.Once);
        m_animation.Play(sClip);
    }

    public float GetAniLength(EActionState eActionState)
    {
        string sClip = GetClipName(eActionState);
        // A missing clip gives length 0.
        return sClip != null ? m_animation[sClip].length : 0f;
    }

    /// <summary>
    /// Clips are named "prefab@Action".
    /// </summary>
    private string GetClipName(EActionState eActionState)
    {
        if (m_animation == null)
        {
            return null;
        }
        foreach (AnimationState state in m_animation)
        {
            // A name without "@" gives IndexOf -1, so the whole name is looked up as the action.
            string sAction = state.name.Substring(state.name.IndexOf("@") + 1);
            EActionState eState;
            if (CSActionState.f_DataActionState.TryGetValue(sAction, out eState) && eState == eActionState)
            {
                return state.name;
            }
        }
        return null;
    }

    public Vector3 GetNearestPos(Vector3 vec3Pos)
    {
        // Always returns the monster's centre, whatever point is given.
        return transform.position;
    }

    public string GetModelName()
    {
        return m_sMonsterName;
    }

    public void SetSufferEffectPoint(out List<GameObject> lstSufferPoints, out bool bMulSufferPoints)
    {
        lstSufferPoints = new List<GameObject>();
        // A monster has at most one hit point, "Chest", and the list is empty without it.
        bMulSufferPoints = false;
        GameObject goChest = GetChildren("Chest");
        if (goChest != null)
        {
            lstSufferPoints.Add(goChest);
        }
    }

    public GameObject GetChildren(string ChildrenName)
    {
        // Searches inactive children too, skips the root and returns the first exact match.
        Transform[] arrTrans = gameObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < arrTrans.Length; i++)
        {
            if (arrTrans[i] != transform && arrTrans[i].gameObject.name == ChildrenName)
            {
                return arrTrans[i].gameObject;
            }
        }
        return null;
    }

    public CSMonster f_Monster
    {
        get { return m_monster; }
    }

    public Vector3 f_position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    public float f_fRadius
    {
        get { return _fRadius; }
    }

    public bool f_bInsideOfWall
    {
        // Always false for a monster.
        get { return false; }
    }

    public bool f_bPlayPushOver
    {
        get { return m_bPlayPushOver; }
        set { m_bPlayPushOver = value; }
    }

    public float f_fWallPosX
    {
        get { return m_fWallPosX; }
    }

    public float f_fScal
    {
        // Sets a uniform scale, for example 1.5 gives (1.5, 1.5, 1.5). There is no getter.
        set { transform.localScale = Vector3.one * value; }
    }

    public GameObject f_goTitle
    {
        get { return m_goTitle; }
    }
}
