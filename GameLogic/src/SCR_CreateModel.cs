/*
 * Loads and caches one hidden instance of each named model prefab, kept under this object. It acts
 * as a singleton that is set in Awake. Init must run before CreateModel because it creates both
 * dictionaries. A first request resolves the path with I_Unity2Dll.GetPrefabPath, then loads
 * through SCR_ResourcesLoad. Inside the load callback it instantiates, reparents, caches the
 * instance and its starting Y rotation, and hands the object to the caller. Later requests for the
 * same name get the cached object straight away, so all callers share one instance.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogic.Load;
using GameLogic.Common;
using GameLogic.Framework;

// 创建模型
public class SCR_CreateModel:MonoBehaviour 
{
    public delegate void CreateModelCallBack(GameObject go);

    public static SCR_CreateModel f_instance
    {
        get { return ms_instance; }
    }

    private static SCR_CreateModel ms_instance = null;  // instance

    private Dictionary<string, GameObject> m_dictModel;

    private Dictionary<string, float> m_dictRotate;     // 角色初始角度

    void Awake()
    {
        ms_instance = this;
    }

    public void Init()
    {
        m_dictModel = new Dictionary<string, GameObject>();
        m_dictRotate = new Dictionary<string, float>();
    }

    // 创建实例模型
    public void CreateModel(string strPrefabName, CreateModelCallBack callback)
    {
        if (m_dictModel.ContainsKey(strPrefabName) == false)
        {
            string sPrefabPath = I_Unity2Dll.GetPrefabPath(strPrefabName);
            SCR_ResourcesLoad.ResourcesLoad(
                delegate(Object obje)
                {
                    GameObject go = Instantiate(obje) as GameObject;
                    // A freshly instantiated object's local values equal the prefab's. Reparenting
                    // keeps world values instead, so they are saved here and reapplied to keep the
                    // prefab's pose relative to this object.
                    Vector3 vecPos = go.transform.localPosition;
                    Vector3 vecScale = go.transform.localScale;
                    Vector3 vecEuler = go.transform.localEulerAngles;
                    go.transform.parent = gameObject.transform;
                    go.transform.localPosition = vecPos;
                    go.transform.localScale = vecScale;
                    go.transform.localEulerAngles = vecEuler;
                    m_dictModel[strPrefabName] = go;
                    // Taken after the local angles are restored, so it is the prefab's own local Y
                    // angle.
                    m_dictRotate[strPrefabName] = go.transform.localEulerAngles.y;
                    // The model stays hidden until a caller shows it.
                    go.SetActive(false);
                    callback(go);
                }, sPrefabPath, typeof(GameObject));
        }
        else
        {
            callback(m_dictModel[strPrefabName]);
        }
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for a name CreateModel has not yet
    /// cached; GetModelRotate below does the same.
    /// </summary>
    public GameObject GetModelParent(string sName)
    {
        return m_dictModel[sName];
    }

    public float GetModelRotate(string sName)
    {
        return m_dictRotate[sName];
    }
}
