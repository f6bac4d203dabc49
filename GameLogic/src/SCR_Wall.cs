/*
 * The Unity view for a wall. It creates its CSWall in Awake and is set up by InitWall, which
 * indexes the model's animation clips, finds the Title child and initialises the logic with team
 * and state. Clip indexes per action state are built once per prefab name and shared through
 * SCR_Character.m_DataAllPrefabAniNum, so later walls reuse the first wall's mapping. PlayAni
 * loops idle states and plays other states once, then a coroutine switches back to a looping clip.
 * The remaining members answer distance, nearest point and hit effect queries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;
using GameLogic.ConcretEntity.Character.AttackRule;
using System;
using GameLogic.Fight.Attacker;
using GameLogic.Scene.BattleScene;
using GameLogic.Config;
using GameLogic.ConcretEntity.Building.Wall;
using GameLogic.Common;
using GameLogic.ConcretEntity.Building.Building;

internal class SCR_Wall : MonoBehaviour, IWall
{
    private List<IBattlerObserver> m_lstParentObserver = new List<IBattlerObserver>();
    private Dictionary<int, int> m_DataPrefabAniNum = new Dictionary<int, int>(); // 播放动画的映射<EActionState, Animation.index>

    AnimationState[] m_aniState;
    string[] m_aniName;
    Animation m_animation;
    private CSWall m_wall = null;
    private GameObject m_goTitle;


    #region Messages
    void Awake()
    {
        m_wall = new CSWall(this);
    }
    #endregion
    public CSWall InitWall(CSTeam team, bool bIsHouse = false, int uState = 0)
    {
        // Animation indexing has to come before m_wall.Init, and every wall uses the shared prefab
        // key Wall.
        InitAniState("Wall");
        m_goTitle = transform.gameObject.transform.FindChild("Title").gameObject;
        m_wall.Init(team, bIsHouse, uState);
        return m_wall;
    }

    private void InitAniState(string sPrefabName)
    {
        m_animation = gameObject.GetComponentInChildren<Animation>();
        // The arrays are sized by clip count and filled in enumeration order, which gives the
        // index stored in the mapping.
        m_aniState = new AnimationState[m_animation.GetClipCount()];
        m_aniName = new string[m_animation.GetClipCount()];
        int index = 0;
        foreach (AnimationState state in m_animation)
        {
            if (!SCR_Character.m_DataAllPrefabAniNum.ContainsKey(sPrefabName))
            {
                // Clip names are read as prefix@ActionName, and the part after the first @ is
                // looked up in CSActionState; for example, Wall@Birth gives Birth. A name without
                // @ gives IndexOf -1, so the whole name is used.
                int nIndex = state.name.IndexOf("@");
                string str = state.name.Substring(nIndex + 1);
                if (CSActionState.f_DataActionState.ContainsKey(str))
                {
                    m_DataPrefabAniNum[(int)CSActionState.f_DataActionState[str]] = index;
                }
                else
                {
                    Debug.LogError("预设名" + sPrefabName + "上动画" + state.name + "不符合动画命名规则");
                }
            }

            m_aniState[index] = state;
            m_aniName[index] = state.name;
            index++;
        }

        // The first wall of a prefab publishes its mapping. Later walls replace their own empty
        // dictionary with the shared one.
        if (!SCR_Character.m_DataAllPrefabAniNum.ContainsKey(sPrefabName))
            SCR_Character.m_DataAllPrefabAniNum[sPrefabName] = m_DataPrefabAniNum;
        else
            m_DataPrefabAniNum = SCR_Character.m_DataAllPrefabAniNum[sPrefabName];
    }

	
	public void PlayAni( EActionState eActionState, bool bClampForever = false )
    {
        if (m_aniState == null)
            return;
        // A state with no mapped clip falls back to clip index 0.
        int indexAni = 0;
        if (m_DataPrefabAniNum.ContainsKey((int)eActionState))
            indexAni = m_DataPrefabAniNum[(int)eActionState];
        // An out-of-range index, such as when there are no clips, plays nothing.
        if (indexAni < 0 || indexAni >= m_animation.GetClipCount())
            return;
        AnimationState aState = m_aniState[indexAni];
        string strPlay = m_aniName[indexAni];

        // Calling again while the same clip is playing does not restart it.
        if (m_animation.IsPlaying(strPlay))
            return;

        // Stand01 and UnderGround loop. Every other state plays once and then hands over to
        // ChangeAni after the clip's length.
        if (eActionState == EActionState.eAS_Stand01 || eActionState == EActionState.eAS_UnderGround)
        {
            m_animation.wrapMode = WrapMode.Loop;
            m_animation.Play(strPlay);
        }
        else
        {
            m_animation.wrapMode = WrapMode.Once;
            m_animation.Play(strPlay);
            StartCoroutine(ChangeAni(eActionState, aState.length));
        }
    }
    /// <summary>
    /// After fSeconds, Up and Birth return to the Stand01 clip, and any other mapped one-shot state
    /// goes to UnderGround. The target state's mapping must exist.
    /// </summary>
    private IEnumerator ChangeAni(EActionState state, float fSeconds)
    {
        yield return new WaitForSeconds(fSeconds);
        if (m_DataPrefabAniNum.ContainsKey((int)state))
        {
            if (state == EActionState.eAS_Up || state == EActionState.eAS_Birth)
            {
                m_animation.Play(m_aniName[m_DataPrefabAniNum[(int)EActionState.eAS_Stand01]]);
                m_animation.wrapMode = WrapMode.Loop;
            }
            else
            {
                m_animation.Play(m_aniName[m_DataPrefabAniNum[(int)EActionState.eAS_UnderGround]]);
                m_animation.wrapMode = WrapMode.Loop;
            }
        }

    }
	
    void OnDestroy()
    {
        // Releases the entity id held by CSWall.
        CSEntityMgr.f_Inst.DestroyEntityId(m_wall.f_uEntityId);
    }
	
	public void DestroyWall()
	{
        Destroy(gameObject);
	}
	
	public void AddObserver(IBattlerObserver observer)
    {
        m_lstParentObserver.Add(observer);
    }

    public void RemoveObserver(IBattlerObserver observer)
    {
        m_lstParentObserver.Remove(observer);
    }
	
	public float GetBattleDistance(Vector3 vec3Pos)
	{
        return Vector3.Distance(m_wall.f_position, vec3Pos);
	}
	
	/// <summary>
	/// Flattens the query to y = 0 and returns the point on the wall's line, taking x from the wall
	/// and z from the query. Example: a wall at x = 5 and a query of (2, 3, 7) give (5, 0, 7).
	/// </summary>
	public Vector3 GetNearestPos(Vector3 vec3Pos)
	{
        vec3Pos.y = 0;
        if (transform == null)
        {
            return vec3Pos;
         }
        return GetNearestPos(vec3Pos, transform.position);
	}

    /// <summary>
    /// 拿到距离垂直线最近的点
    /// </summary>
	private Vector3 GetNearestPos(Vector3 vec3LineOutPos, Vector3 vec3Position)
	{
        Vector3 vec3Result = Vector3.zero;
        vec3Result.x = vec3Position.x;
        vec3Result.z = vec3LineOutPos.z;
        return vec3Result;
	}
	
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
	/// true hides the wall object and false shows it.
	/// </summary>
	public void RestCloseWall(bool bClose)
	{
		if (bClose)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
		}
	}
	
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

    public string GetModelName()
    {
        // Every wall reports the same fixed model name.
        return "围墙";
    }
	
	public Vector3 f_position
    {
        get { return transform.position; }
    }

    public float f_fRadius
    {
        // A fixed radius shared by all walls, not read from config.
        get { return 0.2f; }
    }

    public GameObject f_goTitle
    {
        get { return m_goTitle; }
    }
}
