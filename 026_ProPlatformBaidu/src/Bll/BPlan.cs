using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Log;
using Pro.Model;
using Pro.Model.Baidu;

namespace Pro.Bll.Baidu
{
    /// <summary>
    /// The Baidu plans of an account's local database (Baidu_Plan): their price ratios.
    /// </summary>
    public class BPlan
    {
        /// <summary>
        /// The plans of the given plan ids (text of the ids); null on error.
        /// </summary>
        public static List<MPlan> GetPlanRatioById(DBKey key, string[] campaignIds)
        {
            try
            {
                List<long> ids = (campaignIds ?? new string[0]).Select(id => Convert.ToInt64(id)).ToList();
                return BaiduTables.PlanTable(key).GetList(new List<SqlWhere> { new SqlWhere { ColumnName = EPlan.CampaignId.ToString(), Search = SearchSign.Contain, Value = ids } }, null);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("读取百度计划出价比例失败:" + key, ex);
                return null;
            }
        }

        /// <summary>
        /// Writes the price-ratio fields whose Is* flag is set to the plans the conditions select;
        /// gives the rows changed, -1 on error.
        /// </summary>
        public static int Update(DBKey key, MPlan model, List<SqlWhere> wheres)
        {
            if (model == null) return 0;
            try
            {
                var columns = BaiduTables.RatioColumns(model.IsPriceRatio, model.PriceRatio, model.IsPriceRatioBackup, model.PriceRatioBackup, model.IsPriceRatioTag, model.PriceRatioTag,
                    model.IsPCPriceRatio, model.PCPriceRatio, model.IsPCPriceRatioBackup, model.PCPriceRatioBackup, model.IsPCPriceRatioTag, model.PCPriceRatioTag);
                return BaiduTables.UpdateColumns(BaiduTables.PlanTable(key), columns, wheres);
            }
            catch (Exception ex)
            {
                MyLog.Bll.Print.Error("更新百度计划失败:" + key, ex);
                return -1;
            }
        }
    }
}
