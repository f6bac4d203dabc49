/*
 * Spawns a prefab at a given point and scale, then fades the material alpha of all its renderers
 * to 0 over FADE_TIME through OnUpdate calls from CSUpdateMgr. The constructor registers the
 * object and each OnUpdate advances the fade. The update that completes the fade unregisters the
 * object and returns it with CSPoolManager.Despawn, so no caller has to clean it up.
 */
using UnityEngine;
using GameEngine.Pool;
using GameEngine.TimeMgr;
using GameLogic.Common;
using GameLogic.Scene.BattleScene.Update;

namespace GameLogic.Fight.Magic
{
    /// <summary>
    /// A ground mark (such as the blood under a fallen soldier) that fades out and is then
    /// returned to its pool.
    /// </summary>
    internal class CSGradientMagic : IUpdateObserver
    {
        //渐隐时间（秒）
        private const float FADE_TIME = 3f;

        private GameObject m_goMagic;
        private Renderer[] m_arrRenderer;
        private float m_fTime;
        private CSTimeCheckPoint m_timeCheckPoint;

        public CSGradientMagic(string sPrefabName, Vector3 pos, float fScale)
        {
            m_goMagic = CSPrefabMgr.CreateGameObject(sPrefabName);
            // If the prefab cannot be created, the object is never registered, so OnUpdate never
            // runs against the null renderer array.
            if (m_goMagic == null)
            {
                return;
            }
            m_goMagic.transform.position = pos;
            m_goMagic.transform.localScale = Vector3.one * fScale;
            m_goMagic.SetActive(true);
            // Collected once, after SetActive(true), because GetComponentsInChildren skips
            // inactive objects by default.
            m_arrRenderer = m_goMagic.GetComponentsInChildren<Renderer>();
            m_fTime = 0;
            m_timeCheckPoint = new CSTimeCheckPoint();
            CSUpdateMgr.RegisterUpdate(this);
        }

        public void OnUpdate()
        {
            m_fTime += m_timeCheckPoint.GetElapse();
            m_timeCheckPoint.SetCheckPoint();
            // Example: after 1.5 s the alpha is 1 − 1.5/3 = 0.5. From 3 s on, the clamp holds it
            // at 0.
            float fAlpha = Mathf.Clamp01(1f - m_fTime / FADE_TIME);
            for (int i = 0; i < m_arrRenderer.Length; i++)
            {
                // Renderer.material returns this renderer's own material instance, so the fade
                // leaves other objects that share the prefab's material untouched.
                if (m_arrRenderer[i].material != null)
                {
                    Color color = m_arrRenderer[i].material.color;
                    color.a = fAlpha;
                    m_arrRenderer[i].material.color = color;
                }
            }
            // The alpha of 0 is written above before despawning, so the pooled object goes back
            // fully transparent.
            if (m_fTime >= FADE_TIME)
            {
                CSUpdateMgr.UnRegisterUpdate(this);
                CSPoolManager.Despawn(m_goMagic);
            }
        }
    }
}
