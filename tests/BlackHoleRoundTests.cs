/*
 * Drives the hole-eating game through scripted input and frame steps, from the loading menu into
 * single, classic and battle rounds, and checks scores, levels, timers, end views and saved rank
 * data. StartRound repeats the menu clicks that the first test walks through, and most tests then
 * wait past the three-second countdown before acting. Eat raises a trigger between a hole's
 * SizeScaler and a target instead of relying on physics contact, so MoveTo is only needed where
 * the code under test checks position. PlayerEatenByTheNearestHole and EatOwnBoxes set up the
 * level gap that one hole needs before it can swallow another.
 */
using System;
using System.Linq;
using BlackHole.Battle;
using BlackHole.Classic;
using BlackHole.Managers;
using BlackHole.Player;
using BlackHole.SceneObject;
using UnityEngine;
using UnityEngine.UI;
using QFramework;
using welvabex;
using Xunit;

/// <summary>The hole-eating game's rounds, started from the main menu.</summary>
public class BlackHoleRoundTests : GameTest
{
    /// <summary>
    /// Path prefix of the main menu view; the mode buttons and the final return-to-menu check both
    /// hang under it.
    /// </summary>
    private const string Menu = "UIManager/Normal/CoverNewView/";

    /// <summary>
    /// Accepts the terms, picks the mode and starts without the video boost; the closing four
    /// frames carry the load into the round scene and onto the countdown.
    /// </summary>
    private void StartRound(string modeButton)
    {
        Engine.LoadScene("LoadGame");
        Play("frames 1", "toggle LoadGame/choose on", "click LoadGame/agreeBtn", "frames 2",
             "click " + Menu + "GameLayout/" + modeButton, "click UIManager/Normal/VideoBuffView/BG/Normal",
             "click UIManager/Normal/VideoBuffView/BG/StartBtn", "frames 4");
    }

    private static GameObject Go(string path) { return Engine.FindPath(path); }
    private static string TextAt(string path) { return Go(path).GetComponent<Text>().text; }
    /// <summary>
    /// Treats a missing object the same as an inactive one, so a view that has been destroyed reads
    /// as not shown.
    /// </summary>
    private static bool Active(string path) { GameObject go = Go(path); return go != null && go.activeInHierarchy; }
    private static BlackHoleCtrl PlayerHole { get { return Go("Player").GetComponent<BlackHoleCtrl>(); } }
    /// <summary>
    /// Collects the root objects that carry the AI controller; the result is typed as BlackHoleCtrl
    /// so it can feed Eat and Scaler like the player's hole.
    /// </summary>
    private static BlackHoleCtrl[] AiHoles { get { return Engine.Roots.Select(r => r.GetComponent<EnemyAIHoleCtrl>()).Where(h => h != null).ToArray(); } }

    private static void Eat(BlackHoleCtrl hole, GameObject target)
    {
        // Raises a "stay" trigger on the hole's SizeScaler with the target, so a prop is eaten
        // whether or not it fits, and the outcome depends only on the game's own size rules.
        Host.Trigger(hole.transform.Find("SizeScaler").gameObject, target, "stay");
    }

    /// <summary>
    /// Holes eat each other through this child, so this is the object passed as the target when a
    /// hole is eaten.
    /// </summary>
    private static GameObject Scaler(BlackHoleCtrl hole) { return hole.transform.Find("SizeScaler").gameObject; }

    /// <summary>The AI hole nearest the player eats the props where it stands, grows, and eats the player, who walks onto it.</summary>
    private BlackHoleCtrl PlayerEatenByTheNearestHole()
    {
        // Ranks the AI holes by straight-line distance to the player and takes the closest one.
        BlackHoleCtrl hunter = AiHoles.OrderBy(a => (a.transform.position - Go("Player").transform.position).magnitude).First();
        // Feeds the hunter the props lying under its spawn point so that it outgrows the level-1
        // player; the array copy keeps the loop from walking a child list that eating may change.
        foreach (Transform box in Go("Props").transform.Cast<Transform>().Where(t => (t.position - hunter.transform.position).magnitude < 0.5f).ToArray())
            Eat(hunter, box.gameObject);
        // The player is brought onto the hunter first, so the trigger below fires with the two
        // holes overlapping.
        MoveTo(hunter.transform.position);
        Eat(hunter, Scaler(PlayerHole));
        return hunter;
    }

