/*
 * Builds the data behind the search-template screens: the tree of saved search templates, the list
 * of bid-status options with their status codes, the search fields with their filter control
 * types, and the comparison operators each field allows. LoadingSetting reads the saved templates
 * and turns each one into a child node that carries its template object. GetBidStatusDescSource
 * gives each status option an Id equal to its position in the list. ConvertBidComplateStatusWheres
 * depends on those positional Ids: a saved condition stores Ids, and the method maps them back to
 * status codes to rebuild column filters. GetCreateFilterSignModelMethod and GetFilterEnum map
 * each search field to its allowed operators and its control type.
 */
using log4net;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.UserControls.Filter;
using Pro.BidQH360.DBFactory.Model.BidData;
using Pro.BidQH360.Model;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.Bidding.Enum;
using Pro.Common;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pro.BidSqlite;
using ECompleteStatus = Pro.Bidding.Enum.BidEnum.ECompleteStatus;
using FilterItem = MelriRio.Filter.FilterItem;

namespace Pro.BidQH360.Client.BidKeyword.Search
{
    /// <summary>
    /// Holds no state; the instance methods build tree nodes, and the static methods return new
    /// lists on every call, so callers may change what they receive.
    /// </summary>
    public class SearchTemplateManager
    {
        /// <summary>
        /// 创始初始化树
        /// </summary>
        /// <returns></returns>
        private TreeViewItemEx CreateNewTreeViewItemEx()
        {
            // Each call makes a new root node that starts expanded and unselected, so one tree
            // load never shares nodes with another.
            TreeViewItemEx treeviewitem = new TreeViewItemEx();
            treeviewitem.Header = "搜索模板";
            treeviewitem.ItemType = TreeItemType.SearchAdvanceGroup;
            treeviewitem.IsExpanded = true;
            treeviewitem.IsSelected = false;
            return treeviewitem;
        }

        /// <summary>
        /// 加载搜索模板
        /// </summary>
        /// <param name="advid"></param>
        /// <returns></returns>
        public TreeViewItemEx LoadingSetting(string advid,out TreeViewItemEx itemex)
        {
            itemex = null;
            // The root is created before the templates are read, so the caller always gets a group
            // node, even one with no children.
            var treeviewitem = CreateNewTreeViewItemEx();
            var vos = BidKeywordHelper. GetSearchTemplates();
            // With no saved templates the root goes back empty and itemex stays null, which
            // callers can use to tell that nothing was selected.
            if (vos == null || vos.Count <= 0)
                return treeviewitem;
            foreach (var adv in vos)
            {
                var item = CreateNewChildTreeViewItem(adv);
                treeviewitem.Items.Add(item);
                // Each node whose template UUID equals advid is marked selected, and itemex is set
                // to it. If several templates share that UUID, itemex ends up as the last of them;
                // if none match, it stays null.
                if (adv.UUID == advid)
                {
                    item.IsSelected = true;
                    itemex = item;
                }
            }
            return treeviewitem;
        }

