/*
 * Runs SQL for an execution layer against System.Data.SQLite connections. PrepareConnection opens
 * the connection and, inside one transaction, runs one statement per table name read from the
 * connection's schema. Run executes a batch of commands in order on a single reused SQLiteCommand,
 * reporting progress through the batch callback and checking the batch's cancellation flag before
 * each command. ExecuteReader, ExecuteScalar and ExecuteTable each run one command and return null
 * when the connection is not open. Errors leave every public method as SQLiteException, with the
 * original exception as inner exception where one was caught.
 */
using IMHbNLJ4QR1sjNQZfe;
namespace SqliteData
{
    /// <summary>
    /// Every DbConnection passed in is cast to SQLiteConnection, so a connection from another
    /// provider fails at the cast.
    /// </summary>
    internal class SqliteCommandExecutor : Execution.ICommandExecutor
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public void PrepareConnection(System.Data.Common.DbConnection connection)
        {
            // Open is called only when the connection is not already open; an open connection is
            // used as it is.
            if (connection != null && !(connection.State == System.Data.ConnectionState.Open))
            {
                connection.Open();
            }
            System.Data.SQLite.SQLiteConnection sqliteConnection = (System.Data.SQLite.SQLiteConnection)connection;
            // All the per-table statements share this transaction, so either they all take effect
            // at the commit or the rollback below undoes them together.
            System.Data.SQLite.SQLiteTransaction transaction = sqliteConnection.BeginTransaction();
            try
            {
                System.Data.DataTable schema = sqliteConnection.GetSchema(Messages.ygfESYh38R(4774));
                if (schema != null)
                {
                    System.Collections.Generic.List<string> tableNames = new System.Collections.Generic.List<string>();
                    // Only the cell value is lower-cased before the comparison, so a row matches
                    // only when the comparison key itself is lower-case.
                    foreach (System.Data.DataRow row in schema.Rows)
                        if (row[Messages.ygfESYh38R(4790)].ToString().ToLower().Equals(Messages.ygfESYh38R(4814))) tableNames.Add(row[Messages.ygfESYh38R(4828)].ToString());
                    // Removes at most the first name that matches case-insensitively; a second
                    // matching entry would stay in the list.
                    int index = tableNames.FindIndex(name => name.ToLower().Equals(Messages.ygfESYh38R(5962)));
                    if (index != -1) tableNames.RemoveAt(index);
                    using (System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand())
                    {
                        command.Connection = sqliteConnection;
                        if (sqliteConnection != null && sqliteConnection.State == System.Data.ConnectionState.Open)
                        {
                            foreach (string tableName in tableNames)
                            {
                                // The statement is the table name placed between two fixed
                                // fragments; for three remaining tables the same command object is
                                // executed three times with new text.
                                string sql = Messages.ygfESYh38R(4852) + tableName + Messages.ygfESYh38R(4882);
                                command.CommandText = sql;
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                    // The commit is reached only when GetSchema returned a table.
                    transaction.Commit();
                }
            }
            catch (System.Exception ex)
            {
                transaction.Rollback();
                // The rollback runs before the wrapping exception is thrown, and the caught
                // exception is kept as its inner exception.
                throw new System.Data.SQLite.SQLiteException(Messages.ygfESYh38R(4890) + ex.Message, ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public Pro.BidSqlite.EQueryState Run(Query.SqliteCommandBatch batch, System.Data.Common.DbConnection connection)
        {
            Pro.BidSqlite.EQueryState state = Pro.BidSqlite.EQueryState.None;

            // Counts commands that executed successfully; it also serves as the index of the
            // failing command when the error message is built in the catch block.
            int finished = 0;
            // One event object is reused for every callback, so a receiver that keeps the
            // reference sees its fields change as the batch goes on.
            Pro.BidSqlite.DBNonQueryEvent progress = new Pro.BidSqlite.DBNonQueryEvent();
            try
            {
                progress.State = Pro.BidSqlite.EQueryState.Proessing;
                progress.AllCount = batch.Commands.Count;
                System.Data.SQLite.SQLiteConnection sqliteConnection = (System.Data.SQLite.SQLiteConnection)connection;
                using (System.Data.SQLite.SQLiteCommand sqliteCommand = sqliteConnection.CreateCommand())
                {
                    sqliteCommand.Connection = sqliteConnection;
                    foreach (Pro.BidSqlite.ICommand command in batch.Commands)
                    {
                        // Cancellation is checked only between commands, so a command that has
                        // already started runs to completion, and a cancel after the last command
                        // still ends in Sucessed.
                        if (batch.Cancellation.IsCancle)
                        {
                            state = Pro.BidSqlite.EQueryState.Cancled;
                            progress.State = state;
                            if (batch.NonQueryCallback != null) batch.NonQueryCallback(progress);
                            // This throw exists only to reach the catch block, which returns
                            // Cancled without sending a Failed callback.
                            throw new System.Data.SQLite.SQLiteException(Messages.ygfESYh38R(4960));
                        }
                        else
                        {
                            sqliteCommand.CommandText = command.SqlText;
                            if (sqliteCommand.Parameters != null)
                            {
                                // Clearing is needed because the command object is reused, and
                                // parameters from the previous command would otherwise remain
                                // bound.
                                sqliteCommand.Parameters.Clear();
                            }
                            if (command.Parameters != null)
                            {
                                // The parameters must actually be a SQLiteParameter array; any
                                // other array type fails the cast and is reported as a batch
                                // failure.
                                sqliteCommand.Parameters.AddRange((System.Data.SQLite.SQLiteParameter[])command.Parameters);
                            }

                            // If the connection closes partway through, the batch stops here as
                            // Failed.
                            if (sqliteConnection != null && sqliteConnection.State == System.Data.ConnectionState.Open)
                            {
                                state = Pro.BidSqlite.EQueryState.Proessing;
                                sqliteCommand.ExecuteNonQuery();
                                finished += 1;
                                // For a batch of five, after the third success the callback sees
                                // FinishCount 3 with AllCount 5.
                                progress.FinishCount = finished;
                                progress.State = state;
                                if (batch.NonQueryCallback != null) batch.NonQueryCallback(progress);
                            }
                            else
                            {
                                state = Pro.BidSqlite.EQueryState.Failed;
                                throw new System.Data.SQLite.SQLiteException(Messages.ygfESYh38R(5010));
                            }
                        }
                    }
                }
                // Run starts no transaction of its own, so commands that ran before a failure stay
                // applied unless the caller wrapped the batch.
                return Pro.BidSqlite.EQueryState.Sucessed;
            }
            catch (System.Exception ex)
            {
                // On cancellation the state is returned instead of being thrown again.
                if (state == Pro.BidSqlite.EQueryState.Cancled)
                {
                    return state;
                }
                progress.State = Pro.BidSqlite.EQueryState.Failed;
                if (batch.NonQueryCallback != null) batch.NonQueryCallback(progress);

                // For example, if commands 0 and 1 succeeded, finished is 2 and the message
                // carries the SQL text of Commands[2].
                if (batch.Commands != null && batch.Commands.Count > finished) throw new System.Data.SQLite.SQLiteException(Messages.ygfESYh38R(5104) + batch.Commands[finished].SqlText, ex);
                // Used when Commands is null or the index from finished is out of range.
                throw new System.Data.SQLite.SQLiteException(Messages.ygfESYh38R(5152), ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public System.Data.Common.DbDataReader ExecuteReader(System.Data.Common.DbConnection connection, Pro.BidSqlite.ICommand command)
        {
            try
            {
                using (System.Data.SQLite.SQLiteCommand sqliteCommand = ((System.Data.SQLite.SQLiteConnection)connection).CreateCommand())
                {
                    sqliteCommand.CommandText = command.SqlText;
                    sqliteCommand.Connection = (System.Data.SQLite.SQLiteConnection)connection;
                    if (command.Parameters != null) sqliteCommand.Parameters.AddRange((System.Data.SQLite.SQLiteParameter[])command.Parameters);
                    // A connection that is not open yields null instead of an exception, so
                    // callers must check the result for null.
                    if (connection != null && connection.State == System.Data.ConnectionState.Open)
                    {
                        return sqliteCommand.ExecuteReader();
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The message is a fixed prefix followed by the failing SQL text.
                if (command != null) throw new System.Data.SQLite.SQLiteException(Messages.ygfESYh38R(5198) + command.SqlText, ex);
                throw new System.Data.SQLite.SQLiteException(Messages.ygfESYh38R(5198), ex);
            }
            finally
            {
                // The caller's ICommand is disposed whether the call succeeds, returns null or
                // throws, so it cannot be reused afterward.
                if (command != null) command.Dispose();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public object ExecuteScalar(System.Data.Common.DbConnection connection, Pro.BidSqlite.ICommand command)
        {
            // Stays null when the connection is not open, which matches a scalar query whose
            // result is null.
            object result = null;
            try
            {
                using (System.Data.SQLite.SQLiteCommand sqliteCommand = ((System.Data.SQLite.SQLiteConnection)connection).CreateCommand())
                {
                    sqliteCommand.CommandText = command.SqlText;
                    sqliteCommand.Connection = (System.Data.SQLite.SQLiteConnection)connection;
                    if (command.Parameters != null) sqliteCommand.Parameters.AddRange((System.Data.SQLite.SQLiteParameter[])command.Parameters);
                    if (connection != null && connection.State == System.Data.ConnectionState.Open)
                    {
                        result = sqliteCommand.ExecuteScalar();
                    }
                    else
                    {
                        result = null;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Here the SQL text alone becomes the exception message, with no prefix.
                if (command != null) throw new System.Data.SQLite.SQLiteException(command.SqlText, ex);
                throw new System.Data.SQLite.SQLiteException(Messages.ygfESYh38R(5242), ex);
            }
            finally
            {
                if (command != null) command.Dispose();
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public System.Data.DataTable ExecuteTable(System.Data.Common.DbConnection connection, Pro.BidSqlite.ICommand command)
        {
            try
            {
                using (System.Data.SQLite.SQLiteCommand sqliteCommand = ((System.Data.SQLite.SQLiteConnection)connection).CreateCommand())
                {
                    sqliteCommand.CommandText = command.SqlText;
                    sqliteCommand.Connection = (System.Data.SQLite.SQLiteConnection)connection;
                    if (command.Parameters != null) sqliteCommand.Parameters.AddRange((System.Data.SQLite.SQLiteParameter[])command.Parameters);

                    using (System.Data.SQLite.SQLiteDataAdapter adapter = new System.Data.SQLite.SQLiteDataAdapter())
                    {
                        // The adapter runs the prepared command, with its parameters already
                        // bound, as its select query.
                        adapter.SelectCommand = sqliteCommand;

                        using (System.Data.DataTable table = new System.Data.DataTable())
                        {
                            // Fill runs only on an open connection; otherwise the method returns
                            // null, as the other single-command methods do.
                            if (connection != null && connection.State == System.Data.ConnectionState.Open)
                            {
                                adapter.Fill(table);
                                return table;
                            }
                            else
                            {
                                return null;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (command != null) throw new System.Data.SQLite.SQLiteException(Messages.ygfESYh38R(5284) + command.SqlText, ex);
                throw new System.Data.SQLite.SQLiteException(Messages.ygfESYh38R(5318), ex);
            }
            finally
            {
                // As in the other single-command methods, the passed ICommand is disposed on every
                // path out of the method.
                if (command != null) command.Dispose();
            }
        }


    }
}
