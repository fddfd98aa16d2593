/*
 * Builds SQL for one SQLite report table, the one named by ModelToTableName.关键词_按天_落地页统计, and runs
 * some of it. The Get*Command methods only assemble an ICommand that carries the connection, the
 * SQL text and a parameter array; the caller must run it. GetList and ExecuteScalar build their
 * SELECT the same way and then run it through the inherited DBSqliteManager methods. Column names
 * come from the EKeywordDayLandingPageReport enum through
 * MKeywordDayLandingPageReport.GetColumnString. The WHERE, GROUP, ORDER and LIMIT pieces come from
 * MySQLTools. Each method works only on its own local builder and parameter list, so the methods
 * share no state and need no call order.
 */
using System.Collections.Generic;
using Pro.Bidding.Enum;
using Pro.BidQH360.Model.BidReport;
using Pro.BidQH360.Model.BidReport.ColumnName;
using Pro.BidSqlite;
using System.Data.Common;
using System;
using Pro.BidQH360.Dal.BidReport;
using System.Data.SQLite;
using System.Text;
namespace Pro.BidQH360.Dal.BidReport
{
/// <summary>
/// 数据访问层(基类：关键词_按天_落地页统计)
/// </summary>
public class DKeywordDayLandingPageReportBase : DBSqliteManager
{
   #region 外部方法

