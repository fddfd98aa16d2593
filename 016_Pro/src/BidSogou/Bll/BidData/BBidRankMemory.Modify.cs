using System;
using System.Collections.Generic;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.BidData;
using EBidRankMemory = Pro.BidSogou.Model.BidData.ColumnName.EBidRankMemory;

namespace Pro.BidSogou.Bll.BidData
{
    public partial class BBidRankMemory
    {
        /// <summary>
        /// 取用一条记忆：这个任务留下的记忆行记上此刻的位置与价格和取用时间；dbIndex 为记忆所属的月库编号（只记日志）。
        /// 没有这样的记忆或写库失败时为 false。
        /// </summary>
        public static bool ModifyMBidRankMemory(DBKey key, string finishTaskuuid, MAdPostion postion, string dbIndex)
        {
            if (key == null || string.IsNullOrEmpty(finishTaskuuid) || postion == null) return false;
            try
            {
                MBidRankMemory model = new MBidRankMemory();
                model.Postion = (int)postion.Postion;
                model.Rank = postion.Ranking;
                model.Price = (double)postion.Price;
                model.UpdateDate = DateTime.Now;
                return Update(key, model, new List<SqlWhere>
                {
                    new SqlWhere { ColumnName = EBidRankMemory.FinishTaskuuid.ToString(), Search = SearchSign.Equal, Value = finishTaskuuid }
                });
            }
            catch (Exception ex)
            {
                BidSogouLog.Bll.Print.Error("取用排名记忆失败：" + finishTaskuuid + " " + dbIndex, ex);
                return false;
            }
        }
    }
}
