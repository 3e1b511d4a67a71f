/*
 * Runs a tap-to-start countdown before a rush run begins. Show(bool) arms the background button so
 * that the first tap hides the prompt label and starts the CutDown coroutine. Show(bool, ShowCB)
 * skips the tap and counts down at once. While NORNEREN_RushGameControl.inistace.m_stop is set,
 * the countdown pauses its sound and waits. If no callback is stored when it finishes, it starts
 * the game, and on a first play (saved goods flag RushXSYD not 1) it also shows a pulsing control
 * hint for five seconds. If a callback is stored, it hides the panel, calls the callback once and
 * drops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using welvabex;
/// <summary>
/// 点击屏幕开始游戏页面
/// </summary>
public class NORNEREN_ClickToStartGamePanel : NORNEREN_UIBase
{
    private UIButton m_bgBtn;
    private GameObject m_lab;
    private UILabel m_countdown;
    GameObject m_cutdown;
    private AudioClip _cutdownClip;

    /// <summary>
    /// 构造方法
    /// </summary>
    public NORNEREN_ClickToStartGamePanel() { }

    public override void Start()
    {
        base.Start();
    }
    public override void Show(bool isResident)
    {
        base.Show(isResident);
        Debug.Log("no");
        // Clearing first keeps repeated Show calls from stacking handlers, so one tap starts one
        // countdown.
        m_bgBtn.onClick.Clear();
        m_bgBtn.onClick.Add(new EventDelegate(delegate ()
        {
            // The handler removes itself on the first tap, so further taps cannot start a second
            // coroutine while one is running.
            m_bgBtn.onClick.Clear();
            m_lab.SetActive(false);
            StartCoroutine(CutDown());
        }));
    }

    public override void Show(bool isResident, ShowCB showCB)
    {
        base.Show(isResident,showCB);
        Debug.Log("has");
        m_lab.SetActive(false);
        // Clearing the button stops a handler left by an earlier Show(bool) from starting a second
        // countdown alongside this one.
        m_bgBtn.onClick.Clear();
        StartCoroutine(CutDown());
    }


    /// <summary>
    /// 初始化方法
    /// </summary>
    public override void Initialize()
    {
        m_bgBtn = transform.Find("bg").GetComponent<UIButton>();
        m_lab = transform.Find("Label").gameObject;
        m_countdown = transform.Find("CountDown").GetComponent<UILabel>();
    }

    private IEnumerator CutDown()
    {
        int secondsLeft = 3;
        m_countdown.text = secondsLeft.ToString();
        m_countdown.transform.gameObject.SetActive(true);
        _cutdownClip = Resources.Load<AudioClip>("NORNEREN/Music/countdown");
        m_cutdown = Resources.Load("NORNEREN/Prefabs/Road/countdownAudio") as GameObject;
        GameObject countdownAudio = GameObject.Instantiate(m_cutdown);
        countdownAudio.GetComponent<AudioSource>().clip = _cutdownClip;
        countdownAudio.GetComponent<AudioSource>().Play();
        m_countdown.fontSize = 250;
        // secondsLeft shrinks while i grows, so the loop body runs twice: 3 becomes 2 (i=0), then
        // 1 (i=1), and at i=2 the test 2 < 1 fails. The wait after the loop supplies the third
        // second.
        for (int i = 0; i < secondsLeft; i++)
        {
            while (NORNEREN_RushGameControl.inistace.m_stop)
            {
                countdownAudio.GetComponent<AudioSource>().Pause();
                yield return new WaitForEndOfFrame();
            }
            if (!NORNEREN_RushGameControl.inistace.m_stop)
            {
                countdownAudio.GetComponent<AudioSource>().UnPause();
                yield return new WaitForSeconds(1);
                m_countdown.text = (--secondsLeft).ToString();
            }
        }
        // A pause that arrives during the last second is waited out here before the final second
        // and the game start.
        while (NORNEREN_RushGameControl.inistace.m_stop)
        {          
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1);
        Destroy(countdownAudio);
        if (m_showCB == null)
        {
            NORNEREN_RushGameControl.inistace.StartGame();
            NORNEREN_RushGameControl.inistace.m_ready = true;
            // A stored value of 1 means the hint was already shown, so the panel hides as soon as
            // the game starts.
            if (GameRank.getSelfGoods(NORNEREN_AppStart.norneren, GameControl.RushXSYD, 0) == 1)
            {
                m_countdown.gameObject.SetActive(false);
                NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(UINameEnum.ClickToStartGamePanel);
            }
            else
            {
                NORNEREN_RushGameControl.inistace.m_clickState = true;
                m_countdown.text = string.Empty;
                yield return new WaitForSeconds(1);
                // The flag is saved before the hint appears, so later runs take the short branch
                // even if this one is cut off.
                GameRank.setSelfGoods(NORNEREN_AppStart.norneren, GameControl.RushXSYD, 1);
                m_countdown.text = "点击屏幕左右移动来躲避障碍物";
                m_countdown.fontSize = 50;
                // A new ping-pong scale (1 to 1.2) and alpha (1 to 0.2) tween are added to the
                // label for the hint.
                TweenScale scale = m_countdown.gameObject.AddComponent<TweenScale>();
                scale.from = new Vector3(1f, 1f, 1f);
                scale.to = new Vector3(1.2f, 1.2f, 1.2f);
                scale.style = UITweener.Style.PingPong;
                TweenAlpha alpha = m_countdown.gameObject.AddComponent<TweenAlpha>();
                alpha.from = 1f;
                alpha.to = 0.2f;
                alpha.style = UITweener.Style.PingPong;

                yield return new WaitForSeconds(5);
                // Stopping the tweens and restoring color and scale returns the label to its plain
                // look. The next countdown then sets the font size back to 250.
                scale.enabled = false;
                alpha.enabled = false;
                m_countdown.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
                m_countdown.transform.localScale = Vector3.one;
                m_countdown.gameObject.SetActive(false);
                NORNEREN_RushGameControl.inistace.m_clickState = false;
                NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(UINameEnum.ClickToStartGamePanel);
            }
        }
        else
        {
            m_countdown.gameObject.SetActive(false);
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(UINameEnum.ClickToStartGamePanel);
            NORNEREN_RushGameControl.inistace.m_ready = true;
            // The callback is cleared after the call, so a later countdown on this panel takes the
            // start-game branch.
            this.m_showCB();
            this.m_showCB = null;
        }
    }

    /// <summary>
    /// 注册事件方法
    /// </summary>
    public override void RegistEvent()
    {

    }


    /// <summary>
    /// 反初始化方法（释放一些UI控件的引用）
    /// </summary>
    public override void UnInitialize()
    {

    }

    /// <summary>
    /// 反注册事件方法
    /// </summary>
    public override void UnRegistEvent()
    {

    }
}
