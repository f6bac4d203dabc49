using System.Collections.Generic;
using UnityEngine;
using GameEngine.Pool;
using GameLogic.Common;
using GameLogic.Config;
using GameLogic.Fight.Sufferer;
using GameLogic.ConcretEntity.Character;

/// <summary>
/// Unity side of a soldier or hero: it owns the CSCharacter, plays the model's clips, walks the
/// unit toward its move target at the unit's move speed every frame and hands the late update to
/// the logic so the team grid follows the unit. The model parts are found by child name
/// (Title, Chest, Attack, Shadow, Gongji, Gongji1, Head, Trail, Pocket, RVOModel).
/// </summary>
internal class SCR_Character : MonoBehaviour, ICharacter
{
    /// <summary>
    /// Clip index per action state, built once per prefab name and shared by every instance
    /// (walls use it too).
    /// </summary>
    public static Dictionary<string, Dictionary<int, int>> m_DataAllPrefabAniNum = new Dictionary<string, Dictionary<int, int>>();

    //团队材质缓存
    private static Dictionary<string, Material> ms_dicMaterial = new Dictionary<string, Material>();

    public CSCharacter m_character;

    private Dictionary<int, int> m_DataPrefabAniNum = new Dictionary<int, int>();
    private AnimationState[] m_aniState;
    private string[] m_aniName;
    private Animation m_animation;

    private GameObject m_goRVOModel;
    private GameObject m_goModel;
    private GameObject m_goChest;
    private GameObject m_goTitle;
    private GameObject m_goAttack;
    private GameObject m_goShadow;
    private GameObject m_goGongji;
    private GameObject m_goGongji1;
    private GameObject m_goHead;
    private GameObject m_goTrail;
    private GameObject m_goPocket;

    //移动
    private CSBaseSufferer m_moveTarget;
    private Vector3 m_vecMoveTarget;
    private bool m_bMoveToTarget;
    private bool m_bMove;
    private bool m_bRVOState = true;
    private bool m_bRvoControllerActive = true;
    private bool m_bCanUpdateRVORotation = true;

    private bool m_bIsGameOver;
    private int m_uGraphMask;
    private float m_fModelScale = 1f;

    #region Messages
    void Awake()
    {
        m_goRVOModel = FindChild("RVOModel");
        if (m_goRVOModel == null)
        {
            m_goRVOModel = gameObject;
        }
        m_animation = gameObject.GetComponentInChildren<Animation>();
        m_goModel = m_animation != null ? m_animation.gameObject : m_goRVOModel;
        m_goChest = FindChild("Chest");
        m_goTitle = FindChild("Title");
        m_goAttack = FindChild("Attack");
        m_goShadow = FindChild("Shadow");
        m_goGongji = FindChild("Gongji");
        m_goGongji1 = FindChild("Gongji1");
        m_goHead = FindChild("Head");
        m_goTrail = FindChild("Trail");
        m_goPocket = FindChild("Pocket");
        InitAniState(gameObject.name);
        m_character = new CSCharacter(this);
    }

    /// <summary>
    /// Walks toward the move target: the target's nearest point, or the point set by
    /// SetMoveVecTarget. It stops while knocked about (RVO off), after death and after game over.
    /// </summary>
    void Update()
    {
        if (!m_bMove || !m_bRVOState || !m_bRvoControllerActive || m_bIsGameOver || m_character.f_bIsDie)
        {
            return;
        }
        Vector3 vecPos = transform.position;
        Vector3 vecTarget;
        if (m_bMoveToTarget)
        {
            if (m_moveTarget == null || m_moveTarget.f_bIsDie)
            {
                return;
            }
            vecTarget = m_moveTarget.GetNearestPos(vecPos);
        }
        else
        {
            vecTarget = m_vecMoveTarget;
        }
        Vector3 vecDir = new Vector3(vecTarget.x - vecPos.x, 0f, vecTarget.z - vecPos.z);
        float fDis = vecDir.magnitude;
        float fStep = m_character.f_fMoveSpeed * Time.deltaTime;
        if (fDis <= 0.0001f || fStep <= 0f)
        {
            return;
        }
        if (fStep > fDis)
        {
            fStep = fDis;
        }
        transform.position = vecPos + vecDir / fDis * fStep;
        if (m_bCanUpdateRVORotation)
        {
            m_goRVOModel.transform.rotation = Quaternion.LookRotation(vecDir);
        }
    }

    /// <summary>
    /// Keeps the unit's cell in the team grid, and so what can see it, up to date.
    /// </summary>
    void LateUpdate()
    {
        if (m_character != null && !m_character.f_bIsDie && m_character.f_ownTeam != null)
        {
            m_character.OnLateUpdate();
        }
    }

