/*
 * Pause panel buttons: continue hides the panel, again reloads BrickWorld1, and the main button
 * closes the banner ad and loads SWJMMainScence.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WFramework;
using WFramework.Managers;

public class PuasePanelCol : MonoBehaviour {

    private Button btnContinue;
    private Button btnAgain;
    private Button btnMainScence;

    // Use this for initialization
    void Start () {
        btnContinue = GameObject.Find("btnContinue").GetComponent<Button>();
        btnAgain = GameObject.Find("btnAgain").GetComponent<Button>();
        btnMainScence = GameObject.Find("btnMainScence").GetComponent<Button>();
        btnContinue.onClick.AddListener(() =>
        {
            // Time.timeScale is global and survives scene loads, so every button sets it back to 1
            // before leaving the pause.
            Time.timeScale = 1;
            WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());

            gameObject.SetActive(false);


        });
        btnAgain.onClick.AddListener (() => {
            Time.timeScale = 1;
            WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());

     
            // LoadScene takes effect after the current frame, so the unload call below still runs
            // from this scene.
            SceneManager.LoadScene("BrickWorld1");
            Resources.UnloadUnusedAssets();
        });
        btnMainScence.onClick.AddListener (() => {
            welvabex.LyAds.closeAd("banner");
            Time.timeScale = 1;
            WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
 
            SceneManager.LoadScene("SWJMMainScence");
            Resources.UnloadUnusedAssets();
        });

    }
}
