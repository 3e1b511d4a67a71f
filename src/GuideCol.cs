/*
 * Runs a two-step tutorial: a finger image glides from child2 toward imgPos to suggest the drag,
 * and once Child2Drag sets isPassYi a second hint asks for a tap on child1. When child1 sits above
 * child2 among its siblings the level passes: a sound plays, the first-play flag is saved off, and
 * after two seconds BrickWorld1 loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WFramework;
using WFramework.Managers;

public class GuideCol : MonoBehaviour
{

    public static bool isPassYi=false;
    public Transform imgPos;
    public Transform child1;
    public Transform child2;

    
    public Transform imgFinger;
    public Transform imgFinger2;
    private Button btnChild1;
    private Button btnChild2;
    public Text txtTips;
    public Text txtPassTips;

    private Vector3 fingerStart;
    private Vector3 fingerOffset;
    private bool firstStepPassed=false;
    private bool second = false;

    void Start()
    {
        fingerStart = imgFinger.position;
        // The offset keeps the finger at the same place relative to the piece as it moves toward
        // imgPos.
        fingerOffset = fingerStart - child2.position;
        btnChild1 = child1.GetComponent<Button>();
        btnChild1.onClick.AddListener(BtnChild1Click);
    }

    private void BtnChild1Click()
    {
        btnChild1.transform.SetAsLastSibling();
    }

    private void FixedUpdate() {
        // Each fixed step covers 1.5% of the remaining gap, so the finger slows as it nears its
        // target.
        imgFinger.position = Vector3.Lerp(imgFinger.position, imgPos.position + fingerOffset, 0.015f);
    }
    void Update()
    {
        if (isPassYi)
        {
            firstStepPassed = true;
            imgFinger.gameObject.SetActive(false);
            imgFinger2.gameObject.SetActive(true);
            txtTips.text = "请点击目标区域将其置于顶层以拼接成目标图形";
            // Cleared so these changes to the hints and text run once per successful drop.
            isPassYi = false;
        }
        if (firstStepPassed)
        {
            int child1Index = child1.transform.GetSiblingIndex();
            int child2Index = child2.transform.GetSiblingIndex();
            if (child1Index > child2Index)
            {             
                StartCoroutine(Pass());
            }
        }
    }
    IEnumerator Pass()
    {

        WSingleton<SoundManager>.Instance.PlaySfx(SoundManager.AudioSourceType.brick, SoundManager.BrickMusic.passMusic.ToString());
        txtTips.text=string.Empty;
        imgFinger2.gameObject.SetActive(false);
        txtPassTips.text="与目标图形一致,恭喜过关!";
        // Cleared before the first yield, so Update starts this coroutine only once.
        firstStepPassed = false;
        WSingleton<DataManager>.Instance.GameData.isFirstPlay = false;
        DataManager.SaveByJson();
         yield return new WaitForSeconds(2);
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene("BrickWorld1");
    }


     
      
  
}
