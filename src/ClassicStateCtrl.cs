using DalneNor.FSMMachine;

/// <summary>
/// Empty state used as the first state of ClassicModeCtrl.
/// </summary>
public class ClassicStateCtrl : State
{
    public ClassicStateCtrl(string name) : base(name) { }

}
