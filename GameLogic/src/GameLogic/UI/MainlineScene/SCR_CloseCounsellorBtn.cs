/*
 * On click, shows the main city again and destroys the whole root hierarchy that contains the
 * clicked object.
 */
using System;
using UnityEngine;
using GameLogic.Scene;

namespace GameLogic.UI.MainlineScene
{
	class SCR_CloseCounsellorBtn : MonoBehaviour
	{
		void Start()
		{
			UIEventListener.Get(this.gameObject).onClick = this.OnClickCloseShowCounsellor;
		}
		private void OnClickCloseShowCounsellor(GameObject go)
		{
			CSSceneMgr.ShowMainCity(true);
			UnityEngine.Object.Destroy(go.transform.root.gameObject);
		}
	}
}
