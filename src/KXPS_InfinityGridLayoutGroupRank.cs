using UnityEngine;

/// <summary>
/// The leaderboard's grid: KXPS_InfinityGridLayoutGroup with its own callback type.
/// </summary>
public class KXPS_InfinityGridLayoutGroupRank : KXPS_InfinityGridLayoutGroup
{
    public delegate void UpdateChildrenCallbackDelegateRank(int index, Transform item);

    public new UpdateChildrenCallbackDelegateRank updateChildrenCallback;

    protected override void UpdateChild(int index, Transform cell)
    {
        if (updateChildrenCallback != null)
        {
            updateChildrenCallback(index, cell);
        }
    }
}
