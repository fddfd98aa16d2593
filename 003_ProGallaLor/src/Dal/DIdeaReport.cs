/*
 * Builds, without running it, a parameterised SQLite INSERT that writes one idea report row from a
 * DalModel.Baidu.MIdeaReport into the IdeaReport table. Column names, value placeholders and
 * parameter names all come from the same ColumnName.EIdeaReport members, so the three stay in
 * step. The result is an ICommand holding the caller's connection, the SQL text and the parameter
 * array. Executing it, and any opening of the connection or use of a transaction, is left to
 * whoever receives the command.
 */
using Pro.GallaLor.Common;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using Pro.BidSqlite;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// Supplies IIdeaReport's insert-command builder on top of DParentInterface. It keeps no fields
    /// of its own, so one instance can build commands for any number of rows.
    /// </summary>
    public class DIdeaReport : DParentInterface, Interface.IIdeaReport
    {
        /// <summary>
        /// Reads every property of model, so a null model throws NullReferenceException when the
        /// SQL placeholders are matched to values below. The connection is only stored in the
        /// returned command and is neither opened nor checked here.
        /// </summary>
        public ICommand GetInsertCommand(DbConnection connection, DalModel.Baidu.MIdeaReport model)
        {
            string sqlText = string.Empty;
            // Values are collected as SQLiteParameter objects so they reach SQLite as bound data
            // and are not spliced into the SQL text.
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // String concatenation turns each column member into its text, so Reportuuid gives
            // "Reportuuid" in the column list and "@Reportuuid" in VALUES. The 23 columns and the
            // 23 placeholders are listed in the same order. Adding or removing a column means
            // editing both lists here and the matching parameter below. If the two lists differ in
            // length, SQLite rejects the statement.
            sqlText = @"INSERT INTO [IdeaReport] (" + DalModel.Baidu.ColumnName.EIdeaReport.Reportuuid + "," + DalModel.Baidu.ColumnName.EIdeaReport.AccountID + "," + DalModel.Baidu.ColumnName.EIdeaReport.AccountName + "," + DalModel.Baidu.ColumnName.EIdeaReport.PlanID + "," + DalModel.Baidu.ColumnName.EIdeaReport.PlanName + "," + DalModel.Baidu.ColumnName.EIdeaReport.GroupID + "," + DalModel.Baidu.ColumnName.EIdeaReport.GroupName + "," + DalModel.Baidu.ColumnName.EIdeaReport.IdeaID + "," + DalModel.Baidu.ColumnName.EIdeaReport.Title + "," + DalModel.Baidu.ColumnName.EIdeaReport.Device + "," + DalModel.Baidu.ColumnName.EIdeaReport.Description1 + "," + DalModel.Baidu.ColumnName.EIdeaReport.Description2 + "," + DalModel.Baidu.ColumnName.EIdeaReport.ShowUrl + "," + DalModel.Baidu.ColumnName.EIdeaReport.Impression + "," + DalModel.Baidu.ColumnName.EIdeaReport.Click + "," + DalModel.Baidu.ColumnName.EIdeaReport.Cost + "," + DalModel.Baidu.ColumnName.EIdeaReport.Ctr + "," + DalModel.Baidu.ColumnName.EIdeaReport.Cpc + "," + DalModel.Baidu.ColumnName.EIdeaReport.Cpm + "," + DalModel.Baidu.ColumnName.EIdeaReport.Conversion + "," + DalModel.Baidu.ColumnName.EIdeaReport.Rposition + "," + DalModel.Baidu.ColumnName.EIdeaReport.ReportDate + "," + DalModel.Baidu.ColumnName.EIdeaReport.CreateDate + @") VALUES (@" + DalModel.Baidu.ColumnName.EIdeaReport.Reportuuid + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.AccountID + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.AccountName + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.PlanID + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.PlanName + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.GroupID + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.GroupName + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.IdeaID + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.Title + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.Device + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.Description1 + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.Description2 + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.ShowUrl + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.Impression + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.Click + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.Cost + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.Ctr + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.Cpc + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.Cpm + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.Conversion + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.Rposition + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.ReportDate + ",@" + DalModel.Baidu.ColumnName.EIdeaReport.CreateDate + ")";
            // Each parameter is named with the explicit ToString of the member used in the SQL,
            // here "Reportuuid", to match the "@Reportuuid" placeholder. Its value is the model
            // property of the same name.
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.Reportuuid.ToString(), Value = model.Reportuuid });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.AccountID.ToString(), Value = model.AccountID });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.AccountName.ToString(), Value = model.AccountName });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.PlanID.ToString(), Value = model.PlanID });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.PlanName.ToString(), Value = model.PlanName });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.GroupID.ToString(), Value = model.GroupID });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.GroupName.ToString(), Value = model.GroupName });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.IdeaID.ToString(), Value = model.IdeaID });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.Title.ToString(), Value = model.Title });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.Device.ToString(), Value = model.Device });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.Description1.ToString(), Value = model.Description1 });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.Description2.ToString(), Value = model.Description2 });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.ShowUrl.ToString(), Value = model.ShowUrl });
            // The metric values from Impression through Rposition, and both dates below, are
            // passed exactly as the model holds them. No rounding, unit change or date formatting
            // happens here, so the stored form depends on the model's property types.
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.Impression.ToString(), Value = model.Impression });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.Click.ToString(), Value = model.Click });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.Cost.ToString(), Value = model.Cost });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.Ctr.ToString(), Value = model.Ctr });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.Cpc.ToString(), Value = model.Cpc });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.Cpm.ToString(), Value = model.Cpm });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.Conversion.ToString(), Value = model.Conversion });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.Rposition.ToString(), Value = model.Rposition });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.ReportDate.ToString(), Value = model.ReportDate });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EIdeaReport.CreateDate.ToString(), Value = model.CreateDate });
            // ToArray hands the command its own copy of the collected parameters, so any later
            // change to the local list would not reach it.
            return new ICommand
            {
                Connection = connection,
                SqlText = sqlText,
                Parameters = parameters.ToArray()
            };
        }
    }
}
