/*
 * Shows the weekly ranking in a recycling grid, along with the player's own name, rank and score.
 * Awake and each OnEnable read WeekRankInfo from KXPS_DataManager and size the grid to its count,
 * or to 0 when it is null. The grid's delegate, UpdateChildrenCallback, fills one row from
 * weekRankInfos by index. The player's own line is read from GameRank for the current mode_id on
 * each OnEnable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using welvabex;
public class KXPS_RankPanel : MonoBehaviour
{
    public Button CloseBtn;
    public Transform grids;
    public Text txtMyName, txtMyRank, txtMyScore;
    /// <summary>
    /// Shared by the grid sizing and the row callback, so both work from the same list.
    /// </summary>
    private List<RankItem> weekRankInfos;
    private KXPS_InfinityGridLayoutGroupRank infinityGridLayoutGroupRank;
    private int amount;
    void Awake()
    {
        // The list is taken again in OnEnable, so rankings fetched later show when the panel reopens.
        weekRankInfos = KXPS_DataManager.GetInstance().WeekRankInfo;
        print(weekRankInfos);
        if (weekRankInfos!=null)
        {
            amount = weekRankInfos.Count;
        }
        else
        {
            amount = 0;
        }
        infinityGridLayoutGroupRank = grids.GetComponent<KXPS_InfinityGridLayoutGroupRank>();
        infinityGridLayoutGroupRank.SetAmount(amount);
        infinityGridLayoutGroupRank.updateChildrenCallback = new KXPS_InfinityGridLayoutGroupRank.UpdateChildrenCallbackDelegateRank(UpdateChildrenCallback);
    }
    void OnEnable()
    {
        weekRankInfos = KXPS_DataManager.GetInstance().WeekRankInfo;
        infinityGridLayoutGroupRank.SetAmount(weekRankInfos != null ? weekRankInfos.Count : 0);
        ActiveMyRankInfo();
    }
    void ActiveRankList()
    {
    }
    private  void UpdateChildrenCallback(int index, Transform  item)
    {
        // Rows whose index falls outside the list keep whatever text they showed before.
        if (weekRankInfos!=null&&index < weekRankInfos.Count)
        {
            item.GetChild(2).GetComponent<Text>().text = weekRankInfos[index].userName;
            item.GetChild(4).GetComponent<Text>().text = weekRankInfos[index].score;
            // Indices 0 to 2 put an icon sprite in child 0 and hide child 1. From index 3 on,
            // child 0 is hidden and child 1 shows the entry's rankId.
            if (index == 0)
            {
                print("第一");
                item.GetChild(0).gameObject.SetActive(true);
                item.GetChild(0).GetComponent<Image>().overrideSprite = GetImage("diyi");
                item.GetChild(1).gameObject.SetActive(false);
            }
            else if (index == 1)
            {
                item.GetChild(0).gameObject.SetActive(true);
                item.GetChild(0).GetComponent<Image>().overrideSprite = GetImage("dier");
                item.GetChild(1).gameObject.SetActive(false);
                print("第er");
            }
            else if (index == 2)
            {
                item.GetChild(0).gameObject.SetActive(true);
                item.GetChild(0).GetComponent<Image>().overrideSprite = GetImage("disan");
                item.GetChild(1).gameObject.SetActive(false);
                print("第3");
            }
            else
            {
                item.GetChild(0).gameObject.SetActive(false);
                item.GetChild(1).gameObject.SetActive(true);
                item.GetChild(1).GetChild(0).GetComponent<Text>().text = weekRankInfos[index].rankId + "";
            }

        }


    }
    void ActiveMyRankInfo()
    {
        UserInfo userInfo = GameRank.getSelfInfo(KXPS_DataManager.GetInstance().mode_id);
        txtMyName.text = userInfo.userName;
        // Only ranks 1 to 100 are shown as numbers. Example: 57 shows "57", while 0 or 150 show
        // "...". getSelfRankId is called again for each use.
        if (GameRank.getSelfRankId(KXPS_DataManager.GetInstance().mode_id, "all") <= 100&& GameRank.getSelfRankId(KXPS_DataManager.GetInstance().mode_id, "all")>0)
        {
            txtMyRank.text = GameRank.getSelfRankId(KXPS_DataManager.GetInstance().mode_id, "all") + "";
        }
        else
        {
            txtMyRank.text = "...";
        }
        
        txtMyScore.text = GameRank.getSelfRankScore(KXPS_DataManager.GetInstance().mode_id, "all");
    }
    private Sprite GetImage(string path)
    {
        // Loads from Resources under KXPS/Prefabs/UI/UIIcon; a missing name gives a null sprite.
        return Resources.Load<Sprite>("KXPS/Prefabs/UI/UIIcon/"+path);
    }
    void Start()
    {
        // Added once in Start; opening and closing only toggle the object.
        CloseBtn.onClick.AddListener(CloseRankPanel);
    }
    void Update()
    {
      
    }
    public void CloseRankPanel()
    {
        gameObject.SetActive(false);
    }

    public void OpenRankPanel()
    {
        gameObject.SetActive(true);
    }
}
