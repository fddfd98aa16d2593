/*
 * Turns one MRegionReport into an insert command for the RegionReport table without running it.
 * GetInsertCommand assembles the SQL text from ERegionReport members and makes one SQLiteParameter
 * per column from the model. Both are returned with the caller's connection in an ICommand, so
 * executing the command and managing the connection stay with the caller.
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
using ERegionReport = Pro.GallaLor.DalModel.Baidu.ColumnName.ERegionReport;

namespace Pro.GallaLor.Dal
{
    /// <summary>
    /// Implements IRegionReport on top of DParentInterface and declares no fields, so the result
    /// depends only on the connection and model passed in.
    /// </summary>
    public class DRegionReport  : DParentInterface,IRegionReport
    {
        #region ICommand

        /// <summary>
        /// 添加地域报告
        /// </summary>
        public ICommand GetInsertCommand(DbConnection connection, MRegionReport model)
        {
            string SqlText = string.Empty;
            List<SQLiteParameter> sqlParameters = new List<SQLiteParameter>();
            // The twenty columns and their "@" placeholders are listed from the same members in
            // the same order. Adding a column means editing both lists here and adding one
            // parameter below. Table and column names are written into the text, but every value
            // goes in through a parameter.
            SqlText = "INSERT INTO [RegionReport] (" + ERegionReport.Reportuuid + "," + ERegionReport.AccountID + "," + ERegionReport.AccountName + "," + ERegionReport.PlanID + "," + ERegionReport.PlanName + "," + ERegionReport.GroupID + "," + ERegionReport.GroupName + "," + ERegionReport.RegionID + "," + ERegionReport.Region + "," + ERegionReport.Device + "," + ERegionReport.Impression + "," + ERegionReport.Click + "," + ERegionReport.Cost + "," + ERegionReport.Ctr + "," + ERegionReport.Cpc + "," + ERegionReport.Cpm + "," + ERegionReport.Conversion + "," + ERegionReport.Rposition + "," + ERegionReport.ReportDate + "," + ERegionReport.CreateDate + ") VALUES (@" + ERegionReport.Reportuuid + ",@" + ERegionReport.AccountID + ",@" + ERegionReport.AccountName + ",@" + ERegionReport.PlanID + ",@" + ERegionReport.PlanName + ",@" + ERegionReport.GroupID + ",@" + ERegionReport.GroupName + ",@" + ERegionReport.RegionID + ",@" + ERegionReport.Region + ",@" + ERegionReport.Device + ",@" + ERegionReport.Impression + ",@" + ERegionReport.Click + ",@" + ERegionReport.Cost + ",@" + ERegionReport.Ctr + ",@" + ERegionReport.Cpc + ",@" + ERegionReport.Cpm + ",@" + ERegionReport.Conversion + ",@" + ERegionReport.Rposition + ",@" + ERegionReport.ReportDate + ",@" + ERegionReport.CreateDate + ")";
            // Parameter names drop the "@" used in the SQL text. This is the first read of model,
            // so a null model throws before any command exists.
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.Reportuuid.ToString(), Value = model.Reportuuid });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.AccountID.ToString(), Value = model.AccountID });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.AccountName.ToString(), Value = model.AccountName });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.PlanID.ToString(), Value = model.PlanID });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.PlanName.ToString(), Value = model.PlanName });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.GroupID.ToString(), Value = model.GroupID });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.GroupName.ToString(), Value = model.GroupName });
            // RegionID and Region are stored exactly as given, with no check here that they refer
            // to the same region.
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.RegionID.ToString(), Value = model.RegionID });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.Region.ToString(), Value = model.Region });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.Device.ToString(), Value = model.Device });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.Impression.ToString(), Value = model.Impression });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.Click.ToString(), Value = model.Click });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.Cost.ToString(), Value = model.Cost });
            // Ctr, Cpc and Cpm are copied from the model and not derived from Impression, Click
            // and Cost. For example, with Cost 10 and Click 4, the row gets whatever Cpc the model
            // holds; nothing here computes 2.5, so the caller must keep these values consistent.
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.Ctr.ToString(), Value = model.Ctr });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.Cpc.ToString(), Value = model.Cpc });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.Cpm.ToString(), Value = model.Cpm });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.Conversion.ToString(), Value = model.Conversion });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.Rposition.ToString(), Value = model.Rposition });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.ReportDate.ToString(), Value = model.ReportDate });
            sqlParameters.Add(new SQLiteParameter { ParameterName = ERegionReport.CreateDate.ToString(), Value = model.CreateDate });

            // The parameters are converted to an array and paired with the SQL text and the
            // caller's connection. No statement is sent until the returned command is executed.
            return new ICommand { Connection = connection, SqlText = SqlText, Parameters = sqlParameters.ToArray() };
        }
        #endregion
    }
}
