/*
 * Edits the player's nickname, gender and volumes. OnEnable copies saved values into the fields
 * and picks the gender through the same handlers the buttons use. Update pushes both sliders to
 * KXPS_MusicMgr every frame, so changes are heard at once. The chosen gender is held only in where
 * sexImg sits. Closing checks the name, sends the user info to GameRank, saves the volumes with
 * SaveByJson and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using welvabex;
public class KXPS_SetPanel : MonoBehaviour
{
    public Button CloseBtn;
    public Image headImg;
    public Button manBtn, womanBtn;
    public Transform sexImg;
    public InputField nameField;
    public Slider yinYueSld, yinXiaoSld;
    public Text txtMan, txtWoman;
    void OnEnable()
    {
        

        SetPanelInfo();
    }
    void Start()
    {
        CloseBtn.onClick.AddListener(CloseBtnEvent);
        manBtn.onClick.AddListener(ManBtnClick);
        womanBtn.onClick.AddListener(WomanBtnClick);
    }
    void Update()
    {
        // These live values reach saved data only when closing passes the name checks.
        MonoSingleton<KXPS_MusicMgr>.Instance.BgVolume =yinYueSld.value;
        MonoSingleton<KXPS_MusicMgr>.Instance.EffectVolmue = yinXiaoSld.value;
    }
    void SetPanelInfo()
    {
        nameField.text = KXPS_DataManager.GetInstance().UserInfo.userName;
        yinYueSld.value = (float)KXPS_DataManager.GetInstance().GameData.musicVolume;
        yinXiaoSld.value = (float)KXPS_DataManager.GetInstance().GameData.sfxVolume;
        if (KXPS_DataManager.GetInstance().UserInfo.sex==0)
        {
            ManBtnClick();
        }
        else
        {
            WomanBtnClick();
        }
      
    }
    void ManBtnClick()
    {
        headImg.overrideSprite = GetHeadIcon("man");
        txtMan.text = "<color=#8a5695>"+"男"+"</color>";
        txtWoman.text = "<color=#323232FF>" + "女" + "</color>";
        sexImg.position = manBtn.transform.position;
    }
    void WomanBtnClick()
    {
        headImg.overrideSprite = GetHeadIcon("woman");
        txtMan.text = "<color=#323232FF>" + "男" + "</color>";
        txtWoman.text = "<color=#8a5695>" + "女" + "</color>";
        sexImg.position = womanBtn.transform.position;
    }
  
    void CloseBtnEvent()
    {
        // The bad-word check runs before the empty check. Either failure shows a toast and leaves
        // the panel open with nothing saved.
        bool isBadWord=LyGames.isBadWord(nameField.text);
        if (isBadWord)
        {
            LyGames.showToast("昵称包含非法字符");
        }
        else if (string.IsNullOrEmpty(nameField.text)) {
            LyGames.showToast("昵称不能为空");
        }

        else
        {
            
            SaveToSdk();
            KXPS_DataManager.GetInstance().GameData.musicVolume = yinYueSld.value;
            KXPS_DataManager.GetInstance().GameData.sfxVolume = yinXiaoSld.value;
            KXPS_DataManager.GetInstance().SaveByJson();

            CloseSetPanel();
        }
    }
    private static GameRank.SubmitUserInfoCallback tc;
    void SaveToSdk()
    {
        UserInfo userInfo = KXPS_DataManager.GetInstance().UserInfo;
        userInfo.userName = nameField.text;
        // Gender is read from the marker's position: ManBtnClick moves sexImg onto manBtn, so a
        // match gives 0 and anything else gives 1. headImgUrl gets the same digit as text.
        if(sexImg.position==manBtn.transform.position){
            userInfo.sex = 0;
            userInfo.headImgUrl = 0 + "";
        }
        else
        {
            userInfo.sex = 1;
            userInfo.headImgUrl = 1 + "";
        }
        // Only retcode 0 shows the success toast; other codes show nothing.
        GameRank.submitUserInfo(KXPS_DataManager.GetInstance().mode_id, userInfo, delegate (int retcode)
        {
            if (retcode == 0)
            {
                Debug.Log("submit USER INFO SUCCESS");
                LyGames.showToast("设置成功");
            }
        });
    }
   
    /// <summary>
    /// 获取头像
    /// </summary>
    Sprite GetHeadIcon(string name)
    {
        // The as cast yields null when the resource is missing or is not a Sprite.
        return Resources.Load("KXPS/Prefabs/UI/UIIcon/" + name, typeof(Sprite)) as Sprite;
    }
    public void CloseSetPanel()
    {
        gameObject.SetActive(false);
    }

    public void OpenSetPanel()
    {
        gameObject.SetActive(true);
    }
}
