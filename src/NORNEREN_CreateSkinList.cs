/*
 * Builds the skin panel for one game from a NORNEREN_RushSkinConfig asset that Awake loads by
 * name. Each OnEnable walks the config's skins. For each skin that LimitTimeMgr flags through
 * CheckVideoSkin, it clears the deadline, sets the skin's goods value to 0 and broadcasts a change
 * to "sphere00". Start clones the "BallClone" template into "UIGrid" once per skin and adds a
 * NORNEREN_BallInfo with the sprite name, lock state and unlock condition. It then selects the
 * icon that matches the current skin. SetCurSelect keeps only one icon highlighted.
 */
using System.Collections.Generic;
using UnityEngine;
//放在皮肤面板中 生成皮肤
public class NORNEREN_CreateSkinList : MonoBehaviour
{
    public enum Game
    {
        rush,
        jump
    }
    public Game m_game;
    public string m_name;//实际皮肤配置表名称 通过这个配置表数据创建销毁对应的皮肤
    NORNEREN_RushSkinConfig m_RushSkinConfig;
    public string m_SkillPath; //皮肤预制体路径
    public GameObject m_ins;//创建的皮肤
    public Transform parent;//皮肤父节点
    public NORNEREN_BallInfo m_curSelectBallSkin;//当前使用的皮肤
    public List<NORNEREN_BallInfo> m_ballInfo = new List<NORNEREN_BallInfo>();
    void Awake()
    {
        // The asset must exist at this Resources path and be of this type; otherwise the cast
        // yields null, and both OnEnable and Start fail.
        m_RushSkinConfig = Resources.Load("NORNEREN/DataConfig/" + m_name) as NORNEREN_RushSkinConfig;
    }
    private void OnEnable()
    {
        for (int i = 0; i < m_RushSkinConfig.m_SkinNameList.Count; i++)
        {
            if (m_game == Game.rush)
            {
                // LimitTimeMgr keys are the game prefix plus the skin name, such as "rush_"
                // followed by the config entry name.
                if (WFramework.WSingleton<LimitTimeMgr>.Instance.CheckVideoSkin("rush_" + m_RushSkinConfig.m_SkinNameList[i].name))
                {
                    // A flagged skin gets goods value 0, which Start reads as locked.
                    WFramework.WSingleton<LimitTimeMgr>.Instance.SetVideoSkinDeadline("rush_" + m_RushSkinConfig.m_SkinNameList[i].name, string.Empty);

                    //更改商店状态
                    welvabex.GameRank.setSelfGoods(NORNEREN_AppStart.norneren, NORNEREN_MonoSingleton<GameControl>.GetInstance.GetRushSkinID(m_RushSkinConfig.m_SkinNameList[i].name),0);
                    NORNEREN_EventCenter.Broadcast<string>(EGameEvent.RUSH_CHANGSKIN, "sphere00");
                }
            }
            else
            {
                if (WFramework.WSingleton<LimitTimeMgr>.Instance.CheckVideoSkin("jump_" + m_RushSkinConfig.m_SkinNameList[i].name))
                {
                    WFramework.WSingleton<LimitTimeMgr>.Instance.SetVideoSkinDeadline("jump_" + m_RushSkinConfig.m_SkinNameList[i].name, string.Empty);

                    //更改商店状态
                    welvabex.GameRank.setSelfGoods(NORNEREN_AppStart.norneren, NORNEREN_MonoSingleton<GameControl>.GetInstance.GetJumpSkinID(m_RushSkinConfig.m_SkinNameList[i].name),0);
                    NORNEREN_EventCenter.Broadcast<string>(EGameEvent.LXTY_CHANGSKIN, "sphere00");
                }
            }
        }
    }
    void Start()
    {
        m_ins = transform.Find("BallClone").gameObject;
        parent = transform.Find("UIGrid");
        for (int i = 0; i < m_RushSkinConfig.m_SkinNameList.Count; i++)
        {
            bool isSelect = false; //皮肤是否是当前选中的皮肤
            bool isLock = false;//皮肤是否锁住
            string unlockCondition = null;//皮肤解锁条件
            if (m_game == Game.rush)
            {
                // The current skin name is split on '_' and its second part compared, so
                // "rush_star" matches the config entry "star". The name needs at least one
                // underscore.
                isSelect = NORNEREN_MonoSingleton<GameControl>.GetInstance.GetRushSkinName(NORNEREN_MonoSingleton<GameControl>.GetInstance.m_rushSkinName).Split('_')[1] == m_RushSkinConfig.m_SkinNameList[i].name;
                // A goods value of 0 means locked; any other value means unlocked.
                isLock = welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, NORNEREN_MonoSingleton<GameControl>.GetInstance.GetRushSkinID(m_RushSkinConfig.m_SkinNameList[i].name),0) == 0;
                unlockCondition = NORNEREN_MonoSingleton<GameControl>.GetInstance.GetRushSkinCondiation(m_RushSkinConfig.m_SkinNameList[i].name);
            }
            else
            {
                isSelect = NORNEREN_MonoSingleton<GameControl>.GetInstance.GetJumpSkinName(NORNEREN_MonoSingleton<GameControl>.GetInstance.m_lxtySkinName).Split('_')[1] == m_RushSkinConfig.m_SkinNameList[i].name;
                isLock = welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, NORNEREN_MonoSingleton<GameControl>.GetInstance.GetJumpSkinID(m_RushSkinConfig.m_SkinNameList[i].name),0) == 0;
                unlockCondition = NORNEREN_MonoSingleton<GameControl>.GetInstance.GetJumpSkinCondiation(m_RushSkinConfig.m_SkinNameList[i].name);
            }
            BallObj ball = new BallObj
            {
                m_sprite = string.Format("{0}_{1}_tex", m_game.ToString(), m_RushSkinConfig.m_SkinNameList[i].name),
                m_name = m_RushSkinConfig.m_SkinNameList[i].name,
                m_isSelect = false,
                m_isLock = isLock,
                m_unlockCondition = unlockCondition
            };
            // The clone is switched on here, so the template's own active state does not carry
            // over.
            GameObject go = GameObject.Instantiate(m_ins, parent);
            go.SetActive(true);
            // The clone is active, so the added component's Awake runs at once and finds its child
            // objects before SetInfo uses them.
            NORNEREN_BallInfo ballInfo = go.AddComponent<NORNEREN_BallInfo>();
            ballInfo.SetInfo(ball, this);
            if (isSelect)
            {
                SetCurSelect(ballInfo);//设置当前选中的皮肤
            }
        }
    }
    public void SetCurSelect(NORNEREN_BallInfo ballInfo)
    {
        // On the first selection there is no previous icon to clear.
        if (m_curSelectBallSkin != null)
        {
            m_curSelectBallSkin.SetNotSelect();
        }
        m_curSelectBallSkin = ballInfo;
        m_curSelectBallSkin.SetSelect();
    }
}
