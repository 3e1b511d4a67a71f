// Stand-in for NGUI's UIGrid: lays its active children out in a column, one cell apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;

    private void Start()
    {
        Reposition();
    }

    private void Reposition()
    {
        int row = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            child.localPosition = new Vector3(0f, -cellHeight * row, child.localPosition.z);
            row++;
        }
    }
}