    /// <summary>Drags the joystick until the player's hole stands on the point.</summary>
    private void MoveTo(Vector3 target)
    {
        // Gives up after 80 drags and returns without failing; callers that need the exact spot
        // assert on it themselves.
        for (int i = 0; i < 80; i++)
        {
            Vector3 d = target - Go("Player").transform.position;
            // Only ground-plane distance counts; height differences are ignored.
            d.y = 0;
            if (d.magnitude < 0.1f) return;
            // Distance covered per frame at 60 frames a second; at speed 15 this is 0.25 units.
            float step = (float)PlayerHole.HoleData.CurrentHoleData.Speed / 60f;
            // Far away (at least 6 frames of travel, 1.5 units at speed 15) the drag is a full
            // 600; closer, it shrinks with the distance and is capped at 100 to avoid
            // overshooting. For example, 0.5 units at step 0.25 gives 0.5*100/0.875 ≈ 57.
            float length = d.magnitude >= 6 * step ? 600 : Math.Min(100, d.magnitude * 100 / (3.5f * step));
            Vector3 drag = d.normalized * length;
            // Invariant formatting keeps the decimal point a dot in the swipe script whatever the
            // machine's culture.
            Play(FormattableString.Invariant($"swipe 0 0 {drag.x} {drag.z}"), "frames 8");
        }
    }

    /// <summary>The player eats the two boxes at its born point: 20 points, level 2.</summary>
    private void EatOwnBoxes()
    {
        // Only boxes within 0.5 of the player count, which are the two beside its start point.
        foreach (Transform box in Go("Props").transform.Cast<Transform>().Where(t => t.name.StartsWith("Box")).ToArray())
            if ((box.position - Go("Player").transform.position).magnitude < 0.5f) Eat(PlayerHole, box.gameObject);
        Assert.Equal(2, PlayerHole.HoleData.CurrentHoleLevel);
    }

    /// <summary>
    /// Steps through StartRound by hand with only two frames at the end, so the half-finished
    /// loading bar can be seen.
    /// </summary>
    [Fact]
    public void AStartedRoundShowsTheLoadingBarThenTheCountdown()
    {
        Engine.LoadScene("LoadGame");
        Play("frames 1", "toggle LoadGame/choose on", "click LoadGame/agreeBtn", "frames 2",
             "click " + Menu + "GameLayout/oneself_Button", "click UIManager/Normal/VideoBuffView/BG/Normal",
             "click UIManager/Normal/VideoBuffView/BG/StartBtn", "frames 2");
        Assert.Equal("GameScene_Single", ActiveScene);
        Assert.Equal("50%", TextAt("UIManager/PopUp/LoadingNewView/persent_Text"));
        Play("frames 2");
        Assert.False(Active("UIManager/PopUp/LoadingNewView"));
        Assert.Equal("3", TextAt("UIManager/PopUp/StartGameView/CutDown_Text"));
        // Sixty frames make one second, so the countdown drops by one.
        Play("frames 60");
        Assert.Equal("2", TextAt("UIManager/PopUp/StartGameView/CutDown_Text"));
        Play("frames 125");
        Assert.False(Active("UIManager/PopUp/StartGameView"));
        // The countdown is gone and the single-mode clock starts from its full five minutes.
        Assert.Equal("05:00", TextAt("UIManager/Fixed/OneSelfView/timeCase/Time"));
    }

    [Fact]
    public void TheBoostOfferStartsTheRoundOnlyAfterAWatchedVideo()
    {
        // A stored music volume that the menu's sound manager is expected to pick up before the
        // round.
        PlayerPrefs.SetFloat("Setting_Music", 0.8f);
        Engine.LoadScene("LoadGame");
        // Presses start without choosing the normal option, which offers the boost video.
        Play("frames 1", "toggle LoadGame/choose on", "click LoadGame/agreeBtn", "frames 2",
             "click " + Menu + "GameLayout/oneself_Button", "click UIManager/Normal/VideoBuffView/BG/StartBtn", "frames 2");
        Assert.Equal("GameLoader", ActiveScene);
        Assert.True(Active("UIManager/Normal/VideoBuffView"));
        Assert.Equal(0.8f, Engine.FindPath("SoundManager").GetComponent<AudioSource>().volume);
        // Makes the next rewarded video report a completed watch.
        LyAds.testRewardNext = true;
        Play("click UIManager/Normal/VideoBuffView/BG/StartBtn", "frames 4");
        Assert.Equal("GameScene_Single", ActiveScene);
        Assert.False(Active("UIManager/Normal/VideoBuffView"));
        // The boost starts the player one level up.
        Assert.Equal(2, PlayerHole.HoleData.CurrentHoleLevel);
    }

