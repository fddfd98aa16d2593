/*
 * Defines the daily group report contract: an insert builder for MGroupReport, ExecuteNonQuery to
 * run it, a last-report-date lookup, and no-impression and no-click queries that each come as a
 * count and a list of MReportData for a CreateReportType.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.GallaLor.Bll;
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.Model;
using Pro.GallaLor.DalModel.Baidu.ColumnName;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Interface
{
    public interface IGroupReport
    {
        DbConnection GetDbConnection(DBKey key);
        int ExecuteNonQuery(ICommand ICommand);

        ///<summary>
        /// 生成Insert本地单元分日报表sql语句。
        /// </summary>
        ICommand GetInsertCommand(DbConnection connection, MGroupReport mbidding);

        ///<summary>
        /// 获取云端单元分日报表最后一个日期。
        /// </summary>
        DateTime GetLastReportDateTime(DbConnection connection);

        /// <summary>
        /// 查询无展现单元数量
        /// </summary>
        int GetSumNoImpressionGroup(DbConnection connection, CreateReportType report);

        /// <summary>
        /// 查询无点击单元数量
        /// </summary>
        int GetSumNoClickGroup(DbConnection connection, CreateReportType report);

        /// <summary>
        /// 查询无点击单元列表
        /// </summary>
        List<MReportData> GetListNoClickGroup(DbConnection connection, CreateReportType report);

        /// <summary>
        /// 查询无展现单元列表
        /// </summary>
        List<MReportData> GetListNoImpressionGroup(DbConnection connection, CreateReportType report);
    }
}
