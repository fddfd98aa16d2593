namespace Pro.Common.ProcessSupervision;

/// <summary>
/// Manages a single resource (<see cref="Process" />) that supervises the lifecycle of this application/component.
/// </summary>
public interface IProcessSupervisor
{
    /// <summary>
    /// An observable that emits when the <see cref="ProcessState"/> of the supervisor process changes.
    /// </summary>
    public IObservable<ProcessState> WhenStateChanges { get; }

    /// <summary>
    /// Starts the supervisor process.
    /// </summary>
    void Start();
}
