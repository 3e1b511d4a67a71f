/*
 * Plays two SWJM mini-games from their own scenes. The block game runs on taps, swipes and collide
 * messages, with LandLow dropping the current cube onto Base, and tests read static fields of its
 * controllers and the DataManager save. The stacking game runs on TapAt, which waits until the
 * sliding block reaches a chosen offset, so each drop's overlap, and with it the perfect, cut or
 * miss outcome, is fixed exactly.
 */
using System;
using StackingUp.Managers;
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using WFramework;
using WFramework.Managers;
using Xunit;

/// <summary>The block game (BuildingBlock) and the stacking game, played from their scenes as a user would.</summary>
public class SwjmBlockStackTests : GameTest
{
    private static string TextAt(string path) { return Engine.FindPath(path).GetComponent<Text>().text; }
    private static bool Active(string path) { return Engine.FindPath(path).activeInHierarchy; }
    /// <summary>
    /// Returns the live save data, so tests can both set and read it.
    /// </summary>
    private static Data Saved() { return WSingleton<DataManager>.Instance.GameData; }

    /// <summary>The block game after its first-play guide.</summary>
    private void StartBlockGame()
    {
        // Saved before the scene loads, so the round starts without its guide.
        Saved().isFirstBlock = false;
        DataManager.SaveByJson();
        Engine.LoadScene("BuildingBlock");
        Play("frames 2");
    }

    /// <summary>A tap speeds the cube down, and it lands on what is below it, under the top line.</summary>
    private void LandLow(string cube)
    {
        // The 25 frames after the tap let the sped-up cube fall before the collide message lands
        // it.
        Play("touch 500 900", "frames 25", "collide " + cube + " Base", "frames 1");
    }

    [Fact]
    public void TheFirstBlockGameTeachesTheSwipeThenTheTap()
    {
        Engine.LoadScene("BuildingBlock");
        // A tap brings up the finger, a swipe moves the guide on to the tap tip, and a second tap
        // closes it, sets the cube speed to 18 and clears the saved first-play flag.
        Play("frames 2", "touch 500 900", "frames 3");
        Assert.True(Active("Canvas/Guide/imgFinger"));
        Play("swipe 600 900 300 900", "frames 10");
        Assert.Equal("点击屏幕加速下落", TextAt("Canvas/Guide/txtTips"));
        Play("touch 500 900", "frames 3");
        Assert.False(Active("Canvas/Guide"));
        Assert.Equal(18f, CubeCol.speed);
        Assert.False(Saved().isFirstBlock);
    }

    [Fact]
    public void SwipesTurnTheBaseAndATapSpeedsTheCubeThatThenLands()
    {
        StartBlockGame();
        // A right swipe turns Base to -90 degrees of yaw within 14 frames; Unity's quaternion
        // equality allows a small tolerance.
        Play("swipe 300 900 600 900", "frames 14");
        Assert.True(Quaternion.Euler(0, -90, 0) == Engine.FindPath("Base").transform.rotation);
        Assert.True(CubeTipsCol.isActive);
        float y = Engine.FindPath("Cube_1").transform.position.y;
        LandLow("Cube_1");
        // The landed cube sits under Base more than 5 units below its start, scoring 1 and
        // spawning Cube_2.
        Assert.True(y - Engine.FindPath("Base/Cube_1").transform.position.y > 5f);
        Assert.Equal(1f, BuildingBlockGameCol.score);
        Assert.NotNull(Engine.FindPath("Cube_2"));
    }

