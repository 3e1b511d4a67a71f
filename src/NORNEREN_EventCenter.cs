/*
 * Keeps a global table that maps each EGameEvent to one multicast delegate, so code can subscribe
 * to, unsubscribe from and fire events with zero to four typed arguments. AddListener first calls
 * OnListenerAdding to make sure the key exists, then combines the handler into the stored
 * delegate. RemoveListener calls OnListenerRemoving, subtracts the handler, and lets
 * OnListenerRemoved drop the key once no handlers are left. Broadcast looks up the key and invokes
 * the delegate only if it casts to exactly the callback type requested. Cleanup removes every
 * event not marked permanent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// IOC 系统级 事件通知
/// </summary>
delegate void Callback();
/// <summary>
/// Listeners and broadcasts for one event must use identical type arguments: Callback&lt;int&gt;
/// and Callback&lt;long&gt; are different types and never match.
/// </summary>
delegate void Callback<T>(T arg1);
delegate void Callback<T, U>(T arg1, U arg2);
delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
delegate void Callback<T, U, V, X>(T arg1, U arg2, V arg3, X arg4);

/// <summary>
/// All state is static, so it persists across Unity scene loads until Cleanup runs or listeners are
/// removed.
/// </summary>
static class NORNEREN_EventCenter
{
    //消息缓存列表 attribute 过程键值对事件名-相应委托事件
    public static Dictionary<EGameEvent, Delegate> m_EventTable = new Dictionary<EGameEvent, Delegate>();
    //消息永久表
    public static List<EGameEvent> m_PermanentMessage = new List<EGameEvent>();

    //标记消息一直存在
    public static void MarkAsPermanent(EGameEvent eventType)
    {
        // Duplicates are allowed, since Cleanup only checks membership; no method removes an event
        // from this list.
        m_PermanentMessage.Add(eventType);
    }
    //清理监听
    public static void Cleanup()
    {
        // Keys are collected first and removed in a second loop, because removing from a
        // Dictionary while enumerating it throws InvalidOperationException.
        List<EGameEvent> removeMessage = new List<EGameEvent>(); 
        foreach (KeyValuePair<EGameEvent, Delegate> s in m_EventTable)
        {
            bool wasFound = false;

            // With table keys A and B and permanent list [B], only A is removed, which drops all
            // of A's listeners at once.
            foreach (EGameEvent t in m_PermanentMessage)
            {
                if (s.Key == t)
                {
                    wasFound = true;
                    break;
                }
            }

            if (!wasFound)
                removeMessage.Add(s.Key);
        }

        foreach (EGameEvent t in removeMessage)
        {
            m_EventTable.Remove(t);
        }
    }
    //打印监听
    public static void PrintEventTable()
    {
        foreach(KeyValuePair<EGameEvent,Delegate> entry in m_EventTable)
        {
            Debug.Log("\t\t\t" + entry.Key +"\t\t"+ entry.Value);
        }
        Debug.Log("\n");
    }
    //派发监听
    public static void OnListenerAdding(EGameEvent eventType, Delegate listenerBeingAdded)
    {
        // A null placeholder lets the caller's indexer read succeed; casting null to a delegate
        // type gives null, and null + handler is just handler.
        if (!m_EventTable.ContainsKey(eventType))
        {
            m_EventTable.Add(eventType, null);
        }
        Delegate d = m_EventTable[eventType];
        // A mismatch only logs a warning; the cast in the calling AddListener then throws
        // InvalidCastException because the stored delegate has another type.
        if (d != null && d.GetType() != listenerBeingAdded.GetType())
        {
            Debug.LogWarning(string.Format("Attemping to add listener with inconsistent signature for event type {0}.Current listeners have type {1} and listener being added has type {2}",
                eventType, d.GetType().Name, listenerBeingAdded.GetType().Name));
        }
    }

    //移除
    public static void OnListenerRemoving(EGameEvent eventType, Delegate listenerBeingRemoved)
    {
        if (m_EventTable.ContainsKey(eventType))
        {
            Delegate d = m_EventTable[eventType];
            // A null entry is either a placeholder or empty; subtracting from it still gives null,
            // and OnListenerRemoved then drops the key.
            if (d == null)
            {
                Debug.LogWarning(string.Format("Attempting to remove listener with for event type \"{0}\"but current listener is null.",eventType));
            }
            else if(d.GetType() != listenerBeingRemoved.GetType())
            {
                Debug.LogWarning(string.Format("Attemping to remove listener with inconsistent signature for event type {0}.Current listeners have type {1} and listener being removed has type {2}",
                              eventType, d.GetType().Name, listenerBeingRemoved.GetType().Name));
            }
        }
        else
        { Debug.LogWarning(string.Format("Attempting to remove listener for type \"{0}\" but Messenger doesn't know about this event type.",eventType));
            // As in OnListenerAdding, a null placeholder lets the removal read the key;
            // OnListenerRemoved drops it again.
            m_EventTable.Add(eventType, null);
        }
    }
    
    public static void OnListenerRemoved(EGameEvent eventType)
    {
        // Uses the indexer, so the key must exist; OnListenerRemoving guarantees that for unknown
        // events by adding a null placeholder.
        if (m_EventTable[eventType] == null)
        {
            m_EventTable.Remove(eventType);
        }
    }
    //广播检验
    public static void OnBroadcasting(EGameEvent eventType)
    {
        if (!m_EventTable.ContainsKey(eventType))
        { 
        }
    }
    #region 添加委托
    public static void AddListener(EGameEvent eventType,Callback handler)
    {
        OnListenerAdding(eventType, handler);
        // Handlers run in the order they were added: adding A then B gives A+B, and adding A twice
        // makes A run twice per broadcast.
        m_EventTable[eventType] = (Callback)m_EventTable[eventType] + handler;
    }

    public static void AddListener<T>(EGameEvent eventType, Callback<T> handler)
    {
        OnListenerAdding(eventType, handler);
        m_EventTable[eventType] = (Callback<T>)m_EventTable[eventType] + handler;
    }

    public static void AddListener<T,U>(EGameEvent eventType, Callback<T,U> handler)
    {
        OnListenerAdding(eventType, handler);
        m_EventTable[eventType] = (Callback<T, U>)m_EventTable[eventType] + handler;
    }

    public static void AddListener<T, U,V>(EGameEvent eventType, Callback<T,U,V> handler)
    {
        OnListenerAdding(eventType, handler);
        m_EventTable[eventType] = (Callback<T, U,V>)m_EventTable[eventType] + handler;
    }

    public static void AddListener<T, U, V,X>(EGameEvent eventType, Callback<T,U,V,X> handler)
    {
        OnListenerAdding(eventType, handler);
        m_EventTable[eventType] = (Callback<T, U, V,X>)m_EventTable[eventType] + handler;
    }
    #endregion

    #region RemoveListner

    public static void RemoveListener(EGameEvent eventType, Callback handler)
    {
        OnListenerRemoving(eventType, handler);
        // Subtraction removes the last matching registration.
        m_EventTable[eventType] = (Callback)m_EventTable[eventType] - handler;
        // If the subtraction removed the last handler, the entry is now null and the key is
        // dropped; removing a handler that was never added leaves the delegate unchanged.
        OnListenerRemoved(eventType);
    }

    public static void RemoveListener<T>(EGameEvent eventType, Callback<T> handler)
    {
        OnListenerRemoving(eventType, handler);
        m_EventTable[eventType] = (Callback<T>)m_EventTable[eventType] - handler;
        OnListenerRemoved(eventType);
    }

    public static void RemoveListener<T, U>(EGameEvent eventType, Callback<T,U> handler)
    {
        OnListenerRemoving(eventType, handler);
        m_EventTable[eventType] = (Callback<T, U>)m_EventTable[eventType] - handler;
        OnListenerRemoved(eventType);
    }

    public static void RemoveListener<T, U,V>(EGameEvent eventType, Callback<T,U,V> handler)
    {
        OnListenerRemoving(eventType, handler);
        m_EventTable[eventType] = (Callback<T, U, V>)m_EventTable[eventType] - handler;
        OnListenerRemoved(eventType);
    }
    public static void RemoveListener<T, U, V,X>(EGameEvent eventType, Callback<T,U,V,X> handler)
    {
        OnListenerRemoving(eventType, handler);
        m_EventTable[eventType] = (Callback<T, U, V, X>)m_EventTable[eventType] - handler;
        OnListenerRemoved(eventType);
    }

    #endregion

    #region Broadcast

    public static void Broadcast(EGameEvent eventType)
    {
        OnBroadcasting(eventType);
        Delegate d;
        // TryGetValue means broadcasting an event with no entry does nothing and doesn't add a
        // key.
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            // The as-cast gives null when listeners were registered with another signature, so
            // e.g. a plain Broadcast on an event that holds Callback<int> listeners silently calls
            // nobody.
            Callback callback = d as Callback;
            if (callback != null)
            {
                // Handlers run synchronously in order; an exception in one stops the rest, and
                // handlers added or removed during the call take effect only on the next
                // broadcast.
                callback();
            }
        }
    }

    public static void Broadcast<T>(EGameEvent eventType,T arg1)
    {
        OnBroadcasting(eventType);
        Delegate d;
        if(m_EventTable.TryGetValue(eventType,out d))
        {
            Callback<T> callback = d as Callback<T>;
            if (callback != null)
            {
                callback(arg1);
            }
        }
    }

    public static void Broadcast<T, U>(EGameEvent  eventType, T arg1,U arg2)
    {
        OnBroadcasting(eventType);
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            Callback<T,U> callback = d as Callback<T,U>;
            if (callback != null)
            {
                callback(arg1,arg2);
            }
        }
    }

    public static void Broadcast<T, U,V>(EGameEvent  eventType, T arg1, U arg2,V arg3)
    {
        OnBroadcasting(eventType);
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            Callback<T, U,V> callback = d as Callback<T, U,V>;
            if (callback != null)
            {
                callback(arg1, arg2,arg3);
            }
        }
    }

    public static void Broadcast<T, U, V,X>(EGameEvent  eventType, T arg1, U arg2, V arg3,X arg4)
    {
        OnBroadcasting(eventType);
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            // Matching is exact here too: four int arguments reach only listeners registered as
            // Callback<int, int, int, int>.
            Callback<T, U, V,X> callback = d as Callback<T, U, V,X>;
            if (callback != null)
            {
                callback(arg1, arg2, arg3,arg4);
            }
        }
    }
    #endregion
}
