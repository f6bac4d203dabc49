/*
 * Controls a scene fort object. On enable it plays an idle animation chosen by which base upgrades
 * the account owns, and a left click that hits it without hitting the UI scales it to 2. Awake
 * builds the map from action state to clip index, sharing it through SCR_Character's per-prefab
 * cache. Awake also moves the object to layer 1, so the click raycast, which tests only layer 1,
 * can hit it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameLogic.Scene;
using GameLogic.ConcretEntity.Character;
using GameEngine.Tick;

public class SCR_SceneFortMgr : MonoBehaviour {

    private static SCR_SceneFortMgr ms_instance;   

    private Dictionary<int, int> m_DataPrefabAniNum = new Dictionary<int, int>();
    private AnimationState[] m_aniState;
    private string[] m_aniName;
    private Animation m_animation;

    public bool isOnclickDengta;
    void Awake()
    {
        ms_instance = this;
        isOnclickDengta = false;
        gameObject.layer = 1;
        InitAniState("Base");
    }
    
    void OnEnable()
    {
        SceneFortShape();
    }

    //场景东塔需要改变的形态
    public void SceneFortShape()
    {
        // Checked from the highest upgrade down: upgrades 3 and 2 both play Stand03, upgrade 1
        // plays Stand02, and none plays Stand01.
        if (SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("基地增强3") )
        {
            PlayAni(EActionState.eAS_Stand03);
            return;
        }
        if (SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("基地增强2") )
        {
            PlayAni(EActionState.eAS_Stand03);
            return;
        }
        if (SCR_AccountDataMgr.f_dicUserFinalOwn.ContainsKey("基地增强1"))
        {
            PlayAni(EActionState.eAS_Stand02);
            return;
        }

        PlayAni(EActionState.eAS_Stand01);

    }
    private void InitAniState(string sPrefabName)
    {
        m_animation = gameObject.GetComponent<Animation>();
        m_aniState = new AnimationState[m_animation.GetClipCount()];
        m_aniName = new string[m_animation.GetClipCount()];
        int i = 0;

        foreach (AnimationState state in m_animation)
        {
            // The map is built only when no cached map exists for this prefab name. A clip named
            // X@Y is keyed by the action state named Y, and a name without @ is looked up whole.
            if (!SCR_Character.m_DataAllPrefabAniNum.ContainsKey(sPrefabName))
            {
                int uIndex = state.name.IndexOf("@");
                string sState = state.name.Substring(uIndex + 1);
                if (CSActionState.f_DataActionState.ContainsKey(sState))
                {
                    m_DataPrefabAniNum[(int)CSActionState.f_DataActionState[sState]] = i;
                }
            }

            m_aniState[i] = state;
            m_aniName[i] = state.name;
            ++i;
        }
        // Either the cached map replaces the local one, or the new map is stored for later objects
        // with the same prefab name.
        if (SCR_Character.m_DataAllPrefabAniNum.ContainsKey(sPrefabName))
        {
            m_DataPrefabAniNum = SCR_Character.m_DataAllPrefabAniNum[sPrefabName];
        }
        else
        {
            SCR_Character.m_DataAllPrefabAniNum[sPrefabName] = m_DataPrefabAniNum;
        }
    }
    public void PlayAni(EActionState eActionState)
    {
        if (m_aniState == null)
        {
            return;
        }

        int uNum = 0;
        // A state missing from the map falls back to clip index 0.
        if (m_DataPrefabAniNum.ContainsKey((int)eActionState))
        {
            uNum = m_DataPrefabAniNum[(int)eActionState];
        }

        if (uNum < 0 || uNum >= m_animation.GetClipCount())
        {
            return;
        }

        string sAniName = m_aniName[uNum];

        if (m_animation.IsPlaying(sAniName))
        {
            return;
        }

        m_animation.wrapMode = WrapMode.Once;
        m_animation.Play(sAniName);
    }

    void Update()
    {       
        if (Input.GetMouseButtonDown(0))
        {                       
            if (Camera.main != null)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                // Raycasts only when NGUI's last hit had no collider, so clicks on the UI do not
                // reach the fort.
                if (UICamera.lastHit.collider == null && Physics.Raycast(ray, out hit, 1000, 1 << 1))
                {
                    OnFortChange(hit.collider.gameObject);
                }
            }
        }
        
    }

    public void OnFortChange(GameObject gameObj)
    {
        if (gameObj != gameObject)
        {
            return;
        }
        gameObj.transform.localScale = new Vector3(2, 2, 2);         
    }

    public static SCR_SceneFortMgr f_instance
    {
        get { return ms_instance; }
    }
}