    /// <summary>
    /// Back in the pool: the unit's entity id is released (as SCR_Wall and SCR_Building release
    /// theirs when destroyed), so the next spawn of this model can register it again.
    /// </summary>
    void OnDisable()
    {
        if (m_character != null && CSEntityMgr.f_Inst.GetEntityById(m_character.f_uEntityId) == m_character)
        {
            CSEntityMgr.f_Inst.DestroyEntityId(m_character.f_uEntityId);
        }
    }
    #endregion

    private GameObject FindChild(string sName)
    {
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

    /// <summary>
    /// Same clip map as SCR_Wall: clips are named "prefab@Action".
    /// </summary>
    private void InitAniState(string sPrefabName)
    {
        if (m_animation == null)
        {
            return;
        }
        m_aniState = new AnimationState[m_animation.GetClipCount()];
        m_aniName = new string[m_animation.GetClipCount()];
        bool bHaveMap = m_DataAllPrefabAniNum.ContainsKey(sPrefabName);
        int index = 0;
        foreach (AnimationState state in m_animation)
        {
            if (!bHaveMap)
            {
                int nIndex = state.name.IndexOf("@");
                string str = state.name.Substring(nIndex + 1);
                if (CSActionState.f_DataActionState.ContainsKey(str))
                {
                    m_DataPrefabAniNum[(int)CSActionState.f_DataActionState[str]] = index;
                }
            }
            m_aniState[index] = state;
            m_aniName[index] = state.name;
            index++;
        }
        if (!bHaveMap)
        {
            m_DataAllPrefabAniNum[sPrefabName] = m_DataPrefabAniNum;
        }
        else
        {
            m_DataPrefabAniNum = m_DataAllPrefabAniNum[sPrefabName];
        }
    }

    private string GetClipName(EActionState eActionState)
    {
        int index;
        if (m_aniName == null || !m_DataPrefabAniNum.TryGetValue((int)eActionState, out index) || index >= m_aniName.Length)
        {
            return null;
        }
        return m_aniName[index];
    }

    /// <summary>
    /// Stand and run loop; other clips play once, or hold the last frame with bClampForever. A
    /// clip that is already playing is left running.
    /// </summary>
    public void PlayAni(EActionState eActionState, bool bClampForever)
    {
        string sClip = GetClipName(eActionState);
        if (sClip == null || m_animation.IsPlaying(sClip))
        {
            return;
        }
        PlayClip(eActionState, sClip, bClampForever);
    }

    /// <summary>
    /// Like PlayAni, but restarts the clip even when it is playing.
    /// </summary>
    public void PlayAnimation(EActionState eActionState, bool bClampForever)
    {
        string sClip = GetClipName(eActionState);
        if (sClip == null)
        {
            return;
        }
        m_animation.Stop(sClip);
        PlayClip(eActionState, sClip, bClampForever);
    }

    private void PlayClip(EActionState eActionState, string sClip, bool bClampForever)
    {
        if (eActionState == EActionState.eAS_Stand01 || eActionState == EActionState.eAS_Run01)
        {
            m_animation.wrapMode = WrapMode.Loop;
        }
        else
        {
            m_animation.wrapMode = bClampForever ? WrapMode.ClampForever : WrapMode.Once;
        }
        m_animation.Play(sClip);
    }

    public bool IsPlaying(EActionState eState)
    {
        string sClip = GetClipName(eState);
        return sClip != null && m_animation.IsPlaying(sClip);
    }

    public bool isAttack()
    {
        return IsPlaying(EActionState.eAS_Attack01);
    }

    public bool isSkill()
    {
        return IsPlaying(EActionState.eAS_Skill01);
    }

    /// <summary>
    /// Clip length in seconds; 0 when the model has no clip for the state.
    /// </summary>
    public float GetClipLength(EActionState uState)
    {
        int index;
        if (m_aniState == null || !m_DataPrefabAniNum.TryGetValue((int)uState, out index) || index >= m_aniState.Length)
        {
            return 0f;
        }
        return m_aniState[index].length;
    }

    public float GetDieActionStateTime()
    {
        return GetClipLength(EActionState.eAS_Die01);
    }

    /// <summary>
    /// Readies a pooled model for a new unit: position, side material, scale, and every state
    /// of the previous life cleared.
    /// </summary>
    public void Reset(Vector3 pos, bool bIsPlayer, float sScale = 1.0f)
    {
        transform.position = pos;
        m_fModelScale = sScale;
        transform.localScale = Vector3.one * sScale;
        ChangeMaterial(bIsPlayer, "", false);
        m_goModel.SetActive(true);
        m_moveTarget = null;
        m_bMoveToTarget = false;
        m_bMove = false;
        m_bRVOState = true;
        m_bRvoControllerActive = true;
        m_bCanUpdateRVORotation = true;
        m_bIsGameOver = false;
        gameObject.layer = LayerMask.NameToLayer(bIsPlayer ? "Player" : "Enemy");
    }

    public void ChangeModelScale(Vector3 vec3)
    {
        transform.localScale = vec3 * m_fModelScale;
    }

    public void ChangeMaterial(bool bIsPlayer, string specifiedMaterialName, bool bForceChange)
    {
        Renderer[] arrRenderer = gameObject.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < arrRenderer.Length; i++)
        {
            SetMaterial(bIsPlayer, arrRenderer[i], true, specifiedMaterialName, bForceChange);
        }
    }

