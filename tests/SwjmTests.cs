/*
 * Plays the SWJM main scene and the brick puzzle scenes the way a player would, through Engine and
 * Play steps, and checks saved data, singletons and UI afterwards. Each test first seeds persisted
 * state, such as a server JSON file, GameRank goods and scores, or LimitTimeMgr deadlines. It then
 * loads a scene and runs a few frames so the panels build before it clicks, types, drags or sends
 * messages. LyAds.testRewardNext makes the next rewarded video count as watched, and without it
 * every reward branch is skipped. Engine.Reset followed by LoadScene shows what survives a
 * relaunch.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using WFramework;
using WFramework.Managers;
using Xunit;

/// <summary>The SWJM main scene's panels and the brick puzzle, played from their scenes as a user would.</summary>
public class SwjmTests : GameTest
{
    /// <summary>
    /// The #n suffixes pick among the cloned skin items: in these tests #1 is the Default skin, #2
    /// is Woven and #3 is Soccer.
    /// </summary>
    private const string Skins = "Canvas/SkinPage/ScrollView/skinGrids/skinItem(Clone)";

    private static string TextAt(string path) { return Engine.FindPath(path).GetComponent<Text>().text; }
    private static bool Active(string path) { return Engine.FindPath(path).activeInHierarchy; }
    /// <summary>
    /// Returns the live DataManager data, so a read made after a Play step sees what that step
    /// changed.
    /// </summary>
    private static Data Saved() { return WSingleton<DataManager>.Instance.GameData; }

    [Fact]
    public void SignInPaysTheDaysDiamondsDoubledOnlyByAWatchedVideoAndAFullStreakStartsOver()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        // Seven signs are already done and the last one was yesterday, so today is due and the
        // streak is complete.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "lysdk_server.json"), "{\"modes\":{\"swjm\":"
            + "{\"signNum\":7,\"lastSignDate\":\"" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "\"}}}");
        Engine.LoadScene("SWJMMainScence");
        Play("frames 2");
        // A complete streak starts over, so day one is marked for today and day seven shows no
        // done mark.
        Assert.Equal("sign_today", Engine.FindPath("Canvas/SignInPanel/SignInDay/day1").GetComponent<Image>().sprite.name);
        Assert.False(Active("Canvas/SignInPanel/SignInDay/day7/imgDone"));
        // Without a watched video the click pays nothing, and the sign stays due; 130 frames let
        // the ad flow finish.
        Play("click Canvas/SignInPanel/btnSginInDay", "frames 130");
        Assert.True(GameSign.isNeedSign("swjm"));
        Assert.Equal(0, GameRank.getSelfGoods("swjm", 1001));

        LyAds.testRewardNext = true;
        Play("click Canvas/SignInPanel/btnSginInDay", "frames 130");
        // Twenty is day one's pay doubled by the video, and the sign count restarts at 1.
        Assert.Equal(20, GameRank.getSelfGoods("swjm", 1001));
        Assert.Equal(1, GameSign.getSignNum("swjm"));
        Assert.False(Active("Canvas/SignInPanel"));
    }

    [Fact]
    public void SettingsCheckTheNicknameSubmitTheSexAndKeepTheVolume()
    {
        Engine.LoadScene("SWJMMainScence");
        // The word filter rejects this nickname, so the toast appears and nothing is submitted.
        Play("frames 2", "type Canvas/SetPage/inputName 傻逼", "click Canvas/SetPage/btnSure");
        Assert.Contains("[Toast] 昵称包含非法字符", Logs);
        Play("type Canvas/SetPage/inputName Tom", "click Canvas/SetPage/btnWoman", "slide Canvas/SetPage/sldMusic 0.3",
            "frames 2", "click Canvas/SetPage/btnSure");
        // btnWoman is stored as sex 1.
        UserInfo info = GameRank.getSelfInfo("swjm");
        Assert.Equal("Tom", info.userName);
        Assert.Equal(1, info.sex);

        // The volume set before btnSure must come back after a relaunch.
        Engine.Reset();
        Engine.LoadScene("SWJMMainScence");
        Play("frames 2");
        Assert.Equal(0.3f, Engine.FindPath("Canvas/SetPage/sldMusic").GetComponent<Slider>().value);
    }

    [Fact]
    public void AWatchedVideoLendsALockedSkinForAnHourAndAClickChoosesAnOpenSkin()
    {
        Engine.LoadScene("SWJMMainScence");
        // Trying a locked skin without a watched video leaves the Default skin chosen.
        Play("frames 2", "click " + Skins + "#2/btnMask", "click Canvas/SkinPage/imgLockTips/btnTry");
        Assert.Equal("Default", Saved().currentSkinID);

        LyAds.testRewardNext = true;
        Play("click " + Skins + "#2/btnMask", "click Canvas/SkinPage/imgLockTips/btnTry");
        // A watched video chooses the skin, marks it unlocked and hides its lock mask, and
        // CheckVideoSkin reports false while the hour runs.
        Assert.Equal("Woven", Saved().currentSkinID);
        Assert.True(Saved().skinUnlockDict["Woven"]);
        Assert.False(Active(Skins + "#2/btnMask"));
        Assert.False(WSingleton<LimitTimeMgr>.Instance.CheckVideoSkin("Woven"));

        // An open skin is chosen by a plain click, with no video needed.
        Play("click " + Skins + "#1");
        Assert.Equal("Default", Saved().currentSkinID);
    }

    [Fact]
    public void AnExpiredTrialSkinIsLockedAgainAndTheDefaultChosenForGood()
    {
        Engine.LoadScene("SWJMMainScence");
        LyAds.testRewardNext = true;
        Play("frames 2", "click " + Skins + "#3/btnMask", "click Canvas/SkinPage/imgLockTips/btnTry");
        // The loan's deadline is moved a minute into the past, written in the round-trip "o"
        // format.
        WSingleton<LimitTimeMgr>.Instance.SetVideoSkinDeadline("Soccer", DateTime.Now.AddMinutes(-1).ToString("o", CultureInfo.InvariantCulture));

        // Two launches show that the expiry handled at the first one still holds at the next, not
        // just once.
        for (int launch = 0; launch < 2; launch++)
        {
            Engine.Reset();
            Engine.LoadScene("SWJMMainScence");
            Play("frames 2");
        }
        Assert.False(Saved().skinUnlockDict["Soccer"]);
        Assert.Equal("Default", Saved().currentSkinID);
        Assert.True(Active(Skins + "#3/btnMask"));
    }

    [Fact]
    public void TheLeaderboardShowsEachBoardsWeekAndThePlayersOwnRow()
    {
        // The player's own score of 30 goes on the swjm board, and a separate score goes on the
        // sdels board.
        GameRank.submitRankScore("swjm", "30", null);
        OtherPlayers("swjm", 12);
        GameRank.submitRankScore("sdels", "7", null);
        Engine.LoadScene("SWJMMainScence");
        Play("frames 2");
        Assert.Equal("30", TextAt("Canvas/RankPanel/rankList/RankItem0/score"));
        Assert.True(Active("Canvas/RankPanel/rankList/RankItem0/crownRank"));
        // The second row holds the lower score, so rows run from highest to lowest with the crown
        // on the top row.
        Assert.Equal("12", TextAt("Canvas/RankPanel/rankList/RankItem1/score"));
        Assert.Equal("1", TextAt("Canvas/RankPanel/userRankWindow/numRank"));
        Assert.Equal(6, Engine.FindPath("Canvas/RankPanel/rankList").transform.childCount);

        // Switching boards reloads both the list and the player's own row from the sdels board.
        Play("click Canvas/RankPanel/btnBlockRank");
        Assert.Equal("7", TextAt("Canvas/RankPanel/rankList/RankItem0/score"));
        Assert.Equal("7", TextAt("Canvas/RankPanel/userRankWindow/score"));
    }

    [Fact]
    public void AMinorGetsTheAntiAddictionPanelOnlyOnceTheDaysHourIsOver()
    {
        Engine.LoadScene("SWJMMainScence");
        // Within the day's hour, 660 frames pass without the panel showing.
        Play("frames 660");
        Assert.False(Engine.FindPath("AntiAddiction/antiPanel").activeSelf);

        // The OneHour deadline, stored through the skin deadline store, is set in the past so the
        // day's hour counts as used.
        WSingleton<LimitTimeMgr>.Instance.SetVideoSkinDeadline("OneHour", DateTime.Now.AddSeconds(-1).ToString("o", CultureInfo.InvariantCulture));
        Engine.Reset();
        Engine.LoadScene("SWJMMainScence");
        Play("frames 610");
        Assert.True(Engine.FindPath("AntiAddiction/antiPanel").activeSelf);
    }

    [Fact]
    public void HintsPlaceThePiecesAndTheSolvedBoardPassesToTheNextLevel()
    {
        // Sixty of item 1001 pay for the hint purchase.
        GameRank.addSelfGoods("swjm", 1001, 60);
        Engine.LoadScene("BrickWorld1");
        // The solved level's picture: blue cells where the target shape and its place on the board are drawn.
        Camera cam = Engine.FindPath("Camera").GetComponent<Camera>();
        Vector3[] cells = new[] { new Vector3(-20, 20), new Vector3(-10, 20), new Vector3(-20, -20), new Vector3(-10, -20) }
            .Select(c => cam.WorldToScreenPoint(c)).ToArray();
        // The board counts as drawn only where the screen is blue, which is within 20 pixels of
        // the four target cells; every other pixel reads white.
        Engine.ScreenPixels = (x, y) => cells.Any(c => Math.Abs(x - c.x) <= 20 && Math.Abs(y - c.y) <= 20) ? Color.blue : Color.white;
        // With no hints in stock, a hint request opens the purchase popup instead.
        Play("frames 2", "send Camera Hint", "frames 1");
        Assert.True(Active("Canvas/HintGet/imglHintGetBg"));
        Play("click Canvas/HintGet/imglHintGetBg/btnUseDiamond");
        // The purchase adds 10 hints and leaves the diamond label at 10.
        Assert.Equal(10, GameRank.getSelfGoods("swjm", 1002));
        Assert.Equal("10", TextAt("Canvas/txtDiamondCount"));

        Play("send Camera Hint", "frames 1");
        // One hint places one piece on its cell, and the level stays 1 until the board is solved.
        Assert.Equal(new Vector3(-20, -20), Engine.FindPath("Canvas/pos/group1(Clone)_1").transform.position);
        Assert.Equal(1, Saved().lv);
        Play("send Camera Hint", "frames 1");
        // The hint that places the last piece solves the board: two hints are spent, and both lv
        // and maxPassLv advance to 2.
        Assert.Equal(8, GameRank.getSelfGoods("swjm", 1002));
        Assert.Equal(2, Saved().lv);
        Assert.Equal(2, Saved().maxPassLv);
        // The level label updates only after the pass delay.
        Play("frames 180");
        Assert.Equal("第2关", TextAt("Canvas/txtLv"));
    }

    [Fact]
    public void AWatchedVideoGivesFiveHintsAndThePopupStillOpensWhenTheyRunOut()
    {
        Engine.LoadScene("BrickWorld1");
        // Buying with no diamonds shows the failure image and adds no hints.
        Play("frames 2", "send Camera Hint", "frames 1", "click Canvas/HintGet/imglHintGetBg/btnUseDiamond");
        Assert.Equal(0, GameRank.getSelfGoods("swjm", 1002));
        Assert.True(Active("Canvas/HintGet/imgGetHintFalse"));

        LyAds.testRewardNext = true;
        // The video pays 5 hints, shows a toast and closes the popup.
        Play("send Camera Hint", "click Canvas/HintGet/imglHintGetBg/btnVideo");
        Assert.Equal(5, GameRank.getSelfGoods("swjm", 1002));
        Assert.Contains("[Toast] 恭喜获得5个提示", Logs);
        Assert.False(Active("Canvas/HintGet/imglHintGetBg"));

        // Running out again still opens the popup, so it is not limited to one showing.
        GameRank.setSelfGoods("swjm", 1002, 0);
        Play("send Camera Hint");
        Assert.True(Active("Canvas/HintGet/imglHintGetBg"));
    }

    [Fact]
    public void TheBrickPauseStopsTimeAndItsButtonsGoOnRestartOrLeave()
    {
        Engine.LoadScene("BrickWorld1");
        // The pause panel stops time by setting timeScale to 0.
        Play("frames 2", "send Camera PausePanelBtn", "frames 1");
        Assert.Equal(0f, Time.timeScale);
        Play("click Camera/PausePanel/btnContinue");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Active("Camera/PausePanel"));
        // Leaving for the main scene restores timeScale first, so the next scene does not start
        // frozen, and asks for the banner to close.
        Play("send Camera PausePanelBtn", "frames 1", "click Camera/PausePanel/btnMainScence", "frames 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("SWJMMainScence", ActiveScene);
        Assert.Contains("banner", LyAds.closeRequests);
    }

    [Fact]
    public void TheGuidePassesOnceThePieceIsDroppedOnTargetAndTheOtherBroughtOnTop()
    {
        Engine.LoadScene("BrickGuide");
        // A drop far from the target sends the piece back to where the drag began.
        Play("frames 2", "drag Canvas/Guide/child2 200 300 900 1500", "frames 10");
        Assert.Equal(new Vector3(200, 300), Engine.FindPath("Canvas/Guide/child2").transform.position);
        // The pass needs both steps: the piece dropped near its target and the other piece clicked
        // to bring it on top.
        Play("drag Canvas/Guide/child2 200 300 530 890", "frames 10", "click Canvas/Guide/child1", "frames 1");
        Assert.Equal("与目标图形一致,恭喜过关!", TextAt("Canvas/Guide/txtPassTips"));
        Assert.False(Saved().isFirstPlay);
        // The guide saves that the first play is over and moves on to BrickWorld1 after its delay.
        Play("frames 125");
        Assert.Equal("BrickWorld1", ActiveScene);
    }
}
