/*
 * Manages the hero lineup ("fetter") state: which heroes sit in which window slots, how many
 * same-size hero groups the lineup forms, and the leadership value with the level bonuses it
 * unlocks. Slot data comes in through ClearAllLocationData and then ReceiveSoliderLocationData,
 * and SendHeroFetterSetData sends it back out as two comma-joined strings. CurFetterExistTotalNum
 * rebuilds the window's name list and runs the five-, four-, three- and two-hero checks against
 * the full roster. That roster is loaded by CollectHeroData, which must run first.
 * GetFirstCurHeroLeaderValue sums leadership from the slots and calls RefreshCurHeroLeaderValue,
 * which updates the UI and m_dicHeroHaveGetLeaderShip. The bonus getters then read that
 * dictionary.
 */
using UnityEngine;
using GameLogic.Config;
using System.Collections.Generic;
using GameLogic.Rpc;
using GameLogic.Config.Shop;

namespace GameLogic.InitData
{
    /// <summary>
    /// All state is static and shared across calls. m_dicHeroFetterData maps a window slot index to
    /// a hero name. m_dicHeroLeaderShipValueData maps a level index to its threshold, in the order
    /// the config string lists them. m_dicHeroHaveGetLeaderShip holds the same index-to-threshold
    /// pairs, but only for levels the current value has reached. ms_HeroFetterSkill maps slots 0 to
    /// 3 to keys for CSHeroFetterExtraPropertyCfg. m_HeroFetterListWall collects each counted
    /// group's member list for display.
    /// </summary>
    class CSHeroFetterProperty
    {
        //技能
        public static Dictionary<int, string> ms_HeroFetterSkill = new Dictionary<int, string>();
        //阵容信息状态
        //编号——英雄名字
        public static Dictionary<int, string> m_dicHeroFetterData = new Dictionary<int,string>();
        //领导统帅阵容
        //编号——领导值
        public static Dictionary<int, int> m_dicHeroLeaderShipValueData = new Dictionary<int, int>();
        //获得所有的领导统帅数据
        public static Dictionary<int, int> m_dicHeroHaveGetLeaderShip = new Dictionary<int, int>();
        //所有的英雄名字表;
        //编号——英雄名字  
        static private Dictionary<int, string> ms_HeroOrderData = new Dictionary<int, string>();
        //英雄阵容界面存在的英雄数据
        public static List<string> m_HeroWndAleradySetName = new List<string>();
        //阵容达成的英雄数据集合
        public static List<List<string>> m_HeroFetterListWall = new List<List<string>>();
        //请求英雄阵容保存的数据
        public static void SendToGetSoliderSetData()
        {
            CSGac2GasShellCall.SendToGetSoliderSetData();
        }
        //清除英雄阵容界面保存的数据
        public static void ClearAllLocationData()
        {
            // Call this before a new batch of ReceiveSoliderLocationData calls. That method adds
            // with Add, so an index left from an earlier batch makes it throw.
            m_dicHeroFetterData.Clear();
        }
        //接受到服务器阵容数据;
        public static void ReceiveSoliderLocationData(int uIndex,string sHero)
        {
            // Dictionary.Add throws ArgumentException when uIndex is already present, so each slot
            // index may arrive only once per batch.
            m_dicHeroFetterData.Add(uIndex,sHero);
        }
        //获得领导力数值数据
        public static void GetAllLeaderShipValue()
        {
            List<int> ListArrLeaderValue = new List<int>();
            // The config gives the thresholds as one comma-separated string. With "10,30,60",
            // level indices 0, 1 and 2 map to 10, 30 and 60. An entry that is not an integer,
            // including the single empty entry from an empty string, makes int.Parse throw
            // FormatException.
            string StrLeaderValueJosn = CSHeroLeaderShipValueEffectCfg.GetAllLeaderShipValue();
            string[] StrHeroArr = StrLeaderValueJosn.Split(',');
            for (int i = 0; i < StrHeroArr.Length; i++)
            {
                ListArrLeaderValue.Add(int.Parse(StrHeroArr[i]));
                // The indexer overwrites existing keys, so calling again with the same list is
                // harmless. A shorter list leaves the higher indices from an earlier call in
                // place.
                m_dicHeroLeaderShipValueData[i] = ListArrLeaderValue[i];
            }
        }
        //单个英雄的阵容；图片随着注册文件名改变;
        public static void SendHeroFetterSetData()
        {
            // Slots are visited in index order up to the window's slot count, and only filled
            // slots are written. Slots 0 and 2 holding "A" and "C" produce "0,2" and "A,C".
            string CurIndex = "";
            string HeroName = "";
            //注册他的信息到服务器，确保不管什么时候返回登录的时候，都会保存我当时注册的的阵容信息
            for (int i = 0; i < SCR_CurFetterStateWndMgr.f_instance._goArrFetterState.Length; i++)
            {
                if (m_dicHeroFetterData != null)
                {
                    if (m_dicHeroFetterData.ContainsKey(i))
                    {
                        CurIndex = CurIndex + i + ",";
                        HeroName = HeroName + m_dicHeroFetterData[i] + ",";
                    }
                }
            }
            //最后面都是直接加上“,”，最简单的方式就是去掉最后一个数据
            if (CurIndex.Length >= 1)
            {
                // Each append ends with a comma, so the last character is dropped from both
                // strings. When no slot is filled, CurIndex stays empty and nothing is sent.
                string FinalIndex = CurIndex.Substring(0, CurIndex.Length-1);
                string FinalHeroName = HeroName.Substring(0,HeroName.Length-1);
                CSGac2GasShellCall.SaveHeroFetterSetData(FinalIndex,FinalHeroName);
            }

        }
        //英雄阵容界面英雄名字;
        public static void GetHeroFetterWndHeroName(string HeroName = "")
        {
            // The list is rebuilt from scratch on each call. With no argument it takes the filled
            // slots in index order; with a name it holds just that hero. Duplicate names from the
            // slots are kept as they are.
            m_HeroWndAleradySetName.Clear();
            if (HeroName == "")
            {
                for (int i = 0; i < SCR_CurFetterStateWndMgr.f_instance._goArrFetterState.Length; i++)
                {
                    if (m_dicHeroFetterData.ContainsKey(i))
                    {
                        m_HeroWndAleradySetName.Add(m_dicHeroFetterData[i]);
                    }
                }
            }
            else
            {
                m_HeroWndAleradySetName.Add(HeroName);
            }
            //临时加一个活动赠送
            if (SCR_CommonBaseItem.f_instance != null)
            {
                // The check runs only when SCR_CommonBaseItem has an instance. The activity shop
                // config is read by ids 1 to f_uCount, and each hero name not already listed is
                // appended, so activity heroes also take part in the group checks.
                for (int i = 0; i < CSActivityShopCfg.f_uCount; i++)
                {
                    if (!m_HeroWndAleradySetName.Contains(CSActivityShopCfg.GetData(i + 1).f_sHeroName))
                    {
                        m_HeroWndAleradySetName.Add(CSActivityShopCfg.GetData(i + 1).f_sHeroName);
                    }
                }
            }
        }
        /// <summary>
        /// The full roster of hero names, set by CollectHeroData. Every CheckTotal method loops
        /// over it, so CollectHeroData must run before any of them.
        /// </summary>
        static string[] arrName;
        //检查存在的2英雄契约
        public static int CheckTotalTwoFetter()
        {
            // The four CheckTotal methods share one algorithm and differ only in the fetter field
            // read and the group size N. For each window hero it finds every roster hero with the
            // same fetter value. Only lists of exactly N count as groups, and later window heroes
            // already covered by an earlier hero's group are dropped. The remaining groups go to
            // m_HeroFetterListWall, and the method returns how many there are.
            int fetterno = 0;
            Dictionary<string, List<string>> NameList = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> NameList1 = new Dictionary<string, List<string>>();
            NameList.Clear();
            for (int i = 0; i < m_HeroWndAleradySetName.Count; i++)
            {
                List<string> SameNameList = new List<string>();
                // Membership is tested against the whole roster in arrName, not against the window
                // list. A hero whose value is shared by exactly two roster heroes therefore forms
                // a group even when its partner is not on the window.
                int FetterValue = CSHeroFetterCfg.GetData(m_HeroWndAleradySetName[i]).f_uTwoFetterValue;
                for (int z = 0; z < arrName.Length; z++)
                {
                    if (CSHeroFetterCfg.GetData(arrName[z]).f_uTwoFetterValue == FetterValue)
                    {
                        SameNameList.Add(arrName[z]);
                    }
                }
                // Add throws ArgumentException on a repeated key, so names in
                // m_HeroWndAleradySetName must be distinct. NameList1 shares the same list objects
                // and is the copy that gets pruned.
                NameList.Add(m_HeroWndAleradySetName[i], SameNameList);
                NameList1.Add(m_HeroWndAleradySetName[i], NameList[m_HeroWndAleradySetName[i]]);
            }
            // Example with window A, B, C: A and B are the only roster heroes with value 7, and C
            // shares value 9 with D and E. At z=0, A's list [A,B] has size 2, so B is removed as a
            // later member. At z=2, C's list has size 3 and is removed. The result is one group,
            // {A:[A,B]}.
            for (int z = 0; z < m_HeroWndAleradySetName.Count; z++)
            {
                //同样的将人数不为2人的去掉;
                if (NameList[m_HeroWndAleradySetName[z]].Count != 2)
                {
                    NameList1.Remove(m_HeroWndAleradySetName[z]);
                }
                //如果存在A集合中的元素在B集合中
                //去掉后来加入的集合B;
                for (int j = z + 1; j < m_HeroWndAleradySetName.Count; j++)
                {
                    if (NameList[m_HeroWndAleradySetName[z]].Count == 2)
                    {
                        if (NameList[m_HeroWndAleradySetName[z]].Contains(m_HeroWndAleradySetName[j]))
                        {
                            if (NameList1.ContainsKey(m_HeroWndAleradySetName[j]))
                            {
                                NameList1.Remove(m_HeroWndAleradySetName[j]);
                            }
                        }
                    }
                }
            }
            // The count is taken after pruning, so it equals the number of lists appended to
            // m_HeroFetterListWall below.
            fetterno = NameList1.Count;
            //填入到List文件用于显示阵容属性
            for (int i = 0; i < m_HeroWndAleradySetName.Count; i++)
            {
                if (NameList1.ContainsKey(m_HeroWndAleradySetName[i]))
                {
                    m_HeroFetterListWall.Add(NameList1[m_HeroWndAleradySetName[i]]);
                }
            }
            return fetterno;
        }
        //检查存在的3英雄契约
        public static int CheckTotalThreeFetter()
        {
            // Same algorithm as CheckTotalTwoFetter, using f_uThreeFetterValue and a group size of
            // 3.
            int fetterno = 0;
            Dictionary<string, List<string>> NameList = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> NameList1 = new Dictionary<string, List<string>>();
            NameList.Clear();
            for (int i = 0; i < m_HeroWndAleradySetName.Count; i++)
            {
                List<string> SameNameList = new List<string>();
                int FetterValue = CSHeroFetterCfg.GetData(m_HeroWndAleradySetName[i]).f_uThreeFetterValue;
                for (int z = 0; z < arrName.Length; z++)
                {
                    if (CSHeroFetterCfg.GetData(arrName[z]).f_uThreeFetterValue == FetterValue)
                    {
                        SameNameList.Add(arrName[z]);
                    }
                }
                NameList.Add(m_HeroWndAleradySetName[i], SameNameList);
                NameList1.Add(m_HeroWndAleradySetName[i], NameList[m_HeroWndAleradySetName[i]]);
            }
            for (int z = 0; z < m_HeroWndAleradySetName.Count; z++)
            {
                //同样的将人数不为3人的去掉;
                if (NameList[m_HeroWndAleradySetName[z]].Count != 3)
                {
                    NameList1.Remove(m_HeroWndAleradySetName[z]);
                }
                //如果存在A集合中的元素在B集合中
                //去掉后来加入的集合B;
                for (int j = z + 1; j < m_HeroWndAleradySetName.Count; j++)
                {
                    if (NameList[m_HeroWndAleradySetName[z]].Count == 3)
                    {
                        if (NameList[m_HeroWndAleradySetName[z]].Contains(m_HeroWndAleradySetName[j]))
                        {
                            if (NameList1.ContainsKey(m_HeroWndAleradySetName[j]))
                            {
                                NameList1.Remove(m_HeroWndAleradySetName[j]);
                            }
                        }
                    }
                }
            }
            //填入到List文件用于显示阵容属性
            for (int i = 0; i < m_HeroWndAleradySetName.Count; i++)
            {
                if (NameList1.ContainsKey(m_HeroWndAleradySetName[i]))
                {
                    m_HeroFetterListWall.Add(NameList1[m_HeroWndAleradySetName[i]]);
                }
            }
            fetterno = NameList1.Count;
            return fetterno;
        }
        //检查存在的4英雄契约
        public static int CheckTotalFourFetter()
        {
            // Same algorithm as CheckTotalTwoFetter, using f_uFourFetterValue and a group size of
            // 4.
            int fetterno = 0;
            Dictionary<string, List<string>> NameList = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> NameList1 = new Dictionary<string, List<string>>();
            NameList.Clear();
            for (int i = 0; i < m_HeroWndAleradySetName.Count; i++)
            {
                List<string> SameNameList = new List<string>();
                int FetterValue = CSHeroFetterCfg.GetData(m_HeroWndAleradySetName[i]).f_uFourFetterValue;
                for (int z = 0; z < arrName.Length; z++)
                {
                    if (CSHeroFetterCfg.GetData(arrName[z]).f_uFourFetterValue == FetterValue)
                    {
                        SameNameList.Add(arrName[z]);
                    }
                }
                NameList.Add(m_HeroWndAleradySetName[i], SameNameList);
                NameList1.Add(m_HeroWndAleradySetName[i], NameList[m_HeroWndAleradySetName[i]]);
            }
            for (int z = 0; z < m_HeroWndAleradySetName.Count; z++)
            {
                //同样的将人数不为4人的去掉;
                if (NameList[m_HeroWndAleradySetName[z]].Count != 4)
                {
                    NameList1.Remove(m_HeroWndAleradySetName[z]);
                }
                //如果存在A集合中的元素在B集合中
                //去掉后来加入的集合B;
                for (int j = z + 1; j < m_HeroWndAleradySetName.Count; j++)
                {
                    if (NameList[m_HeroWndAleradySetName[z]].Count == 4)
                    {
                        if (NameList[m_HeroWndAleradySetName[z]].Contains(m_HeroWndAleradySetName[j]))
                        {
                            if (NameList1.ContainsKey(m_HeroWndAleradySetName[j]))
                            {
                                NameList1.Remove(m_HeroWndAleradySetName[j]);
                            }
                        }
                    }
                }
            }
            //填入到List文件用于显示阵容属性
            for (int i = 0; i < m_HeroWndAleradySetName.Count; i++)
            {
                if (NameList1.ContainsKey(m_HeroWndAleradySetName[i]))
                {
                    m_HeroFetterListWall.Add(NameList1[m_HeroWndAleradySetName[i]]);
                }
            }
            fetterno = NameList1.Count;
            return fetterno;
        }
        //检查存在的5英雄契约
        public static int CheckTotalFiveFetter()
        {
            // Same algorithm as CheckTotalTwoFetter, using f_uFiveFetterValue and a group size of
            // 5.
            int fetterno = 0;
            Dictionary<string, List<string>> NameList = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> NameList1 = new Dictionary<string, List<string>>();
            NameList.Clear();
            for (int i = 0; i < m_HeroWndAleradySetName.Count; i++)
            {
                List<string> SameNameList = new List<string>();
                int FetterValue = CSHeroFetterCfg.GetData(m_HeroWndAleradySetName[i]).f_uFiveFetterValue;
                for (int z = 0; z < arrName.Length; z++)
                {
                    if (CSHeroFetterCfg.GetData(arrName[z]).f_uFiveFetterValue == FetterValue)
                    {
                        SameNameList.Add(arrName[z]);
                    }
                }
                NameList.Add(m_HeroWndAleradySetName[i], SameNameList);
                NameList1.Add(m_HeroWndAleradySetName[i], NameList[m_HeroWndAleradySetName[i]]);
            }
            for (int z = 0; z < m_HeroWndAleradySetName.Count; z++)
            {
                //同样的将人数不为5人的去掉;
                if (NameList[m_HeroWndAleradySetName[z]].Count != 5)
                {
                    NameList1.Remove(m_HeroWndAleradySetName[z]);
                }
                //如果存在A集合中的元素在B集合中
                //去掉后来加入的集合B;
                for (int j = z + 1; j < m_HeroWndAleradySetName.Count; j++)
                {
                    if (NameList[m_HeroWndAleradySetName[z]].Count == 5)
                    {
                        if (NameList[m_HeroWndAleradySetName[z]].Contains(m_HeroWndAleradySetName[j]))
                        {
                            if (NameList1.ContainsKey(m_HeroWndAleradySetName[j]))
                            {
                                NameList1.Remove(m_HeroWndAleradySetName[j]);
                            }
                        }
                    }
                }
            }
            //填入到List文件用于显示阵容属性
            for (int i = 0; i < m_HeroWndAleradySetName.Count; i++)
            {
                if (NameList1.ContainsKey(m_HeroWndAleradySetName[i]))
                {
                    m_HeroFetterListWall.Add(NameList1[m_HeroWndAleradySetName[i]]);
                }
            }
            fetterno = NameList1.Count;
            return fetterno;
        }
        //返回总数的个数;
        public static int CurFetterExistTotalNum(string HeroName = "")
        {
            // An empty HeroName rebuilds the window list from the filled slots; any other name
            // evaluates that single hero plus the activity heroes.
            if (HeroName != "")
            {
                GetHeroFetterWndHeroName(HeroName);
            }
            else
            {
                GetHeroFetterWndHeroName();
            }
            
            // The check methods only append to m_HeroFetterListWall, so it is cleared here.
            // Without the clear, groups from earlier calls would pile up.
            m_HeroFetterListWall.Clear();
            int FetterTotalNum = 0;
            //由于在阵容界面
            //5>4>3 3>2
            int TotalNum5 = CheckTotalFiveFetter();
            int TotalNum4 = CheckTotalFourFetter();
            int TotalNum3 = CheckTotalThreeFetter();
            int TotalNum2 = CheckTotalTwoFetter();
            FetterTotalNum = TotalNum5 + TotalNum4 + TotalNum3 + TotalNum2;
            return FetterTotalNum;
        }
        //收集英雄
        public static void CollectHeroData()
        {
            // Clearing first lets this run again without Add throwing on existing indices. Each
            // roster name is stored under its position in the comma-separated string.
            ms_HeroOrderData.Clear();
            string StrHeroJosn = CSSoldierCfg.GetAllSoldiersName();
            arrName = StrHeroJosn.Split(',');
            for (int i = 0; i < arrName.Length; i++)
            {
                ms_HeroOrderData.Add(i, arrName[i]);
            }
        }

