namespace Pro.Common.Components;

public interface IDisposableObject : IDisposable
{
    /// <summary>
    /// Lets callers check the object before using it after disposal.
    /// </summary>
    bool IsDisposed { get; }
}
