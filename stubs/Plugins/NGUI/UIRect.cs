// Stands in for NGUI's UIRect: base of widgets and panels (alpha, anchors). Anchors are recorded; nothing lays out by them here.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public enum AnchorUpdate
    {
        OnEnable,
        OnUpdate,
        OnStart,
    }

    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint(float fRelative)
        {
            relative = fRelative;
        }

        // Keeps the side at localPos (in parent space) relative to the target's position.
        public void SetHorizontal(Transform parent, float localPos)
        {
            Vector3 targetPos = target != null ? target.position : Vector3.zero;
            if (parent != null)
            {
                targetPos = parent.InverseTransformPoint(targetPos);
            }
            absolute = Mathf.FloorToInt(localPos - targetPos.x + 0.5f);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);
    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    public abstract float alpha { get; set; }

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        Transform t = go != null ? go.transform : null;
        leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
        leftAnchor.relative = 0f;
        rightAnchor.relative = 1f;
        bottomAnchor.relative = 0f;
        topAnchor.relative = 1f;
        leftAnchor.absolute = left;
        rightAnchor.absolute = right;
        bottomAnchor.absolute = bottom;
        topAnchor.absolute = top;
    }
}
