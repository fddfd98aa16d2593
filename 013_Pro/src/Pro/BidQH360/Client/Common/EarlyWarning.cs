/*
 * Computes an alarm price from the configured alarm mode and saves it to the bid system
 * configuration on a background thread. TrySetAlarmWay reads the mode. For the max-price modes it
 * asks GetMaxAlarmPrice for the highest bid across the current accounts' bid rules and passes the
 * result through SystemSetBid.CheckMaxAlarmPrice. A value of -1 means no price, so the None mode
 * and failed lookups leave the stored setting unchanged.
 */
using log4net;
using Pro.Bidding.Model.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.BidQH360.Enum;
using System;
using System.Threading;

namespace Pro.BidQH360.Client.Common
{
    static public class EarlyWarning
    {
        public static void TrySetAlarmWay()
        {
            // The per-account database reads run on this thread, not the caller's, and
            // IsBackground lets the process exit without waiting for them.
            Thread thread = new Thread(() =>
            {
                decimal maxPrice = -1;
                switch ((EAlarmWay)Pro.Bll.ProConfig.BidQH360.BidSystemSetConfig.MBidSystemConfig.BidAlarm)
                {
                    case EAlarmWay.MaxPriceDelta3Percent:
                    // Unlisted mode values also land here and get 3 percent added, so a highest
                    // bid of 2.00 becomes 2.06 before the check.
                    default:
                        {
                            if (!GetMaxAlarmPrice(out maxPrice))
                                return;

                            maxPrice = SystemSetBid.CheckMaxAlarmPrice(maxPrice + maxPrice * 0.03M);
                        }
                        break;
                    case EAlarmWay.CustomPrice:
                        {
                            maxPrice = Pro.Bll.ProConfig.BidQH360.BidSystemSetConfig.MBidSystemConfig.AlarmPrice;
                        }
                        break;
                    case EAlarmWay.MaxPrice:
                        {
                            if (!GetMaxAlarmPrice(out maxPrice))
                                return;

                            maxPrice = SystemSetBid.CheckMaxAlarmPrice(maxPrice);
                        }
                        break;
                    case EAlarmWay.None: break;
                }

                // Writes and persists only when a branch produced a price; the None branch keeps
                // the -1 sentinel and skips the update.
                if (maxPrice != -1)
                {
                    Pro.Bll.ProConfig.BidQH360.BidSystemSetConfig.MBidSystemConfig.AlarmPrice = maxPrice;
                    Pro.Bll.ProConfig.BidQH360.BidSystemSetConfig.Update(Pro.Bll.ProConfig.BidQH360.BidSystemSetConfig.MBidSystemConfig);
                }
            });
            thread.IsBackground = true;
            thread.Name = "TrySetAlarmWay";
            thread.Start();
        }

        /// <summary>
        /// 获取当前所有关键词最高价格
        /// </summary>
        /// <param name="alarmPrice"></param>
        /// <returns></returns>
        static public bool GetMaxAlarmPrice(out decimal alarmPrice)
        {
            alarmPrice = -1;
            bool hasPrice = false;

            DBKey dbKey = new DBKey
            {
                Type = DBType.BidRule,
            };

            // Starts from -1 and keeps the largest successful per-account maximum; failed lookups
            // are skipped, and false is returned when none succeed, including when there are no
            // current accounts.
            foreach (var itemAcc in AppGlobal.CurrentAccounts)
            {
                dbKey.Key = itemAcc.AccountId.ToString();
                decimal maxPrice = -1;
                bool isSuccessMaxPrice = BidData.BBidKeywordRules.GetMaxBid(dbKey, ref maxPrice);
                if (!isSuccessMaxPrice) continue;
                alarmPrice = alarmPrice > maxPrice ? alarmPrice : maxPrice;
                hasPrice = true;
            }
            return hasPrice;
        }
    }
}
