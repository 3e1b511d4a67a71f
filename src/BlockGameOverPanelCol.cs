/*
 * Game-over panel for the block game: shows the run's score, raises and saves the best score when
 * beaten, and fills a weekly rank list. Start finds its texts and buttons by scene object name, so
 * those objects must exist with these names. Rank rows come from GlobalManager's
 * dataManager.WeekRankInfo; the GlobalManager is cached in OnEnable, which runs before Start. With
 * no rank data only the local player is shown in row 0. Each button plays a click sound and loads
 * either the BuildingBlock scene or the main scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using WFramework;
using WFramework.Managers;
using LY.EMBED.UI;
using QF.Example;
using WFramework.Modules;

public class BlockGameOverPanelCol : MonoBehaviour {
    Text txtCurrentScore;
    Text txtHigHestScore;
    Button btnReplay;
    Button btnBack;
    Button btnClose;
    Data data;
    /// <summary>
    /// Rows are filled from the top; the ranked loop fills at most three and FillEmptyRankList
    /// clears rows after the data.
    /// </summary>
    public GameObject[] rankRowItems;
    GlobalManager globalManager;
    /// <summary>
    /// Only indexes 0 and 1 are chosen; an avatar id above 1 falls back to 0.
    /// </summary>
    public Sprite[] avatarSprites;

    /// <summary>
    /// Start reads globalManager through InitializeRankRow, so it must be set here first.
    /// </summary>
    private void OnEnable() {
        if (globalManager == null) {
            globalManager = GlobalManager.Instance;
        }
    }

    void Start() {

        data = DataManager.Instance.GameData;
        txtCurrentScore = GameObject.Find("txtCurrentScore").GetComponent<Text>();
        txtHigHestScore = GameObject.Find("txtHigHestScore").GetComponent<Text>();
        btnReplay = GameObject.Find("btnReplay").GetComponent<Button>();
        btnBack = GameObject.Find("btnBack").GetComponent<Button>();
        btnClose = GameObject.Find("btnClose").GetComponent<Button>();
        btnReplay.onClick.AddListener(BtnRePlayClick);
        btnBack.onClick.AddListener(BtnBackClick);
        btnClose.onClick.AddListener(BtnCloseClick);


        txtCurrentScore.text = BuildingBlockGameCol.score + string.Empty;
        // Example: score 120 with maxScore 100 stores 120 and writes the save file; a score equal
        // to the best changes nothing and does not save.
        if (BuildingBlockGameCol.score > data.maxScore) {
            data.maxScore = (int)BuildingBlockGameCol.score;
            DataManager.SaveByJson();
        }
        txtHigHestScore.text = string.Format("历史最高分 {0}",data.maxScore);

        // Week rank.
        InitializeRankRow();
    }

    void InitializeRankRow() {
        List<welvabex.RankItem> weekRank = globalManager.dataManager.WeekRankInfo;
        // Null or empty data: row 0 shows the local player and rows from 1 on are cleared.
        if (weekRank == null || weekRank.Count == 0) {
            CreateOfflineUserRankItem();
            FillEmptyRankList(1);

            Debug.Log("No week rank infos from BackEnd! Won't show actual rank info.");
            return;
        }

        for (int i = 0; i < weekRank.Count; i++) {

            print(weekRank[i].userName);
            print(weekRank[i].score);
            
            // Stops after index 2, so with five entries only rows 0 to 2 receive data.
            if (i > 2) {
                break;
            }
            
            rankRowItems[i].name = "RankItem" + i;

            RankListItem rankRow = rankRowItems[i].GetComponent<RankListItem>();
            // Shows the rankId given by the data rather than the loop position.
            int currentRank = weekRank[i].rankId;
            rankRow.SetNumRank(currentRank.ToString());
            rankRow.EnableNumRank(true);

            int avatarID = 0;
            // A value that does not parse leaves avatarID at 0 through the empty catch.
            try {
                avatarID = int.Parse(weekRank[i].headImgUrl);
                if (avatarID > 1) {
                    avatarID = 0;
                }
            } catch {

            }

            rankRow.SetUserAvatar(avatarSprites[avatarID]);
            rankRow.SetUserName(weekRank[i].userName);
            rankRow.SetScore(weekRank[i].score);
        }

        // Example: two entries and five rows clears rows 2 to 4.
        if (weekRank.Count < rankRowItems.Length) {
            FillEmptyRankList(weekRank.Count);
        }
    }

    /// <summary>
    /// Clears every row from startItemIndex to the end and renames them counting from zero; start 1
    /// with five rows gives RankItem_Empty0 to RankItem_Empty3 on rows 1 to 4.
    /// </summary>
    private void FillEmptyRankList(int startItemIndex) {
        for (int i = startItemIndex; i < rankRowItems.Length; i++) {
            rankRowItems[i].name = "RankItem_Empty" + (i - startItemIndex);
            RankListItem rankRow = rankRowItems[i].GetComponent<RankListItem>();
            rankRow.DisableAllInfo();
        }
    }

    /// <summary>
    /// As in the ranked rows, a headImgUrl that is not a number, or a value above 1, shows avatar 0.
    /// </summary>
    private void CreateOfflineUserRankItem() {
        RankListItem rankRow = rankRowItems[0].GetComponent<RankListItem>();
        rankRow.SetNumRank("1");
        int avatarID;
        // On parse failure TryParse sets avatarID to 0.
        int.TryParse(DataManager.Instance.UserInfo.headImgUrl, out avatarID);
        rankRow.SetUserAvatar(avatarSprites[avatarID > 1 ? 0 : avatarID]);
        rankRow.SetUserName(DataManager.Instance.UserInfo.userName);
        // Start has already raised maxScore to this run's score if it was higher, so the row shows
        // the current best.
        rankRow.SetScore(data.maxScore.ToString());
    }

    /// <summary>
    /// Replay reloads the block game scene; Back and Close both go to the main scene.
    /// </summary>
    void BtnRePlayClick() {
        SoundManager.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene("BuildingBlock");
    }
    void BtnBackClick() {
        SoundManager.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene("SWJMMainScence");
    }
    void BtnCloseClick() {
        SoundManager.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
        SceneManager.LoadScene("SWJMMainScence");
        Resources.UnloadUnusedAssets();
    }
}
