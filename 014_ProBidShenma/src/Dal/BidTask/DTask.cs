/*
 * Builds, but does not run, a parameterized SQLite UPDATE for the Task table from an MTask model.
 * Only columns whose matching Is flag is true go into the SET list, each bound to a parameter
 * named after its column. If no flag is set, a harmless "select 1" command comes back instead. The
 * row is matched either by its previous task uuid or by caller-supplied conditions that
 * MySQLTools.GetWhere appends to the same text and parameter list.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Collections.Generic;
using Pro.BidShenma.Dal;
using System.Linq;

using Pro.BidSqlite;
using Pro.BidShenma.Model.BidTask;
using ColumnName = Pro.BidShenma.Model.BidTask.ColumnName;

namespace Pro.BidShenma.Dal.BidTask
{
    /// <summary>
    /// 表任务 数据访问类。
    /// </summary>
    public class DTask
        : DTaskBase
    {

        /// <summary>
        /// 获取更新
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="model"></param>
        /// <param name="wheres"></param>
        /// <returns></returns>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MTask model, string oldtaskid, List<SqlWhere> wheres)
        {
            // Text and parameters grow together, so every @name placeholder appended to the SQL
            // has a parameter of the same column name added just after it.
            MySqlString sqlText = new MySqlString(2048);
            // Set by any column that makes it into the SET list; it later decides whether a real
            // UPDATE is returned at all.
            bool isUpdate = false;
            List<System.Data.SQLite.SQLiteParameter> paras = new List<System.Data.SQLite.SQLiteParameter>();
            sqlText.Append("UPDATE [Task] SET ");
            // Taskuuid can itself be changed, which is why the row is matched by the separate
            // oldtaskid rather than by model.Taskuuid. For example, renaming uuid A to B sets
            // @Taskuuid to B while @oldTaskUuid stays A.
            if (model.IsTaskuuid == true)
            {
                isUpdate = true;
                sqlText.Append("[" + MTask.GetColumnString(ColumnName.ETask.Taskuuid) + "]=@" + MTask.GetColumnString(ColumnName.ETask.Taskuuid) + ",");
                paras.Add(new SQLiteParameter { ParameterName = MTask.GetColumnString(ColumnName.ETask.Taskuuid), Value = model.Taskuuid });
            }
            if (model.IsKeywordId == true)
            {
                isUpdate = true;
                sqlText.Append("[" + MTask.GetColumnString(ColumnName.ETask.KeywordId) + "]=@" + MTask.GetColumnString(ColumnName.ETask.KeywordId) + ",");
                paras.Add(new SQLiteParameter { ParameterName = MTask.GetColumnString(ColumnName.ETask.KeywordId), Value = model.KeywordId });
            }
            if (model.IsKeyword == true)
            {
                isUpdate = true;
                sqlText.Append("[" + MTask.GetColumnString(ColumnName.ETask.Keyword) + "]=@" + MTask.GetColumnString(ColumnName.ETask.Keyword) + ",");
                paras.Add(new SQLiteParameter { ParameterName = MTask.GetColumnString(ColumnName.ETask.Keyword), Value = model.Keyword });
            }
            if (model.IsAccountId == true)
            {
                isUpdate = true;
                sqlText.Append("[" + MTask.GetColumnString(ColumnName.ETask.AccountId) + "]=@" + MTask.GetColumnString(ColumnName.ETask.AccountId) + ",");
                paras.Add(new SQLiteParameter { ParameterName = MTask.GetColumnString(ColumnName.ETask.AccountId), Value = model.AccountId });
            }
            if (model.IsPriority == true)
            {
                isUpdate = true;
                sqlText.Append("[" + MTask.GetColumnString(ColumnName.ETask.Priority) + "]=@" + MTask.GetColumnString(ColumnName.ETask.Priority) + ",");
                // The enum is stored as its integer value; Status below is written the same way.
                paras.Add(new SQLiteParameter { ParameterName = MTask.GetColumnString(ColumnName.ETask.Priority), Value = (int)model.Priority });
            }
            if (model.IsBeginTime == true)
            {
                isUpdate = true;
                sqlText.Append("[" + MTask.GetColumnString(ColumnName.ETask.BeginTime) + "]=@" + MTask.GetColumnString(ColumnName.ETask.BeginTime) + ",");
                paras.Add(new SQLiteParameter { ParameterName = MTask.GetColumnString(ColumnName.ETask.BeginTime), Value = model.BeginTime });
            }
            if (model.IsEndTime == true)
            {
                isUpdate = true;
                sqlText.Append("[" + MTask.GetColumnString(ColumnName.ETask.EndTime) + "]=@" + MTask.GetColumnString(ColumnName.ETask.EndTime) + ",");
                paras.Add(new SQLiteParameter { ParameterName = MTask.GetColumnString(ColumnName.ETask.EndTime), Value = model.EndTime });
            }
            if (model.IsStatus == true)
            {
                isUpdate = true;
                sqlText.Append("[" + MTask.GetColumnString(ColumnName.ETask.Status) + "]=@" + MTask.GetColumnString(ColumnName.ETask.Status) + ",");
                paras.Add(new SQLiteParameter { ParameterName = MTask.GetColumnString(ColumnName.ETask.Status), Value = (int)model.Status });
            }
            if (model.IsCount == true)
            {
                isUpdate = true;
                sqlText.Append("[" + MTask.GetColumnString(ColumnName.ETask.Count) + "]=@" + MTask.GetColumnString(ColumnName.ETask.Count) + ",");
                paras.Add(new SQLiteParameter { ParameterName = MTask.GetColumnString(ColumnName.ETask.Count), Value = model.Count });
            }
            // Each assignment ends with a comma, so this call removes the one the last column
            // leaves before the WHERE clause follows.
            sqlText.RemoveLast(",");
            sqlText.Append(" ");
            if (isUpdate == false)
            {
                // With nothing to set, the built text and parameters are dropped and a
                // parameterless no-op query is returned, so callers still get a command they can
                // run.
                return new ICommand { Connection = connection, SqlText = "select 1", };
            }
            else
            {
                // Only a null list falls back to matching by the old uuid; any non-null list, even
                // an empty one, is passed to GetWhere.
                if (wheres == null)
                {
                    sqlText.Append("WHERE ");
                    sqlText.Append("[" + MTask.GetColumnString(ColumnName.ETask.Taskuuid) + "]=@oldTaskUuid");
                    paras.Add(new SQLiteParameter { ParameterName = "@oldTaskUuid", Value = oldtaskid });
                }
                else
                {
                    // GetWhere receives both builders by reference so it can add its condition
                    // text and the parameters that condition needs.
                    MySQLTools.GetWhere(wheres, ref sqlText, ref paras);
                }
                ICommand myCommand = new ICommand { Connection = connection, SqlText = sqlText.ToString(), };
                // The array holds the SET parameters followed by any the WHERE clause added.
                myCommand.Parameters = paras.ToArray();
                return myCommand;
            }
        }
    }
}
