/*
 * Daily sign-in panel over a seven-day streak kept by GameSign. Start finds its widgets,
 * SetSignInfo draws the day cells and the double-reward toggle, and ShowIfSignDue hides the panel
 * when no sign-in is due. Signing goes through BtnSginInClick, which may first show a rewarded ad,
 * then SignIn, whose callback marks the day, adds that day's reward of goods 1001 from DataSetter,
 * and starts SignTX to play an effect, refresh the count and close the panel.
 */
using System.Collections;
using System.Collections.Generic;
using welvabex;
using UnityEngine;
using UnityEngine.UI;
using WFramework;
using WFramework.Managers;
using WFramework.Tools;

public class SignInPanelCol : MonoBehaviour {

    private Button btnSignInClose;
    private Button btnSginInDay;
    private Transform signInDays;

    private GameObject imgSignRedPot;
    private GameObject imgSignMask;
    //显示付费钻石总数
    private Text txtGPDiamondCount;


    /// <summary>
    /// Set in the Inspector; when on, signing waits for a rewarded ad and doubles the reward.
    /// </summary>
    public Toggle signDoubleToggle;
  
    void Start()
    {
        // Found with GameObject.Find, so each must be active when Start runs.
        btnSignInClose = GameObject.Find("btnSignInClose").GetComponent<Button>();
        btnSginInDay = GameObject.Find("btnSginInDay").GetComponent<Button>();    
        signInDays = GameObject.Find("SignInDay").transform;
        imgSignRedPot = GameObject.Find("imgSignRedPot");
        txtGPDiamondCount = GameObject.Find("txtGPDiamondCount").GetComponent<Text>();
        imgSignMask = GameObject.Find("imgSignMask");
        // Must run before ShowIfSignDue, which can deactivate this panel when no sign-in is due.
        SetSignInfo();
        ShowIfSignDue();

        btnSignInClose.onClick.AddListener(BtnSignInCloseClick);
        btnSginInDay.onClick.AddListener(BtnSginInClick);



        // Hidden until SignTX shows it during the effect.
        imgSignMask.SetActive(false);

    }



    private void SetSignInfo()
    {

        // Shown and on only while the ad is ready, so without an ad the single reward is used.
        if (LyAds.isAdReady("sign_double"))
        {
            signDoubleToggle.gameObject.SetActive(true);
            signDoubleToggle.isOn = true;
        }
        else
        {
            signDoubleToggle.gameObject.SetActive(false);
            signDoubleToggle.isOn = false;
        }
        int intervalDay = GameSign.getLastAndCurrentIntervalSignDay(Tools.mode_id);
        // A gap of more than one day breaks the streak: 2 resets the count, 1 keeps it.
        if (intervalDay > 1)
        {
            GameSign.resetSignNum(Tools.mode_id);
        }
        int signday = GameSign.getSignNum(Tools.mode_id); //已签天数
        // After a finished seven-day streak with a new sign-in due, the count starts over at day one.
        if (GameSign.isNeedSign(Tools.mode_id) && signday == 7)
        {
            GameSign.resetSignNum(Tools.mode_id);
            signday = 0;
        }

        // Each of the seven cells under SignInDay has a reward text as child 0 and a done marker
        // as child 1. With signday 3, cells 0 to 2 show done, cell 3 today and cells 4 to 6 later.
        for (int i = 0; i < 7; i++)
        {
            Transform day = signInDays.GetChild(i);
            Text dayDiamondNum = day.GetChild(0).GetComponent<Text>();
            Debug.Log( WSingleton<DataSetter>.Instance.signInDiamondRewards[i]);
            // signInDiamondRewards needs at least seven entries, one per cell.
            dayDiamondNum.text = string.Empty+WSingleton<DataSetter>.Instance.signInDiamondRewards[i];
            if (i < signday)//已签到
            {
                day.GetComponent<Image>().sprite = Resources.Load("SWJM/Icons/sign_done", typeof(Sprite)) as Sprite; ;
                day.GetChild(0).gameObject.SetActive(false);
                day.GetChild(1).gameObject.SetActive(true);
              
            }
            else if (i > signday)//未签到 
            {
                day.GetComponent<Image>().sprite = Resources.Load("SWJM/Icons/sign_after", typeof(Sprite)) as Sprite; ;
                day.GetChild(0).gameObject.SetActive(true);
                day.GetChild(1).gameObject.SetActive(false);
   
            }
            else //今天当签到
            {
                day.GetComponent<Image>().sprite = Resources.Load("SWJM/Icons/sign_today", typeof(Sprite)) as Sprite; ;
                day.GetChild(0).gameObject.SetActive(true);
                day.GetChild(1).gameObject.SetActive(false);
            
            }
        }

     

    }

