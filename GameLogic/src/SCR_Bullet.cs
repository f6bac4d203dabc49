/*
 * Unity component that is the visual side of a CSBullet. InitBulletInfo stores the logic bullet
 * and attaches this object to the owner's bone, placing parabolic bullets at the owner's attack
 * position for their index, and UnLockBullet later detaches it so it moves on its own.
 * AddTailEffect spawns trail effects under named child points and keeps them in m_bulletEffect,
 * which DestroyBullet clears and despawns before returning the bullet itself to the pool. The
 * transform properties back the logic bullet's position and rotation.
 */
using UnityEngine;
using GameLogic.ConcretEntity.Bullet;
using GameLogic.ConcretEntity.Character;
using GameLogic.Config;
using System.Collections.Generic;

/// <summary>
/// 子弹对象的表现处理类，添加在子弹对象上进行子弹的各项表现控制
/// 继承MonoBehaviour作为游戏内表现的基础设施使用，降低与GameObject的耦合度
/// 继承IBaseEntity接口作为实体逻辑与表现控件交互接口使用，降低与实体对象之间的耦合度
/// </summary>
class SCR_Bullet : MonoBehaviour, IBullet, GameLogic.Entity.IBaseEntity
{
    private CSBullet m_bullet;

    //直接销毁特效
    private List<GameObject> m_bulletEffect = new List<GameObject>();

    #region IBullet methods

    /// <summary>
    /// 动态设置子弹材质
    /// </summary>
    /// <param name="bIsPlayer"></param>
    public void SetMaterial(bool bIsPlayer)
    {
        // GetComponentsInChildren returns an empty array when nothing matches, so each loop runs
        // once per renderer found.
        if (gameObject.GetComponentsInChildren<SkinnedMeshRenderer>() != null)
        {
            //修改SkinnedMeshRenderer的材质
            foreach (SkinnedMeshRenderer renderer in gameObject.GetComponentsInChildren<SkinnedMeshRenderer>())
            {
                SCR_Character.SetMaterial(bIsPlayer, renderer);
            }
        }

        if (gameObject.GetComponentsInChildren<MeshRenderer>() != null)
        {
            foreach (MeshRenderer renderer in gameObject.GetComponentsInChildren<MeshRenderer>())
            {
                SCR_Character.SetMaterial(bIsPlayer, renderer);
            }
        }
    }

    public void DestroyBullet()
    {
        for (int i = 0; i < m_bulletEffect.Count; i++)
        {
            // Destroyed effects compare as false and are skipped.
            if (m_bulletEffect[i])
            {
                ParticleSystem particle = m_bulletEffect[i].GetComponentInChildren<ParticleSystem>();
                if (particle)
                {
                    particle.Clear();
                }
                // Detaches every child of the effect's parent so the effect leaves that hierarchy
                // before it is despawned.
                if (m_bulletEffect[i].transform.parent)
                {
                    m_bulletEffect[i].transform.parent.DetachChildren();
                }
                GameEngine.Pool.CSPoolManager.Despawn(m_bulletEffect[i]);
            }
        }
        m_bulletEffect.Clear();

        // The smoke child is only cleared; it is despawned along with this object.
        GameObject smoke = GetEffect("smoke");
        if (smoke)
        {
            ParticleSystem effectsmoke = smoke.GetComponent<ParticleSystem>();
            effectsmoke.Clear();
        }
        
        GameEngine.Pool.CSPoolManager.Despawn(gameObject);
    }

    private GameObject GetEffect(string sName)
    {
        GameObject obj = null;
        // Checks the children of every transform, so any descendant below the root can match;
        // break only leaves the inner loop, so the last match wins and null means none.
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
        {
            for (int i = 0; i < child.childCount; i++)
            {
                if (child.GetChild(i).gameObject.name == sName)
                {
                    obj = child.GetChild(i).gameObject;
                    break;
                }
            }
        }
        return obj;
    }

    public void InitBulletInfo(CSBullet bullet, string tarBone, int uBulletNum = -1, GameLogic.Fight.Attacker.CSBaseAttacker owner = null)
    {
        m_bullet = bullet;
        bullet.owner.BindingBullet(gameObject, tarBone);

        // Only this bullet name with a slot index and an owner is repositioned; the owner must be
        // a CSCharacter.
        if (bullet.f_sBulletName == "抛物线子弹" && uBulletNum > -1 && owner != null)
        {
            CSCharacter chararcter = owner as CSCharacter;
            gameObject.transform.localPosition = chararcter.GetAttackPos(uBulletNum);
        }
    }

