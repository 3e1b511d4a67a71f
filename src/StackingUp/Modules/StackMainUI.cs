using System.Collections;
using PathologicalGames;
using StackingUp.Managers;
using Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using welvabex;
using WFramework;
using WFramework.Managers;
using WFramework.Tools;

namespace StackingUp.Modules
{
    /// <summary>
    /// The stacking game's screen ("UI_StackingUp"): score, guide text, pause, the revive offer (diamonds or video),
    /// the skin unlock notice and the game-over panel whose restart blows the tower up.
    /// </summary>
    public class StackMainUI : MonoBehaviour
    {
        public BgGradientCtrl bgGradientCtrl;
        public Text txtScore;
        public Text txtDiamond;
        public GameObject txtGuide;
        public Button btnPause;
        public GameObject pausePanel;
        public GameObject revivePanel;
        public GameObject skinUnlockPanel;
        public GameObject gameOverPanel;
        private Text txtRevivePrice;
        private Text txtSkinUnlock;
        private Text txtFinalScore;
        private Text txtBestScore;

        private StackGameController Game
        {
            get { return WMonoSingleton<StackGameController>.Instance; }
        }

        private void Awake()
        {
            txtRevivePrice = revivePanel.transform.Find("txtRevivePrice").GetComponent<Text>();
            txtSkinUnlock = skinUnlockPanel.transform.Find("txtSkinUnlock").GetComponent<Text>();
            txtFinalScore = gameOverPanel.transform.Find("txtFinalScore").GetComponent<Text>();
            txtBestScore = gameOverPanel.transform.Find("txtBestScore").GetComponent<Text>();
        }

        private void Start()
        {
            btnPause.onClick.AddListener(() => { pausePanel.SetActive(true); Time.timeScale = 0f; });
            Button(pausePanel, "btnContinue").onClick.AddListener(() => { pausePanel.SetActive(false); Time.timeScale = 1f; });
            Button(revivePanel, "btnDiamondRevive").onClick.AddListener(DiamondRevive);
            Button(revivePanel, "btnVideoRevive").onClick.AddListener(VideoRevive);
            Button(revivePanel, "btnNoRevive").onClick.AddListener(() => { revivePanel.SetActive(false); Game.GameOver(); });
            Button(gameOverPanel, "btnRestart").onClick.AddListener(() => { gameOverPanel.SetActive(false); Game.BlowUpStacks(); });
            Button(gameOverPanel, "btnHome").onClick.AddListener(() => SceneManager.LoadScene("SWJMMainScence"));
            UpdateDiamondNum();
        }

        private static Button Button(GameObject panel, string name)
        {
            return panel.transform.Find(name).GetComponent<Button>();
        }

        /// <summary>While the pause panel is up, a touch does not drop the block.</summary>
        public bool IsPauseClicked()
        {
            return pausePanel.activeSelf;
        }

        public void UpdateScore(string total, string added)
        {
            txtScore.text = total;
            Transform addScore = PoolManager.Pools["UIObjects"].Spawn(UIObjectType.AddScoreText.ToString(), transform);
            addScore.GetComponent<Text>().text = "+" + added;
            StartCoroutine(Despawn(addScore));
        }

        public void SetGuideTextActive(bool active)
        {
            txtGuide.SetActive(active);
        }

        public void SetPauseButtonActive(bool active)
        {
            btnPause.gameObject.SetActive(active);
        }

        public void DisplaySkinUnlockUI(string skinID)
        {
            txtSkinUnlock.text = skinID;
            skinUnlockPanel.SetActive(true);
        }

        public void EnableReviveUI(string price)
        {
            txtRevivePrice.text = price;
            revivePanel.SetActive(true);
        }

        public void GameOver()
        {
            txtFinalScore.text = Game.GetCurrentScore().ToString();
            txtBestScore.text = WSingleton<DataManager>.Instance.HighestScore_Stack.ToString();
            SetPauseButtonActive(false);
            gameOverPanel.SetActive(true);
        }

        public void UpdateDiamondNum()
        {
            txtDiamond.text = GameRank.getSelfGoods(Tools.mode_id, 1001).ToString();
        }

        private void DiamondRevive()
        {
            Game.Revive();
            // Revive leaves the game standing when the diamonds do not cover the price.
            if (WSingleton<GameController>.Instance.CurGameState == GameController.GameState.Playing)
            {
                revivePanel.SetActive(false);
            }
        }

        private void VideoRevive()
        {
            LyAds.openAd("fail_swjm_vedio", isSuccess =>
            {
                if (!isSuccess)
                {
                    LyGames.showToast("暂无视频广告，请稍后再试");
                }
            }, (System.Action<bool>)(isReward =>
            {
                if (isReward)
                {
                    revivePanel.SetActive(false);
                    Game.VideoRevive();
                }
            }));
        }

        private IEnumerator Despawn(Transform addScore)
        {
            yield return new WaitForSeconds(1f);
            PoolManager.Pools["UIObjects"].Despawn(addScore);
        }
    }
}
