/*
 * Panel for getting hints: Start finds its widgets by name, hides the panel and both result
 * images, and shows the video button only when the ad is ready. Spending goods 1001 buys 10 of
 * goods 1002, while a rewarded video gives 5; both refresh the counts shown from GameRank.
 */
using System.Collections;
using welvabex;
using UnityEngine;
using UnityEngine.UI;
using WFramework;
using WFramework.Managers;
using WFramework.Tools;

public class HintGetPanelCol : MonoBehaviour
{
    private Button btnHintClose;
    private Button btnUseDiamond;
    private Button btnVideo;

    private Text txtDiamondCount;
    private Text txtHintCount;
    private GameObject imgGetHintTrue;
    private GameObject imgGetHintFalse;
    private GameObject imglHintGetBg;
    /// <summary>
    /// Price in goods 1001 for one purchase of 10 of goods 1002.
    /// </summary>
    private int consumeNum = 50;
    void Start()
    {
        // GameObject.Find only finds active objects, so each named object must be active when
        // Start runs.
        btnHintClose = GameObject.Find("btnHintClose").GetComponent<Button>();
        btnUseDiamond = GameObject.Find("btnUseDiamond").GetComponent<Button>();
        btnVideo = GameObject.Find("btnVideo").GetComponent<Button>();
        imgGetHintTrue = GameObject.Find("imgGetHintTrue");
        imgGetHintFalse = GameObject.Find("imgGetHintFalse");
        imglHintGetBg = GameObject.Find("imglHintGetBg");
        txtDiamondCount = GameObject.Find("txtDiamondCount").GetComponent<Text>();
        txtHintCount = GameObject.Find("txtHintCount").GetComponent<Text>();
        btnHintClose.onClick.AddListener(BtnHintCloseClick);
        btnUseDiamond.onClick.AddListener(BtnUseDiamondClick);




      
        imglHintGetBg.SetActive(false);
      
        imgGetHintTrue.SetActive(false);
        imgGetHintFalse.SetActive(false);
        // Readiness is checked once here; if no ad is ready at Start, the button stays hidden and
        // has no listener for this panel's life.
        if (LyAds.isAdReady("fail_swjm_vedio"))
        {
            btnVideo.gameObject.SetActive(true);
            btnVideo.onClick.AddListener(BtnVideoClick);
        }
        else
        {
            btnVideo.gameObject.SetActive(false);
        }

    }

    private void BtnVideoClick()
    {

        // Only reports whether the ad opened; the reward is given in the close callback.
        OpenAdResultCallback adCallback = (isSucces) =>
        {
            if (isSucces)
            {
                LyAnalytics.eventNum("ad_level_fail_mfzs");

            }
            else
            {
                LyGames.showToast("暂无视频广告，请稍后再试");
            }

        };

        OnAdClosedCallback onClosedCallback = (isReward) =>
        {
            // Goods are added only when the ad closes with a reward; a skipped ad gives nothing.
            if (isReward)
            {
                imglHintGetBg.SetActive(false);
                GameRank.addSelfGoods(Tools.mode_id, 1002, 5);
                LyGames.showToast("恭喜获得5个提示");
                txtHintCount.text = GameRank.getSelfGoods(Tools.mode_id, 1002) + string.Empty;

            }

        };
        LyAds.openAd("fail_swjm_vedio", adCallback, onClosedCallback);
    }

    private void BtnHintCloseClick()
    {
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());

        imglHintGetBg.SetActive(false);
    }
    private void BtnUseDiamondClick()
    {
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());

        imglHintGetBg.SetActive(false);
        // With 49 the failure image shows; with 50 or more the spend is tried.
        if (GameRank.getSelfGoods(Tools.mode_id, 1001) >= consumeNum)
        {
            bool spent = GameRank.useSelfGoods(Tools.mode_id, 1001, consumeNum);
            // If useSelfGoods refuses, nothing changes and no result image appears.
            if (spent)
            {
                GameRank.addSelfGoods(Tools.mode_id, 1002, 10);
                txtDiamondCount.text = GameRank.getSelfGoods(Tools.mode_id, 1001) + string.Empty;
                txtHintCount.text = GameRank.getSelfGoods(Tools.mode_id, 1002) + string.Empty;
                StartCoroutine(ActiveTips(imgGetHintTrue));

            }
        }
        else
        {
            StartCoroutine(ActiveTips(imgGetHintFalse));
        }



    }
    /// <summary>
    /// Shows obj for one second and then hides it.
    /// </summary>
    IEnumerator ActiveTips(GameObject obj)
    {
        obj.SetActive(true);
        yield return new WaitForSeconds(1);
        obj.SetActive(false);
        yield return null;
    }
}
