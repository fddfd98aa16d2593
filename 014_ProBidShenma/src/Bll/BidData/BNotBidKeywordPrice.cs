/*
 * Reads and writes one keyword's best-price row per device type, keyed by keyword ID plus device.
 * GetKPrice reads KPrice and KStopPrice together. UpdateKPrice writes KPrice, inserting or
 * updating as the caller chooses. UpdateKStopPrice writes only KStopPrice and skips the write when
 * the value is unchanged. Every method catches its own exceptions and logs them with the DBKey's
 * Key, so callers see a 0 price or a silent no-op instead of an error.
 */
using Pro.Bidding.Enum;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.BidSqlite;
using Pro.Common;
using System;
using System.Collections.Generic;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 非调价关键词最优词价BLL
    /// </summary>
    public class BNotBidKeywordPrice:BNotBidKeywordPriceBase
    {
        /// <summary>
        /// 获得最优词价KPrice
        /// </summary>
        public static decimal GetKPrice(DBKey dBKey, long _keywordId,BidEnum.EDeviceType deviceType,out decimal kstopprice)
        {
            // The out value is set before the try so it is assigned on every path, including the
            // catch; a missing row or a failure both leave it at 0.
            kstopprice = 0;
            try
            {
                List<SqlWhere> lstWhere = new List<SqlWhere>();
                SqlWhere whereTemp = new SqlWhere
                {
                    Search = SearchSign.Equal,
                    ColumnName = ColumnName.ENotBidKeywordPrice.KeyWordID.ToString(),
                    Connection = ConnectionSign.And,
                    Value = _keywordId
                };
                lstWhere.Add(whereTemp);

                whereTemp = new SqlWhere
                {
                    ColumnName = ColumnName.ENotBidKeywordPrice.Device.ToString(),
                    Search = SearchSign.Equal,
                    Connection = ConnectionSign.And,
                    Value = deviceType
                };
                lstWhere.Add(whereTemp);

                // Only one row is fetched, and only the two price columns are read; if duplicate
                // rows exist for a keyword and device, which one comes back is left to the query's
                // default order.
                List<MNotBidKeywordPrice> lst = GetList(dBKey, lstWhere, null,null,new SqlLimit() { Index = 0, Length = 1 }, new ColumnName.ENotBidKeywordPrice[]
                {
                    ColumnName.ENotBidKeywordPrice.KPrice,
                    ColumnName.ENotBidKeywordPrice.KStopPrice
                });
                // No match returns 0 for both prices, so callers cannot tell a stored price of 0
                // from a missing row or a logged exception.
                if (lst.Count > 0)
                { 
                    kstopprice = lst[0].KStopPrice.ToDecimailF2() ;
                    return lst[0].KPrice.ToDecimailF2();
                }
                return 0;
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error("获取最优词价出现异常;k=" + dBKey.Key, ex);
                return 0;
            }

        }

        /// <summary>
        /// The caller's isinsert flag alone chooses between Insert and Update; nothing here checks
        /// whether a row already exists for the keyword and device.
        /// </summary>
        public static void UpdateKPrice(DBKey dBKey, long _keywordId,BidEnum.EDeviceType deviceType, decimal updatePrice,bool isinsert)
        { 
            try
            {
                // The same model serves both branches, so it carries CreateTime even when it is
                // passed to Update.
                MNotBidKeywordPrice model = new MNotBidKeywordPrice
                {
                    CreateTime = DateTime.Now,
                    UpdateTime = DateTime.Now,
                    Device = deviceType,
                    KeyWordID = _keywordId,
                    KPrice = updatePrice.ToDoubleF2(),
                };
                if (isinsert)
                    Insert(dBKey, model);
                else
                {
                    List<SqlWhere> lstWhere = new List<SqlWhere>();
                    SqlWhere whereTemp = new SqlWhere
                    {
                        Search = SearchSign.Equal,
                        ColumnName = ColumnName.ENotBidKeywordPrice.KeyWordID.ToString(),
                        Connection = ConnectionSign.And,
                        Value = _keywordId
                    };
                    lstWhere.Add(whereTemp);

                    whereTemp = new SqlWhere
                    {
                        Search = SearchSign.Equal,
                        ColumnName = ColumnName.ENotBidKeywordPrice.Device.ToString(),
                        Connection = ConnectionSign.And,
                        Value = deviceType
                    };
                    lstWhere.Add(whereTemp);

                    // The update is restricted to the row matching both the keyword ID and the
                    // device.
                    Update(dBKey, model, lstWhere);
                } 
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error("更新最优词价出现异常;k=" + dBKey.Key, ex);
            }
        }

        public static void UpdateKStopPrice(DBKey dBKey, long _keywordId, BidEnum.EDeviceType deviceType, double kstopprice,decimal orgStopPrice)
        {
            try
            { 
                // The stored value, orgStopPrice, is compared with the new value after
                // ToDecimailF2, and an equal result returns early with no database write.
                if (orgStopPrice == kstopprice.ToDecimailF2())
                    return;

                // Only UpdateTime and KStopPrice are filled here, unlike the model in
                // UpdateKPrice.
                MNotBidKeywordPrice model = new MNotBidKeywordPrice
                {
                    UpdateTime = DateTime.Now,
                    KStopPrice = kstopprice.ToDoubleF2(),
                }; 
                List<SqlWhere> lstWhere = new List<SqlWhere>();
                SqlWhere whereTemp = new SqlWhere
                {
                    Search = SearchSign.Equal,
                    ColumnName = ColumnName.ENotBidKeywordPrice.KeyWordID.ToString(),
                    Connection = ConnectionSign.And,
                    Value = _keywordId
                };
                lstWhere.Add(whereTemp);

                whereTemp = new SqlWhere
                {
                    Search = SearchSign.Equal,
                    ColumnName = ColumnName.ENotBidKeywordPrice.Device.ToString(),
                    Connection = ConnectionSign.And,
                    Value = deviceType
                };
                lstWhere.Add(whereTemp);

                Update(dBKey, model, lstWhere);
            }
            catch (Exception ex)
            {
                BidShenmaLog.Bll.Print.Error("更新最优词价出现异常;key=" + dBKey.Key, ex);
            }
        }
    }
}
