/*
 * Builds, without running them, the SQL statements that add columns missing from one SQLite table
 * layout, followed by a version statement. CheckSchema runs a single layout query and adds one
 * statement for each of five column names absent from the result's columns. BuildMinimalReport
 * places those statements first and the version statement last, so the list always has at least
 * one entry. A null layout result throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Data;
using System.Data.SQLite;

using Pro.BidSqlite;

namespace SqliteSchemaCheckMinimal
{
	/// <summary>
	/// 检查报表数据库表结构
	/// </summary>
	internal class MinimalSchemaChecker
	{
        /// <summary>
        /// 检查报表数据库表结构
        /// </summary>
        /// <returns>返回需要执行的语句列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> BuildMinimalReport(Pro.Bidding.SQLite.DBKey dbKey, string name)
        {
            List<string> statements = new List<string>();
            // Column statements come before the version statement, so they run first when the list
            // is executed in order.
            List<string> pending = CheckSchema(dbKey);
            if (pending != null && pending.Count > 0)
                statements.AddRange(pending);

            // The template is filled with name twice and the current time, formatted by a second
            // template.
            string versionSql = string.Format(StringResources.StringTable.vCqy3xTJ4d(41494)
                , name
                , name
                , DateTime.Now.ToString(StringResources.StringTable.vCqy3xTJ4d(14424))
                );
            statements.Add(versionSql);

            return statements;
        }
        /// <summary>
        /// 检查表字段，返回需要执行的语句
        /// </summary>
        /// <returns>返回需要执行的语句列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private static List<string> CheckSchema(Pro.Bidding.SQLite.DBKey key)
		{
			SQLiteConnection connection = Pro.Bidding.SQLite.ManagerConnection.GetSQLiteConnection(key);
			DBSqliteManager dBSqliteManager = new DBSqliteManager();

            // Same layout query text as the first layout check of the other two checkers.
            ICommand sc = new ICommand{
				Connection = connection,
				SqlText = StringResources.StringTable.vCqy3xTJ4d(48798)
			};

			// Only the column names of this result are tested, so an empty table still works.
			DataTable table = dBSqliteManager.ExecuteDataTable(connection, sc);
			if (table == null)
			{
				// The exception propagates through BuildMinimalReport, so the caller gets no list.
				throw new Exception(StringResources.StringTable.vCqy3xTJ4d(57474));
			}

            List<string> statements = new List<string>();
            // Each of the five checks adds its statement only when its column name is absent, so
            // the result holds zero to five statements in check order.
            if (!table.Columns.Contains(StringResources.StringTable.vCqy3xTJ4d(57534)))
			{
				statements.Add(StringResources.StringTable.vCqy3xTJ4d(57552));
			}
			if (!table.Columns.Contains(StringResources.StringTable.vCqy3xTJ4d(4624)))
			{
				statements.Add(StringResources.StringTable.vCqy3xTJ4d(57650));
			}
			if (!table.Columns.Contains(StringResources.StringTable.vCqy3xTJ4d(4658)))
			{
				statements.Add(StringResources.StringTable.vCqy3xTJ4d(57754));
			}
			if (!table.Columns.Contains(StringResources.StringTable.vCqy3xTJ4d(4688)))
			{
				statements.Add(StringResources.StringTable.vCqy3xTJ4d(57854));
			}
			if (!table.Columns.Contains(StringResources.StringTable.vCqy3xTJ4d(57954)))
			{
				statements.Add(StringResources.StringTable.vCqy3xTJ4d(57978));
			}

			return statements;
		}
        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinimalSchemaChecker()
        {
            
        }
    }
}
