namespace Pro.Common.Components;

/// <summary>
/// Base for disposable classes: <see cref="Dispose"/> runs <see cref="OnDispose"/> once; a finalizer that finds the
/// object undisposed runs it with disposeObjects false, so only unmanaged state may be released then.
/// </summary>
public abstract class DisposableBase : IDisposableObject
{
    public bool IsDisposed { get; private set; }

    ~DisposableBase()
    {
        DisposeCore(false);
    }

    public void Dispose()
    {
        DisposeCore(true);
        GC.SuppressFinalize(this);
    }

    private void DisposeCore(bool disposeObjects)
    {
        if (IsDisposed)
        {
            return;
        }

        IsDisposed = true;
        OnDispose(disposeObjects);
    }

    protected abstract void OnDispose(bool disposeObjects);
}
