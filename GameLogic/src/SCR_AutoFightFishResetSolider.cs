/*
 * Builds one draggable marker per soldier type along a bar between two anchors, and turns the
 * spacing between markers into percentage weights. Start must run before InitFishSolider, because
 * it sets the bar bounds that InitFishSolider divides up. RefreshWeight converts each weight into
 * a maximum refresh count, using the field's player population limit and the soldier's population.
 * It writes the count to the marker label and pushes both dictionaries to CSRefreshSoldiersMgr.
 * Dragging a marker moves it between its neighbours, recomputes the weights of the two gaps it
 * borders and pushes them again.
 */
using UnityEngine;
using GameLogic.Scene.BattleScene;
using GameLogic.InitData;
using GameLogic.SuperMan;
using GameLogic.Fight.Attacker;
using GameLogic.Framework;
using GameLogic.Common;
using GameLogic.Config;
using System.Collections.Generic;
using GameEngine.Tick;
using System.Linq;
using GameLogic.Scene.BattleScene.RefreshSoldiers;

public class SCR_AutoFightFishResetSolider : MonoBehaviour
{
    private static SCR_AutoFightFishResetSolider ms_instance = null;

    public GameObject _goStartPos;
    public GameObject _goEndPos;


    /// <summary>
    /// These four lists run in parallel, indexed by soldier order in m_arrSolider.
    /// </summary>
    private List<GameObject> m_lstFishsoliderParent = new List<GameObject>();
    private List<GameObject> m_lstFishsolider = new List<GameObject>();
    private List<UILabel> m_lstSoliderLable = new List<UILabel>();
    private Dictionary<string, float> m_dictSoliderWeight;
    private Dictionary<string, int> m_dicSoliderRefreshCount  = new Dictionary<string, int>();
    private string[] m_arrSolider;
    private float m_SoliderCount;
    private float m_fStartPosX;
    private float m_fEndPosX;
    /// <summary>
    /// Minimum spacing between adjacent markers, and between the first marker and the start anchor.
    /// </summary>
    private float m_fDisSolider = 50.0f;
    /// <summary>
    /// Holds the full bar span after Start, then InitFishSolider subtracts one minimum gap per
    /// soldier to leave the length that weights are shared over.
    /// </summary>
    private float m_fFishLenth;
    private List<GameObject> m_lstBoneLable = new List<GameObject>();
    private static List<float> ms_lstWeight;

    public Dictionary<string, float> f_dictSoliderWeight
    {
        get
        {
            return m_dictSoliderWeight;
        }
    }

    public static SCR_AutoFightFishResetSolider f_instance
    {
        get { return ms_instance; }
    }


    // Use this for initialization
    void Start()
    {
        ms_instance = this;
        // Both ends are pulled inward by half a gap.
        m_fStartPosX = _goStartPos.transform.localPosition.x + m_fDisSolider / 2.0f;
        m_fEndPosX = _goEndPos.transform.localPosition.x - m_fDisSolider / 2.0f;
        m_fFishLenth = Mathf.Abs(m_fEndPosX - m_fStartPosX);
        m_dictSoliderWeight = new Dictionary<string, float>();
    }

