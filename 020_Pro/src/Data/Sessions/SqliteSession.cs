/*
 * Wraps one database connection for a session and routes each command through an executor, turning
 * any exception into a logged error plus a fallback result (Failed, null or false) instead of
 * letting it reach the caller. The transaction members share the Transaction field and the
 * inTransaction flag, so BeginTransaction must run before Commit or Rollback. The read methods all
 * run against the connection given to the constructor, while ExecuteQuery uses the connection
 * passed in.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using IMHbNLJ4QR1sjNQZfe;

using DBSqlite = Pro.BidSqlite.DBLog.DBSqliteLog.DBSqlite;
namespace Data.Sessions
{
    internal class SqliteSession
    {
        internal Execution.ICommandExecutor Executor;

        protected DbConnection Connection;
        protected DbTransaction Transaction;

        private string sessionId;
        public string SessionId() { return sessionId; }
        public void SetSessionId(string value) { sessionId = value; }

        private bool inTransaction;

        internal SqliteSession(DbConnection connection)
        {
            Startup.Bootstrap.Initialize();
            this.Executor = new SqliteData.SqliteCommandExecutor();
            this.Connection = null;
            this.inTransaction = false;
            Connection = connection;

            // The session id is a new GUID string with every occurrence of the looked-up text
            // removed.
            this.SetSessionId(System.Guid.NewGuid().ToString().Replace(Messages.ygfESYh38R(0), ""));
        }

        internal bool InTransaction() { return inTransaction; }
        protected DbTransaction GetTransaction() { return Transaction; }

        /// <summary>
        /// The flag is set in finally, so it becomes true even if BeginTransaction throws; that
        /// exception still propagates, so true is returned only on success.
        /// </summary>
        internal virtual bool BeginTransaction()
        {
            try
            {
                Transaction = Connection.BeginTransaction();
            }
            finally
            {
                inTransaction = true;
            }

            return true;
        }

        internal virtual bool Commit()
        {
            try
            {
                // Transaction is assigned only by BeginTransaction; without it this call fails and
                // the exception propagates, though the flag is still cleared.
                Transaction.Commit();
            }
            finally
            {
                inTransaction = false;
            }

            return true;
        }

        internal virtual bool Rollback()
        {
            try
            {
                // Like Commit, the flag is cleared whether or not the rollback succeeds.
                Transaction.Rollback();
            }
            finally
            {
                inTransaction = false;
            }

            return true;
        }

        internal Pro.BidSqlite.EQueryState ExecuteQuery(Query.SqliteCommandBatch batch, DbConnection connection)
        {
            try
            {
                // Any exception from the executor is logged and mapped to EQueryState.Failed
                // rather than rethrown.
                return Executor.Run(batch, connection);
            }
            catch (Exception ex)
            {
                DBSqlite.Print.Error(Messages.ygfESYh38R(4296), ex);
                return Pro.BidSqlite.EQueryState.Failed;
            }
        }

        /// <summary>
        /// 执行SQL语句
        /// </summary>
        /// <param name="command">SQL命令</param>
        /// <returns>返回执行结果</returns>
        public object ExecuteScalar(Pro.BidSqlite.ICommand command)
        {
            // Null is returned both on failure and when the query itself yields null, so callers
            // cannot tell the two apart from the result.
            object sr = null;

            try
            {
                sr = Executor.ExecuteScalar(Connection, command);
            }
            catch (Exception exp)
            {
                DBSqlite.Print.Error(command.SqlText, exp);
                sr = null;
            }

            return sr;
        }

        /// <summary>
        /// 执行SQL语句，并通过回调读取数据
        /// </summary>
        /// <param name="command">SQL命令</param>
        /// <param name="callback">读取数据的回调</param>
        public void ExecuteReader(Pro.BidSqlite.ICommand command, Pro.BidSqlite.DBDataReaderCallBack callback)
        {
            try
            {
                // OpenReader already logs and returns null on failure, so the callback is skipped
                // then; the reader is disposed when the callback returns, so the callback must not
                // keep it. Exceptions thrown inside the callback are caught and logged with the
                // command's SQL.
                using (DbDataReader reader = OpenReader(command))
                {
                    if (reader != null)
                        callback(reader);
                }
            }
            catch (Exception exp)
            {
                DBSqlite.Print.Error(command.SqlText, exp);
            }
        }

        private DbDataReader OpenReader(Pro.BidSqlite.ICommand command)
        {
            try
            {
                return Executor.ExecuteReader(Connection, command);
            }
            catch (Exception exp)
            {
                DBSqlite.Print.Error(command.SqlText, exp);
                return null;
            }
        }

        public DataTable FillDataTable(Pro.BidSqlite.ICommand command)
        {
            try
            {
                // Returns null on failure after logging the SQL text.
                return Executor.ExecuteTable(Connection, command);
            }
            catch (Exception exp)
            {
                DBSqlite.Print.Error(command.SqlText, exp);
                return null;
            }
        }

        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public bool CloseConnection()
        {
            try
            {
                bool sr = false;

                // An already closed connection is not closed again and still yields true.
                if (Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }

                // True is reported only if the connection actually ends up Closed.
                if (Connection.State == ConnectionState.Closed)
                {
                    sr = true;
                }

                return sr;
            }
            catch (Exception exp)
            {
                DBSqlite.Print.Error(exp);
                return false;
            }
        }

    }
}
