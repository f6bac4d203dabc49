// Stands in for NGUI's UITweener: base of Tween*; moves from..to over duration and, played once, disables itself and runs onFinished at the end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        PingPong,
    }

    public Style style = Style.Once;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float m_fFactor;
    float m_fDirection = 1f;

    float amountPerDelta
    {
        get { return duration > 0f ? m_fDirection / duration : m_fDirection * 1000f; }
    }

    protected virtual void Start()
    {
        Update();
    }

    protected virtual void Update()
    {
        m_fFactor += amountPerDelta * Time.deltaTime;
        if (style == Style.PingPong && (m_fFactor > 1f || m_fFactor < 0f))
        {
            // Bounces off the end and turns round.
            m_fFactor = m_fFactor > 1f ? 1f - (m_fFactor - Mathf.Floor(m_fFactor)) : -m_fFactor - Mathf.Floor(-m_fFactor);
            m_fDirection = -m_fDirection;
        }
        else if (m_fFactor > 1f || m_fFactor < 0f)
        {
            m_fFactor = Mathf.Clamp01(m_fFactor);
        }
        bool bFinished = style == Style.Once
            && (duration == 0f || (m_fFactor == 1f && m_fDirection > 0f) || (m_fFactor == 0f && m_fDirection < 0f));
        Sample(m_fFactor, bFinished);
        if (bFinished)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    // As NGUI, the first step is taken at once.
    public void Play(bool forward)
    {
        m_fDirection = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    public void ResetToBeginning()
    {
        m_fFactor = m_fDirection < 0f ? 1f : 0f;
        Sample(m_fFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, del);
    }

    // The object's tween of type T (added if missing), restarted from the beginning.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.style = Style.Once;
        comp.duration = duration;
        comp.m_fFactor = 0f;
        comp.m_fDirection = 1f;
        if (comp.onFinished != null)
        {
            comp.onFinished.Clear();
        }
        comp.enabled = true;
        return comp;
    }
}
