/*
 * Offers a revive after the player dies, with a ten-second countdown. If time runs out or the
 * player declines, the battle manager's PlayerDead is called and the window destroys itself.
 * Accepting plays a rewarded ad, and a reward revives the player through HoleDeathCtrl.
 */
using System.Collections;
using BlackHole.Loader;
using BlackHole.Managers;
using welvabex;
using UnityEngine;
using UnityEngine.UI;

public class VideoRevive : UIWindowBase
{
    public Button noReviveBtn;
    public Button voideReviveBtn;
    public Text txtJiShi;
    int time;
    private Transform player;
    public override void OnClose()
    {
        Destroy(gameObject);
    }

    public override void OnInit()
    {
        noReviveBtn.onClick.AddListener(NoReviveClick);
        voideReviveBtn.onClick.AddListener(ReviveClick);
    }

    public override void OnOpen()
    {
        // The coroutine is started by name so StopCoroutine("JiShi") in the handlers can stop it.
        StartCoroutine("JiShi");
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public IEnumerator JiShi()
    {
        time = 10;
        // The label shows 10 first, then drops by one each real-time second;
        // WaitForSecondsRealtime keeps counting even while timeScale is 0.
        txtJiShi.text = time + string.Empty;
        while (time >= 0)
        {
            yield return new WaitForSecondsRealtime(1);
            time--;
            txtJiShi.text = time + string.Empty;
            if (time == 0)
            {
                StopCoroutine("JiShi");
                SceneLoader.Instance.m_battleMgr.PlayerDead();
                Destroy(this.gameObject);
            }
        }
    }
    private void NoReviveClick()
    {
        StopCoroutine("JiShi");
        SceneLoader.Instance.m_battleMgr.PlayerDead();
        Destroy(gameObject);
    }
    private void ReviveClick()
    {
        // Stops the countdown so it cannot declare the player dead while the ad is playing.
        StopCoroutine("JiShi");

        OpenAdResultCallback callback = (bool isSucces) =>
        {
            if (isSucces)
            {
                SoundManager.Instance.AdjustMusicVolume(0);

                // The game is paused while the ad plays and resumed only when the ad closes with a
                // reward.
                Time.timeScale = 0;
            }
        };

        OnAdClosedCallback callback1 = (bool isReward) =>
        {
            SoundManager.Instance.AdjustMusicVolume(PlayerPrefs.GetFloat("Setting_Music"));
            if (isReward)
            {
                Time.timeScale = 1;

                player.GetComponentInChildren<BlackHole.Player.HoleDeathCtrl>().Revive();
                Destroy(gameObject);
            }
        };

        welvabex.LyAds.openAd("revive_hd", callback, callback1);
    }
}
