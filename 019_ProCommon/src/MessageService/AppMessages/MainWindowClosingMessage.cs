/*
 * Empty marker type implementing IMessage; subscribers match on its type alone.
 */
namespace Pro.Common.MessageService.AppMessages;

public class MainWindowClosingMessage : IMessage
{
}
