/*
 * Pause panel: enabling it stops the game clock with timeScale 0 and disabling it restores 1.
 * Continue hides the panel, and the other buttons reload the block scene or go to the main scene.
 * MaskLuoClick opens the pause ad and turns off tap-to-speed-up until the panel closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using WFramework.Managers;
using welvabex;
using LY.EMBED.UI;

public class BlockPauseCol : MonoBehaviour
{
    public Button btnContinue;
    public Button btnAgain;
    public Button btnMainScence;

    private void OnEnable()
    {
        Time.timeScale = 0;
    }

    private void Start()
    {
        btnContinue.onClick.AddListener(BtnContinueClick);
        btnAgain.onClick.AddListener(BtnAgainClick);
        btnMainScence.onClick.AddListener(BtnMainScenceClick);
    }

    void BtnContinueClick()
    {
        SoundManager.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
        gameObject.SetActive(false);
    }

    void BtnAgainClick()
    {
        SoundManager.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
        SceneManager.LoadScene("BuildingBlock");
        Resources.UnloadUnusedAssets();
    }

    void BtnMainScenceClick()
    {
        SoundManager.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
        SceneManager.LoadScene("SWJMMainScence");
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Static and shared by every instance; it records the analytics event only when the ad opens
    /// successfully.
    /// </summary>
    private static OpenAdResultCallback MaskLuoCB = delegate (bool isSuccess) {
        if (isSuccess) {
            LyAnalytics.eventNum("count_els_pasue");
        }
    };

    public void MaskLuoClick() {
        LyAds.openAd("pause", MaskLuoCB, null);
        SoundManager.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
        BaseRotate.isLuo = false;
    }

    /// <summary>
    /// timeScale is back to 1 before Invoke, which counts scaled time, so YesClick runs after 0.2
    /// s.
    /// </summary>
    private void OnDisable()
    {
        Time.timeScale = 1;
        BaseRotate.isLuo = true;
        Invoke("YesClick", 0.2f);
    }

    public void Click()
    {
        // Paired with YesClick: if this cleared isClick, BaseRotate ignores input until 0.2 s
        // after the panel closes.
        BaseRotate.isClick = false;
    }

    void YesClick()
    {
        BaseRotate.isClick = true;
    }
}
