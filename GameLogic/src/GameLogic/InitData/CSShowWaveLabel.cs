/*
 * Shows short-lived floating text messages over the UI. Each call creates a "WaveLabel" object and
 * registers it with CSShowWaveLabelMgr, which gives every registered label a stacked panel depth.
 * The label is then parented under a UI root, and Unity is told to destroy it after 1.5 seconds.
 */
using GameLogic.Config;
using GameLogic.Config.ExposeToUnity;
using GameLogic.Framework;
using System.Collections.Generic;
using UnityEngine;
namespace GameLogic.InitData
{
    class CSShowWaveLabel
    {
        /// <summary>
        /// Parents the label under the object tagged "PVP" when one exists, otherwise under
        /// "UIRoot". vecPos and bScale apply to the "Child" transform rather than the label root;
        /// without that child, the prefab's text and colour are left unchanged. Text is green on
        /// success and yellow otherwise.
        /// </summary>
        public static GameObject ShowWaveLabel(string MsgStr, Vector3 vecPos, bool bSuc = false,float bScale = 1.0f)
        {
            GameObject objWave = I_Unity2Dll.CreateGameObject("WaveLabel");
            CSShowWaveLabelMgr.AddTo(objWave);
            CSShowWaveLabelMgr.ReSetDepth();
            GameObject.Destroy(objWave, 1.5f);

            GameObject root = GameObject.FindGameObjectWithTag("PVP");
            if (root == null)
            {
                root = GameObject.FindGameObjectWithTag("UIRoot");
            }

            objWave.transform.parent = root.transform;
            objWave.transform.localPosition = Vector3.zero;
            objWave.transform.localScale = UnityEngine.Vector3.one;

            Transform childTrans = objWave.transform.FindChild("Child");
            if (childTrans != null)
            {
                childTrans.localPosition = vecPos;
                childTrans.localScale = UnityEngine.Vector3.one * bScale;
                UILabel label = childTrans.GetComponentInChildren<UILabel>();
                label.text = MsgStr;
                label.color = bSuc ? Color.green : Color.yellow;
            }

            return objWave;
        }

        /// <summary>
        /// Like the overload above, but it always parents under "UIRoot", looks the text up by
        /// static text id, and plays a feedback sound.
        /// </summary>
        public static GameObject ShowWaveLabel(int num, bool bSuc = false)
        {
            GameObject objWave = I_Unity2Dll.CreateGameObject("WaveLabel");
            CSShowWaveLabelMgr.AddTo(objWave);
            CSShowWaveLabelMgr.ReSetDepth();

            GameObject.Destroy(objWave, 1.5f);

            objWave.transform.parent = GameObject.FindGameObjectWithTag("UIRoot").transform;
            objWave.transform.localPosition = Vector3.zero;
            objWave.transform.localScale = UnityEngine.Vector3.one;

            UILabel label = objWave.GetComponentInChildren<UILabel>();
            label.text = I_StaticTextCfg.GetStaticText(num);
            label.color = bSuc ? Color.green : Color.yellow;

            I_Unity2Dll.PlaySound("点击界面错误反馈");

            return objWave;
        }
    }
    public class CSShowWaveLabelMgr
    {

        /// <summary>
        /// Registered labels in the order they were added. The list is created on the first AddTo.
        /// </summary>
        private static List<UnityEngine.GameObject> m_lstWaveObj;
        public static void AddTo(UnityEngine.GameObject obj)
        {
            if (m_lstWaveObj == null)
                m_lstWaveObj = new List<UnityEngine.GameObject>();
            m_lstWaveObj.Add(obj);

        }
        public static void RemoveTo(UnityEngine.GameObject obj)
        {
            if (m_lstWaveObj == null)
                return;
            m_lstWaveObj.Remove(obj);
        }

        /// <summary>
        /// Gives the label registered at position i a panel depth of 20 + i, so later labels draw
        /// above earlier ones; the third gets 22. AddTo must have run at least once, because the
        /// list starts out null.
        /// </summary>
        public static void ReSetDepth()
        {
            for (int i = 0; i < m_lstWaveObj.Count; ++i)
            {
                var panel = m_lstWaveObj[i].GetComponent<UIPanel>();
                panel.depth = 20 + i;
            }
        }
        public static List<UnityEngine.GameObject> f_lstWaveObj
        {
            get { return m_lstWaveObj; }
        }
    }
}