    public void InitFishSolider(string[] arrSolider)
    {
        m_dicSoliderRefreshCount.Clear();
        m_arrSolider = arrSolider;
        m_SoliderCount = arrSolider.Length;
        // For example, a 500-unit span with 4 soldiers gives dis = 125 and a usable length of 500
        // - 4*50 = 300.
        float dis = m_fFishLenth / m_SoliderCount;
        m_fFishLenth -= m_fDisSolider * m_SoliderCount;
        ms_lstWeight = CSAutoFightData.m_SoliderWeightlst;

        bool bCreateBySaveData = false;
        // Saved weights are used only when their count matches the soldier list.
        if(ms_lstWeight != null && ms_lstWeight.Count == arrSolider.Length)
        {
            bCreateBySaveData = true;
        }

        for (int i = 0; i < m_SoliderCount; ++i)
        {
            GameObject SoliderParent;
            GameObject Bone;
            // Even indices use the Down prefabs and odd indices use the others, so markers
            // alternate.
            if (i % 2 != 1)
            {
                SoliderParent = CSPrefabMgr.CreateGameObject("AutoArmsHeroDown");
                Bone = CSPrefabMgr.CreateGameObject("AutoArmsLCreatableNext");
            }
            else
            {
                SoliderParent = CSPrefabMgr.CreateGameObject("AutoArmsHero");
                Bone = CSPrefabMgr.CreateGameObject("AutoArmsLCreatable");
            }

            //修改父物体的信息
            float thisPosX;
            // The default spacing is even, which puts marker i at start + dis*(i+1), so the last
            // marker lands on the end bound.
            thisPosX = m_fStartPosX + dis * (i + 1f);

            if(bCreateBySaveData)
            {
                // A saved weight is a percentage of the usable length, placed one gap after the
                // previous marker. With 300 usable and weight 25, the first marker sits at start +
                // 75 + 50. Each marker reads the previous one's position, so markers must be built
                // in order.
                float _fDis = ms_lstWeight[i] * m_fFishLenth / 100f;
                thisPosX = i == 0 ? m_fStartPosX + _fDis + m_fDisSolider : m_lstFishsoliderParent[i - 1].transform.localPosition.x + m_fDisSolider + _fDis;
            }
         
            UISprite SoliderLable = SoliderParent.GetComponentInChildren<UISprite>();
            UILabel WeightLabel = SoliderParent.GetComponentInChildren<UILabel>();
            SoliderParent.transform.parent = this.gameObject.transform;
            SoliderParent.transform.localPosition = Vector3.right * thisPosX;
            SoliderParent.transform.localScale = Vector3.one;
            Bone.transform.parent = SoliderParent.transform;
            Bone.transform.localPosition = Vector3.zero;
            float _compri = 1f;
            // The bone's x scale is the distance back to the previous marker, or to the start, in
            // units of 100.
            if(i == 0)
            {
                _compri = (SoliderParent.transform.localPosition.x - m_fStartPosX) / 100f;
            }
            else
            {
                _compri = (SoliderParent.transform.localPosition.x - m_lstFishsoliderParent[i - 1].transform.localPosition.x) / 100f;
            }
            Bone.transform.localScale = new Vector3(_compri, 1f, 1f);        // 属性标签长度
            // 添加士兵的图标
            m_lstFishsoliderParent.Add(SoliderParent);
            m_lstFishsolider.Add(SoliderLable.gameObject);
            m_lstSoliderLable.Add(WeightLabel);
            m_lstBoneLable.Add(Bone);

            SoliderLable.spriteName = I_Unity2Dll.RetNormalSprite(arrSolider[i]);
            // Without saved data, each type gets an equal share, for example 25 each for four
            // types.
            m_dictSoliderWeight[arrSolider[i]] = bCreateBySaveData ? ms_lstWeight[i] : 100f / m_SoliderCount;
            UIEventListener.Get(SoliderLable.gameObject).onDrag = FishSoliderControl;
        }


        // the markers' weights go to the recruiting now: the first population update may have come before the cards
        RefreshWeight();
        // Runs after the weights are pushed, so a restored auto-fight starts with the current
        // counts.
        AutoFightBegin();
    }

    public void CheckWhetherCurState()
    {
        RefreshWeight();
    }

    /// <summary>
    /// 初始化自动战斗的初始化状态以及控制权重
    /// </summary>
    private void AutoFightBegin()
    {
        // This restores a saved active auto-fight outside PVP refresh mode. ChangeState toggles
        // the state, so it is called only when normal auto-fight is not already on.
        if (CSAutoFightData.m_bAutoFight && !GameLogic.Scene.CSSceneMgr.f_bPVPRefreshStyle)
        {
            SCR_AutoFight.f_instance._goAutoFightBtn.SetActive(true);                       // 设置玩家自动战斗按钮
            SCR_AutoFight.f_instance._goAutoFightDisabledBtn.SetActive(false);
            if (!SCR_AutoFishFightBtn.f_instance.f_bNormalAutoFight)
            {
                SCR_AutoFight.f_instance.ChangeState();
            }
        }
    }

    /// <summary>
    /// 战斗中的小怪士兵权重修改
    /// </summary>
    private void RefreshWeight()
    {
        for (int i = 0; i < m_SoliderCount; i++)
        {
            int _sSoliderRefreshCount;
            // For example, a population limit of 40, a weight of 25 and a soldier population of 2
            // give 10 units of space and a floored maximum of 5 soldiers.
            int _uWeightLoad = CSBattlefieldSceneCfg.GetData(GameLogic.Scene.CSSceneMgr.f_sCurFieldId).f_uPlayerPopulationLimit;
            float _fSoliderGrid = _uWeightLoad * m_dictSoliderWeight[m_arrSolider[i]] / 100f;
            float _AutoSolider = _fSoliderGrid / CSSoldierCfg.GetData(m_arrSolider[i]).population;
            _sSoliderRefreshCount = Mathf.FloorToInt(_AutoSolider);//最大刷兵数量
            m_lstSoliderLable[i].text = Mathf.FloorToInt(_AutoSolider).ToString();
            if (m_dicSoliderRefreshCount.ContainsKey(m_arrSolider[i]))
            {
                m_dicSoliderRefreshCount[m_arrSolider[i]] = _sSoliderRefreshCount;
            }
            else
            {
                m_dicSoliderRefreshCount.Add(m_arrSolider[i], _sSoliderRefreshCount);
            }           
        }

        // Nothing is pushed before any weight exists.
        if (m_dictSoliderWeight.Count > 0)
        {
            CSRefreshSoldiersMgr.instance.ResetAutoPlayerSoliderWeight(m_dictSoliderWeight);
            CSRefreshSoldiersMgr.instance.ResetAutoPlayerSoliderWeightRefreshCount(m_dicSoliderRefreshCount);
        }

    }

