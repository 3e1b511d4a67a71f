/// <summary>
/// The events of NORNEREN_EventCenter.
/// </summary>
public enum EGameEvent
{
    /// <summary>The Rush skin was chosen; carries the skin name ("sphere00").</summary>
    RUSH_CHANGSKIN,
    /// <summary>The Jump skin was chosen; carries the skin name.</summary>
    LXTY_CHANGSKIN,
    /// <summary>The Rush total changed; carries the total.</summary>
    RUSH_ADDSCORE,
    RUSH_CAMERA_FADEOUT,
    /// <summary>A main-menu page closed, so no tab stays selected.</summary>
    UIMAIN_TAB_NOSELECT,
    /// <summary>The diamonds (goods 1001) changed.</summary>
    UIMAIN_GETMONRY,
}
