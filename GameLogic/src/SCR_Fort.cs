/*
 * Couples a fort's scene object to its CSFort logic. Init must run first: it caches the animation
 * and the title, turns the fort and builds the CSFort, which every later call reads. While moving
 * is on, Update walks the fort along the ground toward its move target, and LateUpdate passes each
 * frame to the logic until the fort dies. Clips are found by name suffix or by the action after
 * "@". Child objects are found by exact name, and the fort's own transform is used when a child is
 * missing.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Common;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Building.Fort;
using GameLogic.Scene;
using GameLogic.Scene.BattleScene;
using GameLogic.Scene.BattleScene.Activities;

/// <summary>
/// Unity side of a fort. It builds the CSFort in Init, starts the fort's defence once the birth
/// clip has played, moves a mobile fort toward its target and hands the late update to the
/// logic. The fort's own clips are named by action ("站立", "走", "攻击"...).
/// </summary>
internal class SCR_Fort : MonoBehaviour, IFort
{
    /// <summary>
    /// Null until Init runs, which is why Update and LateUpdate check it.
    /// </summary>
    private CSFort m_fort;
    private CSTeam m_team;
    private string m_sBuildingName;
    private Animation m_animation;
    private GameObject m_goTitle;
    /// <summary>
    /// Holds each observer at most once; see AddInWallCharacter.
    /// </summary>
    private List<IBattlerObserver> m_lstInWallCharacter = new List<IBattlerObserver>();

    private CSBaseSufferer m_moveTarget;
    /// <summary>
    /// Turned off by DoStopMove and back on by DoResumeMove. It starts off, so the fort stays still
    /// until resumed.
    /// </summary>
    private bool m_bMove;
    private bool m_bCanShowAward;

    /// <summary>
    /// The fort state comes from the account's "基地增强N" techs for the player (1 plus the
    /// number owned, counted from 1 without gaps) and is 1 for the enemy.
    /// </summary>
    public void Init(CSTeam team, float fAngle, string sBuildingName, bool bIsBattleShow)
    {
        m_team = team;
        m_sBuildingName = sBuildingName;
        m_animation = gameObject.GetComponentInChildren<Animation>();
        GameObject goTitle = GetChildren("Title");
        // Without a "Title" child, the fort object itself serves as the title anchor.
        m_goTitle = goTitle != null ? goTitle : gameObject;
        transform.eulerAngles = new Vector3(0f, fAngle, 0f);

        int uFortState = 1;
        if (team.f_bIsPlayer)
        {
            // Example: with 基地增强1 and 基地增强2 owned but not 基地增强3, the loop stops at 3, so the state
            // is 3. With only 基地增强2 owned, the first check fails and the state stays 1.
            while (SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("基地增强" + uFortState))
            {
                uFortState++;
            }
        }
        m_fort = new CSFort(this, team, uFortState);
    }

    void Update()
    {
        // Nothing moves while moving is off, before Init, after the fort dies, or when the target
        // is missing or dead.
        if (!m_bMove || m_fort == null || m_fort.f_bIsDie || m_moveTarget == null || m_moveTarget.f_bIsDie)
        {
            return;
        }
        Vector3 vecTarget = m_moveTarget.GetNearestPos(transform.position);
        // Only x and z count, so the fort moves in the ground plane and keeps its height.
        Vector3 vecDir = new Vector3(vecTarget.x - transform.position.x, 0f, vecTarget.z - transform.position.z);
        float fDis = vecDir.magnitude;
        float fStep = m_fort.f_fMoveSpeed * Time.deltaTime;
        // Below this distance the fort counts as arrived, and the guard keeps the next line from
        // dividing by nearly zero.
        if (fDis <= 0.0001f)
        {
            return;
        }
        // The step is clamped to the remaining distance, so the fort stops on the target. Example:
        // speed 2 and deltaTime 0.5 give a step of 1; at distance 0.4 the fort moves 0.4 and lands
        // on the target point.
        transform.position += vecDir / fDis * Mathf.Min(fStep, fDis);
    }

    void LateUpdate()
    {
        // After death the logic no longer gets late updates.
        if (m_fort != null && !m_fort.f_bIsDie)
        {
            m_fort.OnLateUpdate();
        }
    }

    public void ShowFort()
    {
        gameObject.SetActive(true);
        // PlayAniByName leaves the wrap mode as it was last set by PlayAni.
        PlayAniByName("站立");
    }

    /// <summary>
    /// Plays the birth clip; when it is over the fort's defence (AI and attack rule) starts.
    /// </summary>
    public void ShowFortBirth()
    {
        gameObject.SetActive(true);
        // The birth clip plays once, and OnBirthFinish is scheduled after its length. With no
        // birth clip the length is 0, so there is no delay.
        PlayAni(EActionState.eAS_Birth, false);
        Invoke("OnBirthFinish", GetClipLength(EActionState.eAS_Birth));
    }

    private void OnBirthFinish()
    {
        // Relies on Init having built m_fort before ShowFortBirth was called.
        m_fort.ShowFortFinish();
    }

    public void HideFort()
    {
        gameObject.SetActive(false);
    }

    public void Fly()
    {
        PlayAniByName("飞");
    }

    public void DoStopMove()
    {
        m_bMove = false;
    }

    public void DoResumeMove()
    {
        m_bMove = true;
    }

    public void SetMoveBattlerTarget(CSBaseSufferer target)
    {
        m_moveTarget = target;
    }

    /// <summary>
    /// Ground distance from the fort's edge.
    /// </summary>
    public float GetBattleDistance(Vector3 vec3Pos)
    {
        // Example: fort radius 3, point 5 away on the ground gives 2. A point inside the footprint
        // gives a negative value.
        return Vector3.Distance(new Vector3(vec3Pos.x, 0f, vec3Pos.z), new Vector3(transform.position.x, 0f, transform.position.z)) - m_fort.f_fRadius;
    }

    /// <summary>
    /// Inside is behind the team's standing wall: the player's side has the smaller x. A team
    /// without a wall counts only the fort's own footprint.
    /// </summary>
    public bool CheckInWall(Vector3 vec3Pos)
    {
        if (m_team.f_wall != null && !m_team.f_wall.f_bIsDie)
        {
            float fWallX = m_team.f_wall.f_position.x;
            // Example: for the player with the wall at x = 10, a point at x = 8 is inside and one
            // at x = 12 is outside. For the enemy it is the other way round.
            return m_team.f_bIsPlayer ? vec3Pos.x < fWallX : vec3Pos.x > fWallX;
        }
        // Negative means the point lies within the fort's radius.
        return GetBattleDistance(vec3Pos) < 0f;
    }

    public void AddInWallCharacter(IBattlerObserver observer)
    {
        // Adding an observer twice has no effect, and DeleteInWallCharacter with an absent
        // observer does nothing.
        if (!m_lstInWallCharacter.Contains(observer))
        {
            m_lstInWallCharacter.Add(observer);
        }
    }

    public void DeleteInWallCharacter(IBattlerObserver observer)
    {
        m_lstInWallCharacter.Remove(observer);
    }

    /// <summary>
    /// Plays the first clip whose name ends with sName, e.g. "Fort@站立" for "站立".
    /// </summary>
    public void PlayAniByName(string sName)
    {
        if (m_animation == null)
        {
            return;
        }
        foreach (AnimationState state in m_animation)
        {
            if (state.name.EndsWith(sName))
            {
                // A clip that is already playing is not restarted, so calling this every frame
                // does not reset it.
                if (!m_animation.IsPlaying(state.name))
                {
                    m_animation.Play(state.name);
                }
                // Only the first matching clip is played. If no clip matches, nothing plays.
                return;
            }
        }
    }

    public void PlayAni(EActionState eActionState, bool bClampForever)
    {
        string sClip = GetClipName(eActionState);
        // GetClipName also returns null when there is no Animation, so this guard covers that case
        // too.
        if (sClip == null)
        {
            return;
        }
        // The standing clip always loops. Other clips hold their last frame when bClampForever is
        // set, and otherwise play once.
        m_animation.wrapMode = eActionState == EActionState.eAS_Stand01 ? WrapMode.Loop : (bClampForever ? WrapMode.ClampForever : WrapMode.Once);
        m_animation.Play(sClip);
    }

    private string GetClipName(EActionState eActionState)
    {
        if (m_animation == null)
        {
            return null;
        }
        foreach (AnimationState state in m_animation)
        {
            // The action is the text after "@", for example "攻击" from "Fort@攻击". A name without
            // "@" gives IndexOf -1, so the whole name is used.
            string sAction = state.name.Substring(state.name.IndexOf("@") + 1);
            EActionState eState;
            if (CSActionState.f_DataActionState.TryGetValue(sAction, out eState) && eState == eActionState)
            {
                return state.name;
            }
        }
        return null;
    }

    private float GetClipLength(EActionState eActionState)
    {
        string sClip = GetClipName(eActionState);
        // A missing clip gives length 0.
        return sClip != null ? m_animation[sClip].length : 0f;
    }

    public void BindingBullet(GameObject goBullet, string tarBone)
    {
        GameObject goBone = GetChildren(tarBone);
        // If the bone is missing, the bullet is attached to the fort's root.
        Transform transBone = goBone != null ? goBone.transform : transform;
        goBullet.transform.parent = transBone;
        // The bullet becomes a child of the bone and snaps to its position and rotation.
        goBullet.transform.position = transBone.position;
        goBullet.transform.rotation = transBone.rotation;
    }

    public void PlayFortRepair()
    {
        // GetChildren also searches inactive children, so a hidden "Repair" object is found and
        // can be shown.
        GameObject goRepair = GetChildren("Repair");
        if (goRepair != null)
        {
            goRepair.SetActive(true);
        }
    }

    public void RemoveFortRepair()
    {
        GameObject goRepair = GetChildren("Repair");
        if (goRepair != null)
        {
            goRepair.SetActive(false);
        }
    }

    /// <summary>
    /// The rest-time soldiers of this side turn round and walk back into the fort.
    /// </summary>
    public void ReadyRemoveRestSoldier()
    {
        // FindObjectsOfType returns only active objects, so soldiers that are already hidden are
        // not marked.
        Object[] arrSoldier = Object.FindObjectsOfType(typeof(SCR_RestTimeSoldier));
        for (int i = 0; i < arrSoldier.Length; i++)
        {
            SCR_RestTimeSoldier soldier = arrSoldier[i] as SCR_RestTimeSoldier;
            if (soldier != null && soldier.m_bIsPlayer == m_team.f_bIsPlayer)
            {
                soldier.m_bReadyRemove = true;
            }
        }
    }

    public void SetCanShowAward(bool bCanShow)
    {
        m_bCanShowAward = bCanShow;
    }

    public Vector3 GetNearestPos(Vector3 vec3Pos)
    {
        // Always returns the centre, whatever point is given. Range checks subtract the radius
        // elsewhere, as in GetBattleDistance.
        return transform.position;
    }

    public string GetModelName()
    {
        return m_sBuildingName;
    }

    public void SetSufferEffectPoint(out List<GameObject> lstSufferPoints, out bool bMulSufferPoints)
    {
        lstSufferPoints = new List<GameObject>();
        bMulSufferPoints = true;
        // Without includeInactive, hidden children are skipped. Every remaining transform whose
        // name contains "Suffer", the root included, becomes a hit point.
        Transform[] arrTrans = gameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < arrTrans.Length; i++)
        {
            if (arrTrans[i].gameObject.name.Contains("Suffer"))
            {
                lstSufferPoints.Add(arrTrans[i].gameObject);
            }
        }
    }

    public GameObject GetChildren(string sName)
    {
        // Searches inactive children too and skips the root. The first exact name match in
        // hierarchy order is returned.
        Transform[] arrTrans = gameObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < arrTrans.Length; i++)
        {
            if (arrTrans[i] != transform && arrTrans[i].gameObject.name == sName)
            {
                return arrTrans[i].gameObject;
            }
        }
        return null;
    }

    public CSFort fort
    {
        get { return m_fort; }
    }

    public Vector3 f_position
    {
        get { return transform.position; }
    }

    public float f_fRadius
    {
        get { return m_fort.f_fRadius; }
    }

    public float f_height
    {
        get { return m_fort.f_fHeight; }
    }

    /// <summary>
    /// A fort always reports that it is not inside a wall.
    /// </summary>
    public bool f_bInsideOfWall
    {
        get { return false; }
    }

    public Vector3 f_vecFortDir
    {
        get { return transform.forward; }
    }

    public Vector3 f_vec3FortRefresh01
    {
        // Without a "Refresh01" child, units appear at the fort's own position.
        get { GameObject go = GetChildren("Refresh01"); return go != null ? go.transform.position : transform.position; }
    }

    public Vector3 f_vec3FortRefresh02
    {
        // Falls back to the fort's own position when there is no "Refresh02" child.
        get { GameObject go = GetChildren("Refresh02"); return go != null ? go.transform.position : transform.position; }
    }

    public Quaternion f_quaRotation
    {
        get { return transform.rotation; }
        set { transform.rotation = value; }
    }

    public GameObject f_goTitle
    {
        get { return m_goTitle; }
    }
}
