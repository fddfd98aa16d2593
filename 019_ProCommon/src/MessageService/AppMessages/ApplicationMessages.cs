using Pro.Common.MessageService;

namespace Pro.Common.MessageService.AppMessages
{
    /// <summary>
    /// Message requesting application shutdown
    /// </summary>
    public record RequestApplicationCloseMessage : IMessage;

    /// <summary>
    /// Message requesting application restart
    /// </summary>
    public record RequestApplicationRestartMessage : IMessage;
}
