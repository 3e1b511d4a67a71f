/*
 * One skin item in a scrolling list. Clicking the item moves the shared imgChoose marker onto it
 * and saves its skin as current; clicking its btnMask child opens a shared lock panel showing that
 * skin's unlock text and image, with a video button when an ad is ready. A rewarded video selects
 * and unlocks the skin, records it with LimitTimeMgr, saves, and removes the mask.
 * SetRepresentedSkin and SetSkinIndex must be called before the item is clicked.
 */
using welvabex;
using UnityEngine;
using UnityEngine.UI;
using WFramework;
using WFramework.Managers;

public class SkinItemBtnClick : MonoBehaviour
{
    private GlobalManager globalManager;
    private Transform imgChoose;
    private Transform imgChoosePos;
    private Transform scrollView;
    private Button skinItemBtn;
    private Button btnMask;
    private GameObject btnMaskObj;
    string representedSkinID;

    private DataSetter dataSetter;

    private int skinIndex;

    private GameObject imgLockTips;//解锁界面
    private Text txtSkinLock;//皮肤锁信息
    private Image imgSkinLock;
    private Button btnLockClose;//关闭

    /// <summary>
    /// GameObject.Find only sees active objects, so imgLockTips and the other shared widgets must
    /// be active while items wake; CloseBtnClick deactivates imgLockTips.
    /// </summary>
    void Awake()
    {
        dataSetter = WSingleton<DataSetter>.Instance;
        txtSkinLock = GameObject.Find("txtSkinLock").GetComponent<Text>();
        imgSkinLock = GameObject.Find("imgSkinLock").GetComponent<Image>();
        imgLockTips = GameObject.Find("imgLockTips");
        btnLockClose = GameObject.Find("btnLockClose").GetComponent<Button>();
        btnMaskObj = transform.Find("btnMask").gameObject;
        btnMask = btnMaskObj.GetComponent<Button>();
        btnMask.onClick.AddListener(BtnMaskClick);

        // The close button is shared by all items, so old listeners are removed first; otherwise
        // one close would run once per item, destroyed items included.
        btnLockClose.onClick.RemoveAllListeners();
        btnLockClose.onClick.AddListener(CloseBtnClick);

        skinItemBtn = GetComponent<Button>();
        imgChoosePos = transform.Find("imgChoosePos");
    }

    void OnEnable()
    {
        // Looked up once and kept; later enables reuse the stored references.
        if (globalManager == null)
        {
            globalManager = WSingleton<GlobalManager>.Instance;
        }
        if (imgChoose == null)
        {
            imgChoose = GameObject.Find("imgChoose").transform;
        }
        if (scrollView == null)
        {
            scrollView = GameObject.Find("ScrollView").transform;
        }

        // Added on each enable, so the listener of an earlier enable is removed first.
        skinItemBtn.onClick.RemoveListener(BtnSkinItemClick);
        skinItemBtn.onClick.AddListener(BtnSkinItemClick);

    }

    public void BtnSkinItemClick()
    {
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());

        // The marker ends as a child of this item at imgChoosePos, so it moves with the item when
        // the list scrolls.
        imgChoose.SetParent(scrollView);
        imgChoose.position = imgChoosePos.position;
        imgChoose.SetParent(transform);
        globalManager.dataManager.GameData.currentSkinID = representedSkinID;
        DataManager.SaveByJson();
    }

    public void SetRepresentedSkin(string skinID)
    {
        representedSkinID = skinID;
    }

    /// <summary>
    /// skinIndex indexes dataSetter.skinDataList, so it must be in range before the mask is clicked.
    /// </summary>
    public void SetSkinIndex(int index)
    {
        skinIndex = index;
    }

    private void BtnMaskClick()
    {
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());

        imgLockTips.SetActive(true);
        // Text and image come from skinDataList at skinIndex; a skinID of Woven loads
        // SWJM/Icons/skin_WovenUnlock.
        txtSkinLock.text = dataSetter.skinDataList[skinIndex].unlockConditionText;
        imgSkinLock.sprite = Resources.Load("SWJM/Icons/skin_" + dataSetter.skinDataList[skinIndex].skinID + "Unlock", typeof(Sprite)) as Sprite;
        // Children 3 and 4 of the lock panel are the video option; the panel is shared, so the
        // button's listeners are cleared and this item's added, letting the video reward go to the
        // item last clicked.
        if (LyAds.isAdReady("skin_try"))
        {
            imgLockTips.transform.GetChild(3).gameObject.SetActive(true);
            imgLockTips.transform.GetChild(4).gameObject.SetActive(true);
            imgLockTips.transform.GetChild(3).GetComponent<Button>().onClick.RemoveAllListeners();
            imgLockTips.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(GetLimitSkinByVideo);
        }
        else
        {
            imgLockTips.transform.GetChild(3).gameObject.SetActive(false);
            imgLockTips.transform.GetChild(4).gameObject.SetActive(false);
        }

    }
    void GetLimitSkinByVideo() {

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

                // Same marker move as BtnSkinItemClick, done only after a rewarded close.
                imgChoose.SetParent(scrollView);
                imgChoose.position = imgChoosePos.position;
                imgChoose.SetParent(transform);
                WSingleton<LimitTimeMgr>.Instance.SetVideoSkinTime(representedSkinID);
         
                globalManager.dataManager.GameData.currentSkinID = representedSkinID;
             
                // Indexer assignment adds the key if missing, so an ID not in the default set is
                // still stored.
                globalManager.dataManager.GameData.skinUnlockDict[representedSkinID] = true;
                DataManager.SaveByJson();
                btnMask.gameObject.SetActive(false);
                imgLockTips.SetActive(false);
            }

        };
        LyAds.openAd("skin_try", adCallback, onClosedCallback);






    }


    /// <summary>
    /// Any item's handler has the same effect here, since each only plays the sound and hides the
    /// shared panel.
    /// </summary>
    public void CloseBtnClick()
    {
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());

        imgLockTips.SetActive(false);
    }
}
