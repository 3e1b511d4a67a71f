/*
 * Tests the cannon game's menus: music and volumes from the save file, the star total and rank
 * from the server, the paged level map, settings with name checks, the leaderboard, and gun and
 * scene skins with timed video trials. Saved writes a save file and resets the engine before the
 * scene loads, so each test starts from stored data instead of live objects. Static test hooks for
 * ads, promoted apps, toasts and analytics stand in for the platform, and the first test restores
 * the ones it sets.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using welvabex;
using Xunit;

public class KxpsTests : GameTest
{
    private const string Main = "Canvas/MainPanel";
    private const string Grid = Main + "/levelPanel/Panel_Scroll/Viewport/Panel_Grid/";
    private const string Skin = Main + "/skinPanel";

    /// <summary>
    /// Paths are absolute from the scene root, built from the Main and Grid prefixes.
    /// </summary>
    private static GameObject At(string path) { return Engine.FindPath(path); }
    private static string TextAt(string path) { return At(path).GetComponent<Text>().text; }
    /// <summary>
    /// Reads the object's own active flag, not its state in the hierarchy.
    /// </summary>
    private static bool Shown(string path) { return At(path).activeSelf; }

    /// <summary>What the play leaves in the save file before the menus start.</summary>
    private static KSPS_Data Saved(Action<KSPS_Data> change)
    {
        // Changes the live save data, writes it as JSON and then resets, so the scene loaded next
        // reads the values back from the file.
        KSPS_Data data = KXPS_DataManager.GetInstance().GameData;
        change(data);
        KXPS_DataManager.GetInstance().SaveByJson();
        Engine.Reset();
        return data;
    }

    /// <summary>
    /// A promoted app that is always open, with a fixed icon path, registered under key "1".
    /// </summary>
    private class Promoted : IPromoteAppData
    {
        public bool open() { return true; }
        public string getIconPath() { return "icon.png"; }
    }

    [Fact]
    public void MainMenuPlaysMusicAtSavedVolumesShowsServerStarsAndLeadsBackToTheHub()
    {
        Saved(d => { d.musicVolume = 0.3; d.sfxVolume = 0.7; });
        // The server's rank score is what the menu shows as the star total.
        GameRank.submitRankScore("kxps", "12", null);
        LyGames.testPromotedApps["1"] = new Promoted();
        MainSceneGameLoder.data = "1";
        // The hooks set above are static, so the finally block clears them even if an assertion
        // fails.
        try
        {
            Engine.LoadScene("KXPS");
            Play("frames 2");
            AudioSource[] sources = At("KXPS_MusicMgr").GetComponents<AudioSource>();
            // The first source plays the looping music at the saved music volume; the second takes
            // the sound effects volume.
            Assert.True(sources[0].isPlaying && sources[0].loop);
            Assert.Equal(0.3f, sources[0].volume, 3);
            Assert.Equal(0.7f, sources[1].volume, 3);
            Assert.Equal("总星数:12", TextAt(Main + "/txtScore"));
            Assert.Equal(new Vector3(0, -2, -6), At("Player").transform.position);
            Assert.All(new[] { "levelPanel", "setPanel", "rankPanel", "skinPanel" }, p => Assert.False(Shown(Main + "/" + p)));
            Assert.False(Shown(Main + "/promoButton_2"));

            Play("click " + Main + "/promoButton_1");
            Assert.Equal("eventNum count_cpht {success=1}", LyAnalytics.events.Last().ToString());

            // The back button leaves for the hub scene, and the menu canvas is gone.
            Play("click " + Main + "/BtnBack", "frames 1");
            Assert.Equal("MainScene", ActiveScene);
            Assert.Null(At("Canvas"));
        }
        finally
        {
            MainSceneGameLoder.data = "0";
            LyGames.testPromotedApps.Clear();
        }
    }

    [Fact]
    public void LevelMapShowsStarsLocksAndNewLevelsPageByPage()
    {
        // starArray is indexed by level number: level 1 has 3 stars and level 2 has 1.
        Saved(d => { d.maxPassLv = 16; d.starArray[1] = 3; d.starArray[2] = 1; });
        Engine.LoadScene("KXPS");
        Play("frames 2", "click " + Main + "/levelBtn", "frames 60");
        // The map opens on the page of the last level passed.
        Assert.Equal("2/10", TextAt(Main + "/levelPanel/txtPages"));
        // Fifteen levels to a page: page 2 starts at 16, the last level passed, and its next
        // level, 17, is still locked.
        Assert.Equal("16", TextAt(Grid + "LvItem1/info/txtLv"));
        Assert.False(Shown(Grid + "LvItem1/imgLock"));
        Assert.True(Shown(Grid + "LvItem2/imgLock"));
        Assert.True(Shown(Grid + "LvItem15/imgNew"));

        // Sends the left-button handler directly to turn back one page.
        Play("send " + Main + "/levelPanel OnLeftButtonClick true", "frames 60");
        Assert.Equal("1/10", TextAt(Main + "/levelPanel/txtPages"));
        Assert.True(Shown(Grid + "LvItem1/info/stars/star3"));
        Assert.True(Shown(Grid + "LvItem2/info/stars/star1"));
        Assert.False(Shown(Grid + "LvItem2/info/stars/star2"));

        // A swipe to the end snaps to the last page, and its label follows.
        Play("slide " + Main + "/levelPanel/m_Scrollbar 0.97", "send " + Main + "/levelPanel OnPointerUp", "frames 60");
        Assert.Equal("10/10", TextAt(Main + "/levelPanel/txtPages"));
        // Page 10 ends with level 150, fifteen levels to a page.
        Assert.Equal("150", TextAt(Grid + "LvItem15/info/txtLv"));
    }

    [Fact]
    public void SettingsCheckTheNicknameApplyVolumesAtOnceAndSaveAndSubmit()
    {
        const string set = Main + "/setPanel";
        Engine.LoadScene("KXPS");
        // A button of the panel answers at once after the click that opened it.
        Play("frames 2", "click " + Main + "/setBtn", "type " + set + "/nameField shit", "click " + set + "/CloseBtn");
        Play("slide " + set + "/yinYueSld 0.2", "frames 1");
        Assert.Equal(0.2f, At("KXPS_MusicMgr").GetComponents<AudioSource>()[0].volume, 3);

        Play("type " + set + "/nameField", "click " + set + "/CloseBtn");
        // The last two toasts are the rejection of the first name and of the empty one.
        Assert.Equal(new[] { "昵称包含非法字符", "昵称不能为空" }, LyGames.toasts.Skip(LyGames.toasts.Count - 2));
        Assert.True(Shown(set));

        // A valid name with the woman button closes the panel and submits sex 1 with the name.
        Play("type " + set + "/nameField Ace", "click " + set + "/womanBtn", "click " + set + "/CloseBtn");
        Assert.False(Shown(set));
        Assert.Equal("设置成功", LyGames.toasts.Last());
        UserInfo self = GameRank.getSelfInfo("kxps");
        Assert.Equal("Ace", self.userName);
        Assert.Equal(1, self.sex);
        Engine.Reset();
        // After a reset the volume comes back from the save file, which shows it was written.
        Assert.Equal(0.2, KXPS_DataManager.GetInstance().GameData.musicVolume, 3);
    }

    [Fact]
    public void LeaderboardListsTheScoresWithMedalsAndThePlayersOwnRow()
    {
        GameRank.submitUserInfo("kxps", new UserInfo { userName = "Ace" }, null);
        GameRank.submitRankScore("kxps", "30", null);
        // Eleven other players give twelve scores; the player's 30 tops them.
        OtherPlayers("kxps", new[] { 20, 10, 5 }.Concat(Enumerable.Repeat(1, 8)).ToArray());
        Engine.LoadScene("KXPS");
        Play("frames 2", "click " + Main + "/rankBtn", "frames 1");
        const string rows = Main + "/rankPanel/grids/";
        Assert.True(Shown(rows + "RankItem1/imgMedal"));
        // The first row shows a medal sprite, while row 4 shows a plain number.
        Assert.Equal("diyi", At(rows + "RankItem1/imgMedal").GetComponent<Image>().overrideSprite.name);
        Assert.Equal("30", TextAt(rows + "RankItem1/txtScore"));
        Assert.False(Shown(rows + "RankItem4/imgMedal"));
        Assert.Equal("4", TextAt(rows + "RankItem4/rank/txtRank"));
        Assert.Equal(new[] { "Ace", "1", "30" }, new[] { "txtMyName", "txtMyRank", "txtMyScore" }.Select(t => TextAt(Main + "/rankPanel/" + t)));

        // Twelve scores: scrolled to the bottom, the cells show rows 11 and 12 with their ranks.
        Play("slide " + Main + "/rankPanel/rankScrollbar 0", "frames 1");
        Assert.Equal("11", TextAt(rows + "RankItem1/rank/txtRank"));
        Assert.Equal("12", TextAt(rows + "RankItem2/rank/txtRank"));
        Assert.False(Shown(rows + "RankItem3"));
    }

    [Fact]
    public void SkinsAreEquippedTriedByVideoAndRelockedWhenTheTrialEnds()
    {
        // Five stars on level 1 count toward a skin's unlock condition, shown as 5/20.
        Saved(d => d.starArray[1] = 5);
        Engine.LoadScene("KXPS");
        Play("frames 2", "click " + Main + "/skinBtn", "frames 1");
        Transform cards = At(Skin + "/Grids").transform;
        Assert.True(cards.GetChild(0).GetChild(4).gameObject.activeSelf);
        Assert.Equal(0.75f, cards.GetChild(1).GetChild(3).GetComponent<Image>().fillAmount, 3);

        // A locked gun skin: its tip, then a video closed early (no reward, the music comes back), then a full one.
        Play("click " + Skin + "/Grids/SkinItem(Clone)#2");
        Assert.Equal("5/20", TextAt(Skin + "/SkinTipPanel/txtTiaoJian"));
        Play("click " + Skin + "/SkinTipPanel/limitSkinBtn");
        Assert.False(KXPS_DataManager.GetInstance().GameData.GunSkinDic["gunSkin2"]);
        Assert.True(At("KXPS_MusicMgr").GetComponents<AudioSource>()[0].isPlaying);
        LyAds.testRewardNext = true;
        // A watched video closes the tip, equips gun skin index 1 and applies its material to the
        // player.
        Play("click " + Skin + "/SkinTipPanel/limitSkinBtn");
        Assert.False(Shown(Skin + "/SkinTipPanel"));
        Assert.Equal(1, KXPS_DataManager.GetInstance().GameData.defaultGunSkin);
        Assert.Equal("gunSkin2", At("Player").GetComponent<Renderer>().material.name);
        Assert.True(cards.GetChild(1).GetChild(4).gameObject.activeSelf);

        // The scene tab: an owned scene is put in use.
        KXPS_DataManager.GetInstance().GameData.ScenceSkinDic["xueshan"] = true;
        Play("click " + Skin + "/scenceSkinBtn");
        Play("click " + Skin + "/Grids/SkinItem(Clone)#3");
        Assert.Equal("xueshan", GameObject.FindGameObjectWithTag("scence").name);

        // The trial hour ends: on reopening the panel the skin is locked again and the cannon falls back to skin 0.
        LimitTimeMgr.Instance.SetVideoSkinDeadline("gunSkin2", DateTime.Now.AddMinutes(-1).ToString("o"));
        Play("click " + Skin + "/CloseBtn", "click " + Main + "/skinBtn");
        Assert.False(KXPS_DataManager.GetInstance().GameData.GunSkinDic["gunSkin2"]);
        // Skin index 0 uses the material named gunSkin1.
        Assert.Equal("gunSkin1", At("Player").GetComponent<Renderer>().material.name);
        Assert.True(cards.GetChild(1).GetChild(3).gameObject.activeSelf);
    }

    [Fact]
    public void TheSavedGunSkinIsWornAndExpiredSkinsFallBackToSkinZeroWhenTheMenuStartsAndWhenItReturns()
    {
        Saved(d => { d.ScenceSkinDic["chengshi"] = true; d.defaultScence = 1; d.GunSkinDic["gunSkin2"] = true; d.defaultGunSkin = 1; });
        // The scene trial has already expired when the menu starts, so the saved scene falls back
        // to index 0.
        LimitTimeMgr.Instance.SetVideoSkinDeadline("chengshi", DateTime.Now.AddMinutes(-1).ToString("o"));
        Engine.LoadScene("KXPS");
        Play("frames 2");
        Assert.Equal("gunSkin2", At("Player").GetComponent<Renderer>().material.name);
        Assert.False(KXPS_DataManager.GetInstance().GameData.ScenceSkinDic["chengshi"]);
        Assert.Equal(0, KXPS_DataManager.GetInstance().GameData.defaultScence);
        Assert.Equal("haidao", GameObject.FindGameObjectWithTag("scence").name);

        // Back from the play with the gun trial over.
        KXPS_DataManager.GetInstance().GameData.GunSkinDic["gunSkin3"] = true;
        KXPS_DataManager.GetInstance().GameData.defaultGunSkin = 2;
        LimitTimeMgr.Instance.SetVideoSkinDeadline("gunSkin3", DateTime.Now.AddMinutes(-1).ToString("o"));
        // Hiding and showing the menu panel again runs the same expiry check as on start: the
        // expired gun goes back to skin 0.
        At(Main).SetActive(false);
        At(Main).SetActive(true);
        Assert.Equal(0, KXPS_DataManager.GetInstance().GameData.defaultGunSkin);
        Assert.False(KXPS_DataManager.GetInstance().GameData.GunSkinDic["gunSkin3"]);
        Assert.Equal("gunSkin1", At("Player").GetComponent<Renderer>().material.name);
    }
}
