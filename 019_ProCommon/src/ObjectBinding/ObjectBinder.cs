/*
 * Keeps a left and a right object in step through a list of bindings, each of which watches an
 * observable taken from one side and runs a callback that copies the change to the other side. A
 * binding subscribes as soon as it is created. Three flags per binding filter out notifications
 * while a callback is running or while it is subscribing, so a write made by one callback does not
 * come straight back as a change from the other side. The two Initialize methods pause every
 * binding's subscriptions, run the registered pre-actions, call each binding's callback in one
 * direction, and then resubscribe. Dispose ends the bindings and then the registered child
 * disposables.
 */
using Pro.Common.Collections;
using Pro.Common.Logging;
using System.Diagnostics;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Pro.Common.ObjectBinding;

using Log = Pro.Common.Logging.Log;

public sealed class ObjectBinder<LeftType, RightType> : IReadOnlyObjectBinder<LeftType, RightType>
    where LeftType : class
    where RightType : class
{
   public LeftType Left => _left;
   public RightType Right => _right;

   /// <summary>
   /// Kept in registration order, which is the order both Initialize methods run the bindings in.
   /// </summary>
   private readonly List<IBinding<LeftType, RightType>> _bindings = [];
   /// <summary>
   /// Run in registration order inside the paused scope, before any binding callback, on every
   /// matching Initialize call.
   /// </summary>
   private readonly List<Action> _doBeforeInitializeLeftFromRight = [];
   private readonly List<Action> _doBeforeInitializeRightFromLeft = [];
   /// <summary>
   /// Disposed after the bindings when the binder is disposed.
   /// </summary>
   private readonly CompositeDisposable _childDisposables = new();
   private readonly LeftType _left;
   private readonly RightType _right;

   public ObjectBinder(LeftType left, RightType right)
   {
      _left = left;
      _right = right;
   }

   public void Dispose()
   {
      // Bindings are disposed first, which drops their subscriptions, before the children are
      // released.
      _bindings.ForEach(x => x.Dispose());
      _childDisposables.Dispose();
   }

   /// <summary>
   /// Wraps the two-argument left callback in the three-argument form and ignores the observed
   /// value.
   /// </summary>
   public ObjectBinder<LeftType, RightType> Bind<LeftObservableType, RightObservableType>(
       Func<LeftType, IObservable<LeftObservableType>>? leftObservable,
       Func<RightType, IObservable<RightObservableType>>? rightObservable,
       Action<LeftType, RightType> onLeftChanged,
       Action<RightType, LeftType> onRightChanged,
       IScheduler? scheduleLeftUpdatesOn = default,
       IScheduler? scheduleRightUpdatesOn = default,
       string tag = "")
   {
      return Bind(
          leftObservable,
          rightObservable,
          (l, _, r) => onLeftChanged(l, r),
          onRightChanged,
          scheduleLeftUpdatesOn,
          scheduleRightUpdatesOn,
          tag);
   }

   public ObjectBinder<LeftType, RightType> Bind<LeftObservableType, RightObservableType>(
       Func<LeftType, IObservable<LeftObservableType>>? leftObservable,
       Func<RightType, IObservable<RightObservableType>>? rightObservable,
       Action<LeftType, LeftObservableType, RightType> onLeftChanged,
       Action<RightType, LeftType> onRightChanged,
       IScheduler? scheduleLeftUpdatesOn = default,
       IScheduler? scheduleRightUpdatesOn = default,
       string tag = "")
   {
      // At least one side must supply an observable, or the call throws.
      if (leftObservable == null && rightObservable == null)
      {
         throw new ArgumentException($"{nameof(leftObservable)} and {nameof(rightObservable)} must not both be null.");
      }

      // SimpleBinding subscribes in its constructor, so the binding is live as soon as Bind
      // returns.
      var binding = new SimpleBinding<LeftType, LeftObservableType, RightType, RightObservableType>(
          leftObservable,
          rightObservable,
          onLeftChanged,
          onRightChanged,
          _left,
          _right,
          scheduleLeftUpdatesOn,
          scheduleRightUpdatesOn,
          tag);

      _bindings.Add(binding);

      // Returns the binder so that Bind, RegisterChildDisposable and DoBefore calls can be
      // chained.
      return this;
   }

   /// <summary>
   /// Supply an action to clean up any children of the Left or Right object
   /// </summary>
   public ObjectBinder<LeftType, RightType> RegisterChildDisposable(Func<IDisposable?> onDispose)
   {
      // The delegate runs at dispose time, not now, so it returns whatever child exists then; a
      // null result is skipped.
      _childDisposables.Add(Disposable.Create(() => onDispose()?.Dispose()));
      return this;
   }

   /// <summary>
   /// Supply an action to clean up any children of the Left or Right object
   /// </summary>
   public ObjectBinder<LeftType, RightType> RegisterChildDisposable(Func<IEnumerable<IDisposable?>> onDispose)
   {
      // The sequence is built at dispose time, and any null element in it is skipped.
      _childDisposables.Add(Disposable.Create(
          () => onDispose().ForEach(x => x?.Dispose())));

      return this;
   }

   /// <summary>
   /// Supply an action to clean up any children of the Left or Right object
   /// </summary>
   public ObjectBinder<LeftType, RightType> RegisterChildDisposable(CompositeDisposable disposable)
   {
      _childDisposables.Add(disposable);

      return this;
   }

   public void InitializeRightFromLeft()
   {
      if (_left is null || _right is null)
      {
         return;
      }

      // Each binding drops its subscriptions and sets its initializing flag. Disposing the
      // composite when the using block ends resubscribes all of them, even if a callback throws.
      using (new CompositeDisposable([.. _bindings.Select(x => x.SuspendSubscriptions())]))
      {
         _doBeforeInitializeRightFromLeft.ForEach(x => x());
         // ExecuteLeftChanged passes default as the observed value, so three-argument left
         // callbacks receive default during initialization.
         _bindings.ForEach(x => x.ExecuteLeftChanged());
      }
   }

   public void InitializeLeftFromRight()
   {
      if (_left is null || _right is null)
      {
         return;
      }

      using (new CompositeDisposable([.. _bindings.Select(x => x.SuspendSubscriptions())]))
      {
         _doBeforeInitializeLeftFromRight.ForEach(x => x());
         _bindings.ForEach(x => x.ExecuteRightChanged());
      }
   }

   public ObjectBinder<LeftType, RightType> DoBeforeInitializeLeftFromRight(Action toExecute)
   {
      _doBeforeInitializeLeftFromRight.Add(toExecute);
      return this;
   }

   public ObjectBinder<LeftType, RightType> DoBeforeInitializeRightFromLeft(Action toExecute)
   {
      _doBeforeInitializeRightFromLeft.Add(toExecute);
      return this;
   }
}

