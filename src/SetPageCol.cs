/*
 * Drives the settings page. Start looks up its widgets by name, wires the three buttons, and fills
 * the volume sliders, name and gender from DataManager; Update then feeds the sliders to
 * SoundManager every frame. The gender buttons only move the imgSexChoose marker and swap the head
 * icon. The marker's position is the selection state that SaveToSdk reads once the confirm
 * button's checks pass.
 */
using welvabex;
using UnityEngine;
using UnityEngine.UI;
using WFramework;
using WFramework.Managers;
using WFramework.Tools;
public class SetPageCol : MonoBehaviour
{
    private InputField inputName;
    private Button btnMan;
    private Button btnWoman;
    private Button btnSure;
    /// <summary>
    /// Static, so every instance shares these sliders and each Start rebinds them to the objects it
    /// finds.
    /// </summary>
    private static Slider sldMusic;
    private static Slider sldSoundEffect;
    private Image imgHeadIcon;
    private Transform imgSexChoose;

    private void Start()
    {

        // GameObject.Find returns only active objects, so each named object must exist and be
        // active when Start runs, or the GetComponent call after it throws.
        inputName = GameObject.Find("inputName").GetComponent<InputField>();
        btnMan = GameObject.Find("btnMan").GetComponent<Button>();
        btnWoman = GameObject.Find("btnWoman").GetComponent<Button>();
        btnSure = GameObject.Find("btnSure").GetComponent<Button>();
        sldMusic = GameObject.Find("sldMusic").GetComponent<Slider>();
        sldSoundEffect = GameObject.Find("sldSoundEffect").GetComponent<Slider>();
        imgHeadIcon = GameObject.Find("imgHeadIcon").GetComponent<Image>();
        imgSexChoose = GameObject.Find("imgSexChoose").transform;

        btnMan.onClick.AddListener(BtnManClick);
        btnWoman.onClick.AddListener(BtnWomanClick);
        btnSure.onClick.AddListener(BtnSureClick);

        sldMusic.value = (float)WFramework.WSingleton<DataManager>.Instance.GameData.musicVolume;
        sldSoundEffect.value = (float)WFramework.WSingleton<DataManager>.Instance.GameData.sfxVolume;
        LoadDataBySdk();
    }

    //数据加载
    private void LoadDataBySdk()
    {
        inputName.text = WFramework.WSingleton<DataManager>.Instance.UserInfo.userName;
        // Sex 0 selects the male marker and icon; any other value selects female.
        if (WFramework.WSingleton<DataManager>.Instance.UserInfo.sex == 0)
        {            
            imgSexChoose.position = btnMan.transform.position;
            imgHeadIcon.overrideSprite = Resources.Load("SWJM/Icons/set_male", typeof(Sprite)) as Sprite;
        }
        else
        {            
            imgSexChoose.position = btnWoman.transform.position;
            imgHeadIcon.overrideSprite = Resources.Load("SWJM/Icons/set_female", typeof(Sprite)) as Sprite;
        }
        
    }

    //男性按钮对应的图片显示
    private void BtnManClick()
    {
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
        imgSexChoose.position = btnMan.transform.position;
        imgHeadIcon.overrideSprite = Resources.Load("SWJM/Icons/set_male", typeof(Sprite)) as Sprite;
    }

    //女性按钮对应的图片显示
    private void BtnWomanClick()
    {
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
        imgSexChoose.position = btnWoman.transform.position;
        imgHeadIcon.overrideSprite = Resources.Load("SWJM/Icons/set_female", typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// 修改提交到SDK
    /// </summary>
    private void BtnSureClick()
    {
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString());
        // The checks run in order: bad word first, then empty name. Only a name that passes both
        // is saved.
        bool isBad = LyGames.isBadWord(inputName.text);
        if (isBad)
        {
            LyGames.showToast("昵称包含非法字符");
        }
        else if (string.IsNullOrEmpty(inputName.text))
        {
            LyGames.showToast("昵称不能为空");
        }
        else
        {
            WFramework.Managers.DataManager.SaveByJson();
            SaveToSdk();
        }
    }

    void Update()
    {
        // Both slider values are applied every frame, so volume changes take effect without any
        // listener on the sliders.
        WSingleton<SoundManager>.Instance.AdjustMusicVolume(sldMusic.value);
        WSingleton<SoundManager>.Instance.AdjustSfxVolume(sldSoundEffect.value);
    }

    void SaveToSdk()
    {
        UserInfo info = WSingleton<DataManager>.Instance.UserInfo;
        info.userName = inputName.text;

        // Example: if the marker was last moved onto btnMan, sex becomes 0 and headImgUrl becomes
        // "0". Any other position counts as female and gives 1 and "1".
        if (imgSexChoose.position == btnMan.transform.position)
        {
            info.sex = 0;
            info.headImgUrl = 0 + string.Empty;
        }
        else
        {
            info.sex = 1;
            info.headImgUrl = 1 + string.Empty;
        }

        WSingleton<DataManager>.Instance.UserInfo = info;

        // Only retCode 0 shows the success toast; failures show no message.
        GameRank.submitUserInfo(Tools.mode_id, info, new GameRank.SubmitUserInfoCallback((int retCode) =>
        {
            if (retCode == 0)
            {
                Debug.Log("submit USER INFO SUCCESS");
                LyGames.showToast("更新成功");
            }
        }));
    }

}
