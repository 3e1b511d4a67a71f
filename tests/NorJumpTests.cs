/*
 * Plays NORNEREN's Jump mode through simulated input and physics messages. Each test first goes
 * from the menu into JumpyBallScene, then checks HUD labels, goods counts and the jump controller
 * singleton. NewestHelix finds the top helix, so each Land step collides it with the ball and lets
 * the next helix spawn. Between them the tests cover scoring, rings, diamonds, the jump helix,
 * skin unlocks, revives, the end screen and pausing.
 */
using System.Linq;
using UnityEngine;
using welvabex;
using Xunit;

/// <summary>
/// NORNEREN's Jump mode, started from the menu behind the licence check (the calls of its success branch, made
/// through the host), as a try in the player does. Taps and drags are input, landings are collision messages.
/// </summary>
public class NorJumpTests : NorTest
{
    /// <summary>
    /// HUD paths hang under the RollballStop clone in the UI root, and level paths under the level
    /// prefab's clone.
    /// </summary>
    private const string Hud = Ui + "RollballStop(Clone)/";
    private const string Level = "LxtyScene(Clone)/";
    private const string Ball = Level + "Ball";

    /// <summary>From the menu to the level: Jump, skip the trial, the mask, the level built.</summary>
    private void RunFromTheMenu(int diamonds = 0)
    {
        // Goods 1001 is the diamond balance the HUD shows; it is set before the start so revive
        // tests begin able to pay.
        GameRank.setSelfGoods("norneren", 1001, diamonds);
        StartBehindTheCheck();
        Play(
            "click " + Ui + "BackgroundPanel(Clone)/StartPanel/JumpBtn", "frames 1",
            "click " + Ui + "BackgroundPanel(Clone)/TrySkinPanel/jumpOverBtn", "frames 120");
        Assert.Equal("JumpyBallScene", ActiveScene);
    }

    /// <summary>The host path of the newest helix (name#N among same-named siblings).</summary>
    private static string NewestHelix()
    {
        // The last child of HelixRot is taken as the newest helix; the Where filter drops any
        // child Unity reports as destroyed.
        Transform rot = Engine.FindPath(Level + "HelixRot").transform;
        var helixes = Enumerable.Range(0, rot.childCount).Select(i => rot.GetChild(i).gameObject).Where(g => g).ToList();
        GameObject last = helixes.Last();
        // N counts the children sharing the last one's name, so HelixNormal, HelixNormal,
        // HelixJump gives HelixJump(Clone)#1, and three HelixNormal children give
        // HelixNormal(Clone)#3.
        return Level + "HelixRot/" + last.name + "#" + helixes.Count(g => g.name == last.name);
    }

    /// <summary>The ball lands on the newest helix, which puts the next one above it.</summary>
    private void Land(int times = 1)
    {
        // Five frames per landing let the new helix exist before the next NewestHelix lookup.
        for (int i = 0; i < times; i++) Play("collide " + NewestHelix() + " " + Ball, "frames 5");
    }

    /// <summary>
    /// A missing panel counts as inactive instead of throwing.
    /// </summary>
    private static bool Active(string path) { return Engine.FindPath(path) != null && Engine.FindPath(path).activeInHierarchy; }
    private static int Score() { return int.Parse(Text(Hud + "Score")); }
    private static NORNEREN_JumpController Jump { get { return NORNEREN_JumpController.GetInstance; } }

