/*
 * Reads and writes the stored KPrice and KStopPrice for one keyword on one device, using the
 * GetList, Insert and Update methods inherited from BNotBidKeywordPriceBase. Every method picks
 * its row by the same pair of conditions, KeyWordID and Device, so a read and a later write reach
 * the same record. GetKPrice returns both prices, and callers can pass the stop price back to
 * UpdateKStopPrice as orgStopPrice so it skips writes that change nothing. UpdateKPrice trusts its
 * caller to say whether to insert or update. Each method catches every exception and logs it with
 * dBKey.Key, and the read falls back to zero.
 */
using Pro.Bidding.SQLite;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Pro.Common;
using System;
using System.Collections.Generic;

namespace Pro.BidQH360.Bll.BidData
{
    public class BNotBidKeywordPrice: BNotBidKeywordPriceBase
    {
        /// <summary>
        /// 拓词价+停词价
        /// </summary>
        /// <param name="dBKey"></param>
        /// <param name="_keywordId"></param>
        /// <param name="kstopprice"></param>
        /// <returns></returns>
        public static decimal GetKPrice(DBKey dBKey, long _keywordId, Bidding.Enum.BidEnum.EDeviceType deviceType, out decimal kstopprice)
        {
            // kstopprice is set before the try so the out value is assigned on every path; on the
            // no-row and error paths it stays 0.
            kstopprice = 0;
            try
            {
                List<SqlWhere> ls_w = new List<SqlWhere>();
                SqlWhere s_w = new SqlWhere()
                {
                    Search = SearchSign.等于,
                    ColumnName = ENotBidKeywordPrice.KeyWordID.ToString(),
                    Connection = ConnectionSign.与,
                    Value = _keywordId
                };
                ls_w.Add(s_w);

                s_w = new SqlWhere()
                {
                    ColumnName = ENotBidKeywordPrice.Device.ToString(),
                    Search = SearchSign.等于,
                    Connection = ConnectionSign.与,
                    Value = (int)deviceType
                };
                ls_w.Add(s_w);

                // The SqlLimit of Index 0 and Length 1 reads at most one row, and only KPrice and
                // KStopPrice are named as columns.
                List<MNotBidKeywordPrice> list = GetList(dBKey, ls_w, null, null, new SqlLimit() { Index = 0, Length = 1 }, 
                    ENotBidKeywordPrice.KPrice, ENotBidKeywordPrice.KStopPrice);
                if (list.Count > 0)
                {
                    kstopprice = list[0].KStopPrice.ToDecimailF2();
                    return list[0].KPrice.ToDecimailF2();
                }
                else
                {
                    // A missing row returns 0 for both prices, the same as the catch block, so a
                    // result of 0 can mean "no stored price" as well as "lookup failed".
                    return 0;
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error("GetKPrice 出错，dtbkey==" + dBKey.Key, ex);
                return 0;
            }
        }

        /// <summary>
        /// 更新拓词价
        /// </summary>
        /// <param name="dBKey"></param>
        /// <param name="_keywordId"></param>
        /// <param name="updatePrice"></param>
        public static void UpdateKPrice(DBKey dBKey, long _keywordId, Bidding.Enum.BidEnum.EDeviceType deviceType, decimal updatePrice, bool isinsert)
        {
            try
            {
                MNotBidKeywordPrice m = new MNotBidKeywordPrice();
                m.CreateTime = DateTime.Now;
                m.UpdateTime = DateTime.Now;
                m.Device = deviceType;
                m.KeyWordID = _keywordId;
                m.KPrice = updatePrice.ToDoubleF2();
                // The caller chooses insert or update through isinsert; this method never checks
                // whether a row for the keyword and device already exists.
                if (isinsert)
                {
                    BNotBidKeywordPriceBase.Insert(dBKey, m);
                }
                else
                {
                    // The update filter is the same KeyWordID plus Device pair that GetKPrice
                    // reads with.
                    List<SqlWhere> ls_sql = new List<SqlWhere>();
                    SqlWhere sqlWhere = new SqlWhere()
                    {
                        Search = SearchSign.等于,
                        ColumnName = ENotBidKeywordPrice.KeyWordID.ToString(),
                        Connection = ConnectionSign.与,
                        Value = _keywordId,
                    };
                    ls_sql.Add(sqlWhere);

                    sqlWhere = new SqlWhere()
                    {
                        Search = SearchSign.等于,
                        ColumnName = ENotBidKeywordPrice.Device.ToString(),
                        Connection = ConnectionSign.与,
                        Value = (int)deviceType,
                    };
                    ls_sql.Add(sqlWhere);

                    BNotBidKeywordPriceBase.Update(dBKey, m, ls_sql);
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged; the caller gets no return value or exception to
                // show that the write did not happen.
                BidQH360Log.Bll.Print.Error("UpdateKPrice 出错，dtbkey==" + dBKey.Key, ex);
            }
        }


        /// <summary>
        /// 更新停词价
        /// </summary>
        /// <param name="dBKey"></param>
        /// <param name="_keywordId"></param>
        /// <param name="kstopprice"></param>
        public static void UpdateKStopPrice(DBKey dBKey, long _keywordId, Bidding.Enum.BidEnum.EDeviceType deviceType, double kstopprice, decimal orgStopPrice)
        {
            try
            {
                // The new value goes through ToDecimailF2 before it is compared with orgStopPrice.
                // If the two are equal, for example both 1.5, the method returns without touching
                // the database.
                if (orgStopPrice == kstopprice.ToDecimailF2()) return;

                // Only UpdateTime and KStopPrice are set on this model, and there is no insert
                // branch, so this method can only change a row that is already stored.
                MNotBidKeywordPrice m = new MNotBidKeywordPrice();
                m.UpdateTime = DateTime.Now;
                m.KStopPrice = kstopprice.ToDoubleF2();
                List<SqlWhere> ls_sql = new List<SqlWhere>();
                SqlWhere sqlWhere = new SqlWhere()
                {
                    Search = SearchSign.等于,
                    ColumnName = ENotBidKeywordPrice.KeyWordID.ToString(),
                    Connection = ConnectionSign.与,
                    Value = _keywordId,
                };
                ls_sql.Add(sqlWhere);

                sqlWhere = new SqlWhere()
                {
                    Search = SearchSign.等于,
                    ColumnName = ENotBidKeywordPrice.Device.ToString(),
                    Connection = ConnectionSign.与,
                    Value = (int)deviceType,
                };
                ls_sql.Add(sqlWhere);

                BNotBidKeywordPriceBase.Update(dBKey, m, ls_sql);
            }
            catch (Exception ex)
            {
                BidQH360Log.Bll.Print.Error("UpdateKStopPrice 出错，dtbkey==" + dBKey.Key, ex);
            }
        }
    }
}
