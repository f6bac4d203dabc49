using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A carousel of cards laid out in a row _fSpace apart under a scrolling panel. The card nearest
/// the panel's centre is the centre card (UCenterIndex) and is shown largest; the others shrink
/// with their distance from it.
/// </summary>
public class SCR_3DChange : MonoBehaviour
{
    public List<GameObject> _lstObj = new List<GameObject>();
    public float _fSpace = 200f;
    public float _fMinScale = 0.7f;

    private Vector2 m_vecClipOffset;
    private float m_fStartX;
    private int m_uCenterIndex;

    /// <summary>
    /// Lays the cards out from fStartX; vecClipOffset is the panel's resting offset, whose centre
    /// the cards are measured against.
    /// </summary>
    public void Init(Vector2 vecClipOffset, bool bIsEnterAnimation, float fStartX)
    {
        m_vecClipOffset = vecClipOffset;
        m_fStartX = fStartX;
        for (int i = 0; i < _lstObj.Count; i++)
        {
            _lstObj[i].transform.localPosition = new Vector3(m_fStartX + i * _fSpace, 0f, 0f);
        }
        m_uCenterIndex = 0;
        UpdateCenter();
    }

    void Update()
    {
        UpdateCenter();
    }

    private void UpdateCenter()
    {
        float fCenterX = m_vecClipOffset.x - transform.localPosition.x;
        float fMinDis = float.MaxValue;
        for (int i = 0; i < _lstObj.Count; i++)
        {
            float fDis = Mathf.Abs(_lstObj[i].transform.localPosition.x - fCenterX);
            if (fDis < fMinDis)
            {
                fMinDis = fDis;
                m_uCenterIndex = i;
            }
            float fScale = Mathf.Lerp(1f, _fMinScale, Mathf.Clamp01(fDis / _fSpace));
            _lstObj[i].transform.localScale = Vector3.one * fScale;
        }
    }

    public void SetColliderState(bool bState)
    {
        for (int i = 0; i < _lstObj.Count; i++)
        {
            BoxCollider collider = _lstObj[i].GetComponent<BoxCollider>();
            if (collider != null)
            {
                collider.enabled = bState;
            }
        }
    }

    public void SetScrollState(bool bState)
    {
        UIScrollView scrollView = GetComponentInParent<UIScrollView>();
        if (scrollView != null)
        {
            scrollView.enabled = bState;
        }
    }

    /// <summary>
    /// Moves the row so the card with that name sits in the centre.
    /// </summary>
    public void ShowCurChapter(string sCenterName)
    {
        for (int i = 0; i < _lstObj.Count; i++)
        {
            if (_lstObj[i].name == sCenterName)
            {
                Vector3 pos = transform.localPosition;
                pos.x = m_vecClipOffset.x - _lstObj[i].transform.localPosition.x;
                transform.localPosition = pos;
                UpdateCenter();
                return;
            }
        }
    }

    public int UCenterIndex
    {
        get { return m_uCenterIndex; }
    }
}
