/*
 * Builds SQL commands for the keyword day report table and runs the read queries against it:
 * insert (one row with parameters, or many rows spliced as text), update, delete and select. Each
 * builder collects SQL text in a MySqlString or StringBuilder and a list of SQLiteParameter, then
 * packs both with the caller's connection into an ICommand without running it. Only GetList and
 * ExecuteScalar run SQL, through the reader and scalar helpers inherited from DBSqliteManager.
 * Table and column names come from MKeywordDayReport. WHERE, GROUP, sort and limit text come from
 * MySQLTools, so every query shares one way of turning SqlWhere, SqlSort, SqlGroup and SqlLimit
 * into SQL.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pro.BidSqlite;
using Pro.BidQH360.Model.BidReport;
using System.Data.SQLite;
using Pro.BidQH360.Model.BidReport.ColumnName;
using System.Data.Common;

namespace Pro.BidQH360.Dal.BidReport
{
	/// <summary>
	/// 关键词数据报表 数据库访问基类
	/// </summary>
	public class DKeywordDayReportBase : DBSqliteManager
	{

		/// <summary>
		/// Appends a select list to sb: " * " when columns is null or empty, otherwise each column
		/// as " Name," with the last comma removed. For example, {KeywordID, RCost} gives "
		/// KeywordID, RCost". The names here come from the enum member's ToString, not from
		/// MKeywordDayReport.GetColumnString as in the other builders.
		/// </summary>
		protected void getColumnsStr(EKeywordDayReport[] columns, MySqlString sb)
		{
			if (columns == null || columns.Length == 0)
				sb.Append(" * ");
			else
			{
				foreach (var item in columns)
					sb.Append(" " + item.ToString() + ",");
				// Only the loop's trailing comma is dropped, so the list stays valid SQL; without
				// this step the text would read "RCost, FROM".
				sb.RemoveLast(",");
			}
		}
		public virtual ICommand GetInsertCommand(DbConnection connection, MKeywordDayReport model)
		{
			string strSql = string.Empty;
			List<SQLiteParameter> parmList = new List<SQLiteParameter>();
			strSql = @"INSERT INTO " + MKeywordDayReport.GetTableName() + " ("
			+ MKeywordDayReport.GetColumnString(EKeywordDayReport.AccountID) + " ,"
			+ MKeywordDayReport.GetColumnString(EKeywordDayReport.RType) + " ,"
			+ MKeywordDayReport.GetColumnString(EKeywordDayReport.RDateTime) + " ,"
			+ MKeywordDayReport.GetColumnString(EKeywordDayReport.PlanID) + " ,"
			+ MKeywordDayReport.GetColumnString(EKeywordDayReport.GroupID) + " ,"
			+ MKeywordDayReport.GetColumnString(EKeywordDayReport.KeywordID) + " ,"
			+ MKeywordDayReport.GetColumnString(EKeywordDayReport.RCost) + " ,"
			+ MKeywordDayReport.GetColumnString(EKeywordDayReport.RCpc) + " ,"
			+ MKeywordDayReport.GetColumnString(EKeywordDayReport.RClick) + " ,"
			+ MKeywordDayReport.GetColumnString(EKeywordDayReport.RImpression) + " ,"
			+ MKeywordDayReport.GetColumnString(EKeywordDayReport.RCtr) + " ,"
			+ MKeywordDayReport.GetColumnString(EKeywordDayReport.DeviceType) + " ,"
			+ MKeywordDayReport.GetColumnString(EKeywordDayReport.AvgRank) + " ) VALUES (  "
			+ "@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.AccountID) + ","
			+ "@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RType) + ","
			+ "@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RDateTime) + ","
			+ "@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.PlanID) + ","
			+ "@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.GroupID) + ","
			+ "@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.KeywordID) + ","
			+ "@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RCost) + ","
			+ "@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RCpc) + ","
			+ "@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RClick) + ","
			+ "@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RImpression) + ","
			+ "@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RCtr) + ","
			+ "@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.DeviceType) + ","
			+ "@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.AvgRank) + ")";
			// Parameters are added in the same order as the column list, one per column, with
			// values taken straight from the model whether or not its Is* flags are set.
			parmList.Add(new SQLiteParameter() {ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.AccountID),Value = model.AccountID });
			parmList.Add(new SQLiteParameter() {ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.RType),Value = model.RType });
			parmList.Add(new SQLiteParameter() {ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.RDateTime),Value = model.RDateTime });
			parmList.Add(new SQLiteParameter() {ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.PlanID),Value = model.PlanID });
			parmList.Add(new SQLiteParameter() {ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.GroupID),Value = model.GroupID });
			parmList.Add(new SQLiteParameter() {ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.KeywordID),Value = model.KeywordID });
			parmList.Add(new SQLiteParameter() {ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.RCost),Value = model.RCost });
			parmList.Add(new SQLiteParameter() {ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.RCpc),Value = model.RCpc });
			parmList.Add(new SQLiteParameter() {ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.RClick),Value = model.RClick });
			parmList.Add(new SQLiteParameter() {ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.RImpression),Value = model.RImpression });
			parmList.Add(new SQLiteParameter() {ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.RCtr),Value = model.RCtr });
			parmList.Add(new SQLiteParameter() {ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.DeviceType),Value = model.DeviceType });
			parmList.Add(new SQLiteParameter() {ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.AvgRank),Value = model.AvgRank });
			return new ICommand() { Connection = connection, SqlText = strSql, Parameters = parmList.ToArray() };
		}

		/// <summary>
		/// Builds one multi-row INSERT whose values are spliced into the SQL text through
		/// MySQLTools.GetSplicingStr, one parenthesised group per model. The text before INTO comes
		/// from MySQLTools.GetInsertPatternStr(pattern), so the statement keyword depends on the
		/// pattern passed in. parmList is never filled, so the command carries an empty parameter
		/// array.
		/// </summary>
		public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MKeywordDayReport> models, EInsertPattern pattern =  EInsertPattern.Normal)
		{
			List<SQLiteParameter> parmList = new List<SQLiteParameter>();
			StringBuilder sbSql = new StringBuilder();
			// The column order here must match the order of the GetSplicingStr calls in the loop
			// below, because values are matched to columns by position only.
			sbSql.Append(MySQLTools.GetInsertPatternStr(pattern)+ " INTO " + MKeywordDayReport.GetTableName() + " (");
			sbSql.Append(" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.AccountID) + ",");
			sbSql.Append(" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RType) + ",");
			sbSql.Append(" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RDateTime) + ",");
			sbSql.Append(" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.PlanID) + ",");
			sbSql.Append(" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.GroupID) + ",");
			sbSql.Append(" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.KeywordID) + ",");
			sbSql.Append(" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RCost) + ",");
			sbSql.Append(" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RCpc) + ",");
			sbSql.Append(" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RClick) + ",");
			sbSql.Append(" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RImpression) + ",");
			sbSql.Append(" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RCtr) + ",");
			sbSql.Append(" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.DeviceType) + ",");
			sbSql.Append(" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.AvgRank) + " )");
			sbSql.Append(" VALUES ");
			// Each model adds "(v1,...,v13)," so two models give "(...),(...)," before the final
			// comma is trimmed.
			foreach (var model in models)
			{
				sbSql.Append("(");
				sbSql.Append(MySQLTools.GetSplicingStr(model.AccountID ) + ",");
				sbSql.Append(MySQLTools.GetSplicingStr(model.RType) + ",");
				sbSql.Append(MySQLTools.GetSplicingStr(model.RDateTime) + ",");
				sbSql.Append(MySQLTools.GetSplicingStr(model.PlanID) + ",");
				sbSql.Append(MySQLTools.GetSplicingStr(model.GroupID) + ",");
				sbSql.Append(MySQLTools.GetSplicingStr(model.KeywordID) + ",");
				sbSql.Append(MySQLTools.GetSplicingStr(model.RCost) + ",");
				sbSql.Append(MySQLTools.GetSplicingStr(model.RCpc) + ",");
				sbSql.Append(MySQLTools.GetSplicingStr(model.RClick) + ",");
				sbSql.Append(MySQLTools.GetSplicingStr(model.RImpression) + ",");
				sbSql.Append(MySQLTools.GetSplicingStr(model.RCtr) + ",");
				sbSql.Append(MySQLTools.GetSplicingStr(model.DeviceType) + ",");
				sbSql.Append(MySQLTools.GetSplicingStr(model.AvgRank) +"),");
			}
			// Drops the last character, which is the comma after the final row group when models
			// is non-empty.
			sbSql.Remove(sbSql.Length -1,1);
			return new ICommand() { Connection = connection,SqlText = sbSql.ToString(),Parameters=parmList.ToArray()};
		}

		/// <summary>
		/// Builds an UPDATE that sets only the columns whose Is* flag is true on the model. Nine
		/// columns can be set: AccountID, PlanID, GroupID, RCost, RCpc, RClick, RImpression, RCtr
		/// and AvgRank. RType, RDateTime, KeywordID and DeviceType never appear in SET here. Those
		/// four are the columns used to match the row when wheres is null.
		/// </summary>
		public virtual ICommand GetUpdateCommand(DbConnection connection,MKeywordDayReport model,List<SqlWhere> wheres)
		{
			MySqlString strSql = new MySqlString(2048);
			// Tracks whether any column was added to SET, so an update with nothing to set can
			// return early.
			bool isUpdated = false;
			List<SQLiteParameter> parmList = new List<SQLiteParameter>();
			strSql.Append(@"UPDATE " + MKeywordDayReport.GetTableName() + "  SET ");
			if (model.IsAccountID)
			{
				isUpdated = true;
				strSql.Append(@" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.AccountID) + "=@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.AccountID) + ",");
				parmList.Add(new SQLiteParameter() { ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.AccountID),Value = model.AccountID});
			}
			if (model.IsPlanID)
			{
				isUpdated = true;
				strSql.Append(@" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.PlanID) + "=@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.PlanID) + ",");
				parmList.Add(new SQLiteParameter() { ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.PlanID),Value = model.PlanID});
			}
			if (model.IsGroupID)
			{
				isUpdated = true;
				strSql.Append(@" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.GroupID) + "=@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.GroupID) + ",");
				parmList.Add(new SQLiteParameter() { ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.GroupID),Value = model.GroupID});
			}
			if (model.IsRCost)
			{
				isUpdated = true;
				strSql.Append(@" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RCost) + "=@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RCost) + ",");
				parmList.Add(new SQLiteParameter() { ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.RCost),Value = model.RCost});
			}
			if (model.IsRCpc)
			{
				isUpdated = true;
				strSql.Append(@" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RCpc) + "=@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RCpc) + ",");
				parmList.Add(new SQLiteParameter() { ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.RCpc),Value = model.RCpc});
			}
			if (model.IsRClick)
			{
				isUpdated = true;
				strSql.Append(@" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RClick) + "=@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RClick) + ",");
				parmList.Add(new SQLiteParameter() { ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.RClick),Value = model.RClick});
			}
			if (model.IsRImpression)
			{
				isUpdated = true;
				strSql.Append(@" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RImpression) + "=@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RImpression) + ",");
				parmList.Add(new SQLiteParameter() { ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.RImpression),Value = model.RImpression});
			}
			if (model.IsRCtr)
			{
				isUpdated = true;
				strSql.Append(@" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RCtr) + "=@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RCtr) + ",");
				parmList.Add(new SQLiteParameter() { ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.RCtr),Value = model.RCtr});
			}
			if (model.IsAvgRank)
			{
				isUpdated = true;
				strSql.Append(@" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.AvgRank) + "=@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.AvgRank) + ",");
				parmList.Add(new SQLiteParameter() { ParameterName = MKeywordDayReport.GetColumnString(EKeywordDayReport.AvgRank),Value = model.AvgRank});
			}
			// Removes the comma after the last SET entry, so "SET A=@A, B=@B," becomes "SET A=@A,
			// B=@B".
			strSql.RemoveLast(",");
			strSql.Append(" WHERE ");
			// With no Is* flag set, the method returns a command with empty SQL text and no
			// Parameters, so nothing is executed against the table. The " WHERE " already appended
			// is discarded with the rest of the text.
			if (!isUpdated)
			{
				return new ICommand() { Connection = connection,SqlText = ""};
			}
			// A null wheres makes the row key RType AND RDateTime AND KeywordID AND DeviceType,
			// taken from the model itself. For example, a model with RType 1, KeywordID 42 and
			// DeviceType 2 updates only the row matching those values and its RDateTime.
			if (wheres == null)
			{
				strSql.Append(" ");
				strSql.Append(@" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RType) + "=@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RType));
				parmList.Add(new SQLiteParameter() { ParameterName = EKeywordDayReport.RType.ToString(),Value = model.RType});
				strSql.Append(" AND");
				strSql.Append(@" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.RDateTime) + "=@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.RDateTime));
				parmList.Add(new SQLiteParameter() { ParameterName = EKeywordDayReport.RDateTime.ToString(),Value = model.RDateTime});
				strSql.Append(" AND");
				strSql.Append(@" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.KeywordID) + "=@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.KeywordID));
				parmList.Add(new SQLiteParameter() { ParameterName = EKeywordDayReport.KeywordID.ToString(),Value = model.KeywordID});
				strSql.Append(" AND");
				strSql.Append(@" " + MKeywordDayReport.GetColumnString(EKeywordDayReport.DeviceType) + "=@" + MKeywordDayReport.GetColumnString(EKeywordDayReport.DeviceType));
				parmList.Add(new SQLiteParameter() { ParameterName = EKeywordDayReport.DeviceType.ToString(),Value = model.DeviceType});
			}
			else
				MySQLTools.GetWhere(wheres, ref strSql, ref parmList);
			return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = parmList.ToArray() };
		}

		/// <summary>
		/// Builds a DELETE on the table whose filter comes wholly from MySQLTools.GetWhere. Which
		/// rows are removed depends entirely on what GetWhere emits for the given wheres.
		/// </summary>
		public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
		{
			MySqlString strSql = new MySqlString();
			List<SQLiteParameter> parmList = new List<SQLiteParameter>();
			strSql.Append(@"DELETE FROM " + MKeywordDayReport.GetTableName() + "");
			MySQLTools.GetWhere(wheres, ref strSql, ref parmList);
			return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = parmList.ToArray() };
		}

		/// <summary>
		/// Builds a SELECT whose select list is the column string exactly as given. It can
		/// therefore carry expressions such as aggregates as well as plain column names.
		/// </summary>
		public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts,SqlGroup group,SqlLimit limit,string column)
		{
			MySqlString strSql = new MySqlString();
			List<SQLiteParameter> parmList = new List<SQLiteParameter>();
			strSql.Append(@"SELECT  " + column + " FROM " + MKeywordDayReport.GetTableName() + " ");
			MySQLTools.GetWhere(wheres, ref strSql, ref parmList);
			// Group, sort and limit are appended in this order, each as text returned by
			// MySQLTools.
			strSql.Append( MySQLTools.GroupToString(group));
			strSql.Append( MySQLTools.SortToString(sorts));
			strSql.Append( MySQLTools.LimitToString(limit));
			return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = parmList.ToArray() };
		}

		/// <summary>
		/// Same SELECT builder, but the select list comes from enum values resolved through
		/// GetColumnString, with " * " when columns is null or empty.
		/// </summary>
		public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayReport[] columns)
		{
			MySqlString strSql = new MySqlString();
			List<SQLiteParameter> parmList = new List<SQLiteParameter>();
			strSql.Append(@"SELECT ");
			if (columns == null || columns.Length == 0)
				strSql.Append(" * ");
			else
			{
				foreach (var item in columns)
					strSql.Append( @" " + MKeywordDayReport.GetColumnString(item) + ",");
				// Drops the trailing comma left by the column loop before FROM is appended.
				strSql.RemoveLast(",");
			}
			strSql.Append( @" FROM " + MKeywordDayReport.GetTableName() + "");
			MySQLTools.GetWhere(wheres, ref strSql, ref parmList);
			strSql.Append( MySQLTools.GroupToString(group));
			strSql.Append( MySQLTools.SortToString(sorts));
			strSql.Append( MySQLTools.LimitToString(limit));
			return new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = parmList.ToArray() };
		}

		/// <summary>
		/// Runs a SELECT and maps each row to an MKeywordDayReport, calling the setter only for
		/// columns that were requested and hold a non-null value. Models therefore carry only the
		/// fields that were read. The order of clauses matches GetSelectCommand: WHERE, then group,
		/// sort and limit.
		/// </summary>
		public List<MKeywordDayReport> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EKeywordDayReport[] columns)
		{
			MySqlString strSql = new MySqlString();
			List<SQLiteParameter> parmList = new List<SQLiteParameter>();
			strSql.Append(@"SELECT ");
			getColumnsStr(columns, strSql);
			strSql.Append( @" FROM " + MKeywordDayReport.GetTableName() + " ");
			MySQLTools.GetWhere(wheres, ref strSql, ref parmList);
			strSql.Append( MySQLTools.GroupToString(group));
			strSql.Append( MySQLTools.SortToString(sorts));
			strSql.Append( MySQLTools.LimitToString(limit));
			// DicBools records, for every enum member, whether its column should be read. It
			// exists so the loop below never asks the reader for a column the SELECT did not
			// return.
			Dictionary<EKeywordDayReport,bool> DicBools = new Dictionary<EKeywordDayReport, bool>();
			// Every member starts as true when no columns were asked for, matching the SELECT *,
			// and false otherwise. For example, with columns {KeywordID} only KeywordID is later
			// set to true.
			foreach (var item in System.Enum.GetValues(typeof(EKeywordDayReport)))
				DicBools[(EKeywordDayReport)item] = columns == null || columns.Length == 0;
			// Marks each requested column as true. Duplicates in columns just set the same entry
			// again.
			if (columns != null) {
				foreach (var item in columns)
					DicBools[item] = true;
			}
			List<MKeywordDayReport> list = new List<MKeywordDayReport>();
			// The delegate fills list row by row, and list is returned after GetDataReader comes
			// back.
			GetDataReader(connection, new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = parmList.ToArray() }, delegate (DbDataReader reader)
			{
				while (reader.Read())
				{
					MKeywordDayReport model = new MKeywordDayReport();
					// Holds each raw reader value in turn. A value is passed to a setter only when
					// it is neither null nor DBNull, so NULL cells leave the model's field unset.
					object ojb = null;
					if (DicBools[EKeywordDayReport.AccountID]) {
						ojb = reader[MKeywordDayReport.GetColumnString(EKeywordDayReport.AccountID)];
						if (ojb != null && ojb != DBNull.Value) {
							// Each cast unboxes the reader's object, so the stored type must be
							// exactly long here. A boxed int, for example, would throw
							// InvalidCastException rather than convert.
							model.SetAccountID((long)ojb);
						}
					}
					if (DicBools[EKeywordDayReport.RType]) {
						ojb = reader[MKeywordDayReport.GetColumnString(EKeywordDayReport.RType)];
						if (ojb != null && ojb != DBNull.Value) {
							model.SetRType((long)ojb);
						}
					}
					if (DicBools[EKeywordDayReport.RDateTime]) {
						ojb = reader[MKeywordDayReport.GetColumnString(EKeywordDayReport.RDateTime)];
						if (ojb != null && ojb != DBNull.Value) {
							// RDateTime is unboxed as DateTime, so the provider must return this
							// column as a DateTime object.
							model.SetRDateTime((DateTime)ojb);
						}
					}
					if (DicBools[EKeywordDayReport.PlanID]) {
						ojb = reader[MKeywordDayReport.GetColumnString(EKeywordDayReport.PlanID)];
						if (ojb != null && ojb != DBNull.Value) {
							model.SetPlanID((long)ojb);
						}
					}
					if (DicBools[EKeywordDayReport.GroupID]) {
						ojb = reader[MKeywordDayReport.GetColumnString(EKeywordDayReport.GroupID)];
						if (ojb != null && ojb != DBNull.Value) {
							model.SetGroupID((long)ojb);
						}
					}
					if (DicBools[EKeywordDayReport.KeywordID]) {
						ojb = reader[MKeywordDayReport.GetColumnString(EKeywordDayReport.KeywordID)];
						if (ojb != null && ojb != DBNull.Value) {
							model.SetKeywordID((long)ojb);
						}
					}
					if (DicBools[EKeywordDayReport.RCost]) {
						ojb = reader[MKeywordDayReport.GetColumnString(EKeywordDayReport.RCost)];
						if (ojb != null && ojb != DBNull.Value) {
							// RCost, RCpc, RCtr and AvgRank are unboxed as double and must come
							// back as that exact type.
							model.SetRCost((double)ojb);
						}
					}
					if (DicBools[EKeywordDayReport.RCpc]) {
						ojb = reader[MKeywordDayReport.GetColumnString(EKeywordDayReport.RCpc)];
						if (ojb != null && ojb != DBNull.Value) {
							model.SetRCpc((double)ojb);
						}
					}
					if (DicBools[EKeywordDayReport.RClick]) {
						ojb = reader[MKeywordDayReport.GetColumnString(EKeywordDayReport.RClick)];
						if (ojb != null && ojb != DBNull.Value) {
							model.SetRClick((long)ojb);
						}
					}
					if (DicBools[EKeywordDayReport.RImpression]) {
						ojb = reader[MKeywordDayReport.GetColumnString(EKeywordDayReport.RImpression)];
						if (ojb != null && ojb != DBNull.Value) {
							model.SetRImpression((long)ojb);
						}
					}
					if (DicBools[EKeywordDayReport.RCtr]) {
						ojb = reader[MKeywordDayReport.GetColumnString(EKeywordDayReport.RCtr)];
						if (ojb != null && ojb != DBNull.Value) {
							model.SetRCtr((double)ojb);
						}
					}
					if (DicBools[EKeywordDayReport.DeviceType]) {
						ojb = reader[MKeywordDayReport.GetColumnString(EKeywordDayReport.DeviceType)];
						if (ojb != null && ojb != DBNull.Value) {
							// DeviceType is the one column unboxed as int, unlike the long ID and
							// count columns.
							model.SetDeviceType((int)ojb);
						}
					}
					if (DicBools[EKeywordDayReport.AvgRank]) {
						ojb = reader[MKeywordDayReport.GetColumnString(EKeywordDayReport.AvgRank)];
						if (ojb != null && ojb != DBNull.Value) {
							model.SetAvgRank((double)ojb);
						}
					}
					// A model is added for every row read, even when none of its requested columns
					// held a value.
					list.Add(model);
				}
			});
			return list;
		}

		/// <summary>
		/// Runs a SELECT whose select list is the sarchvalue text exactly as given, such as an
		/// aggregate expression. It returns the single value from the base class ExecuteScalar.
		/// WHERE, group, sort and limit are built the same way as in GetList.
		/// </summary>
		public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit,string sarchvalue)
		{
			MySqlString strSql = new MySqlString();
			List<SQLiteParameter> parmList = new List<SQLiteParameter>();
			strSql.Append(@"SELECT ");
			strSql.Append(sarchvalue);
			strSql.Append( @" FROM " + MKeywordDayReport.GetTableName() + "");
			MySQLTools.GetWhere(wheres, ref strSql, ref parmList);
			strSql.Append( MySQLTools.GroupToString(group));
			strSql.Append( MySQLTools.SortToString(sorts));
			strSql.Append( MySQLTools.LimitToString(limit));
			return base.ExecuteScalar(connection, new ICommand() { Connection = connection, SqlText = strSql.ToString(), Parameters = parmList.ToArray() });
		}
	}

}
