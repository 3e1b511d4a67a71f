using DalneNor.FSMMachine;

/// <summary>
/// Empty state; ClassicModeCtrl starts in ClassicStartState.
/// </summary>
public class ClassicStateCtrl : State
{
    public ClassicStateCtrl(string name) : base(name) { }

}
