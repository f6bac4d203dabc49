/*
 * Wires the close button of this rules panel so a click plays the close sound and destroys the
 * panel's own GameObject.
 */
using UnityEngine;
using GameLogic.Common.Audio;

namespace GameLogic.UI.MainlineScene.OneVSSeven
{
	public class SCR_OneVSSevenRule : MonoBehaviour 
	{
        // 关闭窗口
        public GameObject _Close;

		void Start () 
        {
            UIEventListener.Get(_Close).onClick = DoClose;
		}

        // 关闭窗口
        void DoClose(GameObject go)
        {
            CSAudioMgr.PlaySound("返回关闭按钮");
            Destroy(gameObject);
        }
	}
}
