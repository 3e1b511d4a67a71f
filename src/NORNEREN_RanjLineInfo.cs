/*
 * Fills one leaderboard row from a rank item: a medal object for ranks 1 to 3 or a numeric label
 * otherwise, plus the name, the score and an avatar chosen from the head image field. Child
 * references are looked up by path on the first call if they were not set. An optional text
 * replaces the number label.
 */
using UnityEngine;

public class NORNEREN_RanjLineInfo : MonoBehaviour {

    public GameObject OneRabking;
    public GameObject TwoRabking;
    public GameObject ThreeRabking;
    public GameObject Rabking;

    public UILabel Index;
    public UILabel Name;
    public UILabel Score;

    public GameObject m_man;
    public GameObject m_woman;

    public void SetInfo(welvabex.RankItem rankItem,string text = null)
    {
        // Only OneRabking is checked, so the references are expected to be either all set or all
        // missing.
        if (OneRabking == null)
        {
            OneRabking = transform.Find("OneRabking").gameObject;
            TwoRabking = transform.Find("TwoRabking").gameObject;
            ThreeRabking = transform.Find("ThreeRabking").gameObject;
            Rabking = transform.Find("Rabking").gameObject;
            m_man = transform.Find("headPortrait/man").gameObject;
            m_woman = transform.Find("headPortrait/woman").gameObject;

            Index = Rabking.GetComponent<UILabel>();
            Name = transform.Find("Name").GetComponent<UILabel>();
            Score = transform.Find("Score").GetComponent<UILabel>();
        }

        if(rankItem.rankId == 1)
        {
            OneRabking.SetActive(true);
            TwoRabking.SetActive(false);
            ThreeRabking.SetActive(false);
            Rabking.SetActive(false);
        }
        else if(rankItem.rankId == 2)
        {
            OneRabking.SetActive(false);
            TwoRabking.SetActive(true);
            ThreeRabking.SetActive(false);
            Rabking.SetActive(false);
        }
        else if (rankItem.rankId == 3)
        {
            OneRabking.SetActive(false);
            TwoRabking.SetActive(false);
            ThreeRabking.SetActive(true);
            Rabking.SetActive(false);
        }
        else
        {
            // For example, rankId 7 shows the generic label with "7", and a rankId of -1 also
            // lands here.
            OneRabking.SetActive(false);
            TwoRabking.SetActive(false);
            ThreeRabking.SetActive(false);
            Rabking.SetActive(true);
            Index.text = rankItem.rankId.ToString();
        }

        Name.text = rankItem.userName;

        Score.text = rankItem.score;

        // This is applied after the rank branch, so it replaces the number. It is visible only
        // when the generic label is active, that is, for ranks outside 1 to 3.
        if(text != null)
        {
            Index.text = text;
        }

        // A trimmed value of "0" shows the man avatar; any other value shows the woman avatar.
        if (rankItem.headImgUrl.Trim() == "0")
        {
            m_man.SetActive(true);
            m_woman.SetActive(false);
        }
        else
        {
            m_man.SetActive(false);
            m_woman.SetActive(true);
        }

    }

}
