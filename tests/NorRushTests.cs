/*
 * Plays NORNEREN's Rush mode from the menu through taps and trigger messages between the ball and
 * road objects, then checks the HUD, goods, road state and end screens. RunFromTheMenu brings each
 * test to a running ball, and Crash is a ready trigger against a cone on barrier row 1, used to
 * end a run or reach the revive offer.
 */
using System.IO;
using UnityEngine;
using welvabex;
using Xunit;

/// <summary>
/// NORNEREN's Rush mode, started from the menu behind the licence check (the calls of its success branch, made
/// through the host), as a try in the player does. Taps are input, pickups and crashes trigger messages.
/// </summary>
public class NorRushTests : NorTest
{
    private const string Ball = "Player/Control/RealyControl";
    private const string Crash = "trigger " + Ball + " Road/Barriers/1/Row/cone_L/cone";

    /// <summary>From the menu to a running ball: Rush, skip the trial, tap to start, the countdown.</summary>
    private void RunFromTheMenu(int diamonds = 0, bool firstRun = false)
    {
        GameRank.setSelfGoods("norneren", 1001, diamonds);
        // Leaving goods 4567 unset gives the first-run path; the first test checks its guide text
        // and that the run then sets 4567 to 1.
        if (!firstRun) GameRank.setSelfGoods("norneren", 4567, 1);
        StartBehindTheCheck();
        // The 400 frames cover the loading panel and scene load, and the 250 after the start tap
        // cover the countdown, so the ball is already running on return.
        Play(
            "click " + Ui + "BackgroundPanel(Clone)/StartPanel/RushBtn", "frames 1",
            "click " + Ui + "BackgroundPanel(Clone)/TrySkinPanel/jumpOverBtn", "frames 400");
        Assert.Equal("RushScene", ActiveScene);
        Play("click " + Ui + "ClickToStartGamePanel(Clone)/bg", "frames 250");
    }

    private static bool Active(string path) { return Engine.FindPath(path) != null && Engine.FindPath(path).activeInHierarchy; }
    private static int Score() { return int.Parse(Text(Ui + "RushMainUI(Clone)/Score")); }
    /// <summary>
    /// Reads the generated road mesh's material colour, which the first test expects to change as
    /// the run goes on.
    /// </summary>
    private static Color RoadColor() { return Engine.FindPath("Road/Generator/Create Mesh/Mesh").GetComponent<Renderer>().material.GetColor("_Color"); }
    /// <summary>
    /// A tap mirrors this local x, so a lane at x moves to -x, compared to three decimal places.
    /// </summary>
    private static float Lane() { return Engine.FindPath("Player/Control").transform.localPosition.x; }