    /// <summary>
    /// Finds the dragged marker by its icon. Each 6 units of drag is one step of at most 3 units,
    /// so a drag of 13 gives steps at j = 0, 6 and 12, which is up to 9 units.
    /// </summary>
    private void FishSoliderControl(GameObject obj, Vector2 delta)
    {
        for (int i = 0; i < m_lstFishsolider.Count; i++)
        {
            if (m_lstFishsolider[i] == obj)
            {
                float _moveValue = Mathf.Abs(delta.x);
                for (int j = 0; j < _moveValue; j += 6)
                {
                    bool bMove = false;
                    if (delta.x > 0)
                    {
                        //向右拖,当前士兵右侧有空间
                        float maxPosX = m_fEndPosX;
                        // Rightward motion stops one gap short of the next marker, or at the end
                        // bound for the last marker.
                        if (i != m_SoliderCount - 1)
                        {
                            //不是最后一个士兵，右侧有牌，所以定义的maxPosX 要依照右侧滑动牌的位置变化
                            maxPosX = m_lstFishsoliderParent[i + 1].transform.localPosition.x - m_fDisSolider;
                        }
                        // Capping the step at the remaining distance keeps a marker from
                        // overshooting its bound.
                        float moveSpeed = Mathf.Min(3, Mathf.Abs(m_lstFishsoliderParent[i].transform.localPosition.x - maxPosX));
                        if (m_lstFishsoliderParent[i].transform.localPosition.x < maxPosX)
                        {
                            bMove = true;
                            m_lstFishsoliderParent[i].transform.localPosition += Vector3.right * moveSpeed;
                        }
                    }
                    else if (delta.x < 0)
                    {
                        //向左拖，当前士兵位置大于最小的滑动位置，则移动
                        float minPosX = m_fStartPosX;
                        if (i != 0)
                        {
                            //不是第一个士兵，左侧有牌，所以定义的minPosX 要依照左侧滑动牌的位置变化
                            minPosX = m_lstFishsoliderParent[i - 1].transform.localPosition.x + m_fDisSolider;
                        }
                        // The first marker keeps one gap from the start bound, which replaces the
                        // plain start value set above.
                        if (i == 0)
                        {
                            minPosX = m_fStartPosX + m_fDisSolider;
                        }
                        float moveSpeed = Mathf.Min(3, Mathf.Abs(m_lstFishsoliderParent[i].transform.localPosition.x - minPosX));
                        if (m_lstFishsoliderParent[i].transform.localPosition.x > minPosX)
                        {
                            bMove = true;
                            m_lstFishsoliderParent[i].transform.localPosition -= Vector3.right * moveSpeed;
                        }
                    }
                    if (bMove)
                    {
                        // A move changes two gaps, this marker's and the next one's. Each weight
                        // is (gap - 50) / usable length * 100, so a gap of 125 over 300 usable
                        // gives 25.
                        if (i != m_SoliderCount - 1)
                        {
                            float _ftemppos = m_lstFishsoliderParent[i + 1].transform.localPosition.x - m_lstFishsoliderParent[i].transform.localPosition.x;
                            m_dictSoliderWeight[m_arrSolider[i + 1]] = (_ftemppos - m_fDisSolider) / m_fFishLenth * 100f;
                            m_lstBoneLable[i + 1].transform.localScale = new Vector3(_ftemppos / 100f, 1f, 1f);        // 属性标签长度
                        }
                        // The first marker is measured from the start bound instead of from a
                        // previous marker.
                        float _ftemppos1 = m_lstFishsoliderParent[i].transform.localPosition.x - m_fStartPosX;
                        if (i != 0)
                        {
                            _ftemppos1 = m_lstFishsoliderParent[i].transform.localPosition.x - m_lstFishsoliderParent[i - 1].transform.localPosition.x;
                            m_dictSoliderWeight[m_arrSolider[i]] = (_ftemppos1 - m_fDisSolider) / m_fFishLenth * 100f;
                        }
                        else
                        {
                            m_dictSoliderWeight[m_arrSolider[i]] = (_ftemppos1 - m_fDisSolider) / m_fFishLenth * 100f;
                        }

                        m_lstBoneLable[i].transform.localScale = new Vector3(_ftemppos1 / 100f, 1f, 1f);        // 属性标签长度
                        // Counts are recomputed and pushed after every step, not once per drag.
                        RefreshWeight();
                    }
                }
            }
        }
    }

}
