// Stand-in for NGUI's EventDelegate: a callback held in a widget's event list (onClick, onChange, onFinished).
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    /// <summary>
    /// Runs the callback; false when there is none.
    /// </summary>
    public bool Execute()
    {
        if (mCallback == null)
        {
            return false;
        }
        mCallback();
        return true;
    }

    /// <summary>
    /// Runs every delegate of the list in order. The list is read by index, so a callback may
    /// clear or extend the list while it runs.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
            }
        }
    }
}