    [Fact]
    public void ARunCountsTapsSwitchLanesRowsAndDiamondsAddAndCombosCheer()
    {
        RunFromTheMenu(firstRun: true);
        int before = Score();
        Color road = RoadColor();
        Vector3 ball = Engine.FindPath("Player").transform.position;
        Play("frames 60");
        Assert.True(Score() > before);
        Assert.NotEqual(road, RoadColor());
        Assert.NotEqual(ball, Engine.FindPath("Player").transform.position);
        Assert.Equal("点击屏幕左右移动来躲避障碍物", Text(Ui + "ClickToStartGamePanel(Clone)/CountDown"));
        Assert.Equal(1, Goods(4567));

        float lane = Lane();
        Play("touch 10 10", "frames 30");
        Assert.Equal(-lane, Lane(), 3);

        Play("frames 600");
        int score = Score();
        // Passing row 0 with an exit message adds at least 10 and hides that row.
        Play("trigger Road/Barriers/0/Row/Pass " + Ball + " exit");
        Assert.True(Score() >= score + 10);
        Assert.False(Active("Road/Barriers/0"));
        // Four rows and four taps a second: the combo cheer comes within the next six seconds.
        for (int row = 1; row <= 24; row++) Play("touch 10 10", "trigger Road/Barriers/" + row + "/Row/Pass " + Ball + " exit", "frames 15");
        Assert.Equal("神之手！！！", Text(Ui + "TipPanel(Clone)/WordTip"));

        // A gem pickup adds one to both the stored balance and the HUD label.
        Play("trigger Diamonds/0/Body/Gem " + Ball);
        Assert.Equal(1, Goods(1001));
        Assert.Equal("1", Text(Ui + "RushMainUI(Clone)/Diamond/Label"));
        Assert.DoesNotContain(Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void ARecycledRowShowsTheNumberOfItsNextLap()
    {
        RunFromTheMenu();
        const string num = "Road/Barriers/0/Row/cone_L/cone/Num";
        // Passing rows 0 to 50 brings row 0 back active numbered 61, and passing it again gives
        // 121, so each lap adds 60 here.
        for (int row = 0; row <= 50; row++) Play("trigger Road/Barriers/" + row + "/Row/Pass " + Ball + " exit");
        Assert.True(Active("Road/Barriers/0"));
        Assert.Equal("61", Engine.FindPath(num).GetComponent<TextMesh>().text);
        Play("trigger Road/Barriers/0/Row/Pass " + Ball + " exit");
        Assert.Equal("121", Engine.FindPath(num).GetComponent<TextMesh>().text);
    }

    [Fact]
    public void ALeftRunsHudHearsNoMoreScoresOrDiamonds()
    {
        RunFromTheMenu();
        // The first run's labels are kept; after Reset and a new run the path resolves to the new
        // HUD, which shows the diamond, while the kept labels keep their old values.
        UILabel score = Engine.FindPath(Ui + "RushMainUI(Clone)/Score").GetComponent<UILabel>();
        UILabel diamonds = Engine.FindPath(Ui + "RushMainUI(Clone)/Diamond/Label").GetComponent<UILabel>();
        Play("click " + Ui + "RushMainUI(Clone)/StopBtn", "frames 1", "click " + Ui + "RushStopPanel(Clone)/ResetButton", "frames 60");
        string left = score.text;
        Play("click " + Ui + "ClickToStartGamePanel(Clone)/bg", "frames 400", "trigger Diamonds/0/Body/Gem " + Ball);
        Assert.Equal("1", Text(Ui + "RushMainUI(Clone)/Diamond/Label"));
        Assert.Equal(left, score.text);
        Assert.Equal("0", diamonds.text);
    }

    [Fact]
    public void ReachingAThousandUnlocksSkin3001WithThePopup()
    {
        RunFromTheMenu();
        // 4100 frames of running reach 1000 and unlock Rush skin 3001 with its popup.
        Play("frames 4100");
        Assert.Equal(1, Goods(3001));
        Assert.True(Active(Ui + "UnLockSkinPanel(Clone)/Rush"));
    }

    [Fact]
    public void ACrashOffersOneReviveForFiftyDiamondsAndTheRunGoesOn()
    {
        // Sixty diamonds pay one revive of 50, leaving 10; 440 frames later the ball runs again
        // and the score climbs.
        RunFromTheMenu(diamonds: 60);
        Play(Crash, "frames 130");
        Assert.True(Active(Ui + "FuHuoPanel(Clone)/Rankback/diamond"));

        Play("click " + Ui + "FuHuoPanel(Clone)/Rankback/diamond", "frames 440");
        Assert.Equal(10, Goods(1001));
        int score = Score();
        Play("frames 60");
        Assert.True(Score() > score);

        // A crash on the other cone in the same run no longer offers a revive and shows the end
        // screen.
        Play(Crash.Replace("cone_L", "cone_R"), "frames 130");
        Assert.False(Active(Ui + "FuHuoPanel(Clone)"));
        Assert.True(Active(Ui + "RollballScore(Clone)"));
    }

    [Fact]
    public void OnlyAWatchedVideoRevivesForFree()
    {
        RunFromTheMenu(diamonds: 60);
        // An unrewarded video click leaves the run stopped; a rewarded one restores the main UI
        // without touching the 60 diamonds.
        Play(Crash, "frames 130", "click " + Ui + "FuHuoPanel(Clone)/Rankback/video", "frames 60");
        Assert.False(Active(Ui + "RushMainUI(Clone)"));

        LyAds.testRewardNext = true;
        Play("click " + Ui + "FuHuoPanel(Clone)/Rankback/video", "frames 60");
        Assert.True(Active(Ui + "RushMainUI(Clone)"));
        Assert.Equal(60, Goods(1001));
    }

    [Fact]
    public void TheEndScreenSubmitsTheScoreShowsTheBestAndReplayOrReturn()
    {
        RunFromTheMenu();
        Play("frames 120", Crash, "frames 130", "click " + Ui + "FuHuoPanel(Clone)/close", "frames 70");
        // The score just submitted for norneren_gdqq shows as current, best and first rank row,
        // with the second row at 0 and the background at alpha 0.8.
        string score = GameRank.getSelfInfo("norneren_gdqq").score_all;
        Assert.NotEqual("", score);
        string end = Ui + "RollballScore(Clone)/";
        Assert.Equal(score, Text(end + "ScoreSprite/curScore"));
        Assert.Equal("历史最高分 " + score, Text(end + "highScore"));
        Assert.Equal(score, Engine.FindPath(end + "Rankback/rankItem (0)/score").GetComponent<UILabel>().text);
        Assert.Equal("0", Text(end + "Rankback/rankItem (1)/score"));
        Assert.Equal(0.8f, Engine.FindPath(end + "bg").GetComponent<UISprite>().color.a, 3);

        // Clicking the comments panel's mask grants Rush skin 3003.
        Play("click " + Ui + "CommentsToUnlockPanel(Clone)/GoToMask");
        Assert.Equal(1, Goods(3003));

        // Replay reloads Rush at the click-to-start panel, and Return from a later end screen
        // reaches the menu.
        Play("click " + end + "ReplayButton", "frames 60");
        Assert.Equal("RushScene", ActiveScene);
        Assert.True(Active(Ui + "ClickToStartGamePanel(Clone)"));

        Play("click " + Ui + "ClickToStartGamePanel(Clone)/bg", "frames 300", Crash, "frames 130",
            "click " + Ui + "FuHuoPanel(Clone)/close", "frames 5", "click " + end + "ReturnButton", "frames 60");
        Assert.Equal("StartScene", ActiveScene);
        Assert.True(Active(Ui + "BackgroundPanel(Clone)"));
    }

    [Fact]
    public void PauseFreezesTheRunAndContinueRestartAndMenuWork()
    {
        RunFromTheMenu();
        // Pause freezes the score for 120 frames; Continue resumes it after the 250-frame
        // countdown, Reset zeroes it and Menu leaves for StartScene.
        Play("frames 60", "trigger Road/Barriers/0/Row/Pass " + Ball + " exit", "click " + Ui + "RushMainUI(Clone)/StopBtn", "frames 1");
        Assert.True(Active(Ui + "RushStopPanel(Clone)"));
        int score = Score();
        Play("frames 120");
        Assert.Equal(score, Score());

        Play("click " + Ui + "RushStopPanel(Clone)/ContinueButton", "frames 250");
        Assert.True(Score() > score);

        Play("click " + Ui + "RushMainUI(Clone)/StopBtn", "frames 1", "click " + Ui + "RushStopPanel(Clone)/ResetButton", "frames 60");
        Assert.Equal(0, Score());

        Play("click " + Ui + "ClickToStartGamePanel(Clone)/bg", "frames 250",
            "click " + Ui + "RushMainUI(Clone)/StopBtn", "frames 1", "click " + Ui + "RushStopPanel(Clone)/MainButton", "frames 60");
        Assert.Equal("StartScene", ActiveScene);
    }
}
