using System.Runtime.ExceptionServices;
using View = System.Windows.FrameworkElement;
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;

#nullable disable
namespace Pro.Common.Dispatcher
{
  public static class UiSchedulerExtensions
  {
    /// <summary>
    /// Rethrows the exception via the dispatcher thread of the specified
    /// <paramref name="scheduler"/>. This is useful when you catch an
    /// exception on a worker thread but want to make sure that it causes a hard
    /// crash.
    /// </summary>
    /// <param name="scheduler">The scheduler that should run the throw method.</param>
    /// <param name="exception">The exception that should be rethrown in the dispatcher thread.</param>
    public static void Crash(this IUiScheduler scheduler, Exception exception)
    {
      // Capturing keeps the original stack trace, so the crash shown on the interface thread still
      // points at where the worker failed.
      ExceptionDispatchInfo exceptionDispatchInfo = ExceptionDispatchInfo.Capture(exception);
      // The throw runs later on the scheduler's thread rather than here, so this method returns
      // normally on the calling thread.
      scheduler.Scheduler.Schedule(new Action(exceptionDispatchInfo.Throw));
    }
  }
}
