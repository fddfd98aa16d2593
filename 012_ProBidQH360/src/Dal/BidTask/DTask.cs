/*
 * Builds a parameterized SQLite UPDATE command for the BidTask table from an MTask model, writing
 * only the columns whose matching Is flags are set. Each set flag appends a SET fragment and a
 * matching SQLiteParameter, so the SQL text and the parameter list grow together. The trailing
 * comma is then trimmed. The WHERE clause comes either from the old task id or from
 * caller-supplied SqlWhere conditions through MySQLTools.GetWhere. When no flag is set, a select
 * that matches no rows is returned instead of an UPDATE.
 */
using Pro.BidSqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;


using Pro.BidQH360.Model.BidTask;
using ColumnName = Pro.BidQH360.Model.BidTask.ColumnName;


namespace Pro.BidQH360.Dal.BidTask
{
	public class DTask : DTaskBase
	{
		
		public DTask() { }


        /// <summary>
        /// Returns an ICommand bound to the given connection. The oldtaskid argument is read only
        /// when wheres is null, so supplying conditions makes it irrelevant.
        /// </summary>
        public virtual ICommand GetUpdateCommand(DbConnection connection, MTask model, string oldtaskid, List<SqlWhere> wheres)
        {
            MySqlString sb = new MySqlString(2048);
            // Set to true as soon as any column is added; despite its name it means at least one
            // SET parameter exists, and it decides below whether an UPDATE can be issued.
            bool isnopar = false;
            List<SQLiteParameter> paras = new List<SQLiteParameter>();
            sb.Append("UPDATE BidTask SET ");
            // Every block follows one pattern: the same column string serves as the SET target,
            // the placeholder and the parameter name without the @. For a column string X the
            // fragment is "X=@X," and the parameter is named X.
            if (model.IsTaskuuid)
            {
                isnopar = true;
                sb.Append(MTaskBase.GetColumnString(ColumnName.ETask.Taskuuid) + "=@" + MTaskBase.GetColumnString(ColumnName.ETask.Taskuuid) + ",");
                paras.Add(new SQLiteParameter()
                {
                    ParameterName = MTaskBase.GetColumnString(ColumnName.ETask.Taskuuid),
                    Value = model.Taskuuid
                });
            }
            if (model.IsKeywordId)
            {
                isnopar = true;
                sb.Append(MTaskBase.GetColumnString(ColumnName.ETask.KeywordId) + "=@" + MTaskBase.GetColumnString(ColumnName.ETask.KeywordId) + ",");
                paras.Add(new SQLiteParameter()
                {
                    ParameterName = MTaskBase.GetColumnString(ColumnName.ETask.KeywordId),
                    Value = model.KeywordId
                });
            }
            if (model.IsKeyword)
            {
                isnopar = true;
                sb.Append(MTaskBase.GetColumnString(ColumnName.ETask.Keyword) + "=@" + MTaskBase.GetColumnString(ColumnName.ETask.Keyword) + ",");
                paras.Add(new SQLiteParameter()
                {
                    ParameterName = MTaskBase.GetColumnString(ColumnName.ETask.Keyword),
                    Value = model.Keyword
                });
            }
            if (model.IsAccountId)
            {
                isnopar = true;
                sb.Append(MTaskBase.GetColumnString(ColumnName.ETask.AccountId) + "=@" + MTaskBase.GetColumnString(ColumnName.ETask.AccountId) + ",");
                paras.Add(new SQLiteParameter()
                {
                    ParameterName = MTaskBase.GetColumnString(ColumnName.ETask.AccountId),
                    Value = model.AccountId
                });
            }
            // Priority is cast to int before binding, so the parameter carries its numeric value
            // rather than the model's own type.
            if (model.IsPriority)
            {
                isnopar = true;
                sb.Append(MTaskBase.GetColumnString(ColumnName.ETask.Priority) + "=@" + MTaskBase.GetColumnString(ColumnName.ETask.Priority) + ",");
                paras.Add(new SQLiteParameter()
                {
                    ParameterName = MTaskBase.GetColumnString(ColumnName.ETask.Priority),
                    Value = (int)model.Priority
                });
            }
            if (model.IsBeginTime)
            {
                isnopar = true;
                sb.Append(MTaskBase.GetColumnString(ColumnName.ETask.BeginTime) + "=@" + MTaskBase.GetColumnString(ColumnName.ETask.BeginTime) + ",");
                paras.Add(new SQLiteParameter()
                {
                    ParameterName = MTaskBase.GetColumnString(ColumnName.ETask.BeginTime),
                    Value = model.BeginTime
                });
            }
            if (model.IsEndTime)
            {
                isnopar = true;
                sb.Append(MTaskBase.GetColumnString(ColumnName.ETask.EndTime) + "=@" + MTaskBase.GetColumnString(ColumnName.ETask.EndTime) + ",");
                paras.Add(new SQLiteParameter()
                {
                    ParameterName = MTaskBase.GetColumnString(ColumnName.ETask.EndTime),
                    Value = model.EndTime
                });
            }
            // Status is cast to int like Priority, storing the numeric value.
            if (model.IsStatus)
            {
                isnopar = true;
                sb.Append(MTaskBase.GetColumnString(ColumnName.ETask.Status) + "=@" + MTaskBase.GetColumnString(ColumnName.ETask.Status) + ",");
                paras.Add(new SQLiteParameter()
                {
                    ParameterName = MTaskBase.GetColumnString(ColumnName.ETask.Status),
                    Value = (int)model.Status
                });
            }
            if (model.IsCount)
            {
                isnopar = true;
                sb.Append(MTaskBase.GetColumnString(ColumnName.ETask.Count) + "=@" + MTaskBase.GetColumnString(ColumnName.ETask.Count) + ",");
                paras.Add(new SQLiteParameter()
                {
                    ParameterName = MTaskBase.GetColumnString(ColumnName.ETask.Count),
                    Value = model.Count
                });
            }
            // Drops the comma left by the last fragment. With columns A and B set, "SET
            // A=@A,B=@B," becomes "SET A=@A,B=@B".
            sb.RemoveLast(",");
            // " where " is appended before the empty check. If the check returns early, this
            // partly built text is discarded.
            sb.Append(" where ");
            // With no flag set the SET list would be empty and the UPDATE invalid SQL. A select
            // whose where 1 = 2 matches nothing is returned instead, with no parameters.
            if (!isnopar)
            {
                return new ICommand() { Connection = connection, SqlText = "select * from BidTask where 1 = 2" };
            }
            if (wheres == null)
            {
                // The separate name ext_taskuuid keeps this parameter apart from the Taskuuid SET
                // parameter, so a task id can change: the new id goes in SET and the old id in
                // WHERE.
                sb.Append(MTaskBase.GetColumnString(ColumnName.ETask.Taskuuid) + "=@ext_taskuuid");
                paras.Add(new SQLiteParameter()
                {
                    ParameterName = "ext_taskuuid",
                    Value = oldtaskid
                });
            }
            else
            {
                // sb and paras are passed by ref, so GetWhere can extend both the SQL text and the
                // parameter list.
                MySQLTools.GetWhere(wheres, ref sb, ref paras);
            }
            ICommand command = new ICommand()
            {
                Connection = connection,
                SqlText = sb.ToString()
            };
            // The list is turned into an array only after the WHERE step, so parameters added
            // there are included too.
            command.Parameters =  paras.ToArray() ;
            return command;
        }


    }
}
