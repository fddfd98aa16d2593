using System;
using System.Collections.Generic;
using System.Threading;
using Pro.Bidding.SQLite;

namespace Pro.Bidding.Common
{
    /// <summary>
    /// A long job of the bidding clients (an edit, a sync, a report download): its handler runs on
    /// a background thread, reports progress, watches IsCancel and ends with Complate. A progress
    /// window follows it through Reported and Complated.
    /// </summary>
    public class TaskCommand
    {
        public delegate void CommandFunEventHandler(TaskCommand sender, params object[] Params);

        private readonly CommandFunEventHandler handler;

        internal TaskCommand(string id, string name, string description, CommandFunEventHandler handler, bool isOperLog, bool isSystem)
        {
            Id = id;
            Name = name;
            Description = description;
            IsOperLog = isOperLog;
            IsSystem = isSystem;
            this.handler = handler;
        }

        public string Id { get; private set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The job is one of the user's operations, to be kept in the operation log.
        /// </summary>
        public bool IsOperLog { get; private set; }

        /// <summary>
        /// The program started the job itself, not the user.
        /// </summary>
        public bool IsSystem { get; private set; }

        /// <summary>
        /// Closing the job's progress window cancels the job.
        /// </summary>
        public bool IsCancelWhenClose { get; set; }

        /// <summary>
        /// Excute runs the handler on the calling thread and returns when it is done.
        /// </summary>
        public bool IsSyncronExcute { get; set; }

        /// <summary>
        /// Set to ask the handler to stop; it checks the flag between its steps.
        /// </summary>
        public bool IsCancel { get; set; }

        public bool IsComplate { get; private set; }

        public double CurrentValue { get; private set; }

        public double TotalValue { get; private set; }

        public string ReportText { get; private set; }

        /// <summary>
        /// True, false or null (cancelled), as the handler ended the job.
        /// </summary>
        public object Result { get; private set; }

        public object Data { get; private set; }

        public string Message { get; private set; }

        public event Action<TaskCommand> Reported;

        public event Action<TaskCommand> Complated;

        /// <summary>
        /// Starts the handler with the arguments on a background thread and returns at once.
        /// </summary>
        public void Excute(params object[] args)
        {
            ThreadStart run = () =>
            {
                try
                {
                    handler(this, args);
                }
                catch (Exception ex)
                {
                    BiddingLog.Common.Print.Error(Name, ex);
                    if (!IsComplate) Complate(false, null, ex.Message);
                }
            };
            if (IsSyncronExcute)
            {
                run();
                return;
            }
            Thread thread = new Thread(run);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Report(double done, double total, string text = null, object data = null)
        {
            CurrentValue = done;
            TotalValue = total;
            ReportText = text;
            Reported?.Invoke(this);
        }

        public void Complate(object result = null, object data = null, string message = null)
        {
            Result = result;
            Data = data;
            Message = message;
            IsComplate = true;
            CmdManager.Remove(this);
            Complated?.Invoke(this);
        }

        public void Cancel()
        {
            IsCancel = true;
        }
    }

    /// <summary>
    /// Makes the jobs and keeps the running ones: a database key has at most one job at a time.
    /// </summary>
    public static class CmdManager
    {
        private static readonly Dictionary<string, TaskCommand> running = new Dictionary<string, TaskCommand>();

        /// <summary>
        /// A new job, null while a job of the same id runs. _isCancelWhenClose: closing its progress
        /// window cancels it; _isSyncronExcute: Excute runs the handler on the caller's thread.
        /// </summary>
        public static TaskCommand CreateTaskCommand(string id, string name, string description, TaskCommand.CommandFunEventHandler handler, bool isOperLog = false, bool isSystem = false, bool _isCancelWhenClose = false, bool _isSyncronExcute = false)
        {
            if (handler == null) return null;
            lock (running)
            {
                if (running.ContainsKey(id)) return null;
                TaskCommand command = new TaskCommand(id, name, description, handler, isOperLog, isSystem)
                {
                    IsCancelWhenClose = _isCancelWhenClose,
                    IsSyncronExcute = _isSyncronExcute
                };
                running[id] = command;
                return command;
            }
        }

        /// <summary>
        /// A job on the key's database; null while another job of that database runs.
        /// </summary>
        public static TaskCommand CreateTaskCommand(DBKey key, string name, TaskCommand.CommandFunEventHandler handler)
        {
            return CreateTaskCommand(key.ToString(), name, name, handler, true);
        }

        internal static void Remove(TaskCommand command)
        {
            lock (running)
            {
                TaskCommand current;
                if (running.TryGetValue(command.Id, out current) && current == command) running.Remove(command.Id);
            }
        }
    }
}