    [Fact]
    public void TheHoleMovesEatsScoresLevelsUpAndGrows()
    {
        StartRound("oneself_Button");
        Play("frames 190");
        Vector3 start = Go("Player").transform.position;
        Play("swipe 0 0 600 0", "frames 8");
        // After the swipe and 8 frames the hole moved 6 frames at speed 15: 6*15/60 = 1.5 units
        // along x, to three decimals.
        Assert.Equal(start.x + 6 * 15 / 60f, Go("Player").transform.position.x, 3);
        MoveTo(start);
        // The bench is too big at level 1, so it gives no score.
        Eat(PlayerHole, Go("Props/Bench_100003"));
        Assert.Equal(0, PlayerHole.HoleData.CurrentScore_Total);
        Eat(PlayerHole, Go("Props/Cone1_100001"));
        Eat(PlayerHole, Go("Props/Box1_100002"));
        // Eating the same box twice adds nothing the second time, so the total stays at 2 for the
        // cone plus 10 for the box.
        Eat(PlayerHole, Go("Props/Box1_100002"));
        Assert.Equal(12, PlayerHole.HoleData.CurrentScore_Total);
        Assert.Contains(Go("UIManager/PopUp/ShowText").transform.Cast<Transform>(), t => t.GetComponent<Text>()?.text == "+10");
        // The second box brings the score to 22 and the hole to level 2.
        Eat(PlayerHole, Go("Props/Box2_100002"));
        Assert.Equal(2, PlayerHole.HoleData.CurrentHoleLevel);
        Play("frames 40");
        // Forty frames let the size change play out.
        Assert.Equal(2.0f / 1.5f, Go("Player/SizeScaler").transform.localScale.x, 3);
        Eat(PlayerHole, Go("Props/Bench_100003"));
        // At level 2 the bench fits and adds 20: 22 + 20 = 42.
        Assert.Equal(42, PlayerHole.HoleData.CurrentScore_Total);
        // The progress slider shows the score over 674.
        Assert.Equal(42f / 674f, Go("UIManager/Fixed/OneSelfView/Slider").GetComponent<Slider>().value, 3);
    }

    [Fact]
    public void ASingleRoundThatEatsEverythingEndsAtTheFirstTierAndTheLeaderboard()
    {
        StartRound("oneself_Button");
        // Props are taken smallest consume level first, so each one fits by the time it is
        // reached.
        foreach (ObjBase prop in Go("Props").GetComponentsInChildren<ObjBase>().OrderBy(p => p.GetObjectData().ConsumeLevel).ToArray())
        {
            MoveTo(prop.transform.position);
            Eat(PlayerHole, prop.gameObject);
        }
        Assert.Equal(7, PlayerHole.HoleData.CurrentHoleLevel);
        // 303 seconds outlast the five-minute clock, so the round ends on its own.
        Play("frames " + 303 * 60);
        Assert.True(Active("UIManager/Normal/PersonalNewView"));
        Assert.Equal("100%", TextAt("UIManager/Normal/PersonalNewView/Progress_Text"));
        Assert.Equal("积分  +100", TextAt("UIManager/Normal/PersonalNewView/Card"));
        // The round's points reach the saved rank score for the "hddts" board.
        Assert.Equal("100", welvabex.GameRank.getSelfRankScore("hddts", "all"));
        Assert.False(Active("UIManager/PopUp/ShowText/cat_icon"));
    }

