/*
 * Recomputes the bid alarm price according to the configured BidAlarm mode and saves it to the
 * bid-system configuration. TrySetAlarmWay does the work on a background thread. For the modes
 * that derive the price from data, it calls GetMaxAlarmPrice, which takes the highest maximum bid
 * across the current accounts' keyword plans. A price left at -1 means nothing is saved.
 */
using System;
using System.Windows;
using Pro.Bidding.Model.Common;
using Pro.BidShenma.Bll.BidData;
using Pro.Bidding;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Common;
using Pro.Common;
using Pro.BidShenma.Client.BidSystem;

namespace Pro.BidShenma.Client.Common
{
    public static class EarlyWarning
    {
        /// <summary>
        /// 变更警戒线单价
        /// </summary>
        public static void TrySetAlarmWay()
        {
            // Runs off the calling thread, so the caller returns before the configuration is
            // updated.
            var t = new System.Threading.Thread(() =>
            {
                decimal maxAlarmPrice = -1;
                switch (Pro.Bll.ProConfig.BidShenma.BidSystemSetConfig.MBidSystemConfig.BidAlarm)
                {
                    // Mode 1 keeps the stored AlarmPrice, which the code below then writes back
                    // unchanged.
                    case 1:
                        maxAlarmPrice = Pro.Bll.ProConfig.BidShenma.BidSystemSetConfig.MBidSystemConfig.AlarmPrice;
                        break;
                    case 2:
                        // If no account yields a maximum bid, the thread ends with the
                        // configuration untouched.
                        if (!GetMaxAlarmPrice(out maxAlarmPrice)) return;
                        maxAlarmPrice = SystemSetBid.CheckMaxAlarmPrice(maxAlarmPrice);
                        break;
                    // Mode 3 leaves the price at -1, so nothing is saved.
                    case 3:
                        break;
                    case 0:
                    default:
                        if (!GetMaxAlarmPrice(out maxAlarmPrice)) return;
                        // Adds 30% to the highest bid. For example, 2.00 becomes 2.60 before
                        // CheckMaxAlarmPrice adjusts it.
                        maxAlarmPrice = maxAlarmPrice + maxAlarmPrice * 0.3M;
                        maxAlarmPrice = SystemSetBid.CheckMaxAlarmPrice(maxAlarmPrice);
                        break;
                }
                if (maxAlarmPrice != -1)
                {
                    // Sets the in-memory config first, then persists that same object through
                    // Update.
                    Pro.Bll.ProConfig.BidShenma.BidSystemSetConfig.MBidSystemConfig.AlarmPrice = maxAlarmPrice;

                    Pro.Bll.ProConfig.BidShenma.BidSystemSetConfig.Update(Pro.Bll.ProConfig.BidShenma.BidSystemSetConfig.MBidSystemConfig);
                }
            });
            t.IsBackground = true;
            t.Name = "TrySetAlarmPriceWay";
            t.Start();
        }
        public static bool GetMaxAlarmPrice(out decimal alarmPrice)
        {
            alarmPrice = -1;
            bool ret = false;
            // One DBKey is reused for every account; only its Key changes per account.
            DBKey dbkey = new DBKey();
            dbkey.Type = DBType.KT_KEYWRODPLAN;
            foreach (var account in Pro.BidShenma.Common.AppGlobal.CurrentAccounts)
            {
                dbkey.Key = account.AccountId.ToString();
                decimal maxPrice = -1;
                // Accounts whose maximum bid cannot be read are skipped.
                if (!BBidKeywordRules.GetMaxBid(dbkey, out maxPrice)) continue;
                // Keeps the largest value seen. For example, bids of 1.50 and 3.20 leave 3.20.
                alarmPrice = alarmPrice > maxPrice ? alarmPrice : maxPrice;
                ret = true;
            }
            // Returns true if at least one account produced a bid. Otherwise alarmPrice stays -1.
            return ret;
        }
    }
}