    [Fact]
    public void ARunTurnsTheHelixJumpsTwiceScoresRingsPicksDiamondsAndTheBoardTurnsTheLevel()
    {
        RunFromTheMenu();
        Transform rot = Engine.FindPath(Level + "HelixRot").transform;
        Quaternion turn = rot.rotation;
        // A horizontal swipe turns HelixRot, and within ten frames the ball is moving up at 20 or
        // more.
        Play("swipe 300 300 100 300", "frames 10");
        Assert.NotEqual(turn, rot.rotation);
        Assert.True(Engine.FindPath(Ball).GetComponent<Rigidbody>().velocity.y >= 20f);
        Play("touch 300 300", "frames 5");
        Assert.Equal(1, Goods(7890));

        Assert.True(Active(Hud + "Tip"));
        Land();
        Assert.False(Active(Hud + "Tip"));
        Play("frames 65");
        Assert.True(Score() >= 1);
        int score = Score();
        // A ring adds exactly 10; a diamond adds one to both the stored balance and the HUD label.
        Play("trigger " + Ball + " " + Level + "HelixRot/HelixNormal(Clone)#1/Ring");
        Assert.Equal(score + 10, Score());
        Play("trigger " + Ball + " " + Level + "HelixRot/HelixNormal(Clone)#1/Diamond", "frames 1");
        Assert.Equal(1, Goods(1001));
        Assert.Equal("1", Text(Hud + "Diamond/Label"));

        // Three more landings make the newest helix the jump kind; landing on it adds at least
        // 100, reverses the rotation and starts the background gradient.
        Land(3);
        Assert.StartsWith(Level + "HelixRot/HelixJump(Clone)", NewestHelix());
        score = Score();
        Land();
        Assert.True(Score() >= score + 100);
        Assert.True(Jump.rotateSpeed < 0);
        Assert.True(Engine.FindPath(Level + "CameraMove/back").GetComponent<NORNEREN_BackColorChange>().GetGradientUpdateStatus());
        // Thirty frames later only two helixes remain, the material index has moved to 1 and the
        // newest helix is the reversed kind.
        Play("frames 30");
        Assert.Equal(2, Engine.FindPath(Level + "HelixRot").transform.childCount);
        Assert.Equal(1, Jump.CurHelixMatIndex);
        Assert.StartsWith(Level + "HelixRot/HelixNormalReverse(Clone)", NewestHelix());
        Assert.DoesNotContain(Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void ScoreMilestonesUnlockJumpSkinsWithThePopup()
    {
        RunFromTheMenu();
        // Five landings unlock Jump skin 2001 with its popup, while 2002 waits until the score
        // passes 1000.
        Land(5);
        Assert.Equal(1, Goods(2001));
        Assert.True(Active(Ui + "UnLockSkinPanel(Clone)/Jump"));
        Assert.Equal(0, Goods(2002));
        Land(15);
        Assert.True(Score() >= 1000);
        Assert.Equal(1, Goods(2002));
    }

    [Fact]
    public void DeathOffersOneReviveForDiamondsThenTheEndScreen()
    {
        // A balance of 10 after paying from 60 shows a revive price of 50.
        RunFromTheMenu(diamonds: 60);
        Land();
        int score = Score();
        Play("collide " + Ball + " " + NewestHelix() + "/Triangle", "frames 5");
        Assert.True(Active(Ui + "FuHuoPanel(Clone)/Rankback/diamond"));

        Play("click " + Ui + "FuHuoPanel(Clone)/Rankback/diamond", "frames 130");
        Assert.Equal(10, Goods(1001));
        Assert.False(Jump.IsDie);
        Assert.True(Score() > score);

        // A second death in the same run skips the revive offer and goes straight to the end
        // screen.
        Play("collide " + Ball + " " + NewestHelix() + "/Triangle", "frames 5");
        Assert.False(Active(Ui + "FuHuoPanel(Clone)"));
        Assert.True(Active(Ui + "RollballScore(Clone)"));
    }

    [Fact]
    public void OnlyAWatchedVideoRevivesAndDecliningEnds()
    {
        RunFromTheMenu();
        Land();
        Play("collide " + Ball + " " + NewestHelix() + "/Triangle", "frames 5",
            "click " + Ui + "FuHuoPanel(Clone)/Rankback/video", "frames 60");
        Assert.True(Jump.IsDie);

        LyAds.testRewardNext = true;
        Play("click " + Ui + "FuHuoPanel(Clone)/Rankback/video", "frames 60");
        Assert.False(Jump.IsDie);
        Assert.True(Active(Hud + "Score"));

        Play("collide " + Ball + " " + NewestHelix() + "/Triangle", "frames 5");
        Assert.True(Active(Ui + "RollballScore(Clone)"));
    }

    [Fact]
    public void TheEndScreenAsksForTheInterstitialAndReplaysOrReturns()
    {
        RunFromTheMenu();
        Land();
        // Waiting 130 frames first makes the best on the end screen non-zero; closing the revive
        // panel takes the end-screen path that logs the level_fail interstitial request.
        Play("frames 130", "collide " + Ball + " " + NewestHelix() + "/Triangle", "frames 5",
            "click " + Ui + "FuHuoPanel(Clone)/close", "frames 5");
        Assert.Contains("[LyAds] openAd level_fail", Logs);
        string end = Ui + "RollballScore(Clone)/";
        string best = Text(end + "ScoreSprite/curScore");
        Assert.NotEqual("0", best);

        // Replay reloads the level at score 0, with the top-score label carrying the best just
        // shown.
        Play("click " + end + "ReplayButton", "frames 120");
        Assert.Equal("JumpyBallScene", ActiveScene);
        Assert.Equal("0", Text(Hud + "Score"));
        Assert.Equal("[b]最高分:[-] " + best, Text(Hud + "TopScore"));
        Assert.False(Jump.IsDie);

        Play("collide " + Ball + " " + NewestHelix() + "/Triangle", "frames 5",
            "click " + Ui + "FuHuoPanel(Clone)/close", "frames 5", "click " + end + "ReturnButton", "frames 60");
        Assert.Equal("StartScene", ActiveScene);
        Assert.True(Active(Ui + "BackgroundPanel(Clone)"));
    }

    [Fact]
    public void PauseStopsTheRunAndMutesAndResumeRestartAndHomeWork()
    {
        RunFromTheMenu();
        Land();
        AudioSource music = Engine.FindPath(Level + "CameraMove").GetComponent<AudioSource>();
        // Pause mutes the music on CameraMove and freezes the score; Continue unmutes and resumes
        // scoring, Reset restarts at 0 and Main leaves for the menu.
        Play("frames 60", "click " + Hud + "StopButton", "frames 1");
        Assert.True(Active(Ui + "StopPanel(Clone)"));
        Assert.True(music.mute);
        int score = Score();
        Play("frames 120");
        Assert.Equal(score, Score());

        Play("click " + Ui + "StopPanel(Clone)/ContinueButton", "frames 120");
        Assert.False(Active(Ui + "StopPanel(Clone)"));
        Assert.False(music.mute);
        Assert.True(Score() > score);

        Play("click " + Hud + "StopButton", "frames 1", "click " + Ui + "StopPanel(Clone)/ResetButton", "frames 120");
        Assert.Equal("0", Text(Hud + "Score"));
        Assert.False(Jump.IsDie);

        Play("click " + Hud + "StopButton", "frames 1", "click " + Ui + "StopPanel(Clone)/MainButton", "frames 60");
        Assert.Equal("StartScene", ActiveScene);
    }
}