    [Fact]
    public void AClassicRoundRanksTheHolesCountsKillsAndEndsWithTheBoardAndUnlocks()
    {
        StartRound("classical_Button");
        // Seven AI holes join the player, eight holes in all.
        Assert.Equal(7, AiHoles.Length);
        Play("frames 190");
        string list = "UIManager/Fixed/ClassicalPlayView/ViewList/";
        Assert.Equal(PlayerHole.HoleData.PlayerName, TextAt(list + "my/name"));
        // The nearest AI hole becomes the victim and the farthest becomes the leader, so the two
        // never coincide.
        BlackHoleCtrl victim = AiHoles.OrderBy(a => (a.transform.position - Go("Player").transform.position).magnitude).First();
        BlackHoleCtrl leader = AiHoles.OrderBy(a => (a.transform.position - Go("Player").transform.position).magnitude).Last();
        foreach (Transform box in Go("Props").transform.Cast<Transform>().Where(t => (t.position - leader.transform.position).magnitude < 0.5f).ToArray())
            Eat(leader, box.gameObject);
        // The crown is updated on the next frame, after the leader's score has moved ahead.
        Play("frames 1");
        Assert.True(leader.transform.Find("SizeScaler/ColliderScaleSyncHolder/Crown").gameObject.activeSelf);
        // Reaching level 2 is what lets the player swallow a level-1 victim.
        EatOwnBoxes();
        MoveTo(victim.transform.position);
        Assert.False(Active("UIManager/PopUp/ShowText/One"));
        Eat(PlayerHole, Scaler(victim));
        // An eaten hole stops colliding, so it cannot be eaten twice.
        Assert.False(Scaler(victim).GetComponent<SphereCollider>().enabled);
        Assert.Equal("吞噬1个对手", TextAt("UIManager/Fixed/ClassicalPlayView/Eat/kill"));
        Assert.Contains("吞噬了 <color=#f95050>" + victim.HoleData.PlayerName, TextAt("UIManager/PopUp/ShowText/skillCase/Text"));
        Assert.True(Active("UIManager/PopUp/ShowText/One"));
        // One frame lets the ranking settle: the player moves to first and takes the crown from
        // the leader.
        Play("frames 1");
        Assert.Equal("1", TextAt(list + "my/first"));
        Assert.True(Active("Player/SizeScaler/ColliderScaleSyncHolder/Crown"));
        Assert.False(leader.transform.Find("SizeScaler/ColliderScaleSyncHolder/Crown").gameObject.activeSelf);

        Assert.False(Active("UIManager/PopUp/ShowText/bear_icon"));
        // 181 seconds outlast the three-minute classic clock.
        Play("frames " + 181 * 60);
        Assert.True(Active("UIManager/Normal/ClassicalNewEndView"));
        Assert.Equal("积分 +100", TextAt("UIManager/Normal/ClassicalNewEndView/GridParent/Grid(Clone)/OtherScore"));
        Assert.Equal("100", welvabex.GameRank.getSelfRankScore("hddts", "all"));
        // The end of the round records one of item 2003 for this player.
        Assert.Equal(1, welvabex.GameRank.getSelfGoods("hddts", 2003, 0));
        Assert.True(Active("UIManager/PopUp/ShowText/bear_icon"));
        Assert.True(Active("UIManager/TopBar/ShowNewComment"));
    }

    [Fact]
    public void TheClassicControllerEnabledAgainKeepsTheHolesAndTimesAWholeSecondRound()
    {
        StartRound("classical_Button");
        Play("frames 190");
        GameObject modeCtrl = Go("SceneLoader/modeCtrl");
        // Toggling the rank manager must not add the holes a second time: the player count stays
        // at 8.
        modeCtrl.GetComponent<ClassicRankManager>().enabled = false;
        modeCtrl.GetComponent<ClassicRankManager>().enabled = true;
        Assert.Equal(8, ClassicRankData.SingleRoundPlayers.Count);
        Play("frames " + 181 * 60);
        Assert.True(Active("UIManager/Normal/ClassicalNewEndView"));
        // Restarting and toggling the mode controller starts a new round; after the countdown the
        // clock shows the full three minutes again.
        Singleton<GameController>.Instance.OnRestartGame();
        modeCtrl.SetActive(false);
        modeCtrl.SetActive(true);
        Play("frames 190");
        Assert.Equal("03:00", TextAt("UIManager/Fixed/ClassicalPlayView/timeCase/Time"));
    }

