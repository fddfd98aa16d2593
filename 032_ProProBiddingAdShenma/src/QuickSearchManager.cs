/*
 * Builds the quick-filter trees shown beside the bidding views. Each private property returns a
 * newly built node tree in which every node pairs a caption with an MSearch filter. Three public
 * loaders clear a TreeView and attach a root plus the branches that view needs. Because every
 * property read creates new nodes, each loader call and each branch gets its own instances, so
 * BidAdInf appears under the bidding branch and in the analysis tree without sharing nodes.
 * Template nodes group ParamName leaves, and leaves covering several enum values carry an object
 * array instead of one int.
 */
using Pro.Model.Enum;
using Pro.Model.Bidding;
using Pro.ProBiddingAd.Shenma.Control;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.Model.TreeModels;
using MatchType = Pro.Model.Enum.ShenmaEnum.MatchType;

namespace Pro.ProBiddingAd.Shenma
{
    public class QuickSearchManager
    {
        /// <summary>
        /// Root node captioned as the quick filter, with the None search type; it is built expanded
        /// and selected, so a freshly loaded tree starts with the root selected.
        /// </summary>
        MyTreeViewItem aLL
        {
            get
            {
                var items = new MyTreeViewItem
                {
                    Header = "快速筛选",
                    QuickSearch = new MSearch { Type = EQuickSearch.None },
                    ItemType = TreeItemType.DisplayName,
                    IsExpanded = true,
                    IsSelected = true
                };
                return items;
            }
        }

        /// <summary>
        /// Keyword quality-score group: ten leaves for scores 1 through 10, each leaf's Value equal
        /// to its score, e.g. the 3分 leaf is Quality with Value 3. The group node itself carries
        /// the NotBid type.
        /// </summary>
        MyTreeViewItem quality
        {
            get
            {
                var hTtpStatus = new MyTreeViewItem
                {
                    Header = "关键词质量度",
                    QuickSearch = new MSearch { Type = EQuickSearch.NotBid },
                    ItemType = TreeItemType.Template,
                    IsExpanded = true,
                    Items =
                    {
                        {new MyTreeViewItem {Header = "1分",QuickSearch = new MSearch {Type = EQuickSearch.Quality,Value = 1}, ItemType = TreeItemType.ParamName}},
                        {new MyTreeViewItem {Header = "2分",QuickSearch = new MSearch {Type = EQuickSearch.Quality,Value = 2}, ItemType = TreeItemType.ParamName}},
                        {new MyTreeViewItem {Header = "3分",QuickSearch = new MSearch {Type = EQuickSearch.Quality,Value = 3}, ItemType = TreeItemType.ParamName}},
                        {new MyTreeViewItem {Header = "4分",QuickSearch = new MSearch {Type = EQuickSearch.Quality,Value = 4}, ItemType = TreeItemType.ParamName}},
                        {new MyTreeViewItem {Header = "5分",QuickSearch = new MSearch {Type = EQuickSearch.Quality,Value = 5}, ItemType = TreeItemType.ParamName}},
                        {new MyTreeViewItem {Header = "6分",QuickSearch = new MSearch {Type = EQuickSearch.Quality,Value = 6}, ItemType = TreeItemType.ParamName}},
                        {new MyTreeViewItem {Header = "7分",QuickSearch = new MSearch {Type = EQuickSearch.Quality,Value = 7}, ItemType = TreeItemType.ParamName}},
                        {new MyTreeViewItem {Header = "8分",QuickSearch = new MSearch {Type = EQuickSearch.Quality,Value = 8}, ItemType = TreeItemType.ParamName}},
                        {new MyTreeViewItem {Header = "9分",QuickSearch = new MSearch {Type = EQuickSearch.Quality,Value = 9}, ItemType = TreeItemType.ParamName}},
                        {new MyTreeViewItem {Header = "10分",QuickSearch = new MSearch {Type = EQuickSearch.Quality,Value = 10}, ItemType = TreeItemType.ParamName}}
                    }
                };
                return hTtpStatus;
            }
        }

