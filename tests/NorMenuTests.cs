/*
 * Drives NORNEREN's start menu through clicks, toggles, typed text and sliders, after seeding
 * saved state through GameRank, LimitTimeMgr or the lysdk_server.json file, and then checks goods,
 * PlayerPrefs, labels and active panels. Most tests enter through StartBehindTheCheck; the first
 * loads AppStart itself to see the refused path. Goods ids serve both as ownership flags and as
 * stores for the chosen skin ids, so each test seeds only the ids its case needs.
 */
using System;
using System.IO;
using UnityEngine;
using welvabex;
using Xunit;

/// <summary>
/// NORNEREN's start and main menu. Past the start, each test begins behind the licence check: it makes the calls of
/// the check's success branch through the host, as a try in the player does.
/// </summary>
public class NorMenuTests : NorTest
{
    private const string Menu = Ui + "BackgroundPanel(Clone)/";
    private const string TrySkin = Menu + "TrySkinPanel/";

    /// <summary>
    /// No null check here, so every path given must exist.
    /// </summary>
    private static bool Active(string path) { return Engine.FindPath(path).activeInHierarchy; }

    [Fact]
    public void RefusedCheckLogsTheFailureAndStillLoadsTheMenuWithoutTheUiRoot()
    {
        // Loading AppStart directly leaves the check refused; two frames later the failure is
        // logged and the menu scene runs without the uiroot clone.
        Engine.LoadScene("AppStart");
        Play("frames 2");
        Assert.Contains("初始化失败", Logs);
        Assert.Equal("StartScene", ActiveScene);
        Assert.NotNull(Engine.FindPath("BackgroundPanel(Clone)"));
        Assert.Null(Engine.FindPath("uiroot(Clone)"));
    }

    [Fact]
    public void TabsSlideInTheirPagesAndAClosedPageClearsTheTab()
    {
        StartBehindTheCheck();
        // Opening Help right after Sign hides the Sign page, and only the selected tab's
        // selecticon shows.
        Play("click " + Menu + "TabList/SignBtn", "frames 30", "click " + Menu + "TabList/HelpBtn", "frames 30");
        Assert.False(Active(Ui + "SignPanel(Clone)"));
        Assert.True(Active(Ui + "HelpPanel(Clone)"));
        Assert.True(Active(Menu + "TabList/HelpBtn/selecticon"));

        Play("click " + Ui + "HelpPanel(Clone)/closeBtn");
        Assert.False(Active(Ui + "HelpPanel(Clone)"));
        Assert.False(Active(Menu + "TabList/HelpBtn/selecticon"));
        Assert.DoesNotContain(Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void SecondDayOfTheStreakPaysDoubleForAWatchedVideoAndUnlocksSkin3005()
    {
        // The save file records one day signed, last on yesterday's local date, so today's sign is
        // the streak's second day; the directory is created first so the write can succeed.
        string yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "lysdk_server.json"),
            "{\"modes\":{\"norneren\":{\"goods\":{\"1001\":100},\"signNum\":1,\"lastSignDate\":\"" + yesterday + "\"}}}");
        StartBehindTheCheck();
        Play("click " + Menu + "TabList/SignBtn", "frames 30");

        LyAds.testRewardNext = true;
        // With the reward granted the balance goes from 100 to 200, and the second day also
        // unlocks Rush skin 3005 with its popup.
        Play("click " + Ui + "SignPanel(Clone)/signBtn", "frames 1");
        Assert.Equal(200, Goods(1001));
        Assert.Equal("200", Text(Menu + "Diamond/Label"));
        Assert.Equal(1, Goods(3005));
        Assert.True(Active(Ui + "UnLockSkinPanel(Clone)/Rush"));
    }

    [Fact]
    public void AVideoClosedEarlyPaysNothingAndLeavesTheSignButton()
    {
        StartBehindTheCheck();
        // No reward is granted, so the balance ends at 50 and the sign button stays active.
        Play("click " + Menu + "TabList/SignBtn", "frames 30", "click " + Ui + "SignPanel(Clone)/signBtn", "frames 1");
        Assert.Equal(50, Goods(1001));
        Assert.True(Active(Ui + "SignPanel(Clone)/signBtn"));
    }

