/*
 * Supplies the data behind an advanced keyword search panel: a tree of saved filter templates, a
 * fixed list of bid completion status options, and the filter kind and comparison signs each
 * search type allows. LoadingSetting puts a group root above one leaf node per saved template and
 * reports the node whose template UUID matches the requested one. GetBidStatusDescSource numbers
 * its status options by their position in the list. ConvertBidComplateStatusWheres rebuilds that
 * list and matches stored numbers against those positions to build SqlWhere clauses on the
 * CompleteStatus column, so the order of options is the shared key between a saved template and
 * the query it produces. CreateNewSearchTypeModels, GetFilterEnum and
 * GetCreateFilterSignModelMethod each classify ESearchType values through their own separate
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.UserControls.Filter;
using Pro.BidShenma.DBFactory.Model;
using Pro.BidShenma.DBFactory.Model.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using ECompleteStatus = Pro.Bidding.Enum.BidEnum.ECompleteStatus;
using Pro.Common;
using FilterSign = MelriRio.Filter.FilterSign;
using FilterItem = MelriRio.Filter.FilterItem;

namespace Pro.BidShenma.Client.BidKeyword.Search
{
    /// <summary>
    /// Holds no fields, so each call builds fresh objects; only the tree-building methods are
    /// instance methods, and all the lookups are static.
    /// </summary>
    public class SearchTemplateManager
    {
        /// <summary>
        /// Builds the top group node that LoadingSetting hangs template nodes under; it starts
        /// expanded so the templates show at once, and unselected so only a matching template node
        /// can be the selection.
        /// </summary>
        private TreeViewItemEx RootSearchTemplates()
        {
            var item = new TreeViewItemEx();
            item.Header = "筛选模板";
            item.ItemType = TreeItemType.SearchAdvanceGroup;
            item.IsExpanded = true;
            item.IsSelected = false;
            return item;
        }

        /// <summary>
        /// Returns the root node, always non-null, with one child per stored template. The out
        /// parameter receives the child whose template UUID equals advid, or null when none
        /// matches. If several templates share that UUID, each of them is marked selected but
        /// itemex ends up as the last one in list order.
        /// </summary>
        public TreeViewItemEx LoadingSetting(string advid, out TreeViewItemEx itemex)
        {
            // An out parameter must be assigned on every path, including the early return for an
            // empty list below.
            itemex = null;
            TreeViewItemEx treeViewItemRoot = RootSearchTemplates();
            var list = BidKeywordHelper.GetSearchTemplatesByUserId();
            // With no templates the caller still gets a usable root, with no children and itemex
            // left null.
            if (list == null || list.Count <= 0)
                return treeViewItemRoot;

            foreach (var dItem in list)
            {
                // Each template becomes a leaf node that carries the template object itself, so
                // the caller can get the template back from the node.
                var node = SearchTemplateTreeViewItem(dItem);
                treeViewItemRoot.Items.Add(node);
                // Plain string equality on the UUID, so a null advid only matches a template whose
                // UUID is also null.
                if (dItem.UUID == advid)
                {
                    node.IsSelected = true;
                    itemex = node;
                }
            }
            return treeViewItemRoot;
        }

        /// <summary>
        /// Builds the full ordered list of completion status filter options, 61 in all. Each Id is
        /// taken from retval.Count() just before its Add, so Ids run 0, 1, 2 and so on in the order
        /// written: Success is 0, Deleted is 1, PauseAssist is 2. Inserting, removing or reordering
        /// an entry shifts every later Id. Saved template conditions that store these Ids would
        /// then point at different statuses. Each Value is an object[] of boxed int status codes.
        /// Most labels come from GetAttachBinderData; a few are literal text with the numeric code
        /// added in brackets.
        /// </summary>
        public static ObservableCollection<FilterItem> GetBidStatusDescSource(List<FilterItem> defaultItems)
        {
            var retval = new ObservableCollection<FilterItem>();
            // Reading Count() before the new item is added gives zero-based Ids: the list is empty
            // here, so this option's Id is 0.
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.Success),
                Value = new object[] { (int)ECompleteStatus.Success }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = "已删除",
                Value = new object[] { (int)ECompleteStatus.Deleted }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.PauseAssist),
                Value = new object[] { (int)ECompleteStatus.PauseAssist }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.AuditSuccess),
                Value = new object[] { (int)ECompleteStatus.AuditSuccess }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.AuditFailed),
                Value = new object[] { (int)ECompleteStatus.AuditFailed }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = $"审核中({(int)ECompleteStatus.UnderReview})",
                Value = new object[] { (int)ECompleteStatus.UnderReview }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = $"投放中({(int)ECompleteStatus.EKV})",
                Value = new object[] { (int)ECompleteStatus.EKV }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = $"已投放({(int)ECompleteStatus.Online})",
                Value = new object[] { (int)ECompleteStatus.Online }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.PendingDelete),
                Value = new object[] { (int)ECompleteStatus.PendingDelete }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.Add),
                Value = new object[] { (int)ECompleteStatus.Add }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.PendingPause),
                Value = new object[] { (int)ECompleteStatus.PendingPause }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.PendingCopy),
                Value = new object[] { (int)ECompleteStatus.PendingCopy }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.PendingEKV),
                Value = new object[] { (int)ECompleteStatus.PendingEKV }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.PendingSynchronous),
                Value = new object[] { (int)ECompleteStatus.PendingSynchronous }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.PendingUpdate),
                Value = new object[] { (int)ECompleteStatus.PendingUpdate }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.IncreaseFailed),
                Value = new object[] { (int)ECompleteStatus.IncreaseFailed }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.AddFailed),
                Value = new object[] { (int)ECompleteStatus.AddFailed }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.DeleteFailed),
                Value = new object[] { (int)ECompleteStatus.DeleteFailed }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.GetQueueFailed),
                Value = new object[] { (int)ECompleteStatus.GetQueueFailed }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.Upping),
                Value = new object[] { (int)ECompleteStatus.Upping }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.Downing),
                Value = new object[] { (int)ECompleteStatus.Downing }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.Pausing),
                Value = new object[] { (int)ECompleteStatus.Pausing }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.Deleting),
                Value = new object[] { (int)ECompleteStatus.Deleting }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = $"正在添加({(int)ECompleteStatus.Adding})",
                Value = new object[] { (int)ECompleteStatus.Adding }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = $"未开始调价({(int)ECompleteStatus.AdjustNot})",
                Value = new object[] { (int)ECompleteStatus.AdjustNot }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = $"出价中({(int)ECompleteStatus.Bidding})",
                Value = new object[] { (int)ECompleteStatus.Bidding }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = $"待加价({(int)ECompleteStatus.PendingUp})",
                Value = new object[] { (int)ECompleteStatus.PendingUp }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = $"待降价({(int)ECompleteStatus.PendingDown})",
                Value = new object[] { (int)ECompleteStatus.PendingDown }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = $"达到最低({(int)ECompleteStatus.MinUnreached})",
                Value = new object[] { (int)ECompleteStatus.MinUnreached }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = $"超过最高({(int)ECompleteStatus.MaxExceed})",
                Value = new object[] { (int)ECompleteStatus.MaxExceed }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = $"触发告警({(int)ECompleteStatus.Warning})",
                Value = new object[] { (int)ECompleteStatus.Warning }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = $"加价成功({(int)ECompleteStatus.Up})",
                Value = new object[] { (int)ECompleteStatus.Up }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.Down),
                Value = new object[] { (int)ECompleteStatus.Down }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.OnPutting),
                Value = new object[] { (int)ECompleteStatus.OnPutting }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.GetQueueSuccess),
                Value = new object[] { (int)ECompleteStatus.GetQueueSuccess }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.GetQueue),
                Value = new object[] { (int)ECompleteStatus.GetQueue }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.WaitAdjust),
                Value = new object[] { (int)ECompleteStatus.WaitAdjust }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.WaitRetrying),
                Value = new object[] { (int)ECompleteStatus.WaitRetrying }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.AdjustNumIsZero),
                Value = new object[] { (int)ECompleteStatus.AdjustNumIsZero }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.AdjustSuccess),
                Value = new object[] { (int)ECompleteStatus.AdjustSuccess }
            });
            // This is the only option that carries two codes, so one checkbox covers both failure
            // kinds. Its Id is 40. ConvertBidComplateStatusWheres turns it into an array value
            // with an OrIn or OrNotIn sign instead of a single value.
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.AdjustBidFailed),
                Value = new object[] { (int)ECompleteStatus.AdjustBidFailed, (int)ECompleteStatus.AdjustPriceFailed }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.StatusGetSuccess),
                Value = new object[] { (int)ECompleteStatus.StatusGetSuccess }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.StatusGetFailed),
                Value = new object[] { (int)ECompleteStatus.StatusGetFailed }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.AlarmSuccess),
                Value = new object[] { (int)ECompleteStatus.AlarmSuccess }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.AlarmFailed),
                Value = new object[] { (int)ECompleteStatus.AlarmFailed }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.Dialing),
                Value = new object[] { (int)ECompleteStatus.Dialing }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.DialEnd),
                Value = new object[] { (int)ECompleteStatus.DialEnd }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.DialFailed),
                Value = new object[] { (int)ECompleteStatus.DialFailed }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.DialTargetNumIsZero),
                Value = new object[] { (int)ECompleteStatus.DialTargetNumIsZero }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.QueueDialEnd),
                Value = new object[] { (int)ECompleteStatus.QueueDialEnd }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.QueueDialFailed),
                Value = new object[] { (int)ECompleteStatus.QueueDialFailed }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.NotExistDialForTargetRanking),
                Value = new object[] { (int)ECompleteStatus.NotExistDialForTargetRanking }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.NotExistTargetRank),
                Value = new object[] { (int)ECompleteStatus.NotExistTargetRank }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.NeedCopy),
                Value = new object[] { (int)ECompleteStatus.NeedCopy }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.DuplicateKeywordPlan),
                Value = new object[] { (int)ECompleteStatus.DuplicateKeywordPlan }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.Analyzing),
                Value = new object[] { (int)ECompleteStatus.Analyzing }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.AnalyzeComplete),
                Value = new object[] { (int)ECompleteStatus.AnalyzeComplete }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.AnalyzeFail),
                Value = new object[] { (int)ECompleteStatus.AnalyzeFail }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.PlanCrawlingAlone),
                Value = new object[] { (int)ECompleteStatus.PlanCrawlingAlone }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.CrawlingAlone),
                Value = new object[] { (int)ECompleteStatus.CrawlingAlone }
            });
            retval.Add(new FilterItem()
            {
                Id = retval.Count(),
                Text = EnumExtensions.GetAttachBinderData(ECompleteStatus.CrawlingOver),
                Value = new object[] { (int)ECompleteStatus.CrawlingOver }
            });
            // Copies the Check state from the caller's items onto the options with the same Id;
            // options with no match keep the Check they were built with. If defaultItems holds the
            // same Id twice, the later entry wins because the inner loop does not stop at the
            // first match. A null list skips the copy entirely.
            if (defaultItems != null)
            {
                foreach (var item in retval)
                {
                    foreach (var filterItem in defaultItems)
                    {
                        if (filterItem.Id == item.Id)
                            item.Check = filterItem.Check;
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Turns a saved completion status condition into SqlWhere clauses. The stored values are
        /// read as option Ids, that is, as positions in GetBidStatusDescSource, and each matching
        /// option yields one clause on the CompleteStatus column. The clauses come out in option
        /// order, not in stored order: stored Ids [2, 0] give the Success clause first and then
        /// PauseAssist. If a stored Id appears twice, its clause is emitted twice. Ids with no
        /// matching option are dropped. Any exception is logged and an empty list is returned.
        /// </summary>
        public static List<SqlWhere> ConvertBidComplateStatusWheres(MSearchTemplateCondition condition)
        {
            try
            {
                // An empty default list means no Check state is copied; only the Ids and Values of
                // the options are used here.
                var totalList = GetBidStatusDescSource(new List<FilterItem>());
                var wheresStatus = new List<long>();

                // The as cast gives null when the deserialized object is not a List<SqlWhere>, and
                // then no status is selected and the result is empty.
                var conditionMaster = condition.DeserializeCondition() as List<SqlWhere>;
                if (conditionMaster != null)
                {
                    // Only the first SqlWhere's nested Wheres are read; any further top-level
                    // entries are ignored.
                    if (conditionMaster.Count > 0 && conditionMaster[0].Wheres != null)
                    {
                        // The (long) cast unboxes, so each stored value must be a boxed long. A
                        // boxed int would throw InvalidCastException, and the catch below would
                        // then return an empty list.
                        foreach (var conItem in conditionMaster[0].Wheres)
                            if (conItem.Value != null)
                                wheresStatus.Add((long)conItem.Value);
                    }
                }

                var retWheres = new List<SqlWhere>();
                foreach (var filterItem in totalList)
                {
                    // The connection is None for every sign except NotIn, where it is And, and it
                    // applies to each clause this option produces.
                    var conn = ConnectionSign.None;
                    if (condition.SearchSign == SearchSign.NotIn)
                        conn = ConnectionSign.And;

                    foreach (var wIndex in wheresStatus)
                    {
                        if (filterItem.Id == wIndex)
                        {
                            var convertFinal = new List<int>();
                            // The option Values were built as boxed ints, so the (int) unboxing
                            // below matches their type.
                            var converts = filterItem.Value as object[];
                            foreach (var c in converts)
                                convertFinal.Add((int)c);
                            var item = new SqlWhere();
                            // The column name is the enum member's name as text, so renaming that
                            // member changes the column these clauses target.
                            item.ColumnName = EBidKeywordRules.CompleteStatus.ToString();
                            // A single code keeps the template's own sign and a scalar value. For
                            // example, stored Id 2 with In gives CompleteStatus, sign In, value
                            // PauseAssist's code, connection None.
                            if (convertFinal.Count == 1)
                            {
                                item.Connection = conn;
                                item.Search = condition.SearchSign;
                                item.Value = convertFinal[0];
                            }
                            else
                            {
                                item.Connection = conn;
                                // Several codes need an array value, so In becomes OrIn and every
                                // other sign becomes OrNotIn. For example, stored Id 40 with NotIn
                                // gives connection And, sign OrNotIn, value {AdjustBidFailed,
                                // AdjustPriceFailed}.
                                if (condition.SearchSign == SearchSign.In)
                                    item.Search = SearchSign.OrIn;
                                else
                                    item.Search = SearchSign.OrNotIn;
                                item.Value = convertFinal.ToArray();
                            }
                            retWheres.Add(item);
                        }
                    }
                }

                return retWheres;
            }
            catch (Exception e)
            {
                // A failure anywhere in the conversion, including deserialization, leaves the
                // caller with no status clauses rather than an exception.
                BidShenmaClientLog.BidKeyword.Print.Error("转换出价状态异常", e);
                return new List<SqlWhere>();
            }
        }

        /// <summary>
        /// Builds a collapsed, unselected leaf node titled with the template name. The template
        /// object itself goes in QuickSearch, with the type SearchTemplate, so code that handles
        /// the node can tell a template node apart and read the template back.
        /// </summary>
        private TreeViewItemEx SearchTemplateTreeViewItem(MSearchTemplate item)
        {
            var retval = new TreeViewItemEx();
            retval.Header = item.TemplateName;
            retval.ItemType = TreeItemType.SearchAdvanceValue;
            retval.IsExpanded = false;
            retval.IsSelected = false;
            
            retval.QuickSearch = new MSearch() {
                Type = EQuickSearch.SearchTemplate,
                Value = item
            };

            return retval;
        }

        /// <summary>
        /// Returns a new list on each call that pairs search types with a filter kind. The entries
        /// are grouped as enum types, number types, text types, and finally Plan with RegionFilter.
        /// MobileLinkAddress and DateTime are not listed here, although the two mapping methods
        /// below do handle them.
        /// </summary>
        public static List<SearchTypeModel> CreateNewSearchTypeModels()
        {
            var types = new List<SearchTypeModel>() {
                new SearchTypeModel() {
                    SearchType = ESearchType.GroupByType,
                    FilterType = FilterEnum.EnumFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.GroupByTypeSign,
                    FilterType = FilterEnum.EnumFilter
                },new SearchTypeModel() {
                    SearchType = ESearchType.ItemIDType,
                    FilterType = FilterEnum.EnumFilter
                },new SearchTypeModel() {
                    SearchType = ESearchType.PageType,
                    FilterType = FilterEnum.EnumFilter
                },new SearchTypeModel() {
                    SearchType = ESearchType.PositionStatus,
                    FilterType = FilterEnum.EnumFilter
                },new SearchTypeModel() {
                    SearchType = ESearchType.MatchScopeType,
                    FilterType = FilterEnum.EnumFilter
                },new SearchTypeModel() {
                    SearchType = ESearchType.MobileReplace,
                    FilterType = FilterEnum.EnumFilter
                },
                #region 枚举
                new SearchTypeModel() {
                    SearchType = ESearchType.IncreaseQuote,
                    FilterType = FilterEnum.EnumFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.Flow,
                    FilterType = FilterEnum.EnumFilter
                },
                 new SearchTypeModel() {
                    SearchType = ESearchType.AdjustmentOperation,
                    FilterType = FilterEnum.EnumFilter
                },new SearchTypeModel() {
                    SearchType = ESearchType.TargetLink,
                    FilterType = FilterEnum.EnumFilter
                },new SearchTypeModel() {
                    SearchType = ESearchType.TargetLinkType,
                    FilterType = FilterEnum.EnumFilter
                },new SearchTypeModel() {
                    SearchType = ESearchType.IncreasePriceRule,
                    FilterType = FilterEnum.EnumFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.RankPriceSwitch,
                    FilterType = FilterEnum.EnumFilter
                },
                #endregion
                #region 数字类型"
                new SearchTypeModel() {
                    SearchType = ESearchType.ThresholdKeyword,
                    FilterType = FilterEnum.DigitFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.QueueNum,
                    FilterType = FilterEnum.DigitFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.IncreaseStep,
                    FilterType = FilterEnum.DigitFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.DialVolumeTargetNum,
                    FilterType = FilterEnum.DigitFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.DialVolumeSpendMost,
                    FilterType = FilterEnum.DigitFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.PlanPrice,
                    FilterType = FilterEnum.DigitFilter
                },
                #endregion
                #region 文本"
                new SearchTypeModel() {
                    SearchType = ESearchType.SearchWord,
                    FilterType = FilterEnum.TextFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.CreativeIdea,
                    FilterType = FilterEnum.TextFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.CreativeTitle,
                    FilterType = FilterEnum.TextFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.LinkText,
                    FilterType = FilterEnum.TextFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.LinkAddress,
                    FilterType = FilterEnum.TextFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.IPAddressProvider,
                    FilterType = FilterEnum.TextFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.Region,
                    FilterType = FilterEnum.TextFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.RemarkInfo,
                    FilterType = FilterEnum.TextFilter
                },
                new SearchTypeModel() {
                    SearchType = ESearchType.ExtendInfo,
                    FilterType = FilterEnum.TextFilter
                },
                #endregion
                new SearchTypeModel() {
                    SearchType = ESearchType.Plan,
                    FilterType = FilterEnum.RegionFilter
                }
            };

            return types;
        }

        //等于 不等于
        private static List<FilterSignModel> CreateBEqual()
        {
            // Offers only equality and inequality; GetCreateFilterSignModelMethod uses it for
            // every enum-style search type and for Plan. A new list is built on each call, so a
            // caller can change the one it gets without affecting other callers.
            return new List<FilterSignModel>() {
                new FilterSignModel() {
                    FilterSign = FilterSign.Equal,
                },
                new FilterSignModel() {
                    FilterSign = FilterSign.UnEqual,
                }
            };
        }

        //等于 不等于 > >= < <=
        private static List<FilterSignModel> CreateBGreater()
        {
            // Gives the full set of six signs, equality plus the four range comparisons; it is
            // used for the count and amount search types and for DateTime.
            var types = new List<FilterSignModel>() {
                new FilterSignModel() {
                    FilterSign = FilterSign.Equal,
                },
                new FilterSignModel() {
                    FilterSign = FilterSign.UnEqual,
                },
                new FilterSignModel() {
                    FilterSign = FilterSign.Greater,
                },
                new FilterSignModel() {
                    FilterSign = FilterSign.GreaterEqual,
                },
                new FilterSignModel() {
                    FilterSign = FilterSign.Lesser,
                },
                new FilterSignModel() {
                    FilterSign = FilterSign.LesserEqual,
                }
            };

            return types;
        }

        //> >= < <=
        private static List<FilterSignModel> CreateBLesser()
        {
            // Gives only the four range comparisons, with no equality; only PlanPrice maps here.
            var types = new List<FilterSignModel>() {
                new FilterSignModel() {
                    FilterSign = FilterSign.Greater,
                },
                new FilterSignModel() {
                    FilterSign = FilterSign.GreaterEqual,
                },
                new FilterSignModel() {
                    FilterSign = FilterSign.Lesser,
                },
                new FilterSignModel() {
                    FilterSign = FilterSign.LesserEqual,
                }
            };

            return types;
        }

        //等于 不等于 模糊 不模糊
        private static List<FilterSignModel> CreateBLike()
        {
            // Gives equality plus Like and NotLike for matching parts of text; every text search
            // type maps here.
            var types = new List<FilterSignModel>() {
                new FilterSignModel() {
                    FilterSign = FilterSign.Equal,
                },
                new FilterSignModel() {
                    FilterSign = FilterSign.UnEqual,
                },
                new FilterSignModel() {
                    FilterSign = FilterSign.Like,
                },
                new FilterSignModel() {
                    FilterSign = FilterSign.NotLike,
                }
            };

            return types;
        }

        /// <summary>
        /// Picks the comparison signs a search type may use, and builds a new list on each call.
        /// For example, PlanPrice gets four range signs, QueueNum and DateTime get six, and
        /// SearchWord gets four text signs. NONE and any type not listed here get an empty list,
        /// which leaves no sign to choose.
        /// </summary>
        public static List<FilterSignModel> GetCreateFilterSignModelMethod(ESearchType stype)
        {
            switch (stype)
            {
                case ESearchType.GroupByType:
                case ESearchType.GroupByTypeSign:
                case ESearchType.ItemIDType:
                case ESearchType.PageType:
                case ESearchType.PositionStatus:
                case ESearchType.MatchScopeType:
                case ESearchType.MobileReplace:

                case ESearchType.IncreaseQuote:
                case ESearchType.Flow:
                case ESearchType.AdjustmentOperation:
                case ESearchType.TargetLink:
                case ESearchType.TargetLinkType:
                case ESearchType.IncreasePriceRule:
                case ESearchType.RankPriceSwitch:
                case ESearchType.Plan:
                    return CreateBEqual();
                // Number fields that allow exact matching as well as ranges.
                case ESearchType.ThresholdKeyword:
                case ESearchType.QueueNum:
                case ESearchType.IncreaseStep:
                case ESearchType.DialVolumeTargetNum:
                case ESearchType.DialVolumeSpendMost:
                    return CreateBGreater();
                // PlanPrice is the only number type kept apart, so it offers range signs but no
                // equality.
                case ESearchType.PlanPrice:
                    return CreateBLesser();
                case ESearchType.SearchWord:
                case ESearchType.CreativeIdea:
                case ESearchType.CreativeTitle:
                case ESearchType.LinkText:
                case ESearchType.LinkAddress:
                // MobileLinkAddress is handled here even though CreateNewSearchTypeModels has no
                // entry for it.
                case ESearchType.MobileLinkAddress:
                case ESearchType.IPAddressProvider:
                case ESearchType.Region:
                case ESearchType.RemarkInfo:
                case ESearchType.ExtendInfo:

                    return CreateBLike();
                // Dates reuse the six-sign set, so they can be compared for equality as well as by
                // range.
                case ESearchType.DateTime:
                    return CreateBGreater();
                default:
                    return new List<FilterSignModel>();
            }
        }

        /// <summary>
        /// Says which filter control a search type uses. NONE is grouped with the enum types,
        /// DateTime is the only date type, and any type not listed falls through to TextFilter
        /// after the switch. For example, QueueNum gives DigitFilter and LinkText gives TextFilter.
        /// </summary>
        public static FilterEnum GetFilterEnum(ESearchType searchtype)
        {
            switch (searchtype)
            {
                case ESearchType.NONE:
                case ESearchType.GroupByType:
                case ESearchType.GroupByTypeSign:
                case ESearchType.ItemIDType:
                case ESearchType.PageType:
                case ESearchType.PositionStatus:
                case ESearchType.MatchScopeType:
                case ESearchType.MobileReplace:
                case ESearchType.IncreaseQuote:
                case ESearchType.Flow:
                case ESearchType.AdjustmentOperation:
                case ESearchType.TargetLink:
                case ESearchType.TargetLinkType:
                case ESearchType.IncreasePriceRule:
                case ESearchType.RankPriceSwitch:
                case ESearchType.Plan:
                    return FilterEnum.EnumFilter;
                case ESearchType.ThresholdKeyword:
                case ESearchType.QueueNum:
                case ESearchType.IncreaseStep:
                case ESearchType.DialVolumeTargetNum:
                case ESearchType.DialVolumeSpendMost:
                case ESearchType.PlanPrice:
                    return FilterEnum.DigitFilter;
                case ESearchType.SearchWord:
                case ESearchType.CreativeIdea:
                case ESearchType.CreativeTitle:
                case ESearchType.LinkText:
                case ESearchType.LinkAddress:
                case ESearchType.MobileLinkAddress:
                case ESearchType.IPAddressProvider:
                case ESearchType.Region:
                case ESearchType.RemarkInfo:
                case ESearchType.ExtendInfo:
                    return FilterEnum.TextFilter;
                case ESearchType.DateTime:
                    return FilterEnum.DateFilter;
            }
            // Reached only for types that no case covers, so a new ESearchType value is treated as
            // text until a case is added for it.
            return FilterEnum.TextFilter;
        }
    }
}
