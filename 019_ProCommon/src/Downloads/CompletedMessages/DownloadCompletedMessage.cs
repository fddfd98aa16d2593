/*
 * Message holding the path given at construction, stored unchanged as FullFilePath and read-only
 * afterwards.
 */
using Pro.Common.MessageService;

namespace Pro.Common.Downloads.CompletedMessages;

public class DownloadCompletedMessage : IMessage
{
    public string FullFilePath
    {
        get;
    }

    public DownloadCompletedMessage(
        string filename)
    {
        FullFilePath = filename;
    }
}
