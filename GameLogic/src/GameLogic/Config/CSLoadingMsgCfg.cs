/*
 * Maps integer indices from Scene/LoadingMsgCfg to content strings, which the static constructor
 * loads once on first use.
 */
using System.Collections.Generic;
using UnityEngine;
using GameEngine.Loader;

namespace GameLogic.Config {
class CSLoadingMsgCfg {
	private int m_uIndex;
	private string m_sContent;

	private static Dictionary<int, CSLoadingMsgCfg> ms_dic;
	static CSLoadingMsgCfg() {
		ms_dic = new Dictionary<int, CSLoadingMsgCfg>();
		Load("Scene/LoadingMsgCfg");
	}

	private static void Load(string sFileName) {
		List<Dictionary<string, string>> list_dict = CSCfgLoad.LoadTxtData(sFileName);
		// ignore table head
		for (int i = 1; i < list_dict.Count; i++) {
			CSLoadingMsgCfg cCfg = new CSLoadingMsgCfg();
			cCfg.m_uIndex = int.Parse(list_dict[i]["索引"]);
			cCfg.m_sContent = list_dict[i]["内容"];

			ms_dic[cCfg.m_uIndex] = cCfg;
		}
	}
	
	/// <summary>
	/// A missing index is logged, and then the lookup throws KeyNotFoundException.
	/// </summary>
	public static CSLoadingMsgCfg GetData(int uIndex) {
		if (!ms_dic.ContainsKey(uIndex)) {
			Debug.LogError("在配置表Scene/LoadingMsgCfg中不存在索引:" + uIndex +",请添加配置");
		}

		return ms_dic[uIndex];
	}
	
	/// <summary>
	/// Counts only the distinct indices. It does not show that indices 0 to count minus 1 all
	/// exist, so an index picked from this count can miss.
	/// </summary>
	public static int GetMsgCount() {
		return ms_dic.Count;
	}
	
	public string f_sContent
	{
		get
		{
			return m_sContent;
		}
	}
}
}
