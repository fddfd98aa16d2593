/*
 * A long-running process with busy state, message string keys, and stop.
 */
namespace Pro.Common.Background;

public interface IBackgroundProcess
{
    string InProgressMessageTitleStringKey { get; }

    string InProgressMessageMessageStringKey { get; }

    bool IsBusy { get; }

    void Stop();
}
