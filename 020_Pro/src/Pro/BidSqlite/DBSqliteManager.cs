using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using ConnectionLocking;
using Data.Sessions;
using Pro.BidSqlite.DBLog;
using Query;
using TaskDispatch;
using Tasks;
using WriteLocking;

namespace Pro.BidSqlite
{
    /// <summary>
    /// Base of the bidding parts' data-access classes. Reads run on the caller's connection under
    /// the read lock of its database file. Writes run as one batch under the file's write lock,
    /// inside the transaction begun by DBSqliteConnection on that file, or else in a transaction of
    /// their own, so a batch is written whole or not at all.
    /// </summary>
    public class DBSqliteManager
    {
        /// <summary>
        /// Sessions by database file (DataSource); a session in a transaction holds back the queued
        /// batches of its file.
        /// </summary>
        internal static Dictionary<string, SqliteSession> SessionsByFile = new Dictionary<string, SqliteSession>();

        private static readonly object syncRoot = new object();

        private static WorkDispatcher dispatcher;

        /// <summary>
        /// Owner name of the write locks; the registry releases a lock only for the name it was
        /// made with, so every batch uses this one.
        /// </summary>
        private const string WriteLockName = "DBSqliteManager";

        private const int WriteLockTimeout = 30 * 1000;

        /// <summary>
        /// Prefix of the named parameters in the SQL text; the parameters themselves carry the bare
        /// column name.
        /// </summary>
        protected string ParameterConnector
        {
            get { return "@"; }
        }

        internal static SqliteSession FindSession(DbConnection connection)
        {
            if (connection == null) return null;
            lock (syncRoot)
            {
                SqliteSession session;
                return SessionsByFile.TryGetValue(connection.DataSource, out session) ? session : null;
            }
        }

        /// <summary>
        /// The file's session; one in a transaction is kept, any other is replaced by a session on
        /// this connection.
        /// </summary>
        internal static SqliteSession OpenSession(DbConnection connection)
        {
            lock (syncRoot)
            {
                SqliteSession session;
                if (!SessionsByFile.TryGetValue(connection.DataSource, out session) || session == null || !session.InTransaction())
                {
                    session = new SqliteSession(connection);
                    SessionsByFile[connection.DataSource] = session;
                }
                return session;
            }
        }

        private static void Open(DbConnection connection)
        {
            if (connection.State != ConnectionState.Open) connection.Open();
        }

        #region 读取

        public object ExecuteScalar(DbConnection connection, ICommand command)
        {
            Open(connection);
            ReadLockRegistry.EnterReadLock(connection);
            try
            {
                return new SqliteSession(connection).ExecuteScalar(command);
            }
            finally
            {
                ReadLockRegistry.ExitReadLock(connection);
            }
        }

        public DataTable ExecuteDataTable(DbConnection connection, ICommand command)
        {
            Open(connection);
            ReadLockRegistry.EnterReadLock(connection);
            try
            {
                return new SqliteSession(connection).FillDataTable(command);
            }
            finally
            {
                ReadLockRegistry.ExitReadLock(connection);
            }
        }

        public void GetDataReader(DbConnection connection, ICommand command, DBDataReaderCallBack callback)
        {
            Open(connection);
            ReadLockRegistry.EnterReadLock(connection);
            try
            {
                new SqliteSession(connection).ExecuteReader(command, callback);
            }
            finally
            {
                ReadLockRegistry.ExitReadLock(connection);
            }
        }

        /// <summary>
        /// Fills the list from the reader; a data-access class overrides it for its model.
        /// </summary>
        public virtual void ProcessData(DbDataReader reader, System.Collections.IList list)
        {
        }

        #endregion

        #region 命令自带连接

        /// <summary>
        /// Runs the command on its own Connection; the number of rows it changed, or -1 when it
        /// failed.
        /// </summary>
        public int ExecuteNonQuery(ICommand command)
        {
            DbConnection connection = command.Connection;
            if (!SynchroExec(connection, command)) return -1;
            object changes = ExecuteScalar(connection, new ICommand { Connection = connection, SqlText = "SELECT changes()" });
            return changes == null ? 0 : Convert.ToInt32(changes);
        }

