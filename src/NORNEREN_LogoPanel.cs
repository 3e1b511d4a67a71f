/*
 * Logo panel. Initialize takes the first child UITexture, and Start loads its texture from
 * Resources. The args overload of Show waits args[0] seconds and then calls the stored show
 * callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 显示logoUI
/// </summary>
public class NORNEREN_LogoPanel : NORNEREN_UIBase
{
    private UITexture m_LogoTex;

    private string m_logoPath;

    //初始化方法
    public override void Initialize()
    {
        m_LogoTex =transform.GetComponentInChildren<UITexture>();
        m_logoPath = "NORNEREN/Textures/loading";
    }

    public override void Start()
    {
        base.Start();
        m_LogoTex.mainTexture = Resources.Load<Texture>(m_logoPath);
    }

    /// <summary>
    /// 注册事件方法
    /// </summary>
    public override void RegistEvent()
    {

    }

    public override void Show(bool isResident)
    {
        base.Show(isResident);
    }


    public override void Show(bool isResident, ShowCB showCB, params object[] args)
    {
        base.Show(isResident, showCB, args);
        // args[0] must be a boxed float, because unboxing a boxed int or double to float throws.
        float ShowTime = (float)args[0];
        StartCoroutine(show(ShowTime));
    }

    /// <summary>
    /// Only the args overload starts this wait. Show(bool) just shows the panel.
    /// </summary>
    IEnumerator show(float time)
    {
        yield return new WaitForSeconds(time);
        this.m_showCB();
    }


    /// <summary>
    /// 反初始化方法（释放一些UI控件的引用）
    /// </summary>
    public override void UnInitialize()
    {

    }

    /// <summary>
    /// 反注册事件方法
    /// </summary>
    public override void UnRegistEvent()
    {

    }
}
