namespace Pro.Common.Time.Timer;

/// <summary>
/// A timer that fires once.
/// </summary>
public interface IOneShotTimer : IDisposable
{
    void Start();

    /// <summary>
    /// Stop the timer before its target time is reached.
    /// </summary>
    /// <returns> the result is false if the timer is already expired or the callback is already being invoked. </returns>
    bool Stop();

    /// <summary>
    /// True until the timer fires or is stopped.
    /// </summary>
    bool IsRunning();
}