        /// <summary>
        /// Match-type group: five leaves whose captions come from the enum's attached binder data
        /// and whose Value is the same MatchType member cast to int, so caption and filter value
        /// always refer to one member.
        /// </summary>
        MyTreeViewItem match
        {
            get
            {
                // The group is built first and its leaves appended one at a time, which yields the
                // same shape as the collection initializers used elsewhere.
                var hTtpStatus = new MyTreeViewItem() { Header = "关键词匹配模式", QuickSearch = new MSearch { Type = EQuickSearch.NotBid }, ItemType = TreeItemType.Template, IsExpanded = true };
                hTtpStatus.Items.Add(new MyTreeViewItem { Header = EnumExtensions.GetAttachBinderData(MatchType.FullMatch), QuickSearch = new MSearch { Type = EQuickSearch.MatchType, Value = (int)MatchType.FullMatch }, ItemType = TreeItemType.ParamName });
                hTtpStatus.Items.Add(new MyTreeViewItem { Header = EnumExtensions.GetAttachBinderData(MatchType.ModifiedBroad), QuickSearch = new MSearch { Type = EQuickSearch.MatchType, Value = (int)MatchType.ModifiedBroad }, ItemType = TreeItemType.ParamName });
                hTtpStatus.Items.Add(new MyTreeViewItem { Header = EnumExtensions.GetAttachBinderData(MatchType.RelevantExpressionMatch), QuickSearch = new MSearch { Type = EQuickSearch.MatchType, Value = (int)MatchType.RelevantExpressionMatch }, ItemType = TreeItemType.ParamName });
                hTtpStatus.Items.Add(new MyTreeViewItem { Header = EnumExtensions.GetAttachBinderData(MatchType.HyponymMatch), QuickSearch = new MSearch { Type = EQuickSearch.MatchType, Value = (int)MatchType.HyponymMatch }, ItemType = TreeItemType.ParamName });
                hTtpStatus.Items.Add(new MyTreeViewItem { Header = EnumExtensions.GetAttachBinderData(MatchType.PhraseMatch), QuickSearch = new MSearch { Type = EQuickSearch.MatchType, Value = (int)MatchType.PhraseMatch }, ItemType = TreeItemType.ParamName });
                return hTtpStatus;
            }
        }
        /// <summary>
        /// Single leaf for keywords without a bidding rule; unlike the groups it is a collapsed
        /// ParamName node with no children, sharing the NotBid type the quality and match group
        /// nodes use.
        /// </summary>
        MyTreeViewItem unbidding
        {
            get
            {
                var hTtpStatus = new MyTreeViewItem
                {
                    Header = "未设置调价规则",
                    QuickSearch = new MSearch { Type = EQuickSearch.NotBid },
                    ItemType = TreeItemType.ParamName,
                    IsExpanded = false
                };
                return hTtpStatus;
            }
        }

