/*
 * Shows the background UI panel as soon as this object wakes, with an empty callback.
 */
using welvabex;

using UnityEngine;

public class NORNEREN_ShowMainUI : MonoBehaviour
{
    private void Awake()
    {
        NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.BackgroundPanel, false, () =>
        {
    
        });
    }
}