    [Fact]
    public void SettingsRejectABadNameThenSaveNameSexAndVolumes()
    {
        StartBehindTheCheck();
        string s = Ui + "SettingPanel(Clone)/";
        // The typed name trips the sensitive-word check: a toast appears and nothing is saved, as
        // the missing YY key shows.
        Play("click " + Menu + "TabList/SettingBtn", "frames 30", "type " + s + "nameInput 傻逼", "click " + s + "SureBtn");
        Assert.Contains("名字中含有敏感字，请重新输入", LyGames.toasts);
        Assert.False(PlayerPrefs.HasKey("YY"));

        // A valid entry saves all at once: name and sex 1 for woman to the player's info, music
        // volume to YY, sound volume to YX.
        Play("type " + s + "nameInput Ann", "toggle " + s + "SexSelect/woman on", "slide " + s + "MusicSlider/bg 0.3",
            "slide " + s + "SoundSlider/bg 0.6", "click " + s + "SureBtn");
        UserInfo user = GameRank.getSelfInfo("norneren");
        Assert.Equal("Ann", user.userName);
        Assert.Equal(1, user.sex);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("YY"));
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("YX"));
        Assert.True(Active(s + "photo/woman"));
    }

    [Fact]
    public void LeaderboardsListEachPlayersBestOfTheWeekAndThePlayersOwnRow()
    {
        // Submitted twice, the player appears once, at the better 800, below the other player's
        // 1200 and with the second-place mark; on the Jump board the player reads as unranked.
        GameRank.submitRankScore("norneren_gdqq", "800", null);
        GameRank.submitRankScore("norneren_gdqq", "500", null);
        OtherPlayers("norneren_gdqq", 1200);
        OtherPlayers("norneren_lxty", 77);
        StartBehindTheCheck();
        Play("click " + Menu + "TabList/RankingsBtn", "frames 30");
        string r = Ui + "RankingsPanel(Clone)/";
        Assert.Equal("P1", Text(r + "RushRank/Tab/Grid/0/Name"));
        Assert.Equal("800", Text(r + "RushRank/Tab/Grid/1/Score"));
        Assert.Null(Engine.FindPath(r + "RushRank/Tab/Grid/2"));
        Assert.True(Active(r + "RushRank/Self/TwoRabking"));
        Assert.Equal("77", Text(r + "JumpRank/Tab/Grid/0/Score"));
        Assert.Equal("未上榜", Text(r + "JumpRank/Self/Index"));
    }

    [Fact]
    public void ChosenSkinsAreSavedOnCloseAndALockedOneShowsItsCondition()
    {
        GameRank.setSelfGoods("norneren", 3002, 1);
        GameRank.setSelfGoods("norneren", 2001, 1);
        StartBehindTheCheck();
        string s = Ui + "SkinPanel(Clone)/";
        Play("click " + Menu + "TabList/SkinBtn", "frames 30", "click " + s + "RushSkinList/UIGrid/BallClone(Clone)#4");
        Assert.Equal("分数达到7000可解锁此皮肤", Text(s + "SkinLockPanel/bg/GetLabel/Describe"));

        // Closing the panel saves the choices: goods 456 takes the Rush id 3002 and goods 789 the
        // Jump id 2001.
        Play("click " + s + "SkinLockPanel/mask", "click " + s + "RushSkinList/UIGrid/BallClone(Clone)#3",
            "click " + s + "JumpSkinList/UIGrid/BallClone(Clone)#2", "click " + s + "closeBtn");
        Assert.Equal(3002, Goods(456));
        Assert.Equal(2001, Goods(789));
    }

    [Fact]
    public void AnExpiredVideoTrialIsLockedAgainWhenTheSkinsOpen()
    {
        GameRank.setSelfGoods("norneren", 3003, 1);
        // The deadline is a round-trip time one minute past, so opening the skins finds the trial
        // expired, removes 3003 and resets goods 456 to 3000.
        LimitTimeMgr.Instance.SetVideoSkinDeadline("rush_sphere03", DateTime.Now.AddMinutes(-1).ToString("o"));
        StartBehindTheCheck();
        Play("click " + Menu + "TabList/SkinBtn", "frames 1");
        Assert.Equal(0, Goods(3003));
        Assert.Equal(3000, Goods(456));
    }

    [Fact]
    public void AWatchedVideoLendsTheChosenJumpSkinForAnHourAndJumpLoadsBehindTheMask()
    {
        StartBehindTheCheck();
        // A watched video on the trial panel grants skin 2002 and makes it the chosen Jump skin;
        // the mask then loads the level within 60 frames.
        Play("click " + Menu + "StartPanel/JumpBtn", "frames 1", "toggle " + TrySkin + "SkinTipsPanel/bg/rushSkinItems/item1 on");
        LyAds.testRewardNext = true;
        Play("click " + TrySkin + "trySkinBtn");
        Assert.Equal(1, Goods(2002));
        Assert.Equal(2002, Goods(789));
        Assert.False(LimitTimeMgr.Instance.CheckVideoSkin("jump_sphere02"));

        Play("frames 60");
        Assert.Equal("JumpyBallScene", ActiveScene);
    }

    [Fact]
    public void AnEmptySlotChosenStillLendsTheFirstOfferedSkin()
    {
        // With 3000 to 3005 owned, choosing item3 still lends 3006, the first skin offered.
        for (int id = 3000; id <= 3005; id++) GameRank.setSelfGoods("norneren", id, 1);
        StartBehindTheCheck();
        Play("click " + Menu + "StartPanel/RushBtn", "frames 1", "toggle " + TrySkin + "SkinTipsPanel/bg/rushSkinItems/item3 on");
        LyAds.testRewardNext = true;
        Play("click " + TrySkin + "trySkinBtn");
        Assert.Equal(1, Goods(3006));
    }

    [Fact]
    public void AnExpiredJumpTrialIsLockedAgainBeforeTheModeAndOfferedOnceMore()
    {
        // Only the expired 2004 loses ownership on entering Jump, and the trial panel offers a
        // skin again.
        for (int id = 2000; id <= 2005; id++) GameRank.setSelfGoods("norneren", id, 1);
        LimitTimeMgr.Instance.SetVideoSkinDeadline("jump_sphere04", DateTime.Now.AddMinutes(-1).ToString("o"));
        StartBehindTheCheck();
        Play("click " + Menu + "StartPanel/JumpBtn", "frames 1");
        Assert.Equal(0, Goods(2004));
        Assert.True(Active(TrySkin + "skin"));
    }

    [Fact]
    public void AfterTheEventCleanupTheMenuStillLeavesForRush()
    {
        StartBehindTheCheck();
        Play("call NORNEREN_EventCenter.Cleanup", "click " + Menu + "StartPanel/RushBtn", "frames 1", "click " + TrySkin + "jumpOverBtn", "frames 400");
        Assert.Equal("RushScene", ActiveScene);
    }

    [Fact]
    public void ATabClearedBeforeItWasEverSelectedShowsItsPlainIcon()
    {
        // Built by hand with an inactive notselecticon, so SetNotActivity runs on a toggle that
        // was never selected.
        GameObject tab = new GameObject("Tab", typeof(UIButton));
        GameObject plain = new GameObject("notselecticon");
        plain.transform.SetParent(tab.transform);
        plain.SetActive(false);
        new GameObject("selecticon").transform.SetParent(tab.transform);
        tab.AddComponent<NORNEREN_CustomToggle>().SetNotActivity();
        Assert.True(plain.activeSelf);
    }

    [Fact]
    public void WithEveryRushSkinOwnedRushLoadsWithoutTheTrial()
    {
        for (int id = 3000; id <= 3007; id++) GameRank.setSelfGoods("norneren", id, 1);
        Play("call NORNEREN_EventCenter.Cleanup"); // drops what earlier tests' Rush screens left, as at a fresh start
        StartBehindTheCheck();
        // With every Rush skin owned nothing is left to try, so one click reaches the scene with
        // no trial step.
        Play("click " + Menu + "StartPanel/RushBtn", "frames 400");
        Assert.Equal("RushScene", ActiveScene);
    }

    [Fact]
    public void SkippingTheTrialLoadsRushThroughTheLoadingPanel()
    {
        StartBehindTheCheck();
        // Thirty frames after skipping, the loading panel is up and the menu panel already gone;
        // the scene takes up to 400 frames more.
        Play("click " + Menu + "StartPanel/RushBtn", "frames 1", "click " + TrySkin + "jumpOverBtn", "frames 30");
        Assert.True(Active(Ui + "LoadingPanel(Clone)"));
        Assert.Null(Engine.FindPath(Menu));
        Play("frames 400");
        Assert.Equal("RushScene", ActiveScene);
    }
}
