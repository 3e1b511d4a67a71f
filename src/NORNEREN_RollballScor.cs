/*
 * End-of-run score panel. Show expects args in this order: 0 replay callback, 1 return callback, 3
 * game name, 4 score. It fades the background, finds its labels and three rank rows, and wires the
 * two buttons. When NORNEREN_AppStart.isOpenSkd is true, it also submits the score and fills the
 * rows and best score from the weekly ranking.
 */
using DG.Tweening;
using UnityEngine;
public class NORNEREN_RollballScor : NORNEREN_UIBase
{
    private UIButton ReplayButton;

    private UIButton ReturnButton;

    private UIButton RankingButton;

    private UISprite m_bg;

    private UILabel curScore;

    private UILabel highScore;

    private NORNEREN_RankItem[] ranks;

    private Transform myTransform;

    private string curGameName;

    public override void Initialize()
    {
        this.m_bg = base.transform.Find("bg").GetComponent<UISprite>();
    }

    public override void RegistEvent()
    {
    }

    public override void Show(bool isResident, ShowCB showCB, params object[] args)
    {
        Debug.Log(args[0].ToString());
        try
        {
            // The fade runs only with a non-empty game name at args[3]. Alpha goes from 0.1 to 0.8
            // over 1 s on white, and any error here is ignored.
            if (args.Length >= 4)
            {
                if (!string.IsNullOrEmpty(args[3] as string))
                {
                    DOTween.To(() =>
                    {
                        return 0.1f;
                    }, delegate (float value)
                    {
                        this.m_bg.color = new Color(255f / 255f, 255f / 255f, 255f / 255f, value);
                    }, 0.8f, 1f);
                }
            }
        }
        catch
        { }
        // Children are looked up on every Show, not in Initialize.
        this.myTransform = base.transform;
        this.curScore = this.myTransform.Find("ScoreSprite/curScore").GetComponent<UILabel>();
        this.highScore = this.myTransform.Find("highScore").GetComponent<UILabel>();
        this.ranks = new NORNEREN_RankItem[3];
        for (int i = 0; i < 3; i++)
        {
            this.ranks[i] = this.myTransform.Find(string.Format("Rankback/rankItem ({0})", i)).GetComponent<NORNEREN_RankItem>();
            // Rows start as placeholders, so missing ranking data still shows ranks 1–3 with score
            // 0.
            this.ranks[i].Init(i);
        }
        this.ReplayButton = this.myTransform.Find("ReplayButton").GetComponent<UIButton>();
        this.ReturnButton = this.myTransform.Find("ReturnButton").GetComponent<UIButton>();
        base.Show(isResident, showCB, args);
        // Listeners are cleared before adding, so showing the panel again does not stack
        // callbacks.
        this.ReplayButton.onClick.Clear();
        // These casts throw if args[0] or args[1] is not an EventDelegate.Callback.
        this.ReplayButton.onClick.Add(new EventDelegate((EventDelegate.Callback)args[0]));
        this.ReturnButton.onClick.Clear();
        this.ReturnButton.onClick.Add(new EventDelegate((EventDelegate.Callback)args[1]));
        this.curGameName = args[3].ToString();
        if (NORNEREN_AppStart.isOpenSkd)
        {
            welvabex.GameRank.submitRankScore(this.curGameName, args[4].ToString(), new welvabex.GameRank.SubmitRankScoreCallback(this.SubmitScoreResult));
            System.Collections.Generic.List<welvabex.RankItem> list = welvabex.GameRank.getRankInfo(this.curGameName, "week");
            for (int j = 0; j < 3; j++)
            {
                // Stops at the first missing entry. A list of 2 fills rows 0 and 1 and leaves row
                // 2 as a placeholder.
                if (list == null || list.Count == j)
                {
                    UnityEngine.Debug.Log("[RollballScor]获取不到排行数据");
                    break;
                }
                this.SetOneRankItem(list[j], j);
            }
            this.highScore.text = "历史最高分 " + welvabex.GameRank.getSelfInfo(this.curGameName).score_all;
        }
        else
        {
            this.highScore.text = "历史最高分 0";
        }
        this.curScore.text = args[4].ToString();
    }

    private void OnDestroy()
    {
        this.ReplayButton.onClick.Clear();
        this.ReturnButton.onClick.Clear();
    }

    /// <summary>
    /// Only logs: -1 as a network error, any other nonzero code as a failure, and 0 with no
    /// message.
    /// </summary>
    private void SubmitScoreResult(int _result)
    {
        switch (_result)
        {
            case -1:
                Debug.LogWarning("网络错误");
                return;
            case 0:
                return;
            default:
                UnityEngine.Debug.Log("提交失败    " + _result);
                return;
        }
    }

    public override void UnInitialize()
    {
    }

    public override void UnRegistEvent()
    {
    }

    public void SetOneRankItem(welvabex.RankItem _info, int _index)
    {
        // A null entry leaves the placeholder row as it is.
        if (_info == null)
        {
            Debug.Log("[RollballScor]这个对象为空" + _index);
            return;
        }
        this.ranks[_index].SetMyItem(_info, _index);
    }
}
