/// <summary>
/// A window's go-between, registered with AppFacade under its name.
/// </summary>
public class Mediator
{
    public string MediatorName { get; private set; }

    public Mediator(string mediatorName, object viewComponent = null)
    {
        MediatorName = mediatorName;
    }
}
