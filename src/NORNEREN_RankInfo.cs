/*
 * Builds the weekly leaderboard panel for one of two modes, together with the player's own row.
 * Start picks the rank id from the mode, fetches the list and clones a template row up to fifteen
 * times under the grid. It then gives the NGUI wrap content an item callback and a negative index
 * range, so recycled rows map onto list entries. Show refreshes only the own row, using the same
 * lookups.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class NORNEREN_RankInfo : MonoBehaviour {
    public enum ModeID
    {
        gundong,
        tiaodong
    }

    public GameObject m_inst;
    public GameObject m_self;

    public ModeID m_modeid;
    public string modeID;

    /// <summary>
    /// Start replaces this with the fetched list, and OnUpdateItem reads it by absolute index.
    /// </summary>
    private List<welvabex.RankItem> m_rankItemList = new List<welvabex.RankItem>();

    public UIWrapContent m_UIWrapContent;

    private void Awake()
    {
    }
    private void Start()
    {
        if(m_modeid == ModeID.gundong)
        {
            modeID = NORNEREN_AppStart.norneren_gdqq;
        }
        else
        {
            modeID = NORNEREN_AppStart.norneren_lxty;
        }
        m_self = transform.Find("Self").gameObject;
        m_rankItemList = welvabex.GameRank.getRankInfo(modeID, "week");


        // The wrap content stays off while rows and the callback are set up, and is enabled at the
        // end.
        m_UIWrapContent.enabled = false;
        if (m_rankItemList != null)
        {
            m_inst = transform.Find("Tab/Ins").gameObject;
            UIGrid grid = transform.GetComponentInChildren<UIGrid>();
            // At most fifteen rows are created; the wrap content recycles them for longer lists.
            int count = m_rankItemList.Count > 15 ? 15 : m_rankItemList.Count;

            for (int i = 0; i < count; i++)
            {
                GameObject row = GameObject.Instantiate(m_inst, grid.transform);
                row.name = i.ToString();
                row.SetActive(true);
            }

            if (m_UIWrapContent.onInitializeItem == null)
            {
                m_UIWrapContent.onInitializeItem = OnUpdateItem;
            }

            // Indices run from minIndex up to 0, so 20 entries give -19 to 0, which OnUpdateItem
            // turns into entries 0 to 19.
            if (m_rankItemList.Count > 1)
            {
                m_UIWrapContent.minIndex = -(m_rankItemList.Count - 1);
                m_UIWrapContent.maxIndex = 0;
            }
            else
            {
                m_UIWrapContent.minIndex = -(m_rankItemList.Count - 1);
                m_UIWrapContent.maxIndex = -1;
            }

            m_UIWrapContent.enabled = true;
        }
        else
        {
            Debug.LogError(m_modeid.ToString() + "  获取排行榜数据为空！");
        }

        int selfRankId = welvabex.GameRank.getSelfRankId(modeID, "week");
        string selfRankScore = welvabex.GameRank.getSelfRankScore(modeID, "week");
        welvabex.UserInfo  userInfo = welvabex.GameRank.getSelfInfo(NORNEREN_AppStart.norneren);


        // A rank id of -1 marks a player who is not on the list; that row shows the fixed label
        // instead of a number.
        if (selfRankId != -1)
        {
            m_self.GetComponent<NORNEREN_RanjLineInfo>().SetInfo(new welvabex.RankItem() { rankId = selfRankId,userName = userInfo.userName,score = selfRankScore,headImgUrl = userInfo.headImgUrl});
        }
        else
        {
            m_self.GetComponent<NORNEREN_RanjLineInfo>().SetInfo(new welvabex.RankItem() { rankId = selfRankId, userName = userInfo.userName, score = selfRankScore, headImgUrl = userInfo.headImgUrl }, "未上榜");
        }
    }

    /// <summary>
    /// Recomputes the mode's rank id and rebuilds only the own row; the list rows keep what Start
    /// loaded.
    /// </summary>
    public void Show()
    {
        if (m_modeid == ModeID.gundong)
        {
            modeID = NORNEREN_AppStart.norneren_gdqq;
        }
        else
        {
            modeID = NORNEREN_AppStart.norneren_lxty;
        }
        m_self = transform.Find("Self").gameObject;

        int selfRankId = welvabex.GameRank.getSelfRankId(modeID, "week");
        string selfRankScore = welvabex.GameRank.getSelfRankScore(modeID, "week");
        welvabex.UserInfo userInfo = welvabex.GameRank.getSelfInfo(NORNEREN_AppStart.norneren);

        if (selfRankId != -1)
        {
            m_self.GetComponent<NORNEREN_RanjLineInfo>().SetInfo(new welvabex.RankItem() { rankId = selfRankId, userName = userInfo.userName, score = selfRankScore, headImgUrl = userInfo.headImgUrl });
        }
        else
        {
            m_self.GetComponent<NORNEREN_RanjLineInfo>().SetInfo(new welvabex.RankItem() { rankId = selfRankId, userName = userInfo.userName, score = selfRankScore, headImgUrl = userInfo.headImgUrl }, "未上榜");
        }
    }

    public void OnUpdateItem(GameObject go, int index, int realIndex)
    {
        // realIndex is zero or negative within the range set in Start, so Abs gives the position
        // in the list.
        go.GetComponent<NORNEREN_RanjLineInfo>().SetInfo(m_rankItemList[Mathf.Abs(realIndex)]);

    }
}
