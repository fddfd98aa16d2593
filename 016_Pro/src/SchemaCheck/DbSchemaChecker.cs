/*
 * Inspects the account config table's columns and builds a list of schema statements: one entry
 * for each missing column, found by GetAccountConfigColumnUpdates, followed by one formatted entry
 * for the given account. Exceptions from the column check are not caught here and reach the
 * caller.
 */
using FJk9sHegPhCKGPCEC5;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Runtime.CompilerServices;

namespace SchemaCheck
{
	internal class DbSchemaChecker
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static List<string> GetSchemaReport(DBKey dBKey, string AccountName)
		{
			List<string> list = new List<string>();
			string text;
			List<string> list2 = GetAccountConfigColumnUpdates(dBKey);
			if (list2 != null && list2.Count > 0)
			{
				list.AddRange(list2);
			}
			// Always added last, after any column entries; the account name fills two format slots
			// and the current time fills the third.
			text = string.Format(JiZGowReSs1mqkixJW.qJ5MUveioI(50806), AccountName, AccountName, DateTime.Now.ToString(JiZGowReSs1mqkixJW.qJ5MUveioI(51080)));
			list.Add(text);
			return list;
		}

		/// <summary>
		/// 验证账户配置表的列,返回缺少的列对应的语句
		/// </summary>
		/// <param name="dBKey"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static List<string> GetAccountConfigColumnUpdates(DBKey dBKey)
		{
			SQLiteConnection sQLiteConnection = ManagerConnection.GetSQLiteConnection(dBKey);
			DBSqliteManager dBSqliteManager = new DBSqliteManager();
			Pro.BidSqlite.ICommand update_AccountConfigColumns_CommandArgs = new Pro.BidSqlite.ICommand();
			update_AccountConfigColumns_CommandArgs.Connection = sQLiteConnection;
			update_AccountConfigColumns_CommandArgs.SqlText = JiZGowReSs1mqkixJW.qJ5MUveioI(51122);
			// The result is read only for its set of columns; each expected column name that this
			// DataTable lacks adds its matching statement, in the fixed order checked below.
			DataTable dataTable = dBSqliteManager.ExecuteDataTable(sQLiteConnection, update_AccountConfigColumns_CommandArgs);
			if (dataTable == null)
			{
				// A null table means the columns cannot be checked, so the method throws instead
				// of reporting that nothing is missing.
				throw new Exception(JiZGowReSs1mqkixJW.qJ5MUveioI(51208));
			}
			List<string> list = new List<string>();
			if (!dataTable.Columns.Contains(JiZGowReSs1mqkixJW.qJ5MUveioI(51278)))
			{
				list.Add(JiZGowReSs1mqkixJW.qJ5MUveioI(51296));
			}
			if (!dataTable.Columns.Contains(JiZGowReSs1mqkixJW.qJ5MUveioI(51394)))
			{
				list.Add(JiZGowReSs1mqkixJW.qJ5MUveioI(51418));
			}
			if (!dataTable.Columns.Contains(JiZGowReSs1mqkixJW.qJ5MUveioI(51522)))
			{
				list.Add(JiZGowReSs1mqkixJW.qJ5MUveioI(51542));
			}
			if (!dataTable.Columns.Contains(JiZGowReSs1mqkixJW.qJ5MUveioI(51642)))
			{
				list.Add(JiZGowReSs1mqkixJW.qJ5MUveioI(51662));
			}
			if (!dataTable.Columns.Contains(JiZGowReSs1mqkixJW.qJ5MUveioI(51762)))
			{
				list.Add(JiZGowReSs1mqkixJW.qJ5MUveioI(51786));
			}
			// Empty when all five columns are present.
			return list;
		}
	}
}
