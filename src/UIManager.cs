/*
 * Keeps one instance of each window, keyed by class name. The first open loads the prefab, parents
 * it under a child of this object named by the window's layer (made if missing), caches it and
 * calls OnInit once; every open of an inactive window activates it and calls OnOpen, while an
 * active one is returned as it is. Closing calls OnClose only on an active window, and DestroyUI
 * drops the cached instance so the next open builds it again.
 */
using System.Collections.Generic;
using BlackHole.Global;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Opens and closes the windows: each is made once from the prefab "Prefabs/UI/&lt;class name&gt;" under its
/// layer, and OnInit/OnOpen run before OpenUIWindow returns.
/// </summary>
public class UIManager : MonoSingleton<UIManager>
{
    private readonly Dictionary<string, UIWindowBase> windows = new Dictionary<string, UIWindowBase>();

    public T OpenUIWindow<T>() where T : UIWindowBase
    {
        return (T)OpenUIWindow(typeof(T).Name);
    }

    public UIWindowBase OpenUIWindow(string name)
    {
        windows.TryGetValue(name, out UIWindowBase window);
        if (window == null)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>(AppConst.UIPrefabLoadPath + name));
            go.name = name;
            window = go.GetComponent<UIWindowBase>();
            Transform layer = transform.Find(window.layer);
            if (layer == null)
            {
                layer = new GameObject(window.layer).transform;
                layer.SetParent(transform, false);
            }
            go.transform.SetParent(layer, false);
            windows[name] = window;
            window.OnInit();
        }
        else if (window.gameObject.activeSelf)
        {
            // Opening a window that is already showing does not call OnOpen again.
            return window;
        }
        window.gameObject.SetActive(true);
        window.OnOpen();
        return window;
    }

    public void CloseUIWindow<T>(bool isPlayAnim = true) where T : UIWindowBase
    {
        CloseUIWindow(typeof(T).Name, isPlayAnim);
    }

    public void CloseUIWindow(string name, bool isPlayAnim = true, UnityAction callback = null, params object[] args)
    {
        if (windows.TryGetValue(name, out UIWindowBase window) && window != null && window.gameObject.activeSelf)
        {
            window.OnClose();
            window.gameObject.SetActive(false);
        }
        // The callback runs even when the window was never opened or is already closed.
        if (callback != null) callback();
    }

    public void DestroyUI(UIWindowBase window)
    {
        CloseUIWindow(window.gameObject.name);
        windows.Remove(window.gameObject.name);
        Destroy(window.gameObject);
    }
}
