/*
 * Shows one leaderboard row. Awake finds the row's labels and icons once. SetMyItem fills in the
 * 1-based rank, name and score and picks an icon, and Init shows a placeholder row with score 0
 * and the male icon.
 */
using UnityEngine;
public class NORNEREN_RankItem : MonoBehaviour
{
    private UILabel index_t;

    private UILabel nickName_t;

    private UILabel score_t;

    private UISprite icon_sprite;

    private GameObject manSprite;

    private GameObject womanSprite;

    private Transform myTransform;

    private void Awake()
    {
        this.myTransform = base.transform;
        this.index_t = this.myTransform.Find("index").GetComponent<UILabel>();
        this.nickName_t = this.myTransform.Find("nickName").GetComponent<UILabel>();
        this.score_t = this.myTransform.Find("score").GetComponent<UILabel>();
        this.manSprite = this.myTransform.Find("icon/icon_m").gameObject;
        this.womanSprite = this.myTransform.Find("icon/icon_w").gameObject;
    }

    public void SetMyItem(welvabex.RankItem _info, int _index)
    {
        this.index_t.text = (_index + 1).ToString();
        this.nickName_t.text = _info.userName;
        this.score_t.text = _info.score;
        // headImgUrl equal to "0" shows the male icon, and any other value shows the female one,
        // so exactly one of them is active.
        this.manSprite.SetActive(_info.headImgUrl == "0");
        this.womanSprite.SetActive(_info.headImgUrl != "0");
    }

    public void Init(int _index)
    {
        this.index_t.text = (_index + 1).ToString();
        this.score_t.text = "0";
        this.manSprite.SetActive(true);
        this.womanSprite.SetActive(false);
    }
}
