/*
 * Routes named notifications to command factories and keeps mediators by name: each
 * SendNotification builds a fresh command from the factory registered for that name and runs it
 * with the body wrapped in a notification, while a name with no command does nothing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Commands by notification name and mediators by their names. A notification that no command is
/// registered for is dropped.
/// </summary>
public class AppFacade
{
    private readonly Dictionary<string, Func<SimpleCommand>> commands = new Dictionary<string, Func<SimpleCommand>>();
    private readonly Dictionary<string, Mediator> mediators = new Dictionary<string, Mediator>();

    private class Notification : INotification
    {
        public object Body { get; set; }
    }

    public void RegisterCommand(string notificationName, Func<SimpleCommand> commandFactory)
    {
        // Registering a name again replaces its earlier factory.
        commands[notificationName] = commandFactory;
    }

    public void RemoveCommand(string notificationName)
    {
        commands.Remove(notificationName);
    }

    public void RegisterMediator(Mediator mediator)
    {
        // A mediator whose name is already used replaces the old one.
        mediators[mediator.MediatorName] = mediator;
    }

    public void RemoveMediator(string mediatorName)
    {
        mediators.Remove(mediatorName);
    }

    public Mediator RetrieveMediator(string mediatorName)
    {
        // Returns null when no mediator has that name.
        mediators.TryGetValue(mediatorName, out Mediator mediator);
        return mediator;
    }

    public void SendNotification(string notificationName, object body = null)
    {
        if (commands.TryGetValue(notificationName, out Func<SimpleCommand> factory))
        {
            factory().Execute(new Notification { Body = body });
        }
    }
}
