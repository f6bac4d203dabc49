// Stands in for NGUI's UICenterOnChild: springs the panel above it so that a child sits at the panel's centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;

    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null || target == null)
        {
            return;
        }
        Transform panelTrans = panel.transform;
        Vector4 clip = panel.finalClipRegion;
        Vector3 localOffset = panelTrans.InverseTransformPoint(target.position) - new Vector3(clip.x, clip.y, 0f);
        localOffset.z = 0f;
        SpringPanel.Begin(panel.gameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
    }
}
