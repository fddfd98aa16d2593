using System;
using System.Collections.Generic;
using System.Data.Common;
using Pro.BidSqlite;
using Pro.BidSqlite.DBLog;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Dal.BidData;
using MKPriceBackup = Pro.BidSogou.Model.BidData.MKPriceBackup;
using EKPriceBackup = Pro.BidSogou.Model.BidData.ColumnName.EKPriceBackup;

namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// KPriceBackup 表的业务层基类：静态方法，各自捕获并记录异常，失败时返回 null 或 false。
    /// </summary>
    public class BKPriceBackupBase
    {
        protected static DKPriceBackup mDKPriceBackup;

        static BKPriceBackupBase()
        {
            mDKPriceBackup = new DKPriceBackup();
        }
    }
}
