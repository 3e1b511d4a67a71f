/// <summary>
/// What AppFacade.SendNotification hands to a command.
/// </summary>
public interface INotification
{
    string Name { get; }

    object Body { get; }
}
