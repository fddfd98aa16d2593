/*
 * Runs the keyword commands of the bidding settings grid: it exports the selected rows to a
 * tab-separated file, pauses or starts keywords through a remote CPC update, edits the mobile
 * price ratio, deletes bidding rules, opens ranking windows, and exports or imports rule files.
 * Most handlers start from MyListView.SelectedIndexs, a list of keyword ids as strings, and then
 * branch on aDBKey.Type. An Account view puts everything under the one account in aDBKey.Key,
 * while a Bid view looks the keywords up through aDBKeyBid to find each one's own account. Pause
 * and start go through ClassifySelectedKeyWord, which groups CpcType records by account, and then
 * UpdateKeyWordPause, which sends each group and copies successful results into local keyword
 * storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.Model;

namespace Pro.ProBiddingAd.Sogou.CenterGrid {
    /// <summary>
    /// BiddingSettings.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingSettings : ProjectInterfaces.UserControlTemplate {
        /// <summary>
        /// 导出关键词
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ExportKeywordInfo(object sender, System.Windows.RoutedEventArgs e) {
            // The selection is a list of keyword id strings; an empty list stops the export before
            // any file dialog opens.
            System.Collections.Generic.List<string> selectedkeyIndexs = MyListView.SelectedIndexs;
            if (selectedkeyIndexs.Count <= 0) {
                MelriRio.MessageDialog.Show("请选择需要导出的调价关键词！", "提示");
                return;
            }

            // The default name carries a yyyyMMddHHmmss timestamp, so exports made in different
            // seconds get different default names.
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog {
                AddExtension = true,
                RestoreDirectory = true,
                Title = "请选择文件",
                Filter = "所有文件(*.csv)|*.csv",
                FileName =
                    "搜狗调价词" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".CSV"
            };
            // On cancel the method returns before any keyword data is read.
            if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
                return;
            }
            // The keyword views are fetched only after a path is chosen, and GetSelectKeywordView
            // gets the same index list that passed the empty check.
            string filePath = sfd.FileName;
            //获取所有的关键词信息
            List<Pro.ProBiddingAd.Sogou.Model.MBidKeywordView> listKeyword = GetSelectKeywordView(selectedkeyIndexs);

            // Any exception while opening or writing the file is logged and shown, and the method
            // returns before the open-file prompt, so a partly written file is never offered for
            // opening.
            try {
                // Passing false overwrites an existing file. Encoding.Unicode writes UTF-16
                // little-endian with a byte order mark. The header and every row hold the same 18
                // tab-separated columns in the same order, so a column added to one must be added
                // to the other.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath, false, System.Text.Encoding.Unicode)) {
                    //写表头
                    sw.WriteLine(
                        "调价状态\t调价详情\t关键词\t计算机原始出价\t计算机出价\t移动出价比例\t移动原始出价\t移动出价\t计算机排名\t移动排名\t关键词状态\t计算机质量度\t移动质量度\t调价规则\t匹配模式\t所属组\t所属计划\t所属账户");
                        int rulenum = 0;
                    foreach (Model.MBidKeywordView keyword in listKeyword) {
                        rulenum++;
                        // Both ranks start as "无" and change only when a usable rank is found, so
                        // a keyword with no rank data still gets a filled cell.
                        string PcRank = "无";
                        string MoRank = "无";
                        var item = keyword;
                        if (item != null) {
                            //显示当前排名
                            PcRank = item.ShowCurrentRank.Contains("查看") ? "无" : item.ShowCurrentRank;
                            MoRank = item.ShowMobileRank.Contains("查看") ? "无" : item.ShowMobileRank;
                        } else {
                            if (keyword.BiddingDevice == "0") {
                                if (dicRanks.ContainsKey(keyword.KeyWordID.ToString())) {
                                    Model.MBidKeywordRank newpc = dicRanks[keyword.KeyWordID.ToString()];
                                    // A rank of 0 or 999 is written as "无". Otherwise the PC rank
                                    // is prefixed by position, so a left-position rank of 3
                                    // becomes "左:3" and a right-position rank of 3 becomes "右:3".
                                    if (newpc.PostionType == Pro.Model.Bidding.EPostionType.左位) {
                                        PcRank = newpc.Rank != 0 && newpc.Rank != 999 ? "左:" + newpc.Rank : "无";
                                    } else if (newpc.PostionType == Pro.Model.Bidding.EPostionType.右位) {
                                        PcRank = newpc.Rank != 0 && newpc.Rank != 999 ? "右:" + newpc.Rank : "无";
                                    }
                                }

                            }
                            if (keyword.BiddingDevice == "1") {
                                if (dicMobileRanks.ContainsKey(keyword.KeyWordID.ToString())) {
                                    Model.MBidKeywordRank newmo = dicRanks[keyword.KeyWordID.ToString()];
                                    if (newmo.PostionType == Pro.Model.Bidding.EPostionType.左位) {
                                        // Mobile positions use other labels: the left type is
                                        // written as "头:" plus the rank and the right type as "底:"
                                        // plus the rank, with the same 0 and 999 exclusions.
                                        MoRank = newmo.Rank != 0 && newmo.Rank != 999 ? "头:" + newmo.Rank : "无";
                                    } else if (newmo.PostionType == Pro.Model.Bidding.EPostionType.右位) {
                                        MoRank = newmo.Rank != 0 && newmo.Rank != 999 ? "底:" + newmo.Rank : "无";
                                    }
                                }
                            }
                        }

                        //调价状态	调价详情	关键词	计算机原始出价	计算机出价	移动出价比例	移动原始出价	移动出价	计算机排名	移动排名	关键词状态	计算机质量度	移动质量度	调价规则	匹配模式	所属组	所属计划	所属账户
                        sw.WriteLine(keyword.BiddingStatus.GetAttachBinderData() +
                            "\t" +
                            keyword.Status.GetAttachBinderData() +
                            "\t" +
                            keyword.KeyWord + "\t" +
                            keyword.InitPrice + "\t" +
                            keyword.Price + "\t" +
                            keyword.PriceRatio + "\t" +
                            keyword.InitMobilePrice + "\t" +
                            keyword.MobilePrice + "\t" +
                            PcRank + "\t" +
                            MoRank + "\t" +
                            keyword.OnlineStatus.GetAttachBinderData() + "\t" +
                            keyword.Quality + "\t" +
                            keyword.MobileQuality + "\t" +
                            keyword.DisplayBidRuleDetail + "\t" +
                            keyword.MatchType.GetAttachBinderData() + "\t" +
                            keyword.GroupName + "\t" +
                            keyword.PlanName + "\t" +
                            keyword.AccountName);
                    }
                }
            } catch (Exception ex) {
                // The BiddingSogou logger gets the full exception, while the user sees only a
                // generic failure message.
                Log.MyLog.BiddingSogou.Print.Error("导出调价记录失败！", ex);
                MelriRio.MessageDialog.Show("导出调价记录失败！", "提示");
                return;
            }
            // The file is opened through shell execute, so it opens in whatever program the system
            // links to the .CSV extension.
            if (MelriRio.MessageDialog.Show("数据导出成功！是否直接打开查看", "提示", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes) {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(filePath) { UseShellExecute = true });
            }
        }

        /// <summary>
        /// 暂停关键词
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SetPauseKeyword(object sender, System.Windows.RoutedEventArgs e) {
            //获取选择的关键词主键
            List<string> selectedkeyIndexs = MyListView.SelectedIndexs;
            //数量判断
            if (selectedkeyIndexs.Count <= 0) {
                // With nothing selected, nothing is sent and the list is not rebound.
                MelriRio.MessageDialog.Show("请选择需要暂停的调价关键词！", "提示");
                return;
            }
            // More than 500 selected ids are refused outright rather than split into batches; the
            // user must select again.
            if (selectedkeyIndexs.Count > 500) {
                MelriRio.MessageDialog.Show("需要暂停的关键词超过500,重新选择", "提示信息", System.Windows.MessageBoxButton.OK);
                return;
            }
            // Ids found in dicRuningBid are dropped and only the rest are paused. For example, if
            // three keywords are selected and one is in dicRuningBid, the other two are paused. If
            // every selected id is in it, the message below is shown and nothing is sent.
            List<string> tempIDs = new List<string>();
            foreach (string key in selectedkeyIndexs) {
                if (!dicRuningBid.ContainsKey(key)) {
                    tempIDs.Add(key);
                }
            }
            if (tempIDs.Count <= 0) {
                MelriRio.MessageDialog.Show("正在调价的关键词不能暂停！", "提示");
                return;
            }
            //进行划分推广帐户，临时用于接受字典
            ClassifySelectedKeyWord(tempIDs, true);
            //刷新数据
            MyListView.Rebinding();
        }

        /// <summary>
        /// 启动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SetStartKeyword(object sender, System.Windows.RoutedEventArgs e) {
            //获取选择的关键词主键
            List<string> selectedkeyIndexs = MyListView.SelectedIndexs;
            //数量判断
            if (selectedkeyIndexs.Count <= 0) {
                // Start has the same empty and 500-id checks as pause.
                MelriRio.MessageDialog.Show("请选择需要启动的调价关键词！", "提示");
                return;
            }
            // Unlike pause, start does not filter out ids found in dicRuningBid; every selected id
            // is passed on.
            if (selectedkeyIndexs.Count > 500) {
                MelriRio.MessageDialog.Show("需要启动的关键词超过500,重新选择", "提示信息", System.Windows.MessageBoxButton.OK);
                return;
            }
            //进行划分推广帐户，临时用于接受字典
            ClassifySelectedKeyWord(selectedkeyIndexs, false);
            //刷新数据
            MyListView.Rebinding();
        }

        /// <summary>
        /// 划分所选关键词
        /// </summary>
        /// <param name="keywordlists">所选关键词信息</param>
        /// <param name="isPause">是否暂停</param>
        private void ClassifySelectedKeyWord(List<string> keywordlists, bool isPause) {
            // Maps each account id to the CpcType records to send under that account, because
            // UpdateKeyWordPause authenticates and calls once per account.
            Dictionary<long, List<Pro.API.Sogou.CpcService.CpcType>> _temp = new Dictionary<long, List<Pro.API.Sogou.CpcService.CpcType>>();
            // In an Account view every id goes under the single account parsed from aDBKey.Key,
            // with no lookup, so ids are not checked against stored keywords.
            if (this.aDBKey.Type == DBType.Account) {
                long Accountid = Pro.Common.MyConvert.ToLong(this.aDBKey.Key);
                _temp[Accountid] = new List<Pro.API.Sogou.CpcService.CpcType>();
                foreach (string keyindex in keywordlists) {
                    Pro.API.Sogou.CpcService.CpcType tempType = new Pro.API.Sogou.CpcService.CpcType();
                    tempType.cpcId = Pro.Common.MyConvert.ToLong(keyindex);
                    // Each value is paired with its Specified flag set to true.
                    // XmlSerializer-generated proxies leave out optional value-type fields whose
                    // Specified flag is false, so without the flags the id and pause state would
                    // not be sent.
                    tempType.cpcIdSpecified = true;
                    tempType.pause = isPause;
                    tempType.pauseSpecified = true;
                    _temp[Accountid].Add(tempType);
                }
            } else if (this.aDBKey.Type == DBType.Bid) {
                // In a Bid view the bidding records supply each keyword's AccountId, so a
                // selection spread over accounts makes one list per account. Ids with no record
                // are left out without notice.
                List<Pro.Model.Bidding.MBiddingAll> listall = Bll.Bidding.BBidding.GetMBiddingAllByKeywordIds(this.aDBKeyBid, keywordlists);
                if (listall == null || listall.Count <= 0) {
                    // If no record is found, a message is shown and UpdateKeyWordPause is never
                    // called.
                    MelriRio.MessageDialog.Show("没有找到需要更改的关键词", "提示信息", System.Windows.MessageBoxButton.OK);
                    return;
                }

                foreach (Pro.Model.Bidding.MBiddingAll item in listall) {
                    // A list is created the first time an account is seen; later keywords of that
                    // account are added to it.
                    if (!_temp.ContainsKey(item.AccountId)) {
                        _temp[item.AccountId] = new List<Pro.API.Sogou.CpcService.CpcType>();
                    }
                    Pro.API.Sogou.CpcService.CpcType tempType = new Pro.API.Sogou.CpcService.CpcType();
                    tempType.cpcId = item.KeywordId;
                    tempType.cpcIdSpecified = true;
                    tempType.pause = isPause;
                    tempType.pauseSpecified = true;
                    _temp[item.AccountId].Add(tempType);
                }
            }
            //更改关键词价格
            UpdateKeyWordPause(_temp, isPause);
        }


        /// <summary>
        /// Sends one UpdateCpc request per account, each with its own auth header from
        /// BiddingSogouInstance.getAuthHeader. A failure in one account shows a message and does
        /// not stop the other accounts.
        /// </summary>
        private void UpdateKeyWordPause(Dictionary<long, List<Pro.API.Sogou.CpcService.CpcType>> _temp, bool isPause) {
            Pro.API.Sogou.Common.MyResHeader resheader = new Pro.API.Sogou.Common.MyResHeader();
            foreach (long accountid in _temp.Keys) {
                resheader = new Pro.API.Sogou.Common.MyResHeader();
                Pro.API.Sogou.CpcService.CpcType[] cpcArray = _temp[accountid].ToArray();
                // An account whose list is empty is skipped without calling the service.
                if (cpcArray == null || cpcArray.Length == 0) {
                    continue;
                }
                try {
                    //获取认证
                    Pro.API.Sogou.SogouAuthHeader sogouAuthHeader = BiddingSogouInstance.getAuthHeader(accountid);
                    Pro.API.Sogou.Services.ServiceCpc serviceCpc = new Pro.API.Sogou.Services.ServiceCpc(sogouAuthHeader);
                    // cpcArray is passed by ref, so the local records built below come from the
                    // array as the call leaves it.
                    resheader = serviceCpc.UpdateCpc(ref cpcArray);
                    // Local storage changes only when the response is not a failure; a failed
                    // response shows a message and nothing is written locally for that account.
                    if (!resheader.IsFail) {
                        List<Pro.Model.Sogou.MKeyWord> listkeyword = new List<Pro.Model.Sogou.MKeyWord>();
                        foreach (Pro.API.Sogou.CpcService.CpcType cpc in cpcArray) {
                            Pro.Model.Sogou.MKeyWord keyword = new Pro.Model.Sogou.MKeyWord();
                            keyword.SetKeyWordID(cpc.cpcId);
                            // The pause state is set from isPause and copied into PauseBackup,
                            // with the tag set to 修改前. Each field that is set is paired with its
                            // Is... flag set to true.
                            keyword.Pause = isPause ? Pro.Model.Enum.SogouEnum.PauseState.暂停 : Pro.Model.Enum.SogouEnum.PauseState.启动;
                            keyword.IsPause = true;
                            keyword.PauseBackup = keyword.Pause;
                            keyword.IsPauseBackup = true;
                            keyword.PauseTag = Pro.Model.Enum.SogouEnum.ColumnState.修改前;
                            keyword.IsPauseTag = true;
                            // Online status follows the same choice: pausing sets 暂停投放_账户暂停 and
                            // starting sets 启动投放启动.
                            keyword.OnlineStatus = isPause ? Pro.Model.Enum.SogouEnum.StatusAll.暂停投放_账户暂停 : Pro.Model.Enum.SogouEnum.StatusAll.启动投放启动;
                            keyword.IsOnlineStatus = true;
                            listkeyword.Add(keyword);
                        }
                        // The write always uses an AdAccount key for this account, whatever the
                        // view type, because the update is grouped by account.
                        Pro.Bll.Sogou.BKeyword.UpdateByKeywordid(new DBKey { Type = DBType.AdAccount, Key = accountid.ToString() }, listkeyword);
                    } else {
                        MelriRio.MessageDialog.Show("关键词价格更新失败", "提示信息", System.Windows.MessageBoxButton.OK);
                    }
                } catch (Exception ex) {
                    // This catch also covers failures while getting the auth header or building
                    // the service, not only the update call.
                    Log.MyLog.SogouAPI.Print.Error("ServiceKeyword.UpdateKeywordPrice错误：", ex);
                    // The error is logged and reported, and the loop goes on to the next account.
                    MelriRio.MessageDialog.Show("关键词价格更新失败", "提示信息", System.Windows.MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// 修改移动出价比例
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UpdateMobileRatio(object sender, System.Windows.RoutedEventArgs e) {
            //获取选择的关键词主键
            List<string> selectedkeyIndexs = MyListView.SelectedIndexs;
            //数量判断
            if (selectedkeyIndexs.Count <= 0) {
                // An empty selection stops before any lookup.
                MelriRio.MessageDialog.Show("请先选择需要修改移动出价比例的关键词！", "提示");
                return;
            }
            // If aDBKey is neither Account nor Bid, both ids stay 0 and the plan lookup below
            // finds nothing, so the method stops with a message.
            long accountid = 0L, planid = 0L;
            if (this.aDBKey.Type == DBType.Account) {
                // In an Account view the price records of the selected keywords are loaded under
                // aDBKey; if none are found, the editor does not open.
                List<Pro.Model.Sogou.MKeyWord> listkeyword = Bll.Sogou.BKeyword.GetListPrice(this.aDBKey, selectedkeyIndexs);
                if (listkeyword == null || listkeyword.Count <= 0) {
                    MelriRio.MessageDialog.Show("没有找到需要更改的关键词", "提示信息", System.Windows.MessageBoxButton.OK);
                    return;
                }
                //校验推广组信息
                List<long> listgroupids = listkeyword.Select(p => p.GroupID).Distinct().ToList();
                if (listgroupids == null || listgroupids.Count != 1) {
                    MelriRio.MessageDialog.Show("请选择同一个推广组的关键词", "提示信息", System.Windows.MessageBoxButton.OK);
                    return;
                }
                // Convert.ToInt64 throws FormatException if the key is not numeric.
                accountid = Convert.ToInt64(this.aDBKey.Key);
                // The plan id is taken from the first record.
                planid = listkeyword[0].PlanID;
            } else if (this.aDBKey.Type == DBType.Bid) {
                List<Pro.Model.Bidding.MBidding> listall = Bll.Bidding.BBidding.GetMBiddingByKeywordIds(this.aDBKeyBid, selectedkeyIndexs);
                if (listall == null || listall.Count <= 0) {
                    MelriRio.MessageDialog.Show("没有找到需要更改的关键词", "提示信息", System.Windows.MessageBoxButton.OK);
                    return;
                }
                //校验推广组信息
                List<long> listgroupids = listall.Select(p => p.AdGroupId).Distinct().ToList();
                if (listgroupids == null || listgroupids.Count != 1) {
                    MelriRio.MessageDialog.Show("请选择同一个推广组的关键词", "提示信息", System.Windows.MessageBoxButton.OK);
                    return;
                }
                // In a Bid view both the account and the campaign come from the first bidding
                // record, after the same single-group check.
                accountid = listall[0].AccountId;
                planid = listall[0].CampaignId;
            }
            // The plan's PriceRatioBackup is handed to the editor as PlanRatio.
            double planRatio = 0;
            Pro.Model.DBKey tempDbkey = new Pro.Model.DBKey { Key = accountid.ToString(), Type = Pro.Model.DBType.AdAccount };
            // The plan is looked up under an AdAccount key built from the account id resolved
            // above.
            List<Pro.Model.Sogou.VPlan> listplan = Pro.Bll.Sogou.BPlan.GetListByPlanId(tempDbkey, new string[] { planid.ToString() });
            if (listplan != null && listplan.Count > 0) {
                planRatio = listplan[0].PriceRatioBackup;
            } else {
                MelriRio.MessageDialog.Show("所选关键词没有推广计划信息", "提示信息", System.Windows.MessageBoxButton.OK);
                return;
            }
            Pro.ProBiddingAd.Sogou.Editor.InitialSogouInfo SogouInfo = new Sogou.Editor.InitialSogouInfo {
                AccoutID = accountid,
                PlanID = planid,
                PlanRatio = planRatio
            };
            // The editor gets the original aDBKey and the id list along with the resolved account,
            // plan and ratio.
            Pro.ProBiddingAd.Sogou.Editor.MobilePricePercent mobilePricePercent = new Pro.ProBiddingAd.Sogou.Editor.MobilePricePercent(this.aDBKey, selectedkeyIndexs, SogouInfo) {
                Owner = System.Windows.Application.Current.MainWindow
            };
            // ShowDialog returns bool?, so only a true result rebinds the list; cancel or close
            // leaves the grid as it is.
            if (mobilePricePercent.ShowDialog() == true) {
                //刷新数据
                MyListView.Rebinding();
            }
        }

        /// <summary>
        /// The combo box acts as a command menu: each pick runs CanelBidding, and the finally block
        /// resets the index to -1 so the same entry can be picked again. The reset raises
        /// SelectionChanged once more, which returns at the -1 check.
        /// </summary>
        void Combo_Delete_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            try {
                // Exceptions from CanelBidding are logged here and not shown to the user.
                if (Combo_Delete.SelectedItem == null || Combo_Delete.SelectedIndex == -1)
                    return;
                //处理选择批量取消调价规则
                CanelBidding();
            } catch (Exception ex) {
                Pro.Log.MyLog.BiddingSogou.Print.Error("取消调价规则异常", ex);
            } finally {
                Combo_Delete.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// 取消调价规则
        /// </summary>
        void CanelBidding() {
            System.Windows.Documents.Span my = new System.Windows.Documents.Span();
            //符合条件的调价关键词
            List<Pro.Model.Bidding.MBidding> listall = new List<Pro.Model.Bidding.MBidding>();
            //删除条件
            switch (Combo_Delete.SelectedIndex) {
                // Index 0 matches the selected ids with an In filter on KeywordId, index 1 matches
                // AccountId in the current account, and index 2 passes no conditions. Each case
                // builds a confirmation Span with the matched count in red.
                case 0://已选择
                    List<string> selectedkeyIndexs = MyListView.SelectedIndexs;
                    //数量判断
                    if (selectedkeyIndexs.Count <= 0) {
                        MelriRio.MessageDialog.Show("请先选择需要清除规则的调价关键词！", "提示");
                        return;
                    }
                    List<Pro.Model.SqlWhere> listWhere = new List<Pro.Model.SqlWhere>();
                    Pro.Model.SqlWhere newWhere = new Pro.Model.SqlWhere();
                    newWhere.ColumnName = Pro.Model.Bidding.EBidding.KeywordId.ToString();
                    newWhere.Search = Pro.Model.SearchSign.In;
                    newWhere.Value = selectedkeyIndexs.ToArray();
                    listWhere.Add(newWhere);
                    listall = Bll.Bidding.BBidding.GetList(this.aDBKeyBid, listWhere, null, null, null);
                    my = new System.Windows.Documents.Span();
                    my.Inlines.Add(new System.Windows.Documents.Run("是否要删除所选择关键词设置的调价规则，共"));
                    my.Inlines.Add(new System.Windows.Documents.Run(listall.Count.ToString()) {
                        Foreground = System.Windows.Media.Brushes.Red
                    });
                    my.Inlines.Add(new System.Windows.Documents.Run("条，删除后需重新设置！"));
                    break;
                case 1://当前账户
                    // Outside an Account view the current-account option returns without any
                    // message.
                    if (this.aDBKey.Type != DBType.Account)
                        return;
                    List<Pro.Model.SqlWhere> listWherea = new List<Pro.Model.SqlWhere>();
                    Pro.Model.SqlWhere newWherea = new Pro.Model.SqlWhere();
                    newWherea.ColumnName = Pro.Model.Bidding.EBidding.AccountId.ToString();
                    newWherea.Search = Pro.Model.SearchSign.Equals;
                    newWherea.Value = this.aDBKey.Key;
                    listWherea.Add(newWherea);
                    listall = Bll.Bidding.BBidding.GetList(this.aDBKeyBid, listWherea, null, null, null);
                    my = new System.Windows.Documents.Span();
                    my.Inlines.Add(new System.Windows.Documents.Run("是否要删除当前账户下设置的调价规则，共"));
                    my.Inlines.Add(new System.Windows.Documents.Run(listall.Count.ToString()) {
                        Foreground = System.Windows.Media.Brushes.Red
                    });
                    my.Inlines.Add(new System.Windows.Documents.Run("条，删除后需重新设置！"));
                    break;
                case 2://所有账户
                    // No conditions are passed here, so the count and the deletion cover whatever
                    // GetList returns for aDBKeyBid.
                    listall = Bll.Bidding.BBidding.GetList(this.aDBKeyBid, null, null, null, null);
                    my = new System.Windows.Documents.Span();
                    my.Inlines.Add(new System.Windows.Documents.Run("是否要删除当前平台所有账户下设置的调价规则，共"));
                    my.Inlines.Add(new System.Windows.Documents.Run(listall.Count.ToString()) {
                        Foreground = System.Windows.Media.Brushes.Red
                    });
                    my.Inlines.Add(new System.Windows.Documents.Run("条，删除后需重新设置！"));
                    break;
                default:
                    return;
            }
            //符合条件的调价关键词
            if (listall == null || listall.Count <= 0) {
                // An empty match ends with a notice before any confirmation.
                MelriRio.MessageDialog.Show("所选范围内无调价规则信息，不需要取消调价！", "提示");
                return;
            }
            // The dialog shows the Span with the count and also gets listall.Count.
            System.Windows.MessageBoxResult result = MelriRio.MessageDialog.Show(System.Windows.Application.Current.MainWindow, my, "提示",
                System.Windows.MessageBoxButton.YesNo, listall.Count);
            if (result != System.Windows.MessageBoxResult.Yes)
                return;
            // Every matched keyword is removed from BiddinguuidManager once the user has confirmed.
            listall.ForEach(c => Common.BiddinguuidManager.DicRemove(c.KeywordId.ToString()));
            //删除数据
            int result2 = Bll.Bidding.BBidding.Delete(this.aDBKeyBid, listall);
            // Delete returns a count, and the log lines and reloads run only when it is above
            // zero. The ids have already been removed from BiddinguuidManager before this check.
            if (result2 > 0) {
                //写取消调价日志
                foreach (Pro.Model.Bidding.MBidding newAll in listall) {
                    // One log line is written per deleted rule, with a millisecond timestamp and
                    // the keyword text.
                    BidTemplate_DisplayBiddingLog_Event("[" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff") + "]关键词“" + newAll.Keyword + "” 请求手动取消调价", 3);
                }

                // An Account view rebinds the list and queues Loading on the thread pool, while
                // other views call loadDataView(true). Both then call loadDataViewTask.
                if (this.aDBKey.Type == DBType.Account) {
                    MyListView.Rebinding();
                    System.Threading.ThreadPool.QueueUserWorkItem(Loading);
                } else {
                    loadDataView(true);
                }

                loadDataViewTask();
            }
        }

        /// <summary>
        /// Works like the delete combo: index 0, 1 or 2 is passed on as the device, and the finally
        /// block resets the selection so the same entry can be picked again.
        /// </summary>
        void Combo_Ranking_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            try {
                if (Combo_Ranking.SelectedItem == null || Combo_Ranking.SelectedIndex == -1)
                    return;
                switch (Combo_Ranking.SelectedIndex) {
                    case 0://PC
                        CommonViewRank(0);
                        break;
                    case 1://移动
                        CommonViewRank(1);
                        break;
                    case 2://所有
                        CommonViewRank(2);
                        break;
                }
            } catch (Exception ex) {
                Pro.Log.MyLog.BiddingSogou.Print.Error("查看排名异常", ex);
            } finally {
                Combo_Ranking.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// 查看排名公共方法
        /// </summary>
        /// <param name="device">0:PC 1:移动 2:全部</param>
        private void CommonViewRank(byte device) {
            //获取选择的关键词主键
            List<string> selectedkeyIndexs = MyListView.SelectedIndexs;
            //数量判断
            if (selectedkeyIndexs.Count <= 0) {
                MelriRio.MessageDialog.Show("请先选择需要查看排名的关键词！", "提示");
                return;
            }
            // The selection is copied into a new list before the ranking window gets it.
            List<string> tempIds = new List<string>();

            foreach (string key in selectedkeyIndexs) {
                tempIds.Add(key);
            }
            if (tempIds.Count <= 0) {
                MelriRio.MessageDialog.Show("正在调价的关键词不能查看排名！", "提示");
                return;
            }
            // Each device records a tracking click with its own code and label, then maps device
            // to ismobile: 0 to false, 1 to true and 2 to null, which is the all-devices choice.
            switch (device) {
                case 0:
                    Analytics.TrackingManager.Click2(Analytics.TrackingModuleCode.搜狗P4P_调价设置, 10, "查看PC排名");
                    ShowCheckRanking(tempIds, false);
                    break;
                case 1:
                    Analytics.TrackingManager.Click2(Analytics.TrackingModuleCode.搜狗P4P_调价设置, 11, "查看移动排名");
                    ShowCheckRanking(tempIds, true);
                    break;
                case 2:
                    Analytics.TrackingManager.Click2(Analytics.TrackingModuleCode.搜狗P4P_调价设置, 12, "查看全部排名");
                    ShowCheckRanking(tempIds, null);
                    break;
            }
        }

        /// <summary>
        /// 公共弹出查看排名窗口
        /// </summary>
        private void ShowCheckRanking(List<string> targetlist, bool? ismobile) {
            // In a Bid view the ids are grouped by account with GetMAccountAndKeywordIds, which is
            // called with aDBKey, and the ranking window gets that dictionary.
            if (this.aDBKey.Type == DBType.Bid) {//平台视图
                var dic = Bll.Bidding.BBidding.GetMAccountAndKeywordIds(aDBKey, targetlist);
                new Pro.ProBiddingAd.Sogou.Editor.CheckRanking(dic, ismobile) {
                    Owner = System.Windows.Application.Current.MainWindow
                }.ShowDialog();
                return;
            }
            long accountId = 0;//账户视图
            // In an Account view a key that does not parse, or that parses to 0, returns without
            // opening a window or showing a message.
            if (!long.TryParse(this.aDBKey.Key, out accountId) || accountId == 0) {
                return;
            }
            Pro.ProBiddingAd.Sogou.Editor.CheckRanking eBid = new Pro.ProBiddingAd.Sogou.Editor.CheckRanking(
                new Dictionary<long, List<string>> { { accountId, targetlist } }, ismobile) {
                    Owner = System.Windows.Application.Current.MainWindow
                };
            eBid.ShowDialog();
        }

        /// <summary>
        /// The three buttons run the same path as the ranking combo, with devices 0, 1 and 2.
        /// </summary>
        void But_RankingPC_Click(object sender, System.Windows.RoutedEventArgs e) {
            CommonViewRank(0);
        }
        void But_RankingMB_Click(object sender, System.Windows.RoutedEventArgs e) {
            CommonViewRank(1);
        }
        void But_RankingAll_Click(object sender, System.Windows.RoutedEventArgs e) {
            CommonViewRank(2);
        }

        #region 调价规则

        void m_ExportRule_Click(object sender, System.Windows.RoutedEventArgs e) {
            // The state starts as Fail, so any exception, or any result other than Save, skips the
            // open-file prompt.
            Pro.Bll.ImportExport.Bidding.EImoprtExportState state = Pro.Bll.ImportExport.Bidding.EImoprtExportState.Fail;
            List<string> selectedkeyIndexs = MyListView.SelectedIndexs;
            // An empty selection stops before the file dialog, as in the keyword export.
            if (selectedkeyIndexs.Count <= 0) {
                MelriRio.MessageDialog.Show("请选择需要导出的调价关键词！", "提示");
                return;
            }
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog {
                AddExtension = true,
                RestoreDirectory = true,
                Title = "请选择文件",
                Filter = "所有文件(*.csv)|*.csv",
                FileName =
                    "搜狗调价规则" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".CSV"
            };
            if (sfd.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
                return;
            }
            string p_exportExcelPath = sfd.FileName;
            try {
                // BidExportFillSogou.Export gets the raw selected ids and the chosen path and
                // returns the state checked below.
                state = Pro.Bll.ImportExport.Bidding.BidExportFillSogou.Export(selectedkeyIndexs, p_exportExcelPath);
            } catch (Pro.Exceptions.BidException bide) {
                Log.MyLog.BiddingSogou.Print.Error("导出调价规则失败！", bide);
                MelriRio.MessageDialog.Show(bide.Message, "提示");
            } catch (Exception ex) {
                Log.MyLog.BiddingSogou.Print.Error("导出调价规则失败！", ex);
                MelriRio.MessageDialog.Show("导出调价记录失败！", "提示");
            }
            if (state == Pro.Bll.ImportExport.Bidding.EImoprtExportState.Save) {
                if (MelriRio.MessageDialog.Show("数据导出成功！是否直接打开查看", "提示",
                    System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes) {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(p_exportExcelPath) { UseShellExecute = true });
                }
            }
        }

        void m_ImportRule_Click(object sender, System.Windows.RoutedEventArgs e) {
            // The import window gets accountDictionary, and the handler is attached before the
            // modal ShowDialog so it is in place for any completion raised while the window is
            // open.
            ImportWindow imp = new ImportWindow(this.accountDictionary);
            imp.Owner = System.Windows.Application.Current.MainWindow;
            imp.ProgressCompleted += new EventHandler(myImportWindow_ProgressCompleted);
            imp.ShowDialog();
        }

        /// <summary>
        /// After an import the data view and the bidding uuid data are reloaded. The sender is read
        /// as a folder dictionary, and the folders are reloaded only when it is such a dictionary
        /// with at least one entry.
        /// </summary>
        void myImportWindow_ProgressCompleted(object sender, System.EventArgs e) {
            loadDataView(true);
            loadBiddinguuidData();

            //如果更改文件夹，重新加载文件夹
            var newFolder = sender as Dictionary<string, Pro.Model.Bidding.MFolder>;
            if (newFolder == null || newFolder.Count <= 0)
                return;
            reloadfolder();
        }
        #endregion
    }
}
