using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.DBFactory;
using MKPriceBackup = Pro.BidSogou.Model.BidData.MKPriceBackup;

namespace Pro.BidSogou.Dal.BidData
{
    /// <summary>
    /// 关键词出价备份 数据访问类；查询与写入都来自 DKPriceBackupBase。
    /// </summary>
    public class DKPriceBackup : DKPriceBackupBase
    {
        /// <summary>
        /// 把关键词表里选中的关键词（wheres 按 BidKeyword 的列筛选）此刻的出价抄进这次备份的明细。
        /// </summary>
        public virtual ICommand GetInsertCommandDetails(DbConnection connection, MKPriceBackup model, List<SqlWhere> wheres)
        {
            SogouSchema.Ensure(connection);
            MySqlString sqlText = new MySqlString();
            List<SQLiteParameter> paramList = new List<SQLiteParameter>
            {
                new SQLiteParameter() { ParameterName = "Backupuuid", Value = model.Backupuuid },
                new SQLiteParameter() { ParameterName = "BackupTime", Value = DateTime.Now }
            };
            sqlText.Append("insert into [KPriceBackupDetail]([Backupuuid],[KeywordID],[AccountID],[PlanID],[GroupID],[Keyword],[PCPrice],[MBPrice],");
            sqlText.Append("[PriceRatioType],[PriceRatio],[AccountName],[PlanName],[GroupName],[Pinyin],[CreateTime],[UpdateTime]) ");
            sqlText.Append("select @Backupuuid,[KeywordID],[AccountID],[PlanID],[GroupID],[Keyword],[PCPrice],[MobilePrice],");
            sqlText.Append("[PriceRatioType],[PriceRatio],[AccountName],[PlanName],[GroupName],[Pinyin],@BackupTime,@BackupTime from [BidKeyword] ");
            MySQLTools.GetWhere(wheres, ref sqlText, ref paramList);
            return new ICommand() { Connection = connection, SqlText = sqlText.ToString(), Parameters = paramList.ToArray() };
        }
    }
}