    [Fact]
    public void PausingStopsTimeAndInputUntilContinueAndAgainRestarts()
    {
        StartBlockGame();
        // Pause sets timeScale to 0 and blocks input; the mask does not resume, and after Continue
        // input returns only some frames later.
        Play("click Canvas/btnPause", "frames 1");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(BaseRotate.isClick);
        Play("click Canvas/PausePanel/btnMask");
        Assert.False(BaseRotate.isLuo);
        Play("click Canvas/PausePanel/btnContinue", "frames 6");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(BaseRotate.isClick);
        Play("frames 10");
        Assert.True(BaseRotate.isClick);
        Assert.True(BaseRotate.isLuo);
        LandLow("Cube_1");
        Play("click Canvas/btnPause", "frames 1", "click Canvas/PausePanel/btnAgain", "frames 2");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, BuildingBlockGameCol.score);
        Assert.Null(Engine.FindPath("Cube_2"));
        Play("click Canvas/btnPause", "frames 1", "click Canvas/PausePanel/btnMainScence", "frames 1");
        Assert.Equal("SWJMMainScence", ActiveScene);
    }

    [Fact]
    public void ACubeAboveTheLineOffersARevivePaidInDiamondsThenEndsTheRoundWithTheWeeksTopThree()
    {
        // Sixty diamonds pay one revive of 50; the other player's 5 later tops the board above the
        // player's 4.
        GameRank.addSelfGoods("swjm", 1001, 60);
        OtherPlayers("sdels", 5);
        StartBlockGame();
        LandLow("Cube_1");
        // Cube_2 resting on Cube_1 opens the revive offer; paying removes Base/Cube_1.
        Play("collide Cube_2 Base/Cube_1", "frames 1");
        Assert.True(Active("Canvas/RevivePanel/btnRevive"));
        Play("click Canvas/RevivePanel/btnRevive", "frames 1");
        Assert.Equal(10, GameRank.getSelfGoods("swjm", 1001));
        Assert.Null(Engine.FindPath("Base/Cube_1"));
        LandLow("Cube_3");
        Play("collide Cube_4 Base/Cube_3", "frames 2");
        Assert.True(Active("Canvas/GameOverPanel"));
        Assert.Equal("4", TextAt("Canvas/GameOverPanel/txtCurrentScore"));
        Assert.Equal("历史最高分 4", TextAt("Canvas/GameOverPanel/txtHigHestScore"));
        Assert.Equal(4, Saved().maxScore);
        Assert.Equal("4", TextAt("Canvas/GameOverPanel/RankItem1/score"));
        Assert.Equal("5", TextAt("Canvas/GameOverPanel/RankItem0/score"));
    }

    [Fact]
    public void TheReviveOfferTimesOutAfterTenSecondsAndAWorseRoundKeepsTheBest()
    {
        StartBlockGame();
        // The best is set to 9 after the scene loads, so a lower round shows it unchanged.
        Saved().maxScore = 9;
        Play("collide Cube_1 Base", "frames 1");
        Assert.False(Active("Canvas/RevivePanel/btnRevive"));
        // With no diamond button offered, 540 frames bring the countdown to 1 and 70 more close
        // the panel into the game over.
        Play("frames 540");
        Assert.Equal("1", TextAt("Canvas/RevivePanel/txtJiShi"));
        Play("frames 70");
        Assert.False(Active("Canvas/RevivePanel"));
        Assert.True(Active("Canvas/GameOverPanel"));
        Assert.Equal("历史最高分 9", TextAt("Canvas/GameOverPanel/txtHigHestScore"));
    }

    [Fact]
    public void WithNoWeekBoardTheGameOverShowsThePlayerFirstEvenWithAWebAvatar()
    {
        StartBlockGame();
        // The panel is activated directly with no round played, so the player's own name fills
        // rank1 and an empty placeholder row is made.
        WSingleton<DataManager>.Instance.UserInfo = new UserInfo { userName = "Me", headImgUrl = "https://example.com/me.png" };
        Engine.FindPath("Canvas/GameOverPanel").SetActive(true);
        Play("frames 1");
        Assert.Equal("Me", TextAt("Canvas/GameOverPanel/rank1/userName"));
        Assert.NotNull(Engine.FindPath("Canvas/GameOverPanel/RankItem_Empty1"));
    }

    [Fact]
    public void AWatchedVideoRevivesTheBlockGame()
    {
        StartBlockGame();
        Play("collide Cube_1 Base", "frames 1", "click Canvas/RevivePanel/voideReviveBtn", "frames 1");
        Assert.True(Active("Canvas/RevivePanel"));
        LyAds.testRewardNext = true;
        Play("click Canvas/RevivePanel/voideReviveBtn", "frames 1");
        Assert.False(Active("Canvas/RevivePanel"));
        Assert.NotNull(Engine.FindPath("Cube_2"));
    }

    private static Transform TopStack()
    {
        Transform holder = Engine.FindPath("StackHolder").transform;
        return holder.GetChild(holder.childCount - 1);
    }

    /// <summary>Taps once the sliding block is at offset on its axis (x, or z when alongZ), a frame after the last tap at least.</summary>
    private void TapAt(float offset, bool alongZ)
    {
        // Polls a frame at a time, for at most 400 frames, until the block is within 0.042 of the
        // offset, then taps anyway; TapAt(1f, true) taps once z lies between 0.958 and 1.042.
        for (int i = 0; i < 400; i++)
        {
            Play("frames 1");
            Vector3 p = TopStack().position;
            if (Math.Abs((alongZ ? p.z : p.x) - offset) < 0.042f) break;
        }
        Play("touch 500 900", "frames 1");
    }

    private void StartStacking()
    {
        Engine.LoadScene("StackingUp");
        Play("frames 125");
    }

    [Fact]
    public void APerfectDropScoresTheComboAndAnOffsetDropIsCut()
    {
        StartStacking();
        Assert.True(Active("UI_StackingUp/txtGuide"));
        // A tap at 0 on x is a perfect match worth 2 and passes the guide.
        TapAt(0f, false);
        Assert.Contains("Perfect match!", Logs);
        Assert.Equal("2", TextAt("UI_StackingUp/txtScore"));
        Assert.False(Active("UI_StackingUp/txtGuide"));
        Assert.True(Saved().isGuidePass);

        // At 1 on z the 3-deep block keeps 3 - 1 = 2, centred at (0 + 1) / 2 = 0.5, and the
        // cut-off part becomes one fragment.
        TapAt(1f, true);
        Assert.Contains("Matched but not perfect.", Logs);
        Assert.Equal("3", TextAt("UI_StackingUp/txtScore"));
        Transform cut = Engine.FindPath("StackHolder/Stack_2").transform;
        Assert.True(new Vector3(3f, 0.5f, 2f) == cut.localScale);
        Assert.True(new Vector3(0f, 0.5f, 0.5f) == cut.position);
        Assert.Equal(1, Engine.FindPath("FragmentHolder").transform.childCount);
    }

    [Fact]
    public void EightPerfectDropsGrowTheBlockBackAndSpeedItUpAndEveryFifthFloorSpeedsTheGame()
    {
        StartStacking();
        StackGameController game = WMonoSingleton<StackGameController>.Instance;
        // The first tap at 1 on x narrows the block to 2, centred at 0.5, so the loop's drops at
        // 0.5 on x and 0 on z are all perfect.
        TapAt(1f, false);
        Assert.Equal(2f, TopStack().localScale.x, 3);
        for (int i = 1; i <= 8; i++)
        {
            TapAt(i % 2 == 1 ? 0f : 0.5f, i % 2 == 1);
            if (i == 4) Assert.Equal(1.55f, game.BaseMoveTime, 3);
        }
        Assert.Equal(8, game.GetComboCount());
        // Eight perfect drops leave a combo of 8, a move time of 1.6 × 0.9 and the ninth stack
        // back at width 3.
        Assert.Equal(1.6f * 0.9f, game.GetCurrentMoveTime(), 3);
        Assert.Contains("Resize and Vfx!", Logs);
        Assert.Equal(3f, Engine.FindPath("StackHolder/Stack_9").transform.localScale.x, 3);
    }

    [Fact]
    public void AMissOffersARevivePaidInDiamondsOrByVideo()
    {
        StartStacking();
        // At -3.5 the 3-wide block misses the one below entirely, so the revive panel opens at 50.
        TapAt(-3.5f, false);
        Assert.Contains("LOL, no match at all!", Logs);
        Assert.True(Active("UI_StackingUp/revivePanel"));
        Assert.Equal("50", TextAt("UI_StackingUp/revivePanel/txtRevivePrice"));
        Play("click UI_StackingUp/revivePanel/btnDiamondRevive");
        Assert.Contains("[Toast] 钻石不足", Logs);
        Assert.True(Active("UI_StackingUp/revivePanel"));

        LyAds.testRewardNext = true;
        Play("click UI_StackingUp/revivePanel/btnVideoRevive", "frames 1");
        Assert.False(Active("UI_StackingUp/revivePanel"));
        TapAt(0f, false);
        Assert.Contains("Perfect match!", Logs);

        // With 120 diamonds the second revive costs 100, leaving 20, and the third miss finds no
        // revives left.
        GameRank.addSelfGoods("swjm", 1001, 120);
        TapAt(-3.5f, true);
        Assert.DoesNotContain(Logs, l => l.StartsWith("Exception"));
        Assert.Equal("100", TextAt("UI_StackingUp/revivePanel/txtRevivePrice"));
        Play("click UI_StackingUp/revivePanel/btnDiamondRevive", "frames 1");
        Assert.Equal(20, GameRank.getSelfGoods("swjm", 1001));
        Assert.Equal("20", TextAt("UI_StackingUp/txtDiamond"));
        Assert.False(Active("UI_StackingUp/revivePanel"));
        TapAt(-3.5f, true);
        Assert.Contains("Revive checked, can't revive, ran out reviveTimes.", Logs);
    }

    [Fact]
    public void GameOverSubmitsTheScoreKeepsTheBetterBestAndRestartBlowsTheTowerUp()
    {
        // A best of 120 is submitted before the scene loads; starting logs the Woven and Soccer
        // unlocks, keeps Retro locked and leaves the unlock panel hidden.
        GameRank.submitRankScore("swjm", "120", null);
        StartStacking();
        Assert.Equal("0", TextAt("UI_StackingUp/txtScore"));
        Assert.Contains("Skin Woven UNLOCKED!", Logs);
        Assert.Contains("Skin Soccer UNLOCKED!", Logs);
        Assert.False(Saved().skinUnlockDict["Retro"]);
        Assert.Equal("Soccer", TextAt("UI_StackingUp/skinUnlockPanel/txtSkinUnlock"));
        Assert.False(Active("UI_StackingUp/skinUnlockPanel"));

        TapAt(0f, false);
        TapAt(-3.5f, true);
        // Declining the revive submits the score of 2, but the saved and shown best stay 120.
        Play("click UI_StackingUp/revivePanel/btnNoRevive", "frames 95");
        Assert.Contains("StackingUp: Submit score SUCCESS!", Logs);
        Assert.Equal(120, Saved().highestScore_Stack);
        Assert.True(Active("UI_StackingUp/gameOverPanel"));
        Assert.Equal("2", TextAt("UI_StackingUp/gameOverPanel/txtFinalScore"));
        Assert.Equal("120", TextAt("UI_StackingUp/gameOverPanel/txtBestScore"));

        // Restart takes 215 frames to bring the tower back to two blocks, after which a perfect
        // drop scores 2 again.
        Play("click UI_StackingUp/gameOverPanel/btnRestart", "frames 215");
        Assert.Equal(2, Engine.FindPath("StackHolder").transform.childCount);
        Assert.Equal("0", TextAt("UI_StackingUp/txtScore"));
        TapAt(0f, false);
        Assert.Equal("2", TextAt("UI_StackingUp/txtScore"));
    }
}
