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
    private static Data Saved() { return WSingleton<DataManager>.Instance.GameData; }

    /// <summary>The block game after its first-play guide.</summary>
    private void StartBlockGame()
    {
        Saved().isFirstBlock = false;
        DataManager.SaveByJson();
        Engine.LoadScene("BuildingBlock");
        Play("frames 2");
    }

    /// <summary>A tap speeds the cube down, and it lands on what is below it, under the top line.</summary>
    private void LandLow(string cube)
    {
        Play("touch 500 900", "frames 25", "collide " + cube + " Base", "frames 1");
    }

    [Fact]
    public void TheFirstBlockGameTeachesTheSwipeThenTheTap()
    {
        Engine.LoadScene("BuildingBlock");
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
        Play("swipe 300 900 600 900", "frames 14");
        Assert.True(Quaternion.Euler(0, -90, 0) == Engine.FindPath("Base").transform.rotation);
        Assert.True(CubeTipsCol.isActive);
        float y = Engine.FindPath("Cube_1").transform.position.y;
        LandLow("Cube_1");
        Assert.True(y - Engine.FindPath("Base/Cube_1").transform.position.y > 5f);
        Assert.Equal(1f, BuildingBlockGameCol.score);
        Assert.NotNull(Engine.FindPath("Cube_2"));
    }

    [Fact]
    public void PausingStopsTimeAndInputUntilContinueAndAgainRestarts()
    {
        StartBlockGame();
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
        Play("click Canvas/btnPause", "frames 1", "click Canvas/PausePanel/btnMainScence", "frames 1");
        Assert.Equal("SWJMMainScence", ActiveScene);
    }

    [Fact]
    public void ACubeAboveTheLineOffersARevivePaidInDiamondsThenEndsTheRoundWithTheWeeksTopThree()
    {
        GameRank.addSelfGoods("swjm", 1001, 60);
        GameRank.submitRankScore("sdels", "5", null);
        StartBlockGame();
        LandLow("Cube_1");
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
        Saved().maxScore = 9;
        Play("collide Cube_1 Base", "frames 1");
        Assert.False(Active("Canvas/RevivePanel/btnRevive"));
        Play("frames 540");
        Assert.Equal("1", TextAt("Canvas/RevivePanel/txtJiShi"));
        Play("frames 70");
        Assert.False(Active("Canvas/RevivePanel"));
        Assert.True(Active("Canvas/GameOverPanel"));
        Assert.Equal("历史最高分 9", TextAt("Canvas/GameOverPanel/txtHigHestScore"));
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
}