        //获得领导力提高的血量数据;
        public static float GetHeroFetterExtraHpToSelectFight()
        {
            // Reads the effect for keys 0 through Count-1 and keeps only the last, key Count-1.
            // The indexer throws KeyNotFoundException unless the keys run from 0 without gaps.
            // RefreshCurHeroLeaderValue keeps them that way when the thresholds are ascending.
            float Value = 0;
            for (int i = 0; i < m_dicHeroHaveGetLeaderShip.Count; i++)
            {
                Value = CSHeroLeaderShipValueEffectCfg.GetData(m_dicHeroHaveGetLeaderShip[i]).f_sSkillEffectValue;      
            }
            return Value;
        }
        //获得领导力提高的攻击数据;
        public static float GetHeroFetterExtraAtkToSelectFight()
        {
            float atkValue = 0;
            // Level index 2 (the third threshold) stores its threshold, which serves as the lookup
            // key into CSHeroLeaderShipValueEffectCfg. The result is 0 until that level is
            // reached.
            if (m_dicHeroHaveGetLeaderShip.ContainsKey(2))
                atkValue = CSHeroLeaderShipValueEffectCfg.GetData(m_dicHeroHaveGetLeaderShip[2]).f_sSkillEffectValue;
            return atkValue;
        }
        public static int GetGameExtraMpReply()
        {
            float mpReplyValue=0;
            // Same lookup as the attack bonus, using level index 1. The float effect is truncated
            // to int.
            if (m_dicHeroHaveGetLeaderShip.ContainsKey(1))
                mpReplyValue = CSHeroLeaderShipValueEffectCfg.GetData(m_dicHeroHaveGetLeaderShip[1]).f_sSkillEffectValue;
            return (int)mpReplyValue;
        }
        public static int GetGameExtraMp()
        {
            float mpValue=0;
            // Same lookup as the attack bonus, using level index 0. The float effect is truncated
            // to int.
            if (m_dicHeroHaveGetLeaderShip.ContainsKey(0))
                mpValue = CSHeroLeaderShipValueEffectCfg.GetData(m_dicHeroHaveGetLeaderShip[0]).f_sSkillEffectValue;
            return (int)mpValue;
        }
        //获取英雄领导力提高的数值
        public static int GetHeroLeaderShipExtraValue(int CurLeaderShipValue)
        {
            float Value = 0;
            float CurLeaderShipExtraValue = 0;
            // Slots 0 to 3 are scanned, and the last one present sets the multiplier. Earlier
            // slots are overwritten rather than summed.
            for (int i = 0; i < 4; i++)
            {

                if (ms_HeroFetterSkill.ContainsKey(i))
                {
                    CurLeaderShipExtraValue =(float) CSHeroFetterExtraPropertyCfg.GetData(ms_HeroFetterSkill[i]).f_uExtraValue;
                }
            }
            // The base value is scaled by one plus the extra value and truncated. An extra of 1
            // with a base of 20 gives 40; with no slot present it returns the base unchanged.
            Value = (CurLeaderShipExtraValue+1) * CurLeaderShipValue;
            return (int)Value;
        }
        //获取英雄领导力下页所需数值
        public static int GetHeroLeaderShipNextValue(int CurLeaderShipValue)
        {
            int Value = 0;
            // With thresholds 10, 30 and 60: a value of 35 falls in [30,60) and returns 60. A
            // value of 5 is below the first threshold and returns 10. A value of 70 reaches the
            // last threshold and returns 60. With no thresholds loaded, the loop never runs and
            // the method returns 0.
            for (int i = 0; i < m_dicHeroLeaderShipValueData.Count; i++)
            {
                if (m_dicHeroLeaderShipValueData.ContainsKey(i + 1) && CurLeaderShipValue >= m_dicHeroLeaderShipValueData[i] && CurLeaderShipValue < m_dicHeroLeaderShipValueData[i + 1])
                {
                    Value = m_dicHeroLeaderShipValueData[i + 1];
                }
                if (CurLeaderShipValue < m_dicHeroLeaderShipValueData[0])
                {
                    Value = m_dicHeroLeaderShipValueData[0];
                }
                if (CurLeaderShipValue >= m_dicHeroLeaderShipValueData[m_dicHeroLeaderShipValueData.Count - 1])
                {
                    Value = m_dicHeroLeaderShipValueData[m_dicHeroLeaderShipValueData.Count - 1];
                }
            }
            return Value;
        }
        //增加小怪血量
        public static float AllSoliderExtraHp()
        {
            // Slots 0 to 3 are scanned, and the last one present sets the returned extra HP.
            // Earlier slots are not summed in.
            float HeroAdditiveValue = 0;

            for (int i = 0; i < 4; i++)
            {

                if (ms_HeroFetterSkill.ContainsKey(i))
                {
                    HeroAdditiveValue =(float) CSHeroFetterExtraPropertyCfg.GetData(ms_HeroFetterSkill[i]).f_uExtraHp;
                }
            }
            return HeroAdditiveValue;
        }
        //增加小怪攻击数据
        public static float AllSoliderExtraAtk()
        {
            // Same scan as AllSoliderExtraHp, returning f_uExtraAtk for the last present slot.
            float HeroAdditiveValue = 0;
            for (int i = 0; i < 4; i++)
            {

                if (ms_HeroFetterSkill.ContainsKey(i))
                {
                    HeroAdditiveValue = (float)CSHeroFetterExtraPropertyCfg.GetData(ms_HeroFetterSkill[i]).f_uExtraAtk;
                }
            }
            return HeroAdditiveValue;
        }