        public object ExecuteScalar(ICommand command)
        {
            return ExecuteScalar(command.Connection, command);
        }

        public void GetSQLiteDataReader(ICommand command, IDbDataReaderCallBack callback)
        {
            GetDataReader(command.Connection, command, reader => callback(reader));
        }

        /// <param name="key">Name of the database the command's connection belongs to; only logged.</param>
        public void GetSQLiteDataReader(string key, ICommand command, IDbDataReaderCallBack callback)
        {
            if (command.Connection == null) DBSqliteLog.DBSqlite.Print.Error("GetSQLiteDataReader: no connection for " + key);
            GetSQLiteDataReader(command, callback);
        }

        public DataSet GetDataSet(ICommand command)
        {
            DataSet dataSet = new DataSet();
            DataTable table = ExecuteDataTable(command.Connection, command);
            if (table != null) dataSet.Tables.Add(table);
            return dataSet;
        }

        #endregion

        #region 写入

        public bool SynchroExec(DbConnection connection, ICommand command, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            return SynchroExec(connection, new List<ICommand> { command }, callback, cancle);
        }

        public bool SynchroExec(DbConnection connection, List<ICommand> commands, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                return Execute(NewBatch(connection, commands, callback, cancle)) == EQueryState.Sucessed;
            }
            catch (Exception ex)
            {
                DBSqliteLog.DBSqlite.Print.Error("SynchroExec", ex);
                return false;
            }
        }

        public void AsynchroExec(DbConnection connection, ICommand command, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            AsynchroExec(connection, new List<ICommand> { command }, callback, cancle);
        }

        /// <summary>
        /// Queues the batch; it runs on the dispatcher's thread in arrival order, after any
        /// transaction open on its file has ended.
        /// </summary>
        public void AsynchroExec(DbConnection connection, List<ICommand> commands, DBNonQueryCallBack callback = null, MDBTaskCancle cancle = null)
        {
            try
            {
                SqliteCommandBatch batch = NewBatch(connection, commands, callback, cancle);
                WorkItem item = new WorkItem(RunBatches, new List<SqliteCommandBatch> { batch }, connection.DataSource);
                lock (syncRoot)
                {
                    if (dispatcher == null) dispatcher = new WorkDispatcher();
                }
                dispatcher.Dispatch(item);
            }
            catch (Exception ex)
            {
                DBSqliteLog.DBSqlite.Print.Error("AsynchroExec", ex);
                if (callback != null) callback(new DBNonQueryEvent { State = EQueryState.Failed, AllCount = commands == null ? 0 : commands.Count });
            }
        }

        private static SqliteCommandBatch NewBatch(DbConnection connection, List<ICommand> commands, DBNonQueryCallBack callback, MDBTaskCancle cancle)
        {
            SqliteCommandBatch batch = new SqliteCommandBatch(connection, commands);
            batch.NonQueryCallback = callback;
            if (cancle != null) batch.Cancellation = cancle;
            return batch;
        }

        private static void RunBatches(List<SqliteCommandBatch> batches)
        {
            foreach (SqliteCommandBatch batch in batches)
            {
                Execute(batch);
            }
        }

        private static EQueryState Execute(SqliteCommandBatch batch)
        {
            DbConnection connection = batch.Connection;
            Open(connection);
            LockResult lockResult = WriteLockRegistry.TryAcquireWriteLock(connection, WriteLockName, WriteLockTimeout);
            if (lockResult == LockResult.ENTER_FAIL)
            {
                batch.State = EQueryState.AcquireErro;
                return batch.State;
            }
            try
            {
                SqliteSession session = OpenSession(connection);
                bool ownTransaction = !session.InTransaction();
                if (ownTransaction) session.BeginTransaction();
                batch.State = session.ExecuteQuery(batch, connection);
                if (ownTransaction)
                {
                    if (batch.State == EQueryState.Sucessed) session.Commit();
                    else session.Rollback();
                }
                return batch.State;
            }
            finally
            {
                // A lock this thread already held (ENTER_IMMEDIATELY) is left to its outer holder.
                if (lockResult == LockResult.ENTER_WAITED) WriteLockRegistry.ReleaseWriteLock(connection, WriteLockName);
            }
        }

        #endregion
    }
}
