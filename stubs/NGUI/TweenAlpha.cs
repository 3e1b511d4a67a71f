// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on the same object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIWidget mWidget;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (mWidget == null)
        {
            gameObject.TryGetComponent(out mWidget);
        }
        if (mWidget != null)
        {
            mWidget.alpha = Mathf.Lerp(from, to, factor);
        }
    }
}