[DebuggerDisplay("{Id} - {Tag} - {LeftType} - {LeftObservableType} - {RightType} - {RightObservableType}")]
internal sealed class SimpleBinding<LeftType, LeftObservableType, RightType, RightObservableType> : IBinding<LeftType, RightType>
    where LeftType : class
    where RightType : class
{
   /// <summary>
   /// A new value for each binding, shown in the debugger display.
   /// </summary>
   public Guid Id { get; } = Guid.NewGuid();
   private readonly Func<LeftType, IObservable<LeftObservableType>>? _leftObservable;
   private readonly Func<RightType, IObservable<RightObservableType>>? _rightObservable;
   private readonly Action<LeftType, LeftObservableType, RightType> _onLeftChanged;
   private readonly Action<RightType, LeftType> _onRightChanged;
   private readonly IScheduler? _scheduleRightUpdates;
   private readonly IScheduler? _scheduleLeftUpdates;

   /// <summary>
   /// These three flags block echoes. Both observables' Where filters drop every notification while
   /// any of them is set.
   /// </summary>
   private bool _isLeftChanging;
   private bool _isRightChanging;
   private bool _isInitializing;

   private readonly LeftType _left;
   private readonly RightType _right;

   private IDisposable? _leftSubscription;
   private IDisposable? _rightSubscription;

   /// <summary>
   /// Worked out once for each closed generic type and used only in error logs.
   /// </summary>
   private static readonly string BindingTypeName = typeof(SimpleBinding<LeftType, LeftObservableType, RightType, RightObservableType>).ToString();

   public SimpleBinding(
       Func<LeftType, IObservable<LeftObservableType>>? leftObservable,
       Func<RightType, IObservable<RightObservableType>>? rightObservable,
       Action<LeftType, LeftObservableType, RightType> onLeftChanged,
       Action<RightType, LeftType> onRightChanged,
       LeftType left,
       RightType right,
       IScheduler? scheduleLeftUpdates = default,
       IScheduler? scheduleRightUpdates = default,
       string tag = "")
   {
      _leftObservable = leftObservable;
      _rightObservable = rightObservable;
      _onLeftChanged = onLeftChanged;
      _onRightChanged = onRightChanged;
      _left = left;
      _right = right;
      _scheduleLeftUpdates = scheduleLeftUpdates;
      _scheduleRightUpdates = scheduleRightUpdates;

      Tag = tag;

      // Subscribing while this flag is set filters out any value emitted synchronously during
      // Subscribe, such as a replayed current value.
      _isInitializing = true;

      _leftSubscription = SubscribeLeft();
      _rightSubscription = SubscribeRight();

      _isInitializing = false;
   }

   public void Dispose()
   {
      _leftSubscription?.Dispose();
      _rightSubscription?.Dispose();
   }

   public string Tag { get; }

   /// <summary>
   /// ObjectBinder calls this around initialization. The returned disposable restores the
   /// subscriptions and clears the flag.
   /// </summary>
   public IDisposable SuspendSubscriptions()
   {
      _leftSubscription?.Dispose();
      _rightSubscription?.Dispose();

      _isInitializing = true;

      return Disposable.Create(() =>
      {
         // The flag is still set while resubscribing and is cleared only after both subscriptions
         // exist.
         _leftSubscription = SubscribeLeft();
         _rightSubscription = SubscribeRight();

         _isInitializing = false;
      });
   }

   public void ExecuteLeftChanged()
   {
      if (_left is null || _right is null)
      {
         return;
      }

      _isLeftChanging = true;
      try
      {
         // No observed value is available here, so default is passed in its place.
         _onLeftChanged?.Invoke(_left, default!, _right);
      }
      finally
      {
         _isLeftChanging = false;
      }
   }

   public void ExecuteRightChanged()
   {
      if (_left is null || _right is null)
      {
         return;
      }

      _isRightChanging = true;
      try
      {
         _onRightChanged?.Invoke(_right, _left);
      }
      finally
      {
         _isRightChanging = false;
      }
   }

   private IDisposable? SubscribeLeft()
   {
      if (_left is null || _leftObservable is null)
      {
         return null;
      }

      // The filter runs before ObserveOn, so the flags are checked when the value is produced,
      // while the callback may run later on the scheduler.
      IObservable<LeftObservableType> observable = _leftObservable(_left)
          .Where(_ => !_isLeftChanging && !_isRightChanging && !_isInitializing);

      if (_scheduleLeftUpdates is not null)
      {
         observable = observable.ObserveOn(_scheduleLeftUpdates);
      }

      return observable.Subscribe(value =>
      {
         if (_right is null)
         {
            return;
         }

         // While this is set, any synchronous notification raised by the callback's writes to the
         // right object is filtered out.
         _isLeftChanging = true;
         try
         {
            _onLeftChanged(_left, value, _right);
         }
         catch (Exception ex)
         {
            // A failing left-to-right callback is logged and its exception is not rethrown, so the
            // subscription keeps receiving values.
            Log.Error("[{0}] {1} failed a left to right update: {2}",
                BindingTypeName,
                Tag,
                ex);
         }
         finally
         {
            _isLeftChanging = false;
         }
      });
   }

   private IDisposable? SubscribeRight()
   {
      if (_right is null || _rightObservable is null)
      {
         return null;
      }

      IObservable<RightObservableType> observable = _rightObservable(_right)
          .Where(_ => !_isLeftChanging && !_isRightChanging && !_isInitializing);

      if (_scheduleRightUpdates is not null)
      {
         observable = observable.ObserveOn(_scheduleRightUpdates);
      }

      // The emitted value is ignored; onRightChanged reads the right object directly.
      return observable.Subscribe(_ =>
      {
         if (_left is null)
         {
            return;
         }

         _isRightChanging = true;
         try
         {
            _onRightChanged(_right, _left);
         }
         catch (Exception ex)
         {
            Log.Error("[{0}] {1} failed a right to left update: {2}",
                BindingTypeName,
                Tag,
                ex);
            // Unlike the left handler, this rethrows after logging, so the exception leaves the
            // OnNext call; the finally block still clears the flag.
            throw;
         }
         finally
         {
            _isRightChanging = false;
         }
      });
   }
}