    /// <summary>
    /// Gives a renderer its side's material: the named one, or the renderer's own material with
    /// "_Player" or "_Enemy" in place of its side suffix, loaded from Resources/Material and
    /// cached. A material that cannot be found is left as it is unless bForceChange.
    /// </summary>
    public static void SetMaterial(bool bIsPlayer, Renderer renderer, bool bShare = true, string specifiedMaterialName = "", bool bForceChange = false)
    {
        if (renderer == null || renderer.sharedMaterial == null)
        {
            return;
        }
        string sName = specifiedMaterialName;
        if (string.IsNullOrEmpty(sName))
        {
            sName = renderer.sharedMaterial.name.Replace("_Player", "").Replace("_Enemy", "") + (bIsPlayer ? "_Player" : "_Enemy");
        }
        if (sName == renderer.sharedMaterial.name && !bForceChange)
        {
            return;
        }
        Material mat;
        if (!ms_dicMaterial.TryGetValue(sName, out mat))
        {
            mat = Resources.Load("Material/" + sName, typeof(Material)) as Material;
            ms_dicMaterial[sName] = mat;
        }
        if (mat == null)
        {
            return;
        }
        if (bShare)
        {
            renderer.sharedMaterial = mat;
        }
        else
        {
            renderer.material = mat;
        }
    }

    public void SetColliderIsTrigger(bool bValue)
    {
        Collider[] arrCollider = gameObject.GetComponentsInChildren<Collider>();
        for (int i = 0; i < arrCollider.Length; i++)
        {
            arrCollider[i].isTrigger = bValue;
        }
    }

