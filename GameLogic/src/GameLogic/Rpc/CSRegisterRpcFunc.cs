/*
 * Builds the client's RPC tables from two text lists. Each counted line of Gac2GasProList becomes
 * a packer for an outgoing call. Each line of Gas2GacProList is bound to a same-named method of
 * CSGas2GacShellDef as an unpacker for incoming calls. Ids follow line order starting at 1, so
 * reordering or inserting lines shifts them. Lists can be preset through SetRpcTextAsset before
 * RegisterRpcFunc runs; otherwise they are loaded from Resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameEngine.NetWork.TCP;
using System.Reflection;
using GameLogic.StressTest;
using GameLogic.Config;
using UnityEngine;

namespace GameLogic.Rpc
{
    public class CSRegisterRpcFunc
    {
        /// <summary>
        /// Preset list assets keyed by asset name; being static, they are shared by every use of
        /// the class.
        /// </summary>
        static Dictionary<string, TextAsset> dicRpcTextAsset = new Dictionary<string, TextAsset>();

        private static CSRegisterRpcFunc m_Inst; // 单件实例

        /// <summary>
        /// The instance is created on first access and reused afterwards.
        /// </summary>
        public static CSRegisterRpcFunc f_Inst
        {
            get
            {
                if (m_Inst == null)
                {
                    m_Inst = new CSRegisterRpcFunc();
                }
                return m_Inst;
            }
        }

        /// <summary>
        /// 注册rpc函数
        /// </summary>
        public void RegisterRpcFunc()
        {
            this.RegisterGacShellRpcFunc();
            this.RegisterGasShellRpcFunc();
            CSServerCoreCmd.f_Inst.RegisterCoreCmd();
        }


        /// <summary>
        /// 设置rpc TextAsset
        /// </summary>
        public void SetRpcTextAsset(TextAsset assetRpc)
        {
            // The first asset registered under a name wins; later assets with the same name are
            // ignored.
            if (!dicRpcTextAsset.ContainsKey(assetRpc.name))
            {
                dicRpcTextAsset[assetRpc.name] = assetRpc;
            }
        }

        private TextAsset GetRpcTextAsset(string sRpcFileName)
        {
            // An asset loaded here from the Rpc resources folder is returned but not stored in the
            // dictionary, so each lookup of an unpreset name calls Resources.Load again.
            if (!dicRpcTextAsset.ContainsKey(sRpcFileName))
            {
                TextAsset assetRpc = (TextAsset)Resources.Load("Rpc/" + sRpcFileName, typeof(TextAsset));
                return assetRpc;
            }

            return dicRpcTextAsset[sRpcFileName];
        }

        /// <summary>
        /// 注册Gac到Gas的rpc函数
        /// </summary>
        private void RegisterGacShellRpcFunc()
        {
            TextAsset assetGac2GasProList = GetRpcTextAsset("Gac2GasProList");
            // Lines are split on CRLF by first turning it into '&', so an '&' already inside a
            // line also splits that line.
            string strContentGac2GasProList = assetGac2GasProList.text.Replace("\r\n", "&");
            string[] splitContentGac2GasProList = strContentGac2GasProList.Split('&');
            ushort id = 1;
            foreach (string sLine in splitContentGac2GasProList)
            {
                // Lines containing "@@" and empty lines are skipped without taking an id.
                if (sLine.Contains("@@") || sLine.Equals(string.Empty))
                    continue;

                CheckLuaRpcId(id);
                int nIndexOfFirstComma = sLine.IndexOf(",");
                // The line format is Name,"params": the name is everything before the first comma,
                // and the parameter list is the text between the first and last double quote; e.g.
                // Foo,"int,string" gives name Foo and list int,string.
                if (nIndexOfFirstComma != -1)
                {
                    string strName = sLine.Substring(0, nIndexOfFirstComma);
                    int nIndexOfFirstDoubleQuotationMarks = sLine.IndexOf("\"");
                    if (nIndexOfFirstDoubleQuotationMarks != -1)
                    {
                        int nIndexOfLastDoubleQuotationMarks = sLine.LastIndexOf("\"");
                        string strInParamaterList = sLine.Substring(nIndexOfFirstDoubleQuotationMarks + 1, nIndexOfLastDoubleQuotationMarks - nIndexOfFirstDoubleQuotationMarks - 1);

                        CSDataTypePack.AddPacker(strName, strInParamaterList, id);
                    }
                }
                // The id advances for every counted line, even one with no comma or quotes, so
                // later ids keep their positions; e.g. lines A, @@note, B give A=1 and B=2.
                id++;
            }
        }

        /// <summary>
        /// 注册Gas到Gac的rpc函数
        /// </summary>
        private void RegisterGasShellRpcFunc()
        {
            // Public methods of CSGas2GacShellDef are matched by exact name, and the first match
            // is used.
            MethodInfo[] aryMethodInfoSD = typeof(CSGas2GacShellDef).GetMethods();
            MethodInfo[] aryMethodInfoSRTD = null; // 压测用代码与真实代码冲突，故另写一份

            TextAsset assetGas2GacProList = GetRpcTextAsset("Gas2GacProList");
            string strContentGas2GacProList = assetGas2GacProList.text.Replace("\r\n", "&");
            string[] splitContentGas2GacProList = strContentGas2GacProList.Split('&');
            ushort id = 1;

            foreach (string sLine in splitContentGas2GacProList)
            {
                if (sLine.Contains("@@") || sLine.Equals(string.Empty))
                    continue;

                CheckLuaRpcId(id);
                int nIndexOfFirstComma = sLine.IndexOf(",");
                if (nIndexOfFirstComma != -1)
                {
                    bool bFlag = true;
                    string strName = sLine.Substring(0, nIndexOfFirstComma);
                    int nIndexOfFirstDoubleQuotationMarks = sLine.IndexOf("\"");
                    if (nIndexOfFirstDoubleQuotationMarks != -1)
                    {
                        int nIndexOfLastDoubleQuotationMarks = sLine.LastIndexOf("\"");
                        string strInParamaterList = sLine.Substring(nIndexOfFirstDoubleQuotationMarks + 1, nIndexOfLastDoubleQuotationMarks - nIndexOfFirstDoubleQuotationMarks - 1);

                        MethodInfo miSD = null;
                        // 先在基本MethodInfo寻找
                        foreach (MethodInfo method in aryMethodInfoSD)
                        {
                            if (method.Name == strName)
                            {
                                miSD = method;
                                bFlag = false;
                                break;
                            }
                        }

                        if (CSGacConfig.f_Inst.f_bStressTest && !bFlag) // 压测用到，若StressTest的MethodInfo里有同名函数则改用它
                        {
                            // The stress-test method list is fetched once, on first need, and
                            // reused for later lines.
                            if (aryMethodInfoSRTD == null)
                            {
                                aryMethodInfoSRTD = typeof(CSGas2GacStressShellDef).GetMethods();
                            }

                            foreach (MethodInfo method in aryMethodInfoSRTD)
                            {
                                // A stress method replaces the base one only when one has the same
                                // name; otherwise the base method stays.
                                if (method.Name == miSD.Name)
                                {
                                    miSD = method;
                                    break;
                                }
                            }
                        }

                        // bFlag stays true when no method matched; such a line is only logged, yet
                        // it still consumes an id.
                        if (!bFlag)
                        {
                            CSDataTypeUnPack.AddUnPacker(miSD, strInParamaterList, strName, id);
                        }
                        else
                        {
                            Debug.LogError("rpc函数已注册，但未定义，函数名：" + strName);
                        }
                    }
                }
                id++;
            }
        }

        private void CheckLuaRpcId(ushort id)
        {
            if (id > ushort.MaxValue)
            {
                throw new Exception("lua rpc 函数定义超过上限65535个！");
            }
        }
    }
}
