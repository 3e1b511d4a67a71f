// Stand-in for NGUI's UIWrapContent: a recycled list. Each child row is handed to onInitializeItem
// with its row number and the data index it shows (0, -1, -2, ... down the list); minIndex..maxIndex
// only limits scrolling, which this stand-in does not do.
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int minIndex = 0;
    public int maxIndex = 0;
    public OnInitializeItem onInitializeItem;

    private void OnEnable()
    {
        WrapContent();
    }

    private void Start()
    {
        WrapContent();
    }

    /// <summary>
    /// Fills every child row from the top of the list.
    /// </summary>
    private void WrapContent()
    {
        if (onInitializeItem == null)
        {
            return;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            onInitializeItem(transform.GetChild(i).gameObject, i, -i);
        }
    }
}
