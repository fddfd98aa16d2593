/*
 * Gives observable objects a dispose pattern: the public Dispose() runs the subclass's
 * Dispose(true), then tells the GC not to finalize the object.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Pro.Common.Components;

public abstract class DisposableObservableObject : ObservableObject, IDisposable
{
    protected abstract void Dispose(bool disposing);

    public void Dispose()
    {
        Dispose(true);

        GC.SuppressFinalize(this);
    }
}