    [Fact]
    public void AnEatenPlayerComesBackAfterTheCountdownOutsideBattle()
    {
        StartRound("classical_Button");
        // The player is eaten before the countdown ends in this test, without the 190-frame wait
        // the other tests use.
        BlackHoleCtrl hunter = PlayerEatenByTheNearestHole();
        Assert.True(Active("UIManager/Normal/ResumeView"));
        Assert.Equal("3", TextAt("UIManager/Normal/ResumeView/time"));
        Assert.Contains(hunter.HoleData.PlayerName, TextAt("UIManager/Normal/ResumeView/tip"));
        Assert.False(Active("Player/SizeScaler/SpinHolder"));
        // About three seconds of resume countdown; then the player comes back spinning and
        // invincible.
        Play("frames 185");
        Assert.False(Active("UIManager/Normal/ResumeView"));
        Assert.True(Active("Player/SizeScaler/SpinHolder"));
        Assert.Equal(BlackHoleState.Invincible, PlayerHole.BlackHoleState);
        // A further three seconds end the invincibility.
        Play("frames 185");
        Assert.Equal(BlackHoleState.Alive, PlayerHole.BlackHoleState);
    }

    [Fact]
    public void InBattleARefusedVideoReviveLosesTheRound()
    {
        StartRound("survive_Button");
        Play("frames 190");
        // All eight holes are still counted as left at the start.
        Assert.Equal("剩余8个黑洞", TextAt("UIManager/GameUI/BattlePlayView/Other/other"));
        BlackHoleCtrl hunter = PlayerEatenByTheNearestHole();
        Assert.True(Active("UIManager/PopUp/VideoRevive"));
        // With no reward set, the video is not counted as watched and the offer stays.
        Play("click UIManager/PopUp/VideoRevive/voideReviveBtn", "frames 1");
        Assert.True(Active("UIManager/PopUp/VideoRevive"));
        Play("click UIManager/PopUp/VideoRevive/noReviveBtn", "frames 1");
        Assert.True(Active("UIManager/GameUI/BattleFailEndView"));
        // Out first among eight, the player ranks last and earns 5 points.
        Assert.Equal("8", TextAt("UIManager/GameUI/BattleFailEndView/Rank"));
        Assert.Equal("积分  +5", TextAt("UIManager/GameUI/BattleFailEndView/Card"));
        Assert.Contains(hunter.HoleData.PlayerName, TextAt("UIManager/GameUI/BattleFailEndView/ShowName"));
        Assert.Equal("5", welvabex.GameRank.getSelfRankScore("hddts", "all"));
    }

    [Fact]
    public void InBattleAWatchedVideoBringsThePlayerBack()
    {
        StartRound("survive_Button");
        BlackHoleCtrl hunter = PlayerEatenByTheNearestHole();
        LyAds.testRewardNext = true;
        Play("click UIManager/PopUp/VideoRevive/voideReviveBtn", "frames 1");
        // A completed video removes the revive popup entirely and goes straight to the resume
        // countdown.
        Assert.Null(Go("UIManager/PopUp/VideoRevive"));
        Assert.True(Active("UIManager/Normal/ResumeView"));
        Play("frames 190");
        Assert.True(Active("Player/SizeScaler/SpinHolder"));
        Assert.False(Active("UIManager/GameUI/BattleFailEndView"));
    }

    [Fact]
    public void InBattleAnAiHoleEarnsItsLastLevelAndNeverEatsTheBuff()
    {
        StartRound("survive_Button");
        Play("frames 190");
        BlackHoleCtrl ai = AiHoles[0];
        while (ai.HoleData.CurrentHoleLevel < 9) ai.HoleData.LevelUp();
        foreach (Transform box in Go("Props").transform.Cast<Transform>().Where(t => (t.position - ai.transform.position).magnitude < 0.5f).ToArray())
            Eat(ai, box.gameObject);
        // Level 9 is the top: the extra boxes do not lift it higher.
        Assert.Equal(9, ai.HoleData.CurrentHoleLevel);
        Play("frames 40");
        Obj_BattleModeBuff buff = BattleRankData.BuffObj;
        // Turns the battle prop into its buff form and puts the hole on top of it; after two eats
        // it is still tagged as consumable, meaning the AI hole did not take it.
        buff.EvolveToBuff();
        ai.transform.position = buff.transform.position;
        Eat(ai, buff.gameObject);
        Eat(ai, buff.gameObject);
        Assert.Equal("Consumable", buff.tag);
    }

