/*
 * Turns one MQuerywordReport into an insert command for the QuerywordReport table but does not run
 * it. GetInsertCommand builds the SQL text from the column-name members of EQuerywordReport and
 * makes one SQLiteParameter per column from the matching model property. It then packs the text
 * and parameters with the caller's connection into an ICommand. The caller owns the connection and
 * executes the command, so opening, transactions and disposal happen elsewhere.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel;
using Pro.GallaLor.Interface;
using Pro.GallaLor.Model;
using Pro.BidSqlite;
using EQuerywordReport = Pro.GallaLor.DalModel.Baidu.ColumnName.EQuerywordReport;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// Implements IQuerywordReport on top of DParentInterface and declares no fields of its own, so
    /// each call to GetInsertCommand depends only on its arguments.
    /// </summary>
    public class DQuerywordReport : DParentInterface, IQuerywordReport
    {
        #region ICommand

        /// <summary>
        /// 添加搜索词报告
        /// </summary>
        public ICommand GetInsertCommand(DbConnection connection, MQuerywordReport model)
        {
            string SqlText = string.Empty;
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();
            // Column names and "@" placeholders come from the same twenty members in the same
            // order, so the Nth column receives the Nth placeholder. A new column needs a matching
            // placeholder here and a matching parameter below, or the three lists fall out of
            // step. The table name is bracket-quoted but the column names are bare, so each
            // member's text must be a plain SQL identifier. Values reach the database only through
            // parameters, never through this string.
            SqlText = "INSERT INTO [QuerywordReport] (" + EQuerywordReport.Reportuuid + "," + EQuerywordReport.AccountID + "," + EQuerywordReport.AccountName + "," + EQuerywordReport.PlanID + "," + EQuerywordReport.PlanName + "," + EQuerywordReport.GroupID + "," + EQuerywordReport.GroupName + "," + EQuerywordReport.IdeaID + "," + EQuerywordReport.Title + "," + EQuerywordReport.Description1 + "," + EQuerywordReport.Description2 + "," + EQuerywordReport.ShowUrl + "," + EQuerywordReport.QueryWord + "," + EQuerywordReport.Device + "," + EQuerywordReport.Impression + "," + EQuerywordReport.Click + "," + EQuerywordReport.SearchEngine + "," + EQuerywordReport.ExactMatchExtend + "," + EQuerywordReport.ReportDate + "," + EQuerywordReport.CreateDate + ") VALUES (@" + EQuerywordReport.Reportuuid + ",@" + EQuerywordReport.AccountID + ",@" + EQuerywordReport.AccountName + ",@" + EQuerywordReport.PlanID + ",@" + EQuerywordReport.PlanName + ",@" + EQuerywordReport.GroupID + ",@" + EQuerywordReport.GroupName + ",@" + EQuerywordReport.IdeaID + ",@" + EQuerywordReport.Title + ",@" + EQuerywordReport.Description1 + ",@" + EQuerywordReport.Description2 + ",@" + EQuerywordReport.ShowUrl + ",@" + EQuerywordReport.QueryWord + ",@" + EQuerywordReport.Device + ",@" + EQuerywordReport.Impression + ",@" + EQuerywordReport.Click + ",@" + EQuerywordReport.SearchEngine + ",@" + EQuerywordReport.ExactMatchExtend + ",@" + EQuerywordReport.ReportDate + ",@" + EQuerywordReport.CreateDate + ")";
            // Each parameter name is the same member's string form without the "@" that its SQL
            // placeholder carries. This is the first read of model, so a null model throws here
            // and no command is returned.
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.Reportuuid.ToString(), Value = model.Reportuuid });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.AccountID.ToString(), Value = model.AccountID });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.AccountName.ToString(), Value = model.AccountName });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.PlanID.ToString(), Value = model.PlanID });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.PlanName.ToString(), Value = model.PlanName });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.GroupID.ToString(), Value = model.GroupID });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.GroupName.ToString(), Value = model.GroupName });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.IdeaID.ToString(), Value = model.IdeaID });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.Title.ToString(), Value = model.Title });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.Description1.ToString(), Value = model.Description1 });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.Description2.ToString(), Value = model.Description2 });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.ShowUrl.ToString(), Value = model.ShowUrl });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.QueryWord.ToString(), Value = model.QueryWord });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.Device.ToString(), Value = model.Device });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.Impression.ToString(), Value = model.Impression });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.Click.ToString(), Value = model.Click });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.SearchEngine.ToString(), Value = model.SearchEngine });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.ExactMatchExtend.ToString(), Value = model.ExactMatchExtend });
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.ReportDate.ToString(), Value = model.ReportDate });
            // This is the twentieth parameter, one for each column in the SQL text. The list
            // follows the column order, so a missing entry shows up as a gap when the two are
            // compared side by side.
            sqlParameters.Add(new SQLiteParameter { ParameterName = EQuerywordReport.CreateDate.ToString(), Value = model.CreateDate });

            // The list is copied into an array for Parameters. The SQL and its values are only
            // paired here; nothing reaches the database until the caller executes the returned
            // command.
            return new ICommand { Connection = connection, SqlText = SqlText, Parameters = sqlParameters.ToArray() };
        }
        #endregion
    }
}
