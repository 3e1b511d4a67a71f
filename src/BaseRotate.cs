/*
 * Turns this object in 90 degree steps around the vertical axis on horizontal mouse or touch
 * swipes, and treats a press and release with little sideways movement as a tap that makes the
 * falling block faster through CubeCol.speed. A swipe is found by comparing the x position at
 * press and at release against a 20 pixel margin. When GameData.isFirstBlock is false, normal play
 * reads input while isClick is true; otherwise a tutorial path reads it while isFirst is true and
 * moves BlockGuideUICol on through its static flags. Each turn eases toward targetAngles and
 * RotateSelf then snaps to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WFramework.Managers;

public class BaseRotate :MonoBehaviour {
    /// <summary>
    /// True from the moment a turn starts until RotateSelf finishes its snap.
    /// </summary>
    public static bool isRotate;
    /// <summary>
    /// BlockPauseCol sets this false in Click and back to true 0.2 s after the pause panel closes,
    /// so normal-play input is ignored in between.
    /// </summary>
    public static bool isClick;
    public static bool isFirst;
    /// <summary>
    /// BlockPauseCol clears this in MaskLuoClick and sets it again when the pause panel is
    /// disabled; while false a tap does not speed up the block.
    /// </summary>
    public static bool isLuo = true;
    bool guideTurnDone;
    Vector3 v3Start;
    Vector3 v3End;
    /// <summary>
    /// Starts as zero, so until the first swipe the Lerp below eases the object toward the identity
    /// rotation.
    /// </summary>
    Vector3 targetAngles;

    private void Start() {
        isClick = true;
    }
    private void Update() {
        if (!DataManager.Instance.GameData.isFirstBlock)
        {
            if(isClick)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    v3Start = Input.mousePosition;
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    v3End = Input.mousePosition;

                    // Example: press at x=100 and release at x=125 gives 125 > 120, a right swipe
                    // whose target yaw is 90 less; a release at x=110 is inside the margin and
                    // counts as a tap.
                    if (v3End.x > v3Start.x + 20) {//向右
                        targetAngles = transform.rotation.eulerAngles + new Vector3(0, -90, 0);
                        isRotate = true;
                        StartCoroutine(RotateSelf());
                    }
                    else if (v3End.x < v3Start.x - 20) {//向左
                        targetAngles = transform.rotation.eulerAngles + new Vector3(0, 90, 0);
                        isRotate = true;
                        StartCoroutine(RotateSelf());
                    }
                   else if(isLuo)
                    {
                        CubeCol.speed = 15;
                    }
                }
                // Runs every frame while input is enabled; at 60 fps the factor is about 0.5, so
                // each frame covers half the remaining angle, and Quaternion.Lerp clamps the
                // factor at 1 on slow frames.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(targetAngles), Time.deltaTime * 30);
            }
           
        }
        else
        {
            if (isFirst)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    v3Start = Input.mousePosition;
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    v3End = Input.mousePosition;

                    // In the tutorial a right swipe is ignored; only the left turn is taught.
                    if (v3End.x > v3Start.x + 20) {//向右

                    }
                    else if (v3End.x < v3Start.x - 20) {//向左
                        // guideTurnDone keeps the tutorial turn from repeating if the player swipes left
                        // again.
                        if (!guideTurnDone)
                        {
                            targetAngles = transform.rotation.eulerAngles + new Vector3(0, 90, 0);
                            isRotate = true;
                            StartCoroutine(RotateSelf());
                            BlockGuideUICol.isSecond = true;
                            guideTurnDone = true;
                        }
                    }
                    else if (BlockGuideUICol.isSecond)
                    {
                        CubeCol.speed = 18;
                        BlockGuideUICol.isThree = true;
                    }
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(targetAngles), Time.deltaTime * 35);
                }
            }
        }
    }

    /// <summary>
    /// Hides the cube tips and plays the rotate sound, waits 0.06 s of scaled time, then sets the
    /// exact target rotation, clears isRotate and shows the tips again.
    /// </summary>
    IEnumerator RotateSelf() {
        CubeTipsCol.isActive = false;
        SoundManager.Instance.PlaySfx(SoundManager.AudioSourceType.block, SoundManager.BrickMusic.rotate.ToString());
        yield return new WaitForSeconds(0.06f);
        transform.rotation = Quaternion.Euler(targetAngles);
        isRotate = false;
        CubeTipsCol.isActive = true;
    }
}
