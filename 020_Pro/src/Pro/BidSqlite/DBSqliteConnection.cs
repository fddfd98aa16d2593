using System;
using System.Data;
using System.Data.Common;
using Data.Sessions;
using Pro.BidSqlite.DBLog;

namespace Pro.BidSqlite
{
    /// <summary>
    /// Transactions that span several write batches on one connection. The transaction is kept in
    /// the session of the database file; batches run on that file meanwhile join it, and queued
    /// (asynchronous) batches wait until it ends.
    /// </summary>
    public static class DBSqliteConnection
    {
        public static bool BeginTransaction(DbConnection connection)
        {
            try
            {
                if (connection == null) return false;
                if (connection.State != ConnectionState.Open) connection.Open();
                SqliteSession session = DBSqliteManager.OpenSession(connection);
                if (session.InTransaction()) return false;
                return session.BeginTransaction();
            }
            catch (Exception ex)
            {
                DBSqliteLog.DBSqlite.Print.Error("BeginTransaction", ex);
                return false;
            }
        }

        public static bool CommitTransaction(DbConnection connection)
        {
            SqliteSession session = DBSqliteManager.FindSession(connection);
            if (session == null || !session.InTransaction()) return false;
            try
            {
                return session.Commit();
            }
            catch (Exception ex)
            {
                DBSqliteLog.DBSqlite.Print.Error("CommitTransaction", ex);
                return false;
            }
        }

        public static bool RollBackTransaction(DbConnection connection)
        {
            SqliteSession session = DBSqliteManager.FindSession(connection);
            if (session == null || !session.InTransaction()) return false;
            try
            {
                return session.Rollback();
            }
            catch (Exception ex)
            {
                DBSqliteLog.DBSqlite.Print.Error("RollBackTransaction", ex);
                return false;
            }
        }
    }
}
