/*
 * Tutorial hint overlay: the first finger image eases toward a marker child, and static flags set
 * by BaseRotate advance it, isSecond swapping in the tap hint and second finger, isThree hiding
 * the whole overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlockGuideUICol : MonoBehaviour {
    Transform fingerPos;
    Transform imgFinger;
    Transform imgFinger2;
    Text txtTips;
    public static bool isSecond = false;
    public static bool isThree;
    private void Awake() {
        // Children are read by index: marker, finger, tip text, second finger.
        fingerPos = transform.GetChild(0);
        imgFinger = transform.GetChild(1);
        txtTips = transform.GetChild(2).GetComponent<Text>();
        imgFinger2 = transform.GetChild(3);

    }
    void OnEnable() {
    }
    void FixedUpdate() {
        imgFinger.position = Vector3.Lerp(imgFinger.position, fingerPos.position, 0.015f);
    }
    void Start() {
    }
    void Update() {
        if(isSecond) {
            txtTips.text = "点击屏幕加速下落";
            imgFinger.gameObject.SetActive(false);
            imgFinger2.gameObject.SetActive(true);
        }
        if(isThree)
        {
            gameObject.SetActive(false);
        }
    }
}
