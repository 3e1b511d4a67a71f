using UnityEngine;
using WFramework;
using WFramework.Managers;
using WFramework.Modules;

/// <summary>
/// The block game's round: cubes fall one at a time onto the turning base; a cube that lands above the top line ends
/// the round, first with the revive offer (once a round), then with the game-over panel and the score submitted to
/// the block board.
/// </summary>
public class BuildingBlockGameCol : MonoBehaviour
{
    public static float score;
    /// <summary>Set when the round is to be settled (the revive was refused or timed out).</summary>
    public static bool gameJieSuan;
    /// <summary>Set when the revive was paid or watched: the board is cleared and play goes on.</summary>
    public static bool isRevive;

    public Transform baseTransform;
    public GameObject guidePanel;
    public GameObject revivePanel;
    public GameObject gameOverPanel;
    public float spawnHeight = 12f;
    public float topLine = 8f;

    private const float NormalSpeed = 2f;
    private bool reviveOffered;
    private int cubeCount;

    private void Start()
    {
        score = 0;
        gameJieSuan = false;
        isRevive = false;
        BlockGuideUICol.isSecond = false;
        BlockGuideUICol.isThree = false;
        BaseRotate.isFirst = DataManager.Instance.GameData.isFirstBlock;
        guidePanel.SetActive(BaseRotate.isFirst);
        SpawnCube();
    }

    private void Update()
    {
        if (BaseRotate.isFirst && BlockGuideUICol.isThree)
        {
            BaseRotate.isFirst = false;
            DataManager.Instance.GameData.isFirstBlock = false;
            DataManager.SaveByJson();
        }
        if (isRevive)
        {
            isRevive = false;
            foreach (CubeCol landed in baseTransform.GetComponentsInChildren<CubeCol>())
            {
                Destroy(landed.gameObject);
            }
            SpawnCube();
        }
        if (gameJieSuan)
        {
            gameJieSuan = false;
            DataManager.rankID = RankUI.blockRankId;
            welvabex.GameRank.submitRankScore(RankUI.blockRankId, ((int)score).ToString(), null);
            gameOverPanel.SetActive(true);
        }
    }

    /// <summary>Called by the falling cube once it has landed on the base or on another cube.</summary>
    public void Landed(CubeCol cube)
    {
        cube.transform.SetParent(baseTransform);
        score += 1;
        if (cube.transform.position.y < topLine)
        {
            SpawnCube();
        }
        else if (!reviveOffered)
        {
            reviveOffered = true;
            revivePanel.SetActive(true);
        }
        else
        {
            gameJieSuan = true;
        }
    }

    private void SpawnCube()
    {
        cubeCount++;
        CubeCol.speed = NormalSpeed;
        GameObject cube = Instantiate(Resources.Load<GameObject>("SWJM/Prefabs/Block/Cube"));
        cube.name = "Cube_" + cubeCount;
        cube.transform.position = new Vector3(0f, spawnHeight, 0f);
    }
}
