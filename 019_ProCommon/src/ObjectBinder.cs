/*
 * Keeps two objects in sync. Each binding pairs a change observable on one side with a callback
 * that copies state to the other side. Subscriptions are made on the current left and right
 * objects and delivered on the UI scheduler. Replacing either side drops that side's subscriptions
 * and rebuilds them for all bindings, while Bind and BindId subscribe at once to whichever sides
 * already exist. Per-binding flags drop emissions raised synchronously during a callback or a
 * subscription build, so copies do not echo back. The Initialize methods push every binding in one
 * direction on demand and then run their hooks.
 */
using System.Diagnostics;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Pro.Common.Dispatcher;
using Pro.Common.Reactive;

namespace Pro.Common;

/// <summary>
/// Reported to the update interceptor after a callback runs: LEFT_TO_RIGHT after OnLeftChanged,
/// RIGHT_TO_LEFT after OnRightChanged.
/// </summary>
public enum BindingUpdateDirection
{
    LEFT_TO_RIGHT,
    RIGHT_TO_LEFT
}

public sealed class ObjectBinder<LeftType, RightType>
    : IDisposable
    where LeftType : class
    where RightType : class
{
    private readonly IUiScheduler _scheduler;
    /// <summary>
    /// Kept in registration order; the Initialize methods and side replacement walk it in that
    /// order.
    /// </summary>
    private readonly List<Binding> _bindings = new();
    /// <summary>
    /// Hooks run in the order added: this list after InitializeLeftFromRight, the right list after
    /// InitializeRightFromLeft.
    /// </summary>
    private readonly List<Action> _doOnLeftInitialize = new();
    private readonly List<Action> _doOnRightInitialize = new();

    private LeftType? _left;
    private RightType? _right;
    private bool _hasIdBinding;
    private Action<string, BindingUpdateDirection>? _interceptor;
    /// <summary>
    /// Holds only the subscriptions built on the current left object and is replaced wholesale on
    /// each ReplaceLeft, as _rightSubscriptions is on ReplaceRight.
    /// </summary>
    private CompositeDisposable _leftSubscriptions = new CompositeDisposable();
    private CompositeDisposable _rightSubscriptions = new CompositeDisposable();

    /// <summary>
    /// Disposed only with the binder; replacing a side does not touch it.
    /// </summary>
    private CompositeDisposable _childDisposables = new CompositeDisposable();

    public ObjectBinder(IUiScheduler scheduler, LeftType? left, RightType? right)
    {
        _scheduler = scheduler;

        // No bindings exist yet, so these calls only store the objects.
        if (left != null)
        {
            ReplaceLeft(left);
        }

        if (right != null)
        {
            ReplaceRight(right);
        }
    }

    /// <summary>
    /// Mutable flags make each binding its own guard. IsLeftChanging and IsRightChanging are set
    /// while a callback runs and IsInitializing while a subscription is built; the observable
    /// filters drop emissions while any of them is set.
    /// </summary>
    [DebuggerDisplay("{Id} - {Tag}")]
    private record Binding(
        Func<LeftType, IObservable<Unit>>? LeftObservable,
        Func<RightType, IObservable<Unit>>? RightObservable,
        Action<LeftType, RightType>? OnLeftChanged,
        Action<RightType, LeftType>? OnRightChanged,
        long? ThrottleMillisecondsLeft = null,
        long? ThrottleMillisecondsRight = null,
        string? Tag = null
    )
    {
        public bool IsInitializing { get; set; }
        public Guid Id { get; } = Guid.NewGuid();

        public bool IsLeftChanging { get; set; }

        public bool IsRightChanging { get; set; }
    }

    public void Dispose()
    {
        _leftSubscriptions.Dispose();
        _rightSubscriptions.Dispose();
        _childDisposables.Dispose();
    }

    public void ReplaceLeft(LeftType left)
    {
        // Compares references, so passing the same object again keeps its subscriptions. Neither
        // this nor the rebuild below copies values across; call an Initialize method afterwards if
        // that is needed.
        if (_left == left)
        {
            return;
        }

        _leftSubscriptions.Dispose();
        _leftSubscriptions = new CompositeDisposable();

        _left = left;

        // A null argument leaves the left side empty, with no subscriptions.
        if (_left is null)
        {
            return;
        }

        foreach (var binding in _bindings.Where(x => x.LeftObservable != null))
        {
            // Set around the build so that an observable which emits synchronously on subscribe is
            // filtered out instead of triggering a copy.
            binding.IsInitializing = true;
            var leftSub = BuildLeftSubscription(binding);
            if (leftSub is not null)
            {
                _leftSubscriptions.Add(leftSub);
            }

            binding.IsInitializing = false;
        }
    }

    public void ReplaceRight(RightType right)
    {
        if (_right == right)
        {
            return;
        }

        _rightSubscriptions.Dispose();
        _rightSubscriptions = new CompositeDisposable();

        _right = right;

        if (_right is null)
        {
            return;
        }

        foreach (var binding in _bindings.Where(x => x.RightObservable != null))
        {
            binding.IsInitializing = true;
            var rightSub = BuildRightSubscription(binding);
            if (rightSub is not null)
            {
                _rightSubscriptions.Add(rightSub);
            }

            binding.IsInitializing = false;
        }
    }

    /// <summary>
    /// Registers a left-only binding with a no-op right callback. InitializeLeftFromRight therefore
    /// leaves the id untouched, while left changes and InitializeRightFromLeft run onLeftChanged. A
    /// second call throws.
    /// </summary>
    public ObjectBinder<LeftType, RightType> BindId(Func<LeftType, IObservable<Unit>> idObservable,
        Action<LeftType, RightType> onLeftChanged)
    {
        if (_hasIdBinding)
        {
            throw new InvalidOperationException("There may only be one Id Binding on a binder.");
        }

        var binding = new Binding(idObservable, null, onLeftChanged, (_, _) => { });
        _bindings.Add(binding);

        if (_left != null && idObservable != null)
        {
            binding.IsInitializing = true;
            var leftSub = BuildLeftSubscription(binding);
            if (leftSub is not null)
            {
                _leftSubscriptions.Add(leftSub);
            }

            binding.IsInitializing = false;
        }

        _hasIdBinding = true;
        return this;
    }

    public ObjectBinder<LeftType, RightType> Bind(
        Func<LeftType, IObservable<Unit>>? leftObservable,
        Func<RightType, IObservable<Unit>>? rightObservable,
        Action<LeftType, RightType>? onLeftChanged,
        Action<RightType, LeftType>? onRightChanged,
        long? throttleMillisecondsLeft = null,
        long? throttleMillisecondsRight = null,
        string? tag = null)
    {
        // A binding needs at least one side to observe. A null callback is allowed and makes
        // changes from that side do nothing.
        if (leftObservable == null && rightObservable == null)
        {
            throw new ArgumentException("leftObservable and rightObservable must not both be null.");
        }

        var binding = new Binding(leftObservable, rightObservable, onLeftChanged, onRightChanged,
            throttleMillisecondsLeft, throttleMillisecondsRight, tag);
        _bindings.Add(binding);

        // Subscribes at once to the sides already present; a side set later gets this binding
        // through ReplaceLeft or ReplaceRight.
        if (_left != null && leftObservable != null)
        {
            binding.IsInitializing = true;
            var leftSub = BuildLeftSubscription(binding);
            if (leftSub is not null)
            {
                _leftSubscriptions.Add(leftSub);
            }

            binding.IsInitializing = false;
        }

        if (_right != null && rightObservable != null)
        {
            binding.IsInitializing = true;
            var rightSub = BuildRightSubscription(binding);
            if (rightSub is not null)
            {
                _rightSubscriptions.Add(rightSub);
            }

            binding.IsInitializing = false;
        }

        return this;
    }

    public ObjectBinder<LeftType, RightType> RegisterChildDisposable(IDisposable disposable)
    {
        // Null is ignored; registered items are disposed together with the binder.
        if (disposable is not null)
        {
            _childDisposables.Add(disposable);
        }

        return this;
    }

    /// <summary>
    /// Runs every binding's left-to-right callback, including one-way right-to-left bindings; a
    /// binding without onLeftChanged is skipped. The registered hooks run even when a side is
    /// missing.
    /// </summary>
    public void InitializeRightFromLeft()
    {
        if (_left != null && _right != null)
        {
            foreach (var binding in _bindings)
            {
                HandleLeftObservableChanged(binding, _left, _right, _interceptor);
            }
        }

        foreach (var doOnRightInitialize in _doOnRightInitialize)
        {
            doOnRightInitialize();
        }
    }

    /// <summary>
    /// Mirror of InitializeRightFromLeft: runs each binding's OnRightChanged when both sides exist,
    /// skipping bindings without one, then runs the left-initialize hooks regardless.
    /// </summary>
    public void InitializeLeftFromRight()
    {
        if (_left != null && _right != null)
        {
            foreach (var binding in _bindings)
            {
                HandleRightObservableChange(binding, _right, _left, _interceptor);
            }
        }

        foreach (var doOnLeftInitialize in _doOnLeftInitialize)
        {
            doOnLeftInitialize();
        }
    }

    public ObjectBinder<LeftType, RightType> DoOnLeftInitialize(Action toExecute)
    {
        _doOnLeftInitialize.Add(toExecute);
        return this;
    }

    public ObjectBinder<LeftType, RightType> DoOnRightInitialize(Action toExecute)
    {
        _doOnRightInitialize.Add(toExecute);
        return this;
    }

    public void SetUpdateIntercepter(Action<string, BindingUpdateDirection> interceptor)
    {
        // Only one interceptor is allowed per binder. Subscriptions read the field when they fire,
        // so an interceptor set after binding still applies to existing bindings.
        if (_interceptor is not null)
        {
            throw new InvalidOperationException("An update interceptor has already been specified.");
        }

        _interceptor = interceptor;
    }

    private IDisposable? BuildLeftSubscription(Binding binding)
    {
        if (_left == null || binding.LeftObservable == null)
        {
            return null;
        }

        // The filter runs before throttling and before the hop to the UI scheduler. It therefore
        // drops only emissions raised synchronously while a flag is set, such as the left object
        // reacting to a copy made by OnRightChanged.
        var obs = binding.LeftObservable(_left)
            .Where(_ => !binding.IsLeftChanging && !binding.IsRightChanging && !binding.IsInitializing);

        // Only positive values throttle. With 300, a burst of emissions is forwarded once, 300 ms
        // after the last one; with null or 0, every emission is forwarded.
        if (binding.ThrottleMillisecondsLeft is > 0)
        {
            obs = obs.Throttle(TimeSpan.FromMilliseconds(binding.ThrottleMillisecondsLeft.Value), _scheduler.Scheduler);
        }

        // The handler reads _left and _right when it fires, so it acts on the current objects; if
        // no right object is set, the handler skips the callback.
        return obs
            .ObserveOn(_scheduler.Scheduler)
            .Subscribe(_ => HandleLeftObservableChanged(binding, _left, _right!, _interceptor));
    }

    /// <summary>
    /// Same pipeline as BuildLeftSubscription, applied to the right object with
    /// ThrottleMillisecondsRight and HandleRightObservableChange.
    /// </summary>
    private IDisposable? BuildRightSubscription(Binding binding)
    {
        if (_right == null || binding.RightObservable == null)
        {
            return null;
        }

        var obs = binding
            .RightObservable(_right)
            .Where(_ => !binding.IsLeftChanging && !binding.IsRightChanging && !binding.IsInitializing)
            .Do(_ => { if (Debugger.IsAttached) Debugger.Break(); });

        if (binding.ThrottleMillisecondsRight is > 0)
        {
            obs = obs.Throttle(TimeSpan.FromMilliseconds(binding.ThrottleMillisecondsRight.Value), _scheduler.Scheduler)
                .Do(_ => { if (Debugger.IsAttached) Debugger.Break(); });
        }

        return obs
            .ObserveOn(_scheduler.Scheduler)
            .Subscribe(_ => HandleRightObservableChange(binding, _right, _left!, _interceptor));
    }

    private static void HandleLeftObservableChanged(Binding binding, LeftType left, RightType? right, Action<string, BindingUpdateDirection>? interceptor)
    {
        // The flag is set before the callback so the right object's own change notifications
        // raised during it are dropped by the filter. The interceptor is told only after a
        // callback ran, and only for tagged bindings.
        if (right is not null && binding.OnLeftChanged is not null)
        {
            binding.IsLeftChanging = true;
            binding.OnLeftChanged!(left, right);
            binding.IsLeftChanging = false;
            if (interceptor is not null && binding.Tag is not null)
            {
                interceptor(binding.Tag, BindingUpdateDirection.LEFT_TO_RIGHT);
            }
        }
    }

    private static void HandleRightObservableChange(Binding binding, RightType right, LeftType? left, Action<string, BindingUpdateDirection>? interceptor)
    {
        // Same order as the left handler, with IsRightChanging suppressing echoes from the left
        // object.
        if (left is not null && binding.OnRightChanged is not null)
        {
            binding.IsRightChanging = true;
            binding.OnRightChanged!(right, left);
            binding.IsRightChanging = false;
            if (interceptor is not null && binding.Tag is not null)
            {
                interceptor(binding.Tag, BindingUpdateDirection.RIGHT_TO_LEFT);
            }
        }
    }
}
