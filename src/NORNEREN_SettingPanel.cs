/*
 * Settings panel for name, sex, and music and sound volume. Initialize finds the controls, loads
 * slider values from PlayerPrefs, and wires submit and the two toggles. Start then fills the name
 * and sex from the stored user info, or from a random guest name when there is none. Submit
 * rejects an empty or flagged name, sends a UserInfo, and only then saves both slider values.
 * Close hides the panel.
 */
using UnityEngine;
using System;
using welvabex;

/// <summary>
/// 设置
/// </summary>
public class NORNEREN_SettingPanel : NORNEREN_UITweenPosPanel
{
    private UIButton m_CloseBtn;
    private UIButton m_SubmitBtn;
    private UIInput m_Input;
    private UIToggle m_man;
    private GameObject m_manSprite;
    private UIToggle m_woman;
    private GameObject m_womanSprite;
    private UISlider m_yy;
    private UISlider m_yx;

    private UserInfo m_GameUserInfo;

    #region 生命周期函数
    public override void Start()
    {
        base.Start();


        // Uses fields set in Initialize, so that must already have run.
        m_GameUserInfo = GameRank.getSelfInfo(NORNEREN_AppStart.norneren);
        if (m_GameUserInfo != null)
        {
            m_Input.value = m_GameUserInfo.userName;
            // Sex 0 is shown as man and anything else as woman, matching the 0/1 that submit
            // sends.
            if (m_GameUserInfo.sex == 0)
            {
                m_man.value = true;
                m_woman.value = false;
            }
            else
            {
                m_man.value = false;
                m_woman.value = true;
            }
        }
        else
        {
            // Int Range excludes the maximum, giving a four-digit guest number from 1000 to 9999.
            // The name is stored only if the player submits it.
            m_Input.value = "游客" + UnityEngine.Random.Range(1000, 10000).ToString();
        }
    }

    /// <summary>
    /// 初始化方法
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        m_CloseBtn = transform.Find("closeBtn").GetComponent<UIButton>();
        m_SubmitBtn = transform.Find("SureBtn").GetComponent<UIButton>();
        m_Input = transform.Find("nameInput").GetComponent<UIInput>();
        m_man = transform.Find("SexSelect/man").GetComponent<UIToggle>();
        m_woman = transform.Find("SexSelect/woman").GetComponent<UIToggle>();
        m_yy = transform.Find("MusicSlider/bg").GetComponent<UISlider>();
        m_yx = transform.Find("SoundSlider/bg").GetComponent<UISlider>();
        m_manSprite = transform.Find("photo/man").gameObject;
        m_womanSprite = transform.Find("photo/woman").gameObject;
        // GetFloat returns 0 when the key has never been saved, so a first launch starts both
        // sliders at 0.
        m_yy.value = PlayerPrefs.GetFloat(NORNEREN_AppStart.YY);
        m_yx.value = PlayerPrefs.GetFloat(NORNEREN_AppStart.YX);

        m_SubmitBtn.onClick.Add(new EventDelegate(delegate () {
            // Trim is used only for the empty test. The untrimmed text is checked and sent.
            if (m_Input.value.Trim() != string.Empty)
            {
                if (LyGames.isBadWord(m_Input.value))
                {
                    LyGames.showToast("名字中含有敏感字，请重新输入");
                    m_Input.value = null;
                    return;
                }
                //用户基本信息
                UserInfo userInfo = new UserInfo()
                {
                    userName = m_Input.value,
                    sex = m_man.value ? 0 : 1,
                    headImgUrl = m_man.value ? "0" : "1"
                };
                //昵称更换
                GameRank.submitUserInfo(NORNEREN_AppStart.norneren, userInfo,
                    delegate (int retcode) {
                        // 0 logs and shows a toast, 1 logs a failure, and any other code logs a
                        // network error. Only success is shown to the player.
                        if (retcode == 0)
                        {
                            Debug.Log("提交成功");
                            LyGames.showToast("提交成功");
                        }
                        else if (retcode == 1)
                        {
                            Debug.Log("提交失败");
                        }
                        else
                        {
                            Debug.Log("网络错误");
                        }
                    });

                //存储音乐音效大小
                PlayerPrefs.SetFloat(NORNEREN_AppStart.YY, m_yy.value);
                // Volumes are saved as soon as the request is sent, without waiting for its
                // result. An empty or rejected name saves nothing.
                PlayerPrefs.SetFloat(NORNEREN_AppStart.YX, m_yx.value);
            }
            else
            {
                LyGames.showToast("输入名字为空，请重新输入");
            }
            
            
        }));

        m_man.onChange.Add(new EventDelegate(OnManToggle));

        m_woman.onChange.Add(new EventDelegate(OnWoManToggle));

    }

    private void OnManToggle() {
        // Only the toggle that turns on swaps the photo sprites. Its off event does nothing.
        if (m_man.value) {
            m_womanSprite.SetActive(false);
            m_manSprite.SetActive(true);
        }
    }

    private void OnWoManToggle() {
        if (m_woman.value) {
            m_womanSprite.SetActive(true);
            m_manSprite.SetActive(false);
        }
    }

    /// <summary>
    /// 注册事件方法
    /// </summary>
    public override void RegistEvent()
    {
        base.RegistEvent();
        m_CloseBtn.onClick.Add(new EventDelegate(delegate ()
        {
            HideSelf();
            NORNEREN_EventCenter.Broadcast(EGameEvent.UIMAIN_TAB_NOSELECT);
        }));
    }
    #endregion
}
