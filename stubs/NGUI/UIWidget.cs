// Stand-in for NGUI's UIWidget and UIDrawCall: the base of labels, sprites and textures; holds a
// colour and, while shown, the draw call that renders it.
using UnityEngine;

public class UIDrawCall
{
    public int renderQueue;
}

public class UIWidget : MonoBehaviour
{
    private Color mColor = Color.white;
    private UIDrawCall mDrawCall;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    internal float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    /// <summary>
    /// The draw call of the panel that shows this widget, or null while the widget is hidden.
    /// Panels start their queues at 3000, as NGUI's do.
    /// </summary>
    public UIDrawCall drawCall
    {
        get
        {
            if (!isActiveAndEnabled)
            {
                return null;
            }
            if (mDrawCall == null)
            {
                mDrawCall = new UIDrawCall();
                mDrawCall.renderQueue = 3000;
            }
            return mDrawCall;
        }
    }

    /// <summary>
    /// Snaps the widget to whole pixels at scale one.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
        transform.localScale = Vector3.one;
    }
}
