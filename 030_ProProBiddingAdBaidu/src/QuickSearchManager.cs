/*
 * Builds the quick-filter trees that a WPF TreeView shows on three screens. Each of the three
 * public Loading methods clears the tree it is given, adds a fresh root node and hangs a chosen
 * set of filter groups under that root. Every private property is a getter that constructs a new
 * MyTreeViewItem subtree on each read, so no node object is shared between trees or between calls.
 * Each node carries an MSearch whose Type names a filter kind; leaves that set a Value hold either
 * one int or an object[] of int codes. The class keeps no state between calls, so the Loading
 * methods may run in any order and as often as needed.
 */
using Pro.Common;
using Pro.Common.Extensions;
using Pro.ProBiddingAd.Baidu.Control;
using System.Windows.Controls;
using Pro.Model.TreeModels;
using Pro.Model.Enum;
using Pro.Model.Bidding;

namespace Pro.ProBiddingAd.Baidu
{
    /// <summary>
    /// The class has no fields and only touches the TreeView passed into a Loading method, so one
    /// instance can fill several trees, one after another. Node types follow one pattern: the root
    /// is TreeItemType.All, every group with children below it is TreeItemType.Rule, and every leaf
    /// is TreeItemType.Normal.
    /// </summary>
    public class QuickSearchManager
    {
        #region aLL
        /// <summary>
        /// Root node of every tree built here. It carries EQuickSearch.None with no Value and is
        /// created both expanded and selected, so after a Loading call the root is the selected
        /// entry and its groups are visible. Because the getter returns a new object on each read,
        /// a caller must keep the reference in a local before adding children, as each Loading
        /// method does.
        /// </summary>
        private MyTreeViewItem aLL
        {
            get
            {
                var data = new MyTreeViewItem
                {
                    Header = "快速筛选",
                    QuickSearch = new MSearch {
                        Type = EQuickSearch.None
                    },
                    ItemType = TreeItemType.All,
                    IsExpanded = true,
                    IsSelected = true
                };
                return data;
            }
        }
        #endregion aLL

