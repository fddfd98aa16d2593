namespace Pro.Common.MessageService;

/// <summary>
/// A message sent through <see cref="IMessageService"/>; its runtime type is what subscribers listen to.
/// </summary>
public interface IMessage
{
}
