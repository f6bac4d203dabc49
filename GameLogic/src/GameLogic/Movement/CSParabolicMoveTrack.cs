using GameLogic.Config;
using UnityEngine;

namespace GameLogic.Movement
{
    /// <summary>
    /// 抛物线轨迹：a line drawn along the arc a bullet of the named config will fly, from the
    /// launch point to the aimed point, with its top at the bullet's configured height. It fades
    /// out while the bullet flies and is removed with DestroyMoveTrack.
    /// </summary>
    class CSParabolicMoveTrack
    {
        //渐隐时间（秒）
        private const float FADE_TIME = 1f;

        private GameObject m_goTrack;
        private LineRenderer m_lineRenderer;
        private float m_fAlpha = 1f;

        public CSParabolicMoveTrack(Vector3 vecStart, Vector3 vecEnd, string sBulletName, int uPointNum)
        {
            m_goTrack = new GameObject("MoveTrack");
            m_lineRenderer = m_goTrack.AddComponent<LineRenderer>();
            m_lineRenderer.SetVertexCount(uPointNum);

            // Quadratic curve whose middle point reaches the configured height.
            float fTopY = CSBulletCfg.GetData(sBulletName).f_fHeight;
            Vector3 vecControl = (vecStart + vecEnd) * 0.5f;
            vecControl.y = 2f * fTopY - (vecStart.y + vecEnd.y) * 0.5f;
            for (int i = 0; i < uPointNum; i++)
            {
                float t = uPointNum > 1 ? (float)i / (uPointNum - 1) : 1f;
                Vector3 pos = (1 - t) * (1 - t) * vecStart + 2 * (1 - t) * t * vecControl + t * t * vecEnd;
                m_lineRenderer.SetPosition(i, pos);
            }
        }

        /// <summary>
        /// Called once per bullet step: lowers the line's alpha so it is gone after FADE_TIME.
        /// </summary>
        public void SetMaterialAlpha()
        {
            if (m_lineRenderer == null)
            {
                return;
            }
            m_fAlpha = Mathf.Max(0f, m_fAlpha - Time.deltaTime / FADE_TIME);
            Color color = m_lineRenderer.material.color;
            color.a = m_fAlpha;
            m_lineRenderer.material.color = color;
        }

        public void DestroyMoveTrack()
        {
            if (m_goTrack != null)
            {
                GameObject.Destroy(m_goTrack);
            }
            m_goTrack = null;
            m_lineRenderer = null;
        }
    }
}
