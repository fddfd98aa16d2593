/*
 * Builds, without running it, a parameterised SQLite INSERT that writes one keyword report row
 * from a Model.MKeywordReport into the KeywordReport table. Column names, placeholders and
 * parameter names are all taken from DalModel.Baidu.ColumnName.EKeywordReport members, so they
 * cannot drift apart. The caller receives an ICommand carrying its own connection, the SQL text
 * and the parameters, and is responsible for executing it.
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
    /// Supplies IKeywordReport's insert-command builder on top of DParentInterface. It keeps no
    /// fields of its own, so the same instance can be reused for every row.
    /// </summary>
    public class DKeywordReport : DParentInterface, Interface.IKeywordReport
    {
        /// <summary>
        /// The model comes from the Model namespace, while the column names come from
        /// DalModel.Baidu. A property renamed on one side only breaks the matching line below. A
        /// null model throws NullReferenceException once its properties are read. The connection is
        /// passed through unopened.
        /// </summary>
        public ICommand GetInsertCommand(DbConnection connection, Model.MKeywordReport model)
        {
            string sqlText = string.Empty;
            // Values are gathered as SQLiteParameter objects so they are bound by SQLite and never
            // pasted into the SQL.
            List<SQLiteParameter> parameters = new List<SQLiteParameter>();
            // Lists 21 columns and 21 "@" placeholders in the same order. For example,
            // Keyword_KeywordID becomes the column Keyword_KeywordID and the placeholder
            // @Keyword_KeywordID. Both Keyword_KeywordID and KeywordID are written as separate
            // columns. Changing a column means editing both lists and the parameters below, since
            // mismatched list lengths make SQLite reject the statement.
            sqlText = @"INSERT INTO [KeywordReport] (" + DalModel.Baidu.ColumnName.EKeywordReport.Reportuuid + "," + DalModel.Baidu.ColumnName.EKeywordReport.AccountID + "," + DalModel.Baidu.ColumnName.EKeywordReport.AccountName + "," + DalModel.Baidu.ColumnName.EKeywordReport.PlanID + "," + DalModel.Baidu.ColumnName.EKeywordReport.PlanName + "," + DalModel.Baidu.ColumnName.EKeywordReport.GroupID + "," + DalModel.Baidu.ColumnName.EKeywordReport.GroupName + "," + DalModel.Baidu.ColumnName.EKeywordReport.Keyword_KeywordID + "," + DalModel.Baidu.ColumnName.EKeywordReport.KeywordID + "," + DalModel.Baidu.ColumnName.EKeywordReport.Keyword + "," + DalModel.Baidu.ColumnName.EKeywordReport.Device + "," + DalModel.Baidu.ColumnName.EKeywordReport.Impression + "," + DalModel.Baidu.ColumnName.EKeywordReport.Click + "," + DalModel.Baidu.ColumnName.EKeywordReport.Cost + "," + DalModel.Baidu.ColumnName.EKeywordReport.Ctr + "," + DalModel.Baidu.ColumnName.EKeywordReport.Cpc + "," + DalModel.Baidu.ColumnName.EKeywordReport.Cpm + "," + DalModel.Baidu.ColumnName.EKeywordReport.Conversion + "," + DalModel.Baidu.ColumnName.EKeywordReport.Rposition + "," + DalModel.Baidu.ColumnName.EKeywordReport.ReportDate + "," + DalModel.Baidu.ColumnName.EKeywordReport.CreateDate + @") VALUES (@" + DalModel.Baidu.ColumnName.EKeywordReport.Reportuuid + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.AccountID + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.AccountName + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.PlanID + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.PlanName + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.GroupID + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.GroupName + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.Keyword_KeywordID + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.KeywordID + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.Keyword + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.Device + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.Impression + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.Click + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.Cost + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.Ctr + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.Cpc + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.Cpm + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.Conversion + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.Rposition + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.ReportDate + ",@" + DalModel.Baidu.ColumnName.EKeywordReport.CreateDate + ")";
            // Each parameter name is the member's ToString, the same text that follows "@" in
            // VALUES, which pairs it with its placeholder. Here that is "Reportuuid".
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.Reportuuid.ToString(), Value = model.Reportuuid });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.AccountID.ToString(), Value = model.AccountID });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.AccountName.ToString(), Value = model.AccountName });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.PlanID.ToString(), Value = model.PlanID });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.PlanName.ToString(), Value = model.PlanName });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.GroupID.ToString(), Value = model.GroupID });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.GroupName.ToString(), Value = model.GroupName });
            // These two parameters carry distinct model properties even though their names
            // overlap. Swapping their values would store each ID in the other's column without any
            // error.
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.Keyword_KeywordID.ToString(), Value = model.Keyword_KeywordID });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.KeywordID.ToString(), Value = model.KeywordID });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.Keyword.ToString(), Value = model.Keyword });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.Device.ToString(), Value = model.Device });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.Impression.ToString(), Value = model.Impression });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.Click.ToString(), Value = model.Click });
            // Cost, Ctr, Cpc, Cpm, Conversion, Rposition and the dates are stored as the model
            // holds them. Nothing here recomputes ratios such as Ctr from Click and Impression, so
            // inconsistent inputs are saved unchanged.
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.Cost.ToString(), Value = model.Cost });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.Ctr.ToString(), Value = model.Ctr });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.Cpc.ToString(), Value = model.Cpc });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.Cpm.ToString(), Value = model.Cpm });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.Conversion.ToString(), Value = model.Conversion });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.Rposition.ToString(), Value = model.Rposition });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.ReportDate.ToString(), Value = model.ReportDate });
            parameters.Add(new SQLiteParameter { ParameterName = DalModel.Baidu.ColumnName.EKeywordReport.CreateDate.ToString(), Value = model.CreateDate });
            // The parameter list is copied into an array for the command, so the command never
            // shares the local list.
            return new ICommand
            {
                Connection = connection,
                SqlText = sqlText,
                Parameters = parameters.ToArray()
            };
        }
    }
}
