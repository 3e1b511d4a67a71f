using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A grid that shows any number of items with the cells it holds: its cells show one window of items, the window the
/// scroll view is at, and each cell is handed to updateChildrenCallback whenever the item it shows changes.
/// </summary>
public class KXPS_InfinityGridLayoutGroup : MonoBehaviour
{
    public delegate void UpdateChildrenCallbackDelegate(int index, Transform trans);

    public UpdateChildrenCallbackDelegate updateChildrenCallback;

    private int amount;
    private int firstIndex = -1;
    private ScrollRect scrollRect;

    void Start()
    {
        scrollRect = GetComponentInParent<ScrollRect>();
        if (scrollRect != null)
        {
            scrollRect.onValueChanged.AddListener(OnScroll);
        }
        UpdateChildren();
    }

    public void SetAmount(int count)
    {
        amount = count;
        // Cells already drawn are drawn again for the new amount.
        if (firstIndex != -1)
        {
            firstIndex = -1;
            UpdateChildren();
        }
    }

    void OnScroll(Vector2 position)
    {
        UpdateChildren();
    }

    void UpdateChildren()
    {
        int cells = transform.childCount;
        int windows = Mathf.Max(1, (amount + cells - 1) / cells);
        float position = 0f;
        if (scrollRect != null)
        {
            // A view that scrolls only vertically starts at its top (position 1).
            position = scrollRect.vertical && !scrollRect.horizontal ? 1f - scrollRect.verticalNormalizedPosition : scrollRect.horizontalNormalizedPosition;
        }
        int first = (int)System.Math.Round(position * (windows - 1)) * cells;
        if (first == firstIndex)
        {
            return;
        }
        firstIndex = first;
        for (int i = 0; i < cells; i++)
        {
            Transform cell = transform.GetChild(i);
            bool shown = first + i < amount;
            cell.gameObject.SetActive(shown);
            if (shown)
            {
                UpdateChild(first + i, cell);
            }
        }
    }

    protected virtual void UpdateChild(int index, Transform cell)
    {
        if (updateChildrenCallback != null)
        {
            updateChildrenCallback(index, cell);
        }
    }
}
