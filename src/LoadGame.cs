/*
 * Runs a consent screen: the agree button loads the next scene only while the toggle is ticked,
 * and refusing records the choice and quits. OnEnable clears the toggle and picks the target scene
 * from MainSceneGameLoder.data. Start wires the four buttons to LyGames calls that save the
 * agreement, open the agreement and policy pages, or show a toast.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using welvabex;

public class LoadGame : MonoBehaviour
{
    private string sceneName = "GameLoader";

    public MainSceneGameLoder gameLoder;
    public Toggle choose;
    public Button agreeBtn;
    public Button refuseBtn;
    public Button protocolBtn;
    public Button privacyBtn;
    private void OnEnable()
    {
        choose.isOn = false;
        // A data value other than "0" or "1" keeps the previous sceneName, which is "GameLoader"
        // before the first change.
        if (MainSceneGameLoder.data == "0")
        {
            sceneName = "GameLoader";
        }
        else if (MainSceneGameLoder.data == "1")
        {
            sceneName= "MainScene";
        }    
    }
    void Start()
    {
        agreeBtn.onClick.AddListener(LoadScene);
        refuseBtn.onClick.AddListener(EscGame);
        protocolBtn.onClick.AddListener(__OpenUserProtocol);
        privacyBtn.onClick.AddListener(__OpenPrivacyPolicy);
    }

    private void LoadScene()
    {
        if (choose.isOn)
        {
            // The choice is saved as the text "true" or "false" under "IsAgreeProtocol", before
            // the scene loads or the app quits.
            PlayerPrefs.SetString("IsAgreeProtocol", "true");
            LyGames.setUserAgreement(true);
            SceneManager.LoadScene(sceneName);
        }
        else
        {
            LyGames.showToast("请勾选同意并阅读用户协议和隐私政策");
        }
    }

    private void EscGame()
    {
        LyGames.setUserAgreement(false);
        PlayerPrefs.SetString("IsAgreeProtocol", "false");
        Application.Quit();
    }

    private void __OpenUserProtocol()
    {
        LyGames.openUserAgreement();
    }

    private void __OpenPrivacyPolicy()
    {
        LyGames.openPrivacyPolicy();
    }
}
