using System;
using System.Reactive;
using System.Reactive.Linq;

namespace Pro.Common.Reactive;

public static class WeakObservableExtensions
{
    /// <summary>
    /// The subscription holds only a weak reference to the target. It ends itself on the first
    /// notification after the target is collected, or within a minute through the periodic check if
    /// the source goes quiet.
    /// </summary>
    public static IDisposable WeakSubscribe<TTarget, TValue>(this IObservable<TValue> source, TTarget target, Action<TTarget, TValue> action) where TTarget : class
    {
        // Using a weak reference is not quite enough. You need to alternate the
        // observable and the weak reference.
        // If you don't do this, all the object referenced by the observable will never get garbage
        // collected.
        var weakTargetReference = new WeakReference<TTarget>(target);

        IDisposable? subscription = null;
        IDisposable? periodicReferenceChecker = null;

        periodicReferenceChecker = Observable.Interval(TimeSpan.FromMinutes(1))
            .Subscribe(_ =>
            {
                if (!weakTargetReference.TryGetTarget(out var _))
                {
                    subscription?.Dispose();
                    periodicReferenceChecker?.Dispose();
                }
            });

        // A source that emits synchronously on subscribe reaches here while subscription is still
        // null. The dispose call is then skipped and the checker catches up later.
        subscription = source.Subscribe(next =>
        {
            if (weakTargetReference.TryGetTarget(out var weakTargetStrongReference))
            {
                action(weakTargetStrongReference, next);
            }
            else
            {
                subscription?.Dispose();
                periodicReferenceChecker?.Dispose();
            }
        });

        // Disposing the returned handle stops the source subscription but not the one-minute
        // checker. The checker only ends once the target has been collected.
        return subscription;
    }
}
