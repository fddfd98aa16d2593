/*
 * Builds and runs SQLite statements for the [Idea] table, as the DParentInterface-based
 * implementation of the IIdea interface. The Get...Command methods only assemble an ICommand that
 * holds the connection, the SQL text and the parameters, and the caller must execute it. GetList,
 * the GetSum... counters and the GetList... status lists run their query at once through the
 * inherited GetSQLiteDataReader and read the rows in a callback. Selection text is appended in a
 * fixed order of columns, FROM and joins, then WHERE, GROUP BY, ORDER BY and LIMIT from
 * MySQLTools. The counters and status lists catch and log errors and return 0 or the rows read so
 * far, while GetList lets exceptions reach its caller.
 */
using ColumnName = Pro.GallaLor.DalModel.Baidu.ColumnName;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data.SQLite;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel.Baidu.ColumnName;
using Pro.GallaLor.Model;
using Pro.Common;
using Pro.GallaLor.Log;
using Pro.BidSqlite;
namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// Declares no fields of its own, so every call keeps its state in locals and the connection it
    /// is given.
    /// </summary>
    public class DIdea : DParentInterface, Pro.GallaLor.Interface.IIdea
    {

        /// <summary>
        /// Writes the column part of a SELECT into sb as bare names, without a table prefix; for
        /// example {Title, Status} gives "Title,Status".
        /// </summary>
        private void getColumnsStr(EIdea[] columns, MySqlString sb)
        {
            // A null or empty array means every column, which is also how GetList decides to read
            // all model fields.
            if (columns == null || columns.Length == 0)
            {
                sb.Append("*");
                return;
            }
            foreach (var item in columns)
            {
                // Each name gets a comma after it, the last one included, which is what the
                // RemoveLast call that follows targets.
                sb.Append(item.ToString() + ",");
            }
            sb.RemoveLast(",");
        }


        #region IIdea 成员

        /// <summary>
        /// Builds an INSERT for all 18 Idea columns without running it. Both the column names and
        /// the placeholder names come from EIdea member names, so renaming a member changes the SQL
        /// column it writes.
        /// </summary>
        public ICommand GetInsertCommand(System.Data.Common.DbConnection connection, Pro.GallaLor.DalModel.Baidu.MIdea model)
        {
            string sqlText = string.Empty;
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // Adding a column means extending the column list, the VALUES list and the parameter
            // list below, each with the same EIdea name.
            sqlText = "INSERT INTO [Idea] (" + EIdea.Ideauuid.ToString() + "," + EIdea.Groupuuid.ToString() + "," + EIdea.Planuuid.ToString() + "," + EIdea.PlanID.ToString() + "," + EIdea.GroupID.ToString() + "," + EIdea.IdeaID.ToString() + "," + EIdea.Title.ToString() + "," + EIdea.Description1.ToString() + "," + EIdea.Description2.ToString() + "," + EIdea.PcDestinationUrl.ToString() + "," + EIdea.PcDisplayUrl.ToString() + "," + EIdea.MobileDestinationUrl.ToString() + "," + EIdea.MobileDisplayUrl.ToString() + "," + EIdea.Pause.ToString() + "," + EIdea.Status.ToString() + "," + EIdea.Temp.ToString() + "," + EIdea.DevicePreference.ToString() + "," + EIdea.CreateDate.ToString() + ") VALUES (@" + EIdea.Ideauuid.ToString() + ",@" + EIdea.Groupuuid.ToString() + ",@" + EIdea.Planuuid.ToString() + ",@" + EIdea.PlanID.ToString() + ",@" + EIdea.GroupID.ToString() + ",@" + EIdea.IdeaID.ToString() + ",@" + EIdea.Title.ToString() + ",@" + EIdea.Description1.ToString() + ",@" + EIdea.Description2.ToString() + ",@" + EIdea.PcDestinationUrl.ToString() + ",@" + EIdea.PcDisplayUrl.ToString() + ",@" + EIdea.MobileDestinationUrl.ToString() + ",@" + EIdea.MobileDisplayUrl.ToString() + ",@" + EIdea.Pause.ToString() + ",@" + EIdea.Status.ToString() + ",@" + EIdea.Temp.ToString() + ",@" + EIdea.DevicePreference.ToString() + ",@" + EIdea.CreateDate.ToString() + ")";
            // The parameters carry each name without the @ that the placeholders have, and they
            // are added in a different order from the columns, DevicePreference coming before
            // Pause.
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.Ideauuid.ToString(), Value = model.Ideauuid });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.Groupuuid.ToString(), Value = model.Groupuuid });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.Planuuid.ToString(), Value = model.Planuuid });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.PlanID.ToString(), Value = model.PlanID });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.GroupID.ToString(), Value = model.GroupID });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.IdeaID.ToString(), Value = model.IdeaID });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.Title.ToString(), Value = model.Title });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.Description1.ToString(), Value = model.Description1 });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.Description2.ToString(), Value = model.Description2 });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.PcDestinationUrl.ToString(), Value = model.PcDestinationUrl });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.PcDisplayUrl.ToString(), Value = model.PcDisplayUrl });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.MobileDestinationUrl.ToString(), Value = model.MobileDestinationUrl });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.MobileDisplayUrl.ToString(), Value = model.MobileDisplayUrl });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.DevicePreference.ToString(), Value = model.DevicePreference });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.Pause.ToString(), Value = model.Pause });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.Status.ToString(), Value = model.Status });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.Temp.ToString(), Value = model.Temp });
            parameters.Add(new SQLiteParameter() { ParameterName = EIdea.CreateDate.ToString(), Value = model.CreateDate });
            // The caller owns execution; nothing is written until the returned command is run.
            return new ICommand()
            {
                Connection = connection,
                SqlText = sqlText,
                Parameters = parameters.ToArray()
            };
        }
        /// <summary>
        /// The column argument goes into the SQL as given, so the caller must pass a valid select
        /// list, for example "count(*)", which gives "SELECT count(*) FROM [Idea] ".
        /// </summary>
        public ICommand GetSelectCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {

            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sqlText.Append("SELECT " + column + " FROM [Idea] ");
            // Clauses are appended in the order WHERE, GROUP BY, ORDER BY, LIMIT, and each call
            // adds to the same text. The WHERE values go into parameters rather than into the
            // text.
            MySQLTools.GetWhere("Idea", wheres, ref sqlText, ref parameters);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString("Idea", sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = parameters.ToArray()
            };
        }
        /// <summary>
        /// Typed overload: columns are EIdea members, so only names of real Idea columns can be
        /// selected.
        /// </summary>
        public ICommand GetSelectCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EIdea[] columns)
        {

            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sqlText.Append("SELECT ");
            // No columns selects "[Idea].*", every Idea column.
            if (columns == null || columns.Length == 0)
            {
                sqlText.Append("[Idea].*");
            }
            else
            {
                foreach (var item in columns)
                {
                    // Each name is qualified with [Idea]; {Title, Status} becomes
                    // "[Idea].Title,[Idea].Status".
                    sqlText.Append("[Idea]." + item.ToString() + ",");
                }
                sqlText.RemoveLast(",");
            }
            // The spaces on both sides keep FROM apart from the column list and from any WHERE
            // text appended next.
            sqlText.Append(" FROM [Idea] ");
            // Same clause order as the string overload: the filter values are added to parameters,
            // and the grouping, sorting and limit texts follow.
            MySQLTools.GetWhere("Idea", wheres, ref sqlText, ref parameters);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString("Idea", sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = parameters.ToArray()
            };
        }
        /// <summary>
        /// Like GetSelectCommand, but adds each idea's plan name and group name and both parents'
        /// Pause values by joining [Plan] and [Group].
        /// </summary>
        public ICommand GetSelectFullCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, string column)
        {

            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // Column is prefixed with "[Idea].", so it must be a single Idea column name or "*".
            // The trailing comma is needed because the plan and group columns follow.
            sqlText.Append("SELECT [Idea]." + column + ",");

            // Plan and group Pause are renamed PPause and GPause so they stay apart from the
            // idea's own Pause column in the result.
            sqlText.Append(" p.[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EPlan.PlanName.ToString() + "],p." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EPlan.Pause.ToString() + "]" + " as PPause" + ",g.[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EGroup.GroupName.ToString() + "],g." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EGroup.Pause.ToString() + "]" + " as GPause ");
            sqlText.Append(" FROM [Idea] ");
            // An inner join drops any idea whose Planuuid has no matching [Plan] row.
            sqlText.Append("INNER JOIN [Plan] as p ");
            sqlText.Append("ON " + "[Idea]" + "." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EIdea.Planuuid.ToString() + "]" + " = " + "p" + "." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EPlan.Planuuid.ToString() + "]");
            // The group must match on both Planuuid and Groupuuid, so an idea whose group uuid
            // exists only under a different plan is excluded.
            sqlText.Append("INNER JOIN [Group]  as g ");
            sqlText.Append("ON Idea." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EIdea.Planuuid.ToString() + "]" + " = " + "g" + "." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EGroup.Planuuid.ToString() + "]" + " and " + "Idea." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EIdea.Groupuuid.ToString() + "]" + " = " + "g" + "." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EGroup.Groupuuid.ToString() + "]" + " ");


            MySQLTools.GetWhere("Idea", wheres, ref sqlText, ref parameters);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString("Idea", sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = parameters.ToArray()
            };
        }
        /// <summary>
        /// Typed overload of GetSelectFullCommand with the same joins and the PPause and GPause
        /// aliases.
        /// </summary>
        public ICommand GetSelectFullCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EIdea[] columns)
        {
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sqlText.Append("SELECT ");
            if (columns == null || columns.Length == 0)
            {
                // The comma after "[Idea].*" is kept on purpose, since the plan and group columns
                // are appended right after it.
                sqlText.Append("[Idea].*,");
            }
            else
            {
                foreach (var item in columns)
                {
                    // Unlike GetSelectCommand, no RemoveLast follows the loop: the last comma
                    // separates the Idea columns from p.[PlanName].
                    sqlText.Append("[Idea]." + item.ToString() + ",");
                }
            }

            sqlText.Append(" p.[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EPlan.PlanName.ToString() + "],p." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EPlan.Pause.ToString() + "]" + " as PPause" + ",g.[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EGroup.GroupName.ToString() + "],g." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EGroup.Pause.ToString() + "]" + " as GPause ");
            sqlText.Append(" FROM [Idea] ");
            sqlText.Append("INNER JOIN [Plan] as p ");
            sqlText.Append("ON " + "[Idea]" + "." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EIdea.Planuuid.ToString() + "]" + " = " + "p" + "." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EPlan.Planuuid.ToString() + "]");
            sqlText.Append("INNER JOIN [Group]  as g ");
            sqlText.Append("ON Idea." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EIdea.Planuuid.ToString() + "]" + " = " + "g" + "." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EGroup.Planuuid.ToString() + "]" + " and " + "Idea." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EIdea.Groupuuid.ToString() + "]" + " = " + "g" + "." + "[" + Pro.GallaLor.DalModel.Baidu.ColumnName.EGroup.Groupuuid.ToString() + "]" + " ");


            MySQLTools.GetWhere("Idea", wheres, ref sqlText, ref parameters);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString("Idea", sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            return new ICommand()
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = parameters.ToArray()
            };
        }
        /// <summary>
        /// Runs the select at once and maps every row to an MIdea, filling only the selected
        /// fields. Errors from the query or from the casts are not caught here.
        /// </summary>
        public List<MIdea> GetList(System.Data.Common.DbConnection connection, List<SqlWhere> wheres, List<SqlSort> sorts, SqlGroup group, SqlLimit limit, params EIdea[] columns)
        {
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            sqlText.Append("SELECT ");
            // getColumnsStr writes bare names here, where the two command builders qualify them
            // with [Idea].
            getColumnsStr(columns, sqlText);
            sqlText.Append(" FROM [Idea] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref parameters);
            sqlText.Append(MySQLTools.GroupToString(group));
            sqlText.Append(MySQLTools.SortToString("Idea", sorts));
            sqlText.Append(MySQLTools.LimitToString(limit));
            // Flags which EIdea fields to read back. Asking the reader for a column the SELECT did
            // not return fails, so only the selected columns may be read.
            Dictionary<EIdea, bool> DicBools = new Dictionary<EIdea, bool>();
            foreach (EIdea item in Enum.GetValues(typeof(EIdea)))
            {
                // Every flag starts true when no columns were given, otherwise false; for example
                // columns {Title} leaves all flags false before the loop below sets Title to true.
                DicBools[item] = columns == null || columns.Length == 0;
            }
            if (columns != null)
            {
                foreach (var item in columns)
                {
                    // A column listed twice just sets its flag to true again.
                    DicBools[item] = true;
                }
            }
            List<MIdea> list = new List<MIdea>();
            // GetSQLiteDataReader runs the command and calls the callback with the reader, so the
            // list is filled before GetList returns.
            GetSQLiteDataReader(new ICommand()
            {
                Connection = connection,
                SqlText = sqlText.ToString(),
                Parameters = parameters.ToArray()
            },
            new IDbDataReaderCallBack((DbDataReader reader) =>
            {
                while (reader.Read())
                {
                    // A new model for each row: fields that were not selected or are NULL keep the
                    // default values of a new MIdea.
                    MIdea model = new MIdea();
                    object tmpValue = null;
                    if (DicBools[EIdea.Ideauuid])
                    {
                        tmpValue = reader[EIdea.Ideauuid.ToString()];
                        // A NULL column leaves the property unchanged instead of storing DBNull.
                        if (tmpValue != DBNull.Value)
                        {
                            model.Ideauuid = (string)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.Groupuuid])
                    {
                        tmpValue = reader[EIdea.Groupuuid.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.Groupuuid = (string)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.Planuuid])
                    {
                        tmpValue = reader[EIdea.Planuuid.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.Planuuid = (string)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.PlanID])
                    {
                        tmpValue = reader[EIdea.PlanID.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            // These are unboxing casts, so the reader must return exactly a long
                            // for this column; any other boxed type throws InvalidCastException
                            // out of GetList.
                            model.PlanID = (long)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.GroupID])
                    {
                        tmpValue = reader[EIdea.GroupID.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.GroupID = (long)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.IdeaID])
                    {
                        tmpValue = reader[EIdea.IdeaID.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.IdeaID = (long)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.Title])
                    {
                        tmpValue = reader[EIdea.Title.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.Title = (string)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.Description1])
                    {
                        tmpValue = reader[EIdea.Description1.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.Description1 = (string)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.Description2])
                    {
                        tmpValue = reader[EIdea.Description2.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.Description2 = (string)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.PcDestinationUrl])
                    {
                        tmpValue = reader[EIdea.PcDestinationUrl.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.PcDestinationUrl = (string)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.PcDisplayUrl])
                    {
                        tmpValue = reader[EIdea.PcDisplayUrl.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.PcDisplayUrl = (string)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.MobileDestinationUrl])
                    {
                        tmpValue = reader[EIdea.MobileDestinationUrl.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.MobileDestinationUrl = (string)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.MobileDisplayUrl])
                    {
                        tmpValue = reader[EIdea.MobileDisplayUrl.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.MobileDisplayUrl = (string)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.DevicePreference])
                    {
                        tmpValue = reader[EIdea.DevicePreference.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            // The same unboxing rule applies: DevicePreference, Pause and Status
                            // must come back boxed as short, Temp as int and CreateDate as
                            // DateTime.
                            model.DevicePreference = (short)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.Pause])
                    {
                        tmpValue = reader[EIdea.Pause.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.Pause = (short)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.Status])
                    {
                        tmpValue = reader[EIdea.Status.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.Status = (short)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.Temp])
                    {
                        tmpValue = reader[EIdea.Temp.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.Temp = (int)tmpValue;
                        }
                    }
                    if (DicBools[EIdea.CreateDate])
                    {
                        tmpValue = reader[EIdea.CreateDate.ToString()];
                        if (tmpValue != DBNull.Value)
                        {
                            model.CreateDate = (DateTime)tmpValue;
                        }
                    }
                    // Rows are added in the order the reader returns them, which the ORDER BY from
                    // sorts decides.
                    list.Add(model);
                }
            }));
            return list;
        }

        /// <summary>
        /// Returns how many Idea rows have a non-NULL IdeaID, since count(IdeaID) skips NULLs; it
        /// is 0 on an empty table or on error.
        /// </summary>
        public int GetSumIdea(System.Data.Common.DbConnection connection)
        {
            int sum = 0;
            try
            {
                MySqlString sqlText = new MySqlString();                
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                sqlText.Append("SELECT ");
                // The alias "count" is the name the callback reads the value back by.
                sqlText.Append("  count(IdeaID) as count ");
                sqlText.Append(" FROM [Idea]");

                GetSQLiteDataReader(new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = parameters.ToArray() },
                new IDbDataReaderCallBack((DbDataReader reader) =>
                {
                    // An aggregate without GROUP BY returns exactly one row, so the loop sets sum
                    // once.
                    while (reader.Read())
                    {
                        string count = reader["count"].ToString();
                        // The value goes through its text form; "42" gives 42, while text TryParse
                        // can't read, such as a count beyond Int32.MaxValue, sets sum to 0.
                        Int32.TryParse(count, out sum);
                    }
                }));
            }
            catch (Exception ex)
            {
                // The error is logged and 0 is returned, so a failed query can't be told apart
                // from an empty table.
                MyLog.GallaLor.Print.Error("GetSumIdea", ex);
                sum = 0;
            }
            return sum;
          
        }

        /// <summary>
        /// Counts ideas whose Status is 52, the same filter GetListPauseIdea uses, so the count
        /// matches that list's length when the joins drop no rows.
        /// </summary>
        public int GetSumPauseIdea(System.Data.Common.DbConnection connection)
        {
            int sum = 0;
            try
            {
                MySqlString sqlText = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                sqlText.Append("SELECT ");
                sqlText.Append("  count(IdeaID) as count");
                // The status value is a literal in the SQL, so the parameter list stays empty.
                sqlText.Append(" FROM [Idea] where Status =52");
                GetSQLiteDataReader(new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = parameters.ToArray() },
                new IDbDataReaderCallBack((DbDataReader reader) =>
                {
                    while (reader.Read())
                    {
                        string count = reader["count"].ToString();
                        // As in GetSumIdea, unreadable text leaves sum at 0.
                        Int32.TryParse(count, out sum);
                    }
                }));
            }
            catch (Exception ex)
            {
                MyLog.GallaLor.Print.Error("GetSumPauseIdea", ex);
                sum = 0;
            }
            return sum;
        }

        /// <summary>
        /// Counts ideas with Status 53, the filter shared with GetListNoPromoteIdea.
        /// </summary>
        public int GetSumNoPromoteIdea(System.Data.Common.DbConnection connection)
        {
            int sum = 0;
            try
            {

                MySqlString sqlText = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                sqlText.Append("SELECT ");
                sqlText.Append("  count(IdeaID) as count");
                sqlText.Append(" FROM [Idea] where Status=53");
                GetSQLiteDataReader(new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = parameters.ToArray() },
                new IDbDataReaderCallBack((DbDataReader reader) =>
                {
                    while (reader.Read())
                    {
                        string count = reader["count"].ToString();
                        // One aggregate row; the text is parsed into sum, which is 0 if parsing
                        // fails.
                        Int32.TryParse(count, out sum);
                    }
                }));
            }
            catch (Exception ex)
            {

                MyLog.GallaLor.Print.Error("GetSumNoPromoteIdea", ex);
                // Logged and reported as 0, like the other counters.
                sum = 0;
            }
            return sum;
        }

        /// <summary>
        /// Counts ideas with Status 56, the filter shared with GetListNoSearchIdea.
        /// </summary>
        public int GetSumNoSearchIdea(System.Data.Common.DbConnection connection)
        {
            int sum = 0;
            try
            {

                MySqlString sqlText = new MySqlString();
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                sqlText.Append("SELECT ");
                sqlText.Append("  count(IdeaID) as count");
                sqlText.Append(" FROM [Idea] where Status =56 ");
                GetSQLiteDataReader(new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = parameters.ToArray() },
                new IDbDataReaderCallBack((DbDataReader reader) =>
                {
                    while (reader.Read())
                    {
                        string count = reader["count"].ToString();
                        // One aggregate row; the text is parsed into sum, which is 0 if parsing
                        // fails.
                        Int32.TryParse(count, out sum);
                    }
                }));
            }
            catch (Exception ex)
            {

                MyLog.GallaLor.Print.Error("GetSumLessSearchIdea", ex);
                sum = 0;
            }
            return sum;
           
        }

        /// <summary>
        /// Lists Status 52 ideas with their plan and group names. Unlike GetSelectFullCommand, the
        /// tables are joined on the numeric PlanID and GroupID, not on the uuids.
        /// </summary>
        public List<MStatusData> GetListPauseIdea(System.Data.Common.DbConnection connection)
        {
            List<MStatusData> dataList = new List<MStatusData>();
            try
            {
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                // The comma-separated FROM with WHERE equalities acts as an inner join, so ideas
                // whose PlanID or GroupID match no row are left out. An ID matching several rows
                // yields one result row per match.
                string sqlText = "SELECT [Plan].PlanID,[Plan].PlanName,[Group].GroupID,[Group].GroupName,[Idea].IdeaID,[Idea].Title,[Idea].Description1,[Idea].Description2,[Idea].Status from [Idea],[Group] ,[Plan] where [Plan].PlanID = [Idea].PlanID  and [Group].GroupID = [Idea].GroupID   AND [Idea].Status= 52";

                GetSQLiteDataReader(new ICommand() { Connection = connection, SqlText = sqlText, Parameters = parameters.ToArray() },
                    new IDbDataReaderCallBack((DbDataReader reader) =>
                    {
                        while (reader.Read())
                        {
                            MStatusData item = new MStatusData();

                            // Values are read as text; a NULL column gives an empty string,
                            // because DBNull.ToString returns "".
                            item.GroupName = reader[ColumnName.EGroup.GroupName.ToString()].ToString();
                            // The numeric IDs and Status pass through their text form to MyConvert
                            // instead of being cast like in GetList.
                            item.GroupID = MyConvert.ToLong(reader[ColumnName.EGroup.GroupID.ToString()].ToString());

                            item.PlanID = MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()].ToString());

                            item.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                            item.IdeaID = MyConvert.ToLong(reader[ColumnName.EIdea.IdeaID.ToString()].ToString());
                            item.IdeaTitle = reader[ColumnName.EIdea.Title.ToString()].ToString();

                            item.Description1 = reader[ColumnName.EIdea.Description1.ToString()].ToString();
                            item.Description2 = reader[ColumnName.EIdea.Description2.ToString()].ToString();
                            item.Status = MyConvert.ToInt(reader[ColumnName.EIdea.Status.ToString()].ToString());
                            // The label is fixed for this list, whatever Status value was read.
                            item.StatusStr = "暂停推广";
                            dataList.Add(item);
                        }
                    }));
            }
            catch (Exception ex)
            {
                // The error is only logged, so the caller gets the rows read before the failure,
                // or an empty list.
                MyLog.GallaLor.Print.Error("GetListPauseIdea", ex);
            }
            return dataList;
        }

        /// <summary>
        /// Same query and mapping as GetListPauseIdea, filtered to Status 53.
        /// </summary>
        public List<MStatusData> GetListNoPromoteIdea(System.Data.Common.DbConnection connection)
        {
            List<MStatusData> dataList = new List<MStatusData>();
            try
            {
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                // Joins on PlanID and GroupID, so ideas without a matching plan and group row are
                // dropped.
                string sqlText = "SELECT [Plan].PlanID,[Plan].PlanName,[Group].GroupID,[Group].GroupName,[Idea].IdeaID,[Idea].Title,[Idea].Description1,[Idea].Description2,[Idea].Status from [Idea],[Group] ,[Plan] where [Plan].PlanID = [Idea].PlanID  and [Group].GroupID = [Idea].GroupID   AND [Idea].Status= 53";

                GetSQLiteDataReader(new ICommand() { Connection = connection, SqlText = sqlText, Parameters = parameters.ToArray() },
                    new IDbDataReaderCallBack((DbDataReader reader) =>
                    {
                        while (reader.Read())
                        {
                            MStatusData item = new MStatusData();

                            item.GroupName = reader[ColumnName.EGroup.GroupName.ToString()].ToString();
                            item.GroupID = MyConvert.ToLong(reader[ColumnName.EGroup.GroupID.ToString()].ToString());

                            item.PlanID = MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()].ToString());

                            item.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                            item.IdeaID = MyConvert.ToLong(reader[ColumnName.EIdea.IdeaID.ToString()].ToString());
                            item.IdeaTitle = reader[ColumnName.EIdea.Title.ToString()].ToString();

                            item.Description1 = reader[ColumnName.EIdea.Description1.ToString()].ToString();
                            item.Description2 = reader[ColumnName.EIdea.Description2.ToString()].ToString();
                            item.Status = MyConvert.ToInt(reader[ColumnName.EIdea.Status.ToString()].ToString());
                            // The fixed label for every row of this list.
                            item.StatusStr = "不宜推广";
                            dataList.Add(item);
                        }
                    }));
            }
            catch (Exception ex)
            {
                // Logs and returns whatever rows were collected before the error.
                MyLog.GallaLor.Print.Error("GetListNoPromoteIdea", ex);
            }
            return dataList;
        }

        /// <summary>
        /// Same query and mapping as GetListPauseIdea, filtered to Status 56.
        /// </summary>
        public List<MStatusData> GetListNoSearchIdea(System.Data.Common.DbConnection connection)
        {
            List<MStatusData> dataList = new List<MStatusData>();
            try
            {
                List<SQLiteParameter> parameters = new List<SQLiteParameter>();
                // Joins on PlanID and GroupID, so ideas without a matching plan and group row are
                // dropped.
                string sqlText = "SELECT [Plan].PlanID,[Plan].PlanName,[Group].GroupID,[Group].GroupName,[Idea].IdeaID,[Idea].Title,[Idea].Description1,[Idea].Description2,[Idea].Status from [Idea],[Group] ,[Plan] where [Plan].PlanID = [Idea].PlanID  and [Group].GroupID = [Idea].GroupID   AND [Idea].Status= 56";

                GetSQLiteDataReader(new ICommand() { Connection = connection, SqlText = sqlText, Parameters = parameters.ToArray() },
                    new IDbDataReaderCallBack((DbDataReader reader) =>
                    {
                        while (reader.Read())
                        {
                            MStatusData item = new MStatusData();

                            item.GroupName = reader[ColumnName.EGroup.GroupName.ToString()].ToString();
                            item.GroupID = MyConvert.ToLong(reader[ColumnName.EGroup.GroupID.ToString()].ToString());

                            item.PlanID = MyConvert.ToLong(reader[ColumnName.EPlan.PlanID.ToString()].ToString());

                            item.PlanName = reader[ColumnName.EPlan.PlanName.ToString()].ToString();
                            item.IdeaID = MyConvert.ToLong(reader[ColumnName.EIdea.IdeaID.ToString()].ToString());
                            item.IdeaTitle = reader[ColumnName.EIdea.Title.ToString()].ToString();

                            item.Description1 = reader[ColumnName.EIdea.Description1.ToString()].ToString();
                            item.Description2 = reader[ColumnName.EIdea.Description2.ToString()].ToString();
                            item.Status = MyConvert.ToInt(reader[ColumnName.EIdea.Status.ToString()].ToString());
                            // The fixed label for every row of this list.
                            item.StatusStr = "部分无效";
                            dataList.Add(item);
                        }
                    }));
            }
            catch (Exception ex)
            {
                // Logs and returns whatever rows were collected before the error.
                MyLog.GallaLor.Print.Error("GetListNoSearchIdea", ex);
            }
            return dataList;
        }


        public int GetSumRepeatIdea(System.Data.Common.DbConnection connection)
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// Updates the [Idea] rows the wheres match with every column of the model.
        /// </summary>
        public ICommand GetUpdateCommand(System.Data.Common.DbConnection connection, MIdea mbidding, List<SqlWhere> wheres)
        {
            // Passes the table name "Idea" and the EIdea type to the inherited generic builder,
            // which assembles the statement; the command is returned unexecuted.
            return GetUpdateCommand<Pro.GallaLor.DalModel.Baidu.ColumnName.EIdea>(connection, "Idea", mbidding, wheres);
        }

        public ICommand GetDeleteCommand(System.Data.Common.DbConnection connection, List<SqlWhere> wheres)
        {
            // Which rows are deleted depends only on wheres, handed with the table name "Idea" to
            // the inherited builder. The command is returned for the caller to run.
            return GetDeleteCommand(connection, "Idea", wheres);
        }

        /// <summary>
        /// Copies the [Idea] row suuid as row tuuid under the given parents.
        /// </summary>
        public ICommand GetInsertIntoSelectCommand(System.Data.Common.DbConnection connection, string planuuid, long planid, string groupuuid, long groupid, string suuid, string tuuid)
        {
            // The dictionary gives, by column name, the plan and group values the copied row
            // should take, and "Ideauuid" names the key column that suuid and tuuid refer to.
            return GetInsertIntoSelectCommand<Pro.GallaLor.DalModel.Baidu.ColumnName.EIdea>(connection, "Idea", "Ideauuid", suuid, tuuid, new Dictionary<string, object>() { { "Planuuid", planuuid }, { "PlanID", planid }, { "Groupuuid", groupuuid }, { "GroupID", groupid } });
        }
    }
}
