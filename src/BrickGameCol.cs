/*
 * Runs one level of a block-placing puzzle. Start reads the saved level number and calls
 * LoadLevel, which builds the target outline and the loose pieces from Resources prefabs and tints
 * both by level. After a load, OnPostRender reads the rendered screen once and records the colours
 * just left of, right of and above each sorted target cell. Whenever the static isGrab flag is
 * set, it reads the screen again, samples the same neighbours of the sorted "cube" cells, and
 * treats the level as solved when the counts and all colours match. A solve advances the saved
 * level and runs Pass, which reloads the scene so Start loads the next level; Hint moves pieces
 * onto cells from the hint table and sets isGrab so the check runs on the next rendered frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debuger;
using UnityEngine.UI;
using WFramework;
using WFramework.Managers;
using WFramework.Tools;
using UnityEngine.Events;
using Glow11;
using welvabex;
using Rect = UnityEngine.Rect;

/// <summary>
/// Per-scene UI references live in instance fields. The colour samples, cell arrays, screenshot
/// texture and isGrab flag are static, so every instance shares them and they keep their values
/// across a scene reload until LoadLevel or OnPostRender assigns them again.
/// </summary>
public class BrickGameCol : MonoBehaviour {
    /// <summary>
    /// Counts Hint calls made while the count under id 1002 was above zero in this scene. It is
    /// sent to analytics only when the level is solved and the count is above zero.
    /// </summary>
    private int hintUseCount = 0;
    /// <summary>
    /// Prefab that Pass instantiates after the pass image has been shown for half a second.
    /// </summary>
    public GameObject PassTX;
    public GameObject rawImgPass;
    /// <summary>
    /// Panel that AllGuanBtn shows.
    /// </summary>
    public GameObject AllGuanPanel;
    /// <summary>
    /// Panel that PausePanelBtn shows while it stops scaled time.
    /// </summary>
    public GameObject PausePanel;
    /// <summary>
    /// Panel that Hint shows instead of moving a piece when the count under id 1002 is zero or
    /// less.
    /// </summary>
    public GameObject HintGetPanel;

    private void Start() {
        // The banner ad request does not wait for a result; its callback records an analytics
        // event only when the ad reports success.
        LyAds.openAd("banner", delegate (bool isSuccess) {
            if (isSuccess) {
                LyAnalytics.eventNum("block_banner");
            }
        }, null);
        // data is static, so the progress fields that OnPostRender writes on a solve land on this
        // same GameData object.
        data = WSingleton<DataManager>.Instance.GameData;
        // These lookups must run before imgPass and imgPassMask are deactivated below, because
        // GameObject.Find only returns active objects. They must also come before LoadLevel, which
        // writes txtLv, txtHintCount and txtDiamondCount and parents new objects under targerPos
        // and pos.
        imgPass = GameObject.Find("imgPass");
        imgPassMask = GameObject.Find("imgPassMask");
        targerPos = GameObject.Find("targerPos").transform;
        pos = GameObject.Find("pos").transform;
        txtLv = GameObject.Find("txtLv").GetComponent<Text>();
        // currentLv is taken from the saved level, which OnPostRender advances on a solve. After
        // Pass reloads the scene, this line therefore picks up the next level.
        currentLv = WSingleton<DataManager>.Instance.GameData.lv;
        txtHintCount = GameObject.Find("txtHintCount").GetComponent<Text>();
        txtDiamondCount = GameObject.Find("txtDiamondCount").GetComponent<Text>();
        LyAnalytics.startLevel("level_" + currentLv);
        // LoadLevel raises captureTargetColors, so the target colours are read on the first frame
        // rendered after Start.
        LoadLevel(currentLv);
        imgPassMask.SetActive(false);
        imgPass.SetActive(false);



        // The background music is requested with looping turned on.
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.BgMusic, SoundManager.BrickMusic.bgMusic.ToString(), true);
    }

    /// <summary>
    /// Hint table keyed by level number, 1 to 80. Each row pairs a piece name with the name of a
    /// cell under the "grids" object. Piece names follow the form LoadLevel gives its instances:
    /// the prefab name, the "(Clone)" that Instantiate adds, then "_" and the piece's 1-based index
    /// among the level prefab's children. Hint walks the rows in order, so row order is placement
    /// order. Looking up a level with no key throws KeyNotFoundException.
    /// </summary>
    Dictionary<int, string[,]> hint = new Dictionary<int, string[,]>(){
        { 1,new string[,]{{"group1(Clone)_1","Image (149)"},{"group1(Clone)_2","Image (348)"}} },//1
        { 2,new string[,]{{"group1(Clone)_1","Image (149)"},{"group1(Clone)_2","Image (19)"}} },//2
        { 3,new string[,]{{"group1(Clone)_1","Image (149)"},{"group1(Clone)_2","Image (349)"}} },//3
        
        { 4,new string[,]{{"group2.1(Clone)_1","Image (149)"},{"group2.1(Clone)_2","Image (478)"}} },//4
        { 5,new string[,]{{"group1(Clone)_1","Image (149)"},{"group3.1(Clone)_2","Image (19)"}} },//5
        { 6,new string[,]{{"group3.7(Clone)_1","Image (479)"},{"group3.10(Clone)_2","Image (478)"}} },//6
        { 7,new string[,]{{"group2.3(Clone)_1","Image (349)"},{"group3.2(Clone)_2","Image (149)"}} },//7
        { 8,new string[,]{{"group4.29(Clone)_1","Image (148)"},{"group4.18(Clone)_2","Image (149)"},{"group2.5(Clone)_3","Image (479)"}} },//8
        { 9,new string[,]{{"group4.2(Clone)_1","Image (466)"},{"group4.1(Clone)_2","Image (465)"}} },//9
        { 10,new string[,]{{"group3.5(Clone)_1","Image (465)"},{"group2.5(Clone)_2","Image (349)"}} },//10
        
        { 11,new string[,]{{"group3.6(Clone)_1","Image (149)"},{"group2.1(Clone)_2","Image (465)"}} },//1
        { 12,new string[,]{{"group3.7(Clone)_1","Image (149)"},{"group3.1(Clone)_2","Image (136)"},{"group1(Clone)_3","Image (19)"}} },//2
        { 13,new string[,]{{"group3.7(Clone)_1","Image (136)"},{"group1(Clone)_2","Image (465)"},{"group1(Clone)_3","Image (466)"},{"group3.1(Clone)_4","Image (19)"}} },//3
        
        { 14,new string[,]{{"group3.8(Clone)_1","Image (335)"},{"group3.11(Clone)_2","Image (464)"},{"group3.10(Clone)_3","Image (478)"},{"group5.1(Clone)_4","Image (349)"}} },//4
        { 15,new string[,]{{"group3.4(Clone)_1","Image (348)"},{"group3.8(Clone)_2","Image (135)"},{"group3.3(Clone)_3","Image (466)"}} },//5
        { 16,new string[,]{{"group4.7(Clone)_1","Image (465)"},{"group4.19(Clone)_2","Image (466)"},{"group4.4(Clone)_3","Image (491)"},{"group4.19(Clone)_4","Image (362)"}} },//6
        { 17,new string[,]{{"group4.21(Clone)_1","Image (149)"},{"group4.26(Clone)_2","Image (466)"},{"group1(Clone)_3","Image (349)"}} },//7
        { 18,new string[,]{{"group4.6(Clone)_1","Image (348)"},{"group2.7(Clone)_2","Image (349)"},{"group4.10(Clone)_3","Image (6)"}} },//8
        { 19,new string[,]{{"group4.9(Clone)_1","Image (479)"},{"group4.8(Clone)_2","Image (32)"},{"group4.7(Clone)_3","Image (136)"}} },//9
        { 20,new string[,]{{"group4.11(Clone)_1","Image (32)"},{"group4.8(Clone)_2","Image (19)"},{"group4.10(Clone)_3","Image (6)"}} },//10
        
        { 21,new string[,]{{"group4.11(Clone)_1","Image (32)"},{"group3.9(Clone)_2","Image (348)"},{"group4.10(Clone)_3","Image (6)"}} },//1
        { 22,new string[,]{{"group4.12(Clone)_1","Image (478)"},{"group3.9(Clone)_2","Image (466)"},{"group3.5(Clone)_3","Image (335)"}} },//2
        { 23,new string[,]{{"group4.13(Clone)_1","Image (162)"},{"group4.13(Clone)_2","Image (149)"},{"group4.7(Clone)_3","Image (136)"}} },//3
        
        { 24,new string[,]{{"group2.7(Clone)_1","Image (162)"},{"group4.13(Clone)_2","Image (349)"},{"group3.8(Clone)_3","Image (336)"}} },//4
        { 25,new string[,]{{"group2.5(Clone)_1","Image (162)"},{"group3.9(Clone)_2","Image (31)"},{"group3.4(Clone)_3","Image (479)"},{"group2.2(Clone)_4","Image (336)"},{"group2.3(Clone)_5","Image (335)"}} },//5
        { 26,new string[,]{{"group2.7(Clone)_1","Image (361)"},{"group5.1(Clone)_2","Image (466)"},{"group4.12(Clone)_3","Image (465)"}} },//6
        { 27,new string[,]{{"group4.14(Clone)_1","Image (162)"},{"group2.7(Clone)_2","Image (149)"},{"group3.8(Clone)_3","Image (136)"}} },//7
        { 28,new string[,]{{"group3.8(Clone)_1","Image (162)"},{"group4.9(Clone)_2","Image (478)"}} },//8
        { 29,new string[,]{{"group3.9(Clone)_1","Image (32)"},{"group4.3(Clone)_2","Image (349)"},{"group4.12(Clone)_3","Image (348)"}} },//9
        { 30,new string[,]{{"group3.2(Clone)_1","Image (163)"},{"group2.2(Clone)_2","Image (492)"},{"group2.3(Clone)_3","Image (162)"},{"group3.6(Clone)_4","Image (374)"},{"group2.7(Clone)_5","Image (150)"},{"group2.7(Clone)_6","Image (32)"},{"group2.7(Clone)_7","Image (161)"}} },//10
        
        { 31,new string[,]{{"group2.7(Clone)_1","Image (362)"},{"group2.2(Clone)_2","Image (479)"},{"group2.3(Clone)_3","Image (466)"},{"group2.7(Clone)_4","Image (466)"},{"group2.3(Clone)_5","Image (149)"},{"group2.7(Clone)_6","Image (491)"},{"group2.2(Clone)_7","Image (149)"},{"group2.7(Clone)_8","Image (348)"}} },//1
        { 32,new string[,]{{"group2.7(Clone)_1","Image (349)"},{"group2.5(Clone)_2","Image (32)"},{"group2.2(Clone)_3","Image (336)"},{"group2.7(Clone)_4","Image (31)"},{"group2.3(Clone)_5","Image (335)"}} },//2
        { 33,new string[,]{{"group2.3(Clone)_1","Image (466)"},{"group2.2(Clone)_2","Image (336)"},{"group4.8(Clone)_3","Image (149)"},{"group3.5(Clone)_4","Image (335)"}} },//3
        
        { 34,new string[,]{{"group2.8(Clone)_1","Image (465)"},{"group2.2(Clone)_2","Image (466)"},{"group2.5(Clone)_3","Image (349)"}} },//4
        { 35,new string[,]{{"group4.5(Clone)_1","Image (6)"},{"group4.15(Clone)_2","Image (347)"},{"group3.9(Clone)_3","Image (20)"},{"group4.16(Clone)_4","Image (32)"}} },//5
        { 36,new string[,]{{"group2.2(Clone)_1","Image (20)"},{"group2.1(Clone)_2","Image (350)"},{"group3.13(Clone)_3","Image (35)"},{"group4.18(Clone)_4","Image (47)"},{"group2.5(Clone)_5","Image (137)"},
            {"group2.5(Clone)_6","Image (19)"},{"group4.18(Clone)_7","Image (477)"},{"group3.3(Clone)_8","Image (159)"},{"group4.17(Clone)_9","Image (43)"},{"group4.23(Clone)_10","Image (58)"}} },//6
        { 37,new string[,]{{"group3.8(Clone)_1","Image (336)"},{"group3.8(Clone)_2","Image (347)"},{"group2.7(Clone)_3","Image (476)"},{"group3.9(Clone)_4","Image (333)"},{"group3.10(Clone)_5","Image (334)"},
            {"group4.17(Clone)_6","Image (19)"},{"group4.9(Clone)_7","Image (350)"}} },//7
        { 38,new string[,]{{"group4.18(Clone)_1","Image (46)"},{"group4.9(Clone)_2","Image (359)"},{"group4.17(Clone)_3","Image (6)"},{"group4.9(Clone)_4","Image (480)"},{"group4.18(Clone)_5","Image (334)"},{"group4.17(Clone)_6","Image (373)"}} },//8
        { 39,new string[,]{{"group4.11(Clone)_1","Image (176)"},{"group4.4(Clone)_2","Image (372)"},{"group4.21(Clone)_3","Image (57)"},{"group2.7(Clone)_4","Image (363)"},{"group4.20(Clone)_5","Image (335)"},{"group4.7(Clone)_6","Image (17)"},{"group4.19(Clone)_7","Image (20)"},
            {"group2.1(Clone)_8","Image (147)"},{"group3.7(Clone)_9","Image (361)"}} },//9
        { 40,new string[,]{{"group4.21(Clone)_1","Image (373)"},{"group3.9(Clone)_2","Image (32)"},{"group2.7(Clone)_3","Image (160)"},{"group4.16(Clone)_4","Image (376)"},{"group2.7(Clone)_5","Image (164)"},{"group3.1(Clone)_6","Image (6)"},{"group4.7(Clone)_7","Image (464)"},
            {"group4.22(Clone)_8","Image (467)"},{"group3.7(Clone)_9","Image (19)"},{"group3.7(Clone)_10","Image (58)"}} },//10
        
        { 41,new string[,]{{"group5.2(Clone)_1","Image (174)"},{"group4.9(Clone)_2","Image (30)"},{"group5.1(Clone)_3","Image (34)"},{"group4.18(Clone)_4","Image (176)"},{"group5.1(Clone)_5","Image (45)"},
            {"group5.3(Clone)_6","Image (135)"},{"group5.2(Clone)_7","Image (148)"},{"group4.17(Clone)_8","Image (137)"},{"group5.3(Clone)_9","Image (150)"}} },//1
        { 42,new string[,]{{"group3.12(Clone)_1","Image (45)"},{"group3.8(Clone)_2","Image (174)"},{"group5.1(Clone)_3","Image (43)"},{"group4.27(Clone)_4","Image (17)"},{"group4.23(Clone)_5","Image (506)"},
            {"group3.9(Clone)_6","Image (164)"},{"group2.7(Clone)_7","Image (151)"},{"group4.18(Clone)_8","Image (467)"},{"group4.22(Clone)_9","Image (348)"}} },//2
        { 43,new string[,]{{"group3.5(Clone)_1","Image (478)"},{"group2.7(Clone)_2","Image (175)"},{"group2.2(Clone)_3","Image (148)"},{"group2.7(Clone)_4","Image (30)"},{"group2.3(Clone)_5","Image (150)"},
            {"group2.4(Clone)_6","Image (479)"},{"group2.7(Clone)_7","Image (162)"},{"group3.13(Clone)_8","Image (151)"}} },//3
        
        { 44,new string[,]{{"group2.1(Clone)_1","Image (334)"},{"group4.19(Clone)_2","Image (465)"},{"group3.8(Clone)_3","Image (138)"},{"group4.20(Clone)_4","Image (20)"},{"group2.8(Clone)_5","Image (148)"},
            {"group2.1(Clone)_6","Image (361)"},{"group2.5(Clone)_7","Image (34)"},{"group2.10(Clone)_8","Image (162)"}} },//4
        { 45,new string[,]{{"group3.10(Clone)_1","Image (336)"},{"group3.1(Clone)_2","Image (467)"},{"group2.6(Clone)_3","Image (136)"},{"group2.6(Clone)_4","Image (465)"},{"group2.6(Clone)_5","Image (18)"},
            {"group3.7(Clone)_6","Image (147)"},{"group2.10(Clone)_7","Image (477)"},{"group2.1(Clone)_8","Image (31)"}} },//5
        { 46,new string[,]{{"group3.1(Clone)_1","Image (335)"},{"group4.1(Clone)_2","Image (464)"},{"group2.6(Clone)_3","Image (477)"},{"group4.1(Clone)_4","Image (346)"},{"group3.10(Clone)_5","Image (151)"},
            {"group2.6(Clone)_6","Image (466)"},{"group4.21(Clone)_7","Image (33)"},{"group4.16(Clone)_8","Image (492)"}} },//6
        { 47,new string[,]{{"group4.26(Clone)_1","Image (336)"},{"group2.8(Clone)_2","Image (137)"},{"group2.8(Clone)_3","Image (150)"},{"group2.8(Clone)_4","Image (163)"},{"group2.5(Clone)_5","Image (47)"},
            {"group2.8(Clone)_6","Image (135)"},{"group3.8(Clone)_7","Image (148)"},{"group2.1(Clone)_8","Image (478)"},{"group4.21(Clone)_9","Image (360)"}} },//7
        { 48,new string[,]{{"group4.9(Clone)_1","Image (477)"},{"group2.4(Clone)_2","Image (58)"},{"group3.9(Clone)_3","Image (361)"},{"group2.6(Clone)_4","Image (505)"},{"group3.3(Clone)_5","Image (176)"},
            {"group2.7(Clone)_6","Image (492)"},{"group4.4(Clone)_7","Image (479)"},{"group3.9(Clone)_8","Image (493)"},{"group3.7(Clone)_9","Image (348)"}} },//8
        { 49,new string[,]{{"group2.6(Clone)_1","Image (362)"},{"group2.7(Clone)_2","Image (162)"},{"group2.7(Clone)_3","Image (349)"},{"group2.5(Clone)_4","Image (136)"},{"group2.5(Clone)_5","Image (375)"},
            {"group2.6(Clone)_6","Image (44)"},{"group2.6(Clone)_7","Image (373)"},{"group2.2(Clone)_8","Image (161)"},{"group2.3(Clone)_9","Image (18)"},{"group2.5(Clone)_10","Image (57)"}} },//9
        { 50,new string[,]{{"group4.9(Clone)_1","Image (148)"},{"group4.28(Clone)_2","Image (176)"},{"group3.9(Clone)_3","Image (33)"},{"group3.4(Clone)_4","Image (20)"},{"group3.9(Clone)_5","Image (32)"},
            {"group2.1(Clone)_6","Image (465)"}} },//10
        
        { 51,new string[,]{{"group4.29(Clone)_1","Image (466)"},{"group2.8(Clone)_2","Image (20)"},{"group2.6(Clone)_3","Image (135)"},{"group4.30(Clone)_4","Image (477)"},{"group2.5(Clone)_5","Image (30)"}} },//1
        { 52,new string[,]{{"group3.7(Clone)_1","Image (334)"},{"group2.10(Clone)_2","Image (464)"},{"group2.8(Clone)_3","Image (335)"},{"group3.1(Clone)_4","Image (20)"},{"group3.7(Clone)_5","Image (149)"},
            {"group2.8(Clone)_6","Image (478)"},{"group1(Clone)_7","Image (161)"},{"group3.14(Clone)_8","Image (350)"},{"group2.1(Clone)_9","Image (479)"}} },//2
        { 53,new string[,]{{"group3.8(Clone)_1","Image (346)"},{"group3.1(Clone)_2","Image (19)"},{"group2.6(Clone)_3","Image (348)"},{"group2.1(Clone)_4","Image (347)"},{"group4.21(Clone)_5","Image (360)"},
            {"group2.5(Clone)_6","Image (359)"},{"group3.8(Clone)_7","Image (350)"},{"group2.3(Clone)_8","Image (351)"},{"group3.7(Clone)_9","Image (163)"},{"group2.3(Clone)_10","Image (152)"},
            {"group2.9(Clone)_11","Image (152)"}} },//3
        { 54,new string[,]{{"group3.1(Clone)_1","Image (151)"},{"group2.1(Clone)_2","Image (466)"},{"group2.6(Clone)_3","Image (349)"},{"group2.8(Clone)_4","Image (148)"},{"group3.11(Clone)_5","Image (149)"},
            {"group4.5(Clone)_6","Image (362)"},{"group2.6(Clone)_7","Image (31)"},{"group2.1(Clone)_8","Image (44)"},{"group3.7(Clone)_9","Image (160)"}} },//4
        { 55,new string[,]{{"group3.12(Clone)_1","Image (375)"},{"group4.11(Clone)_2","Image (177)"},{"group4.26(Clone)_3","Image (34)"},{"group4.26(Clone)_4","Image (32)"},{"group4.22(Clone)_5","Image (135)"},
            {"group4.15(Clone)_6","Image (346)"},{"group4.31(Clone)_7","Image (490)"},{"group3.7(Clone)_8","Image (504)"}} },//5
        { 56,new string[,]{{"group2.5(Clone)_1","Image (33)"},{"group4.6(Clone)_2","Image (31)"},{"group4.5(Clone)_3","Image (136)"},{"group2.7(Clone)_4","Image (150)"},{"group3.5(Clone)_5","Image (348)"},
            {"group3.2(Clone)_6","Image (479)"},{"group3.7(Clone)_7","Image (149)"}} },//6
        { 57,new string[,]{{"group2.5(Clone)_1","Image (348)"},{"group4.1(Clone)_2","Image (477)"},{"group4.19(Clone)_3","Image (480)"},{"group2.1(Clone)_4","Image (349)"},{"group3.7(Clone)_5","Image (45)"},
            {"group2.6(Clone)_6","Image (19)"},{"group3.10(Clone)_7","Image (478)"}} },//7
        { 58,new string[,]{{"group3.7(Clone)_1","Image (19)"},{"group4.32(Clone)_2","Image (18)"},{"group3.14(Clone)_3","Image (477)"},{"group3.11(Clone)_4","Image (467)"},{"group3.14(Clone)_5","Image (150)"},
            {"group2.1(Clone)_6","Image (33)"},{"group3.1(Clone)_7","Image (32)"}} },//8
        { 59,new string[,]{{"group3.5(Clone)_1","Image (505)"},{"group4.3(Clone)_2","Image (71)"},{"group4.3(Clone)_3","Image (493)"},{"group4.11(Clone)_4","Image (492)"},{"group3.13(Clone)_5","Image (503)"},
            {"group4.4(Clone)_6","Image (70)"},{"group3.9(Clone)_7","Image (359)"},{"group4.24(Clone)_8","Image (490)"},{"group4.23(Clone)_9","Image (360)"},{"group4.7(Clone)_10","Image (162)"},
            {"group2.5(Clone)_11","Image (32)"},{"group3.2(Clone)_12","Image (350)"},{"group3.12(Clone)_13","Image (346)"}} },//9
        { 60,new string[,]{{"group3.7(Clone)_1","Image (336)"},{"group2.1(Clone)_2","Image (337)"},{"group4.2(Clone)_3","Image (467)"},{"group4.5(Clone)_4","Image (5)"},{"group4.21(Clone)_5","Image (465)"},
            {"group4.1(Clone)_6","Image (464)"},{"group4.21(Clone)_7","Image (477)"},{"group4.19(Clone)_8","Image (349)"},{"group3.8(Clone)_9","Image (480)"}} },//10
        
        { 61,new string[,]{{"group4.3(Clone)_1","Image (176)"},{"group4.12(Clone)_2","Image (504)"},{"group4.24(Clone)_3","Image (162)"},{"group3.9(Clone)_4","Image (163)"},{"group4.33(Clone)_5","Image (20)"},
            {"group4.7(Clone)_6","Image (19)"}} },//1
        { 62,new string[,]{{"group2.5(Clone)_1","Image (466)"},{"group3.11(Clone)_2","Image (348)"},{"group4.2(Clone)_3","Image (362)"},{"group4.25(Clone)_4","Image (374)"},{"group2.1(Clone)_5","Image (58)"},
            {"group4.9(Clone)_6","Image (59)"},{"group4.9(Clone)_7","Image (33)"}} },//2
        { 63,new string[,]{{"group4.3(Clone)_1","Image (46)"},{"group3.10(Clone)_2","Image (177)"},{"group4.18(Clone)_3","Image (389)"},{"group4.13(Clone)_4","Image (386)"},{"group4.9(Clone)_5","Image (43)"},
            {"group4.21(Clone)_6","Image (70)"},{"group4.15(Clone)_7","Image (387)"},{"group4.11(Clone)_8","Image (479)"},{"group2.7(Clone)_9","Image (137)"},{"group4.18(Clone)_10","Image (136)"},
            {"group4.1(Clone)_11","Image (347)"},{"group4.15(Clone)_12","Image (491)"}} },//3
        { 64,new string[,]{{"group3.15(Clone)_1","Image (149)"},{"group4.34(Clone)_2","Image (32)"},{"group2.11(Clone)_3","Image (362)"},{"group2.7(Clone)_4","Image (361)"},{"group2.5(Clone)_5","Image (362)"},
            {"group1(Clone)_6","Image (479)"}} },//4
        { 65,new string[,]{{"group2.6(Clone)_1","Image (148)"},{"group2.2(Clone)_2","Image (149)"},{"group2.4(Clone)_3","Image (361)"},{"group2.3(Clone)_4","Image (348)"}} },//5
        { 66,new string[,]{{"group2.11(Clone)_1","Image (32)"},{"group3.14(Clone)_2","Image (32)"},{"group3.11(Clone)_3","Image (32)"},{"group2.12(Clone)_4","Image (162)"},{"group2.7(Clone)_5","Image (362)"},
            {"group2.11(Clone)_6","Image (479)"},{"group1(Clone)_7","Image (149)"}} },//6
        { 67,new string[,]{{"group4.35(Clone)_1","Image (163)"},{"group4.37(Clone)_2","Image (162)"},{"group4.36(Clone)_3","Image (45)"},{"group4.38(Clone)_4","Image (46)"},{"group4.22(Clone)_5","Image (362)"},
            {"group3.12(Clone)_6","Image (45)"},{"group3.16(Clone)_7","Image (479)"}} },//7
        { 68,new string[,]{{"group3.1(Clone)_1","Image (175)"},{"group3.2(Clone)_2","Image (505)"},{"group3.4(Clone)_3","Image (363)"},{"group3.7(Clone)_4","Image (492)"},{"group4.22(Clone)_5","Image (161)"},
            {"group3.1(Clone)_6","Image (150)"},{"group4.20(Clone)_7","Image (148)"}} },//8
        { 69,new string[,]{{"group4.4(Clone)_1","Image (388)"},{"group2.1(Clone)_2","Image (188)"},{"group4.3(Clone)_3","Image (505)"},{"group3.13(Clone)_4","Image (164)"},{"group4.39(Clone)_5","Image (505)"},
            {"group3.19(Clone)_6","Image (44)"},{"group5.4(Clone)_7","Image (374)"},{"group3.20(Clone)_8","Image (32)"},{"group4.39(Clone)_9","Image (33)"},{"group3.5(Clone)_10","Image (176)"}} },//9
        { 70,new string[,]{{"group4.3(Clone)_1","Image (490)"},{"group4.27(Clone)_2","Image (348)"},{"group3.7(Clone)_3","Image (347)"},{"group3.7(Clone)_4","Image (492)"},{"group4.27(Clone)_5","Image (479)"},
            {"group3.7(Clone)_6","Image (374)"},{"group2.7(Clone)_7","Image (491)"},{"group3.7(Clone)_8","Image (478)"}} },//10
        
        { 71,new string[,]{{"group4.39(Clone)_1","Image (31)"},{"group3.16(Clone)_2","Image (464)"},{"group4.3(Clone)_3","Image (59)"},{"group4.15(Clone)_4","Image (375)"},{"group4.39(Clone)_5","Image (32)"},
            {"group4.39(Clone)_6","Image (150)"},{"group4.27(Clone)_7","Image (57)"},{"group4.33(Clone)_8","Image (58)"},{"group4.4(Clone)_9","Image (400)"},{"group4.34(Clone)_10","Image (374)"},
            {"group4.38(Clone)_11","Image (480)"}} },//1
        { 72,new string[,]{{"group4.33(Clone)_1","Image (150)"},{"group4.27(Clone)_2","Image (148)"},{"group4.33(Clone)_3","Image (491)"},{"group4.15(Clone)_4","Image (44)"},{"group4.8(Clone)_5","Image (163)"},
            {"group4.31(Clone)_6","Image (46)"},{"group3.16(Clone)_7","Image (149)"},{"group3.17(Clone)_8","Image (19)"}} },//2
        { 73,new string[,]{{"group1(Clone)_1","Image (136)"},{"group2.11(Clone)_2","Image (20)"},{"group2.12(Clone)_3","Image (18)"},{"group3.16(Clone)_4","Image (149)"},{"group2.4(Clone)_5","Image (386)"},
            {"group5.1(Clone)_6","Image (490)"},{"group3.11(Clone)_7","Image (18)"},{"group4.4(Clone)_8","Image (187)"},{"group4.3(Clone)_9","Image (389)"},{"group2.3(Clone)_10","Image (59)"},
            {"group2.3(Clone)_11","Image (493)"},{"group3.9(Clone)_12","Image (363)"},{"group3.14(Clone)_13","Image (20)"}} },//3
        { 74,new string[,]{{"group5.1(Clone)_1","Image (502)"},{"group3.3(Clone)_2","Image (30)"},{"group3.9(Clone)_3","Image (187)"},{"group4.31(Clone)_4","Image (44)"},{"group3.12(Clone)_5","Image (161)"},
            {"group4.24(Clone)_6","Image (348)"},{"group3.9(Clone)_7","Image (190)"},{"group3.9(Clone)_8","Image (177)"},{"group2.7(Clone)_9","Image (521)"},{"group4.9(Clone)_10","Image (508)"},
            {"group4.10(Clone)_11","Image (35)"},{"group4.14(Clone)_12","Image (164)"},{"group3.7(Clone)_13","Image (375)"},{"group4.10(Clone)_14","Image (350)"},{"group3.7(Clone)_15","Image (479)"}} },//4
        { 75,new string[,]{{"group4.15(Clone)_1","Image (56)"},{"group4.7(Clone)_2","Image (373)"},{"group2.3(Clone)_3","Image (32)"},{"group4.3(Clone)_4","Image (374)"},{"group1(Clone)_5","Image (503)"},
            {"group4.15(Clone)_6","Image (19)"},{"group1(Clone)_7","Image (70)"},{"group4.33(Clone)_8","Image (505)"},{"group2.3(Clone)_9","Image (492)"},{"group4.7(Clone)_10","Image (504)"}} },//5
        { 76,new string[,]{{"group2.3(Clone)_1","Image (516)"},{"group2.2(Clone)_2","Image (188)"},{"group3.2(Clone)_3","Image (175)"},{"group2.3(Clone)_4","Image (57)"},{"group3.6(Clone)_5","Image (386)"},
            {"group4.11(Clone)_6","Image (362)"},{"group2.3(Clone)_7","Image (491)"},{"group3.6(Clone)_8","Image (32)"},{"group3.2(Clone)_9","Image (44)"},{"group4.13(Clone)_10","Image (502)"},
            {"group2.3(Clone)_11","Image (31)"},{"group2.3(Clone)_12","Image (360)"},{"group2.2(Clone)_13","Image (477)"},{"group2.3(Clone)_14","Image (136)"}} },//6
        { 77,new string[,]{{"group3.12(Clone)_1","Image (516)"},{"group3.9(Clone)_2","Image (59)"},{"group3.8(Clone)_3","Image (71)"},{"group3.13(Clone)_4","Image (57)"},{"group2.3(Clone)_5","Image (33)"},
            {"group3.14(Clone)_6","Image (492)"},{"group4.31(Clone)_7","Image (505)"},{"group4.31(Clone)_8","Image (58)"},{"group3.9(Clone)_9","Image (387)"},{"group3.8(Clone)_10","Image (374)"},
            {"group4.11(Clone)_11","Image (42)"},{"group4.11(Clone)_12","Image (372)"},{"group4.18(Clone)_13","Image (347)"},{"group4.18(Clone)_14","Image (148)"},{"group3.9(Clone)_15","Image (32)"},
            {"group4.3(Clone)_16","Image (491)"},{"group4.10(Clone)_17","Image (173)"},{"group3.5(Clone)_18","Image (360)"}} },//7
        { 78,new string[,]{{"group2.1(Clone)_1","Image (493)"},{"group2.1(Clone)_2","Image (176)"},{"group2.1(Clone)_3","Image (505)"},{"group2.8(Clone)_4","Image (177)"},{"group2.4(Clone)_5","Image (189)"},
            {"group4.25(Clone)_6","Image (57)"},{"group2.3(Clone)_7","Image (175)"},{"group4.16(Clone)_8","Image (188)"},{"group4.5(Clone)_9","Image (162)"},{"group2.6(Clone)_10","Image (502)"},
            {"group4.18(Clone)_11","Image (173)"},{"group3.10(Clone)_12","Image (70)"},{"group4.18(Clone)_13","Image (518)"},{"group3.10(Clone)_14","Image (69)"},{"group2.6(Clone)_15","Image (384)"},
            {"group2.1(Clone)_16","Image (398)"},{"group2.4(Clone)_17","Image (529)"},{"group2.6(Clone)_18","Image (514)"},{"group2.4(Clone)_19","Image (528)"},{"group2.1(Clone)_20","Image (397)"},
            {"group2.1(Clone)_21","Image (464)"},{"group3.13(Clone)_22","Image (465)"},{"group5.1(Clone)_23","Image (32)"}} },//8
        { 79,new string[,]{{"group4.21(Clone)_1","Image (399)"},{"group4.16(Clone)_2","Image (402)"},{"group4.38(Clone)_3","Image (503)"},{"group4.36(Clone)_4","Image (502)"},{"group4.36(Clone)_5","Image (506)"},
            {"group4.38(Clone)_6","Image (507)"},{"group2.6(Clone)_7","Image (492)"},{"group2.3(Clone)_8","Image (491)"},{"group2.6(Clone)_9","Image (32)"},{"group2.3(Clone)_10","Image (32)"},{"group2.3(Clone)_11","Image (137)"},
            {"group2.6(Clone)_12","Image (135)"}} },//9
        { 80,new string[,]{{"group3.1(Clone)_1","Image (136)"},{"group4.25(Clone)_2","Image (349)"},{"group4.20(Clone)_3","Image (350)"},{"group4.17(Clone)_4","Image (348)"},{"group4.5(Clone)_5","Image (347)"},
            {"group4.2(Clone)_6","Image (32)"},{"group4.2(Clone)_7","Image (162)"},{"group4.29(Clone)_8","Image (45)"},{"group4.30(Clone)_9","Image (175)"},{"group4.2(Clone)_10","Image (58)"},
            {"group4.29(Clone)_11","Image (188)"},{"group3.8(Clone)_12","Image (71)"},{"group3.1(Clone)_13","Image (71)"}} }//10
    };

    /// <summary>
    /// Plays the button sound and shows the level list panel; no game state changes.
    /// </summary>
    public void AllGuanBtn() {
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString(), false);
        AllGuanPanel.SetActive(true);
    }

    public void PausePanelBtn() {
        // The pause ad is requested without waiting, so the panel opens at once whether or not the
        // ad succeeds.
        LyAds.openAd("pause", delegate (bool isSuccess) {
            if (isSuccess) {
                LyAnalytics.eventNum("block_pause");
            }
        }, null);
        PausePanel.SetActive(true);
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString(), false);
        // A timeScale of 0 stops scaled time, which also holds any WaitForSeconds in Pass until
        // timeScale is raised again.
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Reads the count under id 1002. When it is positive, walks the level's hint rows in order and
    /// moves the first out-of-range piece onto its cell, spending one from the count. It then sets
    /// isGrab so the next rendered frame checks the layout. When the count is zero or less, it only
    /// opens HintGetPanel.
    /// </summary>
    public void Hint() {
        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.UI, SoundManager.BrickMusic.btnMusic.ToString(), false);
        int hintCount = GameRank.getSelfGoods(Tools.mode_id, 1002);
        if (hintCount > 0) {//还有可用的，则给出提示

            // The 2D array's Length counts both columns, so halving it gives the number of rows.
            // Level 8 has 3 rows and a Length of 6, so i runs from 1 to 3 and reads row i-1.
            for (int i = 1; i <= hint[currentLv].Length / 2; i++) {
                // GameObject.Find searches active objects by name, so the piece must be active and
                // its name must match the row exactly.
                Transform piece = GameObject.Find(hint[currentLv][i - 1, 0]).transform;

                // The cell is looked up by name through the transform of the first active object
                // named "grids".
                Transform cell = GameObject.Find("grids").transform.Find(hint[currentLv][i - 1, 1]).transform;

                // The first row is handled on its own: if its piece is already within 3 units of
                // its cell, it is left untouched and the walk moves on to row 2.
                if (i == 1) {
                    // A distance of 3 world units is the limit for treating a piece as already
                    // placed; the same figure is the column tolerance used when sorting cells.
                    if (Vector3.Distance(piece.position, cell.position) > 3f) {
                        piece.position = cell.position;
                        // SetAsLastSibling moves the piece to the end of its parent's children, so
                        // it draws above its siblings in the UI.
                        piece.SetAsLastSibling();

                        // One unit is spent per placed piece. The label then shows the remaining
                        // count, or "+" once it reaches zero, the same display rule as LoadLevel.
                        GameRank.addSelfGoods(Tools.mode_id, 1002, -1);
                        if (GameRank.getSelfGoods(Tools.mode_id, 1002) > 0) {
                            txtHintCount.text = GameRank.getSelfGoods(Tools.mode_id, 1002) + string.Empty;
                        } else {
                            txtHintCount.text = "+";
                        }
                        // The break ends the walk, so one call places at most one piece that was
                        // out of range.
                        break;
                    }
                } else {
                    Transform previousPiece = GameObject.Find(hint[currentLv][i - 1 - 1, 0]).transform;
                    // Same 3-unit rule as the first row: a piece further away is placed, paid for,
                    // and ends the walk.
                    if (Vector3.Distance(piece.position, cell.position) > 3f) {
                        piece.position = cell.position;
                        piece.SetAsLastSibling();

                        GameRank.addSelfGoods(Tools.mode_id, 1002, -1);
                        if (GameRank.getSelfGoods(Tools.mode_id, 1002) > 0) {
                            txtHintCount.text = GameRank.getSelfGoods(Tools.mode_id, 1002) + string.Empty;
                        } else {
                            txtHintCount.text = "+";
                        }
                        break;
                    }
                    // Reached only when this later piece is already within 3 units. It is snapped
                    // exactly onto its cell and raised at no cost, and the walk continues to the
                    // next row.
                    piece.position = cell.position;
                    piece.SetAsLastSibling();
                }
            }

            // Setting the static flag makes the next OnPostRender run the solve check, so a hint
            // that completes the layout ends the level on the next rendered frame.
            isGrab = true;
            // Incremented on every call with a positive count, including one where every listed
            // piece was already in range and nothing was spent.
            hintUseCount = hintUseCount + 1;
        } else {
            // With a count of zero or less, no piece moves and no layout check is requested.
            HintGetPanel.SetActive(true);
        }

    }

    /// <summary>
    /// imgPass and imgPassMask are hidden in Start and shown in turn by Pass.
    /// </summary>
    GameObject imgPass;
    GameObject imgPassMask;
    Text txtLv;
    Text txtHintCount;
    Text txtDiamondCount;
    /// <summary>
    /// Parent of the instantiated level outline; the outline's world position is set to match it.
    /// </summary>
    Transform targerPos;
    /// <summary>
    /// Parent of the loose pieces. Its leading children mark each piece's start position by index.
    /// </summary>
    Transform pos;
    /// <summary>
    /// The default of 1 is replaced in Start by the saved level before LoadLevel runs.
    /// </summary>
    int currentLv = 1;
    /// <summary>
    /// Static and shared by every instance; Start assigns it from DataManager's GameData.
    /// </summary>
    public static Data data;
    /// <summary>
    /// Sorted, collapsed target cells filled by SortTargetGeZi; index i here matches index i in
    /// targerColor and targerColorTop. The list is only ever appended to, so it depends on each
    /// scene load creating a fresh component.
    /// </summary>
    List<GameObject> targets = new List<GameObject>();
    /// <summary>
    /// Builds level lv. It updates the labels, instantiates the outline under targerPos and one
    /// piece per outline child under pos, sorts the target cells, gathers the "cube" cells, tints
    /// all cells by level and flags the target colours for capture. It must run after Start's
    /// lookups.
    /// </summary>
    public void LoadLevel(int lv) {
        txtLv.text = "第" + lv + "关";
        // A count of zero or less shows "+" instead of a number, the same rule Hint applies after
        // spending.
        if (GameRank.getSelfGoods(Tools.mode_id, 1002) > 0) {
            txtHintCount.text = GameRank.getSelfGoods(Tools.mode_id, 1002) + string.Empty;
        } else {
            txtHintCount.text = "+";
        }

        // The label shows the count stored under id 1001 as plain text.
        txtDiamondCount.text = string.Empty + GameRank.getSelfGoods(Tools.mode_id, 1001);
        // The prefab is found by level number, so level 12 loads the prefab named level12 in this
        // folder. If none exists, Resources.Load returns null and the following Instantiate call
        // cannot create the level.
        string path = "SWJM/Prefabs/Birck/Panert/level" + lv;
        GameObject levelPrefab = Resources.Load(path, typeof(GameObject)) as GameObject;
        // With worldPositionStays false, the prefab keeps its local layout relative to targerPos;
        // the next line then sets its world position exactly to targerPos.
        GameObject level = Instantiate(levelPrefab, targerPos, false);
        level.transform.position = targerPos.position;
        // Each outline child's name selects the piece prefab to spawn, so the outline's child
        // order fixes the piece order and the suffixes the hint table uses.
        for (int i = 0; i < level.transform.childCount; i++) {
            string piecePath = "SWJM/Prefabs/Birck/Children/" + level.transform.GetChild(i).name;
            GameObject piecePrefab = Resources.Load(piecePath, typeof(GameObject)) as GameObject;
            // The new piece becomes the last child of pos, after the marker children. GetChild(i)
            // below therefore still reaches the i-th marker, as long as pos starts with at least
            // as many markers as the outline has children.
            GameObject piece = Instantiate(piecePrefab, pos, false);
            // Instantiate has already appended "(Clone)". Adding the 1-based index turns child 0
            // of a group1 outline into "group1(Clone)_1", the form the hint table lists.
            piece.name = piece.name + "_" + (i + 1);
            piece.transform.position = pos.transform.GetChild(i).position;
        }

        // This must follow the instantiation above, because target cells are found by tag in the
        // live scene.
        SortTargetGeZi(level);
        // Every active object tagged "cube" at this moment. OnPostRender re-sorts this array in
        // place on each check and compares it against the targets.
        childGeZi = GameObject.FindGameObjectsWithTag("cube");
        // The tint follows currentLv modulo 3: level 3 gives 0 and red, level 1 gives 1 and blue,
        // level 5 gives 2 and purple. The switch reads currentLv rather than lv; Start passes
        // currentLv, so the two agree. Both cell sets get the same sprite, which keeps their
        // sampled colours comparable.
        switch (currentLv % 3) {
            case 0:
                foreach (GameObject cell in childGeZi) {
                    cell.GetComponent<Image>().sprite = Resources.Load("SWJM/Icons/BrickWorld1/red", typeof(Sprite)) as Sprite;
                }
                foreach (GameObject cell in targetGeZi) {
                    cell.GetComponent<Image>().sprite = Resources.Load("SWJM/Icons/BrickWorld1/red", typeof(Sprite)) as Sprite;
                }
                break;
            case 1:
                foreach (GameObject cell in childGeZi) {
                    cell.GetComponent<Image>().sprite = Resources.Load("SWJM/Icons/BrickWorld1/blue", typeof(Sprite)) as Sprite;
                }
                foreach (GameObject cell in targetGeZi) {
                    cell.GetComponent<Image>().sprite = Resources.Load("SWJM/Icons/BrickWorld1/blue", typeof(Sprite)) as Sprite;
                }
                break;
            case 2:
                foreach (GameObject cell in childGeZi) {
                    cell.GetComponent<Image>().sprite = Resources.Load("SWJM/Icons/BrickWorld1/purple", typeof(Sprite)) as Sprite;
                }
                foreach (GameObject cell in targetGeZi) {
                    cell.GetComponent<Image>().sprite = Resources.Load("SWJM/Icons/BrickWorld1/purple", typeof(Sprite)) as Sprite;
                }
                break;
        }
        // The outline's scale is reset to 1 after instantiation and tinting.
        level.transform.localScale = new Vector3(1f, 1f, 1f);
        // The flag is raised last, so every sprite change above is in place before the capture
        // reads the screen.
        captureTargetColors = true;
    }
    //销毁关卡
    public void DestroyLevel() {
        // Destroys every active object tagged "childrens". Destroy takes effect at the end of the
        // frame, so the objects are still present for the rest of this one.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("childrens");
        if (objs.Length > 0) {
            foreach (GameObject obj in objs) {
                Destroy(obj);
            }
        }
    }

    /// <summary>
    /// Set by LoadLevel and cleared by OnPostRender after one capture, so target colours are read
    /// once per load.
    /// </summary>
    private bool captureTargetColors = false;
    //确定背景图片颜色
    private static Color[,] targerColor;
    /// <summary>
    /// One colour per target, taken above it; targerColor holds the left and right samples in
    /// columns 0 and 1. SortTargetGeZi sizes both arrays to targets.Count.
    /// </summary>
    private static Color[] targerColorTop;
    //赋值标识
    private static GameObject[] childGeZi;
    /// <summary>
    /// Target cells in column order after SortTargetGeZi; LoadLevel tints them.
    /// </summary>
    private static GameObject[] targetGeZi;

    /// <summary>
    /// Unity calls this after a camera finishes rendering. The first block stores reference colours
    /// after a load. The second block checks the current layout when isGrab is set, and isGrab is
    /// cleared at the end either way.
    /// </summary>
    void OnPostRender() {
        if (captureTargetColors) {
            // The target colours are captured once, on the first rendered frame after LoadLevel
            // sets captureTargetColors. Capturing in OnPostRender means the frame is already drawn, so
            // ReadPixels sees the final image. This only runs if the script sits on a camera.
            myTex = new Texture2D(Screen.width, Screen.height);
            // ReadPixels copies from the active render target starting at the bottom-left corner.
            // Screen points from WorldToScreenPoint also start at the bottom-left, so they index
            // myTex directly.
            myTex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);

            // Loops over targets, which matches the first dimension of targerColor because both
            // come from SortTargetGeZi.
            for (int i = 0; i < targets.Count; i++) {
                // vLeft, vRight and vTop all start at the same cell centre; only the pixel offsets
                // applied below make them differ.
                Vector3 vLeft = new Vector3(targets[i].transform.position.x, targets[i].transform.position.y, targets[i].transform.position.z);
                Vector3 vRight = new Vector3(targets[i].transform.position.x, targets[i].transform.position.y, targets[i].transform.position.z);
                Vector3 vTop = new Vector3(targets[i].transform.position.x, targets[i].transform.position.y, targets[i].transform.position.z);
                vLeft = Camera.main.WorldToScreenPoint(vLeft);
                vRight = Camera.main.WorldToScreenPoint(vRight);
                vTop = Camera.main.WorldToScreenPoint(vTop);
                //左右的距离8
                targerColor[i, 0] = myTex.GetPixel((int)vLeft.x - 8, (int)vLeft.y);
                targerColor[i, 1] = myTex.GetPixel((int)vRight.x + 8, (int)vRight.y);
                //上边的距离
                targerColorTop[i] = myTex.GetPixel((int)vTop.x + 5, (int)vTop.y + 8);
            }
            // Only the sampled colours are kept; the screenshot texture is released once they have
            // been read.
            Destroy(myTex);
            // Cleared so later frames do not capture again and overwrite the reference colours.
            captureTargetColors = false;
        }



        // Runs only on frames after something has set isGrab, because the flag is reset at the end
        // of this method.
        if (isGrab) {
            myTex = new Texture2D(Screen.width, Screen.height);
            myTex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
            //先进行排序
            GameObject old;
            // Uses the same ordering as SortTargetGeZi: columns run left to right, x values within
            // 3 units count as one column, and higher y comes first inside a column. Ordering by
            // screen layout, not by piece, is what lines index i up with index i of targets.
            for (int i = 0; i < childGeZi.Length - 1; i++) {
                for (int j = 0; j < childGeZi.Length - 1 - i; j++) {
                    if (childGeZi[j].transform.position.x > childGeZi[j + 1].transform.position.x + 3f) {
                        old = childGeZi[j + 1];
                        childGeZi[j + 1] = childGeZi[j];
                        childGeZi[j] = old;
                    }
                    if (childGeZi[j].transform.position.x < childGeZi[j + 1].transform.position.x + 3f) {
                        if (childGeZi[j].transform.position.x > childGeZi[j + 1].transform.position.x - 3f) {
                            if (childGeZi[j].transform.position.y < childGeZi[j + 1].transform.position.y) {
                                old = childGeZi[j + 1];
                                childGeZi[j + 1] = childGeZi[j];
                                childGeZi[j] = old;
                            }
                        }
                    }
                }
            }
            // Drops each entry within 9 units of the entry before it in the sorted array. For
            // positions 0, 5 and 20 along one line, 5 is dropped (5 from 0) and 20 is kept (15
            // from 5).
            List<GameObject> childrenList = new List<GameObject>();
            for (int i = 0; i < childGeZi.Length; i++) {
                if (i == 0) {
                    childrenList.Add(childGeZi[i]);
                } else {
                    if (Vector3.Distance(childGeZi[i - 1].transform.position, childGeZi[i].transform.position) > 9) {
                        childrenList.Add(childGeZi[i]);
                    }
                }
            }
            Destroy(myTex);
            // Sized to the collapsed list, so the comparison below pairs index i here with index i
            // of the targets.
            childColor = new Color[childrenList.Count, 2];
            childColorTop = new Color[childrenList.Count];
            for (int i = 0; i < childrenList.Count; i++) {
                Vector3 vLeft = new Vector3(childrenList[i].transform.position.x, childrenList[i].transform.position.y, childrenList[i].transform.position.z);
                Vector3 vRight = new Vector3(childrenList[i].transform.position.x, childrenList[i].transform.position.y, childrenList[i].transform.position.z);
                Vector3 vTop = new Vector3(childrenList[i].transform.position.x, childrenList[i].transform.position.y, childrenList[i].transform.position.z);
                vLeft = Camera.main.WorldToScreenPoint(vLeft);
                vRight = Camera.main.WorldToScreenPoint(vRight);
                vTop = Camera.main.WorldToScreenPoint(vTop);
                //左右的距离18
                childColor[i, 0] = myTex.GetPixel((int)vLeft.x - 18, (int)vLeft.y);
                childColor[i, 1] = myTex.GetPixel((int)vRight.x + 18, (int)vRight.y);
                //上边的距离
                childColorTop[i] = myTex.GetPixel((int)vTop.x + 6, (int)vTop.y + 12);
            }
            // The layout counts as solved only when the collapsed cell count equals the target
            // count and every left, right and top colour matches the target at the same index. The
            // first mismatch stops the loop.
            bool solved = true;
            if (childrenList.Count == targets.Count) {
                for (int i = 0; i < childrenList.Count; i++) {
                    if ((childColor[i, 0] != targerColor[i, 0] || childColor[i, 1] != targerColor[i, 1] || childColorTop[i] != targerColorTop[i]) == true) {
                        solved = false;
                        break;
                    }
                }
            } else {
                solved = false;
            }
            if (solved) {
                // The hint count is reported under a key such as "level_12", with the value "2"
                // after two counted hint calls on that level.
                if (hintUseCount > 0) {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    string key = "level_" + currentLv;//再提示的关卡里面
                    string value = hintUseCount + string.Empty;// 这样的关卡使用提示的次数
                    dic.Add(key, value);
                    LyAnalytics.eventNum("count_block_prompt", dic);
                }
                LyAnalytics.finishLevel("level_" + currentLv, string.Empty);
                // Below the last level, the saved level becomes the next one, and maxPassLv is
                // raised to it unless it is already higher. Clearing level 5 with maxPassLv 5
                // saves lv 6 and maxPassLv 6; with maxPassLv 10, it stays 10.
                if (currentLv < data.MaxLv) {
                    data.lv = currentLv + 1;
                    if (data.lv >= data.maxPassLv) {
                        data.maxPassLv = data.lv;
                    }
                } else {
                    // On the last level allLvPass is set, and the saved level wraps to 1 whenever
                    // currentLv is not below MaxLv.
                    if (currentLv == data.MaxLv) {
                        data.allLvPass = true;
                    }
                    data.lv = 1;
                }
                // The new level is already written to data, which Start reads again after Pass
                // reloads the scene, so the next scene opens on that level.
                DataManager.SaveByJson();
                // OnPostRender is not a coroutine, so the pass sequence runs through
                // StartCoroutine on this component.
                StartCoroutine(Pass());
            }

        }
        // Cleared whether or not the check ran or passed, so each request gets one check; a later
        // check needs isGrab to be set again.
        isGrab = false;

    }

    /// <summary>
    /// Public and static, so code outside this class can request a layout check; Hint sets it after
    /// moving pieces.
    /// </summary>
    public static bool isGrab = false;


    /// <summary>
    /// Screenshot texture created and destroyed within a single OnPostRender call.
    /// </summary>
    static Texture2D myTex;
    /// <summary>
    /// Left and right samples for each collapsed "cube" cell, in columns 0 and 1, rebuilt on every
    /// check.
    /// </summary>
    static Color[,] childColor;
    static Color[] childColorTop;


    /// <summary>
    /// Pass sequence: show the mask, wait 0.3 s, play the sound and show the pass image, wait 0.5
    /// s, spawn the effect and the raw image, wait 2 s, then hide the images and reload the scene.
    /// WaitForSeconds uses scaled time, so a timeScale of 0 would hold the sequence.
    /// </summary>
    IEnumerator Pass() {//通关
        LyAds.openAd("level_win", delegate (bool isSuccess) {
            if (isSuccess) {
                LyAnalytics.eventNum("block_level_win");
            }
        }, null);
        imgPassMask.SetActive(true);
        yield return new WaitForSeconds(0.3f);

        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.brick, SoundManager.BrickMusic.passMusic.ToString(), false);


        imgPass.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        Instantiate(PassTX);
        rawImgPass.SetActive(true);
        yield return new WaitForSeconds(2f);
        imgPassMask.SetActive(false);
        imgPass.SetActive(false);
        // Frees assets loaded through Resources that nothing references any more, before the
        // reload.
        Resources.UnloadUnusedAssets();
        // Reloading creates a fresh component, so Start runs again with the saved level and the
        // targets list starts empty.
        SceneManager.LoadScene("BrickWorld1");
    }


    /// <summary>
    /// Finds the target cells by tag across the whole scene, sorts them into column order,
    /// collapses overlapping ones, and sizes the target colour arrays to match.
    /// </summary>
    private void SortTargetGeZi(GameObject target) {
        GameObject[] children = GameObject.FindGameObjectsWithTag("cube");
        childGeZi = new GameObject[children.Length];
        //找到targets
        //排序targets
        targetGeZi = new GameObject[children.Length];
        // targetGeZi takes the array returned by the tag search, so its length is the number of
        // active objects tagged "targetGeZi".
        targetGeZi = GameObject.FindGameObjectsWithTag("targetGeZi");

        GameObject old;
        // Bubble sort. A pair swaps when the left x is more than 3 units greater, or when the two
        // x values lie within 3 units and the left y is lower. Cells at (0, 10) and (1, 20) share
        // a column, so they swap to put y 20 first.
        for (int i = 0; i < targetGeZi.Length - 1; i++) {
            for (int j = 0; j < targetGeZi.Length - 1 - i; j++) {
                if (targetGeZi[j].transform.position.x > targetGeZi[j + 1].transform.position.x + 3f) {
                    old = targetGeZi[j + 1];
                    targetGeZi[j + 1] = targetGeZi[j];
                    targetGeZi[j] = old;
                } else if (targetGeZi[j].transform.position.x < targetGeZi[j + 1].transform.position.x + 3f) {
                    if (targetGeZi[j].transform.position.x > targetGeZi[j + 1].transform.position.x - 3f) {
                        if (targetGeZi[j].transform.position.y < targetGeZi[j + 1].transform.position.y) {
                            old = targetGeZi[j + 1];
                            targetGeZi[j + 1] = targetGeZi[j];
                            targetGeZi[j] = old;
                        }
                    }
                }
            }
        }

        // Keeps the first cell and every cell more than 3 units from the one just before it in
        // sorted order, so cells stacked at one spot count once.
        for (int i = 0; i < targetGeZi.Length; i++) {
            if (i == 0) {
                targets.Add(targetGeZi[i]);
            } else {
                if (Vector3.Distance(targetGeZi[i - 1].transform.position, targetGeZi[i].transform.position) > 3) {
                    targets.Add(targetGeZi[i]);
                }
            }
        }
        // Sized to targets here so OnPostRender's capture can index by target; LoadLevel raises
        // captureTargetColors only after this has run.
        targerColor = new Color[targets.Count, 2];
        targerColorTop = new Color[targets.Count];
    }
}
