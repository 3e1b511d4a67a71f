/*
 * Keeps the Rush and Lxty skin state and the Rush score for the whole game as a singleton.
 * Initialize must run first. It loads the Rush skin config and restores each saved skin ID through
 * welvabex.GameRank, falling back to the sphere00 ID when 0 comes back. It then subscribes to the
 * two skin-change events, whose handlers save the new ID and load its material from Resources. The
 * Rush score is kept as a base from AddRushScroe plus a bonus from AddZAWScroe; each change
 * broadcasts their sum, base updates also drive the unlock ladder in UnLockSkin, and Update runs a
 * combo tip cycle only while the active scene is named RushScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameControl : NORNEREN_MonoSingleton<GameControl>, NORNEREN_IInitialize
{
    //jump0
    public const int Jump_sphere00 = 2000;
    /// <summary>
    /// This run of IDs, 2000 to 2005, is what GetJumpSkinID returns and GetJumpSkinName maps back,
    /// so both switches must stay in step with these values.
    /// </summary>
    public const int Jump_sphere01 = 2001;
    public const int Jump_sphere02 = 2002;
    public const int Jump_sphere03 = 2003;
    public const int Jump_sphere04 = 2004;
    public const int Jump_sphere05 = 2005;

    //Rush0
    public const int Rush_sphere00 = 3000;
    /// <summary>
    /// The IDs 3000 to 3007 are saved under the RushSkin key and passed to UnLockSkinPanel by
    /// UnLockSkin, so renumbering them changes what saved data means.
    /// </summary>
    public const int Rush_sphere01 = 3001;
    public const int Rush_sphere02 = 3002;
    public const int Rush_sphere03 = 3003;
    public const int Rush_sphere04 = 3004;
    public const int Rush_sphere05 = 3005;
    public const int Rush_sphere06 = 3006;
    public const int Rush_sphere07 = 3007;
    //临时保存的皮肤名字
    public int m_rushSkinName = 3000;
    /// <summary>
    /// Like m_rushSkinName above, this holds a skin ID, not a name; the defaults equal the two
    /// sphere00 IDs, and Initialize overwrites both with the saved value.
    /// </summary>
    public int m_lxtySkinName = 2000;
    //临时存储当前皮肤
    private Material m_curRushSkin;
    public NORNEREN_SkinClass m_curRushSkinClass;
    public Material m_curLxtySkin;
    //皮肤配置
    public NORNEREN_RushSkinConfig RushSkinConfig;
    //GoodsId
    public const int RushSkin = 456;
    /// <summary>
    /// RushSkin above and this key are the goods keys under which the chosen skin IDs are saved and
    /// read back through welvabex.GameRank.
    /// </summary>
    public const int LxtySkin = 789;
    //序列id
    public const int RushXSYD = 4567;
    public const int LxtyXSYD = 7890;
    private bool m_isFirst = true;

    public enum RushSkinState
    {
        none,
        score_12000,
        score_7000,
        score_6000,
        score_5000,
        score_3000,
        score_1000,
    }
    
    /// <summary>
    /// Base score set by AddRushScroe, while zawScroe holds the bonus from AddZAWScroe; every
    /// public score read and broadcast uses their sum.
    /// </summary>
    public welvabex.EntryptInt m_RushScroe = 0;
    public welvabex.EntryptInt zawScroe = 0;
    public NORNEREN_TipPanel myTip;

    private GameObject m_mainCamera;
    /// <summary>
    /// State for RushShowTip: m_rushZAWTime measures the 1 s counting window, m_waitTime the 5 s
    /// pause, and m_isWiat says which phase is active.
    /// </summary>
    private float m_rushZAWTime;
    private float m_waitTime;
    private bool m_isWiat;
    private int m_addZAWCount;
    private int m_click;
    /// <summary>
    /// Highest rung of the unlock ladder reached; reading CurRushSkin resets it to none,
    /// ResetRushScroe does not.
    /// </summary>
    private RushSkinState m_rushSkinState;

    static Dictionary<string, int> yd;
    static Dictionary<string, int> ye;

    /// <summary>
    /// 根据传递的名字，返回其相应的皮肤ID，rush
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public int GetRushSkinID(string name)
    {
        // Names outside sphere00 to sphere07 fall through to 0; SkinRushChange saves that 0, and
        // the next GetRushNormalSkin maps it back to Rush_sphere00.
        int skinID = 0;

        switch (name)
        {
            case "sphere00":
                skinID = GameControl.Rush_sphere00;
                break;
            case "sphere01":
                skinID = GameControl.Rush_sphere01;
                break;
            case "sphere02":
                skinID = GameControl.Rush_sphere02;
                break;
            case "sphere03":
                skinID = GameControl.Rush_sphere03;
                break;
            case "sphere04":
                skinID = GameControl.Rush_sphere04;
                break;
            case "sphere05":
                skinID = GameControl.Rush_sphere05;
                break;
            case "sphere06":
                skinID = GameControl.Rush_sphere06;
                break;
            case "sphere07":
                skinID = GameControl.Rush_sphere07;
                break;
            default:
                break;
        }
        return skinID;
    }

    /// <summary>
    /// 根据传递过来的ID，返回皮肤名称
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetRushSkinName(int id)
    {
        // An unknown ID yields the empty string; GetRushNormalSkin splits that into one element
        // and indexing [1] then throws, so only the Rush constants may be saved.
        string name = string.Empty;
        switch (id)
        {
            case GameControl.Rush_sphere00:
                name = "rush_sphere00_tex";
                break;
            case GameControl.Rush_sphere01:
                name = "rush_sphere01_tex";
                break;
            case GameControl.Rush_sphere02:
                name = "rush_sphere02_tex";
                break;
            case GameControl.Rush_sphere03:
                name = "rush_sphere03_tex";
                break;
            case GameControl.Rush_sphere04:
                name = "rush_sphere04_tex";
                break;
            case GameControl.Rush_sphere05:
                name = "rush_sphere05_tex";
                break;
            case GameControl.Rush_sphere06:
                name = "rush_sphere06_tex";
                break;
            case GameControl.Rush_sphere07:
                name = "rush_sphere07_tex";
                break;
            default:
                break;
        }

        return name;
    }

    /// <summary>
    /// 传递进来皮肤的名字，返回解锁的条件
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetRushSkinCondiation(string name)
    {
        // Unknown names return null. These are display texts only; the real thresholds live in
        // UnLockSkin, so a change here must be matched there.
        string condition = null;
        switch (name)
        {
            case "sphere00":
                condition = "初始皮肤";
                break;
            case "sphere01":
                condition = "分数达到1000可解锁此皮肤";
                break;
            case "sphere02":
                condition = "分数达到3000可解锁此皮肤";
                break;
            case "sphere03":
                condition = "分数达到7000可解锁此皮肤";
                break;
            case "sphere04":
                condition = "分数达到12000可解锁此皮肤";
                break;
            case "sphere05":
                condition = "连续登录两天可解锁此皮肤";
                break;
            case "sphere06":
                condition = "累计2次游戏6000以上可解锁此皮肤";
                break;
            case "sphere07":
                condition = "分数达到5000可解锁此皮肤";
                break;
            default:
                break;
        }
        return condition;
    }

    /// <summary>
    /// 根据名字,返回Lxty ID
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public int GetJumpSkinID(string name)
    {
        // Same 0 fallback as GetRushSkinID; GetLxtyNormalSkin maps a saved 0 back to
        // Jump_sphere00.
        int skinID = 0;

        switch (name)
        {
            case "sphere00":
                skinID = GameControl.Jump_sphere00;
                break;
            case "sphere01":
                skinID = GameControl.Jump_sphere01;
                break;
            case "sphere02":
                skinID = GameControl.Jump_sphere02;
                break;
            case "sphere03":
                skinID = GameControl.Jump_sphere03;
                break;
            case "sphere04":
                skinID = GameControl.Jump_sphere04;
                break;
            case "sphere05":
                skinID = GameControl.Jump_sphere05;
                break;
            default:
                break;
        }
        return skinID;
    }
    /// <summary>
    /// 返回Lxty皮肤名字
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetJumpSkinName(int id)
    {
        // As in GetRushSkinName, an unknown ID gives the empty string, which makes the
        // Split(...)[1] in GetLxtyNormalSkin throw.
        string name = string.Empty;
        switch (id)
        {
            case GameControl.Jump_sphere00:
                name = "jump_sphere00_tex";
                break;
            case GameControl.Jump_sphere01:
                name = "jump_sphere01_tex";
                break;
            case GameControl.Jump_sphere02:
                name = "jump_sphere02_tex";
                break;
            case GameControl.Jump_sphere03:
                name = "jump_sphere03_tex";
                break;
            case GameControl.Jump_sphere04:
                name = "jump_sphere04_tex";
                break;
            case GameControl.Jump_sphere05:
                name = "jump_sphere05_tex";
                break;
            default:
                break;
        }
        return name;
    }

    /// <summary>
    /// 返回Lxty解锁条件
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public string GetJumpSkinCondiation(string name)
    {
        // Unknown names return null; this is display text only, with no unlock logic for these
        // skins in this class.
        string condition = null;
        switch (name)
        {
            case "sphere00":
                condition = "初始皮肤";
                break;
            case "sphere01":
                condition = "分数达到100可解锁此皮肤";
                break;
            case "sphere02":
                condition = "分数达到1000可解锁此皮肤";
                break;
            case "sphere03":
                condition = "分数达到5000可解锁此皮肤";
                break;
            case "sphere04":
                condition = "分数达到10000可解锁此皮肤";
                break;
            case "sphere05":
                condition = "分数达到20000可解锁此皮肤";
                break;
            default:
                break;
        }
        return condition;
    }

    public Material CurRushSkin
    {
        // Reading the material also resets m_rushSkinState to none, so after each read the unlock
        // ladder in UnLockSkin starts again from the 1000 rung.
        get
        {
            m_rushSkinState = RushSkinState.none;
            return m_curRushSkin;
        }

    }
    /// <summary>
    /// Order matters: GetRushNormalSkin loads RushSkinConfig before the RUSH_CHANGSKIN listener is
    /// added, because SkinRushChange walks that config. The ref arguments let each loader overwrite
    /// the stored ID field with the saved value.
    /// </summary>
    public void Initialize()
    {
        m_RushScroe = 0;
        m_curRushSkin = GetRushNormalSkin(ref m_rushSkinName);
        NORNEREN_EventCenter.AddListener<string>(EGameEvent.RUSH_CHANGSKIN, SkinRushChange);

        m_curLxtySkin = GetLxtyNormalSkin(ref m_lxtySkinName);
        NORNEREN_EventCenter.AddListener<string>(EGameEvent.LXTY_CHANGSKIN, SkinLxtyChange);
    }

    /// <summary>
    /// 改变rush皮肤
    /// </summary>
    /// <param name="name"></param>
    private void SkinRushChange(string name)
    {
        // The ID is saved before the material is loaded, so a name whose material is missing is
        // still persisted, and an unknown name saves 0.
        m_rushSkinName = GetRushSkinID(name);
        Debug.Log("SkinRushChange:" + m_rushSkinName);
        // Example: "sphere03" gives ID 3003 and loads "NORNEREN/Skin/Rush/sphere03".
        string path = "NORNEREN/Skin/Rush/" + name;
        welvabex.GameRank.setSelfGoods(NORNEREN_AppStart.norneren, GameControl.RushSkin, m_rushSkinName);
        Debug.Log("GetFuWuQi:" + welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, GameControl.RushSkin, 0));
        Material newMat = Resources.Load<Material>(path);
        if (newMat == null)
        {
            Debug.LogError(path + "   路径为空");
        }
        // Takes the first config entry with the same name; if none matches, the previous skin
        // class stays, and the log below prints its name.
        for (int i = 0; i < RushSkinConfig.m_SkinNameList.Count; i++)
        {
            if (RushSkinConfig.m_SkinNameList[i].name == name)
            {
                m_curRushSkinClass = RushSkinConfig.m_SkinNameList[i];
                break;
            }
        }
        Debug.Log("SkinRushChange:" + m_curRushSkinClass.name);
        // Assigned even when null, after the error log above.
        m_curRushSkin = newMat;
    }

    /// <summary>
    /// 改变lxty皮肤
    /// </summary>
    /// <param name="name"></param>
    private void SkinLxtyChange(string name)
    {
        // Same flow as SkinRushChange, but under the LxtySkin key and the Jump folder, with no
        // config lookup.
        m_lxtySkinName = GetJumpSkinID(name);
        string path = "NORNEREN/Skin/Jump/" + name;
        welvabex.GameRank.setSelfGoods(NORNEREN_AppStart.norneren, GameControl.LxtySkin, m_lxtySkinName);
        Material newMat = Resources.Load<Material>(path);
        if (newMat == null)
        {
            Debug.LogError(path + "   路径为空");
        }
        m_curLxtySkin = newMat;
    }

    /// <summary>
    /// 获得 一般普通皮肤，rush
    /// </summary>
    private Material GetRushNormalSkin(ref int skinID)
    {
       
        // RushSkinConfig is loaded here, so it stays null until Initialize has called this method;
        // SkinRushChange iterates its list and needs it.
        RushSkinConfig = Resources.Load("NORNEREN/DataConfig/RushSkinConfig") as NORNEREN_RushSkinConfig;
        string path = null;
        Debug.Log(skinID);
        // The incoming skinID is only logged; it is replaced by the saved value, and 0 is treated
        // as nothing saved.
        skinID = welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, GameControl.RushSkin, 0); ;
        Debug.Log(skinID);
        if (skinID == 0)
            skinID = GameControl.Rush_sphere00;
       
            // Takes the middle segment of the texture name, e.g. 3002 gives "rush_sphere02_tex",
            // which yields "sphere02" and the path "NORNEREN/Skin/Rush/sphere02".
            string skinName = GetRushSkinName(skinID).Split('_')[1];
            path = "NORNEREN/Skin/Rush/" + skinName;
            Debug.Log(path);
        Material skin = Resources.Load<Material>(path);
        if (skin == null)
        {
            Debug.LogError(path + "   路径为空");
        }
        // Matches the config entry by the middle segment, such as "sphere02", the same key
        // SkinRushChange compares against.
        for (int i = 0; i < RushSkinConfig.m_SkinNameList.Count; i++)
        {
            if (RushSkinConfig.m_SkinNameList[i].name == skinName)
            {
                m_curRushSkinClass = RushSkinConfig.m_SkinNameList[i];
                break;
            }
        }
        return skin;
    }
    /// <summary>
    /// Jump counterpart of GetRushNormalSkin without the config lookup; for example, a saved 0
    /// becomes 2000, giving "jump_sphere00_tex" and the path "NORNEREN/Skin/Jump/sphere00".
    /// </summary>
    private Material GetLxtyNormalSkin(ref int skinID)
    {
        string path = null;
        skinID = welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, GameControl.LxtySkin, 0); 
        if (skinID == 0)
            skinID = GameControl.Jump_sphere00;
        path = "NORNEREN/Skin/Jump/" + GetJumpSkinName(skinID).Split('_')[1];
        Material skin = Resources.Load<Material>(path);
        if (skin == null)
        {
            Debug.LogError(path + "   路径为空");
        }
        return skin;
    }
    public void Init()
    {
        // Only the first call clears the flag; later calls do nothing.
        if (m_isFirst)
        {
            m_isFirst = false;
        }

    }
    public void StartScreenFade()
    {
        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.CameraMask, true);
    }
    public void UnInitialize()
    {

    }

    /// <summary>
    /// Jump场景重新启动
    /// </summary>
    public void ReStartLxty()
    {
        // The coroutine runs on this singleton, so the restart goes on after the 0.2 s wait only
        // while this object stays active.
        StartCoroutine(ReStartLxtyCoroutine());
    }

    IEnumerator ReStartLxtyCoroutine()
    {
        yield return new WaitForSeconds(0.2f);
        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.RollballStop, false);
        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.TipPanel, false);

        // A fresh copy of the prefab is made on each restart, and SetActive(true) makes it run
        // even if the prefab asset is stored inactive.
        Transform lxtyT = Instantiate(Resources.Load<GameObject>("NORNEREN/Prefabs/Jump/LxtyScene")).transform;
        lxtyT.gameObject.SetActive(true);
        InitLxty(lxtyT);
    }

    void InitLxty(Transform _lxty)
    {
        // Wires the new instance into NORNEREN_JumpController by child path. Find returns null for
        // a missing path, and the chained GetComponent call would then throw, so the prefab must
        // keep these names.
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.Cylinder = _lxty.Find("Cylinder");
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.ball = _lxty.Find("Ball/ball").
            GetComponent<NORNEREN_effectsMove>();
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.cameraMove = _lxty.Find("CameraMove/camera").
            GetComponent<NORNEREN_effectsMove>();
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.ballJump = _lxty.Find("Ball").
            GetComponent<NORNEREN_BallJump>();
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.helixRot = _lxty.Find("HelixRot").
            GetComponent<NORNEREN_HelixRot>();
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.helixParent = _lxty.Find("HelixRot");
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.helix00 = _lxty.Find("Helix00").
            gameObject;
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.backColor = _lxty.Find("CameraMove/back").
            GetComponent<NORNEREN_BackColorChange>();
    }

    /// <summary>
    /// 增加攻击得分
    /// </summary>
    /// <param name="points"></param>
    public void AddZAWScroe(int points)
    {
        // Each hit outside the cooldown counts toward the combo checked once per second in
        // RushShowTip.
        if (!m_isWiat)
        {
            m_addZAWCount++;
        }
        // The points are added even during the 5 s pause; only the combo count stops.
        zawScroe += points;
        NORNEREN_EventCenter.Broadcast<int>(EGameEvent.RUSH_ADDSCORE,m_RushScroe+zawScroe);
    }

    /// <summary>
    /// 处理Rush点击次数
    /// </summary>
    public void AddClick()
    {
        // Clicks during the pause are ignored, like hits in AddZAWScroe.
        if (!m_isWiat)
        {
            m_click++;
        }
    }

    private void Update()
    {
        // The scene name is checked every frame; in any other scene the tip timers do not advance.
        if (SceneManager.GetActiveScene().name == "RushScene")
        {
            RushShowTip();
        }
    }

    /// <summary>
    /// Rush增加连击和点击产生的提示
    /// </summary>
    private void RushShowTip()
    {
        // This is a two-phase cycle: a 1 s window counts hits and clicks, then a 5 s pause ignores
        // both. For example, 4 hits and 3 clicks in one window show the first tip, 3 hits and 2
        // clicks show the second, and 4 hits with 1 click show nothing. Both counters clear at the
        // end of every window, whether a tip was shown or not.
        if (!m_isWiat)
        {
            m_rushZAWTime += Time.deltaTime;
            if (m_rushZAWTime >= 1f)
            {
                m_rushZAWTime = 0;
                if (m_addZAWCount >= 4 && m_click >= 3)
                {
                    // Channels are written as 0 to 255 and divided by 255 to fit Unity's 0 to 1
                    // Color range.
                    myTip.ShowWordTip("神之手！！！",new Color(248f/255f,112f/255f,16f/255f));
                }
                else if (m_addZAWCount >= 3 && m_click >= 2)
                {
                    myTip.ShowWordTip("反应大师！", new Color(248f / 255f, 112f / 255f, 16f / 255f));
                }
                m_addZAWCount = 0;
                m_click = 0;
                m_isWiat = true;
            }
        }
        else
        {
            m_waitTime += Time.deltaTime;
            if (m_waitTime >= 5f)
            {
                m_isWiat = false;
                m_waitTime = 0;
            }
        }
    }

    /// <summary>
    /// 增加得分
    /// </summary>
    /// <param name="runScore"></param>
    public void AddRushScroe(int runScore)
    {
        // Overwrites rather than adds; runScore is the running base score, and the bonus is kept
        // separately.
        m_RushScroe = runScore;
        NORNEREN_EventCenter.Broadcast<int>(EGameEvent.RUSH_ADDSCORE, m_RushScroe+zawScroe);
        UnLockSkin(m_RushScroe+zawScroe);
    }

    /// <summary>
    /// 根据得分解锁皮肤
    /// </summary>
    /// <param name="score"></param>
    private void UnLockSkin(int score)
    {
        // A ladder keyed on m_rushSkinState: each rung below 12000 advances only from the rung
        // just under it (1000, 3000, 5000, 6000, 7000), while 12000 fires from any state except
        // itself. For example, going from 0 to 3500 in one call enters the 3000 branch with state
        // none, so nothing unlocks and the else-if never reaches the 1000 branch.
        if (score >= 12000 && m_rushSkinState != RushSkinState.score_12000)
        {
            m_rushSkinState = RushSkinState.score_12000;
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.UnLockSkinPanel, false, null, "rush",GameControl.Rush_sphere04);
        }
        else if (score >= 7000)
        {
            if (m_rushSkinState == RushSkinState.score_6000)
            {
                m_rushSkinState = RushSkinState.score_7000;
                NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.UnLockSkinPanel, false, null, "rush",GameControl.Rush_sphere03);
            }
        }
        else if (score >= 6000)
        {
            if (m_rushSkinState == RushSkinState.score_5000)
            {
                m_rushSkinState = RushSkinState.score_6000;
                
                // Counts, under goods key 6000, how many times this rung has been reached; the
                // Rush_sphere06 panel shows from the second time on, when the count becomes 2.
                welvabex.GameRank.setSelfGoods(NORNEREN_AppStart.norneren, 6000, welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, 6000, 0)+1);
                Debug.Log(welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, 6000, 0));
                if (welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, 6000, 0) >= 2)
                {
                    NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.UnLockSkinPanel, false, null, "rush", GameControl.Rush_sphere06);
                }
            }
        }
        else if (score >= 5000)
        {
            if (m_rushSkinState == RushSkinState.score_3000)
            {
                m_rushSkinState = RushSkinState.score_5000;
                NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.UnLockSkinPanel, false, null, "rush", GameControl.Rush_sphere07);

            }
        }
        else if (score >= 3000)
        {
            if (m_rushSkinState == RushSkinState.score_1000)
            {
                m_rushSkinState = RushSkinState.score_3000;
                NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.UnLockSkinPanel, false, null, "rush",GameControl.Rush_sphere02);
            }

        }
        else if (score >= 1000 && m_rushSkinState == RushSkinState.none)
        {
            m_rushSkinState = RushSkinState.score_1000;
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.UnLockSkinPanel, false, null, "rush",GameControl.Rush_sphere01);
        }
    }

    /// <summary>
    /// 返回Rush得分
    /// </summary>
    /// <returns></returns>
    public int GetRushScroe()
    {
        // The sum of base and bonus, the same value that is broadcast with RUSH_ADDSCORE.
        return m_RushScroe+zawScroe;
    }

    /// <summary>
    /// 清空分数
    /// </summary>
    public void ResetRushScroe()
    {
        // Clears both parts but leaves m_rushSkinState, so this does not restart the unlock
        // ladder.
        m_RushScroe = 0;
        zawScroe = 0;
    }

}
