/*
 * Builds and runs SQL for one rule table over SQLite connections. It turns MBidTimeIntervalRules
 * models into insert, update, delete and select commands, and turns query results back into
 * models. Every builder writes SQL text into a MySqlString or StringBuilder, collects
 * SQLiteParameter objects named after the columns, and wraps both in an ICommand bound to the
 * caller's connection. Only GetList and ExecuteScalar run anything, through GetDataReader and
 * ExecuteScalar from DBSqliteManager; the other methods just return commands. Column names come
 * from MBidTimeIntervalRulesBase.GetColumnString, while condition, grouping, sorting and paging
 * text comes from MySQLTools helpers. The class declares no instance fields, and each call builds
 * its own lists and strings.
 */
using Pro.Bidding;
using Pro.Bidding.Enum;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using System.Text;

namespace Pro.BidQH360.Dal.BidData
{
  /// <summary>
  /// Table-specific data access for MBidTimeIntervalRules rows, layered on DBSqliteManager for
  /// execution. Every command builder is virtual, so a derived class can change how one statement
  /// is composed and keep the rest; GetList and ExecuteScalar are not virtual.
  /// </summary>
  public class DBidTimeIntervalRulesBase : DBSqliteManager
  {
    /// <summary>
    /// Protected shorthand for the table name held on the model's base type. Every statement in
    /// this class targets that one table, read from MBidTimeIntervalRulesBase.TableName.
    /// </summary>
    protected static string TableName => MBidTimeIntervalRulesBase.TableName;

    protected static string GetColumnString(EBidTimeIntervalRules column) => MBidTimeIntervalRulesBase.GetColumnString(column);

    #region 获取列头名称

    /// <summary>
    /// 获取列头名称
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void getColumnsStr(EBidTimeIntervalRules[] columns, MySqlString sb)
    {
      // A null or empty selection means every column, so the select list is a single asterisk.
      // GetList uses the same null-or-empty rule when it decides which fields to read back from
      // each row.
      if (columns == null || columns.Length == 0)
        sb.Append("*");
      else
      {
        // Each column is written as its enum member's ToString, wrapped in backticks and followed
        // by a comma. For [KeywordID, Device] this first gives `KeywordID`,`Device`, with a
        // trailing comma.
        foreach (var col in columns)
          sb.Append("`" + col.ToString() + "`,");
        // Drops the comma after the last column, turning `KeywordID`,`Device`, into
        // `KeywordID`,`Device`.
        sb.RemoveLast(",");
      }
    }

    #endregion

    #region GetInsertCommand 创建数据操作类