    public void SetIsKinematic()
    {
        Rigidbody[] arrRigidbody = gameObject.GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < arrRigidbody.Length; i++)
        {
            arrRigidbody[i].isKinematic = true;
        }
    }

    /// <summary>
    /// 被冲锋撞击：播放受击动作
    /// </summary>
    public void OnSufferCharge()
    {
        PlayAnimation(EActionState.eAS_Suffer01, false);
    }

    public void SetHitBoxActive(bool bFlag)
    {
        Collider[] arrCollider = gameObject.GetComponentsInChildren<Collider>(true);
        for (int i = 0; i < arrCollider.Length; i++)
        {
            arrCollider[i].enabled = bFlag;
        }
    }

    /// <summary>
    /// Arguments as Rigidbody.AddExplosionForce; the push falls off linearly with distance and
    /// is applied to the model's rigid bodies.
    /// </summary>
    public void OnSufferShock(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
    {
        Vector3 vecDir = transform.position - explosionPosition;
        float fDis = vecDir.magnitude;
        if (explosionRadius > 0 && fDis > explosionRadius)
        {
            return;
        }
        float fScale = explosionRadius > 0 ? 1f - fDis / explosionRadius : 1f;
        Vector3 vecForce = (vecDir.normalized + Vector3.up * upwardsModifier) * explosionForce * fScale;
        Rigidbody[] arrRigidbody = gameObject.GetComponentsInChildren<Rigidbody>();
        for (int i = 0; i < arrRigidbody.Length; i++)
        {
            arrRigidbody[i].AddForce(vecForce);
        }
    }

    /// <summary>
    /// 被击飞：向vecDir推开，返回落地前的时间（死亡动作长度）
    /// </summary>
    public float BlowUp(Vector3 vecDir)
    {
        OnSufferShock(vecDir.magnitude, transform.position - vecDir.normalized, 0f, 1f);
        return GetDieActionStateTime();
    }

    /// <summary>
    /// The hit flash (also shown on a heal) is a material effect only: the playing clip, and the
    /// attack key frames it carries, are left running.
    /// </summary>
    public void SufferHightlight()
    {
    }

    public void AddGatherScriptBySkill()
    {
    }

    /// <summary>
    /// Launch point of the numbered bullet: Gongji for the first, Gongji1 for the second, the
    /// attack point otherwise.
    /// </summary>
    public Vector3 GetAttackPos(int uBulletNum)
    {
        GameObject go = uBulletNum == 1 && m_goGongji1 != null ? m_goGongji1 : (m_goGongji != null ? m_goGongji : m_goAttack);
        return go != null ? go.transform.position : transform.position;
    }

    public void BindingBullet(GameObject goBullet, string tarBone)
    {
        GameObject goBone = GetChildren(tarBone);
        Transform transBone = goBone != null ? goBone.transform : transform;
        goBullet.transform.parent = transBone;
        goBullet.transform.position = transBone.position;
        goBullet.transform.rotation = transBone.rotation;
    }

    public void DestroyPlayer(float fDestroyTime)
    {
        m_bMove = false;
        CSPoolManager.DespawnAfterSeconds(gameObject, fDestroyTime);
    }

    public void DestoryPlayerImmediately()
    {
        m_bMove = false;
        CSPoolManager.Despawn(gameObject);
    }

    public void SetMoveBattlerTarget(CSBaseSufferer traget)
    {
        m_moveTarget = traget;
        m_bMoveToTarget = true;
    }

    public void SetMoveVecTarget(Vector3 traget)
    {
        m_vecMoveTarget = traget;
        m_bMoveToTarget = false;
    }

    public void SetRVOState(bool bRvoState)
    {
        m_bRVOState = bRvoState;
    }

    public void SetRvoControllerActive(bool bStata)
    {
        m_bRvoControllerActive = bStata;
    }

    public void DoStopMove()
    {
        m_bMove = false;
    }

    public void DoResumeMove()
    {
        m_bMove = true;
    }

    /// <summary>
    /// Turns the model to vecDir (Euler angles); vecPos is where the model stands.
    /// </summary>
    public void SetDir(Vector3 vecDir, Vector3 vecPos)
    {
        m_goRVOModel.transform.rotation = Quaternion.Euler(vecDir);
        transform.position = vecPos;
    }

    public Vector3 GetNearestPos(Vector3 vec3Pos)
    {
        return transform.position;
    }

    public string GetModelName()
    {
        return m_character.f_sModelName;
    }

    public void SetSufferEffectPoint(out List<GameObject> lstSufferPoints, out bool bMulSufferPoints)
    {
        lstSufferPoints = new List<GameObject>();
        bMulSufferPoints = false;
        if (m_goChest != null)
        {
            lstSufferPoints.Add(m_goChest);
        }
    }

    public GameObject GetChildren(string sName)
    {
        return FindChild(sName);
    }

    #region 属性
    public CSCharacter f_character
    {
        get { return m_character; }
    }

    public Vector3 f_position
    {
        get { return transform.position; }
        set { transform.position = value; }
    }

    public float f_fRadius
    {
        get { return m_character.f_fRadius; }
    }

    /// <summary>
    /// Inside means inside the own fort's (or boss's) wall, where the enemy cannot see the unit.
    /// </summary>
    public bool f_bInsideOfWall
    {
        get { return m_character.CheckInsideOfWall(); }
    }

    public int f_uGraphMask
    {
        get { return m_uGraphMask; }
        set { m_uGraphMask = value; }
    }

    public Quaternion f_vecDir
    {
        get { return m_goRVOModel.transform.rotation; }
        set { m_goRVOModel.transform.rotation = value; }
    }

    public Quaternion f_quaRotation
    {
        get { return transform.rotation; }
        set { transform.rotation = value; }
    }

    public GameObject f_goRVOModel
    {
        get { return m_goRVOModel; }
    }

    public Transform f_transRVOModel
    {
        get { return m_goRVOModel.transform; }
    }

    public GameObject f_gModel
    {
        get { return m_goModel; }
    }

    public GameObject f_goModel
    {
        get { return m_goModel; }
    }

    public GameObject f_goChest
    {
        get { return m_goChest; }
    }

    public GameObject f_goTitle
    {
        get { return m_goTitle; }
    }

    public Transform f_transTitle
    {
        get { return m_goTitle != null ? m_goTitle.transform : null; }
    }

    public GameObject f_goAttack
    {
        get { return m_goAttack; }
    }

    public GameObject f_gShadow
    {
        get { return m_goShadow; }
    }

    public Transform f_transShadow
    {
        get { return m_goShadow != null ? m_goShadow.transform : null; }
    }

    public GameObject f_goGongji
    {
        get { return m_goGongji; }
    }

    public GameObject f_goGongji1
    {
        get { return m_goGongji1; }
    }

    public GameObject f_goHead
    {
        get { return m_goHead; }
    }

    public GameObject f_goTrail
    {
        get { return m_goTrail; }
    }

    public GameObject f_Pocket
    {
        get { return m_goPocket; }
    }

    public bool f_bCanUpdateRVORotation
    {
        set { m_bCanUpdateRVORotation = value; }
    }

    public bool isLocked
    {
        get { return false; }
    }

    public bool f_bIsGameOver
    {
        get { return m_bIsGameOver; }
        set { m_bIsGameOver = value; }
    }

    public bool f_bLog
    {
        get { return false; }
    }
    #endregion
}
