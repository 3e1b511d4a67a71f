/// <summary>
/// A command that AppFacade makes and runs for each notification sent under its name.
/// </summary>
public class SimpleCommand
{
    public virtual void Execute(INotification notification)
    {
    }
}
