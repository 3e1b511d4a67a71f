/*
 * Fills one leaderboard row from a RankItem: a medal image for ranks 1 to 3 and a number
 * otherwise, plus the score, the name and a man or woman picture. Child widgets are looked up
 * once, on the first SetInfo call.
 */
using welvabex;
using BlackHole.Global;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class SetRankInfo : MonoBehaviour
{
    /// <summary>
    /// Set by Init so the child lookups run only once per row.
    /// </summary>
    bool init = false;
    public Image first;
    public Image second;
    public Image third;
    public Text list;
    public Text cord;
    public Text Name;
    public Image Man;
    public Image Woman;
    
    /// <summary>
    /// Hides the medals and the rank text; SetInfo then enables the one that fits the rank.
    /// </summary>
    private void Init()
    {
        this.first  = transform.Find("first").GetComponent<Image>();
        this.first.enabled = false;
        this.second = transform.Find("second").GetComponent<Image>();
        this.second.enabled = false;
        this.third  = transform.Find("third").GetComponent<Image>();
        this.third.enabled = false;
        this.list   = transform.Find("list").GetComponent<Text>();
        this.list.enabled = false;
        this.cord   = transform.Find("cord").GetComponent<Text>();
        this.Name   = transform.Find("name").GetComponent<Text>();
        Man         = transform.Find("photo-case/photo-size/man").GetComponent<Image>();
        Woman       = transform.Find("photo-case/photo-size/woman").GetComponent<Image>();
        init        = true;
    }

    /// <summary>
    /// A reused row is reset first, so no medal, number or photo stays from an earlier SetInfo.
    /// </summary>
    public void SetInfo(RankItem gameRankUserInfo)
    {
        if (!init)
        {
            Init();
        }
        this.first.enabled  = false;
        this.second.enabled = false;
        this.third.enabled  = false;
        this.list.enabled   = false;
       
        // rankId -1 shows the fixed not-ranked text. Ranks 4 and above show as plain digits, and
        // so do 0 and other negative values.
        if (gameRankUserInfo.rankId == -1)
        {
            this.list.enabled = true;
            this.list.text = "未上榜";
        }

        else if (gameRankUserInfo.rankId == 1)
        {
            this.first.enabled = true;
            
        }

        else if (gameRankUserInfo.rankId == 2)
        {
            this.second.enabled = true;
            
        }
        
        
        else if (gameRankUserInfo.rankId == 3)
        {
            this.third.enabled = true;
            
        }
        else
        {
            this.list.enabled = true;
            this.list.text = gameRankUserInfo.rankId.ToString();
        }

        this.cord.text = gameRankUserInfo.score;
        this.Name.text = gameRankUserInfo.userName;
            
        // headImgUrl is compared after Trim, so " 1 " also selects the man picture; any other
        // value, including empty, selects the woman picture. A null headImgUrl makes Trim throw.
        if (gameRankUserInfo.headImgUrl.Trim() == "1")
        {
            Man.gameObject.SetActive(true);
            Woman.gameObject.SetActive(false);
        }
        else
        {
            Man.gameObject.SetActive(false);
            Woman.gameObject.SetActive(true);
        }
        
    }
}
