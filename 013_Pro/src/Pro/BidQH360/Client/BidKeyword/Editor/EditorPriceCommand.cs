/*
 * Changes the bids of a set of selected keywords in one of five ways: a fixed price, a percentage
 * change, a fixed-amount change, restoring the initial price, or restoring a saved backup. The new
 * bids are pushed to the online keyword service and then stored locally. EditKeywordPrice starts a
 * task command whose callback, EditKeywordPriceFun, picks a strategy from MChangePrice. Each
 * strategy loads the selected keywords' price fields into a static cache, computes one target
 * price per keyword, and passes the list to upKeywordKeywordPrices. That method sends batches
 * through updateapikeyInfos, which calls the service with retries and then writes the new PC price
 * and a derived mobile price to the local store. The cache and the progress command are static, so
 * the constructor and EditKeywordPrice must run before any strategy reports progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pro.Bidding.Common;
using Pro.Bidding.ExceptionEx;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.Common;
using Pro.QH360API.Common;
using Pro.QH360API.Model.Request.KeywordRequest;
using Pro.QH360API.Model.Response.KeywordResponse;
using Pro.QH360API.Services;
using Pro.BidQH360.Model.BidData.ColumnName;
using PriceRatioType = Pro.BidQH360.Enum.QH360Enum.PriceRatioType;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// EditKeywordPriceFun maps each value to one strategy method: SetFixPrice, SetScale,
    /// SetModOriginal, SetOriginalPrice or SetBackupPrice.
    /// </summary>
    enum EChangePriceType
    {
        // 固定价格
        FixPrice,
        // 按比例加减
        RateAddPrice,
        // 按固定值加减
        FixAddPrice,
        // 还原原始价格
        RestoreOrgPrice,
        // 还原备份价格
        RestoreBackupPrice
    }

    /// <summary>
    /// Single argument handed to the task callback. Which fields matter depends on type:
    /// priceOrRate and sort are used by both adjusting modes, and limitMoney is used by them as
    /// well. backupuuid is read only by RestoreBackupPrice.
    /// </summary>
    class MChangePrice
    {
        /// <summary>
        /// 价格修改方式
        /// </summary>
        internal EChangePriceType type
        {
            get;
            set;
        }

        /// <summary>
        /// 价格/比例
        /// </summary>
        internal double priceOrRate
        {
            // Holds an absolute bid for FixPrice, a fraction for RateAddPrice (0.2 means 20%), and
            // an amount added or subtracted for FixAddPrice.
            get;
            set;
        }

        /// <summary>
        /// 限制多少
        /// </summary>
        internal double limitMoney
        {
            // Acts as a cap when raising and a floor when lowering; a value of 0 or less disables
            // it.
            get;
            set;
        }

        /// <summary>
        /// 增加还是减少
        /// </summary>
        internal int sort
        {
            // 0 raises the price and 1 lowers it; any other value leaves each price unchanged.
            get;
            set;
        }

        /// <summary>
        /// 备份uuid
        /// </summary>
        internal string backupuuid
        {
            get;
            set;
        }
    }
    /// <summary>
    /// 关键词价格修改
    /// </summary>
    class EditorPriceCommand
    {
        /// <summary>
        /// 最多提交关键词个数，现在一次最大提交数是500个
        /// </summary>
        static int MaxSubmitCount = 500;

        /// <summary>
        /// Static cache keyed by keyword ID, shared by every instance and filled lazily by
        /// _setKeywordDic. It supplies base prices, initial prices and the mobile price ratio.
        /// </summary>
        static Dictionary<long, MBidKeyword> _KeywordPriceRatioDic = new Dictionary<long, MBidKeyword>();

        /// <summary>
        /// 最低价格
        /// </summary>
        double minPrice = 0.3;

        /// <summary>
        /// Static, because upKeywordKeywordPrices reports through it, so EditKeywordPrice must
        /// assign it before any batch is sent.
        /// </summary>
        static TaskCommand progressComm = null;
        DBKey dbCurrentKey = null;
        /// <summary>
        /// Holds the caller's list itself, not a copy.
        /// </summary>
        List<long> _KeywordIdList = new List<long>();

        internal EditorPriceCommand(DBKey key, List<long> selectKeywords)
        {
            dbCurrentKey = key;
            _KeywordIdList = selectKeywords;
            // Clearing here forces the next strategy to reload prices for this selection instead
            // of reusing rows cached for an earlier one.
            _KeywordPriceRatioDic.Clear();
        }

        /// <summary>
        /// 修改关键词的价格
        /// </summary>
        /// <param name="mprice">价格修改方式</param>
        /// <param name="strdisplayName"></param>
        /// <returns></returns>
        internal bool EditKeywordPrice(MChangePrice mprice, string strdisplayName = "")
        {
            try
            {
                if (string.IsNullOrEmpty(strdisplayName))
                    strdisplayName = "修改关键词出价";
                // A null command is treated as another task already running, and the user is asked
                // to wait.
                progressComm = CmdManager.CreateTaskCommand(dbCurrentKey, strdisplayName, EditKeywordPriceFun);
                if (progressComm == null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageDialog.Show("有其他任务正在执行请稍后", "提示", MessageBoxButton.OK);
                    }));
                    return false;
                }

                // The progress range is set to 0 of the keyword count before the task starts.
                // ShowDialog blocks until the dialog closes. The true result only means the task
                // was started; success or failure is reported through the command's completion.
                EditorProgressBar progressBar = new EditorProgressBar(progressComm, 500, false);
                progressComm.Report(0, _KeywordIdList.Count, "正在准备修改价格...", null);
                progressComm.Excute(new object[] { mprice });
                progressBar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Task body. It runs the strategy chosen by the MChangePrice in Params[0], logs a count,
        /// and refreshes bound keyword data when the strategy returns true.
        /// </summary>
        void EditKeywordPriceFun(TaskCommand comm, params object[] Params)
        {
            bool rel = false;
            try
            {
                if (comm.IsCancel)
                {
                    comm.Complate(null, null, "取消");
                    return;
                }

                // Params[0] must be an MChangePrice; this is the object passed to Excute above.
                MChangePrice cp = Params[0] as MChangePrice;
                if (cp.type == EChangePriceType.FixPrice)
                {
                    rel = SetFixPrice(cp.priceOrRate);
                    if (rel)
                        OperatorLog.SetDisplayLog("已修改" + _KeywordIdList.Count + "个关键词的出价");
                }
                else if (cp.type == EChangePriceType.RateAddPrice)
                {
                    rel = SetScale(cp.priceOrRate, cp.limitMoney, cp.sort);
                    if (rel)
                        OperatorLog.SetDisplayLog("已修改" + _KeywordIdList.Count + "个关键词的出价");
                }
                else if (cp.type == EChangePriceType.FixAddPrice)
                {
                    rel = SetModOriginal(cp.priceOrRate, cp.limitMoney, cp.sort);
                    if (rel)
                        OperatorLog.SetDisplayLog("已修改" + _KeywordIdList.Count + "个关键词的出价");
                }
                else if (cp.type == EChangePriceType.RestoreOrgPrice)
                {
                    rel = SetOriginalPrice();
                    if (rel)
                        OperatorLog.SetDisplayLog("已还原" + _KeywordIdList.Count + "个关键词的出价");
                }
                else if (cp.type == EChangePriceType.RestoreBackupPrice)
                {
                    rel = SetBackupPrice(cp.backupuuid);
                    if (rel)
                        OperatorLog.SetDisplayLog("已还原" + _KeywordIdList.Count + "个关键词的出价");
                }

                // Bound data is refreshed only after a successful update, so a failed or partial
                // run leaves the view as it was.
                if (rel)
                    BBidKeyword.BindingDataUpdate(dbCurrentKey);
            }
            catch (BidException bidEx)
            {
                // A BidException carries a message meant for the user, such as the budget-limit
                // text, which is shown as is. Any other exception gets the generic failure text.
                comm.Complate(false, null, "失败");
                BidQH360ClientLog.BidKeyword.Print.Error("ServiceKeyword.upKeywordKeywordPrices错误：", bidEx);
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show(bidEx.Message, "提示", MessageBoxButton.OK);
                }));
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.BidKeyword.Print.Error("EditKeywordPriceFun Erro:", ex);
                comm.Complate(false, null, "失败");
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show("关键词价格修改失败", "提示", MessageBoxButton.OK);
                }));
            }
            finally
            {
                // The task is completed from rel, so a strategy that returned false or threw ends
                // as failed.
                if (rel)
                {
                    comm.Complate(true, null, "成功");
                }
                else
                {
                    comm.Complate(false, null, "失败");
                }
            }
        }

        /// <summary>
        /// 修改关键词价格
        /// </summary>
        /// <param name="key"></param>
        /// <param name="_dicKeyword">关键词ID|价格;</param>
        /// <param name="dicKeywordRatioType"></param>
        /// <returns></returns>
        bool upKeywordKeywordPrices(DBKey key, List<UpdateItemType> _dicKeyword, Dictionary<long, MBidKeyword> dicKeywordRatioType)
        {
            // A null or empty list makes no service call and counts as success.
            if (_dicKeyword == null || _dicKeyword.Count <= 0)
                return true;
            int upPos = 0;
            int maxPos = _dicKeyword.Count;
            // Each pass moves up to MaxSubmitCount items from the front of the caller's list into
            // a batch, so the input list is empty when this returns.
            do
            {
                List<UpdateItemType> _dic = new List<UpdateItemType>();
                for (int i = 0; i < MaxSubmitCount; i++)
                {
                    if (_dicKeyword.Count <= 0)
                    {
                        break;
                    }
                    _dic.Add(_dicKeyword[0]);
                    _dicKeyword.RemoveAt(0);
                }
                upPos += _dic.Count;

                // The 200 ms pause follows only a batch that returned true.
                if (updateapikeyInfos(key.Key.ToLong(), _dic, dicKeywordRatioType))
                    System.Threading.Thread.Sleep(200);
                // Example: 1200 items go out in batches of 500, 500 and 200, reporting 500/1200,
                // 1000/1200 and then 1200/1200.
                progressComm.Report(upPos, maxPos, "正在修改线上关键词出价...", null);

            } while (_dicKeyword.Count > 0);
            // Reaching this line means every batch was sent; service failures arrive as exceptions
            // from updateapikeyInfos, not as false.
            return true;
        }
        bool updateapikeyInfos(long accountid, List<UpdateItemType> updateKeywords, Dictionary<long, MBidKeyword> dicKeywordRatioType)
        {
            // A non-positive account ID throws a plain Exception, which the task body reports with
            // the generic failure message.
            if (accountid <= 0)
                throw (new Exception("updateapikeyInfos Error:" + (accountid)));
            if (updateKeywords == null || updateKeywords.Count <= 0)
                return true;

            UpdateType resP = null;
            APIResult result = new APIResult();
            APIAuthHeader authHeader = AppGlobal.GetAuthHeader(accountid);
            KeywordService _service = new KeywordService(authHeader);

            int iDoCount = 0;

            // resP starts null, so the service is called at least once and at most three times.
            // The loop stops at the first call that returns success with a response.
            while ((result == null || result.Status != ResultStatus.success || resP == null) && iDoCount < 3)
            {
                result = _service.update(updateKeywords, out resP);
                if (result.Failures != null && result.Failures.Count > 0)
                {
                    // Code 60911 stops at once with the budget message, without further retries.
                    if (result.Failures[0].code == 60911)
                    {
                        throw new BidException("关键词出价须低于计划预算/用户预算");
                    }
                }
                iDoCount++;
            }
            
            // After three failed attempts, the first failure code is put into the message when one
            // exists.
            if (result.Status != ResultStatus.success || resP == null)
            {
                if (result.Failures != null && result.Failures.Count > 0)
                {
                    throw (new BidException("关键词出价更新失败[" + result.Failures[0].code + "]"));
                }

                throw (new BidException("关键词出价更新失败"));
            }

            // Local records are built from what was sent. u.price becomes the PC price, and the
            // mobile price is derived from the cached ratio.
            List<MBidKeyword> mBidKeywords = new List<MBidKeyword>();
            foreach (UpdateItemType u in updateKeywords)
            {
                MBidKeyword m = new MBidKeyword();
                m.SetKeywordID(u.id);
                m.PCPrice = u.price;
                if (dicKeywordRatioType.ContainsKey(u.id))
                {
                    m.MobilePrice = m.PCPrice * dicKeywordRatioType[u.id].PriceRatio;
                    m.MobilePrice = m.MobilePrice.ToDoubleF2();
                }
                else
                    m.MobilePrice = m.PCPrice;
                // Only records for which IsOnlineStatus or IsPCPrice is true are written.
                if (m.IsOnlineStatus || m.IsPCPrice)
                    mBidKeywords.Add(m);
            }

            // Writes go to the API store of the account in the request, not to dbCurrentKey. The
            // result of that write is what this method returns.
            return BBidKeywordBase.Update(new DBKey() { Type = DBType.API, Key = accountid.ToString() }, mBidKeywords);

        }
        /// <summary>
        /// Loads only when the cache is empty. Rows with the same KeywordID overwrite each other,
        /// so the last one wins.
        /// </summary>
        void _setKeywordDic()
        {
            if (_KeywordPriceRatioDic.Count <= 0)
            {
                // Only the ID, the ratio type and ratio, the current PC and mobile prices, and the
                // initial PC and mobile prices are read. These are all the strategies use.
                List<MBidKeyword> list =
                    BBidKeyword.GetList(dbCurrentKey, _KeywordIdList, EBidKeyword.keyword_id, EBidKeyword.price_ratio_type,
                                        EBidKeyword.price_ratio, EBidKeyword.mb_price, EBidKeyword.pc_price, EBidKeyword.init_pc_price,
                                        EBidKeyword.init_mb_price);
                foreach (MBidKeyword k in list)
                    _KeywordPriceRatioDic[k.KeywordID] = k;
            }
        }

        /// <summary>
        /// 固定价格
        /// </summary>
        /// <param name="price"></param>
        /// <returns></returns>
        bool SetFixPrice(double price)
        {
            // The same price is sent for every selected ID, including IDs with no cached row. The
            // price is not clamped to 0.3 or 999 here.
            List<UpdateItemType> _dicKeyword = new List<UpdateItemType>();
            if (_KeywordPriceRatioDic.Count <= 0)
                _setKeywordDic();
            if (_KeywordPriceRatioDic == null || _KeywordPriceRatioDic.Count <= 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show("选择关键词无效", "提示", MessageBoxButton.OK);
                }));
                return false;
            }
            foreach (long keyId in _KeywordIdList)
            {
                UpdateItemType ut = new UpdateItemType();
                ut.id = keyId;
                ut.price = price;
                _dicKeyword.Add(ut);
            }
            return upKeywordKeywordPrices(dbCurrentKey, _dicKeyword, _KeywordPriceRatioDic);
        }

        /// <summary>
        /// 获取比例调整的价格
        /// </summary>
        double getScalePrice(double price, double scaleRate, double limitMoney, int sort)
        {
            // Example: raising price 1.0 by rate 0.2 with limit 1.1 gives 1.2, then the cap gives
            // 1.1. Lowering 0.5 by rate 0.5 with limit 0 gives 0.25, then minPrice lifts it to
            // 0.3.
            switch (sort)
            {
                // 增加出价比例
                case 0:
                    {
                        double tmpPrice = price + price * scaleRate;

                        // 增加后价格大于限价
                        if (tmpPrice > limitMoney && limitMoney > 0)
                            tmpPrice = limitMoney;

                        // 有最大值限制
                        if (tmpPrice > 999)
                            tmpPrice = 999;

                        return tmpPrice;
                    }
                // 减少出价比例
                case 1:
                    {
                        double tmpPrice = price - price * scaleRate;

                        // 减少后价格小于限价
                        if (tmpPrice < limitMoney && limitMoney > 0)
                            tmpPrice = limitMoney;

                        // 有最小值限制
                        if (tmpPrice < minPrice)
                            tmpPrice = minPrice;

                        return tmpPrice;
                    }
            }

            // Any sort other than 0 or 1 returns the base price unchanged.
            return price;
        }

        // 比例调整价格
        bool SetScale(double scaRate, double limitMoney, int _sort)
        {
            // Iterates the cache rather than the ID list, so selected IDs with no stored row are
            // skipped. Keywords whose ratio type is Mobile use the mobile price as the base; all
            // others use the PC price.
            if (_KeywordPriceRatioDic.Count <= 0)
                _setKeywordDic();

            if (_KeywordPriceRatioDic == null || _KeywordPriceRatioDic.Count <= 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show("选择关键词无效", "提示", MessageBoxButton.OK);
                }));
                return false;
            }
            List<UpdateItemType> _dicKeyword = new List<UpdateItemType>();

            foreach (KeyValuePair<long, MBidKeyword> kd in _KeywordPriceRatioDic)
            {
                MBidKeyword kEnity = kd.Value;
                UpdateItemType ut = new UpdateItemType();
                ut.id = kEnity.KeywordID;
                if (kEnity.PriceRatioType == PriceRatioType.Mobile)
                    ut.price = getScalePrice(kEnity.MobilePrice, scaRate, limitMoney, _sort);
                else
                    ut.price = getScalePrice(kEnity.PCPrice, scaRate, limitMoney, _sort);
                _dicKeyword.Add(ut);
            }
            return upKeywordKeywordPrices(dbCurrentKey, _dicKeyword, _KeywordPriceRatioDic);
        }

        /// <summary>
        /// Same flow as SetScale, but each base price is moved by a fixed amount through
        /// getModOriginalPrice.
        /// </summary>
        bool SetModOriginal(double _priceAdd, double _Limitprice, int _sort)
        {
            if (_KeywordPriceRatioDic.Count <= 0)
                _setKeywordDic();
            if (_KeywordPriceRatioDic == null || _KeywordPriceRatioDic.Count <= 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show("选择关键词无效", "提示", MessageBoxButton.OK);
                }));
                return false;
            }
            List<UpdateItemType> _dicKeyword = new List<UpdateItemType>();

            foreach (KeyValuePair<long, MBidKeyword> kd in _KeywordPriceRatioDic)
            {
                MBidKeyword kEnity = kd.Value;
                UpdateItemType ut = new UpdateItemType();
                ut.id = kEnity.KeywordID;
                if (kEnity.PriceRatioType == PriceRatioType.Mobile)
                    ut.price = getModOriginalPrice(kEnity.MobilePrice, _priceAdd, _Limitprice, _sort);
                else
                    ut.price = getModOriginalPrice(kEnity.PCPrice, _priceAdd, _Limitprice, _sort);
                _dicKeyword.Add(ut);
            }
            return upKeywordKeywordPrices(dbCurrentKey, _dicKeyword, _KeywordPriceRatioDic);
        }

        /// <summary>
        /// Example: raising 2.0 by 0.5 with limit 2.3 gives 2.5, then the cap gives 2.3. Lowering
        /// 0.5 by 0.4 with no limit gives 0.1, then minPrice lifts it to 0.3. The 999 ceiling
        /// applies only when raising.
        /// </summary>
        double getModOriginalPrice(double price, double _priceAdd, double _limitprice, int _sort)
        {
            switch (_sort)
            {
                case 0:
                    {
                        double tmpPrice = price + _priceAdd;
                        if (tmpPrice > _limitprice && _limitprice > 0)
                            tmpPrice = _limitprice;

                        if (tmpPrice > 999)
                            tmpPrice = 999;

                        return tmpPrice;
                    }
                case 1:
                    {
                        double tmpPrice = price - _priceAdd;
                        if (tmpPrice < _limitprice && _limitprice > 0)
                            tmpPrice = _limitprice;

                        if (tmpPrice < minPrice)
                            tmpPrice = minPrice;

                        return tmpPrice;
                    }
            }

            return price;
        }

        /// <summary>
        /// Restores the stored initial price for each selected ID that has a cached row. The mobile
        /// initial price is used for Mobile ratio type, otherwise the PC initial price.
        /// </summary>
        bool SetOriginalPrice()
        {
            List<UpdateItemType> _dicKeyword = new List<UpdateItemType>();
            if (_KeywordPriceRatioDic.Count <= 0)
                _setKeywordDic();
            if (_KeywordPriceRatioDic == null || _KeywordPriceRatioDic.Count <= 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show("选择关键词无效", "提示", MessageBoxButton.OK);
                }));
                return false;
            }
            foreach (long keyId in _KeywordIdList)
            {
                UpdateItemType ut = new UpdateItemType();
                ut.id = keyId;
                if (_KeywordPriceRatioDic.ContainsKey(keyId))
                {
                    if (_KeywordPriceRatioDic[keyId].PriceRatioType == PriceRatioType.Mobile)
                        ut.price = _KeywordPriceRatioDic[keyId].InitMobilePrice;
                    else
                        ut.price = _KeywordPriceRatioDic[keyId].InitPCPrice;
                    _dicKeyword.Add(ut);
                }
            }

            return upKeywordKeywordPrices(dbCurrentKey, _dicKeyword, _KeywordPriceRatioDic);
        }
        /// <summary>
        /// Restores prices from the backup named by backupuuid. An ID is sent only when it has both
        /// a cached row and a backup entry.
        /// </summary>
        bool SetBackupPrice(string backupuuid)
        {
            List<UpdateItemType> _dicKeyword = new List<UpdateItemType>();
            if (_KeywordPriceRatioDic.Count <= 0)
                _setKeywordDic();
            if (_KeywordPriceRatioDic == null || _KeywordPriceRatioDic.Count <= 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    MessageDialog.Show("选择关键词无效", "提示", MessageBoxButton.OK);
                }));
                return false;
            }

            // Looks up backup rows for the selected IDs under this backup ID. The ratio type
            // decides whether the backed-up mobile or PC price is sent.
            Dictionary<long, MKPriceBackupDetail> PriceBackupDetailDic = BKPriceBackupDetail.GetDetaillDic(dbCurrentKey, backupuuid, _KeywordIdList);
            foreach (long keyId in _KeywordIdList)
            {
                if (!_KeywordPriceRatioDic.ContainsKey(keyId) || !PriceBackupDetailDic.ContainsKey(keyId))
                    continue;
                UpdateItemType ut = new UpdateItemType();
                ut.id = keyId;
                if (_KeywordPriceRatioDic[keyId].PriceRatioType == PriceRatioType.Mobile)
                    ut.price = PriceBackupDetailDic[keyId].MBPrice;
                else
                    ut.price = PriceBackupDetailDic[keyId].PCPrice;
                _dicKeyword.Add(ut);
            }

            return upKeywordKeywordPrices(dbCurrentKey, _dicKeyword, _KeywordPriceRatioDic);
        }
    }
}
