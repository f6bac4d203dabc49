/*
 * Shows a picture-in-picture animation while the game is frozen. PlayPIP builds the prefab under
 * the PictureInPicture object, anchors it, shows a shared mask, sets the time scale to 0 and adds
 * a host object carrying this component. Because scaled time is stopped, Update drives the
 * animation by hand from real time. Once the configured mask time passes, it restores the time
 * scale and hides the mask. All playback state is static, shared by every SCR_PlayPIP instance.
 */
using UnityEngine;
using GameLogic.Framework;

namespace GameLogic.Scene.BattleScene
{
    class SCR_PlayPIP : MonoBehaviour
    {
        //播放画中画
        static GameObject ms_maskObj;  //遮罩
        static float ms_fStaticTime = 0;
        static float ms_fTime;
        static bool ms_bIsBeaginPIP = false;
        static Animation ms_aniPIP = null;
        static string ms_sPIPAniName = "";

        /// <summary>
        /// Reread on every PlayPIP, so a changed config value applies from the next playback.
        /// </summary>
        static void Init()
        {
            ms_fTime = GameLogic.Config.CSBattleValueCfg.GetData("画中画蒙板消失时间").f_fNum;
        }

        void Update()
        {
            if (ms_bIsBeaginPIP)
            {
                // Real time is used because scaled time stays at 0 during playback.
                float fCurrtenTime = Time.realtimeSinceStartup - ms_fStaticTime;
                // Setting the clip time and then calling Sample poses the object without the
                // Animation advancing on its own.
                ms_aniPIP[ms_sPIPAniName].time = fCurrtenTime;
                ms_aniPIP.Sample();
                // Past the mask time, time scale goes back to 1 and the mask hides; the flag clears,
                // so sampling and this branch stop until the next playback.
                if (fCurrtenTime > ms_fTime)
                {
                    ms_bIsBeaginPIP = false;
                    SCR_GameMain.SetTimeScale(1.0f);
                    HideMask();
                }
            }
        }

        public static void PlayPIP(string sPIPPrafabName,string sPIPAniName)
        {
            Init();
            ms_sPIPAniName = sPIPAniName;
            GameObject goPIP = I_Unity2Dll.CreateGameObject(sPIPPrafabName);
            GameObject PictureInPictureGameObject = GameObject.Find("PictureInPicture");
            SCR_FightPromptMgr SCR_FightPrompt = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SCR_FightPromptMgr>();
            GameObject uiRoot = GameObject.FindGameObjectWithTag("UIRoot");

            // A new host is made on each call; its Update is what advances the animation.
            GameObject goPlayPIP = new GameObject();
            goPlayPIP.name = "_PlayPIP";
            if (goPlayPIP.GetComponent<SCR_PlayPIP>() == null)
            {
                goPlayPIP.AddComponent<SCR_PlayPIP>();
            }


            // Setting transform.parent keeps the world position, so the prefab's own local
            // position is saved here and restored after reparenting.
            float fPosX = goPIP.transform.localPosition.x;
            float fPosY = goPIP.transform.localPosition.y;
            float fPosZ = goPIP.transform.localPosition.z;
            goPIP.transform.parent = PictureInPictureGameObject.transform;
            goPIP.transform.localPosition = new Vector3(fPosX, fPosY, fPosZ);
            goPIP.transform.localScale = new Vector3(1, 1, 1);
            goPIP.name = "picture";

            UISprite uiPIPIcon = goPIP.GetComponent<UISprite>();
            UITexture uiPIPTexture = goPIP.GetComponent<UITexture>();

            // A sprite takes priority over a texture; with neither, no anchor is set.
            if (uiPIPIcon)
            {
                uiPIPIcon.SetAnchor(PictureInPictureGameObject, -1, -6, 0, 4);
                uiPIPIcon.updateAnchors = UIRect.AnchorUpdate.OnEnable;
            }
            else if (uiPIPTexture)
            {
                uiPIPTexture.SetAnchor(PictureInPictureGameObject, -1, -6, 0, 4);
                uiPIPTexture.updateAnchors = UIRect.AnchorUpdate.OnEnable;
            }

            // Only direct children of a direct child named "boat" are checked; deeper particles
            // keep their layer.
            foreach (Transform child in goPIP.transform)
            {
                if (child.name == "boat")
                {
                    foreach (Transform child1 in child)
                    {
                        if (child1.name == "Particle1" || child1.name == "Particle2" || child1.name == "Particle3")
                        {
                            child1.gameObject.layer = 13;
                        }
                    }
                }
            }

            ms_aniPIP = goPIP.GetComponent<Animation>();
            float tmepTime = ms_aniPIP[sPIPAniName].length;  //动画长度
            // Shows the clip's current pose at once, before the first Update sample.
            ms_aniPIP.Sample();
            Create(uiRoot);
            // The start time is taken after setup, so the elapsed time counted in Update excludes
            // the setup work.
            ms_fStaticTime = Time.realtimeSinceStartup;
            ms_bIsBeaginPIP = true;
            // Stays at 0 until Update passes the mask time and sets it back to 1.
            SCR_GameMain.SetTimeScale(0.0f);
        }

        static void Create(GameObject m_UIRoot)
        {           
            // The mask is created once, under UIRoot, and reused across playbacks.
            if (ms_maskObj == null)
            {
                ms_maskObj = I_Unity2Dll.CreateGameObject("Mask");
                ms_maskObj.transform.parent = m_UIRoot.transform;  
                ms_maskObj.name = "Mask";
                ms_maskObj.transform.localPosition = Vector3.zero;
                ms_maskObj.transform.localScale = Vector3.one;

            }
            ms_maskObj.SetActive(true);
            
        }

        static void HideMask()
        {
            // Before any playback there is no mask, so this does nothing.
            if (ms_maskObj != null)
            {
                ms_maskObj.SetActive(false);
            }
        }
    }
}
