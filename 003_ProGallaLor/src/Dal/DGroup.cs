/*
 * Builds SQLite command objects for the [Group] table and runs read queries over it and its links
 * to [Plan], Idea and KeyWord. The Get...Command methods only assemble SQL text and
 * SQLiteParameter arrays into ICommand values that carry the caller's connection; they neither
 * open it nor execute anything. GetList, the GetSum counters and the GetList...Group reports run
 * their query right away through GetSQLiteDataReader, passing a callback that reads the rows.
 * Column names come from the ColumnName.EGroup and EPlan enums via ToString, so the enum member
 * names must match the table columns. WHERE, GROUP, ORDER and LIMIT fragments come from
 * MySQLTools, whose where helper also fills the parameter list passed by ref.
 */
using ColumnName = Pro.GallaLor.DalModel.Baidu.ColumnName;
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel.Baidu;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using Pro.BidSqlite;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// Implements IGroup for the [Group] table and relies on DParentInterface for
    /// GetSQLiteDataReader and for the generic update and insert-select builders called at the end
    /// of the class. Every counter and report method catches all exceptions, logs them and returns
    /// 0 or the list built so far, while the command builders and GetList let exceptions pass to
    /// the caller.
    /// </summary>
    public class DGroup : DParentInterface,Pro.GallaLor.Interface.IGroup
    {
          /// <summary>
          /// Writes the unqualified select list for GetList. Null or empty columns yield "*";
          /// otherwise each enum name is written followed by a comma. For {GroupID, GroupName} the
          /// loop writes "GroupID,GroupName," and RemoveLast(",") is then called on that trailing
          /// comma. The names carry no [Group]. prefix, unlike the GetSelectCommand overload.
          /// </summary>
          private void getColumnsStr(ColumnName.EGroup[] columns, MySqlString sb)
        {
            if (columns == null || columns.Length == 0)
            {
                // "*" returns every column, which GetList matches by marking every field as
                // readable.
                sb.Append("*");
                return;
            }
            foreach (ColumnName.EGroup e in columns)
            {
                // Enum values are written by name, so an EGroup member must be spelled exactly
                // like its column.
                sb.Append(e.ToString() + ",");
            }
            sb.RemoveLast(",");
        }
          /// <summary>
          /// Builds one parameterized INSERT of all sixteen MGroup fields and returns it without
          /// executing it. The column list, the @-placeholder list and the parameter list must name
          /// the same sixteen columns, so a new column has to be added in all three places. A null
          /// model throws when its first property is read; null field values are handed to the
          /// parameters as they are.
          /// </summary>
          public ICommand GetInsertCommand(DbConnection connection, MGroup model)
          {
              // The initial empty value is overwritten at once by the full statement below.
              string sqlText = string.Empty;
              List<SQLiteParameter> paras = new List<SQLiteParameter>();

              // Each placeholder is "@" plus the enum name, the same text the parameters below use
              // as ParameterName, so for example @GroupName pairs with the parameter named
              // GroupName.
              sqlText = "INSERT INTO [Group] (" + ColumnName.EGroup.Groupuuid.ToString() + "," + ColumnName.EGroup.Planuuid.ToString() + "," + ColumnName.EGroup.PlanID.ToString() + "," + ColumnName.EGroup.GroupID.ToString() + ",";
              sqlText += ColumnName.EGroup.GroupName.ToString() + "," + ColumnName.EGroup.MaxPrice.ToString() + "," + ColumnName.EGroup.NegativeWords.ToString() + ",";
              sqlText += ColumnName.EGroup.ExactNegativeWords.ToString() + "," + ColumnName.EGroup.Pause.ToString() + "," + ColumnName.EGroup.Status.ToString() + ",";
              sqlText += ColumnName.EGroup.PriceRatio.ToString() + "," + ColumnName.EGroup.AccuPriceFactor.ToString() + "," + ColumnName.EGroup.WordPriceFactor.ToString() + ",";
              // This line closes the column list and opens VALUES; the two halves follow the same
              // column order so that columns and placeholders line up one to one.
              sqlText += ColumnName.EGroup.WidePriceFactor.ToString() + "," + ColumnName.EGroup.MatchPriceFactorStatus.ToString() + "," + ColumnName.EGroup.CreateDate.ToString() + ") VALUES (@" + ColumnName.EGroup.Groupuuid.ToString() + ",@" + ColumnName.EGroup.Planuuid.ToString() + ",@" + ColumnName.EGroup.PlanID.ToString() + ",@" + ColumnName.EGroup.GroupID.ToString() + ",@";
              sqlText += ColumnName.EGroup.GroupName.ToString() + ",@" + ColumnName.EGroup.MaxPrice.ToString() + ",@" + ColumnName.EGroup.NegativeWords.ToString() + ",@";
              sqlText += ColumnName.EGroup.ExactNegativeWords.ToString() + ",@" + ColumnName.EGroup.Pause.ToString() + ",@" + ColumnName.EGroup.Status.ToString() + ",@";
              sqlText += ColumnName.EGroup.PriceRatio.ToString() + ",@" + ColumnName.EGroup.AccuPriceFactor.ToString() + ",@" + ColumnName.EGroup.WordPriceFactor.ToString() + ",@";
              sqlText += ColumnName.EGroup.WidePriceFactor.ToString() + ",@" + ColumnName.EGroup.MatchPriceFactorStatus.ToString() + ",@" + ColumnName.EGroup.CreateDate.ToString() + ")";

              // ParameterName is the bare column name without "@"; it pairs with its placeholder
              // only through that shared name.
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.Groupuuid.ToString(), Value = model.Groupuuid });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.Planuuid.ToString(), Value = model.Planuuid });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.PlanID.ToString(), Value = model.PlanID });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.GroupID.ToString(), Value = model.GroupID });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.GroupName.ToString(), Value = model.GroupName });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.MaxPrice.ToString(), Value = model.MaxPrice });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.NegativeWords.ToString(), Value = model.NegativeWords });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.ExactNegativeWords.ToString(), Value = model.ExactNegativeWords });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.Pause.ToString(), Value = model.Pause });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.Status.ToString(), Value = model.Status });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.PriceRatio.ToString(), Value = model.PriceRatio });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.AccuPriceFactor.ToString(), Value = model.AccuPriceFactor });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.WordPriceFactor.ToString(), Value = model.WordPriceFactor });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.WidePriceFactor.ToString(), Value = model.WidePriceFactor });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.MatchPriceFactorStatus.ToString(), Value = model.MatchPriceFactorStatus });
              paras.Add(new SQLiteParameter() { ParameterName = ColumnName.EGroup.CreateDate.ToString(), Value = model.CreateDate });

              // The command only holds the caller's connection; this method neither opens the
              // connection nor runs the SQL.
              return new ICommand() { Connection = connection, SqlText = sqlText, Parameters = paras.ToArray() };
          }
          /// <summary>
          /// 获取删除的 DB Command 
          /// </summary>
          /// <param name="connection"></param>
          /// <param name="wheres">删除条件</param>
          /// <returns></returns>
          public ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
          {
              // Yields DELETE FROM [Group] followed by whatever GetWhere writes from wheres. This
              // method adds no condition of its own, so which rows are deleted depends entirely on
              // that output.
              MySqlString sqlText = new MySqlString();
              List<SQLiteParameter> paras = new List<SQLiteParameter>();

              sqlText.Append("DELETE FROM [Group] ");
              // Uses the GetWhere overload without a table name, while the select builders pass
              // "Group".
              MySQLTools.GetWhere(wheres, ref sqlText, ref paras);

              return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
          }
          /// <summary>
          /// 获取查询用的 DB Command
          /// </summary>
          /// <param name="connection"></param>
          /// <param name="wheres">查询条件</param>
          /// <param name="sorts">排序规则</param>
          /// <param name="group">分组规则</param>
          /// <param name="limit">查询结果上限</param>
          /// <param name="column">查询字段（完整 SQL 中的 “SELECT” 和 “FROM” 之间的内容）</param>
          /// <returns></returns>
          public ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
          {
              // Every select builder follows the same sequence: select list, FROM, WHERE from
              // GetWhere (which also adds to paras), then group, sort and limit fragments, and
              // finally an ICommand holding the text and the parameter array.
              MySqlString sqlText = new MySqlString();
              List<SQLiteParameter> paras = new List<SQLiteParameter>();

              // column goes into the SQL text exactly as written, so it may be "*", a column list
              // or an expression such as count(1).
              sqlText.Append("SELECT " + column + " FROM [Group] ");
              MySQLTools.GetWhere("Group", wheres, ref sqlText, ref paras);
              // The fragments are appended in the order GROUP BY, ORDER BY, LIMIT, which is the
              // order SQLite's SELECT syntax requires.
              sqlText.Append(MySQLTools.GroupToString(group));
              // SortToString receives the table name, so its sort fragment can refer to [Group]
              // columns.
              sqlText.Append(MySQLTools.SortToString("Group", sorts));
              sqlText.Append(MySQLTools.LimitToString(limit));

              return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
          }
          /// <summary>
          /// 获取查询用的 DB Command
          /// </summary>
          /// <param name="connection"></param>
          /// <param name="wheres">查询条件</param>
          /// <param name="sorts">排序规则</param>
          /// <param name="group">分组规则</param>
          /// <param name="limit">查询结果上限</param>
          /// <param name="columns">查询字段集</param>
          /// <returns></returns>
          public ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EGroup[] columns)
          {
              // Same as the string overload, except that the select list is built from enum values
              // and each one is qualified with [Group].
              MySqlString sqlText = new MySqlString();
              List<SQLiteParameter> paras = new List<SQLiteParameter>();

              sqlText.Append("SELECT ");

              if (columns == null || columns.Length == 0)
              {
                  // Null or empty columns select every [Group] column.
                  sqlText.Append("[Group].*");
              }
              else
              {
                  foreach (ColumnName.EGroup e in columns)
                  {
                      // Example: {GroupID, Status} writes "[Group].GroupID,[Group].Status," here,
                      // and RemoveLast is called on the last comma before FROM is appended.
                      sqlText.Append("[Group]." + e.ToString() + ",");
                  }
                  sqlText.RemoveLast(",");
              }

              sqlText.Append(" FROM [Group] ");
              // The WHERE fragment comes from the table-aware GetWhere overload, the same one the
              // string overload uses.
              MySQLTools.GetWhere("Group", wheres, ref sqlText, ref paras);
              sqlText.Append(MySQLTools.GroupToString(group));
              sqlText.Append(MySQLTools.SortToString("Group", sorts));
              sqlText.Append(MySQLTools.LimitToString(limit));

              return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
          }
          /// <summary>
          /// 获取查询用的 DB Command
          /// </summary>
          /// <param name="connection"></param>
          /// <param name="wheres">查询条件</param>
          /// <param name="sorts">排序规则</param>
          /// <param name="group">分组规则</param>
          /// <param name="limit">查询结果上限</param>
          /// <param name="column">查询字段（完整 SQL 中的 “SELECT” 和 “FROM” 之间的内容）</param>
          /// <returns></returns>
          public ICommand GetSelectFullCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
          {
              // Joins each group to its plan and adds the plan's PlanName, along with its Pause
              // and PriceRatio under the aliases PPause and PPriceRatio. The aliases keep them
              // apart from the group's own Pause and PriceRatio columns in the result.
              MySqlString sqlText = new MySqlString();
              List<SQLiteParameter> paras = new List<SQLiteParameter>();
              // Only the start of column gets the [Group]. prefix: "*" becomes [Group].*, but
              // "GroupID,GroupName" becomes [Group].GroupID,GroupName and leaves the later names
              // unqualified. The trailing comma is needed because the plan columns follow.
              sqlText.Append("SELECT [Group]." + column + ",");
              sqlText.Append(" p.[" + ColumnName.EPlan.PlanName.ToString() + "],p.[" + ColumnName.EPlan.Pause.ToString() + "] as PPause,p.[" + ColumnName.EPlan.PriceRatio.ToString() + "] as PPriceRatio ");
              sqlText.Append(" FROM [Group] ");
              // INNER JOIN drops any group whose Planuuid matches no [Plan] row, so such groups
              // never show up in these results.
              sqlText.Append("INNER JOIN [Plan] as p ");
              // The join matches on the uuid columns, while the report queries further down join
              // on PlanID.
              sqlText.Append("ON [Group].[" + ColumnName.EGroup.Planuuid.ToString() + "] = p.[" + ColumnName.EPlan.Planuuid.ToString() + "] ");
              MySQLTools.GetWhere("Group", wheres, ref sqlText, ref paras);
              sqlText.Append(MySQLTools.GroupToString(group));
              sqlText.Append(MySQLTools.SortToString("Group", sorts));
              sqlText.Append(MySQLTools.LimitToString(limit));

              return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
          }
          /// <summary>
          /// 获取查询用的 DB Command
          /// </summary>
          /// <param name="connection"></param>
          /// <param name="wheres">查询条件</param>
          /// <param name="sorts">排序规则</param>
          /// <param name="group">分组规则</param>
          /// <param name="limit">查询结果上限</param>
          /// <param name="columns">查询字段集</param>
          /// <returns></returns>
          public ICommand GetSelectFullCommand(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EGroup[] columns)
          {
              // Enum-list form of GetSelectFullCommand; it uses the same join, the same plan
              // columns and the same clause order as the string overload.
              MySqlString sqlText = new MySqlString();
              List<SQLiteParameter> paras = new List<SQLiteParameter>();

              sqlText.Append("SELECT ");

              if (columns == null || columns.Length == 0)
              {
                  // The comma after [Group].* is kept because the plan columns come next.
                  sqlText.Append("[Group].*,");
              }
              else
              {
                  // RemoveLast is not called here: the comma after the last group column separates
                  // it from p.[PlanName]. For {GroupID} the select list reads "[Group].GroupID,
                  // p.[PlanName],p.[Pause] as PPause,p.[PriceRatio] as PPriceRatio".
                  foreach (ColumnName.EGroup e in columns)
                  {
                      sqlText.Append("[Group]." + e.ToString() + ",");
                  }
              }
              sqlText.Append(" p.[" + ColumnName.EPlan.PlanName.ToString() + "],p.[" + ColumnName.EPlan.Pause.ToString() + "] as PPause,p.[" + ColumnName.EPlan.PriceRatio.ToString() + "] as PPriceRatio ");
              sqlText.Append(" FROM [Group] ");
              sqlText.Append("INNER JOIN [Plan] as p ");
              sqlText.Append("ON [Group].[" + ColumnName.EGroup.Planuuid.ToString() + "] = p.[" + ColumnName.EPlan.Planuuid.ToString() + "] ");
              MySQLTools.GetWhere("Group", wheres, ref sqlText, ref paras);
              sqlText.Append(MySQLTools.GroupToString(group));
              sqlText.Append(MySQLTools.SortToString("Group", sorts));
              sqlText.Append(MySQLTools.LimitToString(limit));


              return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
          }
          /// <summary>
          /// 获取数据列表
          /// </summary>
          /// <param name="connection">连接对象</param>
          /// <param name="wheres">查询条件</param>
          /// <param name="sorts">排序规则</param>
          /// <param name="group">分组规则</param>
          /// <param name="limit">查询结果上限</param>
          /// <param name="columns">查询字段集</param>
          /// <returns></returns>
          public List<MGroup> GetList(DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ColumnName.EGroup[] columns)
          {
              // Unlike the builders above, this runs the query at once and maps each row to an
              // MGroup, reading only the fields the select list returned.
              MySqlString sqlText = new MySqlString();
              List<SQLiteParameter> paras = new List<SQLiteParameter>();

              sqlText.Append("SELECT ");
              // getColumnsStr writes "*" or unqualified names, so the query reads [Group] alone.
              getColumnsStr(columns, sqlText);
              sqlText.Append(" FROM [Group] ");
              // Uses the GetWhere overload without a table name, as GetDeleteCommand does.
              MySQLTools.GetWhere(wheres, ref sqlText, ref paras);
              sqlText.Append(MySQLTools.GroupToString(group));
              sqlText.Append(MySQLTools.SortToString("Group", sorts));
              sqlText.Append(MySQLTools.LimitToString(limit));

              // DicBools decides which fields are read from each row and must agree with the
              // SELECT list, because a field may only be read if the query returned its column.
              Dictionary<ColumnName.EGroup, bool> DicBools = new Dictionary<ColumnName.EGroup, bool>();
              foreach (ColumnName.EGroup e in Enum.GetValues(typeof(ColumnName.EGroup)))
              {
                  // With no columns requested the query used "*", so every entry starts true;
                  // otherwise every entry starts false and only the requested ones are turned on
                  // below. Example: {GroupID, Status} leaves fourteen of the sixteen entries
                  // false, so each row is asked only for GroupID and Status.
                  DicBools[e] = (columns == null || columns.Length == 0);
              }
              // A null array skips this loop. A column listed twice just sets the same entry true
              // again, although getColumnsStr writes it twice into the SELECT list.
              if (columns != null)
              {
                  foreach (ColumnName.EGroup e in columns)
                  {
                      DicBools[e] = true;
                  }
              }

              List<MGroup> list = new List<MGroup>();
              // The delegate captures list and adds one MGroup for each row that reader.Read()
              // returns.
              GetSQLiteDataReader(new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() }, delegate(DbDataReader reader)
              {
                  while (reader.Read())
                  {
                      MGroup model = new MGroup();
                      // objValue is reused for every field. DBNull values are skipped, so those
                      // fields keep the value a new MGroup starts with.
                      object objValue = null;

                      if (DicBools[ColumnName.EGroup.Groupuuid])
                      {
                          objValue = reader[ColumnName.EGroup.Groupuuid.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              // Each value is unboxed with a cast to one exact type, so the reader
                              // must return that very type: a boxed int where long is expected
                              // throws InvalidCastException.
                              model.Groupuuid = (string)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.Planuuid])
                      {
                          objValue = reader[ColumnName.EGroup.Planuuid.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              model.Planuuid = (string)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.PlanID])
                      {
                          objValue = reader[ColumnName.EGroup.PlanID.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              // PlanID and GroupID are unboxed as long, so these columns have to
                              // come back as Int64.
                              model.PlanID = (long)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.GroupID])
                      {
                          objValue = reader[ColumnName.EGroup.GroupID.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              model.GroupID = (long)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.GroupName])
                      {
                          objValue = reader[ColumnName.EGroup.GroupName.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              model.GroupName = (string)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.MaxPrice])
                      {
                          objValue = reader[ColumnName.EGroup.MaxPrice.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              // MaxPrice and the price factors are unboxed as double, so an
                              // integer stored in these columns would not pass the cast.
                              model.MaxPrice = (double)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.NegativeWords])
                      {
                          objValue = reader[ColumnName.EGroup.NegativeWords.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              model.NegativeWords = (string)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.ExactNegativeWords])
                      {
                          objValue = reader[ColumnName.EGroup.ExactNegativeWords.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              model.ExactNegativeWords = (string)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.Pause])
                      {
                          objValue = reader[ColumnName.EGroup.Pause.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              // Pause and Status are unboxed as short, unlike the long IDs, so the
                              // value read for them must be an Int16.
                              model.Pause = (short)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.Status])
                      {
                          objValue = reader[ColumnName.EGroup.Status.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              model.Status = (short)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.PriceRatio])
                      {
                          objValue = reader[ColumnName.EGroup.PriceRatio.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              model.PriceRatio = (double)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.AccuPriceFactor])
                      {
                          objValue = reader[ColumnName.EGroup.AccuPriceFactor.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              model.AccuPriceFactor = (double)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.WordPriceFactor])
                      {
                          objValue = reader[ColumnName.EGroup.WordPriceFactor.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              model.WordPriceFactor = (double)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.WidePriceFactor])
                      {
                          objValue = reader[ColumnName.EGroup.WidePriceFactor.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              model.WidePriceFactor = (double)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.MatchPriceFactorStatus])
                      {
                          objValue = reader[ColumnName.EGroup.MatchPriceFactorStatus.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              // MatchPriceFactorStatus is unboxed as long, not as short like
                              // Status and Pause.
                              model.MatchPriceFactorStatus = (long)objValue;
                          }
                      }
                      if (DicBools[ColumnName.EGroup.CreateDate])
                      {
                          objValue = reader[ColumnName.EGroup.CreateDate.ToString()];
                          if (objValue != DBNull.Value)
                          {
                              // CreateDate must arrive as a DateTime object for this cast to
                              // succeed.
                              model.CreateDate = (DateTime)objValue;
                          }
                      }

                      // A row is added even when every field it read was NULL.
                      list.Add(model);
                  }
              });
              return list;
          }
          /// <summary>
          /// 验证重复
          /// </summary>
          /// <param name="connection"></param>
          /// <param name="planuuids"></param>
          /// <returns></returns>
          public ICommand GetRepeatValidationCommand(DbConnection connection, List<string> planuuids)
          {
              // Packs the duplicate check for every given plan into one command text, with two
              // statements per plan. An empty planuuids list yields an empty SqlText and no
              // parameters; a null list throws at the foreach.
              ICommand icmd = new ICommand();
              icmd.Connection = connection;
              icmd.SqlText = "";
              MySqlString msq = new MySqlString();
              List<SQLiteParameter> paras = new List<SQLiteParameter>();
              int index = 0;
              foreach (string planuuid in planuuids)
              {
                  // index makes each parameter name unique within the single command; for example,
                  // the third plan binds @planuuid2.
                  string paraName = "planuuid" + index;
                  index++;
                  paras.Add(new SQLiteParameter() { ParameterName = paraName, Value = planuuid });
                  // Step one sets this plan's rows marked 901411 back to localstate 0. It must run
                  // before step two so that rows that no longer share a repeattag end up unmarked
                  // instead of keeping an old mark.
                  msq.AppendLine("update [group] set localstate=0  where localstate =901411 and planuuid = @" + paraName + ";");
                  // Step two marks with 901411 the plan's rows that have localstate 0 and a
                  // repeattag held by more than one row of the same plan; the inner count spans
                  // all of the plan's rows, whatever their localstate. Example: tags A, A, B, all
                  // at 0, leave the two A rows at 901411 and B at 0. Rows in other states are
                  // untouched by both steps, and a NULL repeattag never satisfies IN.
                  msq.AppendLine("update [group] set localstate=901411  where localstate is 0 and planuuid = @" + paraName + " and repeattag in (select repeattag from(select repeattag,count(1) as num from [group]  where  planuuid = @" + paraName + " group by repeattag) as t where t.num>1);");
              }
              icmd.SqlText = msq.ToString();
              icmd.Parameters = paras.ToArray();
              return icmd;
          }
          /// <summary>
          /// 验证重复
          /// </summary>
          /// <param name="connection"></param>
          /// <param name="planuuids"></param>
          /// <returns></returns>
          public List<ICommand> GetRepeatValidationCommands(DbConnection connection, List<string> planuuids)
          {
              // Same two statements as GetRepeatValidationCommand, but each plan gets its own
              // ICommand with one parameter, so the shared name planuuid cannot clash between
              // plans. The list has one entry per input string, in input order, with duplicates
              // kept.
              List<ICommand> list = new List<ICommand>();
              
              foreach (string planuuid in planuuids)
              {
                  ICommand icmd = new ICommand();
                  icmd.Connection = connection;
                  icmd.SqlText = "";
                  MySqlString msq = new MySqlString();
                  // @planuuid appears three times across the two statements and is bound once.
                  msq.AppendLine("update [group] set localstate=0  where localstate =901411 and planuuid = @planuuid;");
                  msq.AppendLine("update [group] set localstate=901411  where localstate is 0 and planuuid = @planuuid and repeattag in (select repeattag from(select repeattag,count(1) as num from [group]  where  planuuid = @planuuid group by repeattag) as t where t.num>1);");
                  icmd.SqlText = msq.ToString();
                  icmd.Parameters = new SQLiteParameter[] { new SQLiteParameter() { ParameterName = "planuuid", Value = planuuid } };
                  list.Add(icmd);
              }
              return list;
          }
          public int GetSumGroup(DbConnection connection)//获取推广组个数
          {
              // sum stays 0 unless the count row is read and parsed.
              int sum = 0;

              try
              {
                  MySqlString sqlText = new MySqlString();
                  List<SQLiteParameter> paras = new List<SQLiteParameter>();
                  sqlText.Append("SELECT ");
                  // count(GroupID) skips rows whose GroupID is NULL, so it counts rows that have
                  // an ID, not all rows.
                  sqlText.Append("  count(GroupID) as count ");
                  sqlText.Append(" FROM [Group]");
                  ICommand myCommand = new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
                  GetSQLiteDataReader(myCommand, delegate(DbDataReader reader)
                  {
                      while (reader.Read())
                      {
                          string str= reader["count"].ToString();
                          // int.TryParse sets sum to 0 when the text does not parse; the query
                          // returns a single row, so sum is set once.
                          int.TryParse(str, out sum);
                      }

                  });
              }
              catch (Exception e)
              {
                  // Any failure is logged and reported as 0, so a caller cannot tell an error
                  // apart from an empty table.
                  Log.MyLog.GallaLor.Print.Error("GetSumGroup", e);
                  sum = 0;
              }
              return sum;
          }
          public int GetSumPauseGroup(DbConnection connection)//获取暂停状态推广组个数 
          {
              int sum = 0;
              try
              {
                  MySqlString sqlText = new MySqlString();
                  List<SQLiteParameter> paras = new List<SQLiteParameter>();
                  sqlText.Append("SELECT ");
                  sqlText.Append("  count(GroupID) as count");
                  // Only Status values 32 and 33 are counted. GetListPauseGroup filters on the
                  // same pair but also needs a matching [Plan] row, so its list can be shorter
                  // than this count.
                  sqlText.Append(" FROM [Group] where Status in (32,33) ");
                 
                  ICommand myCommand = new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
                  GetSQLiteDataReader(myCommand, delegate(DbDataReader reader)
                  {
                      while (reader.Read())
                      {
                          string str = reader["count"].ToString();
                          int.TryParse(str, out sum);
                      }

                  });
              }
              catch (Exception e)
              {
                  Log.MyLog.GallaLor.Print.Error("GetSumPauseGroup", e);
                  sum = 0;//失败
              }
              return sum;
          
          }
          public int GetSumEmptyGroup(DbConnection connection)//获取空的推广组个数
          {
              int sum = 0;
              try
              {
                  MySqlString sqlText = new MySqlString();
                  List<SQLiteParameter> paras = new List<SQLiteParameter>();
                  // Counts groups that have neither ideas nor keywords. The inner query yields one
                  // row per group: the LEFT JOINs attach per-group counts from Idea and KeyWord,
                  // and the INNER JOIN on planid drops groups whose plan is missing.
                  sqlText.Append("SELECT count(1) as count  FROM (");
                  sqlText.Append("SELECT p.planid,p.planname,g.groupid,g.groupname,t.ideanum,t2.keynum from [Group] as g ");
                  // A group with no Idea rows gets ideanum NULL rather than 0, because the LEFT
                  // JOIN finds no matching count row; the same holds for keynum below.
                  sqlText.Append("LEFT JOIN (SELECT groupid,count(1) as ideanum from Idea GROUP BY groupid) as t ON g.groupid = t.groupid");
                  sqlText.Append(" LEFT JOIN (SELECT groupid,count(1) as keynum from KeyWord GROUP BY groupid) as t2  ON g.groupid = t2.groupid ");
                  sqlText.Append("INNER JOIN [Plan] as p ON g.planid = p.planid ");
                  // The ORDER BY inside the subquery does not change the count.
                  sqlText.Append("ORDER BY t.ideanum , t2.keynum ASC )");
                  // Both counts NULL means the group has no idea and no keyword.
                  sqlText.Append(" as t where t.ideanum ISNULL and t.keynum ISNULL");
                  
                 
                  ICommand myCommand = new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
                  GetSQLiteDataReader(myCommand, delegate(DbDataReader reader)
                  {
                      while (reader.Read())
                      {
                          string str = reader["count"].ToString();
                          int.TryParse(str, out sum);
                      }

                  });
              }
              catch (Exception e)
              {
                  Log.MyLog.GallaLor.Print.Error("GetSumPauseGroup", e);
                  sum = 0;//失败
              }
              return sum;
          }
          public int GetSumEmptyByKeyword(DbConnection connection)//获取关键词空时的组个数
          {
              int sum = 0;
              try
              {
                  MySqlString sqlText = new MySqlString();
                  List<SQLiteParameter> paras = new List<SQLiteParameter>();
                  sqlText.Append("SELECT count(1) as count  FROM (");
                  // Same per-group subquery as GetSumEmptyGroup; only the outer filter differs.
                  sqlText.Append("SELECT p.planid,p.planname,g.groupid,g.groupname,t.ideanum,t2.keynum from [Group] as g ");
                  sqlText.Append("LEFT JOIN (SELECT groupid,count(1) as ideanum from Idea GROUP BY groupid) as t ON g.groupid = t.groupid");
                  sqlText.Append(" LEFT JOIN (SELECT groupid,count(1) as keynum from KeyWord GROUP BY groupid) as t2  ON g.groupid = t2.groupid ");
                  sqlText.Append("INNER JOIN [Plan] as p ON g.planid = p.planid ");
                  sqlText.Append("ORDER BY t.ideanum , t2.keynum ASC )");
                  // Matches groups that have at least one idea and no keyword.
                  sqlText.Append(" as t where t.ideanum NOTNULL and t.keynum ISNULL");
                  
                  
                  ICommand myCommand = new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
                  GetSQLiteDataReader(myCommand, delegate(DbDataReader reader)
                  {
                      while (reader.Read())
                      {
                          string str = reader["count"].ToString();
                          int.TryParse(str, out sum);
                      }

                  });
              }
              catch (Exception e)
              {
                  Log.MyLog.GallaLor.Print.Error("GetSumEmptyByKeyword", e);
                  sum = 0;//失败
              }
              return sum;
          }
          public int GetSumEmptyByIdea(DbConnection connection)//获取创意为空时的推广组数
          {
              int sum = 0;
              try
              {
                  MySqlString sqlText = new MySqlString();
                  List<SQLiteParameter> paras = new List<SQLiteParameter>();
                  sqlText.Append("SELECT count(1) as count  FROM (");
                  // Same per-group subquery as GetSumEmptyGroup; only the outer filter differs.
                  sqlText.Append("SELECT p.planid,p.planname,g.groupid,g.groupname,t.ideanum,t2.keynum from [Group] as g ");
                  sqlText.Append("LEFT JOIN (SELECT groupid,count(1) as ideanum from Idea GROUP BY groupid) as t ON g.groupid = t.groupid");
                  sqlText.Append(" LEFT JOIN (SELECT groupid,count(1) as keynum from KeyWord GROUP BY groupid) as t2  ON g.groupid = t2.groupid ");
                  sqlText.Append("INNER JOIN [Plan] as p ON g.planid = p.planid ");
                  sqlText.Append("ORDER BY t.ideanum , t2.keynum ASC )");
                  // Matches groups that have no idea but at least one keyword. Together with the
                  // two methods above, this splits the groups missing ideas, keywords or both into
                  // three disjoint counts.
                  sqlText.Append(" as t where t.ideanum ISNULL and t.keynum NOTNULL");
                 
                  ICommand myCommand = new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
                  GetSQLiteDataReader(myCommand, delegate(DbDataReader reader)
                  {
                      while (reader.Read())
                      {
                          string str = reader["count"].ToString();
                          int.TryParse(str, out sum);
                      }

                  });
              }
              catch (Exception e)
              {
                  Log.MyLog.GallaLor.Print.Error("GetSumEmptyByIdea", e);
                  sum = 0;//失败
              }
              return sum;
          }
          public int GetSumLessGroup(DbConnection connection)//获取词量过低的推广组个数 
          {
              int sum = 0;
              try
              {
                  MySqlString sqlText = new MySqlString();
                  List<SQLiteParameter> paras = new List<SQLiteParameter>();
                  sqlText.Append("SELECT count(1) as count  FROM (");
                  // Same per-group subquery as GetSumEmptyGroup; only the outer filter differs.
                  sqlText.Append("SELECT p.planid,p.planname,g.groupid,g.groupname,t.ideanum,t2.keynum from [Group] as g ");
                  sqlText.Append("LEFT JOIN (SELECT groupid,count(1) as ideanum from Idea GROUP BY groupid) as t ON g.groupid = t.groupid");
                  sqlText.Append(" LEFT JOIN (SELECT groupid,count(1) as keynum from KeyWord GROUP BY groupid) as t2  ON g.groupid = t2.groupid ");
                  sqlText.Append("INNER JOIN [Plan] as p ON g.planid = p.planid ");
                  sqlText.Append("ORDER BY t.ideanum , t2.keynum ASC )");
                  // A joined count is at least 1 when present and NULL when absent, and
                  // comparisons with NULL are never true. So this matches groups with exactly one
                  // idea and one to four keywords, and leaves groups lacking either kind to the
                  // empty counters. Example: 1 idea and 3 keywords counts; 1 idea and no keyword
                  // does not.
                  sqlText.Append(" as t where t.ideanum <2 and t.keynum <5");
                 
                  ICommand myCommand = new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
                  GetSQLiteDataReader(myCommand, delegate(DbDataReader reader)
                  {
                      while (reader.Read())
                      {
                          string str = reader["count"].ToString();
                          int.TryParse(str, out sum);
                      }

                  });
              }
              catch (Exception e)
              {
                  Log.MyLog.GallaLor.Print.Error("GetSumLessGroup", e);
                  sum = 0;//失败
              }
              return sum;
          }
          public int GetSumLessByKeyword(DbConnection connection)//获取关键词过低时对应的组个数 
          {
              int sum = 0;
              try
              {
                  MySqlString sqlText = new MySqlString();
                  List<SQLiteParameter> paras = new List<SQLiteParameter>();
                  sqlText.Append("SELECT count(1) as count  FROM (");
                  sqlText.Append("SELECT p.planid,p.planname,g.groupid,g.groupname,t.ideanum,t2.keynum from [Group] as g ");
                  sqlText.Append("LEFT JOIN (SELECT groupid,count(1) as ideanum from Idea GROUP BY groupid) as t ON g.groupid = t.groupid");
                  sqlText.Append(" LEFT JOIN (SELECT groupid,count(1) as keynum from KeyWord GROUP BY groupid) as t2  ON g.groupid = t2.groupid ");
                  sqlText.Append("INNER JOIN [Plan] as p ON g.planid = p.planid ");
                  sqlText.Append("ORDER BY t.ideanum , t2.keynum ASC )");
                  // Matches groups with two or more ideas and one to four keywords.
                  sqlText.Append(" as t where t.ideanum >=2 and t.keynum <5");
                 
                  ICommand myCommand = new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
                  GetSQLiteDataReader(myCommand, delegate(DbDataReader reader)
                  {
                      while (reader.Read())
                      {
                          string str = reader["count"].ToString();
                          int.TryParse(str, out sum);
                      }

                  });
              }
              catch (Exception e)
              {
                  Log.MyLog.GallaLor.Print.Error("GetSumLessByKeyword", e);
                  sum = 0;//失败
              }
              return sum;
          }
          public int GetSumLessByIdea(DbConnection connection)//获取创意过低时对应的组个数 
          {
              int sum = 0;
              try
              {
                  MySqlString sqlText = new MySqlString();
                  List<SQLiteParameter> paras = new List<SQLiteParameter>();
                  sqlText.Append("SELECT count(1) as count  FROM (");
                  sqlText.Append("SELECT p.planid,p.planname,g.groupid,g.groupname,t.ideanum,t2.keynum from [Group] as g ");
                  sqlText.Append("LEFT JOIN (SELECT groupid,count(1) as ideanum from Idea GROUP BY groupid) as t ON g.groupid = t.groupid");
                  sqlText.Append(" LEFT JOIN (SELECT groupid,count(1) as keynum from KeyWord GROUP BY groupid) as t2  ON g.groupid = t2.groupid ");
                  sqlText.Append("INNER JOIN [Plan] as p ON g.planid = p.planid ");
                  sqlText.Append("ORDER BY t.ideanum , t2.keynum ASC )");
                  // Matches groups with exactly one idea and five or more keywords. With
                  // GetSumLessGroup and GetSumLessByKeyword, this splits the groups that have both
                  // kinds but fall under a threshold into three disjoint counts.
                  sqlText.Append(" as t where t.ideanum <2 and t.keynum >=5");
                
                  ICommand myCommand = new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
                  GetSQLiteDataReader(myCommand, delegate(DbDataReader reader)
                  {
                      while (reader.Read())
                      {
                          string str = reader["count"].ToString();
                          int.TryParse(str, out sum);
                      }

                  });
              }
              catch (Exception e)
              {
                  Log.MyLog.GallaLor.Print.Error("GetSumLessByIdea", e);
                  sum = 0;//失败
              }
              return sum;
          }
          public int GetSumRepeatGroup(DbConnection connection)
          {
              int sum = 0;
              try
              {
                  MySqlString sqlText = new MySqlString();
                  List<SQLiteParameter> paras = new List<SQLiteParameter>();
                  // Counts the distinct GroupName values used by more than one [Group] row across
                  // all plans, not the rows themselves. Example: names X, X, X, Y give 1.
                  // count(GroupName) ignores NULL, so rows without a name never count as repeats.
                  sqlText.Append(" SELECT count(1) as count from ( ");
                  sqlText.Append("SELECT ");
                  sqlText.Append(" [Group].GroupName,");
                  sqlText.Append(" count([Group].GroupName) as count ");
                  sqlText.Append(" FROM [Group] ");
                  sqlText.Append(" group by  [Group].[GroupName] ) as t");
                  sqlText.Append(" WHERE t.count>1 ");
                 


                  ICommand myCommand = new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paras.ToArray() };
                  
                  GetSQLiteDataReader(myCommand, delegate(DbDataReader reader)
                  {
                      while (reader.Read())
                      {
                          string str = reader["count"].ToString();
                          // The outer count is 0 when no name repeats, so sum is 0 both then and
                          // on failure.
                          int.TryParse(str, out sum);
                      }

                  });
              }
              catch (Exception e)
              {
                  Log.MyLog.GallaLor.Print.Error("GetSumPauseGroup", e);
                  sum = 0;//失败
              }
              return sum;
          }
          public List<Model.MRepeatData> GetListRepeatGroup(DbConnection connection)
          {
              List<Model.MRepeatData> groupList = new List<Model.MRepeatData>();
              try
              {
                  List<SQLiteParameter> list = new List<SQLiteParameter>();
                  // Returns every row whose GroupName occurs more than once in the whole table, so
                  // names X, X, X give three entries. The IN subquery compares names across all
                  // groups, while the PlanID join only attaches plan data and drops groups with no
                  // plan. A name whose twin lacks a plan can therefore appear only once in the
                  // list.
                  string sqlStr = "SELECT [Plan].PlanID,[Plan].PlanName,[Group].GroupID,[Group].GroupName from [Group],[Plan]  where [Plan].PlanID = [Group].PlanID AND ([Group].GroupName)  in  (select GroupName from [Group] group by GroupName  having count(*) > 1)";
                  ICommand myCommand = new ICommand() { Connection = connection, SqlText = sqlStr, Parameters = list.ToArray() };
                  GetSQLiteDataReader(myCommand, delegate(DbDataReader reader)
                  {
                      while (reader.Read())
                      {
                          Model.MRepeatData data = new Model.MRepeatData();
                          // Values are read through ToString, so a NULL name becomes an empty
                          // string, and the IDs are converted from text by MyConvert.ToLong.
                          data.GroupName = reader[ColumnName.EGroup.GroupName.ToString()].ToString();
                          data.GroupID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EGroup.GroupID.ToString()].ToString());
                          data.PlanID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()].ToString());
                          data.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                          groupList.Add(data);
                      }

                  });
              }
              catch(Exception e)
              {
                  // On failure the error is logged, and the rows already added are still returned.
                  Log.MyLog.GallaLor.Print.Error("GetListRepeatGroup", e);
              }
              return groupList;
          }
          public List<Model.MStatusData> GetListPauseGroup(DbConnection connection)
          {
              List<Model.MStatusData> dataList = new List<Model.MStatusData>();
              try
              {
                  List<SQLiteParameter> list = new List<SQLiteParameter>();
                  // Joins on PlanID, unlike the Planuuid join in GetSelectFullCommand, and keeps
                  // only Status 32 and 33.
                  string sqlStr = "SELECT [Plan].PlanID,[Plan].PlanName,[Group].GroupID,[Group].GroupName,[Group].Status from [Group] ,[Plan] where [Plan].PlanID = [Group].PlanID   AND [Group].Status in (32,33)";
                  ICommand myCommand = new ICommand() { Connection = connection, SqlText = sqlStr, Parameters = list.ToArray() };
                  GetSQLiteDataReader(myCommand, delegate(DbDataReader reader)
                  {
                      while (reader.Read())
                      {
                          Model.MStatusData data = new Model.MStatusData();
                          data.GroupName = reader[ColumnName.EGroup.GroupName.ToString()].ToString();
                          data.GroupID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EGroup.GroupID.ToString()].ToString());
                          data.PlanID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()].ToString());
                          data.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                          data.Status = Pro.Common.MyConvert.ToInt(reader[ColumnName.EGroup.Status.ToString()].ToString());
                          // Status 32 gets the first label; every other row, which the filter
                          // limits to 33, gets the second label.
                          if (data.Status == 32)
                          {
                              data.StatusStr = "暂停推广";
                          }
                          else
                          {
                              data.StatusStr = "推广计划暂停推广";
                          }
                          dataList.Add(data);
                      }

                  });
              }
              catch (Exception e)
              {
                  Log.MyLog.GallaLor.Print.Error("GetListPauseGroup", e);
              }
              return dataList;
          }
          public List<Model.MEmptyData> GetListEmptyGroup(DbConnection connection)
          {
              List<Model.MEmptyData> dataList = new List<Model.MEmptyData>();
              try
              {
                  List<SQLiteParameter> list = new List<SQLiteParameter>();

                  MySqlString sqlText = new MySqlString();
                  // Same per-group subquery as the counters. The OR keeps groups missing ideas,
                  // keywords or both, which is the union of the three GetSumEmpty... counts.
                  sqlText.Append("SELECT *  FROM (");
                  sqlText.Append("SELECT p.planid,p.planname,g.groupid,g.groupname,t.ideanum,t2.keynum from [Group] as g ");
                  sqlText.Append("LEFT JOIN (SELECT groupid,count(1) as ideanum from Idea GROUP BY groupid) as t ON g.groupid = t.groupid");
                  sqlText.Append(" LEFT JOIN (SELECT groupid,count(1) as keynum from KeyWord GROUP BY groupid) as t2  ON g.groupid = t2.groupid ");
                  sqlText.Append("INNER JOIN [Plan] as p ON g.planid = p.planid ");
                  sqlText.Append("ORDER BY t.ideanum , t2.keynum ASC )");
                  sqlText.Append(" as t where t.ideanum ISNULL OR t.keynum ISNULL");
                 


                  ICommand myCommand = new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = list.ToArray() };
                  GetSQLiteDataReader(myCommand, delegate(DbDataReader reader)
                  {
                      while (reader.Read())
                      {
                          Model.MEmptyData data = new Model.MEmptyData();
                          // The reader is asked for PlanName, PlanID, GroupName and GroupID by
                          // enum name, while the subquery writes them in lower case.
                          data.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                          data.PlanID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()].ToString());
                          data.GroupName = reader[ColumnName.EGroup.GroupName.ToString()].ToString();
                          data.GroupID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EGroup.GroupID.ToString()].ToString());
                          // keynum or ideanum is NULL for the missing kind, and it reaches
                          // MyConvert.ToInt as the empty string that DBNull.ToString returns.
                          data.KeywordCount = Pro.Common.MyConvert.ToInt(reader["keynum"].ToString());
                          data.IdeaCount = Pro.Common.MyConvert.ToInt(reader["ideanum"].ToString());
                          dataList.Add(data);
                      }

                  });
              }
              catch (Exception e)
              {
                  Log.MyLog.GallaLor.Print.Error("GetListEmptyGroup", e);
              }
              return dataList;
          }
          public List<Model.MEmptyData> GetListLessGroup(DbConnection connection)
          {
              List<Model.MEmptyData> dataList = new List<Model.MEmptyData>();
              try
              {
                  List<SQLiteParameter> list = new List<SQLiteParameter>();

                  MySqlString sqlText = new MySqlString();

                  sqlText.Append("SELECT *  FROM (");
                  sqlText.Append("SELECT p.planid,p.planname,g.groupid,g.groupname,t.ideanum,t2.keynum from [Group] as g ");
                  sqlText.Append("LEFT JOIN (SELECT groupid,count(1) as ideanum from Idea GROUP BY groupid) as t ON g.groupid = t.groupid");
                  sqlText.Append(" LEFT JOIN (SELECT groupid,count(1) as keynum from KeyWord GROUP BY groupid) as t2  ON g.groupid = t2.groupid ");
                  sqlText.Append("INNER JOIN [Plan] as p ON g.planid = p.planid ");
                  sqlText.Append("ORDER BY t.ideanum , t2.keynum ASC )");
                  // Keeps groups that have both ideas and keywords but fewer than 2 ideas or fewer
                  // than 5 keywords, which is the union of the three GetSumLess... counts.
                  // Example: 1 idea and 10 keywords is listed; 3 ideas and 6 keywords is not; 0
                  // ideas is left to GetListEmptyGroup.
                  sqlText.Append(" as t where Not(t.ideanum ISNULL or t.keynum ISNULL) AND ( t.ideanum<2 or t.keynum <5)");
                   
       

                  ICommand myCommand = new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = list.ToArray() };
                  GetSQLiteDataReader(myCommand, delegate(DbDataReader reader)
                  {
                      while (reader.Read())
                      {
                          Model.MEmptyData data = new Model.MEmptyData();
                          data.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                          data.PlanID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()].ToString());
                          data.GroupName = reader[ColumnName.EGroup.GroupName.ToString()].ToString();
                          data.GroupID = Pro.Common.MyConvert.ToLong(reader[ColumnName.EGroup.GroupID.ToString()].ToString());
                          // Both counts are non-NULL here because the filter removed groups
                          // missing either kind.
                          data.KeywordCount = Pro.Common.MyConvert.ToInt(reader["keynum"].ToString());
                          data.IdeaCount = Pro.Common.MyConvert.ToInt(reader["ideanum"].ToString());
                          dataList.Add(data);
                      }

                  });
              }
              catch (Exception e)
              {
                  Log.MyLog.GallaLor.Print.Error("GetListLessGroup", e);
              }
              return dataList;
          }

        /// <summary>
        /// Updates the [Group] rows the wheres match with every column of the model.
        /// </summary>
        public ICommand GetUpdateCommand(System.Data.Common.DbConnection connection, MGroup mbidding, List<SqlWhere> wheres)
        {
            // Passes EGroup as the column set and "Group" as the table to the generic builder,
            // which takes its values from mbidding and its conditions from wheres.
            return GetUpdateCommand<Pro.GallaLor.DalModel.Baidu.ColumnName.EGroup>(connection, "Group", mbidding, wheres);
        }

        /// <summary>
        /// Copies the [Group] row suuid as row tuuid under the given parent.
        /// </summary>
        public ICommand GetInsertIntoSelectCommand(System.Data.Common.DbConnection connection, string parentuuid, long parentid, string suuid, string tuuid)
        {
            // Passes Groupuuid as the key column with suuid and tuuid. The dictionary pairs the
            // column Planuuid with parentuuid and PlanID with parentid, keyed by column name.
            return GetInsertIntoSelectCommand<Pro.GallaLor.DalModel.Baidu.ColumnName.EGroup>(connection, "Group", "Groupuuid", suuid, tuuid, new Dictionary<string, object>() { { "Planuuid", parentuuid }, { "PlanID", parentid } });
        }
    }
}
