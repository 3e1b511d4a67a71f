/*
 * Drives the game's scenes with GameTest's Play commands and checks the active scene, logged
 * lines, PlayerPrefs, item values from welvabex.GameRank and which UI objects are active. Boot
 * passes the consent screen, so most tests begin at the main menu. Paths are built from the Menu
 * and Skins prefixes. Skins ends in "#", so an appended number picks the Nth skin cell clone
 * through the stub's Transform.Numbered. Stored state such as goods, scores, profile and prefs is
 * seeded before Boot so it is in place when the scenes load, and process-wide statics or variables
 * are restored in finally blocks so later tests see their defaults.
 */
using System;
using BlackHole.Managers;
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using Xunit;

/// <summary>The hole-eating game from its consent screen to the main menu and its windows.</summary>
public class BlackHoleMenuTests : GameTest
{
    private const string Menu = "UIManager/Normal/CoverNewView/";
    private const string Skins = "UIManager/Normal/SkinNewView/all-background/Skin/Content/skinbackground(Clone)#";

    /// <summary>
    /// Ticking the toggle before the agree click is required, as the first test shows. The two
    /// frames give GameLoader time to bring up the menu's UIManager.
    /// </summary>
    private void Boot()
    {
        Engine.LoadScene("LoadGame");
        Play("frames 1", "toggle LoadGame/choose on", "click LoadGame/agreeBtn", "frames 2");
    }

    /// <summary>
    /// Reads the stored value for an item id under "hddts". Id 3000 holds the id of the skin being
    /// worn rather than a count, as the asserts against 2001, 2002 and 2004 show.
    /// </summary>
    private static int Goods(int id) { return welvabex.GameRank.getSelfGoods("hddts", id, -1); }

    /// <summary>
    /// Gives false both for a missing object and for an inactive one, so tests that need an object
    /// gone use Engine.FindPath with Assert.Null instead.
    /// </summary>
    private static bool Active(string path) { GameObject go = Engine.FindPath(path); return go != null && go.activeInHierarchy; }

    [Fact]
    public void AgreeNeedsTheTickThenStoresConsentAndLoadsTheGame()
    {
        Engine.LoadScene("LoadGame");
        // Agree without the tick must leave the scene unchanged and only log the toast.
        Play("frames 1", "click LoadGame/agreeBtn", "frames 1");
        Assert.Equal("LoadGame", ActiveScene);
        Assert.Contains("[Toast] 请勾选同意并阅读用户协议和隐私政策", Logs);
        // With the tick, the same click reaches GameLoader within one frame and stores the consent
        // as the string "true".
        Play("toggle LoadGame/choose on", "click LoadGame/agreeBtn", "frames 1");
        Assert.Equal("GameLoader", ActiveScene);
        Assert.Equal("true", PlayerPrefs.GetString("IsAgreeProtocol"));
        Assert.Contains("[LyGames] user agreement accepted", Logs);
    }

    [Fact]
    public void RefuseStoresFalseAndQuitsAndTheLinksOpenTheTexts()
    {
        Engine.LoadScene("LoadGame");
        Play("frames 1", "click LoadGame/protocolBtn", "click LoadGame/privacyBtn", "click LoadGame/refuseBtn");
        // Refusing stores the string "false" rather than leaving the key unset.
        Assert.Equal("false", PlayerPrefs.GetString("IsAgreeProtocol"));
        Assert.Contains("Application.Quit", Logs);
        Assert.Contains("[LyGames] user agreement opened", Logs);
        Assert.Contains("[LyGames] privacy policy opened", Logs);
    }