    public void UnLockBullet()
    {
        //脱离父类  使子弹自己移动 不随特效移动
        gameObject.transform.parent = null;
    }

    public void AddTailEffect(string sBulletName, string sModelName)
    {
        CSBulletCfg cache = CSBulletCfg.GetData(sBulletName);
        // Tails are added only for models with a soldier config; an empty or single-space tail
        // point means none.
        if (CSSoldierCfg.GetData(sModelName) != null)
        {
            float modelScale = CSResSoldierScaleCfg.GetData(sModelName).modelScale;
            if (cache.f_sTailPoint != "" && cache.f_sTailPoint != " ")
            {
                string sTail = cache.f_sTailEffect;
                string[] aryTail;
                // Bracketed lists drop their end characters and split on commas, like "[a,b]" to a
                // and b.
                if (sTail.Contains(","))
                {
                    sTail = sTail.Substring(1, sTail.Length - 2);
                    aryTail = sTail.Split(new char[] { ',' });
                }
                else
                {
                    aryTail = new string[1];
                    aryTail[0] = sTail;
                }

                string sPoint = cache.f_sTailPoint;
                string[] aryPoint;
                if (sPoint.Contains(","))
                {
                    sPoint = sPoint.Substring(1, sPoint.Length - 2);
                    aryPoint = sPoint.Split(new char[] { ',' });
                }
                else
                {
                    aryPoint = new string[] { sPoint };
                }

                // Effect i goes under point i, so the tail list needs at least as many entries as
                // the point list; "[a,b]" with "[p,q]" puts a under p and b under q.
                for (int i = 0; i < aryPoint.Length; i++)
                {
                    GameObject parentObj = GetEffect(aryPoint[i]);
                    GameObject obj = GameLogic.Common.CSPrefabMgr.CreateBulletEffect(sModelName, aryTail[i], new Vector3(0, 0, 0), -1, modelScale, true, parentObj);
                    m_bulletEffect.Add(obj);
                }
            }
        }
    }

    /// <summary>
    /// Rotates the first child by 10 degrees about the left axis per call.
    /// </summary>
    public void SelfRotate()
    {
        //火炮自旋
        transform.GetChild(0).Rotate(Vector3.left * 10);
    }

    /// <summary>
    /// Turns the second child to face vecDir; the bullet needs at least two children.
    /// </summary>
    public void SetParticleRotation(Vector3 vecDir)
    {
        transform.GetChild(1).rotation = Quaternion.LookRotation(vecDir);
    }

    /// <summary>
    /// Runs whenever the object is disabled, so the logic bullet's move track is removed along with
    /// the visual.
    /// </summary>
    private void OnDisable()
    {
        if (m_bullet != null)
        {
            m_bullet.DestroyMoveTrack();
        }
    }
    #endregion

    // implement of IBaseEntity interface

    public Vector3 f_position
    {
        set { transform.position = value; }
        get { return transform.position; }
    }
    public Quaternion dir
    {
        get { return transform.rotation; }
        set { transform.rotation = value; }
    }

    public Transform f_transform
    {
        get { return transform; }
    }

    public Vector3 localEulerAngles
    {
        get { return transform.localEulerAngles; }
        set { transform.localEulerAngles = value; }
    }
    /// <summary>
    /// A bullet reports a radius of 0.
    /// </summary>
    public float f_fRadius
    {
        get { return 0; }
    }

    public bool _bDrawTarget;
    public bool _bLog;
    public void OnDrawGizmos()
    {
        // 在编辑器中还能绘制攻击目标
        if (_bDrawTarget)
        {
            // Red for player bullets, blue otherwise; the line joins bullet and target position
            // raised 2 units, and needs m_bullet set.
            Gizmos.color = m_bullet.f_bIsPlayer ? new Color(1, 0, 0, 1) : new Color(0, 0, 1, 1);
            if (gameObject != null)
            {
                Gizmos.DrawLine(m_bullet.f_position + Vector3.up * 2, m_bullet.f_targetPosition + Vector3.up * 2);
            }
        }
    }

    /// <summary>
    /// UI层LOG的开关
    /// </summary>
    public bool f_bLog
    {
        get { return _bLog; }
    }
}
