/*
 * Tracks which asset bundles belong to the current scene and which to the previous one, so that
 * bundles that are not reused can be unloaded. The order is: PreLoadSceneAseet, then
 * AddBundleInNowScene for each bundle loaded, then DelLastSceneBundle.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameLogic.Load
{
    class CSAssetBundleData
    {
        static Dictionary<string, AssetBundle> m_dicNowSceneBundle = new Dictionary<string, AssetBundle>();
        static Dictionary<string, AssetBundle> m_dicLastSceneBundle = new Dictionary<string, AssetBundle>();

        public static void AddBundleInNowScene(string sBundleName, AssetBundle Bundle)
        {
            m_dicNowSceneBundle[sBundleName] = Bundle;
        }

        public static void DelLastSceneBundle()
        {
            foreach (KeyValuePair<string, AssetBundle> kp in m_dicLastSceneBundle)
            {
                // A bundle also registered for the new scene stays loaded. Any other bundle leaves
                // SCR_ResourcesLoad's cache and is unloaded with false, which keeps objects
                // already loaded from it.
                if (!m_dicNowSceneBundle.ContainsKey(kp.Key))
                {
                    AssetBundle AssetBundle = kp.Value;
                    SCR_ResourcesLoad.RemoveAlreadyLoadAsset(kp.Key);
                    AssetBundle.Unload(false);
                }
            }
            m_dicLastSceneBundle.Clear();
        }

        public static void PreLoadSceneAseet()
        {
            // The dictionary reference moves, so the old current set becomes the previous set.
            m_dicLastSceneBundle = m_dicNowSceneBundle;
            m_dicNowSceneBundle = new Dictionary<string, AssetBundle>();
        }
    }
}