    [Fact]
    public void InBattleThePlayerWinsAsTheLastHoleOnTheField()
    {
        StartRound("survive_Button");
        EatOwnBoxes();
        Vector3 here = Go("Player").transform.position;
        // Visits the AI holes in order of angle around the start point, sweeping around the map
        // instead of crossing back and forth.
        foreach (BlackHoleCtrl ai in AiHoles.OrderBy(a => Math.Atan2(a.transform.position.z - here.z, a.transform.position.x - here.x)).ToArray())
        {
            MoveTo(ai.transform.position);
            Eat(PlayerHole, Scaler(ai));
        }
        // The win is checked once the last hole is gone and the countdown time has passed.
        Play("frames 190");
        Assert.Equal("吞噬了7个对手", TextAt("UIManager/GameUI/BattlePlayView/Eat/kill"));
        Assert.True(Active("UIManager/Normal/BattleWinEndView"));
        Assert.Equal("1", TextAt("UIManager/Normal/BattleWinEndView/Rank"));
        // Winning pays 150 points and adds one to the saved battle win count.
        Assert.Equal("积分  +150", TextAt("UIManager/Normal/BattleWinEndView/Card"));
        Assert.Equal(1, PlayerPrefs.GetInt("BattleWinCount"));
        Assert.Equal("150", welvabex.GameRank.getSelfRankScore("hddts", "all"));
    }

    [Fact]
    public void AiHolesGoAfterPropsThroughTheirBehaviourTree()
    {
        StartRound("classical_Button");
        EnemyAIHoleCtrl ai = (EnemyAIHoleCtrl)AiHoles[0];
        // Waits past the countdown for the AI to fill its shared lists: 18 props and the 8 holes.
        Play("frames 245");
        Assert.Equal(18, ai.sharedObjBases.Count);
        Assert.Equal(8, ai.sharedBlackHoles.Count);
        Assert.Equal(new[] { "FindObjToEat", "MoveToEat" }, ai.m_bt.ExternalBehavior.tasks);
        // The target may still be unset at this frame; one more frame lets the tree choose one.
        if (ai.m_TargetEat == null) Play("frames 1");
        Transform target = ai.m_TargetEat;
        Assert.Equal("Consumable", target.tag);
        Assert.Contains(target, ai.sharedObjBases);
        // Distance before a single frame; afterwards it must be smaller, showing the hole moves
        // toward its target.
        float before = (ai.transform.position - target.position).magnitude;
        Play("frames 1");
        Assert.True((ai.transform.position - target.position).magnitude < before);
    }

    [Fact]
    public void PauseStopsTheRoundAndContinueReplayAndHomeDoWhatTheySay()
    {
        StartRound("oneself_Button");
        Play("frames 250", "click UIManager/Fixed/OneSelfView/Stop");
        Assert.True(Active("UIManager/TopBar/StopView"));
        string time = TextAt("UIManager/Fixed/OneSelfView/timeCase/Time");
        // While paused, two seconds pass with the clock text unchanged.
        Play("frames 120");
        Assert.Equal(time, TextAt("UIManager/Fixed/OneSelfView/timeCase/Time"));
        // After continuing, 61 frames are enough to tick the clock.
        Play("click UIManager/TopBar/StopView/bg/ContinueBtn", "frames 61");
        Assert.False(Active("UIManager/TopBar/StopView"));
        Assert.NotEqual(time, TextAt("UIManager/Fixed/OneSelfView/timeCase/Time"));

        Eat(PlayerHole, Go("Props/Box1_100002"));
        // Replay reloads the round: the box's points are gone and the countdown shows again.
        Play("click UIManager/Fixed/OneSelfView/Stop", "click UIManager/TopBar/StopView/bg/ReplayBtn", "frames 4");
        Assert.Equal("GameScene_Single", ActiveScene);
        Assert.Equal(0, PlayerHole.HoleData.CurrentScore_Total);
        Assert.True(Active("UIManager/PopUp/StartGameView"));

        Play("frames 190", "click UIManager/Fixed/OneSelfView/Stop", "click UIManager/TopBar/StopView/bg/MainBtn", "frames 2");
        Assert.Equal("GameLoader", ActiveScene);
        Assert.True(Active(Menu + "GameLayout/oneself_Button"));
        Assert.False(Active("UIManager/Fixed/OneSelfView"));
        // Leaving through the main button resets the time scale that the pause changed.
        Assert.Equal(1f, Time.timeScale);
    }
}