    //签到红点控制
    private void ShowIfSignDue()
    {
        if (GameSign.isNeedSign(Tools.mode_id))
        {
            btnSginInDay.interactable = true;
            gameObject.SetActive(true);
        }
        else
        {
            btnSginInDay.interactable = false;
            gameObject.SetActive(false);
        }
    }
    void BtnSignInCloseClick()
    {
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
        gameObject.SetActive(false);
    }

    void BtnSginInClick()
    {
        // If the ad fails or closes without reward, nothing is signed and the button stays usable.
        if (signDoubleToggle.isOn)
        {
            OpenAdResultCallback adCallback = (isSucces) =>
            {
                if (!isSucces)
                {
                    LyGames.showToast("暂无视频广告，请稍后再试");
                }
            };

            OnAdClosedCallback onClosedCallback = (isReward) =>
            {
                if (isReward)
                {
                    SignIn(2);
                }
            };
            LyAds.openAd("sign_double", adCallback, onClosedCallback);
        }
        else
        {
            SignIn(1);
        }




    }
    void SignIn(int rewardMultiplier)
    {
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());

        // Only retCode 0 and -1 are handled; any other code does nothing.
        GameSign.sign(Tools.mode_id, (retCode) =>
      {
          Debug.Log(retCode);
          if (retCode == 0)
          {
              imgSignRedPot.SetActive(false);
              btnSginInDay.interactable = false;
              // Read after signing, so signday - 1 is the cell just signed; with a count of 3,
              // cell 2 turns done and cell 3 becomes today.
              int signday = GameSign.getSignNum(Tools.mode_id); //已签天数
              signInDays.GetChild(signday - 1).GetComponent<Image>().sprite = Resources.Load("SWJM/Icons/sign_done", typeof(Sprite)) as Sprite;
              signInDays.GetChild(signday - 1).GetChild(0).gameObject.SetActive(false);
              signInDays.GetChild(signday - 1).GetChild(1).gameObject.SetActive(true);
              // On the seventh day there is no next cell to mark.
              if (signday < 7)
              {
                  signInDays.GetChild(signday).GetComponent<Image>().sprite = Resources.Load("SWJM/Icons/sign_today", typeof(Sprite)) as Sprite; ;

              }

              // The diamonds are added at once, so the reward is kept if the effect below is cut
              // short; day 3 with doubling gives 2 × reward[2].
              GameRank.addSelfGoods(Tools.mode_id, 1001, rewardMultiplier * WSingleton<DataSetter>.Instance.signInDiamondRewards[signday - 1]);
              StartCoroutine(SignTX());

              print(GameSign.isNeedSign(Tools.mode_id));
          }
          else if (retCode == -1)
          {
              LyGames.showToast("网络错误");
          }
      });
    }
    IEnumerator SignTX()
    {
        GameObject effectPrefab = Resources.Load("SWJM/Particales/brick world_eff/qandao", typeof(Object)) as GameObject;
        imgSignMask.SetActive(true);
        GameObject effect = GameObject.Instantiate(effectPrefab);
        // Only at 1080 by 2160 is the effect moved; other sizes keep the prefab's position.
        if (Screen.width == 1080 && Screen.height == 2160)
        {
            effect.transform.position = new Vector3(0.046f, 1.058f, 89.985f);
        }

        // The effect outlives the two-second wait by half a second, so it is still playing when
        // the panel is hidden.
        Destroy(effect, 2.5f);
        yield return new WaitForSeconds(2);
        // The count shown is updated after the two-second effect.



        txtGPDiamondCount.text = GameRank.getSelfGoods(Tools.mode_id, 1001) + string.Empty;
        imgSignMask.SetActive(false);
        gameObject.SetActive(false);
        yield return null;

    }

}