        /// <summary>
        /// 获取招标状态下拉数据源
        /// </summary>
        /// <param name="defaultItems"></param>
        /// <returns></returns>
        public static ObservableCollection<FilterItem> GetBidStatusDescSource(List<FilterItem> defaultItems)
        {
            // Every Id is read from source.Count before the Add, so Ids run 0, 1, 2… in insertion
            // order. Saved check states and stored status conditions refer to these positions, so
            // inserting, removing or reordering an entry shifts every later Id and changes what
            // old saved data points to.
            var source = new ObservableCollection<FilterItem>();
            // An entry's Text comes either from the attached data of the ECompleteStatus value or
            // from a literal string. Value is always an object[] of boxed ints, which
            // ConvertBidComplateStatusWheres unboxes.
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)2).GetAttachBinderData(), Value = new object[] { 2 } });
            source.Add(new FilterItem { Id = source.Count, Text = "获取中公告", Value = new object[] { 4 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)225).GetAttachBinderData(), Value = new object[] { 225 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)402).GetAttachBinderData(), Value = new object[] { 402 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)304).GetAttachBinderData(), Value = new object[] { 304 } });
            source.Add(new FilterItem { Id = source.Count, Text = "竞争性谈判公告", Value = new object[] { 11 } });
            source.Add(new FilterItem { Id = source.Count, Text = "询价公告", Value = new object[] { 8 } });
            source.Add(new FilterItem { Id = source.Count, Text = "竞标公告", Value = new object[] { 10 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)222).GetAttachBinderData(), Value = new object[] { 222 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)302).GetAttachBinderData(), Value = new object[] { 302 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)403).GetAttachBinderData(), Value = new object[] { 403 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)220).GetAttachBinderData(), Value = new object[] { 220 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)203).GetAttachBinderData(), Value = new object[] { 203 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)300).GetAttachBinderData(), Value = new object[] { 300 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)400).GetAttachBinderData(), Value = new object[] { 400 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)404).GetAttachBinderData(), Value = new object[] { 404 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)406).GetAttachBinderData(), Value = new object[] { 406 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)405).GetAttachBinderData(), Value = new object[] { 405 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)408).GetAttachBinderData(), Value = new object[] { 408 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)407).GetAttachBinderData(), Value = new object[] { 407 } });
            source.Add(new FilterItem { Id = source.Count, Text = "在建项目延期公告", Value = new object[] { 411 } });
            source.Add(new FilterItem { Id = source.Count, Text = "在建项目终止公告", Value = new object[] { 412 } });
            source.Add(new FilterItem { Id = source.Count, Text = "单一来源采购公告", Value = new object[] { 9 } });
            source.Add(new FilterItem { Id = source.Count, Text = "直接采购公告(定向议标)", Value = new object[] { 406 } });
            source.Add(new FilterItem { Id = source.Count, Text = "达到公开招标范围公告(1)", Value = new object[] { 16 } });
            source.Add(new FilterItem { Id = source.Count, Text = "达到公开招标范围公告(2)", Value = new object[] { 202 } });
            source.Add(new FilterItem { Id = source.Count, Text = "达到公开招标范围公告(3)", Value = new object[] { 205 } });
            source.Add(new FilterItem { Id = source.Count, Text = "由非国有资金安排的项目", Value = new object[] { 25 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)13).GetAttachBinderData(), Value = new object[] { 13 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)15).GetAttachBinderData(), Value = new object[] { 15 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)16).GetAttachBinderData(), Value = new object[] { 16 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)19).GetAttachBinderData(), Value = new object[] { 19 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)12).GetAttachBinderData(), Value = new object[] { 12 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)17).GetAttachBinderData(), Value = new object[] { 17 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)27).GetAttachBinderData(), Value = new object[] { 27 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)3).GetAttachBinderData(), Value = new object[] { 3 } });
            // This entry is the only one with two codes. Its position is 36 (counted from the
            // first Add at position 0), so Id 36 expands to the codes 5 and 6 and produces an
            // In/NotIn where rather than a single-value one.
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)5).GetAttachBinderData(), Value = new object[] { 5, 6 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)7).GetAttachBinderData(), Value = new object[] { 7 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)14).GetAttachBinderData(), Value = new object[] { 14 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)18).GetAttachBinderData(), Value = new object[] { 18 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)23).GetAttachBinderData(), Value = new object[] { 23 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)24).GetAttachBinderData(), Value = new object[] { 24 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)26).GetAttachBinderData(), Value = new object[] { 26 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)28).GetAttachBinderData(), Value = new object[] { 28 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)29).GetAttachBinderData(), Value = new object[] { 29 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)200).GetAttachBinderData(), Value = new object[] { 200 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)206).GetAttachBinderData(), Value = new object[] { 206 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)207).GetAttachBinderData(), Value = new object[] { 207 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)221).GetAttachBinderData(), Value = new object[] { 221 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)223).GetAttachBinderData(), Value = new object[] { 223 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)227).GetAttachBinderData(), Value = new object[] { 227 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)301).GetAttachBinderData(), Value = new object[] { 301 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)303).GetAttachBinderData(), Value = new object[] { 303 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)401).GetAttachBinderData(), Value = new object[] { 401 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)409).GetAttachBinderData(), Value = new object[] { 409 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)410).GetAttachBinderData(), Value = new object[] { 410 } });
            source.Add(new FilterItem { Id = source.Count, Text = ((ECompleteStatus)413).GetAttachBinderData(), Value = new object[] { 413 } });
            //恢复用户自定义选择
            if (defaultItems != null)
            {
                foreach (var source_item in source)
                {
                    // Items are matched on Id alone, which means matched by position. If
                    // defaultItems holds the same Id more than once, the last one wins. Saved
                    // items whose Id is past the end of the list are ignored.
                    foreach (var def_item in defaultItems)
                    {
                        if (def_item.Id == source_item.Id)
                            source_item.Check = def_item.Check;
                    }
                }
            }
            return source;
        }
        /// <summary>
        /// 将招标状态转换为条件，用于回显勾选的招标状态
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public static List<SqlWhere> ConvertBidComplateStatusWheres(MSearchTemplateCondition condition)
        {
            try
            {
                //获取初始化的招标状态数据
                var source = GetBidStatusDescSource(new List<FilterItem>());
                var valueids = new List<long>();
                //获取条件中的招标状态
                var wheres = condition.DeserializeCondition() as List<SqlWhere>;
                if (wheres != null)
                {
                    // Only the child wheres of the first top-level where are read. Their Values
                    // are treated as option Ids, not as status codes.
                    if(wheres.Count > 0 && wheres[0].Wheres != null)
                    {
                        foreach (var childwhere in wheres[0].Wheres)
                        {
                            // Unboxing with (long) works only for a Value boxed as long. Any other
                            // boxed type throws here, and the catch below turns that into an empty
                            // result.
                            if (childwhere.Value != null)
                                valueids.Add((long)childwhere.Value);
                        }
                    }
                }
                // The output follows the order of the source list, not the order of the stored
                // Ids. A duplicated Id in valueids gives a duplicated where.
                var newsqlwheres = new List<SqlWhere>();
                foreach (var item in source)
                {
                    // The connection is set again for each option. NotExist joins the rebuilt
                    // wheres with Or; every other sign leaves Connection as None.
                    ConnectionSign connection = ConnectionSign.None;
                    if (condition.SearchSign == SearchSign.NotExist) connection = ConnectionSign.Or;
                    foreach (var id in valueids)
                    {
                        if (item.Id == id)
                        {
                            var valueint = new List<int>();
                            // Every source item was built with an object[] of ints, so this cast
                            // and the (int) unboxing below hold for everything
                            // GetBidStatusDescSource produces.
                            var objs = item.Value as object[];
                            foreach (var obj in objs)
                                valueint.Add((int)obj);
                            var newsqlwhere = new SqlWhere();
                            // Every rebuilt where targets the CompleteStatus column, whatever
                            // option it came from.
                            newsqlwhere.ColumnName = EBidKeywordRules.CompleteStatus.ToString();
                            // A one-code option keeps the caller's sign and an int Value. For
                            // example, Id 0 with sign Equal becomes CompleteStatus Equal 2.
                            if (valueint.Count == 1)
                            {
                                newsqlwhere.Connection = connection;
                                newsqlwhere.Search = condition.SearchSign;
                                newsqlwhere.Value = valueint[0];
                            }
                            else
                            {
                                newsqlwhere.Connection = connection;
                                // A multi-code option needs a set operator: Equal becomes In and
                                // every other sign becomes NotIn. For example, Id 36 with Equal
                                // becomes CompleteStatus In [5, 6], and with NotExist it becomes
                                // NotIn [5, 6] with an Or connection.
                                if (condition.SearchSign == SearchSign.Equal)
                                    newsqlwhere.Search = SearchSign.In;
                                else
                                    newsqlwhere.Search = SearchSign.NotIn;
                                newsqlwhere.Value = valueint.ToArray();
                            }
                            newsqlwheres.Add(newsqlwhere);
                        }
                    }
                }
                // An empty result means that no stored Id matched an option, or that the condition
                // had no usable wheres.
                return newsqlwheres;
            }
            catch(Exception e) 
            {
                // Every failure, including a null condition, is logged and then handled as "no
                // status filter" rather than passed up to the caller.
                BidQH360ClientLog.BidKeyword.Print.Error($"[ConvertBidComplateStatusWheres]", e);
                return new List<SqlWhere>();
            }
        }
        /// <summary>
        /// 创建新类目
        /// </summary>
        /// <param name="adv"></param>
        /// <returns></returns>
        private TreeViewItemEx CreateNewChildTreeViewItem(MSearchTemplate adv)
        {
            // The node starts collapsed and unselected. LoadingSetting sets the selection after
            // the node is built.
            TreeViewItemEx tviex = new TreeViewItemEx();

            tviex.Header = adv.TemplateName;
            tviex.ItemType = TreeItemType.SearchAdvanceValue;
            tviex.IsExpanded = false;
            tviex.IsSelected = false;
            // Storing the template object itself in QuickSearch lets whatever handles the node
            // reach the full template without looking it up again.
            tviex.QuickSearch = new MSearch { Type = EQuickSearch.SearchTemplate, Value = adv };
            return tviex;
        }

        /// <summary>
        /// 创建新模板的搜索类型数据结构集合
        /// </summary>
        /// <returns></returns>
        public static List<SearchTypeModel> CreateNewSearchTypeModels()
        {
            // Entries are grouped by control type: enum pickers, then numeric or time ranges, then
            // free text, then one region filter. BidStatusDesc is not in this list, so a new
            // template does not start with a status field.
            var items = new List<SearchTypeModel>
            {
                new SearchTypeModel{SearchType=ESearchType.BOEName,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.BOEClassName,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.BOEPublishTypeId,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.BidType,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.BuildPlaceName,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.BiddingAreaDisplayName,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.BOEFrom,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.AcceptUnit,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.AcceptOfficePhone,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.AcceptUser,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.PurchaseUnit,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.KnowType,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.WinMethodName,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.BidFeeChargeTypeName,FilterType=FilterEnum.EnumFilter},
                new SearchTypeModel{SearchType=ESearchType.BidCategory,FilterType=FilterEnum.EnumFilter},

                new SearchTypeModel{SearchType=ESearchType.WinSupplierCountEnum,FilterType=FilterEnum.DigitFilter},
                new SearchTypeModel{SearchType=ESearchType.LimitTimePeriod,FilterType=FilterEnum.DigitFilter},
                new SearchTypeModel{SearchType=ESearchType.PubTimePeriod,FilterType=FilterEnum.DigitFilter},
                new SearchTypeModel{SearchType=ESearchType.CommitTimePeriod,FilterType=FilterEnum.DigitFilter},
                new SearchTypeModel{SearchType=ESearchType.Price,FilterType=FilterEnum.DigitFilter},
                new SearchTypeModel{SearchType=ESearchType.RatePrice,FilterType=FilterEnum.DigitFilter},
                new SearchTypeModel{SearchType=ESearchType.InviteTenderPrice,FilterType=FilterEnum.DigitFilter},
                new SearchTypeModel{SearchType=ESearchType.ExpertCount,FilterType=FilterEnum.DigitFilter},
                new SearchTypeModel{SearchType=ESearchType.Deadline,FilterType=FilterEnum.DigitFilter},

                new SearchTypeModel{SearchType=ESearchType.BidAgencyName,FilterType=FilterEnum.TextFilter},
                new SearchTypeModel{SearchType=ESearchType.OwnerName,FilterType=FilterEnum.TextFilter},
                new SearchTypeModel{SearchType=ESearchType.BiddingArea,FilterType=FilterEnum.TextFilter},
                new SearchTypeModel{SearchType=ESearchType.Buyers,FilterType=FilterEnum.TextFilter},
                new SearchTypeModel{SearchType=ESearchType.BiddingMode,FilterType=FilterEnum.TextFilter},
                new SearchTypeModel{SearchType=ESearchType.KnowMethod,FilterType=FilterEnum.TextFilter},
                new SearchTypeModel{SearchType=ESearchType.PurType,FilterType=FilterEnum.TextFilter},
                new SearchTypeModel{SearchType=ESearchType.Suppliers,FilterType=FilterEnum.TextFilter},
                new SearchTypeModel{SearchType=ESearchType.WinSuppliers,FilterType=FilterEnum.TextFilter},
                new SearchTypeModel{SearchType=ESearchType.Relaters,FilterType=FilterEnum.TextFilter},

                new SearchTypeModel{ SearchType = ESearchType.PurCompareMethod,FilterType=FilterEnum.RegionFilter},
            };
            return items;
        }
        /// <summary>
        /// The methods below each return a new operator list. GetCreateFilterSignModelMethod picks
        /// one of them, so a field's operator set is changed by changing its case there.
        /// </summary>
        private static List<FilterSignModel> LoadEqualFilterSign()
        {
            return new List<FilterSignModel>
            {
                new FilterSignModel{FilterSign=FilterSign.Equal},
                new FilterSignModel{FilterSign=FilterSign.UnEqual}
            };
        }
        /// <summary>
        /// Equality and the four range comparisons, used for numeric and time-period fields.
        /// </summary>
        private static List<FilterSignModel> LoadEqualAndComplexFilterSign()
        {
            return new List<FilterSignModel>
            {
                 new FilterSignModel{FilterSign=FilterSign.Equal},
                new FilterSignModel{FilterSign=FilterSign.UnEqual},
                new FilterSignModel{FilterSign=FilterSign.Greater},
                new FilterSignModel{FilterSign=FilterSign.GreaterEqual},
                 new FilterSignModel{FilterSign=FilterSign.Lesser},
                new FilterSignModel{FilterSign=FilterSign.LesserEqual}
            };
        }
        /// <summary>
        /// Range comparisons only, with no equality; only Deadline uses this set.
        /// </summary>
        private static List<FilterSignModel> LoadGreaterLesserFilterSign()
        {
            return new List<FilterSignModel>
            {
                 new FilterSignModel{FilterSign=FilterSign.Greater},
                new FilterSignModel{FilterSign=FilterSign.GreaterEqual},
                 new FilterSignModel{FilterSign=FilterSign.Lesser},
                new FilterSignModel{FilterSign=FilterSign.LesserEqual}
            };
        }
        /// <summary>
        /// Equality plus Like/NotLike, used for the free-text fields.
        /// </summary>
        private static List<FilterSignModel> LoadLikeFilterSign()
        {
            return new List<FilterSignModel>
            {
                new FilterSignModel{FilterSign=FilterSign.Equal},
                new FilterSignModel{FilterSign=FilterSign.UnEqual},
                new FilterSignModel{FilterSign=FilterSign.Like},
                new FilterSignModel{FilterSign=FilterSign.NotLike}
            };
        }
        /// <summary>
        /// 获取模板搜索可用搜索方式集合
        /// </summary>
        /// <param name="stype"></param>
        /// <returns></returns>
        public static List<FilterSignModel> GetCreateFilterSignModelMethod(ESearchType stype)
        {
            // Each group of cases shares one operator set. A field missing from every case gets an
            // empty list rather than null, so the UI shows no operators but does not fail.
            switch (stype)
            {
                case ESearchType.BOEName:
                case ESearchType.BOEClassName:
                case ESearchType.BOEPublishTypeId:
                case ESearchType.BidType:
                case ESearchType.BOEFrom:
                case ESearchType.AcceptUnit:
                case ESearchType.BiddingAreaDisplayName:
                case ESearchType.BuildPlaceName:
                case ESearchType.AcceptOfficePhone:
                case ESearchType.AcceptUser:
                case ESearchType.PurchaseUnit:
                case ESearchType.KnowType:
                case ESearchType.WinMethodName:
                case ESearchType.BidFeeChargeTypeName:
                case ESearchType.BidCategory:
                case ESearchType.PurCompareMethod:
                    return LoadEqualFilterSign();
                case ESearchType.LimitTimePeriod:
                case ESearchType.CommitTimePeriod:
                case ESearchType.WinSupplierCountEnum:
                case ESearchType.PubTimePeriod:
                case ESearchType.Price:
                case ESearchType.RatePrice:
                case ESearchType.InviteTenderPrice:
                case ESearchType.ExpertCount:
                    return LoadEqualAndComplexFilterSign();
                // Deadline shares DigitFilter with the range fields in GetFilterEnum but takes no
                // equality operators, so it is kept apart from the group above.
                case ESearchType.Deadline:
                    return LoadGreaterLesserFilterSign();
                case ESearchType.BidAgencyName:
                case ESearchType.BiddingArea:
                case ESearchType.OwnerName:
                case ESearchType.Buyers:
                case ESearchType.BiddingMode:
                case ESearchType.KnowMethod:
                case ESearchType.PurType:
                case ESearchType.Suppliers:
                case ESearchType.WinSuppliers:
                case ESearchType.Relaters:
                    return LoadLikeFilterSign();
                // The bid-status field takes the same six operators as the numeric fields.
                case ESearchType.BidStatusDesc :
                    return LoadEqualAndComplexFilterSign();
                default: return new List<FilterSignModel>();
            }
        }
        //获取筛选控件类型
        public static FilterEnum GetFilterEnum(ESearchType searchtype)
        {
            // The case groups here match the operator groups above, except that Deadline joins the
            // digit group. When a new ESearchType is added, both switches need a case for it.
            switch (searchtype)
            {
                case ESearchType.BOEName:
                case ESearchType.BOEClassName:
                case ESearchType.BOEPublishTypeId:
                case ESearchType.BidType:
                case ESearchType.BOEFrom:
                case ESearchType.AcceptUnit:
                case ESearchType.BiddingAreaDisplayName:
                case ESearchType.BuildPlaceName:
                case ESearchType.AcceptOfficePhone:
                case ESearchType.AcceptUser:
                case ESearchType.PurchaseUnit:
                case ESearchType.KnowType:
                case ESearchType.WinMethodName:
                case ESearchType.BidFeeChargeTypeName:
                case ESearchType.BidCategory:
                case ESearchType.PurCompareMethod:
                    return FilterEnum.EnumFilter;
                case ESearchType.LimitTimePeriod:
                case ESearchType.CommitTimePeriod:
                case ESearchType.WinSupplierCountEnum:
                case ESearchType.PubTimePeriod:
                case ESearchType.Price:
                case ESearchType.RatePrice:
                case ESearchType.InviteTenderPrice:
                case ESearchType.ExpertCount:
                case ESearchType.Deadline:
                    return FilterEnum.DigitFilter;
                case ESearchType.BidAgencyName:
                case ESearchType.BiddingArea:
                case ESearchType.OwnerName:
                case ESearchType.Buyers:
                case ESearchType.BiddingMode:
                case ESearchType.KnowMethod:
                case ESearchType.PurType:
                case ESearchType.Suppliers:
                case ESearchType.WinSuppliers:
                case ESearchType.Relaters:
                    return FilterEnum.TextFilter;
                case ESearchType.BidStatusDesc:
                    return FilterEnum.DateFilter;
                // Unknown search types fall back to a text filter, so a field that was never added
                // here still gets a usable control.
                default:
                    return FilterEnum.TextFilter;
            }
        }
    }
}
