/*
 * Plays one looping background track per battlefield, loaded from Music/ under the field's
 * configured music name. The static BGMusicObj holds the only source this class keeps playing.
 */
using GameLogic.Config;
using GameLogic.Load;
using UnityEngine;

public class SCR_PlayBGMusic : MonoBehaviour
{
    private static GameObject BGMusicObj;

    public static void PlayBGMusic(string sFieldId)
    {
        var data = CSBattlefieldSceneCfg.GetData(sFieldId);

        SCR_ResourcesLoad.ResourcesLoadCallback resourcesLoaded = (obj) =>
        {
            // The old track is stopped only when the new clip arrives, so at most one BGMusicObj
            // exists at a time.
            StopBGMusic();

            BGMusicObj = new GameObject("BGMusicObj");
            var audSource = BGMusicObj.AddComponent<AudioSource>();
            audSource.clip = (AudioClip) obj;
            audSource.loop = true;
            audSource.volume = 0.15f;
            audSource.Play();
        };

        SCR_ResourcesLoad.ResourcesLoad(resourcesLoaded, "Music/" + data.f_sSceneMusic, typeof (AudioClip));
    }

    public static void StopBGMusic()
    {
        if (BGMusicObj != null)
            Destroy(BGMusicObj);
    }
}
