/*
 * Repeating timer that can be started, stopped, checked for running and disposed.
 */
namespace Pro.Common.Time.Timer;

public interface IPeriodicTimer : IDisposable
{
    void Start();

    void Stop();

    bool IsRunning();
}
