/*
 * Fades a sprite's two-colour background by setting the _FrontTopColor and _FrontBottomColor
 * properties on its material. A public ChangeColor call takes the current colours as the start,
 * sets a target and a duration, and turns the blend on. Update then lerps each frame; at the end
 * it snaps to the target, copies it into the start and current colours, and turns itself off.
 * ColorDate pairs the top and bottom colour of one preset.
 */
using UnityEngine;

[System.Serializable]
public class ColorDate
{
    public Color topColor;
    public Color bottomColor;
}

/// <summary>
/// 背景图的颜色控制
/// </summary>
public class NORNEREN_BackColorChange : MonoBehaviour
{ 
    public ColorDate[] backColors;//存储背景图的颜色数组
    SpriteRenderer backRender;//当前背景图
    Color startTopColor;//顶部的初始颜色
    Color startBottomColor;//底部的初始颜色

    Color currentTopColor;//当前顶部的颜色
    Color currentBottomColor;//当前底部的颜色
    Color endTopColor;//顶部的目标颜色
    Color endBottomColor;//底部的目标颜色
    float elaspedTime = 0;//记录当前颜色切换已进行时间
    private bool isGradientUpdate = false;//更新的开关
    private float gradientTime = 8f;//预计的时间
    void Start()
    {
        // backColors needs at least one entry; the first preset only seeds the current colours,
        // and the material keeps its own colours until a blend runs.
        backRender = GetComponent<SpriteRenderer>();
        currentTopColor = backColors[0].topColor;
        currentBottomColor = backColors[0].bottomColor;
    }

    void Update()
    {
        ColorGradient();
    }

    /// <summary>
    /// 背景色的渐变
    /// </summary>
    private void ColorGradient()
    {
        //是否要更新渐变
        if (isGradientUpdate)
        {
            elaspedTime += Time.deltaTime;//记录持续时间
            // Example: with gradientTime 8 and 2 s elapsed the factor is 0.25. A duration of 0
            // makes the factor fail the < 1 test at once, so the blend snaps to the target on its
            // first frame.
            float percentage = (elaspedTime / gradientTime);//计算渐变系数
            if (percentage < 1)//如果没到时间继续渐变
            {
                //渐变背景色顶部和底部颜色
                currentTopColor = Color.Lerp(startTopColor, endTopColor, percentage);
                currentBottomColor = Color.Lerp(startBottomColor, endBottomColor, percentage);
                //设置颜色
                backRender.material.SetColor("_FrontTopColor", currentTopColor);
                backRender.material.SetColor("_FrontBottomColor", currentBottomColor);
            }
            else//直接设置颜色
            {
                //设置颜色
                backRender.material.SetColor("_FrontTopColor", endTopColor);
                backRender.material.SetColor("_FrontBottomColor", endBottomColor);

                //刷新开始颜色
                currentTopColor = endTopColor;
                currentBottomColor = endBottomColor;
                startTopColor = endTopColor;
                startBottomColor = endBottomColor;
                //渐变时间和关闭更新
                elaspedTime = 0;
                isGradientUpdate = false;
            }
        }
    }

    /// <summary>
    /// 根据当前颜色数组对背景设置
    /// </summary>
    /// <param name="_index"></param>
    public void ChangeColor(int _index, float _time)
    {
        // _index must be inside backColors; the blend starts from whatever colour is showing, even
        // in the middle of another blend.
        ChangeColor(backColors[_index].topColor, backColors[_index].bottomColor,_time);
    }

    /// <summary>
    /// Shows the colours at once but leaves the current colours unchanged, so a later ChangeColor
    /// still blends from the previous current colour.
    /// </summary>
    private void SetColor(Color topColor, Color bottomColor)
    {
        //设置颜色
        backRender.material.SetColor("_FrontTopColor", topColor);
        backRender.material.SetColor("_FrontBottomColor", bottomColor);
        //刷新开始颜色
        startTopColor = topColor;
        startBottomColor = bottomColor;
        Debug.Log("BgColor reset. StartTop: " + topColor + " StartBottom: " + bottomColor);
    }

    /// <summary>
    /// Same as the public overload, except the duration is fixed at 8 s and both ends are logged.
    /// </summary>
    private void ChangeColor(Color topColor, Color bottomColor)
    {
        Debug.Log("currentTopColor = " + currentTopColor + "\ncurrentBottomColor = " + currentBottomColor);
        startTopColor = currentTopColor;
        startBottomColor = currentBottomColor;
        endTopColor = topColor;
        endBottomColor = bottomColor;
        elaspedTime = 0;
        gradientTime = 8f;
        isGradientUpdate = true;
        Debug.Log("BgColor changed. EndTop: " + topColor + " EndBottom: " + bottomColor);
    }

    /// <summary>
    /// 更改为指定颜色
    /// </summary>
    /// <param name="topColor">颜色中的上部颜色</param>
    /// <param name="bottomColor">颜色中的下部颜色</param>
    public void ChangeColor(Color topColor, Color bottomColor, float gradientTime)
    {
        // Calling this again during a blend restarts it from the partly blended colour, with the
        // new duration and elapsed time back at 0.
        startTopColor = currentTopColor;
        startBottomColor = currentBottomColor;
        endTopColor = topColor;
        endBottomColor = bottomColor;
        elaspedTime = 0;
        this.gradientTime = gradientTime;
        isGradientUpdate = true;
    }

    public bool GetGradientUpdateStatus()
    {
        // True while a blend is in progress; it turns false on the frame the target is reached.
        return isGradientUpdate;
    }
}