    [Fact]
    public void BootRegistersTheGuestAndDefaultGoodsOpensTheMenuAndBackAsksToExit()
    {
        // The variable is process-wide, so it is cleared in finally to keep other tests on the
        // default platform.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
        try
        {
            Boot();
            // A fresh profile gets a name with the guest prefix and owns only skin 2001, which is
            // also worn because 3000 holds 2001.
            Assert.StartsWith("游客", welvabex.GameRank.getSelfInfo("hddts").userName);
            Assert.Equal(1, Goods(2001));
            Assert.Equal(0, Goods(2004));
            Assert.Equal(2001, Goods(3000));
            Assert.Equal(0, Goods(8848));
            Assert.True(Active("UIManager/Normal/CoverNewView"));
            Assert.True(Active("UIManager/PopUp/ShowText"));
            Assert.True(Engine.FindPath("SoundManager").GetComponent<AudioSource>().isPlaying);
            // Back is sent as the Escape key. The exit dialog must be reached but not confirmed,
            // and no exception may be logged along the way.
            Play("key Escape", "frames 1");
            Assert.Contains("[LyGames] exit dialog: not confirmed", Logs);
            Assert.DoesNotContain(Logs, l => l.StartsWith("Exception"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        }
    }

    [Fact]
    public void FromTheHubTheConsentLeadsToTheHubAndTheMenuOffersBack()
    {
        // The value "1" sends the consent to MainScene instead of GameLoader. The field is static,
        // so it is reset to "0" in finally.
        MainSceneGameLoder.data = "1";
        try
        {
            Engine.LoadScene("LoadGame");
            Play("frames 1", "toggle LoadGame/choose on", "click LoadGame/agreeBtn", "frames 1");
            Assert.Equal("MainScene", ActiveScene);
            // GameLoader is loaded directly here because the consent went to MainScene.
            Engine.LoadScene("GameLoader");
            Play("frames 1");
            Assert.True(Active(Menu + "BtnBack"));
            Play("click " + Menu + "BtnBack", "frames 1");
            Assert.Equal("MainScene", ActiveScene);
            // Going back must remove UIManager entirely, not just hide it.
            Assert.Null(Engine.FindPath("UIManager"));
        }
        finally
        {
            MainSceneGameLoder.data = "0";
        }
    }

    [Fact]
    public void MenuHidesWhatTheSdkLacksAndOpensFeedbackAndHelp()
    {
        Boot();
        // Back appears only when the game is started from the hub, as the previous test shows.
        Assert.False(Active(Menu + "BtnBack"));
        Assert.False(Active(Menu + "PromoBtn1"));
        Assert.False(Active(Menu + "VideoShareBtn"));
        // Submit is clicked with nothing typed and still logs the success toast.
        Play("click " + Menu + "BtnfeedBack", "frames 1", "click UIManager/Normal/FeedBackPanel/bg/submitBtn",
             "click UIManager/Normal/FeedBackPanel/bg/closeBtn");
        Assert.Contains("[Toast] 提交成功", Logs);
        Assert.False(Active("UIManager/Normal/FeedBackPanel"));
        Play("click " + Menu + "ButtonLayout/Help_Button");
        Assert.True(Active("UIManager/Normal/HelpNewView"));
        Play("click UIManager/Normal/HelpNewView/allclose_Button");
        Assert.False(Active("UIManager/Normal/HelpNewView"));
    }

    [Fact]
    public void LeaderboardListsTheRanksAndTheOwnRow()
    {
        // Submitted before Boot, so the list already holds the score when the window opens.
        welvabex.GameRank.submitRankScore("hddts", "120", null);
        Boot();
        Play("click " + Menu + "ButtonLayout/Rank_Button");
        string mine = "UIManager/Normal/ListNewView/mine-case/";
        Assert.Equal("120", Engine.FindPath(mine + "cord").GetComponent<Text>().text);
        // At first place the own row shows its medal image. With no profile saved, the woman photo
        // is the one shown.
        Assert.True(Engine.FindPath(mine + "first").GetComponent<Image>().enabled);
        Assert.True(Active(mine + "photo-case/photo-size/woman"));
        Assert.False(Active(mine + "photo-case/photo-size/man"));
        // case(Clone) without "#N" is the first list row, which holds the player's own 120.
        Assert.False(Active("UIManager/Normal/ListNewView/ScrollView/Viewport/Content/case(Clone)/photo-case/photo-size/man"));
        Assert.Equal("120", Engine.FindPath("UIManager/Normal/ListNewView/ScrollView/Viewport/Content/case(Clone)/cord").GetComponent<Text>().text);
        Play("click UIManager/Normal/ListNewView/allclose_Button");
        Assert.False(Active("UIManager/Normal/ListNewView"));

        // Six players pass the player, who turns male: the reused own row loses its medal and photo.
        OtherPlayers("hddts", 200, 300, 400, 500, 600, 700);
        welvabex.GameRank.submitUserInfo("hddts", new UserInfo { userName = "洞主", sex = 1, headImgUrl = "1" }, null);
        Play("click " + Menu + "ButtonLayout/Rank_Button");
        // With six higher scores the own row reads rank 7. The same row object is reused, so its
        // medal and photo must be switched off, not merely left as they were.
        Assert.Equal("7", Engine.FindPath(mine + "list").GetComponent<Text>().text);
        Assert.False(Engine.FindPath(mine + "first").GetComponent<Image>().enabled);
        Assert.True(Active(mine + "photo-case/photo-size/man"));
        Assert.False(Active(mine + "photo-case/photo-size/woman"));
    }

    [Fact]
    public void AnUnlockedSkinBecomesTheCurrentOneAndALockedOneShowsItsCondition()
    {
        // Owning 2002 before Boot unlocks the second cell, because "#2" is the second clone and
        // maps to skin 2002.
        welvabex.GameRank.setSelfGoods("hddts", 2002, 1);
        Boot();
        Play("click " + Menu + "ButtonLayout/Skin_Button", "click " + Skins + "2");
        Assert.Equal(2002, Goods(3000));
        Assert.True(Engine.FindPath(Skins + "2/choose").GetComponent<Image>().enabled);
        Assert.False(Engine.FindPath(Skins + "1/choose").GetComponent<Image>().enabled);
        // The third skin is not owned, so the click leaves 3000 at 2002 and opens the unlock
        // window with its condition and no Get button.
        Play("click " + Skins + "3");
        Assert.Equal(2002, Goods(3000));
        Assert.Equal("经典模式获得第1名", Engine.FindPath("UIManager/PopUp/UnLockView/Text/Text").GetComponent<Text>().text);
        Assert.False(Active("UIManager/PopUp/UnLockView/Get"));
        // Closing must destroy the unlock window after a frame rather than hide it, which is why
        // Assert.Null is used.
        Play("click UIManager/PopUp/UnLockView/CloseBtn", "frames 1");
        Assert.Null(Engine.FindPath("UIManager/PopUp/UnLockView"));
    }

    [Fact]
    public void AWatchedVideoLendsTheSkinForAnHourAndItLocksAgainWhenTheHourIsOver()
    {
        PlayerPrefs.SetFloat("Setting_Music", 0.8f);
        Boot();
        Play("click " + Menu + "LimitTimeBtn", "click UIManager/Normal/LimitTimeView/Win/ViewBtn");
        Assert.Equal(0, Goods(2004));
        // The music volume set before Boot reaches the sound source. The first ViewBtn click, made
        // without a reward, grants nothing.
        Assert.Equal(0.8f, Engine.FindPath("SoundManager").GetComponent<AudioSource>().volume);
        // Set just before the second click, which then grants 2004.
        LyAds.testRewardNext = true;
        Play("click UIManager/Normal/LimitTimeView/Win/ViewBtn");
        Assert.Equal(1, Goods(2004));
        // The lend time is kept in seconds, and an hour is 3600. The range up to ten seconds below
        // that allows for time passing between the grant and the read.
        Assert.InRange(PlayerPrefs.GetFloat("2004"), 3590f, 3600f);
        Assert.Contains("[Toast] 解锁成功", Logs);
        Assert.False(Active("UIManager/Normal/LimitTimeView"));
        // Dismissing the review prompt with No grants nothing, so 2005 stays 0.
        Play("click UIManager/TopBar/ShowNewComment/No");
        Assert.Equal(0, Goods(2005));

        // Two seconds of the hour are left when the skins open; the frog is worn meanwhile.
        PlayerPrefs.SetString("2004time", DateTime.Now.AddSeconds(2).ToString());
        Play("click " + Menu + "ButtonLayout/Skin_Button", "click " + Skins + "4");
        Assert.Equal(2004, Goods(3000));
        Assert.Equal("00:01", Engine.FindPath(Skins + "4/TimeTxt").GetComponent<Text>().text);
        // 130 frames must run past the two seconds. The skin is then taken back, the worn skin
        // falls back to 2001, and the cell shows its lock.
        Play("frames 130");
        Assert.Equal(0, Goods(2004));
        Assert.Equal(2001, Goods(3000));
        Assert.True(Engine.FindPath(Skins + "4/lock").GetComponent<Image>().enabled);
    }

    [Fact]
    public void TheTimedSkinsCellShowsItsLimitMarker()
    {
        Boot();
        Play("click " + Menu + "ButtonLayout/Skin_Button");
        Assert.True(Active(Skins + "4/Limit"));
        Assert.False(Active(Skins + "3/Limit"));
    }

    [Fact]
    public void TheTimedSkinWindowStillOpensOnceTheSkinIsWonAndLent()
    {
        // Three wins are set before Boot so the timed skin counts as won. Lending it as well must
        // not break reopening the window, which then hides ViewBtn.
        PlayerPrefs.SetInt("BattleWinCount", 3);
        Boot();
        LyAds.testRewardNext = true;
        Play("click " + Menu + "LimitTimeBtn", "click UIManager/Normal/LimitTimeView/Win/ViewBtn", "click " + Menu + "LimitTimeBtn");
        Assert.DoesNotContain(Logs, l => l.StartsWith("Exception"));
        Assert.True(Active("UIManager/Normal/LimitTimeView"));
        Assert.False(Active("UIManager/Normal/LimitTimeView/Win/ViewBtn"));
    }

    [Fact]
    public void SubmittingSettingsWithUntouchedSlidersKeepsTheVolumes()
    {
        PlayerPrefs.SetFloat("Setting_Music", 1f);
        PlayerPrefs.SetFloat("Setting_Sfx", 1f);
        Boot();
        // Neither slider is moved, so submitting must keep both stored volumes and the source
        // volume at 1.
        Play("click " + Menu + "ButtonLayout/Setting_Button", "click UIManager/Normal/SetNewView/sure_Button");
        Assert.Equal(1f, PlayerPrefs.GetFloat("Setting_Music"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("Setting_Sfx"));
        Assert.Equal(1f, Engine.FindPath("SoundManager").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void SettingsCheckTheNameAndKeepProfileAndVolumes()
    {
        welvabex.GameRank.submitUserInfo("hddts", new UserInfo { userName = "洞主", sex = 1, headImgUrl = "1" }, null);
        Boot();
        string set = "UIManager/Normal/SetNewView/";
        // The typed name contains a disallowed word, so submit must log the toast and keep the
        // window open.
        Play("click " + Menu + "ButtonLayout/Setting_Button", "type " + set + "name/name_Input shit", "click " + set + "sure_Button");
        Assert.Contains("[Toast] 名字中含有非法字符,请重新输入", Logs);
        Assert.True(Active("UIManager/Normal/SetNewView"));
        // The man toggle starts on because the profile was saved with sex 1 before Boot.
        Assert.True(Engine.FindPath(set + "sex/mansexcase_Toggle").GetComponent<Toggle>().isOn);
        // Choosing the woman toggle saves sex 2 with headImgUrl "2". Music_Slider drives
        // Setting_Music and the source volume, while Audio_Slider drives Setting_Sfx only.
        Play("type " + set + "name/name_Input 洞主", "toggle " + set + "sex/womansexcase_Toggle on",
             "slide " + set + "Music_Slider 0.25", "slide " + set + "Audio_Slider 0.5", "click " + set + "sure_Button");
        Assert.False(Active("UIManager/Normal/SetNewView"));
        UserInfo user = welvabex.GameRank.getSelfInfo("hddts");
        Assert.Equal("洞主", user.userName);
        Assert.Equal(2, user.sex);
        Assert.Equal("2", user.headImgUrl);
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Setting_Music"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Setting_Sfx"));
        Assert.Equal(0.25f, Engine.FindPath("SoundManager").GetComponent<AudioSource>().volume);
        Assert.Contains("[Toast] 提交成功", Logs);
    }

    [Fact]
    public void TheStoreReviewPromptGivesItsSkinOnlyAfterTheReview()
    {
        Boot();
        LyAds.testRewardNext = true;
        Play("click " + Menu + "LimitTimeBtn", "click UIManager/Normal/LimitTimeView/Win/ViewBtn");
        Assert.True(Active("UIManager/TopBar/ShowNewComment"));
        Assert.Equal(0, Goods(2005));
        Assert.False(Active("UIManager/PopUp/ShowText/bigeye_icon"));
        // The lent skin brings up the review prompt. Only Go grants 2005 and shows bigeye_icon,
        // and it also closes the prompt.
        Play("click UIManager/TopBar/ShowNewComment/Go");
        Assert.Equal(1, Goods(2005));
        Assert.False(Active("UIManager/TopBar/ShowNewComment"));
        Assert.True(Active("UIManager/PopUp/ShowText/bigeye_icon"));
    }
}
