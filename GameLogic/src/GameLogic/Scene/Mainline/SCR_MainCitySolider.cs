/*
 * Drives one hero model walking about the main city. Init scales it from the scale config, adds a
 * kinematic trigger sphere, drops it at a random spot and builds a table of its animation clips.
 * That table maps action states to clip indices and lives in a static cache keyed by prefab name:
 * the first model of a prefab fills it and later ones reuse it. Every few seconds Update asks
 * SetBubbleInfo for a hint built from star, equipment and bag data. It shows that hint above the
 * model in its own bubble, which hides itself after a short time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameLogic.ConcretEntity.Character;
using GameLogic.Config;
using UnityEngine;
using GameLogic.Common;
using GameLogic.InitData;

namespace GameLogic.Scene.Mainline
{
    class SCR_MainCitySolider : MonoBehaviour
    {
        public bool _Log;
        AnimationState[] m_aniState = null;
        string[] m_aniName = null;
        private Animation m_animation;
        private string m_sSoliderName;
        private Dictionary<int, int> m_DataPrefabAniNum = new Dictionary<int, int>();
        private Rigidbody m_Rigidbody;
        private SphereCollider m_Collider;
        private CSSoldierCfg m_soliderCfg;
        private CSResSoldierScaleCfg m_scalCfg;

        private float m_fSpeed = 1f;
        private float m_fChangeTargetTime = 10;
        private float m_fPosY;
        private float m_fCelebrateLenght = 2f;
        private float m_fStandLenght = 2f;

        /// <summary>
        /// Show and stand times start at two seconds. InitAniState lengthens each by one clip
        /// length.
        /// </summary>
        private float m_fShowTime = 2f;
        private float m_fStandTime = 2f;
        private float m_fShowBubbleTime = 3f;
        private float m_fPreShowBubbleTime = 5f;
        /// <summary>
        /// Both times stay at 999 until Init sets them to -999. Until then Update shows no bubble
        /// while the game has run under about 1004 seconds, since the transform and camera are not
        /// set yet; after Init, a bubble is evaluated on the next frame.
        /// </summary>
        private float m_fLastShowBubbleTime = 999f;
        private float m_fLastSetBubbleTime = 999f;
        GameObject m_goBubble;
        UILabel m_labelBubble;
        Transform m_tr;
        Transform m_transCamera;

        string m_sBubbleDes;
        List<string> m_lstBubbleDes = new List<string>();
        public Vector3 f_vec3Positon
        {
            get { return m_tr.position; }
            set { m_tr.position = value; }
        }

        private bool m_bClick = false;

        void Awake()
        {
            // Each model creates its own bubble object here. It stays hidden until Update fills
            // it.
            m_goBubble = CSPrefabMgr.CreateGameObject("MainCityBubble");
            m_labelBubble = m_goBubble.GetComponentInChildren<UILabel>();
            if (SCR_MainLineRoot.f_instance != null)
            {
                m_goBubble.transform.parent = SCR_MainLineRoot.f_instance.f_transfrom;
            }
            m_goBubble.SetActive(false);
        }

        public void Init(string sHeroName, CSSoldierCfg soliderCfg)
        {

            m_sSoliderName = sHeroName;

            m_scalCfg = CSResSoldierScaleCfg.GetData(m_sSoliderName);
            // Model scale comes from the scale config. The same factor later sets how high the
            // bubble floats.
            gameObject.transform.localScale = Vector3.one * m_scalCfg.f_fModelScaleInMainCity;
            m_soliderCfg = soliderCfg;

            m_Collider = gameObject.AddComponent<SphereCollider>();
            m_Rigidbody = gameObject.AddComponent <Rigidbody>();
            m_Rigidbody.useGravity = false;
            m_tr = gameObject.transform;

            // Raising the centre by the radius puts the bottom of the sphere at the model's feet.
            m_Collider.center = Vector3.up * m_scalCfg.f_fRvoRadius;

            m_Collider.radius = m_scalCfg.f_fRvoRadius;
            m_Collider.isTrigger = true;
            // The body is kinematic and gravity-free, so it only serves trigger contacts and moves
            // only when its position is set.
            m_Rigidbody.isKinematic = true;
            // Sky-type soldiers float at height 8, and all others walk at 1.7.
            m_fPosY = (soliderCfg.f_sSoliderType == "天空") ? 8f : 1.7f;
            InitPosition();
            // Config speed is in hundredths, so 150 becomes 1.5.
            m_fSpeed = soliderCfg.f_fMoveSpeedInMainCity/100f;

            InitAniState(soliderCfg.prefabName);

            // Randomized per model, between 9 and 11 seconds.
            m_fChangeTargetTime = UnityEngine.Random.Range(9f, 11f);

            // Needs an object tagged MainCamera. Bubbles copy its rotation so they face the
            // viewer.
            m_transCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
            m_fLastShowBubbleTime = -999;
            m_fLastSetBubbleTime = -999;
        }

        void InitPosition()
        {
            // X lands between -45 and 5 and Z between -30 and 0. The model starts turned -180
            // degrees about Y.
            float fPosX = UnityEngine.Random.Range(5f, 55f) - 50f;
            float fPosZ = UnityEngine.Random.Range(0f, 30f) - 30f;
            f_vec3Positon = new Vector3(fPosX, m_fPosY, fPosZ);
            m_tr.localEulerAngles = new Vector3(0, -180, 0);         
        }

        void InitAniState(string sPrefabName)
        {
            m_animation = gameObject.GetComponent<Animation>();
            m_aniState = new AnimationState[m_animation.GetClipCount()];
            m_aniName = new string[m_animation.GetClipCount()];

            //处理动画 begin
            int uANum = 0;
            // Clips are visited in the Animation's own order. The running index is what the action
            // table stores and what PlayAni uses to pick a clip.
            foreach (AnimationState aniState in m_animation)
            {
                // Only the first model of a prefab parses clip names. Later ones skip this step
                // and take the cached table below.
                if (!SCR_Character.m_DataAllPrefabAniNum.ContainsKey(sPrefabName))
                {
                    // The text after '@' is the action name, so a clip named model@Run gives Run.
                    // Without an '@', IndexOf returns -1 and the whole name is used.
                    int uNum = aniState.name.IndexOf("@");
                    string sName = aniState.name.Substring(uNum + 1);
                    if (GameLogic.ConcretEntity.Character.CSActionState.f_DataActionState.ContainsKey(sName))
                    {
                        m_DataPrefabAniNum[(int)GameLogic.ConcretEntity.Character.CSActionState.f_DataActionState[sName]] = uANum;
                    }
                    else
                    {
                        // A clip whose action name is unknown is logged and left out of the table,
                        // but it is still stored in the arrays.
                        Debug.LogError("预设名" + sPrefabName + "上动画" + aniState.name + "不符合动画命名规则");
                    }
                }
                m_aniState[uANum] = aniState;
                m_aniName[uANum] = aniState.name;
                // Clip lengths at fixed indices 28 and 7 replace the two-second defaults for
                // celebrate and stand.
                if (28 == uANum)
                    m_fCelebrateLenght = m_aniState[uANum].length;
                if (7 == uANum)
                    m_fStandLenght = m_aniState[uANum].length;
                uANum++;
            }

            // The cache entry and this instance then share one dictionary object, so all models of
            // a prefab use the same mapping.
            if (SCR_Character.m_DataAllPrefabAniNum.ContainsKey(sPrefabName))
            {
                m_DataPrefabAniNum = SCR_Character.m_DataAllPrefabAniNum[sPrefabName];
            }
            else
            {
                SCR_Character.m_DataAllPrefabAniNum[sPrefabName] = m_DataPrefabAniNum;
            }
            // showTime = len * (2/len + 1) = 2 + len. For example, a 1.5 s clip gives 1.5 * 2.333
            // = 3.5 s.
            float fNum = m_fShowTime / m_fCelebrateLenght;
            m_fShowTime = m_fCelebrateLenght * (fNum + 1);

            fNum = m_fStandTime / m_fStandLenght;
            m_fStandTime = m_fStandLenght * (fNum + 1);

            // Every model starts in the stand state.
            PlayAni(GameLogic.ConcretEntity.Character.EActionState.eAS_Stand01);
        }

        public void PlayAni(GameLogic.ConcretEntity.Character.EActionState eActionState, bool bClampForever = false)
        {
            // Calls made before Init are ignored.
            if (m_aniState == null) return;

            int uANum = 0;
            // An unmapped state leaves the index at 0, so the first clip plays instead.
            if (m_DataPrefabAniNum.ContainsKey((int)eActionState))
            {
                uANum = m_DataPrefabAniNum[(int)eActionState];
            }
            if (uANum < 0 || uANum >= m_animation.GetClipCount())
            {
                return;
            }

            AnimationState aniState = m_aniState[uANum];
            string sAniName = m_aniName[uANum];

            //避免动画打断
            if (m_animation.IsPlaying(sAniName))
            {
                return;
            }

            if (eActionState == GameLogic.ConcretEntity.Character.EActionState.eAS_Run01)
            {
                m_animation.wrapMode = WrapMode.Loop;
                // Run playback speed is clip length times the config percentage times move speed.
                // A 1 s clip at 0.8 with speed 1.5 plays at 1.2.
                aniState.speed = (aniState.length*m_soliderCfg.f_fMoveAniPercentInMainCity)*m_fSpeed;
                m_animation.Play(sAniName);
                return;
            }
            else
            {
                m_animation.wrapMode = WrapMode.Loop;
                m_animation.Play(sAniName);
                return;
            }
        }

        void OnMouseDown()
        {
        }

        void Update()
        {
            // Hides the bubble once it has been up for more than three seconds.
            if ((Time.time - m_fLastShowBubbleTime) > m_fShowBubbleTime && m_goBubble != null)
            {
                m_goBubble.SetActive(false);
            }

            // The hint is re-evaluated every five seconds, whether or not a bubble is showing.
            if ((Time.time - m_fLastSetBubbleTime) > m_fPreShowBubbleTime)
            {
                //设置气泡条件
                SetBubbleInfo();
                //显示气泡  
                if ((m_sBubbleDes != null) && (m_sBubbleDes.Length > 0))
                {
                    m_fLastShowBubbleTime = Time.time;
                    m_goBubble.transform.localScale = Vector3.one * 15.0f;
                    // The bubble rises twice the collider radius times the model scale above the
                    // feet. Radius 0.5 at scale 1.2 gives 1.2 units.
                    m_goBubble.transform.position = m_tr.position + (Vector3.up * m_scalCfg.f_fRvoRadius*2*m_scalCfg.f_fModelScaleInMainCity);
                    // Copying the camera rotation keeps the label facing the screen.
                    m_goBubble.transform.rotation = m_transCamera.rotation;
                    m_goBubble.SetActive(true);
                    m_labelBubble.text = m_sBubbleDes;
                }
                else if (m_goBubble != null)
                {
                    m_goBubble.SetActive(false);
                }
                // The timer restarts even when nothing was shown.
                m_fLastSetBubbleTime = Time.time;
            }
        }
    
        public void SetBubbleInfo()
        {
            // Clears the previous text, so the bubble is hidden on this pass if no candidate is
            // found.
            m_sBubbleDes = "";

            //1.判断升星飘泡：当前升星碎片足够升星就飘泡 	 
            int uHeroStarLevel = 1;
            // A hero with no data counts as star level 1 when looking up the star-up cost.
            CSHeroData heroData = CSHeroData.GetHeroData(m_sSoliderName);
            if (heroData != null)
            {
                uHeroStarLevel = heroData.f_uStarLevel;
            }
            CSHeroSoulStoneCfg heroSoulStoneCfg = CSHeroSoulStoneCfg.GetData(m_sSoliderName, uHeroStarLevel);
            int uCurHasStoneNum = heroSoulStoneCfg != null ? CSBagItemData.GetItemCount(heroSoulStoneCfg.f_sRisingStarNeedStoneName) : 0;
            int uNeedStoneNum = heroSoulStoneCfg != null ? heroSoulStoneCfg.f_sRisingStarNeedStoneNum : 0;
            // Star-up qualifies once owned stones reach the needed count. With no config for this
            // level it never qualifies.
            if (heroSoulStoneCfg != null && uNeedStoneNum <= uCurHasStoneNum)
            {
                m_lstBubbleDes.Add(CSMainLineStrValueCfg.GetData("升星气泡").SContent);
            } 
                
            //2.判断装备飘泡
            bool bHaveAllGrow = true;
            // Checks equipment slots 1 to 4. Each slot in state 2 adds its own copy of the
            // equipment text, so more ready slots make that text likelier.
            for (int i=1; i<=4; i++)
            {
                int uState = CSInitEquipMsgGuide.RetEquipState(m_sSoliderName, i);
                if (uState == 2) //可以进阶
                {
                    m_lstBubbleDes.Add(CSMainLineStrValueCfg.GetData("装备气泡").SContent);
                }
                else
                {
                    bHaveAllGrow = false;
                }
            }

            // The quality text is added as well only when all four slots are in state 2.
            if (bHaveAllGrow)
            {
                m_lstBubbleDes.Add(CSMainLineStrValueCfg.GetData("品质气泡").SContent);
            }

            //3.判断能否升级飘个泡
            bool bHaveExp = false;
            // Scans bag 1 and stops at the first item with an experience-type property. This adds
            // the text at most once.
            Dictionary<string, CSBagItemData> dictBag = CSBagItemData.GetBagItem(1);
            if (dictBag != null)
            {
                foreach (KeyValuePair<string, CSBagItemData> kvp in dictBag)
                {
                    string sItemName = kvp.Key;
                    List<CSItemPropertyCfg> itemProperty = CSItemPropertyCfg.GetData(sItemName);
                    if (itemProperty != null)
                    {
                        for (int i = 0; i < itemProperty.Count; i++)
                        {
                            if (itemProperty[i].f_sItemType == "经验")
                            {
                                m_lstBubbleDes.Add(CSMainLineStrValueCfg.GetData("膏药气泡").SContent);
                                bHaveExp = true;
                                break;
                            }
                        }
                        if (bHaveExp)
                            break;
                    }
                }
            }
            
            //4.随机选取一条
            if (m_lstBubbleDes.Count > 0)
            {
                // Integer Random.Range excludes its upper bound, so every entry can be picked.
                // With one star-up entry and three equipment entries, equipment wins three times
                // in four.
                int uIndex = UnityEngine.Random.Range(0, m_lstBubbleDes.Count);
                m_sBubbleDes = m_lstBubbleDes[uIndex];
                // Clearing stops candidates from piling up between passes.
                m_lstBubbleDes.Clear();
            }
        }
    }
}