   #region (protected)获取“查询列枚举”所对应的字符串
   /// <summary>
   /// 获取“查询列枚举”所对应的字符串
   /// </summary>
   /// <param name="columns">查询列枚举</param>
   /// <param name="sb">字符串构建对象</param>
   [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
   protected void getColumnsStr(EKeywordDayLandingPageReport[] columns, MySqlString sb)
   {
      #region 处理参数

      // A null or empty array selects every column with a bare "*". Otherwise each enum value is
      // written as a backtick-quoted identifier, and the name comes from the enum member's own
      // ToString, not from GetColumnString. No space is written after the list. The caller appends
      // FROM straight after it, and the asterisk or the closing backtick keeps the tokens apart,
      // as in "SELECT*FROM".
      if (columns == null || columns.Length == 0)
      {
         sb.Append("*");
      }
      else
      {
         foreach (EKeywordDayLandingPageReport column in columns)
         {
            // Each column adds a space, a backtick, the name, a backtick and a comma. For
            // {AccountId, ClickWx} the loop leaves " `AccountId`, `ClickWx`," in the builder.
            sb.Append(" `" + column.ToString() + "`,");
         }
         // The trailing comma must go, because the next text callers append is FROM, and a comma
         // directly before FROM would make the statement fail to parse.
         sb.RemoveLast(",");
      }

      #endregion
   }
   #endregion

   #region (virtual)创建插入对象
   /// <summary>
   /// 创建插入对象
   /// </summary>
   /// <param name="connection">数据库连接对象</param> 
   /// <param name="model">关键词_按天_落地页统计_业务实体_获取</param>
   /// <returns>处理结果</returns>
   [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
   public virtual ICommand GetInsertCommand(
      DbConnection connection,
      MKeywordDayLandingPageReport model)
   {
      #region 初始化参数

      string sqlstr = string.Empty;

      // One parameter per column is collected here and handed to the command as an array. Each
      // ParameterName must equal the text written after @ in the VALUES list, or that placeholder
      // has no value to bind.
      List<SQLiteParameter> sqlparams = new List<SQLiteParameter>();

      #endregion

      #region 生成Sql语句

      // The statement lists all 27 columns in a fixed order, then the same 27 names again, each
      // prefixed with @, as placeholders. Here the column names are not backtick-quoted, unlike in
      // the spliced insert and the update. To add a column, extend both lists in the same position
      // and add a matching parameter below. Otherwise the placeholder set and the parameter set no
      // longer agree.
      sqlstr = @"INSERT INTO `" + ModelToTableName.关键词_按天_落地页统计 + "`" + "("
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.AccountId) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.PlanId) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.GroupId) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.KeywordId) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.IdeaId) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Searchword) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Device) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ReportDate) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickWx) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.CopyWx) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.OpenWx) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ScanWx) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Submit) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Phone) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Download) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Register) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Login) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Dialogue) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Cart) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Order) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Payment) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Signup) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Activity) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv1) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv2) + ","
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv3) + @") VALUES(@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.AccountId) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.PlanId) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.GroupId) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.KeywordId) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.IdeaId) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Searchword) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Device) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ReportDate) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickWx) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.CopyWx) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.OpenWx) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ScanWx) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Submit) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Phone) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Download) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Register) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Login) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Dialogue) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Cart) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Order) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Payment) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Signup) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Activity) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv1) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv2) + @",@"
         + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv3) + @")";
      // model is read without a null check, so a null model throws NullReferenceException at this
      // first property access. Every property is bound as it stands on the model, whether or not
      // its Is* flag is set; only the update builder looks at those flags.
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.AccountId),
         Value = model.AccountId
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.PlanId),
         Value = model.PlanId
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.GroupId),
         Value = model.GroupId
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.KeywordId),
         Value = model.KeywordId
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.IdeaId),
         Value = model.IdeaId
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Searchword),
         Value = model.Searchword
      });
      // Device is an enum on the model and is bound as its int value. GetList later reads it back
      // by unboxing to the enum type.
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Device),
         Value = (int)model.Device
      });
      // ReportDate is bound as the model's value. GetList unboxes the read value as DateTime, so
      // the stored form must come back from the reader as that type.
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ReportDate),
         Value = model.ReportDate
      });
      // The counters from ClickWx through TConv3 are bound one after another in the same way.
      // GetList reads each one back as a long.
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickWx),
         Value = model.ClickWx
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx),
         Value = model.ClickBtnWx
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.CopyWx),
         Value = model.CopyWx
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.OpenWx),
         Value = model.OpenWx
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ScanWx),
         Value = model.ScanWx
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Submit),
         Value = model.Submit
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Phone),
         Value = model.Phone
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Download),
         Value = model.Download
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Register),
         Value = model.Register
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Login),
         Value = model.Login
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Dialogue),
         Value = model.Dialogue
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Cart),
         Value = model.Cart
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Order),
         Value = model.Order
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Payment),
         Value = model.Payment
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Signup),
         Value = model.Signup
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Activity),
         Value = model.Activity
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv1),
         Value = model.TConv1
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv2),
         Value = model.TConv2
      });
      sqlparams.Add(new SQLiteParameter
      {
         ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv3),
         Value = model.TConv3
      });

      #endregion

      #region 执行sql语句并返回处理结果

      // The command is only built here, never run. It carries the same connection it was given,
      // and the SQL text and parameter array travel together inside it to whatever executes it.
      ICommand command = new ICommand();
      command.Connection = connection;
      command.SqlText = sqlstr;
      // ToArray copies the list into a new array, so nothing done to sqlparams after this point
      // changes the command.
      command.Parameters = sqlparams.ToArray();
      return command;

      #endregion
   }
   #endregion

   #region (virtual)创建批量添加对象

   /// <summary>
   /// 创建批量添加对象
   /// </summary>
   /// <param name="connection">数据库连接对象</param>
   /// <param name="models">关键词_按天_落地页统计_业务实体_获取(组)</param>
   /// <param name="pattern">拼接类型（多值，唯一，重复）</param>
   /// <returns>处理结果</returns>
   [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
   public virtual ICommand GetInsertBySplicingCommand(
      DbConnection connection,
      List<MKeywordDayLandingPageReport> models,
      EInsertPattern pattern = default(EInsertPattern))
   {
      #region 初始化参数

      // Every value below is spliced into the SQL text by MySQLTools.GetSplicingStr, so nothing is
      // added to this list and the command gets an empty parameter array.
      List<SQLiteParameter> sqlparams = new List<SQLiteParameter>();

      #endregion

      #region 生成Sql语句

      // A plain StringBuilder is used here, so the final comma is trimmed with Remove at the end
      // instead of MySqlString.RemoveLast.
      StringBuilder sqlstr = new StringBuilder();
      // pattern picks the leading statement keyword through MySQLTools.GetInsertPatternStr. When
      // the caller leaves pattern out, default(EInsertPattern), the enum's zero value, is passed
      // on.
      sqlstr.Append(MySQLTools.GetInsertPatternStr(pattern) + @" INTO `" + ModelToTableName.关键词_按天_落地页统计 + "`" + "(");
      // The column names are backtick-quoted and follow the same 27-column order as the value
      // appends inside the loop. The two sequences must stay identical, because SQL matches column
      // names to row values by position, not by name.
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.AccountId) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.PlanId) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.GroupId) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.KeywordId) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.IdeaId) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Searchword) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Device) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ReportDate) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickWx) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.CopyWx) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.OpenWx) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ScanWx) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Submit) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Phone) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Download) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Register) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Login) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Dialogue) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Cart) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Order) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Payment) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Signup) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Activity) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv1) + "`,");
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv2) + "`,");
      // The last column gets no comma, so the list closes directly before ") VALUES".
      sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv3) + "`");
      sqlstr.Append(@") VALUES");
      // Each model becomes one parenthesized row followed by a comma. For two models the text ends
      // "VALUES(...),(...)," before the final comma is removed. A null list throws
      // NullReferenceException when this foreach starts.
      foreach (MKeywordDayLandingPageReport model in models)
      {
         sqlstr.Append(@"(");
         // GetSplicingStr turns each value into literal SQL text. How strings such as Searchword
         // and dates such as ReportDate are rendered depends entirely on that helper.
         sqlstr.Append(MySQLTools.GetSplicingStr(model.AccountId) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.PlanId) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.GroupId) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.KeywordId) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.IdeaId) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.Searchword) + @",");
         // Device is spliced as its int value, the same form in which the single-row insert and
         // the update bind it.
         sqlstr.Append(MySQLTools.GetSplicingStr((int)model.Device) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.ReportDate) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.ClickWx) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.ClickBtnWx) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.CopyWx) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.OpenWx) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.ScanWx) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.Submit) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.Phone) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.Download) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.Register) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.Login) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.Dialogue) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.Cart) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.Order) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.Payment) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.Signup) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.Activity) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.TConv1) + @",");
         sqlstr.Append(MySQLTools.GetSplicingStr(model.TConv2) + @",");
         // TConv3 ends the row with no comma of its own; the comma between rows comes from the
         // "),".
         sqlstr.Append(MySQLTools.GetSplicingStr(model.TConv3) + @"");
         sqlstr.Append(@"),");
      }
      // Deletes the comma after the last row, so "...(...)," becomes "...(...)".
      sqlstr.Remove(sqlstr.Length - 1, 1);

      #endregion

      #region 执行sql语句并返回处理结果

      ICommand command = new ICommand();
      command.Connection = connection;
      command.SqlText = sqlstr.ToString();
      command.Parameters = sqlparams.ToArray();
      return command;

      #endregion
   }

   #endregion

   #region (virtual)创建修改对象
   /// <summary>
   /// 创建修改对象
   /// </summary>
   /// <param name="connection">数据库连接对象</param> 
   /// <param name="model">关键词_按天_落地页统计_业务实体_获取</param>
   /// <param name="wheres">查询条件语句集合</param>
   /// <returns>处理结果</returns>
   [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
   public virtual ICommand GetUpdateCommand(
      DbConnection connection,
      MKeywordDayLandingPageReport model,
      List<SqlWhere> wheres = null)
   {
      #region 初始化参数

      // sqlstr is a MySqlString because RemoveLast and MySQLTools.GetWhere both work on that type
      // and take it by reference.
      MySqlString sqlstr = new MySqlString(2048);
      // isupdate records whether any Is* flag was set. The end of the method uses it to choose
      // between a real UPDATE and a placeholder command.
      bool isupdate = false;
      List<SQLiteParameter> sqlparams = new List<SQLiteParameter>();

      #endregion

      #region 生成Sql语句

      // The SET list is driven by the model's Is* flags. Only flagged properties are written, so
      // the update changes just those columns and leaves the rest of each matching row untouched.
      sqlstr.Append("UPDATE `" + ModelToTableName.关键词_按天_落地页统计 + "`" + " SET ");

      // Each flagged column follows one pattern: append "`name`=@name," with name taken from
      // GetColumnString, and add a parameter with the same name. With only IsPlanId and IsCart
      // set, two assignments and two parameters are produced, in the order of these blocks.
      if (model.IsAccountId)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.AccountId) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.AccountId) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.AccountId),
            Value = model.AccountId
         });
      }

      if (model.IsPlanId)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.PlanId) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.PlanId) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.PlanId),
            Value = model.PlanId
         });
      }

      if (model.IsGroupId)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.GroupId) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.GroupId) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.GroupId),
            Value = model.GroupId
         });
      }

      if (model.IsKeywordId)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.KeywordId) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.KeywordId) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.KeywordId),
            Value = model.KeywordId
         });
      }

      if (model.IsIdeaId)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.IdeaId) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.IdeaId) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.IdeaId),
            Value = model.IdeaId
         });
      }

      if (model.IsSearchword)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Searchword) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Searchword) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Searchword),
            Value = model.Searchword
         });
      }

      // Device is bound as its int value, as in both insert builders, so stored values stay
      // comparable across the write paths.
      if (model.IsDevice)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Device) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Device) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Device),
            Value = (int)model.Device
         });
      }

      if (model.IsReportDate)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ReportDate) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ReportDate) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ReportDate),
            Value = model.ReportDate
         });
      }

      if (model.IsClickWx)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickWx) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickWx) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickWx),
            Value = model.ClickWx
         });
      }

      if (model.IsClickBtnWx)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx),
            Value = model.ClickBtnWx
         });
      }

      if (model.IsCopyWx)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.CopyWx) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.CopyWx) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.CopyWx),
            Value = model.CopyWx
         });
      }

      if (model.IsOpenWx)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.OpenWx) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.OpenWx) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.OpenWx),
            Value = model.OpenWx
         });
      }

      if (model.IsScanWx)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ScanWx) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ScanWx) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ScanWx),
            Value = model.ScanWx
         });
      }

      if (model.IsSubmit)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Submit) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Submit) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Submit),
            Value = model.Submit
         });
      }

      if (model.IsPhone)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Phone) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Phone) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Phone),
            Value = model.Phone
         });
      }

      if (model.IsDownload)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Download) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Download) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Download),
            Value = model.Download
         });
      }

      if (model.IsRegister)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Register) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Register) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Register),
            Value = model.Register
         });
      }

      if (model.IsLogin)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Login) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Login) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Login),
            Value = model.Login
         });
      }

      if (model.IsDialogue)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Dialogue) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Dialogue) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Dialogue),
            Value = model.Dialogue
         });
      }

      if (model.IsCart)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Cart) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Cart) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Cart),
            Value = model.Cart
         });
      }

      if (model.IsOrder)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Order) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Order) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Order),
            Value = model.Order
         });
      }

      if (model.IsPayment)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Payment) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Payment) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Payment),
            Value = model.Payment
         });
      }

      if (model.IsSignup)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Signup) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Signup) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Signup),
            Value = model.Signup
         });
      }

      if (model.IsActivity)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Activity) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Activity) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Activity),
            Value = model.Activity
         });
      }

      if (model.IsTConv1)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv1) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv1) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv1),
            Value = model.TConv1
         });
      }

      if (model.IsTConv2)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv2) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv2) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv2),
            Value = model.TConv2
         });
      }

      if (model.IsTConv3)
      {
         isupdate = true;
         sqlstr.Append("`" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv3) + "`=@" + MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv3) + ",");
         sqlparams.Add(new SQLiteParameter
         {
            ParameterName = MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv3),
            Value = model.TConv3
         });
      }
      // Drops the comma left by the last assignment. " WHERE " is appended before any condition is
      // known, and GetWhere below supplies everything that follows it.
      sqlstr.RemoveLast(",");
      sqlstr.Append(" WHERE ");

      #endregion

      #region 执行sql语句并返回处理结果

      // With no flag set there is nothing to assign. Instead of an UPDATE with an empty SET list,
      // the method returns a command whose text is "SELECT 0" with no parameters. wheres is not
      // used in that case, and running the command writes nothing.
      if (!isupdate)
      {
         return new ICommand
         {
            Connection = connection,
            SqlText = "SELECT 0"
         };
      }
      else
      {
         // GetWhere appends the conditions after " WHERE ". Both arguments are passed by ref, so
         // the condition parameters are added to the same list that already holds the SET
         // parameters. The final array therefore carries the SET values first and the condition
         // values after them.
         if (wheres == null)
         {
            MySQLTools.GetWhere(wheres, ref sqlstr, ref sqlparams);
         }
         else
         {
            MySQLTools.GetWhere(wheres,ref sqlstr,ref sqlparams);
         }
      
         // The returned command binds the SET and WHERE parameters together from a single array;
         // nothing is executed here.
         ICommand command = new ICommand();
         command.Connection = connection;
         command.SqlText = sqlstr.ToString();
         command.Parameters = sqlparams.ToArray();
         return command;
      }

      #endregion
   }
   #endregion

   #region (virtual)创建删除对象
   /// <summary>
   /// 创建删除对象
   /// </summary>
   /// <param name="connection">数据库连接对象</param>
   /// <param name="wheres">查询条件语句集合</param>
   /// <returns>处理结果</returns>
   [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
   public virtual ICommand GetDeleteCommand(
      DbConnection connection,
      List<SqlWhere> wheres)
   {
      #region 初始化参数

      MySqlString sqlstr = new MySqlString();
      List<SQLiteParameter> sqlparams = new List<SQLiteParameter>();
      // Only " WHERE" is written here. The conditions, and any parameters they need, come entirely
      // from MySQLTools.GetWhere, so which rows are deleted depends wholly on what wheres
      // contains.
      sqlstr.Append("DELETE FROM `" + ModelToTableName.关键词_按天_落地页统计 + "`" + " WHERE");

      #endregion

      #region 生成Sql语句

      MySQLTools.GetWhere(wheres, ref sqlstr, ref sqlparams);

      #endregion

      #region 执行sql语句并返回处理结果

      ICommand command = new ICommand();
      command.Connection = connection;
      // As with the other builders, the command is returned without being run, and the caller
      // decides when and whether to execute it.
      command.SqlText = sqlstr.ToString();
      command.Parameters = sqlparams.ToArray();
      return command;

      #endregion
   }

   #endregion

   #region (virtual)创建获取对象(单列)
   /// <summary>
   /// 创建获取对象(单列)
   /// </summary>
   /// <param name="connection">数据库连接对象</param>
   /// <param name="wheres">查询条件语句集合</param>
   /// <param name="sorts">排序语句</param>
   /// <param name="group">分组语句</param>
   /// <param name="limit">限制语句</param>
   /// <param name="column">查询列</param>
   /// <returns>处理结果</returns>
   [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
   public virtual ICommand GetSelectCommand(
      DbConnection connection,
      List<SqlWhere> wheres,
      List<SqlSort> sorts,
      SqlGroup group,
      SqlLimit limit,
      string column)
   {
      #region 初始化参数

      MySqlString sqlstr = new MySqlString();
      List<SQLiteParameter> sqlparams = new List<SQLiteParameter>();
      // column is placed between SELECT and FROM with no spacing added, so the caller must supply
      // the spaces. For example, " COUNT(*) " yields "SELECT COUNT(*) FROM `...` WHERE". The text
      // is used as given: it is not quoted or checked against the enum.
      sqlstr.Append("SELECT" + column + "FROM `" + ModelToTableName.关键词_按天_落地页统计 + "`" + " WHERE");

      #endregion

      #region 生成Sql语句

      // The clauses are added in this order: conditions, group, sort, limit. Each is produced by
      // MySQLTools from its argument.
      MySQLTools.GetWhere(wheres, ref sqlstr, ref sqlparams);
      // GROUP BY, ORDER BY and LIMIT must appear in this sequence in SQL, so swapping these
      // appends would produce a statement that fails to parse.
      sqlstr.Append(MySQLTools.GroupToString(group));
      sqlstr.Append(MySQLTools.SortToString(sorts));
      sqlstr.Append(MySQLTools.LimitToString(limit));

      #endregion

      #region 执行sql语句并返回处理结果

      ICommand command = new ICommand();
      command.Connection = connection;
      command.SqlText = sqlstr.ToString();
      // Only the where conditions contribute parameters; group, sort and limit are appended as
      // literal text produced by MySQLTools.
      command.Parameters = sqlparams.ToArray();
      return command;

      #endregion
   }
   #endregion

   #region (virtual)创建获取对象(多列)
   /// <summary>
   /// 创建获取对象(多列)
   /// </summary>
   /// <param name="connection">数据库连接对象</param>
   /// <param name="wheres">查询条件语句集合</param>
   /// <param name="sorts">排序语句</param>
   /// <param name="group">分组语句</param>
   /// <param name="limit">限制语句</param>
   /// <param name="columns">查询列枚举</param>
   /// <returns>处理结果</returns>
   [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
   public virtual ICommand GetSelectCommand(
      DbConnection connection,
      List<SqlWhere> wheres,
      List<SqlSort> sorts,
      SqlGroup group,
      SqlLimit limit,
      params EKeywordDayLandingPageReport[] columns)
   {
      #region 初始化参数

      MySqlString sqlstr = new MySqlString();
      List<SQLiteParameter> sqlparams = new List<SQLiteParameter>();
      // The column list is built inline with the same rules as getColumnsStr, except that the
      // names come from MKeywordDayLandingPageReport.GetColumnString instead of the enum's
      // ToString.
      sqlstr.Append("SELECT");

      #endregion

      #region 生成Sql语句

      // Because columns is a params array, a call with no column arguments passes an empty array,
      // and that selects "*" just as null does.
      if (columns == null || columns.Length == 0)
      {
         sqlstr.Append("*");
      }
      else
      {
         foreach (EKeywordDayLandingPageReport column in columns)
         {
            // Each name is backtick-quoted with a leading space and a trailing comma. RemoveLast
            // then drops the last comma so that FROM can follow directly.
            sqlstr.Append(" `" + MKeywordDayLandingPageReport.GetColumnString(column) + "`,");
         }
         sqlstr.RemoveLast(",");
      }
      // FROM has no leading space; the preceding "*" or closing backtick separates it from the
      // column list.
      sqlstr.Append("FROM `" + ModelToTableName.关键词_按天_落地页统计 + "`" + " WHERE");
      // From here the clause order matches the single-column overload: conditions with their
      // parameters, then group, sort and limit.
      MySQLTools.GetWhere(wheres, ref sqlstr, ref sqlparams);
      sqlstr.Append(MySQLTools.GroupToString(group));
      sqlstr.Append(MySQLTools.SortToString(sorts));
      sqlstr.Append(MySQLTools.LimitToString(limit));

      #endregion

      #region 执行sql语句并返回处理结果

      ICommand command = new ICommand();
      command.Connection = connection;
      command.SqlText = sqlstr.ToString();
      // The parameter array holds only what GetWhere added, because the column list and the other
      // clauses are plain text.
      command.Parameters = sqlparams.ToArray();
      return command;

      #endregion
   }
   #endregion

   #region 获取List集合
   /// <summary>
   /// 获取List集合
   /// </summary>
   /// <param name="connection">数据库连接对象</param>
   /// <param name="wheres">查询条件语句集合</param>
   /// <param name="sorts">排序语句集合</param>
   /// <param name="group">分组语句</param>
   /// <param name="limit">限制语句</param>   
   /// <param name="columns">查询列枚举</param>
   /// <returns>List集合</returns>
   [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
   public List<MKeywordDayLandingPageReport> GetList(
      DbConnection connection,
      List<SqlWhere> wheres,
      List<SqlSort> sorts,
      SqlGroup group,
      SqlLimit limit,
      params EKeywordDayLandingPageReport[] columns)
   {
      #region 初始化参数

      MySqlString sqlstr = new MySqlString();
      List<SQLiteParameter> sqlparams = new List<SQLiteParameter>();
      // The query text is assembled as in the multi-column select. This method also runs it and
      // turns each row into a model, instead of returning a command.
      sqlstr.Append("SELECT");
      #endregion

      #region 生成Sql语句

      // getColumnsStr writes the column list. The same columns array also drives DicBools below,
      // so the row reader asks only for the columns that were requested.
      this.getColumnsStr(columns, sqlstr);

      sqlstr.Append("FROM `" + ModelToTableName.关键词_按天_落地页统计 + "`" + " WHERE");

      MySQLTools.GetWhere(wheres, ref sqlstr, ref sqlparams);

      sqlstr.Append(MySQLTools.GroupToString(group));

      sqlstr.Append(MySQLTools.SortToString(sorts));

      sqlstr.Append(MySQLTools.LimitToString(limit));

      #endregion

      #region 初始化方法参数

      // DicBools holds, for each enum value, whether that column is read from every row.
      Dictionary<EKeywordDayLandingPageReport, bool> DicBools = new Dictionary<EKeywordDayLandingPageReport, bool>();

      // Enum.GetValues returns every member of the enum, so every key looked up in the row loop
      // exists. When no columns are requested, all entries start true, to match SELECT *;
      // otherwise all start false.
      foreach (EKeywordDayLandingPageReport value in System.Enum.GetValues(typeof(EKeywordDayLandingPageReport)))
      {
         DicBools[value] = columns == null || columns.Length == 0;
      }

      // The requested columns are then switched on, and a duplicate just sets the same key again.
      // For columns {AccountId, ClickWx}, exactly those two stay true, so each model gets only
      // SetAccountId and SetClickWx called and its other properties keep their defaults.
      if (columns != null)
      {
         foreach (EKeywordDayLandingPageReport column in columns)
         {
            DicBools[column] = true;
         }
      }

      #endregion

      #region 设置回调方法

      // Models are gathered from inside the reader callback, and list is returned once
      // GetDataReader has returned.
      List<MKeywordDayLandingPageReport> list = new List<MKeywordDayLandingPageReport>();
      // GetDataReader is inherited from DBSqliteManager. It receives the connection both as an
      // argument and inside the command, and it hands the reader to the lambda below.
      this.GetDataReader(connection, new ICommand
      {
         Connection = connection,
         SqlText = sqlstr.ToString(),
         Parameters = sqlparams.ToArray()
      }, (reader) =>
      {
         // Each row produces a new model. A property can stay unset for two reasons: its column
         // was not requested, or the row held NULL in that column.
         while (reader.Read())
         {
            MKeywordDayLandingPageReport model = new MKeywordDayLandingPageReport();
            // obj is reassigned before each test, so a value from one column is never carried into
            // the next.
            object obj = null;
            // Columns are read by name through GetColumnString, so their position in the SELECT
            // list does not matter. A DBNull value skips the setter. The cast is an unboxing,
            // which needs the reader to return exactly a long; any other boxed numeric type throws
            // InvalidCastException.
            if (DicBools[EKeywordDayLandingPageReport.AccountId])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.AccountId)];
               if (obj != DBNull.Value) model.SetAccountId((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.PlanId])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.PlanId)];
               if (obj != DBNull.Value) model.SetPlanId((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.GroupId])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.GroupId)];
               if (obj != DBNull.Value) model.SetGroupId((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.KeywordId])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.KeywordId)];
               if (obj != DBNull.Value) model.SetKeywordId((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.IdeaId])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.IdeaId)];
               if (obj != DBNull.Value) model.SetIdeaId((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.Searchword])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Searchword)];
               // Searchword is unboxed as a string. DBNull skips the setter, so SetSearchword is
               // never called with null from this path.
               if (obj != DBNull.Value) model.SetSearchword((string)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.Device])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Device)];
               // The value is unboxed straight to EDeviceType. The runtime accepts this only when
               // the boxed value has the enum's underlying integer type; the write paths store the
               // enum as int.
               if (obj != DBNull.Value) model.SetDevice((Pro.Bidding.Enum.BidEnum.EDeviceType)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.ReportDate])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ReportDate)];
               // ReportDate must come back from the reader as a DateTime. If the provider returns
               // the stored value as text or as a number, this unboxing throws.
               if (obj != DBNull.Value) model.SetReportDate((DateTime)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.ClickWx])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickWx)];
               // ClickWx and every counter after it follow the AccountId pattern: lookup by name,
               // DBNull check, unboxing to long, then the setter.
               if (obj != DBNull.Value) model.SetClickWx((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.ClickBtnWx])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ClickBtnWx)];
               if (obj != DBNull.Value) model.SetClickBtnWx((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.CopyWx])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.CopyWx)];
               if (obj != DBNull.Value) model.SetCopyWx((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.OpenWx])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.OpenWx)];
               if (obj != DBNull.Value) model.SetOpenWx((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.ScanWx])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.ScanWx)];
               if (obj != DBNull.Value) model.SetScanWx((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.Submit])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Submit)];
               if (obj != DBNull.Value) model.SetSubmit((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.Phone])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Phone)];
               if (obj != DBNull.Value) model.SetPhone((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.Download])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Download)];
               if (obj != DBNull.Value) model.SetDownload((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.Register])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Register)];
               if (obj != DBNull.Value) model.SetRegister((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.Login])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Login)];
               if (obj != DBNull.Value) model.SetLogin((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.Dialogue])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Dialogue)];
               if (obj != DBNull.Value) model.SetDialogue((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.Cart])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Cart)];
               if (obj != DBNull.Value) model.SetCart((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.Order])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Order)];
               if (obj != DBNull.Value) model.SetOrder((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.Payment])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Payment)];
               if (obj != DBNull.Value) model.SetPayment((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.Signup])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Signup)];
               if (obj != DBNull.Value) model.SetSignup((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.Activity])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.Activity)];
               if (obj != DBNull.Value) model.SetActivity((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.TConv1])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv1)];
               if (obj != DBNull.Value) model.SetTConv1((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.TConv2])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv2)];
               if (obj != DBNull.Value) model.SetTConv2((long)obj);
            }
            if (DicBools[EKeywordDayLandingPageReport.TConv3])
            {
               obj = reader[MKeywordDayLandingPageReport.GetColumnString(EKeywordDayLandingPageReport.TConv3)];
               if (obj != DBNull.Value) model.SetTConv3((long)obj);
            }
            // Every row is added, even one whose requested columns were all NULL, so the list
            // holds one model per returned row, in reader order.
            list.Add(model);
         }
      });
      return list;

      #endregion
   }
   #endregion

   #region 获取一对象(选中列第一行第一列数据)
   /// <summary>
   /// 获取一对象(选中列第一行第一列数据)
   /// </summary>
   /// <param name="connection">数据库连接对象</param>
   /// <param name="wheres">查询条件语句集合</param>
   /// <param name="sorts">排序语句</param>   
   /// <param name="group">分组语句</param>
   /// <param name="limit">限制语句</param>   
   /// <param name="sarchvalue">查询键值指令</param>   
   /// <returns>处理结果</returns>
   [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
   public object ExecuteScalar(
      DbConnection connection,
      List<SqlWhere> wheres,
      List<SqlSort> sorts,
      SqlGroup group,
      SqlLimit limit,
      string sarchvalue)
   {
      #region 初始化参数

      MySqlString sqlstr = new MySqlString();
      List<SQLiteParameter> sqlparams = new List<SQLiteParameter>();
      // Unlike GetList, this method maps nothing and returns whatever the inherited ExecuteScalar
      // produces.
      sqlstr.Append("SELECT");

      #endregion

      #region 生成Sql语句

      // sarchvalue is appended directly after SELECT with no space, while the FROM text below
      // brings its own leading space. For example, " COUNT(*)" gives "SELECT COUNT(*) FROM `...`
      // WHERE". The text is not quoted or checked.
      sqlstr.Append(sarchvalue);
      sqlstr.Append(" FROM `" + ModelToTableName.关键词_按天_落地页统计 + "`" + " WHERE");
      // Clause order matches the other selects: conditions with their parameters, then group, sort
      // and limit.
      MySQLTools.GetWhere(wheres, ref sqlstr, ref sqlparams);
      sqlstr.Append(MySQLTools.GroupToString(group));
      sqlstr.Append(MySQLTools.SortToString(sorts));
      sqlstr.Append(MySQLTools.LimitToString(limit));

      #endregion

      #region 执行命令并返回处理结果

      // The work goes to the inherited ExecuteScalar overload that takes a connection and a
      // command. Its result is passed back unchanged as object, so the caller has to cast it to
      // the expected type.
      return this.ExecuteScalar(connection, new ICommand
      {
         Connection = connection,
         SqlText = sqlstr.ToString(),
         Parameters = sqlparams.ToArray()
      });
      #endregion
   }
   #endregion
   #endregion
}
}