        #region 关键词质量度
        /// <summary>
        /// Keyword quality-score group with ten leaves, one per score from 1 to 10, where each
        /// leaf's Value equals the number in its header. For example, the 5分 leaf filters with Type
        /// Quality and Value 5. The group node itself carries Type NotBid with no Value, the same
        /// Type the unbidding leaf sends.
        /// </summary>
        private MyTreeViewItem quality
        {
            get
            {
                // The nested Items = { ... } form is a collection initializer, not an assignment.
                // C# calls Add on the Items collection that already exists after construction, so
                // this relies on MyTreeViewItem creating a non-null Items collection; with a null
                // Items it would throw NullReferenceException.
                return new MyTreeViewItem
                {
                    Header = "关键词质量度",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.NotBid,
                    },
                    ItemType = TreeItemType.Rule,
                    IsExpanded = true,
                    Items =
                    {
                        new MyTreeViewItem
                        {
                            // Leaves are written out one by one in ascending score order, and the
                            // tree shows them top to bottom in that order. Adding or dropping a
                            // score means adding or removing a whole leaf block, since nothing
                            // here is generated in a loop.
                            Header = "1分",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.Quality,
                                Value = 1
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "2分",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.Quality,
                                Value = 2
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "3分",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.Quality,
                                Value = 3
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "4分",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.Quality,
                                Value = 4
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "5分",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.Quality,
                                Value = 5
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "6分",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.Quality,
                                Value = 6
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "7分",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.Quality,
                                Value = 7
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "8分",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.Quality,
                                Value = 8
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "9分",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.Quality,
                                Value = 9
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "10分",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.Quality,
                                Value = 10
                            },
                            ItemType = TreeItemType.Normal
                        }
                    }
                };
            }
        }
        #endregion 关键词质量度

        #region 匹配模式
        /// <summary>
        /// Match-type group with five leaves, one per BaiduEnum.MatchType member listed. Each leaf
        /// sends Type MatchType with the member cast to int as its Value, so the filter depends on
        /// the enum's numeric values, not on its names. Renumbering the enum changes the Value each
        /// leaf sends.
        /// </summary>
        private MyTreeViewItem match
        {
            get
            {
                return new MyTreeViewItem
                {
                    Header = "关键词匹配模式",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.NotBid,
                    },
                    ItemType = TreeItemType.Rule,
                    IsExpanded = true,
                    Items =
                    {
                        new MyTreeViewItem
                        {
                            // The label is whatever EnumExtensions.GetAttachBinderData returns for
                            // the member. Header and Value come from the same member, so when a
                            // leaf is copied for a new member both must be changed together to
                            // stay paired.
                            Header = EnumExtensions.GetAttachBinderData(BaiduEnum.MatchType.Standard),
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.MatchType,
                                Value = (int)(BaiduEnum.MatchType.Standard)
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = EnumExtensions.GetAttachBinderData(BaiduEnum.MatchType.Exact),
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.MatchType,
                                Value = (int)(BaiduEnum.MatchType.Exact)
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = EnumExtensions.GetAttachBinderData(BaiduEnum.MatchType.Phrase),
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.MatchType,
                                Value = (int)(BaiduEnum.MatchType.Phrase)
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = EnumExtensions.GetAttachBinderData(BaiduEnum.MatchType.Broad),
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.MatchType,
                                Value = (int)(BaiduEnum.MatchType.Broad)
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = EnumExtensions.GetAttachBinderData(BaiduEnum.MatchType.PhraseOnly),
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.MatchType,
                                Value = (int)(BaiduEnum.MatchType.PhraseOnly)
                            },
                            ItemType = TreeItemType.Normal
                        },
                    }
                };
            }
        }
        #endregion 匹配模式

        #region bidding
        /// <summary>
        /// Single leaf with no children, for items that have no bid-adjustment rule. It sends Type
        /// NotBid with no Value and is created collapsed. It appears only in LoadingSetting, placed
        /// under the root just before the bidding group.
        /// </summary>
        private MyTreeViewItem unbidding
        {
            get
            {
                return new MyTreeViewItem
                {
                    Header = "未设置调价规则",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.NotBid,
                    },
                    ItemType = TreeItemType.Normal,
                    IsExpanded = false
                };
            }
        }

        /// <summary>
        /// Largest group, for items that do have a bid-adjustment rule. This node and its four Rule
        /// sub-groups all carry Type HaveBid with no Value; only the leaves below them carry a
        /// specific filter Type and Value. Sub-groups are added in the order start/pause, status,
        /// result detail, run mode, which is also their display order.
        /// </summary>
        private MyTreeViewItem bidding
        {
            get
            {
                // Unlike the other groups, this one is built step by step with Items.Add, so each
                // sub-group can be assembled in its own local before being attached. The result
                // has the same shape as the collection-initializer form used elsewhere.
                var data = new MyTreeViewItem
                {
                    Header = "已设置调价规则",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.HaveBid,
                    },
                    ItemType = TreeItemType.Rule,
                    IsExpanded = true,
                };

                #region timeRank
                // Start/pause sub-group with two leaves, one per EBiddingPause member. Each leaf
                // sends Type BiddingPause with the member cast to int as a single Value.
                var timeRank = new MyTreeViewItem
                {
                    Header = "调价启动/暂停",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.HaveBid,
                    },
                    ItemType = TreeItemType.Rule,
                    IsExpanded = true,
                };
                timeRank.Items.Add(new MyTreeViewItem
                {
                    Header = EnumExtensions.GetAttachBinderData(EBiddingPause.EffectiveTime),
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.BiddingPause,
                        Value = (int)(EBiddingPause.EffectiveTime),
                    },
                    ItemType = TreeItemType.Normal
                });
                timeRank.Items.Add(new MyTreeViewItem
                {
                    Header = EnumExtensions.GetAttachBinderData(EBiddingPause.EffectiveRank),
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.BiddingPause,
                        Value = (int)(EBiddingPause.EffectiveRank),
                    },
                    ItemType = TreeItemType.Normal
                });
                // Attached only after both of its leaves are in place, so the sub-group is
                // complete before it joins the tree.
                data.Items.Add(timeRank);
                #endregion timeRank

                #region status
                var status = new MyTreeViewItem
                {
                    Header = "调价状态",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.HaveBid,
                    },
                    ItemType = TreeItemType.Rule,
                    IsExpanded = true
                };
                // Status leaves send an object[] instead of a single int, so one leaf can stand
                // for several status codes. The Start leaf's array holds just one code.
                status.Items.Add(new MyTreeViewItem
                {
                    Header = EnumExtensions.GetAttachBinderData(EBiddingStatus.Start),
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.BiddingStatus,
                        Value = new object[] { (int)EBiddingStatus.Start }
                    },
                    ItemType = TreeItemType.Normal
                });
                status.Items.Add(new MyTreeViewItem
                {
                    Header = EnumExtensions.GetAttachBinderData(EBiddingStatus.End),
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.BiddingStatus,
                        Value = new object[] { (int)EBiddingStatus.End }
                    },
                    ItemType = TreeItemType.Normal
                });
                // This leaf takes its label from AdladPause alone, but its array holds three pause
                // codes: AdladPause, BaiduPause and ProgramPause. Choosing it therefore matches
                // any of the three. A new pause code only falls under this leaf if it is added to
                // this array.
                status.Items.Add(new MyTreeViewItem
                {
                    Header = EnumExtensions.GetAttachBinderData(EBiddingStatus.AdladPause),
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.BiddingStatus,
                        Value = new object[] { (int)EBiddingStatus.AdladPause,
                            (int)EBiddingStatus.BaiduPause ,
                            (int)EBiddingStatus.ProgramPause}
                    },
                    ItemType = TreeItemType.Normal
                });
                // The None status gets its own leaf, with a one-element array like Start and End,
                // so items in that state can also be picked.
                status.Items.Add(new MyTreeViewItem
                {
                    Header = EnumExtensions.GetAttachBinderData(EBiddingStatus.None),
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.BiddingStatus,
                        Value = new object[] { (int)EBiddingStatus.None }
                    },
                    ItemType = TreeItemType.Normal
                });
                data.Items.Add(status);
                #endregion status

                #region inf
                // BidAdInf is read once here and its new subtree becomes the third child of this
                // group. LoadingAnalyzes reads the same property again and gets a separate copy,
                // so the settings tree and the analysis tree never share a detail node.
                var inf = BidAdInf;
                data.Items.Add(inf);
                #endregion inf

                #region way
                // Run-mode sub-group. Its leaves are listed as single-run search, loop search,
                // single-run mobile and loop mobile, but their Values are 1, 0, 2 and 3. Display
                // position and Value therefore differ: the first leaf sends BiddingWay with Value
                // 1, not 0.
                var way = new MyTreeViewItem
                {
                    Header = "运行方式",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.HaveBid,
                    },
                    ItemType = TreeItemType.Rule,
                    IsExpanded = true,
                };
                way.Items.Add(new MyTreeViewItem
                {
                    Header = "搜索单次运行",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.BiddingWay,
                        Value = 1
                    },
                    ItemType = TreeItemType.Normal
                });
                // Value 0 comes second in display order. When the leaves are reordered, each Value
                // must move together with its header, because only Type and Value go into the
                // MSearch.
                way.Items.Add(new MyTreeViewItem
                {
                    Header = "搜索循环运行",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.BiddingWay,
                        Value = 0
                    },
                    ItemType = TreeItemType.Normal
                });
                way.Items.Add(new MyTreeViewItem
                {
                    Header = "移动单次运行",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.BiddingWay,
                        Value = 2
                    },
                    ItemType = TreeItemType.Normal
                });
                way.Items.Add(new MyTreeViewItem
                {
                    Header = "移动循环运行",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.BiddingWay,
                        Value = 3
                    },
                    ItemType = TreeItemType.Normal
                });
                data.Items.Add(way);
                #endregion way

                // Returned with its four sub-groups attached in order: start/pause, status,
                // detail, run mode.
                return data;
            }
        }
        #endregion bidding

        #region analyze
        /// <summary>
        /// Rank-change group with three leaves that send Type RankOrder and Value 1, 0 or -1,
        /// matched to the up, unchanged and down headers. The group node itself carries Type NotBid
        /// with no Value.
        /// </summary>
        private MyTreeViewItem BidAnsyRankOrder
        {
            get
            {
                return new MyTreeViewItem
                {
                    Header = "排名变化",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.NotBid,
                    },
                    ItemType = TreeItemType.Rule,
                    IsExpanded = true,
                    Items =
                    {
                        new MyTreeViewItem
                        {
                            // Leaf order follows the Values from high to low: 1, then 0, then -1.
                            Header = "上调",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.RankOrder,
                                Value = 1
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "不变",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.RankOrder,
                                Value = 0
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "下调",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.RankOrder,
                                Value = -1
                            },
                            ItemType = TreeItemType.Normal
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Price-change group, built with the same shape and Values as the rank-change group but
        /// with Type PriceOrder. Its group node also carries Type NotBid.
        /// </summary>
        private MyTreeViewItem BidAnsyPriceOrder
        {
            get
            {
                return new MyTreeViewItem
                {
                    Header = "价格变化",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.NotBid,
                    },
                    ItemType = TreeItemType.Rule,
                    IsExpanded = true,
                    Items =
                    {
                        new MyTreeViewItem
                        {
                            Header = "上调",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.PriceOrder,
                                Value = 1
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "不变",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.PriceOrder,
                                Value = 0
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "下调",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.PriceOrder,
                                Value = -1
                            },
                            ItemType = TreeItemType.Normal
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Device group with two leaves. Value 0 sits under the computer header and Value 1 under
        /// the mobile header, and both leaves send Type BiddingDevice.
        /// </summary>
        private MyTreeViewItem BidAnsyDevice
        {
            get
            {
                return new MyTreeViewItem
                {
                    Header = "调价设备",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.NotBid,
                    },
                    ItemType = TreeItemType.Rule,
                    IsExpanded = true,
                    Items =
                    {
                        new MyTreeViewItem
                        {
                            Header = "计算机",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.BiddingDevice,
                                Value = 0
                            },
                            ItemType = TreeItemType.Normal
                        },
                        new MyTreeViewItem
                        {
                            Header = "移动",
                            QuickSearch = new MSearch
                            {
                                Type = EQuickSearch.BiddingDevice,
                                Value = 1
                            },
                            ItemType = TreeItemType.Normal
                        }

                    }
                };
            }
        }

        /// <summary>
        /// Bid-result detail group with ten leaves. Each leaf sends Type BiddingCompleteStatus and
        /// an object[] of EBiddingCompleteStatus codes, so one label covers several outcome codes.
        /// Both bidding and LoadingAnalyzes read this property, and every read builds a new
        /// subtree.
        /// </summary>
        private MyTreeViewItem BidAdInf
        {
            get
            {
                return new MyTreeViewItem
                {
                    Header = "调价详情",
                    QuickSearch = new MSearch
                    {
                        Type = EQuickSearch.HaveBid,
                    },
                    ItemType = TreeItemType.Rule,
                    IsExpanded = true,
                    Items =
                        {
                            new MyTreeViewItem
                            {
                                // Each array lists the codes its leaf matches. A code left out of
                                // every array has no leaf here, and a code placed in two arrays
                                // would be matched by both leaves. For example, the success leaf
                                // covers four codes: Success, PriceSuccess, NoChangeSuccess and
                                // RankSuccess.
                                Header = "成功",
                                QuickSearch = new MSearch
                                {
                                    Type = EQuickSearch.BiddingCompleteStatus,
                                    Value = new object[] { (int)(EBiddingCompleteStatus.Success),//2
                                    (int)(EBiddingCompleteStatus.PriceSuccess),//603
                                    (int)(EBiddingCompleteStatus.NoChangeSuccess),//601
                                    (int)(EBiddingCompleteStatus.RankSuccess)}//602
                                },
                                ItemType = TreeItemType.Normal
                            },
                            new MyTreeViewItem
                            {
                                Header = "已被删除",
                                QuickSearch = new MSearch
                                {
                                    Type = EQuickSearch.BiddingCompleteStatus,
                                    Value = new object[] { (int)EBiddingCompleteStatus.FailDeleteAD,//226
                                        (int)EBiddingCompleteStatus.FailPromotionDeletedReason,//403
                                        (int)EBiddingCompleteStatus.FailUnitDeleted,//448
                                        (int)EBiddingCompleteStatus.FailAdGroupDeletedReason}//333
                                },
                                ItemType = TreeItemType.Normal
                            },
                            new MyTreeViewItem
                            {
                                Header = "超过最大价格",
                                QuickSearch = new MSearch
                                {
                                    Type = EQuickSearch.BiddingCompleteStatus,
                                    Value = new object[] { (int)EBiddingCompleteStatus.FailIllegalBidPrice,//13
                                        (int)EBiddingCompleteStatus.FailMaxPriceNotEqualRank,//131
                                        (int)EBiddingCompleteStatus.FailMaxPriceRank1,//133
                                        (int)EBiddingCompleteStatus.FailMaxPriceRank4,//132
                                        (int)EBiddingCompleteStatus.FailExceedBidModifierRatio}//501
                                },
                                ItemType = TreeItemType.Normal
                            },
                            new MyTreeViewItem
                            {
                                Header = "暂停推广",
                                QuickSearch = new MSearch
                                {
                                    Type = EQuickSearch.BiddingCompleteStatus,
                                    Value = new object[] { (int)EBiddingCompleteStatus.FailPromotion,//442
                                        (int)EBiddingCompleteStatus.FailPausedPlan,//332
                                        (int)EBiddingCompleteStatus.FailSolutionPause,//223
                                        (int)EBiddingCompleteStatus.FailSolutionArchive}//222
                                },
                                ItemType = TreeItemType.Normal
                            },
                            new MyTreeViewItem
                            {
                                Header = "预算不足",
                                QuickSearch = new MSearch
                                {
                                    Type = EQuickSearch.BiddingCompleteStatus,
                                    Value = new object[] { (int)EBiddingCompleteStatus.FailInsufficientBudget,//224
                                        (int)EBiddingCompleteStatus.FailInSufficientPlanBalance}//225
                                },
                                ItemType = TreeItemType.Normal
                            },
                            new MyTreeViewItem
                            {
                                Header = "百度无响应",
                                QuickSearch = new MSearch
                                {
                                    Type = EQuickSearch.BiddingCompleteStatus,
                                    Value = new object[] { (int)EBiddingCompleteStatus.FaiTimeout,//200
                                        (int)EBiddingCompleteStatus.FaiSocketError,//300
                                        (int)EBiddingCompleteStatus.FaiOtherHttpError}//400
                                },
                                ItemType = TreeItemType.Normal
                            },
                            new MyTreeViewItem
                            {
                                Header = "百度返回错误",
                                QuickSearch = new MSearch
                                {
                                    Type = EQuickSearch.BiddingCompleteStatus,
                                    Value = new object[] { (int)EBiddingCompleteStatus.FaiBaiduTimeout,//201
                                        (int)EBiddingCompleteStatus.FailSocketError,//301
                                        (int)EBiddingCompleteStatus.FaiBaiduOtherHttpError}//401
                                },
                                ItemType = TreeItemType.Normal
                            },
                            new MyTreeViewItem
                            {
                                Header = "关键词状态失败",
                                QuickSearch = new MSearch
                                {
                                    Type = EQuickSearch.BiddingCompleteStatus,
                                    Value = new object[] { (int)EBiddingCompleteStatus.FailInvalidKeywordStatus,//444
                                        (int)EBiddingCompleteStatus.FailVeryLowQualityScore,//500
                                        (int)EBiddingCompleteStatus.FailKeywordReachMaxBid,//446
                                        (int)EBiddingCompleteStatus.FailLowQualityScoreKeyword,//502
                                        (int)EBiddingCompleteStatus.FaiBrandKeywordRankLessTwo}//503
                                },
                                ItemType = TreeItemType.Normal
                            },
                            new MyTreeViewItem
                            {
                                Header = "关键词异常",
                                QuickSearch = new MSearch
                                {
                                    Type = EQuickSearch.BiddingCompleteStatus,
                                    Value = new object[] { (int)EBiddingCompleteStatus.KeywordNull,//701
                                        (int)EBiddingCompleteStatus.IncorrectPriceFormat,//702
                                        (int)EBiddingCompleteStatus.KeywordNotFound}//703
                                },
                                ItemType = TreeItemType.Normal
                            },
                            new MyTreeViewItem
                            {
                                Header = "其它错误",
                                QuickSearch = new MSearch
                                {
                                    Type = EQuickSearch.BiddingCompleteStatus,
                                    Value = new object[] { (int)EBiddingCompleteStatus.Fail,//5
                                        (int)EBiddingCompleteStatus.FailSomeFieldsEmpty,//8
                                        (int)EBiddingCompleteStatus.GetRankException,//9
                                        (int)EBiddingCompleteStatus.FailWebRequestBaiduException,//507
                                        (int)EBiddingCompleteStatus.FailSubmitPlexBiddingResultToServer,//449
                                        (int)EBiddingCompleteStatus.FailCatchException,//4
                                        (int)EBiddingCompleteStatus.FaiChineseRank,//11
                                        (int)EBiddingCompleteStatus.FailMachineSpringFestivalRank1}//3
                                },
                                ItemType = TreeItemType.Normal
                            }
                        }
                };

            }
        }
        #endregion analyze

        /// <summary>
        /// Fills tree with the settings view: the root, then unbidding, bidding, quality and match,
        /// in that order. Since TreeView is a WPF control, this must run on the thread that owns
        /// tree, and a null tree throws NullReferenceException at the first line.
        /// </summary>
        public void LoadingSetting(TreeView tree)
           {
               // Clearing first makes a repeated call replace the tree instead of adding a second
               // root next to the old one.
               tree.Items.Clear();
               // The root is read once into a local because every read of aLL builds a new object.
               // Adding children through a second read would put them on a root that is not in the
               // tree.
               var ALL = aLL;
               // The root goes into the tree before its children are added. Either order gives the
               // same result, because the children are added to the same object held in the local.
               tree.Items.Add(ALL);
               // Groups appear under the root in the order they are added here, so this line order
               // is the display order.
               ALL.Items.Add(unbidding);
               ALL.Items.Add(bidding);
               ALL.Items.Add(quality);
               ALL.Items.Add(match);
           }

           /// <summary>
           /// Fills tree with the task view: the same root with only the quality and match groups,
           /// and none of the bid-rule groups. It clears the tree and keeps the root in a local for
           /// the same reasons as LoadingSetting.
           /// </summary>
           public void LoadingTasks(TreeView tree)
           {
               tree.Items.Clear();
               // One read of aLL, kept in a local so the children below land on the root that was
               // added to the tree.
               var ALL = aLL;
               tree.Items.Add(ALL);
               // The quality and match subtrees are new objects, separate from any built by an
               // earlier LoadingSetting call.
               ALL.Items.Add(quality);
               ALL.Items.Add(match);
           }

           /// <summary>
           /// Fills tree with the analysis view: root, then rank change, price change, device and
           /// result detail. It follows the same clear-then-add sequence as the other two Loading
           /// methods, with the root held in a local.
           /// </summary>
           public void LoadingAnalyzes(TreeView tree)
           {
               tree.Items.Clear();
               // A single read of aLL, so all four groups below are added to the root that is
               // actually in the tree.
               var ALL = aLL;
               tree.Items.Add(ALL);
               // The three change-and-device groups exist only in this view; neither of the other
               // Loading methods adds them.
               ALL.Items.Add(BidAnsyRankOrder);
               ALL.Items.Add(BidAnsyPriceOrder);
               ALL.Items.Add(BidAnsyDevice);
               // The result-detail group is added here directly under the root. In the settings
               // view the same group sits one level deeper, inside bidding.
               ALL.Items.Add(BidAdInf);
           }
    }
}
