/*
 * Defines the daily account report contract: build insert and delete commands against a
 * DbConnection, run them through ExecuteNonQuery, and read aggregates for a SqlWhere filter, where
 * average and maximum cost come back as double and the impression total as int.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.GallaLor.Bll;
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel.Baidu;
using Pro.GallaLor.DalModel.Baidu.ColumnName;
using Pro.BidSqlite;
using Pro.Bidding.SQLite;

namespace Pro.GallaLor.Interface
{
    public interface IAccountReport
    {
        DbConnection GetDbConnection(DBKey key);
        int ExecuteNonQuery(ICommand ICommand);

        ///<summary>
        /// 生成Insert本地账户分日报表sql语句。
        /// </summary>
        ICommand GetInsertCommand(DbConnection connection, MAccountReport mbidding);

        ///<summary>
        /// 生成Delete本地账户分日报表sql语句。
        /// </summary>
        ICommand GetDeleteCommand(DbConnection connection, List<SqlWhere> wheres);

        ///<summary>
        /// 获取指定条件本地数据账户分日报表平均费用。
        /// </summary>
        double GetAvgCost(DbConnection connection, List<SqlWhere> wheres);

        ///<summary>
        /// 获取指定条件本账户分日报表最大费用。
        /// </summary>
        double GetMaxCost(DbConnection connection, List<SqlWhere> wheres);

        ///<summary>
        /// 获取指定条件本地账户分日报表总展现数。
        /// </summary>
        int GetSumImpression(DbConnection connection, List<SqlWhere> wheres);

        ///<summary>
        /// 获取云端账户分日报表最后一个日期。
        /// </summary>
        DateTime GetLastReportDate(DbConnection connection);
    }
}
