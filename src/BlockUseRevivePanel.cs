/*
 * Revive offer after a loss. Start shows the diamond button only if the player holds at least
 * needReviveDiamond of goods 1001, shows the video button only if that ad is ready, then starts a
 * 10 second countdown. Results reach the game through BuildingBlockGameCol statics: isRevive is
 * set after a paid or rewarded revive, gameJieSuan after declining or timing out. The panel hides
 * itself in each case.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using WFramework.Managers;
using welvabex;
using LY.EMBED.UI;
using WFramework.Tools;
using QFramework.Example;

public class BlockUseRevivePanel : MonoBehaviour
{
    public Button btnRevive;
    public Button voideReviveBtn;
    public Button btnNoRevive;
    public Text txtDiamondCount;
    /// <summary>
    /// The cost checked in Start and spent in BtnReviveClick.
    /// </summary>
    int needReviveDiamond = 50;
    public Text txtJiShi;
    int secondsLeft;

    void Start(){
        int selfGoods = GameRank.getSelfGoods(Tools.mode_id, 1001, 0);
        if (selfGoods >= needReviveDiamond) {
            btnRevive.gameObject.SetActive(true);
            btnRevive.onClick.AddListener(BtnReviveClick);
        }
        else {
            btnRevive.gameObject.SetActive(false);
        }

        if (LyAds.isAdReady("fail_swjm_vedio")) {
            voideReviveBtn.gameObject.SetActive(true);
            voideReviveBtn.onClick.AddListener(BtnVideoReviveClick);
        }
        else {
            voideReviveBtn.gameObject.SetActive(false);
        }
        btnNoRevive.onClick.AddListener(BtnNoReviveClick);
        StartCoroutine(JiShi());
    }

    /// <summary>
    /// Shows 10, then 9 down to 0 once per real second; WaitForSecondsRealtime keeps it counting
    /// when timeScale is 0.
    /// </summary>
    public IEnumerator JiShi()
    {
        secondsLeft = 10;
        txtJiShi.text = secondsLeft + string.Empty;
        while (secondsLeft >= 0)
        {
            yield return new WaitForSecondsRealtime(1);
            secondsLeft--;
            txtJiShi.text = secondsLeft + string.Empty;
            if (secondsLeft == 0)
            {
                // After stopping, the rest of this step still runs, so the panel hides and
                // gameJieSuan is set when the display reaches 0.
                StopCoroutine("JiShi");
                StopAllCoroutines();
                gameObject.SetActive(false);
                BuildingBlockGameCol.gameJieSuan = true;
            }
        }
    }

    void BtnVideoReviveClick()
    {
        OpenAdResultCallback BtnVideoReviveClickCB = delegate (bool isSucces) {
            if (isSucces) {
                LyAnalytics.eventNum("ad_level_fail_mfzs");
            }
            else {
                LyGames.showToast("暂无视频广告，请稍后再试");
            }
        };

        // Only a rewarded close revives; a close without reward leaves the panel open and the
        // countdown running.
        OnAdClosedCallback BtnVideoReviveClickRB = delegate (bool isReward) {
            if (isReward) {
                BuildingBlockGameCol.isRevive = true;
                gameObject.SetActive(false);
            }
        };

        LyAds.openAd("fail_swjm_vedio", BtnVideoReviveClickCB, BtnVideoReviveClickRB);
    }

    void BtnReviveClick()
    {
        SoundManager.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
        // When the spend fails nothing changes and the countdown continues.
        if (GameRank.useSelfGoods(Tools.mode_id, 1001, needReviveDiamond, 0)) {
            txtDiamondCount.text = GameRank.getSelfGoods(Tools.mode_id, 1001, 0) + string.Empty;
            BuildingBlockGameCol.isRevive = true;
            gameObject.SetActive(false);
        }
    }

    void BtnNoReviveClick()
    {
        SoundManager.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
        gameObject.SetActive(false);
        BuildingBlockGameCol.gameJieSuan = true;
    }
}
