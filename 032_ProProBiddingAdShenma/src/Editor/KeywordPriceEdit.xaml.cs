/*
 * A WPF dialog that changes the bid price of a set of keywords in one of three ways: a fixed new
 * price, a percentage raise or cut, or a fixed-amount raise or cut. Each mode builds two maps
 * keyed by account id: one holds the new price for each keyword, the other holds each keyword's
 * price ratio. The maps go to a thread-pool worker, and the window closes at once. For each
 * account the worker sends the prices to the Shenma keyword service, reads back the keyword
 * status, and writes price, status and a ratio-derived mobile price into the local keyword and
 * bidding stores. It then invokes the caller's callback.
 */
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.API.Shenma.MyEnum;
using Pro.Bll;
using Pro.Bll.Bidding;
using Pro.Bll.Shenma;
using Pro.Common;
using MelriRio;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding; 
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ProBiddingAd.Shenma.Editor
{
    public partial class KeywordPriceEdit : FixedWindow
    {
        /// <summary>
        /// Chooses the data source. ShenMaKeyWord means every id belongs to the single account in
        /// Key; any other type means the ids are looked up across accounts in the bidding table.
        /// </summary>
        private DBKey aDBKey = null;
        /// <summary>
        /// Lowest price allowed. It rejects a too-low fixed price and is the floor for both
        /// lowering calculations.
        /// </summary>
        private double minPrice = 0.45;
        /// <summary>
        /// Supplied by the caller and invoked with null from the worker's finally block, so it runs
        /// once per confirmed update on a pool thread. It is not invoked on cancel.
        /// </summary>
        private WaitCallback waitCallBack = null;

        private List<string> KeywordIds = new List<string>();
        /// <summary>
        /// Key for the cross-account bidding table, used whenever aDBKey is not a ShenMaKeyWord
        /// key.
        /// </summary>
        private DBKey aDBKeyBid = new DBKey() { Type = DBType.BiddingAll };

        public KeywordPriceEdit(DBKey dbkey, List<string> keywordids, WaitCallback callback)
            : base()
        {
            aDBKey = dbkey;
            this.KeywordIds = keywordids;
            this.waitCallBack = callback;
            InitializeComponent();

            // The handlers are wired before the combo boxes are filled, so setting SelectedIndex
            // to 0 below fires them and gives the limit labels their first text.
            this.Btn_Cancle.Click += new RoutedEventHandler(Btn_Cancle_Click);
            this.Btn_Sure.Click += new RoutedEventHandler(Btn_Sure_Click);
            this.CBox_Scale.SelectionChanged += new SelectionChangedEventHandler(Combox_Percent_Type_SelectionChanged);
            this.CBox_ModOriginal.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Increase_Type_SelectionChanged);

            // Index 0 means raise and index 1 means lower. The price calculations switch on this
            // index.
            this.CBox_Scale.Items.Add("上调");
            this.CBox_Scale.Items.Add("下调");
            this.CBox_Scale.SelectedIndex = 0;

            this.CBox_ModOriginal.Items.Add("上调");
            this.CBox_ModOriginal.Items.Add("下调");
            this.CBox_ModOriginal.SelectedIndex = 0;
            this.Label_keyword_num.Content = keywordids.Count;
        }

        /// <summary>
        /// Relabels the percentage limit box. When raising, the limit is a ceiling ("not above");
        /// when lowering, it is a floor ("not below"). This matches how getScalePrice applies it.
        /// </summary>
        private void Combox_Percent_Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.CBox_Scale.SelectedIndex == 0) {
                this.lab_PercentTag.Content = "不超过";
            } else {
                this.lab_PercentTag.Content = "不低于";
            }
        }

        /// <summary>
        /// Relabels the amount limit box the same way, to match getModOriginalPrice.
        /// </summary>
        private void ComboBox_Increase_Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.CBox_ModOriginal.SelectedIndex == 0) {
                this.lab_IncreaseTag.Content = "不超过";
            } else {
                this.lab_IncreaseTag.Content = "不低于";
            }
        }

        private void Btn_Sure_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so each radio is tested for true explicitly. If no
            // radio is checked, nothing runs and the dialog stays open.
            if (this.Rad_Original.IsChecked != null && this.Rad_Original.IsChecked == true) {
                SetOriginal();
            }
            if (this.Rad_Scale.IsChecked != null && this.Rad_Scale.IsChecked == true) {
                SetScale();
            }
            if (this.Rad_ModOriginal.IsChecked != null && this.Rad_ModOriginal.IsChecked == true) {
                SetModOriginal();
            }
        }

        /// <summary>
        /// The worker gets both maps in one object array. DialogResult is set straight after
        /// queuing, so the window closes before any service call finishes; the caller learns of
        /// completion only through waitCallBack.
        /// </summary>
        private void upKeywordPrices(Dictionary<long, List<MKeywordInfo>> _temp, Dictionary<long, Dictionary<long, double>> _temppriceratio)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(updPriceCallBack), new object[] { _temp, _temppriceratio });
            this.DialogResult = true;
            this.Close();
        }

        private void updPriceCallBack(object state)
        {
            object[] objs = state as object[];
            if (objs == null) return;
            // If a cast fails here, the null map throws on first use. The outer catch handles
            // that, and the callback still fires.
            Dictionary<long, List<MKeywordInfo>> _temp = objs[0] as Dictionary<long, List<MKeywordInfo>>;
            Dictionary<long, Dictionary<long, double>> _temppriceratio = objs[1] as Dictionary<long, Dictionary<long, double>>;

            try
            {
                foreach (long accountid in _temp.Keys) {
                    // Each account has its own try, so a failure on one account logs, shows a
                    // message, and moves on to the next account.
                    try {
                    List<MKeywordInfo> _list = _temp[accountid];
                    if (_list == null || _list.Count == 0) continue;

                    Result aResult = new Result();
                    List<MKeywordInfo> reyurnList = null;

                    ShenmaAuthHeader authHead = BiddingShenmaInstance.getAuthHeader(accountid);
                    KeywordService serive = new KeywordService(authHead);
                    // The service returns the updated keywords through reyurnList. Only a
                    // successful, non-empty reply leads to the local stores being changed.
                    aResult = serive.updateKeyword(_list, ref reyurnList);
                    if (aResult.Status == ResultStatus.OK && reyurnList != null && reyurnList.Count > 0) {
                        long[] keyIds = new long[_list.Count];
                        for (int i = 0; i < _list.Count; i++) {
                            keyIds[i] = _list[i].keywordId.Value;
                        }

                        aResult = null;
                        List<MKeywordInfo> list = null;

                        // The keyword read is attempted at most three times. The loop stops as
                        // soon as a call returns OK with a non-null list. It asks for every id in
                        // the account's ratio map, which holds the same ids as _list.
                        for (int i = 0; (aResult == null || aResult.Status != ResultStatus.OK || list == null) && i < 3; i++) {
                            aResult = serive.getKeywordByKeywordId(_temppriceratio[accountid].Keys.ToArray(), ref list);
                        }

                        // After three failed reads the account is skipped without touching local
                        // data, even though the remote price update has already succeeded.
                        if (aResult.Status != ResultStatus.OK || list == null) {
                            MessageDialog.Show("获取关键词信息失败", "提示信息", MessageBoxButton.OK);
                            continue;
                        }

                        List<MKeyWord> keywords = new List<MKeyWord>();
                        List<MBidding> biddingList = new List<MBidding>();

                        foreach (MKeywordInfo keyInfo in reyurnList) {
                            int? status = null;
                            // Status comes from the re-read list, matched by keyword id. A keyword
                            // missing from that list keeps a null status, and its status fields
                            // are left unset.
                            MKeywordInfo bak = list.Find(p => p.keywordId == keyInfo.keywordId);
                            if (bak != null)
                                status = bak.status;

                            MKeyWord aMKeyWord = new MKeyWord();
                            aMKeyWord.SetKeyWordID(keyInfo.keywordId.Value);
                            if (keyInfo.price.HasValue) {
                                aMKeyWord.Price = keyInfo.price.Value;
                                aMKeyWord.IsPrice = true;
                                // PriceBackup is set to the same new price as Price.
                                aMKeyWord.PriceBackup = keyInfo.price.Value;
                            }
                            if (status.HasValue) {
                                aMKeyWord.OnlineStatus = ShenmaEnumConvert.ConvertStatusToOnlineStatus(ShenmaEnumConvert.OnlineType.Online, status.Value);
                            }
                            keywords.Add(aMKeyWord);

                            MBidding aMBidding = new MBidding();
                            aMBidding.SetKeywordId(keyInfo.keywordId.Value);
                            if (keyInfo.price.HasValue) {
                                aMBidding.CurrentPrice = keyInfo.price.Value;
                                aMBidding.IsCurrentPrice = true;
                            }
                            if (status.HasValue) {
                                aMBidding.KeywordStatus = status.Value;
                            }
                            if (_temppriceratio.ContainsKey(accountid)) {
                                if (keyInfo.price.HasValue) {
                                    // The mobile price is the new price times the keyword's ratio,
                                    // rounded to two decimals with midpoints away from zero, so
                                    // 0.125 becomes 0.13, not 0.12. The inner indexer throws if
                                    // the keyword is missing from the ratio map, and the
                                    // per-account catch handles it.
                                    aMBidding.MobilePrice = Math.Round(keyInfo.price.Value * _temppriceratio[accountid][keyInfo.keywordId.Value], 2, MidpointRounding.AwayFromZero);
                                }
                            }
                            biddingList.Add(aMBidding);
                        }

                        //修改 BKeyWord中的价格字段
                        BKeyWord.UpdateByKeywordid(new DBKey() { Type = DBType.ShenMaKeyWord, Key = accountid.ToString() }, keywords);
                        //修改 MBidding中的价格字段
                        BBidding.UpdatePrice(new DBKey(){ Type = DBType.BiddingAll}, biddingList);
                    } else {
                        MessageDialog.Show("关键词价格更新失败", "提示信息", MessageBoxButton.OK);
                    }
                    } catch (Exception ex) {
                        MyLog.ShenmaAPI.Print.Error("ServiceKeyword.UpdateKeywordPrice错误：", ex);
                        MessageDialog.Show("关键词价格更新失败", "提示信息", MessageBoxButton.OK);
                    }
                }
            }
            catch (Exception ex) {
                MyLog.ShenmaAPI.Print.Error("ServiceKeyword.UpdateKeywordPrice错误：", ex);
                // The error is logged and shown here; the worker thread ends normally after the
                // finally block has run.
                MessageDialog.Show("关键词价格更新失败", "提示信息", MessageBoxButton.OK);
            }
            finally {
                // Runs after success, after a skipped account, and after any exception, so the
                // caller is always notified.
                if (waitCallBack != null) {
                    waitCallBack(null);
                }
            }
        }

        /// <summary>
        /// 关键词价格原价调整
        /// </summary>
        private void SetOriginal()
        {
            // Fixed-price mode. Every keyword gets the same typed price; only the ratio differs
            // per keyword.
            Dictionary<long, List<MKeywordInfo>> _temp = new Dictionary<long, List<MKeywordInfo>>();
            Dictionary<long, Dictionary<long, double>> _temppriceratio = new Dictionary<long, Dictionary<long, double>>();

            double _price = MyConvert.ToDouble(this.TBox_Original.Text.Trim());
            // For example, 0.40 is rejected against the 0.45 minimum, and no work is queued.
            if (_price < minPrice) {
                MessageDialog.Show("关键词价格不能小于" + minPrice, "提示信息", MessageBoxButton.OK);
                return;
            }

            // In this branch an empty keyword list is not reported here. It still reaches the
            // worker, which skips empty accounts.
            if (aDBKey.Type == DBType.ShenMaKeyWord) {
                long accountid = MyConvert.ToLong(aDBKey.Key);

                _temp[accountid] = new List<MKeywordInfo>();
                _temppriceratio[accountid] = new Dictionary<long, double>();

                List<VKeyWord> _list = new List<VKeyWord>();
                _list = BKeyWord.GetBiddingList(aDBKey, KeywordIds);
                foreach (VKeyWord aKeyWord in _list) {
                    MKeywordInfo aMKeywordInfo = new MKeywordInfo();
                    aMKeywordInfo.keywordId = aKeyWord.KeyWordID;
                    aMKeywordInfo.price = _price;
                    _temp[accountid].Add(aMKeywordInfo);

                    _temppriceratio[accountid][aKeyWord.KeyWordID] = Convert.ToDouble(aKeyWord.VPriceRatio);
                }
            } else {
                List<MBiddingAll> _list = BBidding.GetMBiddingAllByKeywordIds(aDBKeyBid, KeywordIds);
                if (_list == null || _list.Count <= 0) {
                    MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
                    return;
                }
                foreach (MBiddingAll aKeyWord in _list) {
                    // Keywords from the bidding table are grouped by their own AccountId, because
                    // one selection can span several accounts.
                    if (!_temp.ContainsKey(aKeyWord.AccountId)) {
                        _temp[aKeyWord.AccountId] = new List<MKeywordInfo>();
                        _temppriceratio[aKeyWord.AccountId] = new Dictionary<long, double>();
                    }
                    MKeywordInfo aMKeywordInfo = new MKeywordInfo();
                    aMKeywordInfo.keywordId = aKeyWord.KeywordId;
                    aMKeywordInfo.price = _price;

                    _temp[aKeyWord.AccountId].Add(aMKeywordInfo);
                    _temppriceratio[aKeyWord.AccountId][aKeyWord.KeywordId] = aKeyWord.PriceRatio;
                }
            }
            upKeywordPrices(_temp, _temppriceratio);
        }

        /// <summary>
        /// 关键词价格按比例调整
        /// </summary>
        private double getScalePrice(double price)
        {
            // The limit and percentage are read from the text boxes on every call, so each keyword
            // in a batch uses the same current inputs. A limit of zero or below means no limit.
            double dblLimit = MyConvert.ToDouble(this.TBox_ScaMoney.Text.Trim());
            double dblScale = MyConvert.ToDouble(this.TBox_Scale.Text.Trim()) / 100;

            switch (this.CBox_Scale.SelectedIndex) {
                case 0:
                    // For example, price 2.00 raised by 10% gives 2.20; with a limit of 2.10 it
                    // becomes 2.10. The cap of 999.99 is applied after the user limit. The result
                    // is not rounded.
                    double _newPrice = price + price * dblScale;
                    if (_newPrice > dblLimit && dblLimit > 0) {
                        _newPrice = dblLimit;
                    }
                    if (_newPrice > 999.99) {
                        _newPrice = 999.99;
                    }
                    return _newPrice;

                case 1:
                    // For example, price 1.00 cut by 60% gives 0.40, which is floored to minPrice
                    // 0.45. A positive limit floor is applied first, so minPrice always has the
                    // final say.
                    double _newPrice2 = price - price * dblScale;
                    if (_newPrice2 < dblLimit && dblLimit > 0) {
                        _newPrice2 = dblLimit;
                    }
                    if (_newPrice2 < minPrice) {
                        _newPrice2 = minPrice;
                    }
                    return _newPrice2;

                // Only reached if no combo item is selected; the price is then left unchanged.
                default:
                    return price;
            }
        }

        /// <summary>
        /// 按比例调整
        /// </summary>
        private void SetScale()
        {
            // The percentage must be positive. The direction comes only from the combo box, so a
            // negative percentage cannot be used to reverse it.
            double dblScalePrice = MyConvert.ToDouble(this.TBox_Scale.Text.Trim());
            if (dblScalePrice <= 0) {
                MessageDialog.Show("关键词按比例调价比例不能小于等于 0", "提示信息", MessageBoxButton.OK);
                return;
            }
            Dictionary<long, List<MKeywordInfo>> _temp = new Dictionary<long, List<MKeywordInfo>>();
            Dictionary<long, Dictionary<long, double>> _temppriceratio = new Dictionary<long, Dictionary<long, double>>();

            if (aDBKey.Type == DBType.ShenMaKeyWord) {
                long accountid = MyConvert.ToLong(aDBKey.Key);

                _temppriceratio[accountid] = new Dictionary<long, double>();

                List<VKeyWord> _list = new List<VKeyWord>();
                _list = BKeyWord.GetBiddingList(aDBKey, KeywordIds);
                // This branch reports an empty result before anything is queued. The fixed-price
                // and amount modes do not.
                if (_list.Count <= 0) {
                    MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
                    return;
                }
                _temp[accountid] = new List<MKeywordInfo>();
                foreach (VKeyWord aKeyWord in _list) {
                    // A zero keyword price is replaced by GroupPrice on the row itself before
                    // scaling, so the percentage applies to the group price.
                    if (aKeyWord.Price == 0) {
                        aKeyWord.Price = aKeyWord.GroupPrice;
                    }
                    MKeywordInfo aMKeywordInfo = new MKeywordInfo();
                    aMKeywordInfo.keywordId = aKeyWord.KeyWordID;
                    aMKeywordInfo.price = getScalePrice(aKeyWord.Price);
                    _temp[accountid].Add(aMKeywordInfo);
                    _temppriceratio[accountid][aKeyWord.KeyWordID] = Convert.ToDouble(aKeyWord.VPriceRatio);
                }
            } else {
                List<MBiddingAll> _list = BBidding.GetMBiddingAllByKeywordIds(aDBKeyBid, KeywordIds);
                if (_list == null || _list.Count <= 0) {
                    MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
                    return;
                }
                foreach (MBiddingAll aKeyWord in _list) {
                    if (!_temp.ContainsKey(aKeyWord.AccountId)) {
                        _temp[aKeyWord.AccountId] = new List<MKeywordInfo>();
                        _temppriceratio[aKeyWord.AccountId] = new Dictionary<long, double>();
                    }
                    MKeywordInfo aMKeywordInfo = new MKeywordInfo();
                    aMKeywordInfo.keywordId = aKeyWord.KeywordId;
                    // Bidding-table rows are scaled from CurrentPrice, with no group-price
                    // fallback.
                    aMKeywordInfo.price = getScalePrice(aKeyWord.CurrentPrice);

                    _temp[aKeyWord.AccountId].Add(aMKeywordInfo);
                    _temppriceratio[aKeyWord.AccountId][aKeyWord.KeywordId] = aKeyWord.PriceRatio;
                }
            }
            upKeywordPrices(_temp, _temppriceratio);
        }

        /// <summary>
        /// 关键词价格按金额调整
        /// </summary>
        /// <param name="price">原价格</param>
        /// <returns>调整后的价格</returns>
        private double getModOriginalPrice(double price)
        {
            // Same limit rules as getScalePrice, but a fixed amount is added or subtracted. For
            // example, 998.00 + 5 gives 1003.00, capped to 999.99; 1.00 − 0.70 gives 0.30, floored
            // to 0.45.
            double dblLimit = MyConvert.ToDouble(this.TBox_LessModOriginal.Text.Trim());
            double dblMod = MyConvert.ToDouble(this.TBox_ModOriginal.Text.Trim());

            switch (this.CBox_ModOriginal.SelectedIndex) {
                case 0:
                    double _newPrice = price + dblMod;
                    if (_newPrice > dblLimit && dblLimit > 0) {
                        _newPrice = dblLimit;
                    }
                    if (_newPrice > 999.99) {
                        _newPrice = 999.99;
                    }
                    return _newPrice;

                case 1:
                    double _newPrice2 = price - dblMod;
                    if (_newPrice2 < dblLimit && dblLimit > 0) {
                        _newPrice2 = dblLimit;
                    }
                    if (_newPrice2 < minPrice) {
                        _newPrice2 = minPrice;
                    }
                    return _newPrice2;

                default:
                    return price;
            }
        }

        /// <summary>
        /// 按金额修改
        /// </summary>
        private void SetModOriginal()
        {
            // The amount must be positive; raise or lower comes from CBox_ModOriginal.
            double dblScalePrice = MyConvert.ToDouble(this.TBox_ModOriginal.Text.Trim());
            if (dblScalePrice <= 0) {
                MessageDialog.Show("关键词按金额调价调整价格不能小于等于 0", "提示信息", MessageBoxButton.OK);
                return;
            }

            Dictionary<long, List<MKeywordInfo>> _temp = new Dictionary<long, List<MKeywordInfo>>();
            Dictionary<long, Dictionary<long, double>> _temppriceratio = new Dictionary<long, Dictionary<long, double>>();
            if (aDBKey.Type == DBType.ShenMaKeyWord) {
                long accountid = MyConvert.ToLong(aDBKey.Key);

                _temp[accountid] = new List<MKeywordInfo>();
                _temppriceratio[accountid] = new Dictionary<long, double>();

                List<VKeyWord> _list = new List<VKeyWord>();
                _list = BKeyWord.GetBiddingList(aDBKey, KeywordIds);
                foreach (VKeyWord aKeyWord in _list) {
                    // As in SetScale, a zero price falls back to GroupPrice before the amount is
                    // applied.
                    if (aKeyWord.Price == 0) {
                        aKeyWord.Price = aKeyWord.GroupPrice;
                    }
                    MKeywordInfo aMKeywordInfo = new MKeywordInfo();
                    aMKeywordInfo.keywordId = aKeyWord.KeyWordID;
                    aMKeywordInfo.price = getModOriginalPrice(aKeyWord.Price);
                    _temp[accountid].Add(aMKeywordInfo);

                    _temppriceratio[accountid][aKeyWord.KeyWordID] = Convert.ToDouble(aKeyWord.VPriceRatio);
                }
            } else {
                List<MBiddingAll> _list = BBidding.GetMBiddingAllByKeywordIds(aDBKeyBid, KeywordIds);
                if (_list == null || _list.Count <= 0) {
                    MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
                    return;
                }
                foreach (MBiddingAll aKeyWord in _list) {
                    if (!_temp.ContainsKey(aKeyWord.AccountId)) {
                        _temp[aKeyWord.AccountId] = new List<MKeywordInfo>();
                        _temppriceratio[aKeyWord.AccountId] = new Dictionary<long, double>();
                    }
                    MKeywordInfo aMKeywordInfo = new MKeywordInfo();
                    aMKeywordInfo.keywordId = aKeyWord.KeywordId;
                    // Bidding-table rows adjust CurrentPrice, grouped per account just like the
                    // other two modes.
                    aMKeywordInfo.price = getModOriginalPrice(aKeyWord.CurrentPrice);

                    _temp[aKeyWord.AccountId].Add(aMKeywordInfo);
                    _temppriceratio[aKeyWord.AccountId][aKeyWord.KeywordId] = aKeyWord.PriceRatio;
                }
            }
            upKeywordPrices(_temp, _temppriceratio);
        }

        /// <summary>
        /// Closes with a false result. Nothing is queued and waitCallBack is never invoked.
        /// </summary>
        private void Btn_Cancle_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
