/*
 * Fills one leaderboard row with a player's name, score and rank number, looking up its three
 * child widgets before each write.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetTimeInfo : MonoBehaviour
{
    public Text Name;
    public Text Cord;
    public GameObject one;

    public bool init = false;

    public void Init()
    {
        // Returns early when the init flag is set; otherwise the children named name, cord and
        // first are looked up again.
        if (init) return;
        Name = transform.Find("name").GetComponent<Text>();
        Cord = transform.Find("cord").GetComponent<Text>();
        one = transform.Find("first").gameObject;
    }

    public void SetInfo(PlayerRankData playerRankInfo)
    {
        Init();
        Name.text = playerRankInfo.playerName;
        Cord.text = playerRankInfo.levelScore;
        // rankID + "" turns the rank into text, e.g. 3 becomes "3"; the "first" child must carry a
        // Text component.
        one.GetComponent<Text>().text = playerRankInfo.rankID + "";
    }

    public void SetMyInfo(PlayerRankData playerRankInfo)
    {
        Init();
        Name.text = playerRankInfo.playerName;
        Cord.text = playerRankInfo.levelScore;
        one.GetComponent<Text>().text = playerRankInfo.rankID + "";
    }

}
