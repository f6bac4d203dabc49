// Stands in for NGUI's SpringPanel: springs a panel's position to a target, shifting its clip offset the other way, then reports it finished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        // NGUI's spring: a 0.001 * strength lerp step per elapsed millisecond.
        int uMs = Mathf.RoundToInt(Mathf.Min(Time.deltaTime, 1f) * 1000f);
        float fStep = 1f - Mathf.Pow(1f - Mathf.Clamp01(0.001f * strength), uMs);
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, fStep);
        bool bDone = (after - target).sqrMagnitude < 0.01f;
        if (bDone)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 offset = after - before;
            panel.clipOffset = new Vector2(panel.clipOffset.x - offset.x, panel.clipOffset.y - offset.y);
        }
        if (bDone && onFinished != null)
        {
            onFinished();
        }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
