/*
 * Plays a named sound effect with at most m_uMaxAudioNum copies of that name at once. The copies
 * are tracked in a static table that maps each name to numbered slots holding audio objects. Do
 * looks for the first free slot and, if it finds one, starts an asynchronous clip load. The load
 * callback creates an audio object, records it in that slot, plays the clip and schedules the
 * object to be despawned. RevPlayingAudio removes slot entries by object name. When every slot is
 * filled the call does nothing, and a slot counts as filled only once its callback has run.
 */
using UnityEngine;
using GameLogic.ConcretEntity;
using GameLogic.Fight.Attacker;
using GameLogic.Fight.Sufferer;
using System.Collections.Generic;
using GameLogic.Scene.BattleScene;
using GameEngine.Pool;
using GameLogic.Load;
using GameLogic.Common;
using GameLogic.Common.Audio;

namespace GameLogic.Fight.MagicOp
{
	/* 操作魔法-播放音效
	 * 
	 */
	internal class CSPlayAudioOP
	{
		public void	Do( string sAudioName, float fClipLength )
		{   
            if (!m_dictPlayingAudio.ContainsKey(sAudioName))
            {
                m_dictPlayingAudio[sAudioName] = new Dictionary<int, GameObject>();
            }
            SCR_ResourcesLoad.ResourcesLoadCallback resCallBack = null;
            // Slots are numbered from 1. For example, if slot 1 holds a live object and slot 2 is
            // absent, slot 2 is chosen. A slot whose object is null also counts as free.
            for (int i = 1; i <= m_uMaxAudioNum; i++)
            {
                if (!m_dictPlayingAudio[sAudioName].ContainsKey(i) || null == m_dictPlayingAudio[sAudioName][i])
                {
                    if (resCallBack == null)
                    {
                        // The delegate captures i. The loop breaks right after starting the load,
                        // so i still holds the chosen slot when the callback runs.
                        resCallBack = delegate(Object obj)
                                        {   
                                            GameObject audioObj = CSPrefabMgr.CreateGameObject("AudioEffect");
                                            if (null != audioObj)
                                            {
                                                
                                                SCR_AudioOpObj audioOpObj = audioObj.GetComponent<SCR_AudioOpObj>();
                                                if (null == audioOpObj)
                                                {
                                                    audioOpObj = audioObj.AddComponent<SCR_AudioOpObj>();
                                                }
                                                audioOpObj.Init(sAudioName);
                                                // The slot is filled before the clip check, so a
                                                // load that returns null still takes the slot.
                                                m_dictPlayingAudio[sAudioName][i] = audioObj;
                                                if (obj == null)
                                                {
                                                    return;
                                                }
                                                AudioSource source = audioObj.GetComponent<AudioSource>();
                                                source.clip = obj as AudioClip;
                                                // The volume is a fixed 0.15 for every sound played
                                                // this way.
                                                source.volume = 0.15f;
                                                source.Play();

                                                // The despawn delay is the shorter of the clip
                                                // length and fClipLength. For example, a 3 s clip
                                                // with fClipLength 1.5 is despawned after 1.5 s.
                                                float destroyDelayTime
                                                    = source.clip.length > fClipLength ? fClipLength : source.clip.length;
                                                CSPoolManager.DespawnAfterSeconds(
                                                    audioObj, destroyDelayTime, audioOpObj.RevPlayingAudio);
                                            }
                                        };
                    }
                    SCR_ResourcesLoad.ResourcesLoadCallback tmpCallback = resCallBack;
                    SCR_ResourcesLoad.ResourcesLoad(tmpCallback, "Music/" + sAudioName, typeof(AudioClip));
                    break;
                }
            }
		}

        /// <summary>
        /// Does nothing unless this exact object is stored under sAudioName. If it is, every slot
        /// whose object has the same name as audioObj is removed, not only the slot holding
        /// audioObj.
        /// </summary>
        public static void RevPlayingAudio(string sAudioName, GameObject audioObj)
        {
            if (m_dictPlayingAudio.ContainsKey(sAudioName))
            {
                if (m_dictPlayingAudio[sAudioName].ContainsValue(audioObj))
                {
                    // Matching keys are collected first and removed afterwards.
                    List<int> listToDel = new List<int>();
                    for (int i = 1; i <= m_uMaxAudioNum; i++)
                    {
                        if (m_dictPlayingAudio[sAudioName].ContainsKey(i)
                            && m_dictPlayingAudio[sAudioName][i].name == audioObj.name)
                        {
                            listToDel.Add(i);
                        }
                    }
                    for (int i = 0; i < listToDel.Count; i++)
                    {
                        m_dictPlayingAudio[sAudioName].Remove(listToDel[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Skips the slot table and hands the name straight to CSAudioMgr.
        /// </summary>
        public static void PlayShowModelAudioClip( string sAudioName )
        {
            CSAudioMgr.PlayShowModelSound( sAudioName );
        }

        private static Dictionary<string, Dictionary<int, GameObject>> m_dictPlayingAudio
        = new Dictionary<string, Dictionary<int, GameObject>>();    //正在播放的音效

        /// <summary>
        /// Caps the copies per sound name. Slots 1 and 2 are the only ones checked by Do and
        /// RevPlayingAudio.
        /// </summary>
        private static int m_uMaxAudioNum = 2;                      //最大同时播放数量

        private List<int> m_uCanPlayPos       = new List<int>();
    }
}
