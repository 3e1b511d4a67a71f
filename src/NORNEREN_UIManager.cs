/*
 * Loads UI panel prefabs from Resources on first request, parents them under the Camera child of a
 * persistent UI root, and keeps one NORNEREN_UIBase per UINameEnum. Initialize must run first to
 * create the dictionaries and the name-to-path table. Init must run before any ShowUI, so the root
 * exists. ShowUI and HideUI forward to the panel's Show and Hide overloads of the same shape, so
 * the args overloads reach subclass overrides such as NORNEREN_UITweenPosPanel. UINameEnum.Null is
 * ignored by every show and hide call.
 */
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class NORNEREN_UIManager : NORNEREN_MonoSingleton<NORNEREN_UIManager>, NORNEREN_IInitialize
{
    //存储已加载的ui面板 key就是面板的名称枚举，value就是面板的UIBase脚本
    private Dictionary<UINameEnum, NORNEREN_UIBase> m_uiBaseDic;
    //存储在字典里面的路径
    private Dictionary<UINameEnum, string> m_uiBasePath;

    /// <summary>
    /// Keys are gathered during DestroyAll and removed after the loop, because removing from
    /// m_uiBaseDic while enumerating it would throw.
    /// </summary>
    private List<UINameEnum> m_destoryList;
    //ui根节点
    private Transform m_uiRoot;
    //是否初始化
    private bool m_init;

    public void Initialize()
    {
        m_destoryList = new List<UINameEnum>();
        m_uiBaseDic = new Dictionary<UINameEnum, NORNEREN_UIBase>();

        // Names missing from this table get a null path in GetUIBase; UINameEnum.Null has no
        // entry.
        m_uiBasePath = new Dictionary<UINameEnum, string>
        {
            {UINameEnum.CameraMask, "NORNEREN/Prefabs/UIPerfabs/CameraMask" },
            {UINameEnum.GalveRaLogo, "NORNEREN/Prefabs/UIPerfabs/GalveRaLogoPanel"},

            {UINameEnum.BackgroundPanel, "NORNEREN/Prefabs/UIPerfabs/BackgroundPanel" },
            {UINameEnum.StartPanel, "NORNEREN/Prefabs/UIPerfabs/StartPanel"},
            {UINameEnum.RollballStop, "NORNEREN/Prefabs/UIPerfabs/RollballStop"},

            {UINameEnum.TipPanel, "NORNEREN/Prefabs/UIPerfabs/TipPanel" },

            {UINameEnum.StopPanel, "NORNEREN/Prefabs/UIPerfabs/StopPanel" },

            {UINameEnum.HelpPanel, "NORNEREN/Prefabs/UIPerfabs/HelpPanel" },
            {UINameEnum.SettingPanel, "NORNEREN/Prefabs/UIPerfabs/SettingPanel" },
            {UINameEnum.SignPanel, "NORNEREN/Prefabs/UIPerfabs/SignPanel" },
            {UINameEnum.RankingsPanel, "NORNEREN/Prefabs/UIPerfabs/RankingsPanel" },
            {UINameEnum.SkinPanel, "NORNEREN/Prefabs/UIPerfabs/SkinPanel" },
            {UINameEnum.RollballScore, "NORNEREN/Prefabs/UIPerfabs/RollballScore"},

            { UINameEnum.ClickToStartGamePanel, "NORNEREN/Prefabs/UIPerfabs/ClickToStartGamePanel" },
            { UINameEnum.RushMainUI, "NORNEREN/Prefabs/UIPerfabs/RushMainUI" },
            { UINameEnum.FuHuoPanel, "NORNEREN/Prefabs/UIPerfabs/FuHuoPanel" },
            { UINameEnum.LoadingPanel, "NORNEREN/Prefabs/UIPerfabs/LoadingPanel" },

            { UINameEnum.UnLockSkinPanel, "NORNEREN/Prefabs/UIPerfabs/UnLockSkinPanel" },
            { UINameEnum.CommentsToUnlockPanel, "NORNEREN/Prefabs/UIPerfabs/CommentsToUnlockPanel" },
            { UINameEnum.RushStopPanel, "NORNEREN/Prefabs/UIPerfabs/RushStopPanel" },
        };
    }

    /// <summary>
    /// 初始化UI的根节点
    /// </summary>
    public void Init()
    {
        // m_init makes repeated calls load the root only once.
        if (!m_init)
        {
            GameObject uiRootObject = Instantiate(Resources.Load("NORNEREN/Prefabs/UIPerfabs/uiroot")) as GameObject;
            //获取UI根节点的transform
            m_uiRoot = uiRootObject.transform;
            //保持UIRoot 切换场景不销毁
            DontDestroyOnLoad(m_uiRoot);

            m_uiRoot.position = Vector3.zero;
            // From here m_uiRoot refers to the root's Camera child, where GetUIBase parents every
            // panel; DontDestroyOnLoad was already applied to the whole root above.
            m_uiRoot = m_uiRoot.Find("Camera");

        
            m_init = true;
        }
    }

    /// <summary>
    /// 获取UIBase
    /// </summary>
    /// <param name="uiNameEnum">UI的面板的名称</param>
    private NORNEREN_UIBase GetUIBase(UINameEnum uiNameEnum)
    {
        NORNEREN_UIBase uiBase = null;
        //去字典里尝试着获取ui面板 如果字典里有就返回给当前面板
        m_uiBaseDic.TryGetValue(uiNameEnum, out uiBase);
        //不为null单例使用 为null加载预制体
        if (uiBase == null)
        {
            //查找ui预制体的路径
            string path = null;
            m_uiBasePath.TryGetValue(uiNameEnum, out path);

            //加载预制体
            GameObject uiObject = Instantiate(Resources.Load(path)) as GameObject;

            //设置父节点 为UIRoot
            uiObject.transform.SetParent(m_uiRoot);
            //设置大小
            uiObject.transform.localPosition = Vector3.zero;
            uiObject.transform.localScale = Vector3.zero;

            //重设缩放比例为1
            uiObject.transform.localScale = Vector3.one;

            //获取ui界面上的ui base脚本
            uiBase = uiObject.GetComponent<NORNEREN_UIBase>();

            // The prefab root must carry a NORNEREN_UIBase subclass, because uiBase is used below
            // without another check.
            if (uiBase == null)
            {
                Debug.LogError(uiNameEnum + "  未挂载继承UIBase的脚本，请挂载!!!");
            }

            //将游戏物体传给ui脚本
            uiBase.mGameObject = uiObject;
            // The panel's HideSelf uses this name to find itself in m_uiBaseDic.
            uiBase.ThisUINameEnum = uiNameEnum;

            //添加到字典
            m_uiBaseDic.Add(uiNameEnum, uiBase);
        }
        return uiBase;
    }
    /// <summary>
    /// 显示指定名称的UI面板
    /// </summary>
    /// <param name="uiNameEnum">面板的名字</param>
    /// <param name="isResident">是否为常驻面板</param>
    public NORNEREN_UIBase ShowUI(UINameEnum uiNameEnum, bool isResident)
    {
        if (uiNameEnum == UINameEnum.Null)
        {
            return null;
        }

        NORNEREN_UIBase uiBase = GetUIBase(uiNameEnum);
        // Later calls return the same instance; Show returns early if the panel is already
        // visible.
        uiBase.Show(isResident);

        return uiBase;
    }

    /// <summary>
    /// 显示指定名称的UI面板
    /// </summary>
    /// <param name="uiNameEnum">面板的名字</param>
    /// <param name="isResident">是否为常驻面板</param>
    ///  <param name="showCB">面板显示的回调函数，显示出来后执行该回调</param>
    public NORNEREN_UIBase ShowUI(UINameEnum uiNameEnum, bool isResident, ShowCB showCB)
    {
        if (uiNameEnum == UINameEnum.Null)
        {
            return null;
        }

        NORNEREN_UIBase uiBase = GetUIBase(uiNameEnum);
        uiBase.Show(isResident, showCB);

        return uiBase;
    }

    /// <summary>
    /// 显示指定名称的UI面板
    /// </summary>
    /// <param name="uiNameEnum">面板的名字</param>
    /// <param name="isResident">是否为常驻面板</param>
    /// <param name="args">其他参数</param>
    public NORNEREN_UIBase ShowUI(UINameEnum uiNameEnum, bool isResident, ShowCB showCB, params object[] args)
    {
        if (uiNameEnum == UINameEnum.Null)
        {
            return null;
        }

        NORNEREN_UIBase uiBase = GetUIBase(uiNameEnum);
        // For NORNEREN_UITweenPosPanel, args must be a start Vector3, an end Vector3 and a float
        // duration, cast in that order.
        uiBase.Show(isResident, showCB, args);

        return uiBase;
    }


    /// <summary>
    /// 隐藏一个面板
    /// </summary>
    /// <param name="uiNameEnum">要隐藏的UI的名称</param>
    /// <param name="hideCB">隐藏后的回调函数</param>
    public void HideUI(UINameEnum uiNameEnum, HideCB hideCB = null)
    {
        if (uiNameEnum == UINameEnum.Null)
        {
            return;
        }

        NORNEREN_UIBase uiBase = null;
        m_uiBaseDic.TryGetValue(uiNameEnum, out uiBase);
        if (uiBase != null)
        {
            // This call binds to the Hide overload without params, so a NORNEREN_UITweenPosPanel
            // hidden here vanishes at once with no slide; only the args overload passes the slide
            // values.
            uiBase.Hide(hideCB, 0);
        }
        else
        {
            Debug.Log(uiNameEnum + "  is not init path");
        }

    }

    /// <summary>
    /// 隐藏一个面板
    /// </summary>
    /// <param name="uiNameEnum">要隐藏的UI的名称</param>
    /// <param name="hideCB">隐藏后的回调函数</param>
    /// <param name="args">其他参数</param>
    public void HideUI(UINameEnum uiNameEnum, HideCB hideCB, params object[] args)
    {
        if (uiNameEnum == UINameEnum.Null)
        {
            return;
        }

        NORNEREN_UIBase uiBase = null;
        m_uiBaseDic.TryGetValue(uiNameEnum, out uiBase);
        if (uiBase != null)
        {
            // For NORNEREN_UITweenPosPanel, this plays the slide from args[0] to args[1] over
            // args[2] seconds and ignores hideCB. Its Update deactivates the panel once that time
            // has passed.
            uiBase.Hide(hideCB, 0, args);
        }
        else
        {
            Debug.Log(uiNameEnum + "  is not init path");
        }

    }

    /// <summary>
    /// 隐藏所有的UI
    /// </summary>
    public void HideAll()
    {
        foreach (var item in m_uiBaseDic)
        {
            // Binds to Hide(null, 0), so panels are only deactivated and stay in the dictionary;
            // panels already hidden return early.
            item.Value.Hide();
        }
    }

    /// <summary>
    /// 销毁所有的UI
    /// </summary>
    public void DestroyAll()
    {
        //销毁非常驻面板
        foreach (var item in m_uiBaseDic)
        {
            // Resident panels survive and stay registered. Others are destroyed and their keys
            // queued for removal, so the next ShowUI for them reloads the prefab.
            if (!item.Value.IsResident)
            {
                item.Value.DestorySelf();
                m_destoryList.Add(item.Key);
            }
        }

        for (int i = 0; i < m_destoryList.Count; i++)
        {
            m_uiBaseDic.Remove(m_destoryList[i]);
        }

        // Cleared so the next DestroyAll starts with an empty list.
        m_destoryList.Clear();
    }


    public void UnInitialize()
    {
        // Destroys the loaded panels before forgetting them, so a later ShowUI loads the only copy.
        foreach (var item in m_uiBaseDic)
        {
            item.Value.DestorySelf();
        }
        m_uiBaseDic.Clear();
    }
}

/// <summary>
/// UI的名称的枚举
/// </summary>
public enum UINameEnum
{
    /// <summary>
    /// Has no prefab path and stands for no panel.
    /// </summary>
    Null,
    CameraMask,
    GalveRaLogo,

    BackgroundPanel,
    StartPanel,
    RollballStop,
    RushMainUI,
    FuHuoPanel,
    LoadingPanel,

    TipPanel,
    StopPanel,

    HelpPanel,
    SettingPanel,
    SignPanel,
    RankingsPanel,
    SkinPanel,
    RollballScore,

    ClickToStartGamePanel,

    UnLockSkinPanel,
    CommentsToUnlockPanel,

    RushStopPanel
}
