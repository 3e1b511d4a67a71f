/*
 * Central game-state singleton for the helix jump game. Initialize resets per-run state and the
 * pool of map indexes. The scoring methods raise curScore and walk one-way word-tip and
 * skin-unlock ladders. GameEnd either offers one revive, paid with diamonds or a rewarded video,
 * or shows the score panel. rotateSpeed is shared with NORNEREN_effectsMove, which orbits objects
 * by it each physics step, and isDie freezes that motion. Collapsing runs as a chain:
 * StartCollapse calls CollapseOne on the first helixRot child, and EndCollapseOne destroys that
 * child and schedules CollapseOne again.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
public partial class NORNEREN_JumpController : NORNEREN_CSharpSingleton<NORNEREN_JumpController>, NORNEREN_IInitialize
{
    /// <summary>
    /// Size of mapIndexs, taken in Initialize: 65, from 33 values in 7–39 plus 32 in 46–77.
    /// GetRandomNum draws below it.
    /// </summary>
    private int mapIndexCount;

    /// <summary>
    /// Filled in by NORNEREN_RollballStop.Initialize; AddScore and AddScoreWithTime skip the
    /// display while it is unset.
    /// </summary>
    public NORNEREN_RollballStop ballUI;

    public NORNEREN_TipPanel tipPanel;

    /// <summary>
    /// Position in addScoreTimes. Only AddScoreByJumpBoard advances it, and it stops at the last
    /// entry.
    /// </summary>
    private int curAddScoreIndex;

    /// <summary>
    /// 这里控制游戏中暂停什么的如果是true螺旋还在转 球向下走
    /// </summary>
    public bool controlIsSpot;

    public bool controlIsStart;

    private Color jumpBordColor;

    /// <summary>
    /// Set by both GameEnd and Pause. NORNEREN_effectsMove stops orbiting while it is true.
    /// </summary>
    private bool isDie;

    public bool isCollapsing;

    /// <summary>
    /// Signed degrees per physics step that NORNEREN_effectsMove orbits by. The sign gives the
    /// direction, and MapReverse and RestoreSpeed switch the magnitude between slowSpeed and
    /// normalSpeed.
    /// </summary>
    public float rotateSpeed = 1.8f;

    private float slowSpeed = 0.3f;

    private float normalSpeed = 1.8f;

    public NORNEREN_CameraMove myCameraMove;

    public NORNEREN_BackAudio myBackAudio;

    public Transform helixParent;

    public Transform Cylinder;

    public GameObject helix00;

    public NORNEREN_effectsMove ball;

    public NORNEREN_effectsMove cameraMove;

    public NORNEREN_BallJump ballJump;

    public NORNEREN_HelixRot helixRot;

    public NORNEREN_BackColorChange backColor;

    /// <summary>
    /// 当前坍塌物
    /// </summary>
    private Transform curHelixCreate;

    public bool startScore;

    public bool jumpDieLeft;

    public bool droped;

    /// <summary>
    /// Revives used this run. GameEnd offers a revive only while this is below maxReliveNum.
    /// </summary>
    private int reLiveNum;

    /// <summary>
    /// Counts spawned helixes. GetPrefabName picks the jump-board prefab when it is a multiple of
    /// showJumpHelixNum.
    /// </summary>
    public int curHelixNum = 1;

    public int curHelixItemnum;

    /// <summary>
    /// 当前页数
    /// </summary>
    private int curPageNum = 1;

    /// <summary>
    /// World Y stored by SetCollapsePosY. A revive after a drop puts the ball 2 units above it.
    /// </summary>
    private float curCollapseY;

    /// <summary>
    /// Set only when the relive video closes with a reward; MovieRelive revives only then.
    /// </summary>
    private bool seeMovie;

    /// <summary>
    /// Pool of map indexes to draw from. existIndexs holds the ones GetRandomNum has already handed
    /// out, until ResetExistIndexs clears it.
    /// </summary>
    public List<int> mapIndexs = new List<int>();

    public List<int> existIndexs = new List<int>();

    //当前分数
    public welvabex.EntryptInt curScore = 0;

    public float addScoreTime = 1f;

    /// <summary>
    /// After each jump board, addScoreTime takes the entry at curAddScoreIndex: 1 at the start, 0.8
    /// after the first board, and 0.1 from the ninth board on.
    /// </summary>
    private float[] addScoreTimes = new float[] { 1f, 0.8f, 0.6f, 0.5f, 0.5f, 0.4f, 0.4f, 0.3f, 0.2f, 0.1f };

    private int maxReliveNum = 1;

    /// <summary>
    /// Colour and material indexes wrap within 0 to max-1, so with 4 they go 0, 1, 2, 3, 0.
    /// </summary>
    private int maxBackColorIndex = 4;

    private int maxHelixMatIndex = 4;

    private int maxCylinderMatIndex = 4;

    public int curHelixMatIndex;

    private int curCylinderMatIndex;

    private int curBackColorIndex;

    public int diamond;

    public Vector3 curJumpBoardPos;

    /// <summary>
    /// 当前分数的千位数
    /// </summary>
    private int curThousandNum;

    /// <summary>
    /// Both ladders only move forward, one step at a time, and are reset in Initialize.
    /// </summary>
    private NORNEREN_JumpController.ScoreType curScoreType;

    private NORNEREN_JumpController.UnlockScoreType curUnlockType;

    private int curMusicIndex;

    public bool IsDie => this.isDie;

    public int CurHelixMatIndex
    {
        get =>this.curHelixMatIndex;
    }



    /// <summary>
    /// Must run before each new run. It clears every per-run flag and counter, rebuilds mapIndexs
    /// and reloads the diamond count from the saved goods with id 1001.
    /// </summary>
    public void Initialize()
    {
        //初始化分数为第0位
        this.reLiveNum = 0;
        this.addScoreTime = 1f;
        this.curAddScoreIndex = 0;
        this.curHelixMatIndex = 0;
        this.curCylinderMatIndex = 0;
        this.curBackColorIndex = 0;
        this.curMusicIndex = 0;
        this.curCollapseY = 0f;
        this.droped = false;
        this.jumpDieLeft = false;
        this.isCollapsing = false;
        this.startScore = false;
        this.isDie = false;
        this.curScore = 0;
        this.curThousandNum = 0;
        this.curScoreType = NORNEREN_JumpController.ScoreType.Score_normal;
        this.curUnlockType = NORNEREN_JumpController.UnlockScoreType.Lock_normal;
        this.mapIndexs.Clear();
        this.rotateSpeed = 1.8f;
        this.curHelixNum = 1;
        this.curPageNum = 1;
        // The two ranges give 65 entries; values 40 to 45 are never in the pool.
        for (int i = 7; i < 40; i++)
        {
            this.mapIndexs.Add(i);
        }
        for (int j = 46; j < 78; j++)
        {
            this.mapIndexs.Add(j);
        }
        mapIndexCount = mapIndexs.Count;
        this.existIndexs.Clear();
        this.jumpBordColor = new Color(0.39215687f, 0.627451f, 1f, 1f);
        //获取存档钻石数值
        this.diamond = welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, 1001, 0);

    }

    /// <summary>
    /// Writes the change to saved goods first and then reads the total back, so diamond matches the
    /// stored value before the ball and HUD are refreshed.
    /// </summary>
    public void AddDiamond(int _count)
    {
        welvabex.GameRank.addSelfGoods(NORNEREN_AppStart.norneren, 1001, _count);
        this.diamond = welvabex.GameRank.getSelfGoods(NORNEREN_AppStart.norneren, 1001, 0);
        this.ballJump.AddDiamond();
        this.ballUI.SetDiamond();
    }

    public Color GetJumpBordColor()
    {
        return this.jumpBordColor;
    }

    public void UnInitialize()
    {
    }

    public void ResetExistIndexs()
    {
        this.existIndexs.Clear();
    }

    /// <summary>
    /// Draws random pool entries, recursing on repeats, until it finds one not in existIndexs, then
    /// records it. Once all 65 are recorded no entry can be returned, so ResetExistIndexs has to be
    /// called before that point.
    /// </summary>
    public int GetRandomNum()
    {
        int mapIndex = this.mapIndexs[UnityEngine.Random.Range(0, mapIndexCount)];
        if (this.existIndexs.Contains(mapIndex))
        {
            return this.GetRandomNum();
        }
        this.existIndexs.Add(mapIndex);
        return mapIndex;
    }

    /// <summary>
    /// Advances the page, then flips direction and drops to slowSpeed. For example 1.8
    /// becomes -0.3, and -0.3 becomes 0.3.
    /// </summary>
    public void MapReverse()
    {

        this.CalculatePageCount();
        this.rotateSpeed *= -1f;
        if (this.rotateSpeed < 0f)
        {
            this.rotateSpeed = -1f * this.slowSpeed;
            return;
        }
        this.rotateSpeed = this.slowSpeed;
    }

    /// <summary>
    /// 开始加分
    /// </summary>
    public void StartScore()
    {
        // Scoring starts only once per run; Initialize clears the flag.
        if (this.startScore)
        { 
            return;

        }
        this.startScore = true;
        this.ballJump.StartAddScore();
    }

    private void CalculatePageCount()
    {
        this.curPageNum++;
    }

    /// <summary>
    /// Goes back to normalSpeed but keeps the current direction: -0.3 becomes -1.8, and 0.3 becomes
    /// 1.8.
    /// </summary>
    public void RestoreSpeed()
    {
        if (this.rotateSpeed < 0f)
        {
            this.rotateSpeed = -1f * this.normalSpeed;
            return;
        }
        this.rotateSpeed = this.normalSpeed;
    }

    public void CalculateHelixCount()
    {
        this.curHelixNum++;
    }

    public string GetPrefabName()
    {
        StringBuilder stringBuilder = new StringBuilder();
        // For example, if showJumpHelixNum were 5, then curHelixNum 10 with negative rotation
        // gives NORNEREN/Prefabs/Jump/HelixJumpReverse.
        if (this.curHelixNum % NORNEREN_JumpConst.showJumpHelixNum == 0)
        {
            stringBuilder.Append("NORNEREN/Prefabs/Jump/HelixJump");
        }
        else
        {
            stringBuilder.Append("NORNEREN/Prefabs/Jump/HelixNormal");
        }
        if (this.rotateSpeed < 0f)
        {
            stringBuilder.Append("Reverse");
        }
        return stringBuilder.ToString();
    }

    public void AddScore()
    {
        // Points scale with the page: on page 3 a helix is worth 30.
        this.curScore += this.curPageNum * 10;
        if (this.ballUI)
        {
            this.SetScore(this.curScore);
            this.ShowTip(this.curPageNum * 10);
        }
    }

    public void AddScoreWithTime()
    {
        this.curScore = this.curScore + 1;
        if (this.ballUI)
        {
            this.SetScore(this.curScore);
        }
    }

    /// <summary>
    /// Word tips fire once each, at 1, 50 and 100, and only in that order. While curThousandNum is
    /// 0, any score of 1000 or more takes the empty first branch, so no word tip shows from then
    /// on. Each skin unlock needs the previous step's state. For example, Lock_100 moves to
    /// Lock_1000 only on a call with a score under 5000 that is outside 100–999.
    /// </summary>
    private void SetScore(int _score)
    {
        int thousandNum = _score / 1000;
        if (thousandNum > this.curThousandNum)
        {
        }
        //当分数超过100的时候显示相应的文字
        else if (_score >= 100)
        {
            if(this.curScoreType == NORNEREN_JumpController.ScoreType.Score_50)
            {
                this.curScoreType = NORNEREN_JumpController.ScoreType.Score_100;
                // The tip for 100 is picked at random from score100s.
                this.ShowWordTip(GetTip(NORNEREN_JumpConst.score100s)); 
            }
        }
        else if (_score >= 50)
        {
            if (this.curScoreType == NORNEREN_JumpController.ScoreType.Score_1)
            {
                this.curScoreType = NORNEREN_JumpController.ScoreType.Score_50;
                this.ShowWordTip(NORNEREN_JumpConst.score50);
            }
        }
        else if (_score >= 1)
        {
            if (this.curScoreType == NORNEREN_JumpController.ScoreType.Score_normal)
            {
                this.curScoreType = NORNEREN_JumpController.ScoreType.Score_1;
                this.ShowWordTip(NORNEREN_JumpConst.score1);
            }
        }

        if(_score >= 100 && _score < 1000)
        {
            if(this.curUnlockType == NORNEREN_JumpController.UnlockScoreType.Lock_normal)
            {
                this.curUnlockType = NORNEREN_JumpController.UnlockScoreType.Lock_100;
                UnlockSkin(GameControl.Jump_sphere01);
            }
        }
        else if(_score < 5000)
        {
            if (this.curUnlockType == NORNEREN_JumpController.UnlockScoreType.Lock_100)
            {
                this.curUnlockType = NORNEREN_JumpController.UnlockScoreType.Lock_1000;
                UnlockSkin(GameControl.Jump_sphere02);
            }
        }
        else if( _score < 10000)
        {
            if (this.curUnlockType == NORNEREN_JumpController.UnlockScoreType.Lock_1000)
            {
                this.curUnlockType = NORNEREN_JumpController.UnlockScoreType.Lock_5000;
                UnlockSkin(GameControl.Jump_sphere03);
            }
        }
        else if(_score < 20000)
        {
            if (this.curUnlockType == NORNEREN_JumpController.UnlockScoreType.Lock_5000)
            {
                this.curUnlockType = NORNEREN_JumpController.UnlockScoreType.Lock_10000;
                UnlockSkin(GameControl.Jump_sphere04);
            }
        }
        else
        {
            if (this.curUnlockType == NORNEREN_JumpController.UnlockScoreType.Lock_10000)
            {
                this.curUnlockType = NORNEREN_JumpController.UnlockScoreType.Lock_20000;
                UnlockSkin(GameControl.Jump_sphere05);
            }
        }
        // ballUI must be set here; this call is not guarded.
        this.ballUI.SetScore(_score);
    }

    /// <summary>
    /// Opens the unlock panel with the game key and the skin id as arguments.
    /// </summary>
    private void UnlockSkin(int _skinId)
    {
        NORNEREN_UIManager.GetInstance.ShowUI(UINameEnum.UnLockSkinPanel, false, null, new object[]
        {
            "jump",
            _skinId
        });
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so every index is valid for a
    /// non-empty array.
    /// </summary>
    private string GetTip(string[] tips)
    {
        return tips[UnityEngine.Random.Range(0, tips.Length)];
    }
    public void AddScoreByJumpBoard()
    {
        // A jump board is worth ten times a helix: 300 on page 3.
        this.curScore += this.curPageNum * 100;
        this.ShowTip(this.curPageNum * 100);
        this.SetScore(this.curScore);
        if (this.curAddScoreIndex < this.addScoreTimes.Length - 1)
        {
            this.curAddScoreIndex++;
        }
        this.addScoreTime = this.addScoreTimes[this.curAddScoreIndex];
        // Clearing this lets the next StartCollapse begin a new chain.
        this.isCollapsing = false;
    }

     /// <summary>
     /// 游戏结束
     /// </summary>
    public void GameEnd()
    {
        // Repeated calls after death do nothing until Pause(false) or a revive clears isDie.
        if (this.IsDie)
        {
            return;
        }
        this.isDie = true;
        this.ballJump.GameEnd();
        this.controlIsSpot = true;
        NORNEREN_UIManager.GetInstance.DestroyAll();
        // A revive is offered when diamonds or an ad could pay for it. It is offered once per run
        // at most, because maxReliveNum is 1.
        if (this.diamond >= NORNEREN_JumpConst.reliveDiamond || welvabex.LyAds.isAdReady(NORNEREN_JumpConst.Ad_relive_video))
        {
            if (this.reLiveNum < this.maxReliveNum)
            {
                NORNEREN_UIManager.GetInstance.ShowUI(UINameEnum.FuHuoPanel, false, null, new object[]
                {
                new EventDelegate.Callback(this.ReLive),
                new EventDelegate.Callback(this.ShowVideo),
                new EventDelegate.Callback(this.DontRelive)
                });
                // Pause(true) sets isDie, which also stops the helix-orbit rotation in
                // NORNEREN_effectsMove.
                this.Pause(true);
                return;
            }
        }
        // Reached when no revive is available; the score panel shows directly.
        this.ShowGameEnd();
    }

    /// <summary>
    /// Sets the freeze flag. Unpausing also puts the ball back at its fixed x and z and raises it
    /// by 0.05 units.
    /// </summary>
    public void Pause(bool _active)
    {
        this.isDie = _active;
        if (!_active)
        {
            Vector3 localPosition = this.ballJump.transform.localPosition;
            this.ballJump.transform.localPosition = new Vector3(0.4735f, localPosition.y + 0.05f, -3.08f);
        }
    }

    /// <summary>
    /// Shared revive path for both diamonds and video. Without a drop, the ball goes 2 units above
    /// the camera's local Y; after a drop, it goes 2 units above curCollapseY in world space. The
    /// gap is sent to analytics with an up or down suffix: camera at 10 and ball at 7.5 give
    /// "4.5up". Gravity is turned on and the game unpaused afterwards.
    /// </summary>
    private void ReliveWithoutDiamond()
    {
   
        this.controlIsSpot = false;
        NORNEREN_UIManager.GetInstance.DestroyAll();
        NORNEREN_UIManager.GetInstance.ShowUI(UINameEnum.RollballStop, false, null, Array.Empty<object>());
        NORNEREN_UIManager.GetInstance.ShowUI(UINameEnum.TipPanel, false, null, Array.Empty<object>());
        Debug.Log(string.Concat(new object[]
               {
                this.ballJump.transform.localPosition,
                "     ",
                this.ballJump.transform.position,
                "  ",
                this.myCameraMove.transform.localPosition.y + 2f,
                "       ",
                this.curCollapseY + 2f
               }));
        if (!this.droped)
        {

            float offset = this.myCameraMove.transform.localPosition.y + 2f - this.ballJump.transform.localPosition.y;
        
            this.ballJump.transform.localPosition = new Vector3(0.4735f, this.myCameraMove.transform.localPosition.y + 2f, -3.08f);
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            dictionary.Add("cha", offset.ToString() + "up");
            welvabex.LyAnalytics.eventNum(NORNEREN_JumpConst.Umeng_helix_relive, dictionary);
            Debug.Log("上一层");
        }
        else
        {
            //跳板的差
            float offset = this.curCollapseY - this.ballJump.transform.position.y;
            this.ballJump.transform.position = new Vector3(-0.07f, this.curCollapseY + 2f, -1.71f);
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            dictionary.Add("cha", offset.ToString() + "down");
            welvabex.LyAnalytics.eventNum(NORNEREN_JumpConst.Umeng_helix_relive, dictionary);
            Debug.Log("下一层");
        }
        this.ballJump.transform.GetComponent<Rigidbody>().useGravity = true;
        this.Pause(false);
        this.isDie = false;
        // This count is what limits GameEnd to a single revive offer.
        this.reLiveNum++;
    }

    /// <summary>
    /// Takes reliveDiamond diamonds from saved goods before reviving.
    /// </summary>
    private void ReLive()
    {
        welvabex.GameRank.useSelfGoods(NORNEREN_AppStart.norneren, 1001, NORNEREN_JumpConst.reliveDiamond);
        this.ReliveWithoutDiamond();
    }

    /// <summary>
    /// 掉到对应的跳板上
    /// </summary>
    /// <param name="_active"></param>
    public void SetDrop(bool _active)
    {
        this.droped = _active;
    }

    /// <summary>
    /// 朝左跳
    /// </summary>
    /// <param name="_left"></param>
    public void SetJumpLeft(bool _left)
    {
        this.jumpDieLeft = _left;
    }

    private void DontRelive()
    {
        NORNEREN_UIManager.GetInstance.DestroyAll();
        this.ShowGameEnd();
    }

    /// <summary>
    /// Resets seeMovie, then opens the relive video. A failed open shows a toast; a successful one
    /// stops the camera's audio. On close, the audio restarts and MovieRelive runs 0.5 s later,
    /// reviving only if the close reported a reward.
    /// </summary>
    private void ShowVideo()
    {
        this.seeMovie = false;
        welvabex.OpenAdResultCallback openAdResultCallback = delegate (bool isSuccess)
        {
            if (!isSuccess)
            {
                welvabex.LyGames.showToast("暂无视频广告，请稍后在试!");
                return;
            }
            this.myCameraMove.GetComponent<AudioSource>().Stop();
        };
        welvabex.OnAdClosedCallback onAdClosedCallback = delegate (bool isReward)
        {
            if (isReward)
            {
                welvabex.LyAnalytics.eventNum(NORNEREN_JumpConst.Umeng_video, null);
                this.seeMovie = true;
            }
            this.myCameraMove.GetComponent<AudioSource>().Play();
            Sequence sequence = DOTween.Sequence();
            sequence.InsertCallback(0.5f, new TweenCallback(this.MovieRelive));
        };
        welvabex.LyAds.openAd(NORNEREN_JumpConst.Ad_relive_video, openAdResultCallback, onAdClosedCallback);
    }

    private void MovieRelive()
    {
        if (this.seeMovie)
        {
            this.ReliveWithoutDiamond();
        }
    }

    public void ShowGameEnd()
    {
        // Argument order must match NORNEREN_RollballScor.Show: 0 replay, 1 return, 2 ranking, 3 game
        // name, 4 score.
        NORNEREN_UIManager.GetInstance.ShowUI(UINameEnum.RollballScore, false, null, new object[]
       {
            new EventDelegate.Callback(this.Replay),
            new EventDelegate.Callback(this.Return),
            new EventDelegate.Callback(this.Ranking),
            NORNEREN_AppStart.norneren_lxty,
            this.curScore
       });


        // The fail ad is requested after the panel is shown. Its analytics event fires only if the
        // ad opens.
        welvabex.OpenAdResultCallback openAdResultCallback = delegate (bool isSuccess)
        {
            if (isSuccess)
            {
                welvabex.LyAnalytics.eventNum(NORNEREN_JumpConst.Umeng_helix_level_fail, null);
            }
        };
        welvabex.LyAds.openAd(NORNEREN_JumpConst.Ad_helix_level_fail, openAdResultCallback);
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("score", curScore.ToString());
        Debug.Log("游戏时长" + Time.timeSinceLevelLoad);
        // Play time is whole seconds since the scene loaded; the cast truncates any fraction.
        welvabex.LyAnalytics.eventValue(NORNEREN_JumpConst.Umeng_helix_FailTime, dictionary, (int)Time.timeSinceLevelLoad);
        dictionary = null;
    }

    private void Ranking()
    {
    }

    /// <summary>
    /// 返回首页
    /// </summary>
    public void Return()
    {
        // Resets the score, then loads the start scene.
        welvabex.LyAds.closeAllBannerAd();
        this.curScore = 0;
        SceneManager.LoadScene("StartScene");
        NORNEREN_UIManager.GetInstance.DestroyAll();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Passes a callback to the mask panel that reloads the jump scene, clears the UI and hides the
    /// mask again.
    /// </summary>
    public void Replay()
    {
        this.curScore = 0;
        NORNEREN_UIManager.GetInstance.ShowUI(UINameEnum.CameraMask, true, delegate ()
        {
            Resources.UnloadUnusedAssets();
            SceneManager.LoadScene("JumpyBallScene");
            NORNEREN_UIManager.GetInstance.DestroyAll();
            NORNEREN_UIManager.GetInstance.ShowUI(UINameEnum.CameraMask, false, null, Array.Empty<object>());
        }, Array.Empty<object>());
    }

    public void HideTip()
    {
        this.ballUI.HideTip();
    }

    /// <summary>
    /// 球是否跟随相机移动
    /// </summary>
    /// <param name="_active"></param>
    public void CameraFollow(bool _active)
    {
        this.myCameraMove.Follow(_active);
    }

/// <summary>
/// 开始坍塌
/// </summary>
    public void StartCollapse()
    {
        Debug.LogWarning("开始坍塌");
        // isCollapsing stops a second chain from starting while one is running.
        if (this.isCollapsing)
        {
            return;
        }
        Debug.LogWarning("进入坍塌");
        this.isCollapsing = true;
        this.CollapseOne();
    }

/// <summary>
/// 一个坍塌完了
/// </summary>
    public void EndCollapseOne()
    {
        Debug.Log("[JumpController] ==》》 一个坍塌完毕");
        // Destroy takes effect at the end of the frame. The 0.05 s delay lets the next CollapseOne
        // see the following child at index 0.
        UnityEngine.Object.Destroy(helixRot.transform.GetChild(0).gameObject);
        Sequence sequence = DOTween.Sequence();
        sequence.InsertCallback(0.05f, new TweenCallback(this.CollapseOne));
    }

    private void ContinueCollapse()
    {
        // Same first-child pattern as CollapseOne, but it asks the helix to resume instead of
        // start.
        this.curHelixCreate = this.helixRot.transform.GetChild(0);
        NORNEREN_HelixCreate helixCreate = this.curHelixCreate.GetComponent<NORNEREN_HelixCreate>();
        if (helixCreate != null)
        {
            helixCreate.ContinueCollapse();
            return;
        }
        Debug.Log("为空");
        this.EndCollapseOne();
    }

    /// <summary>
    /// A first child without NORNEREN_HelixCreate is ended at once, so the chain moves on to the next
    /// child.
    /// </summary>
    private void CollapseOne()
    {
        // helixRot must still have a child here, or GetChild(0) throws.
        this.curHelixCreate = this.helixRot.transform.GetChild(0);
        NORNEREN_HelixCreate helixCreate = this.curHelixCreate.GetComponent<NORNEREN_HelixCreate>();
        if (helixCreate != null)
        {
            helixCreate.StartCollapse();
            return;
        }
        Debug.Log("为空");
        this.EndCollapseOne();
    }

    public void ChangeBackgroundColor()
    {
        // With four colours the index goes 3 → 0. The 2 s background change is followed 0.3 s
        // later by the material change.
        this.curBackColorIndex++;
        if (this.curBackColorIndex >= this.maxBackColorIndex)
        {
            this.curBackColorIndex -= this.maxBackColorIndex;
        }
        this.backColor.ChangeColor(this.curBackColorIndex, 2f);
        Sequence sequence = DOTween.Sequence();
        sequence.InsertCallback(0.3f, new TweenCallback(this.ChangeHelixAndCylinderColor));
    }

    private void ChangeHelixAndCylinderColor()
    {
        this.curCylinderMatIndex++;
        this.curHelixMatIndex++;
        if (this.curHelixMatIndex >= this.maxHelixMatIndex)
        {
            this.curHelixMatIndex -= this.maxHelixMatIndex;
        }
        if (this.curCylinderMatIndex >= this.maxCylinderMatIndex)
        {
            this.curCylinderMatIndex -= this.maxCylinderMatIndex;
        }
        // Every helix under helixRot gets the new material index.
        NORNEREN_HelixCreate[] componentsInChildren = this.helixRot.transform.GetComponentsInChildren<NORNEREN_HelixCreate>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            if (componentsInChildren[i])
            {
                componentsInChildren[i].ChangeMaterial(this.curHelixMatIndex);
            }
        }
        this.Cylinder.GetComponent<NORNEREN_CylinderChange>().SetCylinderMaterial(this.curCylinderMatIndex);
    }

    /// <summary>
    /// Prefixes the amount, so 30 is shown as "+ 30".
    /// </summary>
    public void ShowTip(object _word)
    {
        GameControl.GetInstance.myTip.ShowTip("+ " + _word.ToString());
    }

    public void ShowWordTip(string _word)
    {
        // Errors from the tip display are caught and logged, so scoring goes on.
        try
        {
            GameControl.GetInstance.myTip.ShowWordTip(_word);
        }
        catch
        {
            Debug.Log("空");
        }
    }

    /// <summary>
    /// 切换音乐
    /// </summary>
    public void ChangeBackMusic()
    {
        // Steps through musicNum tracks and wraps to 0 after the last.
        this.curMusicIndex++;
        if (this.curMusicIndex >= NORNEREN_JumpConst.musicNum)
        {
            this.curMusicIndex -= NORNEREN_JumpConst.musicNum;
        }
        this.myBackAudio.ChangeBackMusic(this.curMusicIndex);
    }

    public void SetMusicMute(bool _mute)
    {
        this.myBackAudio.SetMute(_mute);
    }

    /// <summary>
    /// 记录坍塌位置
    /// </summary>
    /// <param name="_value"></param>
    public void SetCollapsePosY(float _value)
    {
        this.curCollapseY = _value;
    }

    /// <summary>
    /// Destroys at most one child per call, the first and oldest, when the count exceeds
    /// maxHelixNum.
    /// </summary>
    public void CheckHelixNum()
    {
        if (NORNEREN_JumpController.GetInstance.helixParent.childCount > NORNEREN_JumpConst.maxHelixNum)
        {
            UnityEngine.Object.Destroy(NORNEREN_JumpController.GetInstance.helixParent.GetChild(0).gameObject);
        }
    }
}
