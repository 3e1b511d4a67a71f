using welvabex;
using UnityEngine;

public class FitSafeArea : MonoBehaviour
{
    struct SafeArea
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    private RectTransform _selfRect;
    #region Unity Method

    // Use this for initialization
    void Start()
    {
        _selfRect = GetComponent<RectTransform>();
        welvabex.Rect unsafeArea = LyGames.getSafeInsets();
        // Shrinks the rect by the SDK insets: right and top move the upper-right corner, left and
        // bottom move the lower-left corner.
        _selfRect.offsetMax -= new Vector2(unsafeArea.right, unsafeArea.top);
        _selfRect.offsetMin += new Vector2(unsafeArea.left, unsafeArea.bottom);
    }

    #endregion Unity Method
}
