using UnityEngine;
using GameLogic.Fight.MagicEffect;

namespace GameLogic.ConcretEntity.Effect
{
    /// <summary>
    /// Sits on the "Effect" child of an effect controller object and tells CSEffectControler what
    /// the effect costs: one effect and one unit per particle system. Children whose name ends in
    /// "_H" (high detail) or "_M" (middle detail) can be switched off to lower that cost; a reset
    /// switches them on again.
    /// </summary>
    public class SCR_Effect : MonoBehaviour
    {
        private GameObject m_goMain;
        private int m_uEffectCount;
        private int m_uParticleNum;
        private float m_fDestoryTime = 1f;
        private bool m_bRemove;
        private bool m_bEffectControler;

        /// <summary>
        /// goMain is the controller object that is pooled, moved and despawned.
        /// </summary>
        public void Init(GameObject goMain)
        {
            m_goMain = goMain;
            CountEffect();
        }

        void OnEnable()
        {
            CountEffect();
        }

        /// <summary>
        /// A pooled effect that is switched off leaves the controller's totals.
        /// </summary>
        void OnDisable()
        {
            if (m_bEffectControler)
            {
                CSEffectControler.OnEffectDisable(this);
            }
        }

        /// <summary>
        /// The lifetime is the longest particle system's duration plus its particles' lifetime.
        /// </summary>
        private void CountEffect()
        {
            ParticleSystem[] arrParticle = gameObject.GetComponentsInChildren<ParticleSystem>();
            m_uEffectCount = 1;
            m_uParticleNum = arrParticle.Length;
            float fTime = 0f;
            for (int i = 0; i < arrParticle.Length; i++)
            {
                fTime = Mathf.Max(fTime, arrParticle[i].duration + arrParticle[i].startLifetime);
            }
            if (fTime > 0f)
            {
                m_fDestoryTime = fTime;
            }
        }

        /// <summary>
        /// Places the controller for a new use. A bound effect goes to the bone, and a following
        /// one stays parented to it; otherwise it stands at pos with the given rotation.
        /// </summary>
        public void ReSetEffect(string sMainName, Vector3 pos, float fScale, Quaternion rotation, bool bIsBind, GameObject goBone, bool bIsFollow, bool bFromCfg, bool bShowEffect)
        {
            Transform transMain = m_goMain.transform;
            if (bIsBind && goBone != null)
            {
                transMain.position = goBone.transform.position;
                transMain.rotation = goBone.transform.rotation;
                if (bIsFollow)
                {
                    transMain.parent = goBone.transform;
                }
            }
            else
            {
                transMain.position = pos;
                transMain.rotation = rotation;
            }
            transMain.localScale = Vector3.one * fScale;

            SetChildrenActive(true);
            m_goMain.SetActive(true);

            // With effects switched off the particles are cleared and not played.
            ParticleSystem[] arrParticle = gameObject.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < arrParticle.Length; i++)
            {
                arrParticle[i].Clear();
                if (bShowEffect)
                {
                    arrParticle[i].Play();
                }
            }
            CountEffect();
        }

        private void SetChildrenActive(bool bActive)
        {
            Transform[] arrTrans = gameObject.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < arrTrans.Length; i++)
            {
                string sName = arrTrans[i].gameObject.name;
                if (sName.EndsWith("_H") || sName.EndsWith("_M"))
                {
                    arrTrans[i].gameObject.SetActive(bActive);
                }
            }
        }

        /// <summary>
        /// Switches off high-detail children until uNeedNum particle systems are gone; returns how
        /// many went.
        /// </summary>
        public int RemoveChildH(int uNeedNum)
        {
            return RemoveChild("_H", uNeedNum);
        }

        public int RemoveChildM(int uNeedNum)
        {
            return RemoveChild("_M", uNeedNum);
        }

        private int RemoveChild(string sSuffix, int uNeedNum)
        {
            int uRemoveNum = 0;
            Transform[] arrTrans = gameObject.GetComponentsInChildren<Transform>();
            for (int i = 0; i < arrTrans.Length && uRemoveNum < uNeedNum; i++)
            {
                GameObject go = arrTrans[i].gameObject;
                if (go.activeSelf && go.name.EndsWith(sSuffix))
                {
                    int uNum = go.GetComponentsInChildren<ParticleSystem>().Length;
                    go.SetActive(false);
                    uRemoveNum += uNum;
                }
            }
            m_uParticleNum = Mathf.Max(m_uParticleNum - uRemoveNum, 0);
            return uRemoveNum;
        }

        public void ClearEffectCount()
        {
            m_uEffectCount = 0;
            m_uParticleNum = 0;
        }

        public GameObject f_MainObj
        {
            get { return m_goMain; }
        }

        public int f_uEffectCount
        {
            get { return m_uEffectCount; }
        }

        public int f_uParticleNum
        {
            get { return m_uParticleNum; }
        }

        public float f_fDestoryTime
        {
            get { return m_fDestoryTime; }
        }

        public bool f_bRemove
        {
            get { return m_bRemove; }
            set { m_bRemove = value; }
        }

        public bool f_bEffectControler
        {
            get { return m_bEffectControler; }
            set { m_bEffectControler = value; }
        }
    }
}
