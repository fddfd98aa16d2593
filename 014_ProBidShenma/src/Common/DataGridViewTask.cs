using System;
using System.Collections.Generic;
using System.Threading;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.Common;

namespace Pro.BidShenma.Common
{
    /// <summary>
    /// One load of a grid's rows as the price-backup list reads it.
    /// </summary>
    public interface DBModel
    {
        /// <summary>The tag of this load.</summary>
        string Tag { get; }
        /// <summary>The tag of the newest load; this load is stale once the two differ.</summary>
        string DbModelTag { get; }
        DBKey indexKey { get; }
        ICommand Command { get; }
    }

    /// <summary>
    /// One load of a grid's rows as the rule-backup list reads it.
    /// </summary>
    public interface RuleBackupDataGridViewTaskModel
    {
        string Tag { get; }
        string CurrentTag { get; }
        DBKey Key { get; }
        ICommand Command { get; }
    }

    /// <summary>
    /// One load of a grid's rows as the tag-backup list reads it; GetBindingModel() is its loader, whose Tag
    /// is the newest load's.
    /// </summary>
    public interface BindingModel
    {
        string Tag { get; }
        BindingModel GetBindingModel();
        DBKey GetKey();
        ICommand GetSelectCommand();
    }

    /// <summary>
    /// Loads a grid's rows in the background: each AddTask makes the earlier loads stale and hands the new
    /// one to DataReaderThread on a thread of its own.
    /// </summary>
    public class DataGridViewTask<T> : BindingModel
    {
        private string tag = MyTools.NewGuid();

        /// <summary>
        /// Reads one load; gets the load (a DBModel, RuleBackupDataGridViewTaskModel and BindingModel).
        /// </summary>
        public Action<object> DataReaderThread;

        public string Tag { get { return tag; } }

        public BindingModel GetBindingModel() { return this; }
        public DBKey GetKey() { return null; }
        public ICommand GetSelectCommand() { return null; }

        public void AddTask(DBKey key, ICommand command, List<string> columns)
        {
            tag = MyTools.NewGuid();
            TaskItem item = new TaskItem(this, tag, key, command, columns);
            Action<object> reader = DataReaderThread;
            if (reader == null) return;
            Thread thread = new Thread(o =>
            {
                try { reader(o); }
                catch (Exception ex) { BidShenmaLog.Common.Print.Error("DataGridViewTask", ex); }
            });
            thread.IsBackground = true;
            thread.Start(item);
        }

        /// <summary>
        /// Makes every queued or running load stale.
        /// </summary>
        public void ClearTask()
        {
            tag = MyTools.NewGuid();
        }

        private sealed class TaskItem : DBModel, RuleBackupDataGridViewTaskModel, BindingModel
        {
            private readonly DataGridViewTask<T> owner;

            public TaskItem(DataGridViewTask<T> owner, string tag, DBKey key, ICommand command, List<string> columns)
            {
                this.owner = owner;
                Tag = tag;
                Key = key;
                Command = command;
                Columns = columns;
            }

            public string Tag { get; }
            public DBKey Key { get; }
            public ICommand Command { get; }
            public List<string> Columns { get; }

            public string DbModelTag => owner.Tag;
            public string CurrentTag => owner.Tag;
            public DBKey indexKey => Key;

            public BindingModel GetBindingModel() { return owner; }
            public DBKey GetKey() { return Key; }
            public ICommand GetSelectCommand() { return Command; }
        }
    }
}
