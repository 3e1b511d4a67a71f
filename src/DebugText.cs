/*
 * Debug panel. With testStackingUp on, it caches the StackingUp game and camera controllers and
 * rewrites debugText every frame from their live values. Its public methods push a fake rank score
 * or goods count to GameRank, tint debugImage with a random ColorData, and play testSource at a
 * pitch set by pitchPower.
 */
using welvabex;
using StackingUp.Managers;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WFramework;
using WFramework.Managers;
using WFramework.Tools;
public class DebugText : MonoBehaviour, IMsgReceiver
{
    public Image debugImage;

    public Text debugText;
    private StackGameController stackGameCtrl;
    private CameraController camCtrl;
    public bool testStackingUp;

    public Text txtGPDiamondCount;
    private List<ColorData> colorDataList;

    public int fakeHighScore = 100;

    public AudioSource testSource;
    public float pitchPower = 1f;

    void Start()
    {
        // stackGameCtrl and camCtrl stay null when the flag is off. Update checks the same flag,
        // so turning it on after Start makes Update throw.
        if (testStackingUp)
        {
            stackGameCtrl = WMonoSingleton<StackGameController>.Instance;
            camCtrl = WMonoSingleton<CameraController>.Instance;
        }

        colorDataList = WSingleton<DataSetter>.Instance.colorDataList;
    }

    void Update()
    {
        if (testStackingUp)
        {
            debugText.text = "BaseMoveTime = " + stackGameCtrl.BaseMoveTime;
            debugText.text += "\nCurrentMoveTime = " + stackGameCtrl.GetCurrentMoveTime();
            debugText.text += "\nisFollowStack = " + camCtrl.GetFollowStackStatus();
            debugText.text += "\nComboCount = " + stackGameCtrl.GetComboCount();
            debugText.text += "\nCurrentScore = " + stackGameCtrl.GetCurrentScore();
            debugText.text += "\nThis playTime = " + stackGameCtrl.GetPlayDuration();
        }
    }

    #region StackingUp&GirlsRun

    public void SubmitFakeInfiniteHighScore()
    {
        Debug.Log("UserInfo_user_id: " + WSingleton<DataManager>.Instance.UserInfo.userName);
        // Only retcode 0 logs success; any other code is just logged.
        GameRank.submitRankScore(Tools.mode_id, fakeHighScore.ToString(), new GameRank.SubmitRankScoreCallback((retcode) =>
        {
            Debug.Log("RetCode: " + retcode);
            if (retcode == 0)
            {
                Debug.Log("update RankScore success");
            }
        }));
    }

    #endregion

    public void SubmitFakeDiamondNum(int diamondNum)
    {
        GameRank.addSelfGoods(Tools.mode_id, 1001, diamondNum, 0);
        Debug.Log("submit FAKE diamondNum SUCCESS");
        Debug.Log("UserInfo's Diamond: " + GameRank.getSelfGoods(Tools.mode_id, 1001, 0));

        // The text field is refreshed only outside StackingUp tests, so txtGPDiamondCount may be
        // left unassigned there.
        if (!testStackingUp)
        {
            txtGPDiamondCount.text = string.Empty + GameRank.getSelfGoods(Tools.mode_id, 1001, 0);
        }
    }


    public void SetBgColor()
    {
        // Random.Range with int bounds excludes the max, so any entry can be picked; an empty list
        // throws.
        ColorData colorData = colorDataList[Random.Range(0, colorDataList.Count)];
        debugImage.material.SetColor("_FrontTopColor", colorData.bgTopColor);
        debugImage.material.SetColor("_FrontBottomColor", colorData.bgBottomColor);
    }

    #region AudioTest

    public void PlayTestSfx()
    {
        // Pitch is 2 raised to pitchPower: 1 gives 2 (an octave up), -1 gives 0.5, and 0 gives
        // normal pitch.
        testSource.pitch = Mathf.Pow(2, pitchPower);
        testSource.Play();
    }

    #endregion
}
