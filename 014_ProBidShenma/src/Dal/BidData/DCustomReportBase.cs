/*
 * Builds SQLite commands for the custom report table and, in GetList and ExecuteScalar, also runs
 * them through the DBSqliteManager base. The insert, update, delete and select methods each write
 * SQL text into a string builder and collect a list of SQLiteParameter objects; the spliced insert
 * leaves that list empty. Each then wraps the text, the parameters and the caller's connection in
 * an ICommand, which the caller executes. Table and column names come from MCustomReportBase,
 * while MySQLTools supplies the where, group, sort and limit fragments and the spliced literal
 * values, so those helpers decide the exact text after each fixed prefix. GetList maps reader rows
 * back into MCustomReport models and reads only the columns that the query selected. Every method
 * is marked NoInlining, so the JIT keeps each one as its own call frame.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using System.Data.SQLite;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData.ColumnName;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Dal.BidData
{
    /// <summary>  
    /// 数据访问类MCustomReport  
    /// </summary>
    public class DCustomReportBase:DBSqliteManager
    {
        #region 公共代码

        /// <summary>
        /// Writes the select list used by GetList into sb. It writes a star when no columns are
        /// given; otherwise it writes the columns joined by commas. Each column's text comes from
        /// string concatenation with the enum value, which yields the enum member's name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void getColumnsStr(ECustomReport[] columns, MySqlString sb)
        {
            // A null array and an empty one are treated the same, so calling GetList with no
            // column arguments selects every column. GetList's DicBools setup relies on this same
            // rule.
            if (columns == null || columns.Length == 0)
                sb.Append(" * ");
            else
            {
                // Example: columns {PlanID, GroupID} appends " PlanID, GroupID," here. The
                // trailing separator is handled on the next step.
                foreach (ECustomReport column in columns)
                    sb.Append(" " + column + ",");
                // The loop leaves a comma after the final column, and RemoveLast is called with
                // that comma before the caller appends " from ".
                sb.RemoveLast(",");
            }
        }

        #endregion


        #region Insert部分

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="connection">来自数据库连接工厂</param>
        /// <param name="model">所有字段数据 </param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertCommand(DbConnection connection, MCustomReport model)
        {
            // Builds a single-row insert covering all 19 columns, with every value bound through a
            // named parameter rather than written into the text. The empty starting value is
            // replaced by the full statement a few lines below.
            String sql = String.Empty;
            // One parameter is added per column, so the finished array holds 19 entries.
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            // The statement has the shape insert into <table> ( c1, ..., c19 ) values (@c1, ...,
            // @c19 ). SQL pairs the column list with the values list by position. A column added,
            // removed or moved in one list must be changed the same way in the other list, and it
            // also needs a matching parameter below.
            sql = "insert into " + MCustomReportBase.cCustomReport + " ( "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.KeywordID) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.PlanID) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.GroupID) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.IdeaID) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.ReportDate) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.DeviceType) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulConversation) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumConversation) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulCustomer) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumCustomer) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Message) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumMessage) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved1) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved2) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved3) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved4) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved5) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved6) + ", "
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.LastUpdateTime) + " ) "
            + " values (@" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.KeywordID) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.PlanID) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.GroupID) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.IdeaID) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.ReportDate) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.DeviceType) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulConversation) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumConversation) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulCustomer) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumCustomer) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Message) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumMessage) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved1) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved2) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved3) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved4) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved5) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved6) + ",@"
            + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.LastUpdateTime) + " ) "
            ;
            // Each placeholder in the values list needs a parameter whose ParameterName is the
            // same column string. The names here are given without the @ that the SQL text uses.
            // The Add calls follow the column order, one per placeholder.
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.KeywordID),
                Value = model.KeywordID,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.PlanID),
                Value = model.PlanID,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.GroupID),
                Value = model.GroupID,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.IdeaID),
                Value = model.IdeaID,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.ReportDate),
                Value = model.ReportDate,
            });
            // DeviceType is an enum on the model, so it is stored as its int value. The spliced
            // insert and the default where clause in GetUpdateCommand use the same int conversion,
            // so the stored value and the compared value have the same form.
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.DeviceType),
                Value = (int)model.DeviceType,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulConversation),
                Value = model.UsefulConversation,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumConversation),
                Value = model.SumConversation,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulCustomer),
                Value = model.UsefulCustomer,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumCustomer),
                Value = model.SumCustomer,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Message),
                Value = model.Message,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumMessage),
                Value = model.SumMessage,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved1),
                Value = model.Reserved1,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved2),
                Value = model.Reserved2,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved3),
                Value = model.Reserved3,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved4),
                Value = model.Reserved4,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved5),
                Value = model.Reserved5,
            });
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved6),
                Value = model.Reserved6,
            });
            // LastUpdateTime is taken from the model as given. Nothing in this method stamps the
            // current time, so the caller has to set it.
            parms.Add(new SQLiteParameter
            {
                ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.LastUpdateTime),
                Value = model.LastUpdateTime,
            });

            // Nothing is executed here. The ICommand only carries the connection, the text and the
            // parameter array, and the caller decides when it runs.
            ICommand command = new ICommand
                                    {
                                        Connection = connection,
                                        SqlText = sql,
                                        Parameters = parms.ToArray()
                                    };

            return command;
        }

        /// <summary>
        /// 插入数据(拼接)(无参数)
        /// </summary>
        /// <param name="connection">来自数据库连接工厂</param>
        /// <param name="models">所有字段数据 </param>
        /// <param name="pattern">插入模式</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetInsertBySplicingCommand(DbConnection connection, List<MCustomReport> models, EInsertPattern pattern = EInsertPattern.Ignore)
        {
            // Builds a multi-row insert whose values are written straight into the SQL text by
            // MySQLTools.GetSplicingStr instead of being bound as parameters. One statement
            // carries every model in the list.
            ICommand command = new ICommand();
            // No parameter is ever added to this list, so the returned command's Parameters is an
            // empty array.
            List<SQLiteParameter> pars = new List<SQLiteParameter>();
            // A plain StringBuilder is used here, unlike the MySqlString in the other builders.
            // That is why the final comma is removed with Remove by index further down.
            StringBuilder sb = new StringBuilder();
            // The statement's opening words come from MySQLTools.GetInsertPatternStr for the
            // chosen pattern, which defaults to Ignore. The table name follows, then the same 19
            // columns in the same order as GetInsertCommand.
            sb.Append(MySQLTools.GetInsertPatternStr(pattern) + " " + MCustomReportBase.cCustomReport + "("
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.KeywordID) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.PlanID) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.GroupID) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.IdeaID) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.ReportDate) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.DeviceType) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulConversation) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumConversation) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulCustomer) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumCustomer) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Message) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumMessage) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved1) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved2) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved3) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved4) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved5) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved6) + ", "
               + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.LastUpdateTime) + ")")
               ;
            sb.Append(" values ");
            // Each model becomes one parenthesised tuple, and its values must be appended in
            // exactly the column order written above. A null models list throws at this foreach,
            // before any command is built.
            foreach (MCustomReport model in models)
            {
                // GetSplicingStr turns each field into its literal SQL text, so quoting and
                // formatting of strings, dates and doubles are decided inside that helper.
                sb.Append("(" + MySQLTools.GetSplicingStr(model.KeywordID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.PlanID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.GroupID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.IdeaID) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.ReportDate) + ",");
                // DeviceType is spliced as its int value, matching the int that the parameterised
                // insert stores.
                sb.Append(MySQLTools.GetSplicingStr((int)model.DeviceType) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.UsefulConversation) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.SumConversation) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.UsefulCustomer) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.SumCustomer) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.Message) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.SumMessage) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.Reserved1) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.Reserved2) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.Reserved3) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.Reserved4) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.Reserved5) + ",");
                sb.Append(MySQLTools.GetSplicingStr(model.Reserved6) + ",");
                // Every tuple, the last one included, ends with "),". Example: two models give "
                // values (...),(...),".
                sb.Append(MySQLTools.GetSplicingStr(model.LastUpdateTime) + "),");
            }
            // Drops the single final character, which is the comma after the last tuple. With an
            // empty models list no tuple is written. The character removed is then the trailing
            // space of " values ", and the statement ends with no rows after it.
            sb.Remove(sb.Length - 1, 1);
            // The command's fields are assigned one by one here; the effect matches the object
            // initializers used in the other builder methods.
            command.Connection = connection;
            command.SqlText = sb.ToString();
            command.Parameters = pars.ToArray();
            return command;

        }
 
        #endregion

        #region update部分

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="connection">来自数据库连接工厂</param>
        /// <param name="model">所有字段数据 </param>
        /// <param name="wheres">更新条件,如果为空只根据model生成where语句</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetUpdateCommand(DbConnection connection, MCustomReport model, List<SqlWhere> wheres)
        {
            // Builds an update that sets only the fields the model marks as changed. It then
            // limits the update either to the model's KeywordID, ReportDate and DeviceType or to
            // the caller's conditions.
            MySqlString sb = new MySqlString(2048);
            // isUpdate records whether any Is flag was set, and it decides below whether a real
            // statement is returned at all.
            bool isUpdate = false;//是否有更新数据
            List<SQLiteParameter> pars = new List<SQLiteParameter>();
            // KeywordID, ReportDate and DeviceType have no branch in the set list below, so this
            // method never changes them. They serve as the default row key instead.
            sb.Append("update " + MCustomReportBase.cCustomReport + " set ");

            // Each field follows the same pattern. When the model's Is flag is true, the code
            // appends "column = @column, " and adds a parameter of the same name holding the
            // model's value. A field whose flag is false is left out, so its stored value stays as
            // it is.
            if (model.IsPlanID)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.PlanID) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.PlanID) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.PlanID),
                    Value = model.PlanID,
                });
            }
            if (model.IsGroupID)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.GroupID) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.GroupID) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.GroupID),
                    Value = model.GroupID,
                });
            }
            if (model.IsIdeaID)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.IdeaID) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.IdeaID) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.IdeaID),
                    Value = model.IdeaID,
                });
            }
            if (model.IsUsefulConversation)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulConversation) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulConversation) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulConversation),
                    Value = model.UsefulConversation,
                });
            }
            if (model.IsSumConversation)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumConversation) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumConversation) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumConversation),
                    Value = model.SumConversation,
                });
            }
            if (model.IsUsefulCustomer)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulCustomer) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulCustomer) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulCustomer),
                    Value = model.UsefulCustomer,
                });
            }
            if (model.IsSumCustomer)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumCustomer) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumCustomer) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumCustomer),
                    Value = model.SumCustomer,
                });
            }
            if (model.IsMessage)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Message) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Message) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Message),
                    Value = model.Message,
                });
            }
            if (model.IsSumMessage)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumMessage) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumMessage) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumMessage),
                    Value = model.SumMessage,
                });
            }
            // The six reserved fields are handled like the others. GetList expects Reserved1, 3
            // and 5 to come back from the reader as Int64, and Reserved2, 4 and 6 as Double.
            if (model.IsReserved1)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved1) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved1) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved1),
                    Value = model.Reserved1,
                });
            }
            if (model.IsReserved2)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved2) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved2) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved2),
                    Value = model.Reserved2,
                });
            }
            if (model.IsReserved3)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved3) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved3) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved3),
                    Value = model.Reserved3,
                });
            }
            if (model.IsReserved4)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved4) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved4) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved4),
                    Value = model.Reserved4,
                });
            }
            if (model.IsReserved5)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved5) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved5) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved5),
                    Value = model.Reserved5,
                });
            }
            if (model.IsReserved6)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved6) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved6) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved6),
                    Value = model.Reserved6,
                });
            }
            // LastUpdateTime is written only when its flag is set, like any other field. It is not
            // refreshed automatically by this update.
            if (model.IsLastUpdateTime)
            {
                isUpdate = true;
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.LastUpdateTime) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.LastUpdateTime) + ", ");
                pars.Add(new SQLiteParameter
                {
                    ParameterName = MCustomReportBase.GetColumnString(ColumnName.ECustomReport.LastUpdateTime),
                    Value = model.LastUpdateTime,
                });
            }

            // Every set branch ends with ", ", so the comma after the last assignment is handed to
            // RemoveLast before the where clause is added.
            sb.RemoveLast(",");

            // " where 1=1 " is always true, so every condition added afterwards, whether the
            // default key or the caller's conditions through GetWhere, can begin with " and ".
            sb.Append(" where 1=1 ");
            // This check runs after the set text is built but before any where parameter is added.
            // With no flag set, the built text is dropped. The caller gets a command whose SqlText
            // is the literal "not Update" and to which no parameters are assigned, and the caller
            // needs to recognise that text before running the command.
            if (!isUpdate)//没更新字段直接退出
            {
                return new ICommand { Connection = connection, SqlText = "not Update" };
            }
            // A null wheres selects the default key, which is the row whose KeywordID, ReportDate
            // and DeviceType equal the model's values. An empty but non-null list goes to GetWhere
            // instead, and in that case the model's key fields are not used at all.
            if (wheres == null)
            {
                sb.Append(" and ");
                // Example with only IsPlanID set and wheres null: update <table> set <PlanID> =
                // @<PlanID> where 1=1 and <KeywordID> = @<KeywordID> and <ReportDate> =
                // @<ReportDate> and <DeviceType> = @<DeviceType>, carrying four parameters.
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.KeywordID) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.KeywordID));
                // The key parameters are named with the enum member's ToString, while the
                // placeholders in the text use GetColumnString. Both must give the same string for
                // these parameters to match their @ names.
                pars.Add(new SQLiteParameter
                {
                    ParameterName = ColumnName.ECustomReport.KeywordID.ToString(),
                    Value = model.KeywordID,
                });
                sb.Append(" and ");
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.ReportDate) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.ReportDate));
                pars.Add(new SQLiteParameter
                {
                    ParameterName = ColumnName.ECustomReport.ReportDate.ToString(),
                    Value = model.ReportDate,
                });
                sb.Append(" and ");
                sb.Append(MCustomReportBase.GetColumnString(ColumnName.ECustomReport.DeviceType) + " = @" + MCustomReportBase.GetColumnString(ColumnName.ECustomReport.DeviceType));
                // DeviceType is compared as its int value, the same form in which both insert
                // methods store it.
                pars.Add(new SQLiteParameter
                {
                    ParameterName = ColumnName.ECustomReport.DeviceType.ToString(),
                    Value = (int)model.DeviceType,
                });
            }
            else
            {
                // The caller's conditions are appended through GetWhere, which receives the
                // builder and the parameter list by ref. It extends the same text and list that
                // the set clause already filled.
                MySQLTools.GetWhere(wheres, ref sb, ref pars);
            }

            // Like the other builder methods, the update is returned without being executed.
            ICommand command = new ICommand
                                    {
                                        Connection = connection,
                                        SqlText = sb.ToString(),
                                        Parameters = pars.ToArray()
                                    };

            return command;
        }



        #endregion

        #region delete部分

        /// <summary>
        /// 根据条件删除,如果为没给条则全部删除
        /// </summary>
        /// <param name="connection">来自数据库连接工厂</param>
        /// <param name="wheres">条件</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres)
        {
            // Builds a delete limited by the caller's conditions. The command is returned without
            // being executed.
            ICommand command = new ICommand();
            MySqlString sb = new MySqlString();
            List<SQLiteParameter> pars = new List<SQLiteParameter>();
            // " where 1=1 " is a clause that every row satisfies. If GetWhere appends no
            // condition, the statement applies to every row in the table.
            sb.Append("delete from " + MCustomReportBase.cCustomReport + " where 1=1 ");
            MySQLTools.GetWhere(wheres, ref sb, ref pars);

            command.Connection = connection;
            command.SqlText = sb.ToString();
            // The parameter array holds only what GetWhere added, because the fixed prefix carries
            // no placeholders.
            command.Parameters = pars.ToArray();

            return command;
        }

        #endregion

        #region search部分

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="connection">来自数据库连接工厂</param>
        /// <param name="wheres">条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">筛选数量</param>
        /// <param name="column">返回列名(默认*)</param>
        /// <returns>返回查询命令</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres,
                                List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {

            // Builds a select whose select list is written by the caller. The column value is
            // inserted verbatim between select and from, so it may hold expressions or aliases. A
            // null column concatenates as an empty string and leaves nothing between select and
            // from.
            ICommand cmd = new ICommand();
            MySqlString Sql = new MySqlString();
            List<SQLiteParameter> pars = new List<SQLiteParameter>();
            Sql.Append("select " + column + " from " + MCustomReportBase.cCustomReport + " where 1=1 ");
            MySQLTools.GetWhere(wheres, ref Sql, ref pars);
            // Group, sort and limit text is appended in this fixed order after the conditions.
            Sql.Append(MySQLTools.GroupToString(group));
            Sql.Append(MySQLTools.SortToString(sorts));
            Sql.Append(MySQLTools.LimitToString(limit));
            cmd.Connection = connection;
            cmd.SqlText = Sql.ToString();
            // Group, sort and limit are written into the text, so the parameter array holds only
            // what GetWhere added.
            cmd.Parameters = pars.ToArray();
            return cmd;
        }

        /// <summary>
        /// 查询数据
        /// </summary>
        /// <param name="connection">来自数据库连接工厂</param>
        /// <param name="wheres">条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">筛选数量</param>
        /// <param name="columns">返回列名(默认*)</param>
        /// <returns>返回查询命令</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ICommand GetSelectCommand(DbConnection connection, List<SqlWhere> wheres,
                                                               List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ECustomReport[] columns)
        {

            // Builds the same query as the string overload, but the select list comes from enum
            // values through MCustomReportBase.GetColumnString. Because columns is params, a call
            // with no column arguments passes an empty array and selects " * ".
            ICommand cmd = new ICommand();
            MySqlString Sql = new MySqlString();
            List<SQLiteParameter> pars = new List<SQLiteParameter>();
            Sql.Append("select ");
            if (columns == null || columns.Length == 0)
                Sql.Append(" * ");
            else
            {
                foreach (ECustomReport x in columns)
                {
                    // Example: columns {PlanID, ReportDate} gives "select  <PlanID>,
                    // <ReportDate>," before the last comma is handed to RemoveLast.
                    Sql.Append(" " + MCustomReportBase.GetColumnString(x) + ",");
                }
                Sql.RemoveLast(",");
            }
            // From here on the text is built like the string overload: table, then 1=1, then the
            // conditions, then group, sort and limit in that order.
            Sql.Append(" from " + MCustomReportBase.cCustomReport + " where 1=1 ");
            MySQLTools.GetWhere(wheres, ref Sql, ref pars);
            Sql.Append(MySQLTools.GroupToString(group));
            Sql.Append(MySQLTools.SortToString(sorts));
            Sql.Append(MySQLTools.LimitToString(limit));
            cmd.Connection = connection;
            cmd.SqlText = Sql.ToString();
            cmd.Parameters = pars.ToArray();
            return cmd;
        }


        #endregion

        #region GetList部分

        /// <summary>
        /// 查询数据(带数据填充器)
        /// </summary>
        /// <param name="connection">来自数据库连接工厂</param>
        /// <param name="wheres">条件</param>
        /// <param name="sorts">排序</param>
        /// <param name="group">分组</param>
        /// <param name="limit">筛选数量</param>
        /// <param name="columns">返回列名(默认*)</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<MCustomReport> GetList(DbConnection connection, List<SqlWhere> wheres,
                               List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params ECustomReport[] columns)
        {
            // Runs a select and maps each returned row to a new MCustomReport. Only the requested
            // columns are read back. A field whose column was not selected, or whose column came
            // back as NULL, keeps the value that a new MCustomReport starts with.
            List<MCustomReport> list = new List<MCustomReport>();

            MySqlString Sql = new MySqlString();
            List<SQLiteParameter> pars = new List<SQLiteParameter>();
            Sql.Append("select ");
            // getColumnsStr writes the select list with enum member names, but the reader below
            // looks columns up by MCustomReportBase.GetColumnString. The two must give the same
            // name for each requested column.
            getColumnsStr(columns, Sql);
            Sql.Append(" from " + MCustomReportBase.cCustomReport + " where 1=1 ");
            // The conditions, grouping, sorting and limit are appended exactly as in
            // GetSelectCommand.
            MySQLTools.GetWhere(wheres, ref Sql, ref pars);
            Sql.Append(MySQLTools.GroupToString(group));
            Sql.Append(MySQLTools.SortToString(sorts));
            Sql.Append(MySQLTools.LimitToString(limit));

            // DicBools maps every ECustomReport value to whether that column is present in the
            // result. With no columns requested the query is select *, so every entry starts true.
            // Otherwise every entry starts false and only the requested ones are switched on
            // below. Reading a column that is missing from the result through the reader's name
            // indexer would fail, and these flags keep the loop from doing that.
            Dictionary<ECustomReport, bool> DicBools = new Dictionary<ECustomReport, bool>();
            // Enum.GetValues returns every member, so each dictionary lookup in the reader loop
            // finds a key, even for columns that were not requested.
            foreach (ECustomReport item in Enum.GetValues(typeof(ECustomReport)))
                DicBools[item] = columns == null || columns.Length == 0;

            // Example: columns {PlanID} leaves only DicBools[PlanID] true, so each model gets only
            // PlanID set. A duplicated column just sets the same entry true again.
            if (columns != null)
            {
                foreach (var item in columns)
                    DicBools[item] = true;

            }
            // GetDataReader from the base class runs the built command and hands the reader to
            // this callback. Rows are appended to list inside the callback, in the order the
            // reader returns them.
            GetDataReader(connection, new ICommand
                                        {
                                            Connection = connection,
                                            SqlText = Sql.ToString(),
                                            Parameters = pars.ToArray()
                                        }, (reader) =>
                                            {
                                                while (reader.Read())
                                                {
                                                    // One new model is created per row, and result is
                                                    // reused for every field of that row.
                                                    MCustomReport model = new MCustomReport();
                                                    object result = null;
                                                    // Each flagged field is read by column name and
                                                    // skipped when it is DBNull, so the model's starting
                                                    // value stays. Otherwise the value is unboxed with a
                                                    // cast. A C# unboxing cast needs the boxed value to
                                                    // be exactly that type, so KeywordID must come back
                                                    // as Int64 or the cast throws InvalidCastException.
                                                    if (DicBools[ECustomReport.KeywordID])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.KeywordID)];
                                                        if (result != DBNull.Value)
                                                            model.SetKeywordID((Int64)result);
                                                    }
                                                    if (DicBools[ECustomReport.PlanID])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.PlanID)];
                                                        if (result != DBNull.Value)
                                                            model.SetPlanID((Int64)result);
                                                    }
                                                    if (DicBools[ECustomReport.GroupID])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.GroupID)];
                                                        if (result != DBNull.Value)
                                                            model.SetGroupID((Int64)result);
                                                    }
                                                    if (DicBools[ECustomReport.IdeaID])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.IdeaID)];
                                                        if (result != DBNull.Value)
                                                            model.SetIdeaID((Int64)result);
                                                    }
                                                    // ReportDate is unboxed as DateTime, so the reader
                                                    // must return this column as a DateTime object. Any
                                                    // other stored form makes the cast throw.
                                                    if (DicBools[ECustomReport.ReportDate])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.ReportDate)];
                                                        if (result != DBNull.Value)
                                                            model.SetReportDate((DateTime)result);
                                                    }
                                                    // DeviceType is unboxed straight to the EDeviceType
                                                    // enum. Unboxing to an enum succeeds only when the
                                                    // boxed value's type is the enum's underlying
                                                    // integer type.
                                                    if (DicBools[ECustomReport.DeviceType])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.DeviceType)];
                                                        if (result != DBNull.Value)
                                                            model.SetDeviceType((Pro.Bidding.Enum.BidEnum.EDeviceType)result);
                                                    }
                                                    if (DicBools[ECustomReport.UsefulConversation])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulConversation)];
                                                        if (result != DBNull.Value)
                                                            model.SetUsefulConversation((Int64)result);
                                                    }
                                                    if (DicBools[ECustomReport.SumConversation])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumConversation)];
                                                        if (result != DBNull.Value)
                                                            model.SetSumConversation((Int64)result);
                                                    }
                                                    if (DicBools[ECustomReport.UsefulCustomer])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.UsefulCustomer)];
                                                        if (result != DBNull.Value)
                                                            model.SetUsefulCustomer((Int64)result);
                                                    }
                                                    if (DicBools[ECustomReport.SumCustomer])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumCustomer)];
                                                        if (result != DBNull.Value)
                                                            model.SetSumCustomer((Int64)result);
                                                    }
                                                    if (DicBools[ECustomReport.Message])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Message)];
                                                        if (result != DBNull.Value)
                                                            model.SetMessage((Int64)result);
                                                    }
                                                    if (DicBools[ECustomReport.SumMessage])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.SumMessage)];
                                                        if (result != DBNull.Value)
                                                            model.SetSumMessage((Int64)result);
                                                    }
                                                    if (DicBools[ECustomReport.Reserved1])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved1)];
                                                        if (result != DBNull.Value)
                                                            model.SetReserved1((Int64)result);
                                                    }
                                                    // Reserved2, Reserved4 and Reserved6 are unboxed as
                                                    // Double, and Reserved1, Reserved3 and Reserved5 as
                                                    // Int64. The stored types must follow that split for
                                                    // the casts to succeed.
                                                    if (DicBools[ECustomReport.Reserved2])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved2)];
                                                        if (result != DBNull.Value)
                                                            model.SetReserved2((Double)result);
                                                    }
                                                    if (DicBools[ECustomReport.Reserved3])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved3)];
                                                        if (result != DBNull.Value)
                                                            model.SetReserved3((Int64)result);
                                                    }
                                                    if (DicBools[ECustomReport.Reserved4])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved4)];
                                                        if (result != DBNull.Value)
                                                            model.SetReserved4((Double)result);
                                                    }
                                                    if (DicBools[ECustomReport.Reserved5])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved5)];
                                                        if (result != DBNull.Value)
                                                            model.SetReserved5((Int64)result);
                                                    }
                                                    if (DicBools[ECustomReport.Reserved6])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.Reserved6)];
                                                        if (result != DBNull.Value)
                                                            model.SetReserved6((Double)result);
                                                    }
                                                    // LastUpdateTime is read back as a DateTime, the
                                                    // same way ReportDate is.
                                                    if (DicBools[ECustomReport.LastUpdateTime])
                                                    {
                                                        result = reader[MCustomReportBase.GetColumnString(ColumnName.ECustomReport.LastUpdateTime)];
                                                        if (result != DBNull.Value)
                                                            model.SetLastUpdateTime((DateTime)result);
                                                    }
                                                    // The model is added only after all of its flagged
                                                    // fields are set, so each list entry stands for one
                                                    // complete row.
                                                    list.Add(model);
                                                }
                                            });

            // If the reader yields no rows, the returned list is empty rather than null.
            return list;


        }


        #endregion

        #region 其它

        /// <summary>
        /// Runs a single-value query over the table and returns, as object, whatever the base
        /// class's ExecuteScalar gives back. sarchvalue is written verbatim as the select
        /// expression, for example count(*), so it must be valid SQL text. A null value leaves the
        /// select list empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ExecuteScalar(DbConnection connection, List<SqlWhere> wheres,
                               List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string sarchvalue)
        {

            MySqlString Sql = new MySqlString();
            List<SQLiteParameter> pars = new List<SQLiteParameter>();
            Sql.Append("select ");
            Sql.Append(sarchvalue);
            Sql.Append(" from " + MCustomReportBase.cCustomReport + " where 1=1 ");
            // Conditions, group, sort and limit are built the same way as in the select commands
            // above.
            MySQLTools.GetWhere(wheres, ref Sql, ref pars);
            Sql.Append(MySQLTools.GroupToString(group));
            Sql.Append(MySQLTools.SortToString(sorts));
            Sql.Append(MySQLTools.LimitToString(limit));
            // The base. prefix sends the call to the DBSqliteManager method that takes a
            // connection and a built ICommand, not back into this method with its different
            // parameter list.
            return base.ExecuteScalar(connection, new ICommand
                                        {
                                            Connection = connection,
                                            SqlText = Sql.ToString(),
                                            Parameters = pars.ToArray()
                                        });

        }
        #endregion

    }
}
