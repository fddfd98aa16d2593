using System;
using System.Collections.Generic;
using System.Threading;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.Common;

namespace Pro.BidQH360.Common
{
    /// <summary>
    /// One load of a grid's rows: the query to read and the loader it belongs to. A load is stale
    /// once its Tag differs from its owner's, that is, once a newer load was queued.
    /// </summary>
    public interface IAsyncBinding
    {
        string Tag { get; }
        IAsyncBinding getAsyncModel();
        DBKey GetKey();
        ICommand GetCommand();
    }

    public class EReaderBidKeyValueModel : IAsyncBinding
    {
        private readonly IAsyncBinding owner;
        private readonly DBKey key;
        private readonly ICommand command;

        public EReaderBidKeyValueModel(IAsyncBinding owner, string tag, DBKey key, ICommand command, List<string> columns)
        {
            this.owner = owner;
            this.Tag = tag;
            this.key = key;
            this.command = command;
            this.Columns = columns;
        }

        public string Tag { get; private set; }
        public List<string> Columns { get; private set; }

        public IAsyncBinding getAsyncModel() { return owner; }
        public IAsyncBinding GetOwner() { return owner; }
        public IAsyncBinding GetReaderBidKeyValueConfig() { return owner; }
        public DBKey GetKey() { return key; }
        public DBKey GetDbKey() { return key; }
        public ICommand GetCommand() { return command; }
        public ICommand GetSqlCommand() { return command; }
    }

    public static class DataGridTask
    {
        public class TaskItem : EReaderBidKeyValueModel
        {
            public TaskItem(IAsyncBinding owner, string tag, DBKey key, ICommand command, List<string> columns)
                : base(owner, tag, key, command, columns)
            {
            }
        }
    }

    /// <summary>
    /// Loads a grid's rows in the background: each AddTask makes the earlier loads stale and hands
    /// the new one (a DataGridTask.TaskItem) to DataReaderThread on a thread of its own.
    /// </summary>
    public class DataGridViewTask<T> : IAsyncBinding
    {
        private string tag = MyTools.NewGuid();

        /// <summary>
        /// Reads one load; gets the DataGridTask.TaskItem.
        /// </summary>
        public Action<object> DataReaderThread;

        public string Tag { get { return tag; } }

        public IAsyncBinding getAsyncModel() { return this; }
        public DBKey GetKey() { return null; }
        public ICommand GetCommand() { return null; }

        public void AddTask(DBKey key, ICommand command, List<string> columns)
        {
            tag = MyTools.NewGuid();
            DataGridTask.TaskItem item = new DataGridTask.TaskItem(this, tag, key, command, columns);
            Action<object> reader = DataReaderThread;
            if (reader == null) return;
            Thread thread = new Thread(o =>
            {
                try { reader(o); }
                catch (Exception ex) { BidQH360Log.Common.Print.Error("DataGridViewTask", ex); }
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
    }
}
