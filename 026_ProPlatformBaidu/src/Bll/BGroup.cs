using System;
using System.Collections.Generic;
using Pro.Log;
using Pro.Model;
using Pro.Model.Baidu;

namespace Pro.Bll.Baidu
{
    /// <summary>
    /// The Baidu groups of an account's local database (Baidu_Group): their price ratios.
    /// </summary>
    public class BGroup
    {
        /// <summary>
        /// Writes the price-ratio fields whose Is* flag is set to the groups the conditions select;
        /// gives the rows changed, -1 on error.
        /// </summary>
        public static int Update(DBKey key, MGroup model, List<SqlWhere> wheres)
        {
            if (model == null) return 0;
            try
            {
                var columns = BaiduTables.RatioColumns(model.IsPriceRatio, model.PriceRatio, model.IsPriceRatioBackup, model.PriceRatioBackup, model.IsPriceRatioTag, model.PriceRatioTag,
                    model.IsPCPriceRatio, model.PCPriceRatio, model.IsPCPriceRatioBackup, model.PCPriceRatioBackup, model.IsPCPriceRatioTag, model.PCPriceRatioTag);
                return BaiduTables.UpdateColumns(BaiduTables.GroupTable(key), columns, wheres);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("更新百度推广组失败:" + key, ex);
                return -1;
            }
        }
    }
}