        //刷新英雄数值数
        public static void RefreshCurHeroLeaderValue(int HeroLeaderShipValue)
        {
            // The raw value is boosted by the fetter skill. The next threshold, though, is looked
            // up from the raw value, not the boosted one.
            int CurHeroLeaderShipValue = GetHeroLeaderShipExtraValue(HeroLeaderShipValue);
            int CurNextLeaderShipValue = GetHeroLeaderShipNextValue(HeroLeaderShipValue);
            //显示英雄正处于哪
            if (SCR_CurFetterStateWndMgr.f_instance != null)
            {
                if (SCR_CurFetterStateWndMgr.f_instance.f_HeroLeaderShip != null)
                {
                    SCR_HeroLeaderShipWnd HeroLeaderShipData = SCR_CurFetterStateWndMgr.f_instance.f_HeroLeaderShip.GetComponent<SCR_HeroLeaderShipWnd>();
                    HeroLeaderShipData._HeroLeaderValueLabel.text = CurHeroLeaderShipValue + "/" + CurNextLeaderShipValue.ToString();
                    //单数是计算领导统帅数值
                    float HeroLeaderValue = (float)CurHeroLeaderShipValue / (float)CurNextLeaderShipValue;
                    HeroLeaderShipData._CircularProgressBar.fillAmount = HeroLeaderValue;

                }
            }
            // Each threshold the boosted value reaches records its level, and each one not reached
            // is removed again. With thresholds 10, 30 and 60 and a value of 35, keys 0 and 1 are
            // stored and key 2 is dropped. The grade label is rewritten on each reached level, so
            // with ascending thresholds it ends at "2 级".
            for (int i = 0; i < m_dicHeroLeaderShipValueData.Count; i++)
            {
                if (CurHeroLeaderShipValue >= m_dicHeroLeaderShipValueData[i])
                {
                    //进入下一级
                    if (SCR_HeroLeaderShipWnd.f_instance != null)
                    {
                        SCR_HeroLeaderShipWnd.f_instance._goHeroLeaderShipGrade.GetComponent<UILabel>().text = (i + 1) + " 级 ";
                    }
                    if (!m_dicHeroHaveGetLeaderShip.ContainsKey(i))
                    {
                        m_dicHeroHaveGetLeaderShip[i] = m_dicHeroLeaderShipValueData[i];
                    }       
                }
                else
                {
                    //防止没有领导统帅数据时依然存在
                    if (m_dicHeroHaveGetLeaderShip.ContainsKey(i))
                    {
                        m_dicHeroHaveGetLeaderShip.Remove(i);
                    }
                }

            }
        }

        //首次进入从服务器获得领导力数据
        public static void GetFirstCurHeroLeaderValue()
        {
            int HeroLeaderShipValue = 0;
            // Twelve slot indices (0 to 11) are checked, regardless of the window's slot count.
            // Each filled slot adds its hero's configured leadership value before the refresh.
            for (int i = 0; i < 3 * 4; i++)
            {
                if (m_dicHeroFetterData.ContainsKey(i))
                {
                    HeroLeaderShipValue += CSHeroFetterCfg.GetData(m_dicHeroFetterData[i]).f_uHeroLeaderShipValue;
                }  
            }
            RefreshCurHeroLeaderValue(HeroLeaderShipValue);
        }
    }
}
