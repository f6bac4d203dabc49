// Stands in for NGUI's EventDelegate: a callback kept in the handler lists of buttons, tweens, inputs and popup lists.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback m_callback;

    public EventDelegate(Callback call)
    {
        m_callback = call;
    }

    public void Execute()
    {
        if (m_callback != null)
        {
            m_callback();
        }
    }

    // Adds the callback once; a second Add of the same callback returns the first entry.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        foreach (EventDelegate del in list)
        {
            if (del.m_callback == callback)
            {
                return del;
            }
        }
        EventDelegate added = new EventDelegate(callback);
        list.Add(added);
        return added;
    }

    // Replaces the list's content with the one callback.
    public static void Set(List<EventDelegate> list, Callback callback)
    {
        if (list != null)
        {
            list.Clear();
            list.Add(new EventDelegate(callback));
        }
    }

    // Runs a copy, so handlers may change the list while it runs.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            del.Execute();
        }
    }
}
