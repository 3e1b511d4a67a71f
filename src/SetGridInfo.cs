/*
 * Fills one ranking row's four Text fields from a PlayerRankData. The children named Rank, Name,
 * Score and OtherScore are found the first time SetInfo runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetGridInfo : MonoBehaviour
{
    public Text Rank;
    public Text Name;
    public Text Score;
    public Text AddScore;


    /// <summary>
    /// Set after the first lookup so later SetInfo calls reuse the found components.
    /// </summary>
    private bool init;

    private void Init()
    {
        if (init) return;

        Rank = transform.Find("Rank").GetComponent<Text>();
        Name = transform.Find("Name").GetComponent<Text>();
        Score = transform.Find("Score").GetComponent<Text>();
        AddScore = transform.Find("OtherScore").GetComponent<Text>();
        init = true;
    }

    public void SetInfo(PlayerRankData playerRankData)
    {
        Init();
        // Appending string.Empty turns each value into text. For example, rankID 2 shows "2", and
        // a null playerName shows as empty.
        Rank.text = playerRankData.rankID + string.Empty;
        Name.text = playerRankData.playerName + string.Empty;
        Score.text = playerRankData.levelScore + string.Empty;
        AddScore.text = playerRankData.levelAdd + string.Empty;
    }
}
