/// <summary>
/// What AppFacade.SendNotification hands to a command.
/// </summary>
public interface INotification
{
    object Body { get; }
}
