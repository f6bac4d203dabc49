/*
 * A Unity driver for stress tests that simulate many clients. Awake registers the static instance
 * and reads the server IP and port from config. Start builds one CSTestUnitSet per connection ID
 * and stores them by ID in the CSTestUnitSetMgr singleton. Each set chains a CSLoginTestUnit and
 * then a CSSalveTestUnit through f_NextUnit links made as units are added. An OnGUI button starts
 * a coroutine that launches every set's coroutine, which starts that set's first unit. A second
 * button stops all coroutines started by this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogic;
using GameEngine;
using GameLogic.StressTest;
using GameLogic.Config;

namespace GameLogic.StressTest
{
    public class CSStressTestApp : MonoBehaviour
    {
        public static CSStressTestApp f_Inst = null;
        private string ip;
        private int port;
        /// <summary>
        /// The value is overwritten with 200 in Start, so any value set beforehand is replaced.
        /// </summary>
        public int m_uMaxConn;//模拟登录客户端的数量
        public string f_ip{
            get{
                return ip;
            }
        }
        public int f_port{
            get{
                return port;
            }
        }
        void Awake()
        {
            f_Inst = this;
            ip = CSGacConfig.f_Inst.GetConfigValue("StressTestIP");
            // int.Parse throws if the configured port is not an integer.
            port = int.Parse(CSGacConfig.f_Inst.GetConfigValue("StressTestPort"));
        }
        // Use this for initialization
        void Start()
        {
            // Must be set before RegisterTestUnit. BeginTest looks up IDs 0 to m_uMaxConn - 1, and
            // any ID without a registered set throws.
            m_uMaxConn = 200;
            RegisterTestUnit();
        }
        void OnGUI()
        {
            GUI.skin.button.fontSize = 30;
            GUI.skin.label.fontSize = 30;
            if (GUI.Button(new Rect(0, 0, 300, 100), "开始测试"))
            {
                // Each press launches another full round over every set.
                StartCoroutine("BeginTest");
            }
            if (GUI.Button(new Rect(0, 120, 300, 100), "终止测试"))
            {
                // This also stops the per-set coroutines, since BeginTest starts them on this same
                // component.
                StopAllCoroutines();
            }
        }
        IEnumerator BeginTest()
        {
            // 先启动client
            for (ushort i = 0; i < m_uMaxConn; ++i)
            {
                StartCoroutine(CSTestUnitSetMgr.f_Inst.f_dicTestUnitSet[i].TestCoroutine());
            }
            yield return new WaitForSeconds(0.0f);
        }
        void RegisterTestUnit()
        {
            for (ushort i = 0; i < m_uMaxConn; ++i)
            {
                CSTestUnitSet pSet = new CSTestUnitSet(i);
                pSet.AddTestUnit<CSLoginTestUnit>(new CSLoginTestUnit());
                pSet.AddTestUnit<CSSalveTestUnit>(new CSSalveTestUnit());
                // Dictionary.Add throws on a duplicate ID, so registering twice into the same
                // manager fails.
                CSTestUnitSetMgr.f_Inst.f_dicTestUnitSet.Add(i, pSet);
            }
        }
    }

    public class CSTestUnitSetMgr
    {
        /// <summary>
        /// Created lazily by f_Inst; the private constructor prevents other instances.
        /// </summary>
        private static CSTestUnitSetMgr ms_Inst;

        private Dictionary<ushort, CSTestUnitSet> m_dicTestUnitSet;


        private CSTestUnitSetMgr()
        {
            m_dicTestUnitSet = new Dictionary<ushort, CSTestUnitSet>();
        }

        public static CSTestUnitSetMgr f_Inst
        {
            get
            {
                if (ms_Inst == null)
                    ms_Inst = new CSTestUnitSetMgr();
                return ms_Inst;
            }
        }

        public Dictionary<ushort, CSTestUnitSet> f_dicTestUnitSet
        {
            get
            {
                return m_dicTestUnitSet;
            }

            set
            {
                m_dicTestUnitSet = value;
            }
        }

    }

    public class CSTestUnitSet
    {
        private Dictionary<string, CSBaseTestUnit> m_dicTestUnit;
        /// <summary>
        /// Key of the unit started by TestCoroutine; it is set when the first unit is added.
        /// </summary>
        private string m_firstTestUnitName;
        /// <summary>
        /// Key of the most recently added unit; the next unit added is linked from it.
        /// </summary>
        private string m_preTestUnitName;
        private ushort m_eConnID;
        public CSTestUnitSet(ushort eConnID)
        {
            this.m_eConnID = eConnID;
            m_dicTestUnit = new Dictionary<string, CSBaseTestUnit>();
        }

        /// <summary>
        /// The entry is keyed by the type argument's name, not by the runtime type of curTestUnit.
        /// The previously added unit's f_NextUnit is set to the new unit, so units are linked in
        /// insertion order.
        /// </summary>
        public void AddTestUnit<Unit>(CSBaseTestUnit curTestUnit)
        {
            curTestUnit.f_eConnID = m_eConnID;
            if (m_dicTestUnit.Count > 0)
            {
                CSBaseTestUnit lastUnit = m_dicTestUnit[m_preTestUnitName];
                lastUnit.f_NextUnit = curTestUnit;
            }
            string curName = typeof(Unit).ToString();

            m_preTestUnitName = curName;
            if (m_dicTestUnit.Count == 0)
            {
                m_firstTestUnitName = curName;
            }
            // The indexer replaces an existing entry when the same type is added again.
            m_dicTestUnit[curName] = curTestUnit;
        }
        public IEnumerator TestCoroutine()
        {
            if (m_dicTestUnit.Count > 0)
            {
                // Only the first unit is started here; later units are reached only through the
                // f_NextUnit links.
                CSBaseTestUnit pFirstTestUnit = m_dicTestUnit[m_firstTestUnitName];
                pFirstTestUnit.Start();
            }
            yield return new WaitForSeconds(0.0f);
        }

        public Unit GetTestUnit<Unit>() where Unit : CSBaseTestUnit
        {
            // Throws KeyNotFoundException when no unit was added under this type. The as cast
            // yields null if the stored unit is not a Unit.
            CSBaseTestUnit curUnit = m_dicTestUnit[typeof(Unit).ToString()];
            return curUnit as Unit;
        }
    }
}