    /// <summary>
    /// 创建数据操作类
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="model"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual ICommand GetInsertCommand(DbConnection connection, MBidTimeIntervalRules model)
    {
      string sqlStr = string.Empty;
      // Parameters are collected in the same column order as the SQL text. Each one is tied to its
      // placeholder by name, and every ParameterName is the bare column name from GetColumnString.
      List<SQLiteParameter> lstParams = new List<SQLiteParameter>();
      // Writes all 23 columns, IntervalID included, so the identifier stored is whatever the model
      // carries rather than one chosen by the database. The values part repeats the same 23 names
      // with an @ prefix, in the same order. Adding or removing a column therefore means editing
      // the column list, the placeholder list and the parameter list below together.
      sqlStr = "insert into " + MBidTimeIntervalRulesBase.TableName + " (" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalID) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.KeywordID) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Device) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankBegin) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankEnd) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Type) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RankType) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBid) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBidType) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RegionType) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Region) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.DefaultRegion) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBid) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Ways) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Priority) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Strategy) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RestorePrice) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalStart) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalEnd) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.CreateTime) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.UpdateTime) +
       "," + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBidType) +
       ") values (@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalID) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.KeywordID) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Device) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankBegin) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankEnd) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Type) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RankType) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBid) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBidType) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RegionType) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Region) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.DefaultRegion) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBid) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Ways) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Priority) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Strategy) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RestorePrice) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalStart) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalEnd) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.CreateTime) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.UpdateTime) +
       ",@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBidType) +
       ");";
      // IntervalID is bound as the model holds it. GetUpdateCommand later matches on this same
      // column when it is given no condition list.
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalID), Value = model.IntervalID });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.KeywordID), Value = model.KeywordID });
      // Enum properties such as Device are cast to int before binding, so the table holds their
      // numeric values. GetList later casts the stored numbers straight back to the matching
      // BidEnum types.
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Device), Value = (int)model.Device });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankBegin), Value = model.AdRankBegin });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankEnd), Value = model.AdRankEnd });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Type), Value = (int)model.Type });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RankType), Value = model.RankType });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBid), Value = model.MaxBid });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBidType), Value = (int)model.MaxBidType });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate), Value = model.IsEnableEstimate });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RegionType), Value = (int)model.RegionType });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Region), Value = model.Region });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.DefaultRegion), Value = model.DefaultRegion });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBid), Value = model.MinBid });
      // Ways, Priority and Strategy are enums too and are bound as their int values, matching how
      // GetList unboxes them into BidEnum.EBiddingWays, EPriority and EBiddingRulesStrategy.
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Ways), Value = (int)model.Ways });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Priority), Value = (int)model.Priority });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Strategy), Value = (int)model.Strategy });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RestorePrice), Value = model.RestorePrice });
      // GetList reads IntervalStart and IntervalEnd back by unboxing to long. The values bound
      // here must therefore come back from the reader as 64-bit integers.
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalStart), Value = model.IntervalStart });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalEnd), Value = model.IntervalEnd });
      // CreateTime and UpdateTime are bound from the model as given. GetList unboxes them to
      // DateTime on the way back.
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.CreateTime), Value = model.CreateTime });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.UpdateTime), Value = model.UpdateTime });
      lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBidType), Value = (int)model.MinBidType });
      // Nothing runs here: the command carries only the text, the parameters and the caller's
      // connection, and the caller decides when to run it.
      var cmd = new ICommand { Connection = connection, SqlText = sqlStr };
      cmd.Parameters = lstParams.ToArray();
      return cmd;
    }

    #endregion

    #region GetInsertBySplicingCommand 创建拼接插入数据库指令

    /// <summary>
    /// 创建拼接插入数据库指令
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="models"></param>
    /// <param name="pattern"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MBidTimeIntervalRules> models, EInsertPattern pattern = EInsertPattern.none)
    {
      // This list stays empty because every value is written into the SQL text by
      // MySQLTools.GetSplicingStr rather than bound. The command still gets an empty parameter
      // array at the end.
      List<SQLiteParameter> lstParams = new List<SQLiteParameter>();
      StringBuilder strSQL = new StringBuilder();
      // The text before " into " is whatever GetInsertPatternStr returns for pattern. With the
      // default EInsertPattern.none, that choice is left to the helper.
      strSQL.Append(MySQLTools.GetInsertPatternStr(pattern) + " into " + MBidTimeIntervalRulesBase.TableName + " (");
      // Header columns are backtick-quoted in the same 23-column order as GetInsertCommand. Every
      // name but the last (MinBidType) carries its own comma, so the header needs no trimming.
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalID) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.KeywordID) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Device) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankBegin) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankEnd) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Type) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RankType) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBid) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBidType) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RegionType) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Region) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.DefaultRegion) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBid) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Ways) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Priority) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Strategy) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RestorePrice) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalStart) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalEnd) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.CreateTime) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.UpdateTime) + "`,");
      strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBidType) + "`");
      strSQL.Append(") values ");
      // Each model adds one parenthesised row whose 23 values follow the header order exactly. The
      // foreach dereferences models, so the list must not be null. For two models the tail reads
      // "values (…),(…)," and the step after the loop removes the final comma.
      foreach (var model in models)
      {
        // The opening parenthesis is joined to the first value, IntervalID. Like the other
        // builders, the row writes the model's identifier explicitly.
        strSQL.Append("(" + MySQLTools.GetSplicingStr(model.IntervalID) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.KeywordID) + ",");
        // Enum fields are cast to int before splicing, so they are inlined as numbers and match
        // the int values GetInsertCommand binds.
        strSQL.Append(MySQLTools.GetSplicingStr((int)model.Device) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.AdRankBegin) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.AdRankEnd) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr((int)model.Type) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.RankType) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.MaxBid) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr((int)model.MaxBidType) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.IsEnableEstimate) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr((int)model.RegionType) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.Region) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.DefaultRegion) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.MinBid) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr((int)model.Ways) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr((int)model.Priority) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr((int)model.Strategy) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.RestorePrice) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.IntervalStart) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.IntervalEnd) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.CreateTime) + ",");
        strSQL.Append(MySQLTools.GetSplicingStr(model.UpdateTime) + ",");
        // MinBidType closes the row with "),", which leaves exactly one extra comma after the last
        // row.
        strSQL.Append(MySQLTools.GetSplicingStr((int)model.MinBidType) + "),");
      }
      // Removes the last character of the builder. With a non-empty list that character is always
      // the comma after the final row, so N models end as N rows joined by N−1 commas.
      strSQL.Remove(strSQL.Length - 1, 1);
      var cmd = new ICommand { Connection = connection, SqlText = strSQL.ToString() };
      cmd.Parameters = lstParams.ToArray();
      return cmd;
    }

    #endregion

    #region GetUpdateCommand 创建数据操作类

    /// <summary>
    /// 创建数据操作类
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="model"></param>
    /// <param name="wheres"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual ICommand GetUpdateCommand(DbConnection connection, MBidTimeIntervalRules model
      , List<SqlWhere> wheres)
    {
      // isUpdate records whether any column reached the set clause. It decides below whether a
      // command with SQL text is returned at all.
      var sqlStr = new MySqlString(2048);
      var isUpdate = false;
      List<SQLiteParameter> lstParams = new List<SQLiteParameter>();
      // Only properties whose Is… flag is set on the model are written, each as `Col`=@Col
      // followed by a comma. IntervalID has no branch, so this command never changes it; it serves
      // only as the default match. A model with just IsMaxBid and IsUpdateTime set yields two
      // assignments and two parameters.
      sqlStr.Append("Update " + MBidTimeIntervalRulesBase.TableName + " set ");
      // Each branch appends its assignment and its parameter together, which keeps the
      // placeholders and the parameter list in step.
      if (model.IsKeywordID)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.KeywordID) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.KeywordID) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.KeywordID), Value = model.KeywordID });
      }
      // Device, like every enum field in this method, is bound as an int, the same form used by
      // the insert builders.
      if (model.IsDevice)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Device) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Device) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Device), Value = (int)model.Device });
      }
      if (model.IsAdRankBegin)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankBegin) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankBegin) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankBegin), Value = model.AdRankBegin });
      }
      if (model.IsAdRankEnd)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankEnd) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankEnd) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankEnd), Value = model.AdRankEnd });
      }
      if (model.IsType)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Type) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Type) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Type), Value = (int)model.Type });
      }
      if (model.IsRankType)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RankType) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RankType) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RankType), Value = model.RankType });
      }
      if (model.IsMaxBid)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBid) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBid) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBid), Value = model.MaxBid });
      }
      if (model.IsMaxBidType)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBidType) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBidType) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBidType), Value = (int)model.MaxBidType });
      }
      if (model.IsIsEnableEstimate)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate), Value = model.IsEnableEstimate });
      }
      if (model.IsRegionType)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RegionType) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RegionType) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RegionType), Value = (int)model.RegionType });
      }
      if (model.IsRegion)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Region) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Region) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Region), Value = model.Region });
      }
      if (model.IsDefaultRegion)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.DefaultRegion) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.DefaultRegion) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.DefaultRegion), Value = model.DefaultRegion });
      }
      if (model.IsMinBid)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBid) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBid) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBid), Value = model.MinBid });
      }
      if (model.IsWays)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Ways) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Ways) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Ways), Value = (int)model.Ways });
      }
      // Priority and the following Strategy are enum-valued and bound as ints, matching the insert
      // builders and the casts in GetList.
      if (model.IsPriority)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Priority) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Priority) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Priority), Value = (int)model.Priority });
      }
      if (model.IsStrategy)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Strategy) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Strategy) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Strategy), Value = (int)model.Strategy });
      }
      if (model.IsRestorePrice)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RestorePrice) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RestorePrice) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RestorePrice), Value = model.RestorePrice });
      }
      if (model.IsIntervalStart)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalStart) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalStart) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalStart), Value = model.IntervalStart });
      }
      if (model.IsIntervalEnd)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalEnd) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalEnd) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalEnd), Value = model.IntervalEnd });
      }
      // CreateTime can be changed here as well when its flag is set; the builder does not treat
      // creation or update times specially.
      if (model.IsCreateTime)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.CreateTime) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.CreateTime) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.CreateTime), Value = model.CreateTime });
      }
      if (model.IsUpdateTime)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.UpdateTime) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.UpdateTime) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.UpdateTime), Value = model.UpdateTime });
      }
      // MinBidType is the last column checked, so when its flag is set its assignment carries the
      // comma that the next step trims.
      if (model.IsMinBidType)
      {
        isUpdate = true;
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBidType) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBidType) + ",");
        lstParams.Add(new SQLiteParameter() { ParameterName = MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBidType), Value = (int)model.MinBidType });
      }
      // Trims the comma after the last assignment before the Where keyword goes in, so
      // "a=@a,b=@b," becomes "a=@a,b=@b".
      sqlStr.RemoveLast(",");
      sqlStr.Append(" Where ");
      // When no flag was set, the command comes back with an empty SqlText and no parameters, and
      // the text built so far is dropped. An empty SqlText thus marks that nothing needs writing.
      if (!isUpdate)
        return new ICommand { Connection = connection, SqlText = "" };
      // A null condition list matches on the model's IntervalID, whose parameter is named by the
      // enum member's ToString. Any non-null list, even an empty one, goes to GetWhere instead,
      // and the model's IntervalID is not used.
      if (wheres == null)
      {
        sqlStr.Append(" ");
        sqlStr.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalID) + "`=@" + MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalID));
        lstParams.Add(new SQLiteParameter() { ParameterName = EBidTimeIntervalRules.IntervalID.ToString(), Value = model.IntervalID });
      }
      else
        MySQLTools.GetWhere(wheres, ref sqlStr, ref lstParams);
      var cmd = new ICommand { Connection = connection, SqlText = sqlStr.ToString() };
      cmd.Parameters = lstParams.ToArray();
      return cmd;
    }
    #endregion

    #region GetDeleteCommand 创建数据操作类

    /// <summary>
    /// 创建数据操作类
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="wheres"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
    {
      // Unlike the select builders, this method writes no Where keyword, so everything after the
      // table name comes from GetWhere. The wheres list alone decides which rows the statement
      // covers.
      var strSQL = new MySqlString();
      var lstParams = new List<SQLiteParameter>();
      strSQL.Append("Delete from " + MBidTimeIntervalRulesBase.TableName);
      MySQLTools.GetWhere(wheres, ref strSQL, ref lstParams);
      var cmd = new ICommand { Connection = connection, SqlText = strSQL.ToString() };
      cmd.Parameters = lstParams.ToArray();
      return cmd;
    }
    #endregion

    #region GetSelectCommand 生成Select的Command
    /// <summary>
    /// 生成Select的Command
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="wheres">where条件</param>
    /// <param name="sorts">排序</param>
    /// <param name="group">分组</param>
    /// <param name="limit">分页</param>
    /// <param name="column">列头</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres
      , List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
    {
      // column goes into the SQL verbatim between Select and from. It can be a column list, an
      // asterisk or an expression, and none of it is bound as a parameter.
      var strSQL = new MySqlString();
      List<SQLiteParameter> lstParams = new List<SQLiteParameter>();
      // " Where " is written before GetWhere runs, so the conditions the helper produces follow a
      // keyword that is already in place.
      strSQL.Append("Select " + column + " from " + MBidTimeIntervalRulesBase.TableName + " Where ");
      MySQLTools.GetWhere(wheres, ref strSQL, ref lstParams);
      // The clauses are appended in this order: conditions, then group, then sort, then limit.
      // Each helper contributes its own text.
      strSQL.Append(MySQLTools.GroupToString(group));
      strSQL.Append(MySQLTools.SortToString(sorts));
      strSQL.Append(MySQLTools.LimitToString(limit));
      var cmd = new ICommand { Connection = connection, SqlText = strSQL.ToString() };
      cmd.Parameters = lstParams.ToArray();
      return cmd;
    }

    /// <summary>
    /// 生成Select的Command
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="wheres">where条件</param>
    /// <param name="sorts">排序</param>
    /// <param name="group">分组</param>
    /// <param name="limit">分页</param>
    /// <param name="columns">列头数组</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres
      , List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidTimeIntervalRules[] columns)
    {
      // Because the parameter uses params, callers can list columns inline. Passing none gives an
      // empty array, which takes the asterisk branch just as null does.
      var strSQL = new MySqlString();
      List<SQLiteParameter> lstParams = new List<SQLiteParameter>();
      strSQL.Append("Select ");
      if (columns == null || columns.Length == 0)
        strSQL.Append("*");
      else
      {
        // Names here come from GetColumnString rather than the enum's ToString. Each is
        // backtick-quoted and comma-terminated, and the final comma is then trimmed.
        foreach (EBidTimeIntervalRules column in columns)
          strSQL.Append("`" + MBidTimeIntervalRulesBase.GetColumnString(column) + "`,");
        strSQL.RemoveLast(",");
      }
      strSQL.Append(" from " + MBidTimeIntervalRulesBase.TableName + " Where ");
      MySQLTools.GetWhere(wheres, ref strSQL, ref lstParams);
      // Group, sort and limit text follow the conditions in the same order as the string-column
      // overload.
      strSQL.Append(MySQLTools.GroupToString(group));
      strSQL.Append(MySQLTools.SortToString(sorts));
      strSQL.Append(MySQLTools.LimitToString(limit));
      var cmd = new ICommand { Connection = connection, SqlText = strSQL.ToString() };
      cmd.Parameters = lstParams.ToArray();
      return cmd;
    }

    #endregion

    #region GetList 进行读取列表操作
    /// <summary>
    /// 进行读取列表操作
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="wheres">where条件</param>
    /// <param name="sorts">排序</param>
    /// <param name="group">分组</param>
    /// <param name="limit">分页</param>
    /// <param name="columns">列头数组</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<MBidTimeIntervalRules> GetList(DbConnection connection, List<SqlWhere> wheres
      , List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EBidTimeIntervalRules[] columns)
    {
      // Builds the same Select … Where … text as the enum overload of GetSelectCommand, but lists
      // columns through getColumnsStr. It then runs the query and maps each row to a model.
      var strSQL = new MySqlString();
      List<SQLiteParameter> lstParams = new List<SQLiteParameter>();
      strSQL.Append("Select ");
      getColumnsStr(columns, strSQL);
      strSQL.Append(" from " + MBidTimeIntervalRulesBase.TableName + " Where ");
      MySQLTools.GetWhere(wheres, ref strSQL, ref lstParams);
      strSQL.Append(MySQLTools.GroupToString(group));
      strSQL.Append(MySQLTools.SortToString(sorts));
      strSQL.Append(MySQLTools.LimitToString(limit));

      // DicBools records, for each enum member, whether that column was selected and may be read
      // from the reader. Indexing a reader by a column that is not in the result fails, so the
      // mapping below checks this first.
      var DicBools = new Dictionary<EBidTimeIntervalRules, bool>();
      // Every member starts true when no columns were asked for (select *) and false otherwise.
      // With columns = [KeywordID, MaxBid], all start false and the next loop sets just those two
      // to true, so only SetKeywordID and SetMaxBid run per row.
      foreach (EBidTimeIntervalRules column in System.Enum.GetValues(typeof(EBidTimeIntervalRules)))
        DicBools[column] = columns == null || columns.Length == 0;
      // A null columns array skips this loop, and an empty one loops zero times; in both cases
      // every flag is already true.
      if (columns != null)
      {
        foreach (EBidTimeIntervalRules column in columns)
          DicBools[column] =true;
      }
      // The list is filled only inside the reader callback. If no rows come back it stays empty
      // rather than null.
      var list = new List<MBidTimeIntervalRules>();
      // GetDataReader from DBSqliteManager runs the command and passes the reader to the lambda
      // below, which walks the rows itself.
      this.GetDataReader(connection, new ICommand
      {
        Connection = connection,
        SqlText = strSQL.ToString(),
        Parameters = lstParams.ToArray()
      }, (reader) =>
      {
        // Each row gets a new model. Setters run only for selected columns whose value is not
        // DBNull, so unselected or null columns keep whatever the MBidTimeIntervalRules
        // constructor left there.
        while (reader.Read())
        {
          var model = new MBidTimeIntervalRules();
          object obj = null;
          if (DicBools[EBidTimeIntervalRules.IntervalID])
          {
            // Every read is an unboxing cast, such as (long)obj here. It succeeds only when the
            // reader returns the value boxed as that exact type, or as the underlying type for the
            // enum casts; any other numeric type throws InvalidCastException.
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalID)];
            if (obj != DBNull.Value)
              model.SetIntervalID((long)obj);
          }
          if (DicBools[EBidTimeIntervalRules.KeywordID])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.KeywordID)];
            if (obj != DBNull.Value)
              model.SetKeywordID((long)obj);
          }
          if (DicBools[EBidTimeIntervalRules.Device])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Device)];
            // Device was stored as an int by the insert and update builders, so the boxed value is
            // cast straight back to BidEnum.EDeviceType.
            if (obj != DBNull.Value)
              model.SetDevice((BidEnum.EDeviceType)obj);
          }
          if (DicBools[EBidTimeIntervalRules.AdRankBegin])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankBegin)];
            if (obj != DBNull.Value)
              model.SetAdRankBegin((int)obj);
          }
          if (DicBools[EBidTimeIntervalRules.AdRankEnd])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.AdRankEnd)];
            if (obj != DBNull.Value)
              model.SetAdRankEnd((int)obj);
          }
          if (DicBools[EBidTimeIntervalRules.Type])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Type)];
            if (obj != DBNull.Value)
              model.SetType((BidEnum.EBiddingRulesType)obj);
          }
          if (DicBools[EBidTimeIntervalRules.RankType])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RankType)];
            // RankType, IsEnableEstimate, Region and DefaultRegion are unboxed as int, so their
            // stored values must come back as 32-bit integers, not as long.
            if (obj != DBNull.Value)
              model.SetRankType((int)obj);
          }
          if (DicBools[EBidTimeIntervalRules.MaxBid])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBid)];
            // MaxBid, MinBid and RestorePrice are unboxed as double, so their values must come
            // back as double rather than as an integer or decimal.
            if (obj != DBNull.Value)
              model.SetMaxBid((double)obj);
          }
          if (DicBools[EBidTimeIntervalRules.MaxBidType])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MaxBidType)];
            if (obj != DBNull.Value)
              model.SetMaxBidType((BidEnum.EFixedBidType)obj);
          }
          if (DicBools[EBidTimeIntervalRules.IsEnableEstimate])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IsEnableEstimate)];
            if (obj != DBNull.Value)
              model.SetIsEnableEstimate((int)obj);
          }
          if (DicBools[EBidTimeIntervalRules.RegionType])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RegionType)];
            if (obj != DBNull.Value)
              model.SetRegionType((BidEnum.ERegionType)obj);
          }
          if (DicBools[EBidTimeIntervalRules.Region])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Region)];
            if (obj != DBNull.Value)
              model.SetRegion((int)obj);
          }
          if (DicBools[EBidTimeIntervalRules.DefaultRegion])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.DefaultRegion)];
            if (obj != DBNull.Value)
              model.SetDefaultRegion((int)obj);
          }
          if (DicBools[EBidTimeIntervalRules.MinBid])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBid)];
            if (obj != DBNull.Value)
              model.SetMinBid((double)obj);
          }
          if (DicBools[EBidTimeIntervalRules.Ways])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Ways)];
            if (obj != DBNull.Value)
              model.SetWays((BidEnum.EBiddingWays)obj);
          }
          if (DicBools[EBidTimeIntervalRules.Priority])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Priority)];
            if (obj != DBNull.Value)
              model.SetPriority((BidEnum.EPriority)obj);
          }
          if (DicBools[EBidTimeIntervalRules.Strategy])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.Strategy)];
            if (obj != DBNull.Value)
              model.SetStrategy((BidEnum.EBiddingRulesStrategy)obj);
          }
          if (DicBools[EBidTimeIntervalRules.RestorePrice])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.RestorePrice)];
            if (obj != DBNull.Value)
              model.SetRestorePrice((double)obj);
          }
          if (DicBools[EBidTimeIntervalRules.IntervalStart])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalStart)];
            if (obj != DBNull.Value)
              model.SetIntervalStart((long)obj);
          }
          if (DicBools[EBidTimeIntervalRules.IntervalEnd])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.IntervalEnd)];
            if (obj != DBNull.Value)
              model.SetIntervalEnd((long)obj);
          }
          if (DicBools[EBidTimeIntervalRules.CreateTime])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.CreateTime)];
            // CreateTime and UpdateTime unbox to DateTime. A column whose values come back as text
            // or numbers would not pass this cast.
            if (obj != DBNull.Value)
              model.SetCreateTime((DateTime)obj);
          }
          if (DicBools[EBidTimeIntervalRules.UpdateTime])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.UpdateTime)];
            if (obj != DBNull.Value)
              model.SetUpdateTime((DateTime)obj);
          }
          if (DicBools[EBidTimeIntervalRules.MinBidType])
          {
            obj = reader[MBidTimeIntervalRulesBase.GetColumnString(EBidTimeIntervalRules.MinBidType)];
            if (obj != DBNull.Value)
              model.SetMinBidType((BidEnum.EFixedBidType)obj);
          }
          // The model is added even when every selected column was null, so the list holds one
          // entry per result row.
          list.Add(model);
        }
      });
      return list;
    }

    #endregion

    #region ExecuteScalar 执行统计命令
    /// <summary>
    /// 执行统计命令
    /// </summary>
    /// <param name="connection"></param>
    /// <param name="wheres">where条件</param>
    /// <param name="sorts">排序</param>
    /// <param name="group">分组</param>
    /// <param name="limit">分页</param>
    /// <param name="sarchvalue">要统计的值</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres
      , List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
    {
      // sarchvalue is the select expression, written verbatim, for example a count over the table.
      // The rest of the statement is built just as in GetSelectCommand.
      var strSQL = new MySqlString();
      List<SQLiteParameter> lstParams = new List<SQLiteParameter>();
      strSQL.Append("Select ");
      strSQL.Append(sarchvalue);
      strSQL.Append(" from " + MBidTimeIntervalRulesBase.TableName + " Where ");
      // Conditions are added after the Where keyword already written, followed by group, sort and
      // limit text in the same order as the select builders.
      MySQLTools.GetWhere(wheres, ref strSQL, ref lstParams);
      strSQL.Append(MySQLTools.GroupToString(group));
      strSQL.Append(MySQLTools.SortToString(sorts));
      strSQL.Append(MySQLTools.LimitToString(limit));
      // Runs the statement through DBSqliteManager's ExecuteScalar and returns the object as it
      // comes, leaving any conversion to the caller.
      return base.ExecuteScalar(connection, new ICommand
      {
        Connection = connection,
        SqlText = strSQL.ToString(),
        Parameters = lstParams.ToArray()
      });
    }
    #endregion
  }
}
