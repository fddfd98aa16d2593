using Pro.Common.Logging;
using Pro.Common.Nullability;
using Pro.Common.SourceGenerator.Attributes;
using Pro.Common.Time;
using Pro.Common.Time.Timer;
using Pro.Common.Utility;
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using System.Reactive.Subjects;

namespace Pro.Common.ProcessSupervision;

/// <summary>
/// Manages a single process, starting it if it was not found to be running and observing it until it terminates.
/// </summary>
[Disposable(nameof(_state), nameof(_checkProcessRunningTimer))]
public partial class ProcessSupervisor : IProcessSupervisor
{
   /// <summary>
   /// Null while nothing is supervised; every read and write goes through _processLock because the
   /// timer callback runs alongside Start and OnDispose.
   /// </summary>
   private Process? _process;

   private readonly string _processName;
   private readonly string _filePath;
   private readonly string _workingDirectory;
   private readonly IPeriodicTimer _checkProcessRunningTimer;
   private readonly ILogger _logger;

   public IObservable<ProcessState> WhenStateChanges => _state;
   private readonly ReplaySubject<ProcessState> _state = new(1);
   private readonly Lock _processLock = new();

   // Gives a stray instance time to release its IPC names before Start restarts the target.
   private static readonly TimeSpan StrayTerminationTimeout = TimeSpan.FromSeconds(5);

   public ProcessSupervisor(ILogger logger, string processName, string filePath, ITimerFactory timerFactory, IFileSystem fileSystem, string? workingDirectory = null)
   {
      _logger = logger;
      _processName = processName;
      _filePath = filePath;

      logger.Info("Monitoring Process \"{0}\" at \"{1}\" with initial working directory \"{2}\"", _processName, _filePath, workingDirectory ?? "NULL");

      // Fails fast so a bad path surfaces at construction rather than on every restart attempt.
      if (!fileSystem.File.Exists(_filePath))
      {
         throw new FileNotFoundException($"No file exists at path \"{filePath}\" with name \"{processName}\" to monitor");
      }

      // An empty or missing working directory falls back to the temp path, so the start never
      // fails on a stale directory setting.
      _workingDirectory = string.IsNullOrEmpty(workingDirectory) || !fileSystem.Directory.Exists(workingDirectory)
         ? fileSystem.Path.GetTempPath()
         : workingDirectory;

      logger.Info("Using working directory \"{0}\"", _workingDirectory);

      // The timer is created stopped; it is started only once a process handle is held, so the 500
      // ms poll never runs against a null handle.
      _checkProcessRunningTimer = timerFactory.CreatePeriodic(
         period: TimeSlice.FromMilliseconds(500),
         callback: OnCheckProcessRunning);
   }

   public void Start()
   {
      // Only the current session counts, so copies in other users' sessions are never adopted or
      // killed.
      var processes = ProcessHelper.GetProcessesInCurrentSessionByName(_processName);

      switch (processes.Length)
      {
         case 0:
            _state.OnNext(ProcessState.NotRunning);
            StartProcess();
            break;
         // Adopts the existing instance instead of starting a second one; it is not restarted.
         case 1:
            using (_processLock.EnterScope())
            {
               _process = processes[0];
            }
            _checkProcessRunningTimer.Start();
            _state.OnNext(ProcessState.Running);
            break;
         default:
            _logger.Warning(
                            "{0} found {1} instances of \"{2}\" in this session and can supervise only one. Terminating them and starting a supervised instance.",
                            nameof(ProcessSupervisor),
                            processes.Length,
                            _processName);

            // Stays true only if every instance was confirmed gone, so one survivor blocks the
            // restart.
            var allStrayInstancesTerminated = true;

            foreach (var process in processes)
            {
               // Uses &= rather than stopping early so every instance still gets a kill attempt
               // and its handle is disposed.
               allStrayInstancesTerminated &= TerminateStrayProcess(process);
            }

            if (allStrayInstancesTerminated)
            {
               _state.OnNext(ProcessState.NotRunning);
               StartProcess();
            }
            else
            {
               // Starting a supervised instance now would only add a process that crashes right away,
               // because the surviving stray still owns the IPC names it needs to create.
               _logger.Warning(
                               "{0} is leaving \"{1}\" unsupervised: a stray instance survived termination and still holds its IPC names.",
                               nameof(ProcessSupervisor),
                               _processName);
            }
            break;
      }
   }

   /// <summary>
   /// Kills a stray process instance and waits for it to terminate within a timeout.
   /// </summary>
   /// <returns><see langword="true"/> if the process is gone (or already exited), <see langword="false"/> if it survived.</returns>
   private bool TerminateStrayProcess(Process process)
   {
      try
      {
         process.Kill();
         // Kill only requests termination; the wait confirms the process is gone within the
         // five-second limit before a restart.
         return process.WaitForExit(StrayTerminationTimeout);
      }
      catch (InvalidOperationException)
      {
         // Exited on its own between enumeration and kill.
         return true;
      }
      catch (System.ComponentModel.Win32Exception ex)
      {
         // e.g. access denied or an already disposed handle
         _logger.Warning("Could not terminate stray \"{0}\" instance: {1}", _processName, ex.Message);
         return false;
      }
      finally
      {
         // These handles come from enumeration and are never kept, so each is released here
         // whatever the outcome.
         process.Dispose();
      }
   }

   private void OnCheckProcessRunning()
   {
      using (_processLock.EnterScope())
      {
         // A live process leaves the lock early; the poll continues on the next tick.
         if (_process == null || !HasSupervisedProcessExited(_process))
         {
            return;
         }

         // Stopped under the lock before the handle is cleared, so a later tick does not see the
         // exited process again.
         _checkProcessRunningTimer.Stop();
         _process.Dispose();
         _process = null;
      }

      // Called outside the lock because StartProcess takes the same lock itself.
      OnProcessExited();
   }

   private bool HasSupervisedProcessExited(Process process)
   {
      try
      {
         return process.HasExited;
      }
      catch (System.ComponentModel.Win32Exception ex)
      {
         // Treat an unreadable state as exited so the dead handle is disposed and a new instance starts.
         _logger.Warning("Cannot read the exit state of supervised process \"{0}\": {1}", _processName, ex.Message);
         return true;
      }
   }

   private void OnProcessExited()
   {
      _state.OnNext(ProcessState.NotRunning);
      StartProcess();
   }

   [MemberNotNull(nameof(_process))]
   private void StartProcess()
   {
      using (_processLock.EnterScope())
      {
         // UseShellExecute starts the file through the shell; Process.Start can then return null,
         // which the next line turns into an exception.
         _process = Process.Start(new ProcessStartInfo
         {
            FileName = _filePath,
            UseShellExecute = true,
            WorkingDirectory = _workingDirectory
         });

         _process.ThrowWhenNull(nameof(_process));
      }

      // The state is published before the timer starts, so subscribers see Running before any exit
      // can publish NotRunning.
      _state.OnNext(ProcessState.Running);
      _checkProcessRunningTimer.Start();
   }

   private partial void OnDispose()
   {
      // Stops polling first so no tick restarts the process while the handle is being released.
      _checkProcessRunningTimer.Stop();

      using (_processLock.EnterScope())
      {
         _process?.Dispose();
         _process = null;
      }
   }
}
