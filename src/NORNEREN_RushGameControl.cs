/*
 * Runs one rush round in the scene: Start and ReadyGameData find the tagged road, player and
 * camera, build the movement, camera and rotation helpers from RushDataConfig, and set m_ready.
 * StartGame sets m_isRun and m_isStartAddScore; Update then cycles the road and player hue,
 * accelerates, rotates and turns clicks into direction changes, FixedUpdate adds score and
 * LateUpdate moves the camera. GameOver either offers one FuHuo through a panel, covered by goods
 * or a rewarded ad, or goes to the score screen, which leads to ReStart or ReturnMainUI. Stop and
 * ResumeControl pause and continue by flipping the same flags, and the static inistace lets panels
 * reach this controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using welvabex;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class NORNEREN_RushGameControl : MonoBehaviour
{
    /// <summary>
    /// Loaded with Resources.Load in ReadyGameData, so the prefab has to sit under a Resources
    /// folder at this relative path.
    /// </summary>
    private string m_dieEffectPath = "NORNEREN/Prefabs/Road/playerDie";

    /// <summary>
    /// Seconds spent with scoring on, summed in Update; ShowEndUIIOR and ShowEndUI report it to
    /// analytics as a whole number and then zero it.
    /// </summary>
    private float m_StartTime;

    private GameObject m_dieEffect;
    private GameObject m_curRoad;

    private FluffyUnderware.Curvy.CurvySpline m_curRoadCurvy;
    private FluffyUnderware.Curvy.Generator.CurvyGenerator m_curvyGenerator;

    private GameObject m_camera;
    private NORNEREN_CameraFade m_CameraFade;

    /// <summary>
    /// Set last in ReadyGameData; while false, Update skips hue writes, acceleration and rotation,
    /// and LateUpdate stops following the player. The death, FuHuo and pause paths clear it.
    /// </summary>
    public bool m_ready;
    /// <summary>
    /// Set by StartGame and ResumeControl and cleared only by Stop; clicks turn the player only
    /// while it is true.
    /// </summary>
    private bool m_isRun;
    public bool m_stop;
    /// <summary>
    /// 是否可点击true：正在寻路也可点吹冒泡  false：正在寻路不可点击穿透
    /// </summary>
    public bool m_clickState;

    private bool m_isStartAddScore;
    public bool IsStartAddScore
    {
        get
        {
            return m_isStartAddScore;
        }
    }
    public bool IsRun
    {
        get
        {
            return m_isRun;
        }
    }

    /// <summary>
    /// Allows a single FuHuo per scene load. It is cleared when the Return3S callback in FuHuo runs
    /// or when a video reward is granted, and after that GameOver goes straight to the score
    /// screen.
    /// </summary>
    private bool m_canFuHuo = true;

    private NORNEREN_CameraShakeEffect m_CameraShakeEffect;

    private GameObject m_export;

    private void Awake()
    {
        // Static handle used by the pause panel; each loaded RushScene replaces it.
        inistace = this;
        // A loaded RushScene is a new run: a restart or a return from the pause skips the end screen's reset.
        NORNEREN_MonoSingleton<GameControl>.GetInstance.ResetRushScroe();

        // With isTest set, the main rush UI and the tap-to-start panel are not shown.
        if (!isTest)
        {
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.RushMainUI, false);
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.ClickToStartGamePanel, false);
        }
    }

    private void Start()
    {
        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.TipPanel, true);
        ReadyGameData();

        // GameOver calls shake on this, so the scene needs one such component.
        m_CameraShakeEffect = FindObjectOfType(typeof(NORNEREN_CameraShakeEffect)) as NORNEREN_CameraShakeEffect;
    }

    #region 道路颜色
    public GameObject m_roadParent;

    public GameObject m_player;
    public NORNEREN_PlayerControl m_playerControl;
    public NORNEREN_PlayerMove m_PlayerMove;
    NORNEREN_Rotation m_PlayerRotation;

    public bool isTest = false;

    NORNEREN_AddRushScore[] m_listAddRushScore;

    private void GetMaterial()
    {
        // Renderer.material returns a per-renderer instance, so hue changes touch only this player
        // and this road's meshes, not the shared asset.
        m_playerMaterials = m_player.GetComponentInChildren<Renderer>().material;

        m_meshRenders = m_curRoad.transform.Find("Generator/Create Mesh").GetComponentsInChildren<Renderer>();

        // Both bounds are ints, so the integer overload of Random.Range is used and the start hue
        // is 0 to 359.
        m_Hue = UnityEngine.Random.Range(0, 360);
        // Seconds per one-degree hue step: with the default 40 this is about 0.111 s, so the hue
        // wheel turns once in roughly 40 s.
        m_addTime = m_PollingTime / 360;
        UpdateColor(m_Hue, m_Saturation, m_Value);
    }

    public float m_Hue;
    Renderer[] m_meshRenders;
    Material m_playerMaterials;

    float m_addTime;
    float m_timer;
    /// <summary>
    /// Only advances m_Hue; the next Update applies it through the three-argument overload.
    /// </summary>
    private void UpdateColor(float deltaTime)
    {
        m_timer += deltaTime;
        if (m_timer >= m_addTime)
        {
            // Resetting to 0 rather than subtracting drops any leftover time, so the hue moves at
            // most one step per frame.
            m_timer = 0;
            m_Hue++;
            if (m_Hue >= 360)
            {
                m_Hue = 0;
            }
        }
    }

    /// <summary>
    /// Inputs are degrees and 0 to 255 values, scaled to the 0 to 1 range that HSVToRGB takes; hue
    /// 120 with 255 and 255 gives (0, 1, 0). Both _Color and _GlowColor get the same color on every
    /// road mesh and on the player.
    /// </summary>
    private void UpdateColor(float h, float s, float v)
    {
        for (int j = 0; j < m_meshRenders.Length; j++)
        {
            m_meshRenders[j].material.SetColor("_Color", Color.HSVToRGB(h / 360, s / 255, v / 255));
            m_meshRenders[j].material.SetColor("_GlowColor", Color.HSVToRGB(h / 360, s / 255, v / 255));
        }
        m_playerMaterials.SetColor("_Color", Color.HSVToRGB(h / 360, s / 255, v / 255));
        m_playerMaterials.SetColor("_GlowColor", Color.HSVToRGB(h / 360, s / 255, v / 255));
    }

    public float m_Saturation = 255f;
    public float m_Value = 255f;
    public float m_PollingTime = 40f;

    #endregion

    public void ReadyGameData()
    {
        // Everything below depends on a GameObject tagged Road that has a CurvySpline;
        // FindGameObjectWithTag returns null when no such object exists, and the next line then
        // throws.
        m_curRoad = GameObject.FindGameObjectWithTag("Road");
        m_curRoadCurvy = m_curRoad.GetComponent<FluffyUnderware.Curvy.CurvySpline>();
        m_listAddRushScore = m_curRoad.GetComponentsInChildren<NORNEREN_AddRushScore>();
        m_curvyGenerator = m_curRoad.GetComponentInChildren<FluffyUnderware.Curvy.Generator.CurvyGenerator>();

        m_dieEffect = Resources.Load(m_dieEffectPath) as GameObject;

        m_player = GameObject.FindGameObjectWithTag("Player");
        // Applies the skin material chosen in GameControl to the player's Control/RealyControl
        // child.
        m_player.transform.Find("Control/RealyControl").GetComponent<Renderer>().material = NORNEREN_MonoSingleton<GameControl>.GetInstance.CurRushSkin;
        m_camera = GameObject.FindGameObjectWithTag("MainCamera");

        // All tuning values come from NORNEREN_RushDataControl.instance.RushDataConfig, so that
        // instance must exist before this runs.
        m_playerControl = new NORNEREN_PlayerControl(m_player.transform, m_camera.transform, NORNEREN_RushDataControl.instance.RushDataConfig.sideway_speed, NORNEREN_RushDataControl.instance.RushDataConfig.camera_sideway
            , NORNEREN_RushDataControl.instance.RushDataConfig.camera_delay, NORNEREN_RushDataControl.instance.RushDataConfig.camera_speed);

        m_PlayerMove = new NORNEREN_PlayerMove(m_player, m_curRoadCurvy, NORNEREN_RushDataControl.instance.RushDataConfig.speed_up_top,
            NORNEREN_RushDataControl.instance.RushDataConfig.speed_up_speed, NORNEREN_RushDataControl.instance.RushDataConfig.speed_up_time, NORNEREN_RushDataControl.instance.RushDataConfig.speed);
        m_CameraFade = new NORNEREN_CameraFade(m_camera, m_player, NORNEREN_RushDataControl.instance.RushDataConfig.camera_glow11_1, NORNEREN_RushDataControl.instance.RushDataConfig.camera_glow11_2,
            NORNEREN_RushDataControl.instance.RushDataConfig.camera_glow11_3);

        m_CameraFade.SetCameraTr(new Vector3(0, NORNEREN_RushDataControl.instance.RushDataConfig.object_position_Up, NORNEREN_RushDataControl.instance.RushDataConfig.object_position_forward),
            new Vector3(0, NORNEREN_RushDataControl.instance.RushDataConfig.camera_distance_up, -NORNEREN_RushDataControl.instance.RushDataConfig.camera_distance), new Vector3(NORNEREN_RushDataControl.instance.RushDataConfig.camera_angle, 0, 0));

        m_PlayerRotation = new NORNEREN_Rotation(m_player, NORNEREN_RushDataControl.instance.RushDataConfig.speed_rotational);

        // Needs the m_player and m_curRoad found above, and sets the starting color before
        // ResetColor runs.
        GetMaterial();
        StartCoroutine(ResetColor());

        // Set only after all helpers exist, because Update and LateUpdate call into them once this
        // is true.
        m_ready = true;
    }

    /// <summary>
    /// Across three 0.01 s waits the Curvy generator is turned off, on and off again, so it ends
    /// disabled; then the camera fades in over 1.5 s.
    /// </summary>
    IEnumerator ResetColor()
    {
        yield return new WaitForSeconds(0.01f);
        m_curvyGenerator.enabled = false;
        yield return new WaitForSeconds(0.01f);
        m_curvyGenerator.enabled = true;
        yield return new WaitForSeconds(0.01f);
        m_curvyGenerator.enabled = false;

        m_CameraFade.CameraFadein(1.5f);
    }

    private void Update()
    {
        if (m_ready)
        {
            // The current hue is written every ready frame, even before StartGame, but it only
            // changes while the round is running.
            UpdateColor(m_Hue, m_Saturation, m_Value);

            if (m_isRun)
            {
                if (CanAddSpeed)
                {
                    m_PlayerMove.UniformlyAcceleratedMotion(Time.deltaTime);
                }

                m_PlayerRotation.UpdateRotation();
                UpdateColor(Time.deltaTime);
            }
        }

        if (m_isStartAddScore)
        {
            m_StartTime += Time.deltaTime;

            // When m_clickState is false, a pointer over a UI widget ends Update here, so a UI tap
            // does not also steer the player.
            if (!m_clickState && UICamera.Raycast(Input.mousePosition))
            {
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                if (m_isRun)
                {
                    m_playerControl.OnClickDir();
                    NORNEREN_MonoSingleton<GameControl>.GetInstance.AddClick();
                }
            }
        }
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    public void StartGame()
    {
        NORNEREN_Music.m_instance.PlayMusic();

        m_PlayerMove.StartMove();
        m_playerControl.RandomDir();
        m_PlayerRotation.StartRotation();
        m_isRun = true;

        m_isStartAddScore = true;
    }

    private void LateUpdate()
    {
        if (m_ready && m_isRun)
        {
            // Runs after Update has moved and rotated the player, so the camera follows this
            // frame's position.
            m_CameraFade.UpdateCameraPos();
        }
    }

    /// <summary>
    /// Public switch; when false, UniformlyAcceleratedMotion is not called and the player keeps its
    /// current speed.
    /// </summary>
    public bool CanAddSpeed = true;
    private float m_addScoreSpeed = 1;
    float m_rushRunTime = 0;
    private void FixedUpdate()
    {
        //跑的时候累加分数
        if ( m_isStartAddScore && m_PlayerMove.m_isNormalDir)
        {
            m_rushRunTime += Time.deltaTime;

            // The value passed uses the total run time, not just this step: after 2 s at
            // m_curSpeed 10 with factor 1 it is (int)(2 * 10 * 1) = 20, and this is passed again
            // on each fixed step. Time.deltaTime here equals the fixed timestep.
            int runScore = (int)(m_rushRunTime * m_PlayerMove.m_curSpeed * m_addScoreSpeed);
            NORNEREN_MonoSingleton<GameControl>.GetInstance.AddRushScroe(runScore);
        }
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public void GameOver()
    {
        NORNEREN_Music.m_instance.StopMusic();
        NORNEREN_Music.m_instance.PlayExport();
        // Music and camera shake start before the player is stopped.
        m_CameraShakeEffect.shake();
        
        m_PlayerMove.StopMove();
        m_PlayerRotation.StopRotation();
        m_PlayerMove.Die();

        // Spawned at the player, then moved to the Control child and given the player's rotation;
        // it is destroyed after 5 s.
        GameObject dieEffect = GameObject.Instantiate(m_dieEffect, m_player.transform.position, Quaternion.identity);
        dieEffect.transform.position = m_player.transform.Find("Control").position;
        dieEffect.transform.rotation = m_player.transform.rotation;
        Destroy(dieEffect, 5);

        // FuHuo is offered only when the goods count for id 1001 reaches reliveDiamond or the
        // relive video ad is ready, and m_canFuHuo is still true; otherwise the end sequence runs.
        int diamonds = GameRank.getSelfGoods(NORNEREN_AppStart.norneren, 1001, 0);

        if (diamonds >= NORNEREN_JumpConst.reliveDiamond || LyAds.isAdReady(NORNEREN_JumpConst.Ad_relive_video))
        {
            if (m_canFuHuo)
            {
                StartCoroutine(ShowFuHuoUI());
                return;
            }
        }

        StartCoroutine(ShowEndUIIOR());
    }

    IEnumerator ShowFuHuoUI()
    {
        // Scoring stops at once. After 1 s m_ready is cleared, and after one more second the
        // camera fades, all UI is destroyed and FuHuoPanel opens.
        m_isStartAddScore = false;

        yield return new WaitForSeconds(1f);

        m_ready = false;
        yield return new WaitForSeconds(1f);

        m_CameraFade.CameraFadeout(NORNEREN_RushDataControl.instance.RushDataConfig.time_end_fadeout);
        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.DestroyAll();

        // Passes FuHuo, ShowVideo and NotFuHuo as the panel's callbacks; which control triggers
        // each one is decided by the panel.
        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.FuHuoPanel, false, null, new EventDelegate.Callback(FuHuo), new EventDelegate.Callback(ShowVideo), new EventDelegate.Callback(NotFuHuo));
    }

    /// <summary>
    /// 复活
    /// </summary>
    void FuHuo()
    {
        m_CameraFade.CameraFadein(0);

        // A FuHuo reached through MovieRelive has seeMovie true and spends no goods; any other
        // call spends reliveDiamond of id 1001.
        if (!seeMovie)
        {
            GameRank.useSelfGoods(NORNEREN_AppStart.norneren, 1001, NORNEREN_JumpConst.reliveDiamond, 0);
        }

        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.DestroyAll();
        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.RushMainUI, false);
        // The Return3S callback finishes the FuHuo: it ends further FuHuo chances, restarts the
        // spline control, restores the camera, and then waits for a tap before moving, rotating,
        // resuming music and scoring.
        m_PlayerMove.Return3S(() =>
        {
            m_canFuHuo = false;

            m_PlayerMove.m_playerSplineControl.Speed = 0;
            m_PlayerMove.m_playerSplineControl.Speed = 0.01f;
            m_CameraFade.SetCameraNoramlDir();
            m_PlayerMove.SetControlActivity();
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.ClickToStartGamePanel, false, () =>
            {
                m_PlayerMove.FuHuo();
                m_PlayerRotation.StartRotation();
                NORNEREN_Music.m_instance.ResumeMusic();
                m_isStartAddScore = true;
            });

        });
        // These two lines run right after Return3S is called, not inside its callback, so camera
        // and color updates resume before the callback runs.
        m_ready = true;
        m_CameraFade.SetCameraTrOppositeDir();
    }

    void NotFuHuo()
    {
        // Skips the delays and fade of ShowEndUIIOR, because ShowFuHuoUI has already faded the
        // camera out.
        ShowEndUI();
    }

    /// <summary>
    /// Reached from GameOver when no FuHuo is offered. It reports score and time and stops scoring;
    /// after 1 s it clears m_ready and may open a fail ad, and after another second it fades out
    /// and shows the score panel.
    /// </summary>
    IEnumerator ShowEndUIIOR()
    {
        Dictionary<string, string> scoreEvent = new Dictionary<string, string>();
        scoreEvent.Add("score", NORNEREN_MonoSingleton<GameControl>.GetInstance.GetRushScroe().ToString());
        LyAnalytics.eventValue("rush_game_score", scoreEvent, (int)m_StartTime);
      
        m_StartTime = 0;
        
        m_isStartAddScore = false;

        yield return new WaitForSeconds(1f);
        m_ready = false;
        if (NORNEREN_AppStart.isOpenSkd)
        {
            LyAds.openAd("level_fail", (isSuccess) =>
            {
                if (isSuccess==true)
                {
                    LyAnalytics.eventNum("rush_level_fail");
                }
            });
        }
        yield return new WaitForSeconds(1f);

        m_CameraFade.CameraFadeout(NORNEREN_RushDataControl.instance.RushDataConfig.time_end_fadeout);

        string scroe = NORNEREN_MonoSingleton<GameControl>.GetInstance.GetRushScroe().ToString();
        // Read before submitRankScore is called. If this value is empty and the Rush_sphere03
        // goods count is zero, CommentsToUnlockPanel opens below, provided both LyGames checks
        // pass.
        string tempHistoryScore = GameRank.getSelfInfo(NORNEREN_AppStart.norneren_gdqq).score_all;

        GameRank.submitRankScore(NORNEREN_AppStart.norneren_gdqq, scroe, (retcode) =>
        {
            // The score is reset only when the submit callback runs; the score string for the
            // panel was captured earlier.
            NORNEREN_MonoSingleton<GameControl>.GetInstance.ResetRushScroe();
        });
      
        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(UINameEnum.RushMainUI);
        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.RollballScore, false, null, new EventDelegate.Callback(ReStart), new EventDelegate.Callback(ReturnMainUI), null, NORNEREN_AppStart.norneren_gdqq, scroe);
      
        Debug.Log("tempHistoryScore:" + tempHistoryScore + "  Rush_sphere03:" + GameRank.getSelfGoods(NORNEREN_AppStart.norneren, GameControl.Rush_sphere03, 0)+"  LyGames.isComment():"+ LyGames.isComment()+ "  LyGames.checkJumpMarket():" + LyGames.checkJumpMarket());
        if (tempHistoryScore == string.Empty && GameRank.getSelfGoods(NORNEREN_AppStart.norneren, GameControl.Rush_sphere03, 0) == 0)
        {
            if (LyGames.isComment() && LyGames.checkJumpMarket())
            {
                NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.CommentsToUnlockPanel, false);
            }
        }
    }

    bool seeMovie = false;

    void ShowVideo()
    {
        // Cleared before each attempt, so only a reward from this ad makes the next FuHuo free.
        seeMovie = false;

        LyAds.openAd(NORNEREN_JumpConst.Ad_relive_video, (isSuccess) =>
        {
            if (isSuccess == false)
            {
                LyGames.showToast("暂无视频广告，请稍后在试!");
            }
        }, (isReward) =>
        {
            if (isReward)
            {
                LyAnalytics.eventNum(NORNEREN_JumpConst.Umeng_video);
                seeMovie = true;
                m_canFuHuo = false;
            }
            // Runs for any reward result: after 0.5 s, MovieRelive calls FuHuo only if the reward
            // set seeMovie.
            Sequence mySequence = DOTween.Sequence();
            mySequence.InsertCallback(0.5f, MovieRelive);
        });
    }

    void MovieRelive()
    {
        if (seeMovie)
        {
            FuHuo();
        }
    }

    /// <summary>
    /// End path used by NotFuHuo. It does the same reporting, rank submit and score panel as
    /// ShowEndUIIOR, but at once, and it destroys all UI instead of hiding RushMainUI.
    /// </summary>
    public void ShowEndUI()
    {
       
        Dictionary<string, string> scoreEvent = new Dictionary<string, string>();
        scoreEvent.Add("score", NORNEREN_MonoSingleton<GameControl>.GetInstance.GetRushScroe().ToString());
        LyAnalytics.eventValue("rush_game_score", scoreEvent, (int)m_StartTime);

        m_StartTime = 0;

        if (NORNEREN_AppStart.isOpenSkd)
        {
            LyAds.openAd("level_fail", (isSuccess) =>
            {
                if (isSuccess == true)
                {
                    LyAnalytics.eventNum("rush_level_fail");
                }
            });
        }

        string scroe = NORNEREN_MonoSingleton<GameControl>.GetInstance.GetRushScroe().ToString();
        string tempHistoryScore = GameRank.getSelfInfo(NORNEREN_AppStart.norneren_gdqq).score_all;

        GameRank.submitRankScore(NORNEREN_AppStart.norneren_gdqq, scroe, (retcode) =>
        {
            NORNEREN_MonoSingleton<GameControl>.GetInstance.ResetRushScroe();
        });

        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.DestroyAll();
        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.RollballScore, false, null, new EventDelegate.Callback(ReStart), new EventDelegate.Callback(ReturnMainUI), null, NORNEREN_AppStart.norneren_gdqq, scroe);

       
        if (tempHistoryScore == string.Empty && GameRank.getSelfGoods(NORNEREN_AppStart.norneren, GameControl.Rush_sphere03, 0) == 0)
        {
            if (LyGames.isComment() && LyGames.checkJumpMarket())
            {
                NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.CommentsToUnlockPanel, false);
            }
        }
    }

    public void ReStart()
    {
        // The score triggers on the road are reset before the scene reloads.
        for (int i = 0; i < m_listAddRushScore.Length; i++)
        {
            m_listAddRushScore[i].ResetIndex();
        }

        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.CameraMask, true, () =>
        {
            Resources.UnloadUnusedAssets();
            // LoadScene completes at the end of the frame, so the UI teardown and mask hide below
            // happen first; the new scene's Awake then shows its own UI and resets the score.
            SceneManager.LoadScene("RushScene");

            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.DestroyAll();

            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.CameraMask, false);
        });
    }

    public void Stop(bool pause)
    {
        m_stop = pause;

        if (pause)
        {
            // Pausing acts only when the spline speed is already 0 or scoring is on, so a pause
            // during the death or FuHuo sequences only sets m_stop.
            if (m_PlayerMove.m_playerSplineControl.Speed == 0 || m_isStartAddScore)
            {
                NORNEREN_Music.m_instance.StopMusic();

                m_ready = false;
                m_isRun = false;
                m_isStartAddScore = false;

                m_PlayerMove.m_playerSplineControl.Speed = 0;
                m_CameraFade.CameraFadeout(0.1f);

                LyAds.openAd("pause", (isSuccess) =>
                {
                    if (isSuccess == true)
                    {
                        LyAnalytics.eventNum("rush_pause");
                    }
                });
                NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.RushStopPanel, false);
            }
        }
        else
        {
            // Unpausing only fades the camera in; the flags and speed come back in ResumeControl.
            m_CameraFade.CameraFadein(0.1f);
        }
    }

    public void ResumeControl()
    {
        NORNEREN_Music.m_instance.ResumeMusic();
        m_isRun = true;

        m_isStartAddScore = true;
        // Restores the spline controller speed from m_curSpeed after Stop set it to 0.
        m_PlayerMove.m_playerSplineControl.Speed = m_PlayerMove.m_curSpeed;
    }

    public void ReturnMainUI()
    {
        // The road reference is dropped at once; the scene load and trigger resets wait for the
        // CameraMask callback.
        m_curRoad = null;
        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.CameraMask, true, () =>
        {
            Resources.UnloadUnusedAssets();
            SceneManager.LoadScene("StartScene");
            NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.DestroyAll();
            for (int i = 0; i < m_listAddRushScore.Length; i++)
            {
                m_listAddRushScore[i].ResetIndex();
            }
        });
    }

    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened controller.
    /// </summary>
    public static NORNEREN_RushGameControl inistace = null;
}
