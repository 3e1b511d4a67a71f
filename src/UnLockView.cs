/*
 * Shows one skin's icon and unlock condition text, with the Get marker when the skin is unlocked.
 * OnInit stores the window in the static Instance and looks up all child objects by path. SkinSet
 * opens the window and then calls SetInfo through Instance, so that lookup must have run first.
 * The close button destroys the window through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnLockView : UIWindowBase
{
    /// <summary>
    /// Holds the last window that ran OnInit; nothing here clears it when the window is destroyed.
    /// </summary>
    public static UnLockView Instance;
    public Button CloseBtn;

    public GameObject bear_icon;
    public GameObject bigeye_icon;
    public GameObject cat_icon;
    public GameObject felix_icon;
    public GameObject frog_icon;


    public GameObject green_icon;
    public GameObject bluecat_icon;
    public GameObject mouse_icon;
    public Text ShowText;
    public GameObject Get;
    public override void OnInit()
    {
        Instance = this;
        CloseBtn = transform.Find("CloseBtn").GetComponent<Button>();
        bear_icon = transform.Find("Icon/bear_icon").gameObject;
        bigeye_icon = transform.Find("Icon/big-eye_icon").gameObject;
        cat_icon = transform.Find("Icon/cat_icon").gameObject;
        felix_icon = transform.Find("Icon/felix_icon").gameObject;
        frog_icon = transform.Find("Icon/frog_icon").gameObject;

        green_icon = transform.Find("Icon/green_icon").gameObject;
        bluecat_icon = transform.Find("Icon/bluecat_icon").gameObject;
        mouse_icon = transform.Find("Icon/mouse_icon").gameObject;

        ShowText = transform.Find("Text/Text").GetComponent<Text>();
        Get = transform.Find("Get").gameObject;
    }

    /// <summary>
    /// Every icon is hidden first so that only one shows; a FileName_UI that matches none of the
    /// eight names leaves all of them hidden. The text is the skin's UnlockCond_Text as given.
    /// </summary>
    public void SetInfo(Skins_BlackHole skins_BlackHole)
    {

        bear_icon.SetActive(false);
        bigeye_icon.SetActive(false);
        cat_icon.SetActive(false);
        felix_icon.SetActive(false);
        frog_icon.SetActive(false);

        green_icon.SetActive(false);
        bluecat_icon.SetActive(false);
        mouse_icon.SetActive(false);

        switch (skins_BlackHole.FileName_UI)
        {
            case "bear_icon":
                bear_icon.SetActive(true);
                break;
            case "big-eye_icon":
                bigeye_icon.SetActive(true);
                break;
            case "cat_icon":
                cat_icon.SetActive(true);
                break;
            case "felix_icon":
                felix_icon.SetActive(true);
                break;
            case "frog_icon":
                frog_icon.SetActive(true);
                break;
            case "green_icon":
                green_icon.SetActive(true);
                break;
            case "bluecat_icon":
                bluecat_icon.SetActive(true);
                break;
            case "mouse_icon":
                mouse_icon.SetActive(true);
                break;
            default:
                break;
        }

        ShowText.text = skins_BlackHole.UnlockCond_Text;

        if (skins_BlackHole.IsUnlocked == 1)
        {
            Get.SetActive(true);
        }
    }
    public override void OnOpen()
    {
        // The listener is added on each open and removed in OnClose, so repeated openings do not
        // double it.
        CloseBtn.onClick.AddListener(() =>
        {
            UIManager.Instance.DestroyUI(this);
        });
    }

    public override void OnClose()
    {
        CloseBtn.onClick.RemoveAllListeners();
    }


}