        /// <summary>
        /// Branch for keywords that have a bidding rule: under a HaveBid heading it holds four
        /// sub-groups (start/pause, bidding status, bidding details from BidAdInf, run mode) added
        /// in that display order.
        /// </summary>
        MyTreeViewItem bidding
        {
            get
            {
                var hTtpStatus = new MyTreeViewItem
                {
                    Header = "已设置调价规则",
                    QuickSearch = new MSearch { Type = EQuickSearch.HaveBid },
                    ItemType = TreeItemType.Template,
                    IsExpanded = true
                };
                // Start/pause group: two leaves with BiddingPause filters for the Open and Close
                // members, captioned from the enum.
                var hTtpStatusOpen = new MyTreeViewItem
                {
                    Header = "调价启动/暂停",
                    QuickSearch = new MSearch { Type = EQuickSearch.HaveBid },
                    ItemType = TreeItemType.Template,
                    IsExpanded = true
                };
                hTtpStatusOpen.Items.Add(new MyTreeViewItem
                {
                    Header = EnumExtensions.GetAttachBinderData(EBiddingPause.Open),
                    QuickSearch = new MSearch { Type = EQuickSearch.BiddingPause, Value = (int)EBiddingPause.Open },
                    ItemType = TreeItemType.ParamName
                });
                hTtpStatusOpen.Items.Add(new MyTreeViewItem
                {
                    Header = EnumExtensions.GetAttachBinderData(EBiddingPause.Close),
                    QuickSearch = new MSearch { Type = EQuickSearch.BiddingPause, Value = (int)EBiddingPause.Close },
                    ItemType = TreeItemType.ParamName
                });
                // Attached before the status group, so start/pause comes first in this branch.
                hTtpStatus.Items.Add(hTtpStatusOpen);

                var biddingStatus = new MyTreeViewItem
                {
                    Header = "调价状态",
                    QuickSearch = new MSearch { Type = EQuickSearch.HaveBid },
                    ItemType = TreeItemType.Template,
                    IsExpanded = true
                };
                // Status leaves carry object arrays rather than a single int, so one caption can
                // stand for several status values.
                biddingStatus.Items.Add(new MyTreeViewItem
                {
                    Header = EnumExtensions.GetAttachBinderData(EBiddingStatus.Idle),
                    QuickSearch = new MSearch { Type = EQuickSearch.BiddingStatus, Value = new object[] { (int)EBiddingStatus.Idle } },
                    ItemType = TreeItemType.ParamName
                });
                biddingStatus.Items.Add(new MyTreeViewItem
                {
                    Header = EnumExtensions.GetAttachBinderData(EBiddingStatus.Wait),
                    QuickSearch = new MSearch { Type = EQuickSearch.BiddingStatus, Value = new object[] { (int)EBiddingStatus.Wait } },
                    ItemType = TreeItemType.ParamName
                });
                // Captioned from Done but carrying Done, Locked and Bidding, so one leaf holds all
                // three state values.
                biddingStatus.Items.Add(new MyTreeViewItem
                {
                    Header = EnumExtensions.GetAttachBinderData(EBiddingStatus.Done),
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.BiddingStatus,
                        Value = new object[]
                        {
                            (int) EBiddingStatus.Done,
                            (int) EBiddingStatus.Locked,
                            (int) EBiddingStatus.Bidding
                        }
                    },
                    ItemType = TreeItemType.ParamName
                });
                // Finish gets its own leaf, apart from the Done group.
                biddingStatus.Items.Add(new MyTreeViewItem
                {
                    Header = EnumExtensions.GetAttachBinderData(EBiddingStatus.Finish),
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.BiddingStatus,
                        Value = new object[]
                        {
                            (int) EBiddingStatus.Finish
                        }
                    },
                    ItemType = TreeItemType.ParamName
                });
                hTtpStatus.Items.Add(biddingStatus);
                // Reads BidAdInf, which builds a fresh detail group for this branch only.
                hTtpStatus.Items.Add(this.BidAdInf);
                // Run-mode group: desktop search and mobile, each in single-run and loop form,
                // with Value taken from the matching TaskWay member.
                var biddingWay = new MyTreeViewItem
                {
                    Header = "运行方式",
                    QuickSearch = new MSearch { Type = EQuickSearch.HaveBid },
                    ItemType = TreeItemType.Template,
                    IsExpanded = true
                };
                biddingWay.Items.Add(new MyTreeViewItem
                {
                    Header = "搜索单次运行",
                    QuickSearch = new MSearch { Type = EQuickSearch.BiddingWay, Value = (int)TaskWay.OnceSearchDesktop },
                    ItemType = TreeItemType.ParamName
                });
                biddingWay.Items.Add(new MyTreeViewItem
                {
                    Header = "搜索循环运行",
                    QuickSearch = new MSearch { Type = EQuickSearch.BiddingWay, Value = (int)TaskWay.LoopSearchDesktop },
                    ItemType = TreeItemType.ParamName
                });
                biddingWay.Items.Add(new MyTreeViewItem
                {
                    Header = "移动单次运行",
                    QuickSearch = new MSearch { Type = EQuickSearch.BiddingWay, Value = (int)TaskWay.OnceSearchMobile },
                    ItemType = TreeItemType.ParamName
                });
                biddingWay.Items.Add(new MyTreeViewItem
                {
                    Header = "移动循环运行",
                    QuickSearch = new MSearch { Type = EQuickSearch.BiddingWay, Value = (int)TaskWay.LoopSearchMobile },
                    ItemType = TreeItemType.ParamName
                });
                hTtpStatus.Items.Add(biddingWay);
                return hTtpStatus;
            }
        }

        /// <summary>
        /// Rank-change group for the analysis tree: Value 1 for the 上调 (up) leaf, 0 for 不变
        /// (unchanged), -1 for 下调 (down).
        /// </summary>
        MyTreeViewItem BidAnsyRankOrder
        {
            get
            {
                return new MyTreeViewItem
                {
                    Header = "排名变化",
                    QuickSearch = new MSearch { Type = EQuickSearch.NotBid },
                    ItemType = TreeItemType.Template,
                    IsExpanded = true,
                    Items =
                    {
                        {
                            new MyTreeViewItem
                            {
                                Header="上调",
                                QuickSearch = new MSearch{Type=EQuickSearch.RankOrder,Value=1,},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                Header="不变",
                                QuickSearch = new MSearch{Type=EQuickSearch.RankOrder,Value=0,},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                Header="下调",
                                QuickSearch = new MSearch{Type=EQuickSearch.RankOrder,Value=-1,},
                                ItemType=TreeItemType.ParamName
                            }
                        }
                    }
                };
            }
        }
        /// <summary>
        /// Price-change group with the same 1 / 0 / -1 encoding as the rank-change group, under the
        /// PriceOrder type.
        /// </summary>
        MyTreeViewItem BidAnsyPriceOrder
        {
            get
            {
                return new MyTreeViewItem
                {
                    Header = "价格变化",
                    QuickSearch = new MSearch { Type = EQuickSearch.NotBid },
                    ItemType = TreeItemType.Template,
                    IsExpanded = true,
                    Items =
                    {
                        {
                            new MyTreeViewItem
                            {
                                Header="上调",
                                QuickSearch = new MSearch{Type=EQuickSearch.PriceOrder,Value=1},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                Header="不变",
                                QuickSearch = new MSearch{Type=EQuickSearch.PriceOrder,Value=0},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                Header="下调",
                                QuickSearch = new MSearch{Type=EQuickSearch.PriceOrder,Value=-1},
                                ItemType=TreeItemType.ParamName
                            }
                        }
                    }
                };
            }
        }
        /// <summary>
        /// Bidding-device group with two leaves, computer and mobile, whose Value is the BiddingWay
        /// member cast to int.
        /// </summary>
        MyTreeViewItem BidAnsyDevice
        {
            get
            {
                return new MyTreeViewItem
                {
                    Header = "调价设备",
                    QuickSearch = new MSearch { Type = EQuickSearch.NotBid },
                    ItemType = TreeItemType.Template,
                    IsExpanded = true,
                    Items =
                    {
                        {
                            new MyTreeViewItem
                            {
                                Header="计算机",
                                QuickSearch = new MSearch{Type=EQuickSearch.BiddingDevice,Value=(int)BiddingWay.Computer},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                Header="移动",
                                QuickSearch = new MSearch{Type=EQuickSearch.BiddingDevice,Value=(int)BiddingWay.Mobile},
                                ItemType=TreeItemType.ParamName
                            }
                        }
                    }
                };
            }
        }
        /// <summary>
        /// Bidding-detail group: ten leaves, each folding several completion statuses into one
        /// caption through an object array. For example, the success leaf carries four statuses,
        /// from the database-update status to HttpSuccess and the two SuccessCalculated variants.
        /// </summary>
        MyTreeViewItem BidAdInf
        {
            get
            {
                return new MyTreeViewItem
                {
                    Header = "调价详情",
                    QuickSearch = new MSearch { Type = EQuickSearch.HaveBid },
                    ItemType = TreeItemType.Template,
                    IsExpanded = true,
                    Items =
                    {
                        
                        {
                            new MyTreeViewItem
                            {
                                Header="成功",
                                QuickSearch = new MSearch{Type=EQuickSearch.BiddingCompleteStatus,Value = new object[]{(int)EBiddingCompleteStatus.UpdatedAccountInDatabase,(int)EBiddingCompleteStatus.HttpSuccess,
					(int)EBiddingCompleteStatus.SuccessCalculatedYesUpdateAccountYes,(int)EBiddingCompleteStatus.SuccessCalculatedNoUpdateAccountYes},},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                // Deleted: four statuses, among them BiddingDeleted and
                                // SsitemNotExist.
                                Header="已被删除",
                                QuickSearch = new MSearch{Type=EQuickSearch.BiddingCompleteStatus,Value = new object[]{(int)EBiddingCompleteStatus.sss ,(int)EBiddingCompleteStatus.BiddingDeleted,
					(int)EBiddingCompleteStatus.SsitemNotExist,(int)EBiddingCompleteStatus.JietuError},},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                // Over the maximum price: five statuses, among them
                                // PriceOverPvMaxLimit and the three PriceGTE comparisons against
                                // top, max and mobile max price.
                                Header="超过最大价格",
                                QuickSearch = new MSearch{Type=EQuickSearch.BiddingCompleteStatus,Value = new object[]{(int)EBiddingCompleteStatus.PriceOverPvMaxLimit,(int)EBiddingCompleteStatus.PriceGTETopPrice,
					(int)EBiddingCompleteStatus.PriceGTEMaxPrice,(int)EBiddingCompleteStatus.PriceGTEMobileMaxPrice,(int)EBiddingCompleteStatus.ItemKyesdadasdasdasdasdsy},},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                // Promotion paused: the four HttpResultAccount statuses Stop,
                                // Pause, UpdateLocked and UpdateAdd.
                                Header="暂停推广",
                                QuickSearch =new MSearch{Type=EQuickSearch.BiddingCompleteStatus,Value = new object[]{(int)EBiddingCompleteStatus.HttpResultAccountStop,(int)EBiddingCompleteStatus.HttpResultAccountPause,
					(int)EBiddingCompleteStatus.HttpResultAccountUpdateLocked,(int)EBiddingCompleteStatus.HttpResultAccountUpdateAdd},},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                // Budget shortfall: the no-real-time-budget and
                                // lacking-real-time-budget search statuses.
                                Header="预算不足",
                                QuickSearch = new MSearch{Type=EQuickSearch.BiddingCompleteStatus,Value = new object[]{(int)EBiddingCompleteStatus.SearchNoRealtimeBudget,(int)EBiddingCompleteStatus.SearchLackRealtimeBudget},},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                // No response from Shenma: HttpError plus the account and keyword
                                // error results, kept apart from the next leaf's Shenma-suffixed
                                // variants.
                                Header="神马无响应",
                                QuickSearch = new MSearch{Type=EQuickSearch.BiddingCompleteStatus,Value=new object[]{(int)EBiddingCompleteStatus.HttpError,(int)EBiddingCompleteStatus.HttpResultAccountError,
					(int)EBiddingCompleteStatus.HttpResultKeywordError},},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                // Shenma returned an error: the three Shenma-suffixed error
                                // statuses.
                                Header="神马返回错误",
                                QuickSearch =new MSearch{Type=EQuickSearch.BiddingCompleteStatus,Value = new object[]{(int)EBiddingCompleteStatus.HttpErrorShenma,(int)EBiddingCompleteStatus.HttpResultAccountErrorShenma,
					(int)EBiddingCompleteStatus.HttpResultKeywordErrorShenma},},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                // Keyword status failure: five statuses, among them pausing
                                // pending, item paused and the keyword-deleted failure.
                                Header="关键词状态失败",
                                QuickSearch =new MSearch{Type=EQuickSearch.BiddingCompleteStatus,Value = new object[]{(int)EBiddingCompleteStatus.HttpResultKeywordPausingPending,(int)EBiddingCompleteStatus.ResultBiddingDCtlLessStep,
					(int)EBiddingCompleteStatus.ItemIsPause ,(int)EBiddingCompleteStatus.ResultFromBiddingFailKeywordYesNoWords,(int)EBiddingCompleteStatus.ResultFromBiddingFailKeywordIsDeleted},},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                // Keyword anomaly: three statuses, among them the keyword DCtl
                                // change failure.
                                Header="关键词异常",
                                QuickSearch =new MSearch{Type=EQuickSearch.BiddingCompleteStatus,Value = new object[]{(int)EBiddingCompleteStatus.ResultBiddingFailItemKeywordDctlChange ,(int)EBiddingCompleteStatus.KeywordExpfdsait,(int)EBiddingCompleteStatus.KeywordExptwoe},},
                                ItemType=TreeItemType.ParamName
                            }
                        },
                        {
                            new MyTreeViewItem
                            {
                                // Other errors: eight further statuses, among them the
                                // missing-value failure, JsonFail, ItemFail, the closed bidding
                                // switch and HttpStatusCancel.
                                Header="其它错误",
                                QuickSearch = new MSearch{Type=EQuickSearch.BiddingCompleteStatus,Value = new object[]{(int)EBiddingCompleteStatus.ResultFromBiddingFailHasNoValue,(int)EBiddingCompleteStatus.JsonFail,(int)EBiddingCompleteStatus.ItemFail
					,(int)EBiddingCompleteStatus.ResultBiddingSwitchClosed,(int)EBiddingCompleteStatus.ResultFromBiddingFail,(int)EBiddingCompleteStatus.SMUserNameError ,(int)EBiddingCompleteStatus.HttpStatusCancel,(int)EBiddingCompleteStatus.Yusules},},
                                ItemType=TreeItemType.ParamName
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Settings tree: clears existing nodes so repeated calls do not stack roots, then places
        /// the unbidding leaf, the bidding branch, quality and match under a fresh root, in that
        /// display order.
        /// </summary>
        public void LoadingSetting(System.Windows.Controls.TreeView tree)
        {
            tree.Items.Clear();
            var items = aLL;
            tree.Items.Add(items);
            items.Items.Add(unbidding);
            items.Items.Add(bidding);
            items.Items.Add(quality);
            items.Items.Add(match);
        }
        /// <summary>
        /// Task tree: same pattern, but only the quality and match groups under the root, without
        /// either bidding-rule branch.
        /// </summary>
        public void LoadingTasks(System.Windows.Controls.TreeView tree)
        {
            tree.Items.Clear();
            var items = aLL;
            tree.Items.Add(items);
            items.Items.Add(quality);
            items.Items.Add(match);
        }
        /// <summary>
        /// Analysis tree: rank change, price change, device and bidding details under the root;
        /// this detail group is a separate instance from the one built inside bidding.
        /// </summary>
        public void LoadingAnalyzes(System.Windows.Controls.TreeView tree)
        {
            tree.Items.Clear();
            var items = aLL;
            tree.Items.Add(items);
            items.Items.Add(BidAnsyRankOrder);
            items.Items.Add(BidAnsyPriceOrder);
            items.Items.Add(BidAnsyDevice);
            items.Items.Add(BidAdInf);
        }
    }
}
