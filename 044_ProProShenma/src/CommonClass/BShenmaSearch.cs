/*
 * Turns search choices made in the editor into trees of SqlWhere conditions for the data grids,
 * and builds the search tree nodes that offer those choices. GetSearchChildren creates two roots,
 * quick filters and saved templates, and their loader delegates return the child nodes; templates
 * are stored as JSON in a .dat file in the application base directory. A chosen node is packed by
 * GetTemplateSearchs into an MSearchs, and GetTemplateWheres maps its SearchType, for the grid's
 * current DataType, onto one private builder. Header searches go through GetHeaderWheres, which
 * does the same per-item translation with extra price handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pro.Model;
using Pro.Common.Attributes;
using Pro.Model.Common;
using Pro.Model.TreeModels;
using Pro.Model.Shenma;
using Pro.Model.Enum;
using Pro.Bll;
using System.Collections.ObjectModel;
using System.IO;
using Pro.Common;
using Pro.Model.Event;

namespace Pro.ProShenma.CommonClass
{
   /// <summary>
   /// All members here are static and the only shared state is the HeaderSearchSign list, so
   /// callers never need an instance. Every list-returning builder gives an empty list rather than
   /// null when the grid's data type does not apply, and callers can append the result without
   /// checking.
   /// </summary>
   public class BShenmaSearch
    {
       #region 初始化相基础数据
        /// <summary>
        /// 构造器左侧树的快速搜索和高级搜索
        /// </summary>
        /// <returns></returns>
       public static List<TreeBaseModel> GetSearchChildren(TreeBaseModel parent)
       {
           // Each root carries a distinct numeric code and a loader for its children: the
           // quick-filter root gets code 0 with GetBaseItems, and the template root gets code 4
           // with GetAdvanceItmes, which reads the template file each time it is invoked.
           SearchTreeModel parentbase = new SearchTreeModel(null, TreeItemType.BaseSearchFilter, "快速筛选", "", null, 0, GetBaseItems, null);
           SearchTreeModel parentad = new SearchTreeModel(null, TreeItemType.ADSearchTemplate, "高级搜索模板", "", null, 4, GetAdvanceItmes, null);
           // The returned order puts the quick-filter root before the template root; the parent
           // argument is not used, because both roots are created with a null parent.
           return new List<TreeBaseModel>() { parentbase, parentad };
       }
        /// <summary>
        /// 构造器左侧树的快速搜索子节点
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
       public static List<TreeBaseModel> GetBaseItems(TreeBaseModel parent)
       {
           // Labels are local unpublished material, duplicate keywords, duplicate ideas, material
           // with errors, ideas without wildcards, units with no keywords, units with no ideas,
           // plans with no material and units with no material. The first three nodes pass a
           // loader and so open into further children; the six detail nodes pass null as loader
           // and are leaves with codes 6 to 9, 19 and 20.
           return new List<TreeBaseModel>() 
           {
               new SearchTreeModel(parent, TreeItemType.BaseSearchPublish, "本地未发布的物料", "", null, 1, GetBasePublishValue,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchPublish, "重复关键词", "", null, 2, GetRepeatKeywordValue,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchPublish, "重复创意", "", null, 3, GetRepeatIdeaValue,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "有错误的物料", "", null, 6, null,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "不含通配符的创意", "", null, 7, null,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "关键词为空的推广单元", "", null, 8, null,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "创意为空的推广单元", "", null, 9, null,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "物料为空的推广计划", "", null, 19, null,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "物料为空的推广单元", "", null, 20, null,null)
               
           };
       }

        /// <summary>
        /// 构造器左侧树的高级搜索子节点
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
       public static List<TreeBaseModel> GetAdvanceItmes(TreeBaseModel parent)
       {
           // One leaf per saved template, in file order; an empty or missing template file gives
           // no children, and the parent node then simply shows nothing under it.
           List<TreeBaseModel> items = new List<TreeBaseModel>();
           // Always reads the Shenma template file, whatever the parent is.
           List<MAdSearch> templatelist = BShenmaSearch.ReadSearchTemplate(DBType.Shenma);
           foreach (var temp in templatelist )
           {
               // Every template becomes a detail leaf with code 5, its own Uuid and its
               // SearchsItems as item data; two templates with the same name stay separate nodes
               // because each keeps its Uuid.
               SearchTreeModel item = new SearchTreeModel(parent, TreeItemType.ADSearchDetail, temp.Name, temp.Uuid, temp.SearchsItems, 5, null, null);
               items.Add(item);
           }           

           return items;
       }

        /// <summary>
        /// 构造器左侧树的探索搜索子节点-重复关键词
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
       public static List<TreeBaseModel> GetRepeatKeywordValue(TreeBaseModel parent)
       {
           // Three duplicate-keyword scopes, codes 13 to 15: within the account, within a plan and
           // within a unit. They line up with the None, Plan and Group scopes that
           // GetTemplateWheres passes to GetRepeatKeywordSqlWheres.
           return new List<TreeBaseModel>() 
           {
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "账户内重复", "", null, 13, null,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "计划内重复", "", null, 14, null,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "推广单元内重复", "", null, 15, null,null),
              
           };
       }

        /// <summary>
        /// 构造器左侧树的探索搜索子节点-重复创意
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
       public static List<TreeBaseModel> GetRepeatIdeaValue(TreeBaseModel parent)
       {
           // Same three scopes for duplicate ideas, codes 16 to 18, matching the None, Plan and
           // Group scopes given to GetRepeatIdeaSqlWheres.
           return new List<TreeBaseModel>() 
           {
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "账户内重复", "", null, 16, null,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "计划内重复", "", null, 17, null,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "推广单元内重复", "", null, 18, null,null),
              
           };
       }

        /// <summary>
        /// 构造器左侧树的探索搜索子节点-本地未发布
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
       public static List<TreeBaseModel> GetBasePublishValue(TreeBaseModel parent)
       {
           // The unpublished-material node splits into added, modified and deleted, codes 10 to
           // 12; GetTemplateWheres answers the Add, Update and Delete searches with a single Tag
           // value each through GetTagSqlWheres.
           return new List<TreeBaseModel>() 
           {
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "新增", "", null, 10, null,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "修改", "", null, 11, null,null),
               new SearchTreeModel(parent,  TreeItemType.BaseSearchDetail, "删除", "", null, 12, null,null),

           };
       }

       #endregion
       

        #region 高级搜索模板
       /// <summary>
       /// Reads the whole template list from one file whose name is built from the DBType, using
       /// Encoding.Default just as WriteSearchTemplate does, so both sides agree on the text
       /// encoding.
       /// </summary>
       public static List<MAdSearch> ReadSearchTemplate(DBType Type)
       {
           List<MAdSearch> datainfo = new List<MAdSearch>();  
           // Example: DBType.Shenma gives Shenma_SearchTemplate.dat inside the application's base
           // directory, not the current working directory.
           string targetFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Type.ToString() + "_SearchTemplate.dat");
           // A missing file is not an error: the empty list created above is returned. Read or
           // JSON errors are not caught here and reach the caller.
           if (File.Exists(targetFilePath))
           {
               string s = File.ReadAllText(targetFilePath, System.Text.Encoding.Default);
               datainfo = MyJson.Deserialize<List<MAdSearch>>(s);
           }
           return datainfo;
       }

       /// <summary>
       /// Rewrites the entire file with the serialized list, so the caller must pass every template
       /// that should survive, not only the one that changed.
       /// </summary>
       public static bool WriteSearchTemplate(DBType Type, List<MAdSearch> datainfo)
       {           
           string s = MyJson.SerializeObject(datainfo);
           string targetFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Type.ToString() + "_SearchTemplate.dat");
           // File.WriteAllText throws on failure, so the true below is only reached after a
           // completed write; the method never reports false.
           File.WriteAllText(targetFilePath, s, System.Text.Encoding.Default);
           return true;
       }

       /// <summary>
       /// Produces a fresh ObservableCollection filled from the Shenma template file, in file
       /// order, so later changes to the file show up only after this is called again.
       /// </summary>
       public static ObservableCollection<MAdSearch> GetComboBoxSearchSource(DBType Type)
       {
           List<MAdSearch> templatelist = BShenmaSearch.ReadSearchTemplate(DBType.Shenma);
           ObservableCollection<MAdSearch> templateOC = new ObservableCollection<MAdSearch>();
           foreach (MAdSearch temp in templatelist)
           {
               templateOC.Add(temp);
           }
           return templateOC;
       }

       /// <summary>
       /// The search a node of the search tree stands for, as GetTemplateWheres reads it: the
       /// node's name, uuid, code (its SearchType) and, for a saved template, its items. No node
       /// gives null.
       /// </summary>
       public static MSearchs GetTemplateSearchs(TreeBaseModel node)
       {
           if (node == null)
           {
               return null;
           }
           return new MSearchs() { Name = node.Name, Uuid = node.Uuid, SearchType = node.SearchType, SearchItems = node.ItemData };
       }
       #endregion

       #region Where条件

        #region 模板查询
       /// <summary>
       /// 读取几种模板查询
       /// </summary>
       /// <param name="dataType"></param>
       /// <param name="filter"></param>
       /// <returns></returns>
       public static List<SqlWhere> GetTemplateWheres(Pro.Model.Enum.DataType dataType, FilterEventArgs filter)
       {
           // filter is read before any check, so it must not be null. Its TemplateSearchs decides
           // which builder runs, while PlanUuid and GroupUuid matter only to the duplicate
           // searches.
           List<SqlWhere> whereList = new List<SqlWhere>();
           MSearchs Searchs = filter.TemplateSearchs;
           // No data type, no search or a search code of None yields the empty list, so no
           // condition is added.
           if (dataType == DataType.None || Searchs == null || Searchs.SearchType == (int)SearchType.None)
           {
               return whereList;
           }

           // The stored int is cast straight to SearchType; a code with no case below falls to
           // default and also yields the empty list.
           SearchType tag = (SearchType)Searchs.SearchType;
           switch (tag)
           {
               // The duplicate-keyword parent node itself behaves like the account-wide scope,
               // comparing keywords across the whole table.
               case SearchType.BaseRepeatKeyword:
                   whereList.AddRange(GetRepeatKeywordSqlWheres(dataType, DataType.None,filter.PlanUuid,filter.GroupUuid));
                   break;
               // The duplicate-idea parent node likewise uses the account-wide scope.
               case SearchType.BaseRepeatIdea:
                   whereList.AddRange(GetRepeatIdeaSqlWheres(dataType, DataType.None, filter.PlanUuid, filter.GroupUuid));
                   break;
               // The unpublished parent takes every changed state at once (Tag In New, Update,
               // Delete), while Add, Update and Delete below each take a single state.
               case SearchType.BasePublish:
                   whereList.AddRange(GetPublishTagSqlWheres(dataType));
                   break;
               // A temporary search and a saved template are translated the same way, from the
               // item list the node carried.
               case SearchType.TempAdvance:
               case SearchType.Advance:
                   whereList.AddRange(GetAdSqlWheres(Searchs.SearchItems, dataType));
                   break;
               // The error, wildcard and empty-unit filters depend only on the data type; the plan
               // and group uuids of the filter are not used.
               case SearchType.Error:
                   whereList.AddRange(GetErrorSqlWheres(dataType));
                   break;
               case SearchType.NoWildcards:
                   whereList.AddRange(GetNoWildcardsSqlWheres(dataType));
                   break;
               case SearchType.EmptyKeyWordGroup:
                   whereList.AddRange(GetEmptyKeyWordGroupSqlWheres(dataType));
                   break;
               case SearchType.EmptyIdeaGroup:
                   whereList.AddRange(GetEmptyIdeaGroupSqlWheres(dataType));
                   break;
               // Each single-state search compares the grid's Tag column to one OnlineType value.
               case SearchType.Add:
                   whereList.AddRange(GetTagSqlWheres(dataType, ShenmaEnum.OnlineType.New));
                   break;
               case SearchType.Update:
                   whereList.AddRange(GetTagSqlWheres(dataType, ShenmaEnum.OnlineType.Update));
                   break;
               case SearchType.Delete:
                   whereList.AddRange(GetTagSqlWheres(dataType, ShenmaEnum.OnlineType.Delete));
                   break;
               // For the scoped duplicate searches the second argument is the grouping scope: None
               // compares across the table, Plan pairs RepeatTag with Planuuid and Group pairs it
               // with Groupuuid.
               case SearchType.RepeatKeywordInAccount:
                   whereList.AddRange(GetRepeatKeywordSqlWheres(dataType, DataType.None, filter.PlanUuid, filter.GroupUuid));
                   break;
               case SearchType.RepeatKeywordInPlan:
                   whereList.AddRange(GetRepeatKeywordSqlWheres(dataType, DataType.Plan, filter.PlanUuid, filter.GroupUuid));
                   break;
               case SearchType.RepeatKeywordInGroup:
                   whereList.AddRange(GetRepeatKeywordSqlWheres(dataType, DataType.Group, filter.PlanUuid, filter.GroupUuid));
                   break;
               case SearchType.RepeatIdeaInAccount:
                   whereList.AddRange(GetRepeatIdeaSqlWheres(dataType, DataType.None, filter.PlanUuid, filter.GroupUuid));
                   break;
               case SearchType.RepeatIdeaInPlan:
                   whereList.AddRange(GetRepeatIdeaSqlWheres(dataType, DataType.Plan, filter.PlanUuid, filter.GroupUuid));
                   break;
               case SearchType.RepeatIdeaInGroup:
                   whereList.AddRange(GetRepeatIdeaSqlWheres(dataType, DataType.Group, filter.PlanUuid, filter.GroupUuid));
                   break;
               // The empty-plan filter applies only on the plan grid; on any other grid it adds
               // nothing, even though GetEmptyPlanGroupSqlWheres also has a Group branch.
               case SearchType.EmptyPlan:
                   if (dataType == DataType.Plan)
                   {
                       whereList.AddRange(GetEmptyPlanGroupSqlWheres(dataType));
                   }
                   break;
               // The empty-unit filter applies only on the group grid; the plan grid gets no
               // condition from it.
               case SearchType.EmptyGroup:
                   if (dataType == DataType.Group)
                   {
                       whereList.AddRange(GetEmptyPlanGroupSqlWheres(dataType));
                   }
                   break;
               default:
                   break;
           }

           return whereList;
       }

       /// <summary>
       /// Concatenates the conditions of several header searches in list order. Each condition
       /// comes wrapped in an And bracket, so together they form one And chain; a null or empty
       /// list gives an empty result.
       /// </summary>
       public static List<SqlWhere> GetHeaderWheres(Pro.Model.Enum.DataType dataType, List<MSearchs> Searchs)
       {
           List<SqlWhere> whereList = new List<SqlWhere>();
           if (Searchs == null || Searchs.Count == 0)
           {
               return whereList;
           }

           foreach (var item in Searchs)
           {
               // A null from one search is skipped instead of ending the loop, so the remaining
               // searches still contribute.
               List<SqlWhere> itemwhereList = GetHeaderWheres(dataType, item);
               if (itemwhereList != null) 
               {
                   whereList.AddRange(itemwhereList);
               }
           }

           return whereList;
       }

       /// <summary>
       /// Only the search's item list is used; its name, uuid and SearchType play no part.
       /// DataType.None or a null search gives the empty list.
       /// </summary>
       public static List<SqlWhere> GetHeaderWheres(Pro.Model.Enum.DataType dataType, MSearchs Searchs)
       {
           List<SqlWhere> whereList = new List<SqlWhere>();
           if (dataType == DataType.None || Searchs == null)
           {
               return whereList;
           }

           // Resolves to the List<MSearchItem> overload in the quick-search region, so header
           // searches get the price-range handling but not the Budget handling of the template
           // path.
           whereList = GetHeaderWheres(Searchs.SearchItems, dataType);
           return whereList;
       }

       /// <summary>
       /// 高级搜索模板Sql
       /// </summary>
       /// <param name="MSearchItemList"></param>
       /// <param name="currentDataType"></param>
       /// <returns></returns>
       private static List<SqlWhere> GetAdSqlWheres(List<MSearchItem> MSearchItemList, Pro.Model.Enum.DataType currentDataType)
       {
           // One bracketed condition per item. Items that do not fit the grid or have no values
           // come back as null and are dropped, so the list may be shorter than the items, or
           // empty.
           List<SqlWhere> whereList = new List<SqlWhere>();
           if (MSearchItemList == null || MSearchItemList.Count == 0)
           {
               return whereList;
           }

           foreach (var item in MSearchItemList)
           {
               SqlWhere where = GetAdSqlWhere(item, currentDataType);
               if (where != null)
               {
                   whereList.Add(where);
               }
           }

           return whereList;
       }

       private static SqlWhere GetAdSqlWhere(MSearchItem MSearchItem, Pro.Model.Enum.DataType currentDataType)
       {
           // The switch below decides whether the item applies to the grid and which table
           // qualifier it gets. A column on the grid's own entity gets none, a plan column gets p
           // and a group column gets g; any other column type returns null. The plan grid accepts
           // only plan columns, and DataType.None returns null at once.
           string tableName = string.Empty;
           SqlWhere where;
           switch (currentDataType)
           {
               // Example: on the keyword grid, an item on the plan's Name column gets qualifier p,
               // while an idea column is rejected with null.
               case DataType.None:
                   return null;
               case DataType.Plan:
                   if (MSearchItem.ColumnType != SearchColumnType.Plan)
                   {
                       return null;
                   }
                   break;
               case DataType.Group:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.Group:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.KeyWord:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.KeyWord:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.Idea:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.Idea:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.Sublink:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.Sublink:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.Phone:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.Phone:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.APP:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.APP:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.AdvancedApp:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.AdvancedApp:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.AdvancedCss:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.AdvancedCss:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.AdvancedGolden:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.AdvancedGolden:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.AdvancedImgLink:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.AdvancedImgLink:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               // Data types with no case here skip the column check entirely, so every item passes
               // with an empty qualifier.
               default:
                   break;
           }

           where = new SqlWhere();
           where.Connection = ConnectionSign.And;
           // An item with no values gives no condition. ValueList itself is read without a null
           // check and must be set.
           if (MSearchItem.ValueList.Count == 0)
           {
               return null;
           }
           else if (MSearchItem.ValueList.Count > 1)
           {
               where.ColumnName = MSearchItem.ColumnName;
               where.TableName = tableName;
               where.Search = MSearchItem.Sign;
               // Several values turn an equality into a set test: Equal becomes In and NotEqual
               // becomes NotIn, while other signs are kept. Example: Name Equal [a, b] becomes
               // Name In (a, b). The values go in as entered, without trimming.
               switch (MSearchItem.Sign)
               {
                   case SearchSign.Equal:
                       where.Search = SearchSign.In;
                       break;
                   case SearchSign.NotEqual:
                       where.Search = SearchSign.NotIn;
                       break;
                   default:
                       break;
               }
               where.Value = MSearchItem.ValueList.ToArray();
               // Like and NotLike drop the array value and rebuild the node as a bracket of one
               // LIKE test per value.
               if (MSearchItem.Sign == SearchSign.Like || MSearchItem.Sign == SearchSign.NotLike )
               {
                   GetAdSqlStringLike(ref where, MSearchItem);
               }
               // The fifth description and its URL also get a SublinkDevice = 0 test beside their
               // own condition.
               if (MSearchItem.ColumnName == EIdea.Description5.ToString() || MSearchItem.ColumnName == EIdea.DescriptionUrl5.ToString() )
               {
                   GetAdSqlSublink5(ref where, MSearchItem);
               }
           }
           else
           {
               where.ColumnName = MSearchItem.ColumnName;
               where.TableName = tableName;
               where.Search = MSearchItem.Sign;
               // One value turns In back into Equal and NotIn into NotEqual, so the operator
               // matches a scalar value; this single value is trimmed.
               switch (MSearchItem.Sign)
               {
                   case SearchSign.In:
                       where.Search = SearchSign.Equal;
                       break;
                   case SearchSign.NotIn:
                       where.Search = SearchSign.NotEqual;
                       break;
                   default:
                       break;
               }
               //类型处理
               where.Value = MSearchItem.ValueList[0].Trim();
               if (MSearchItem.Sign == SearchSign.Like || MSearchItem.Sign == SearchSign.NotLike )
               {
                   GetAdSqlStringLike(ref where, MSearchItem);
               }
               // Budget is reshaped only in the single-value branch, after any Like handling.
               // GetAdSqlBudget reads ValueList[0] and the current account's budget.
               if (where.ColumnName == "Budget")
               {
                   GetAdSqlBudget(ref where, MSearchItem);
               }
               if (MSearchItem.ColumnName == EIdea.Description5.ToString() || MSearchItem.ColumnName == EIdea.DescriptionUrl5.ToString())
               {
                   GetAdSqlSublink5(ref where, MSearchItem);
               }
           }           

           // The built node is always wrapped in a fresh And bracket, so the parts of one item
           // stay grouped when several items are joined.
           return new SqlWhere() { Search = SearchSign.BracketLeft, Connection = ConnectionSign.And, Wheres = new List<SqlWhere>() { where } };
       }

       /// <summary>
       /// Turns the node into an And bracket with no column or value of its own and fills it with
       /// LIKE tests. Like makes each trimmed value into '%value%' with the tests joined by Or;
       /// NotLike uses NOT LIKE joined by And. Example: Like [red, blue] gives (col LIKE '%red%' OR
       /// col LIKE '%blue%').
       /// </summary>
       private static void GetAdSqlStringLike(ref SqlWhere where, MSearchItem MSearchItem)
       {
           where.Wheres = new List<SqlWhere>();
           where.ColumnName = "";
           where.Search = SearchSign.BracketLeft;
           where.Connection = ConnectionSign.And;
           where.Value = "";
           if (MSearchItem.Sign == SearchSign.Like)
           {
               // Above 500 values the Or tests are split between two nested Or brackets instead of
               // one flat list. Example: 600 values put values 1 to 499 in the first bracket and
               // values 500 to 600 in the second.
               if (MSearchItem.ValueList.Count > 500)
               {
                   SqlWhere whereInner1 = new SqlWhere();
                   whereInner1.Wheres = new List<SqlWhere>();
                   whereInner1.Search = SearchSign.BracketLeft;
                   whereInner1.Connection = ConnectionSign.Or;

                   SqlWhere whereInner2 = new SqlWhere();
                   whereInner2.Wheres = new List<SqlWhere>();
                   whereInner2.Search = SearchSign.BracketLeft;
                   whereInner2.Connection = ConnectionSign.Or;

                   int i = 0;
                   foreach (var item in MSearchItem.ValueList)
                   {
                       // i counts from 1, so the test below sends the first 499 values to the
                       // first bracket.
                       i++;
                       SqlWhere whereDetail = new SqlWhere();
                       whereDetail.Connection = ConnectionSign.Or;
                       whereDetail.ColumnName = MSearchItem.ColumnName;
                       whereDetail.Search = SearchSign.Like;
                       whereDetail.Value = "%" + item.Trim() + "%";
                       if (i < 500)
                       {
                           whereInner1.Search = SearchSign.BracketLeft;
                           whereInner1.Connection = ConnectionSign.Or;
                           whereInner1.Wheres.Add(whereDetail);
                       }
                       else
                       {
                           whereInner2.Search = SearchSign.BracketLeft;
                           whereInner2.Connection = ConnectionSign.Or;
                           whereInner2.Wheres.Add(whereDetail);
                       }
                   }

                   where.Wheres.Add(whereInner1);
                   where.Wheres.Add(whereInner2);
               }
               else
               {
                   foreach (var item in MSearchItem.ValueList)
                   {
                       SqlWhere whereDetail = new SqlWhere();
                       whereDetail.Connection = ConnectionSign.Or;
                       whereDetail.ColumnName = MSearchItem.ColumnName;
                       whereDetail.Search = SearchSign.Like;
                       whereDetail.Value = "%" + item.Trim() + "%";
                       where.Wheres.Add(whereDetail);
                   }
               }
           }

           
           // NotLike has the same layout with And throughout, so a row matches only when it
           // contains none of the values. These values are used without trimming.
           if (MSearchItem.Sign == SearchSign.NotLike)
           {
               // The same two-bracket split as for Like applies when there are more than 500
               // values.
               if (MSearchItem.ValueList.Count > 500)
               {
                   SqlWhere whereInner1 = new SqlWhere();
                   whereInner1.Wheres = new List<SqlWhere>();
                   whereInner1.Search = SearchSign.BracketLeft;
                   whereInner1.Connection = ConnectionSign.And;

                   SqlWhere whereInner2 = new SqlWhere();
                   whereInner2.Wheres = new List<SqlWhere>();
                   whereInner2.Search = SearchSign.BracketLeft;
                   whereInner2.Connection = ConnectionSign.And;

                   int i = 0;
                   foreach (var item in MSearchItem.ValueList)
                   {
                       i++;
                       SqlWhere whereDetail = new SqlWhere();
                       whereDetail.Connection = ConnectionSign.And;
                       whereDetail.ColumnName = MSearchItem.ColumnName;
                       whereDetail.Search = SearchSign.NotLike;
                       whereDetail.Value = "%" + item + "%";
                       if (i < 500)
                       {
                           whereInner1.Search = SearchSign.BracketLeft;
                           whereInner1.Connection = ConnectionSign.And;
                           whereInner1.Wheres.Add(whereDetail);
                       }
                       else
                       {
                           whereInner2.Search = SearchSign.BracketLeft;
                           whereInner2.Connection = ConnectionSign.And;
                           whereInner2.Wheres.Add(whereDetail);
                       }
                   }

                   where.Wheres.Add(whereInner1);
                   where.Wheres.Add(whereInner2);
               }
               else
               {
                   foreach (var item in MSearchItem.ValueList)
                   {
                       SqlWhere whereDetail = new SqlWhere();
                       whereDetail.Connection = ConnectionSign.And;
                       whereDetail.ColumnName = MSearchItem.ColumnName;
                       whereDetail.Search = SearchSign.NotLike;
                       whereDetail.Value = "%" + item + "%";
                       where.Wheres.Add(whereDetail);
                   }

               }
           }
       }

       private static void GetAdSqlBudget(ref SqlWhere where, MSearchItem MSearchItem)
       {
           // maxBudget is the current account's Budget capped at 10,000,000. CurrentAccount must
           // be an MAccount, or the cast throws. Example: an account budget of 3000 gives
           // maxBudget 3000.
           double maxBudget = Math.Min(10000000, ((MAccount)ShenmaGlobal.CurrentAccount).Budget);
           // The rewrite handles two kinds of zero. A stored Budget of 0 is ranked as if it
           // equalled maxBudget, and an entered value of 0 is itself read as maxBudget. Text that
           // cannot be parsed counts as 0.
           switch (MSearchItem.Sign)
           {
               case SearchSign.GreaterThan:
               case SearchSign.GreaterOrEqual:
                   double dvalue = 0;

                   if (!double.TryParse(MSearchItem.ValueList[0], out dvalue))
                   {
                       dvalue = 0;
                   }
                   // A lower bound above maxBudget keeps the plain test, so a stored 0 is
                   // excluded. Example: with maxBudget 3000, Budget > 5000 stays as it is.
                   if (dvalue > maxBudget)
                   {
                       where.ColumnName = MSearchItem.ColumnName;
                       where.Search = MSearchItem.Sign;
                       where.Value = dvalue;
                   }
                   else if (dvalue == 0)
                   {
                       // With an entered 0, GreaterThan becomes Budget > maxBudget, and
                       // GreaterOrEqual becomes (Budget > maxBudget OR Budget = 0), because a
                       // stored 0 counts as equal to maxBudget.
                       switch (MSearchItem.Sign)
                       {
                           case SearchSign.GreaterThan:
                               where.ColumnName = MSearchItem.ColumnName;
                               where.Search = MSearchItem.Sign;
                               where.Value = maxBudget;
                               break;
                           case SearchSign.GreaterOrEqual:
                               SqlWhere gReMax = new SqlWhere();
                               gReMax.Connection = ConnectionSign.Or;
                               gReMax.ColumnName = MSearchItem.ColumnName;
                               gReMax.Search = SearchSign.GreaterThan;
                               gReMax.Value = maxBudget;

                               SqlWhere gEqToZero = new SqlWhere();
                               gEqToZero.Connection = ConnectionSign.Or;
                               gEqToZero.ColumnName = MSearchItem.ColumnName;
                               gEqToZero.Search = SearchSign.Equal;
                               gEqToZero.Value = 0;

                               where.Search = SearchSign.BracketLeft;
                               where.Connection = ConnectionSign.And;
                               where.Wheres = new List<SqlWhere>(2) { gReMax, gEqToZero };
                               break;
                       }
                   }
                   else
                   {
                       // In the normal range a stored 0 satisfies the lower bound. Example: Budget
                       // >= 100 becomes (Budget >= 100 OR Budget = 0).
                       SqlWhere where1 = new SqlWhere();
                       where1.Connection = ConnectionSign.Or;
                       where1.ColumnName = MSearchItem.ColumnName;
                       where1.Search = MSearchItem.Sign;
                       where1.Value = MSearchItem.ValueList[0];

                       SqlWhere where2 = new SqlWhere();
                       where2.Connection = ConnectionSign.Or;
                       where2.ColumnName = MSearchItem.ColumnName;
                       where2.Search = SearchSign.Equal;
                       where2.Value = 0;

                       where.Search = SearchSign.BracketLeft;
                       where.Connection = ConnectionSign.And;
                       where.Wheres = new List<SqlWhere>(2) { where1, where2 };
                   }
                   break;
               case SearchSign.LessThan:
               case SearchSign.LessOrEqual:
                   double lvalue = 0;
                   if (!double.TryParse(MSearchItem.ValueList[0], out lvalue))
                   {
                       lvalue = 0;
                   }
                   // An upper bound above maxBudget also admits a stored 0. Example: with
                   // maxBudget 3000, Budget < 5000 becomes (Budget < 5000 OR Budget = 0).
                   if (lvalue > maxBudget)
                   {
                       SqlWhere where1 = new SqlWhere();
                       where1.Connection = ConnectionSign.Or;
                       where1.ColumnName = MSearchItem.ColumnName;
                       where1.Search = MSearchItem.Sign;
                       where1.Value = MSearchItem.ValueList[0];

                       SqlWhere where2 = new SqlWhere();
                       where2.Connection = ConnectionSign.Or;
                       where2.ColumnName = MSearchItem.ColumnName;
                       where2.Search = SearchSign.Equal;
                       where2.Value = 0;

                       where.Search = SearchSign.BracketLeft;
                       where.Connection = ConnectionSign.And;
                       where.Wheres = new List<SqlWhere>(2) { where1, where2 };
                   }
                   else if (lvalue == 0)
                   {
                       // With an entered 0, LessThan becomes (Budget < maxBudget AND Budget <> 0),
                       // and LessOrEqual becomes (Budget < maxBudget OR Budget = 0).
                       switch (MSearchItem.Sign)
                       {
                           case SearchSign.LessThan:
                               SqlWhere where1 = new SqlWhere();
                               where1.Connection = ConnectionSign.And;
                               where1.ColumnName = MSearchItem.ColumnName;
                               where1.Search = SearchSign.LessThan;
                               where1.Value = maxBudget;

                               SqlWhere where2 = new SqlWhere();
                               where2.Connection = ConnectionSign.And;
                               where2.ColumnName = MSearchItem.ColumnName;
                               where2.Search = SearchSign.NotEqual;
                               where2.Value = 0;

                               where.Search = SearchSign.BracketLeft;
                               where.Connection = ConnectionSign.And;
                               where.Wheres = new List<SqlWhere>(2) { where1, where2 };
                               break;
                           case SearchSign.LessOrEqual:
                               SqlWhere whereL1 = new SqlWhere();
                               whereL1.Connection = ConnectionSign.Or;
                               whereL1.ColumnName = MSearchItem.ColumnName;
                               whereL1.Search = SearchSign.LessThan;
                               whereL1.Value = maxBudget;

                               SqlWhere whereL2 = new SqlWhere();
                               whereL2.Connection = ConnectionSign.Or;
                               whereL2.ColumnName = MSearchItem.ColumnName;
                               whereL2.Search = SearchSign.Equal;
                               whereL2.Value = 0;

                               where.Search = SearchSign.BracketLeft;
                               where.Connection = ConnectionSign.And;
                               where.Wheres = new List<SqlWhere>(2) { whereL1, whereL2 };
                               break;
                       }

                   }
                   else
                   {
                       // In the normal range a stored 0 fails the upper bound. Example: Budget <
                       // 100 becomes (Budget < 100 AND Budget <> 0).
                       SqlWhere where1 = new SqlWhere();
                       where1.Connection = ConnectionSign.And;
                       where1.ColumnName = MSearchItem.ColumnName;
                       where1.Search = MSearchItem.Sign;
                       where1.Value = MSearchItem.ValueList[0];

                       SqlWhere where2 = new SqlWhere();
                       where2.Connection = ConnectionSign.And;
                       where2.ColumnName = MSearchItem.ColumnName;
                       where2.Search = SearchSign.NotEqual;
                       where2.Value = 0;

                       where.Search = SearchSign.BracketLeft;
                       where.Connection = ConnectionSign.And;
                       where.Wheres = new List<SqlWhere>(2) { where1, where2 };
                   }
                   break;
               // Other signs keep a single test. Input that is 0 or cannot be parsed becomes the
               // number 0; any other input stays as the entered string.
               default:
                   where.ColumnName = MSearchItem.ColumnName;
                   where.Search = MSearchItem.Sign;
                   //类型处理
                   double value = 0;
                   if (!double.TryParse(MSearchItem.ValueList[0], out value))
                   {
                       value = 0;
                   }
                   if (value == 0)
                   {
                       where.Value = value;
                   }
                   else
                   {
                       where.Value = MSearchItem.ValueList[0];
                   }
                   break;
           }
       }

       /// <summary>
       /// Adds SublinkDevice = 0 beside the existing condition inside its bracket. If that
       /// condition is still a plain column test, that test is first copied into the bracket as a
       /// child, so the column comparison is kept.
       /// </summary>
       private static void GetAdSqlSublink5(ref SqlWhere where, MSearchItem MSearchItem)
       {
           SqlWhere whereInner = new SqlWhere();
           whereInner.Connection = ConnectionSign.And;
           whereInner.ColumnName = ESublink.SublinkDevice.ToString();
           whereInner.Search = SearchSign.Equal;
           whereInner.Value = 0;

           // Only a path without Like handling reaches here with no child list; after
           // GetAdSqlStringLike the children already exist, and the Like bracket simply gains the
           // device test.
           if (where.Wheres == null)
           {
               where.Wheres = new List<SqlWhere>() { new SqlWhere() { Connection = ConnectionSign.And, ColumnName = where.ColumnName, TableName = where.TableName, Search = where.Search, Value = where.Value } };
           }
           where.Search = SearchSign.BracketLeft;
           where.Connection = ConnectionSign.And;
           where.Wheres.Add(whereInner);
       }

       /// <summary>
       /// 探索搜索筛选状态Sql
       /// </summary>
       /// <param name="currentDataType"></param>
       /// <returns></returns>
       private static List<SqlWhere> GetPublishTagSqlWheres( Pro.Model.Enum.DataType currentDataType)
       {
           // Every data type listed below gets the same single condition on its own Tag column,
           // Tag In (New, Update, Delete). None and any type not listed give the empty list.
           List<SqlWhere> whereList = new List<SqlWhere>();
           // One node is shared by all branches; only the branch that matches fills it and adds it
           // to the list.
           SqlWhere where = new SqlWhere();
           // The three states are stored as their int values, so the Tag column is compared with
           // numbers rather than names.
           List<object> valueList = new List<object>() { (int)ShenmaEnum.OnlineType.New, (int)ShenmaEnum.OnlineType.Update, (int)ShenmaEnum.OnlineType.Delete };

           switch (currentDataType)
           {
               case DataType.None:
                   return whereList;
               case DataType.Plan:
                   where.ColumnName = EPlan.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.In;
                   where.Value = valueList.ToArray();
                   whereList.Add(where);
                   break;
               case DataType.Group:
                   where.ColumnName = EGroup.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.In;
                   where.Value = valueList.ToArray();
                   whereList.Add(where);
                   break;
               case DataType.KeyWord:
                   where.ColumnName = EKeyWord.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.In;
                   where.Value = valueList.ToArray();
                   whereList.Add(where);
                   break;
               case DataType.Idea:
                   where.ColumnName = EIdea.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.In;
                   where.Value = valueList.ToArray();
                   whereList.Add(where);
                   break;
               case DataType.Sublink:
                   where.ColumnName = ESublink.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.In;
                   where.Value = valueList.ToArray();
                   whereList.Add(where);
                   break;
               case DataType.Phone:
                   where.ColumnName = EPhone.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.In;
                   where.Value = valueList.ToArray();
                   whereList.Add(where);
                   break;
               case DataType.APP:
                   where.ColumnName = EAPP.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.In;
                   where.Value = valueList.ToArray();
                   whereList.Add(where);
                   break;
               case DataType.AdvancedCss:
                   where.ColumnName = EAdvancedCss.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.In;
                   where.Value = valueList.ToArray();
                   whereList.Add(where);
                   break;
               case DataType.AdvancedApp:
                   where.ColumnName = EAdvancedAPP.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.In;
                   where.Value = valueList.ToArray();
                   whereList.Add(where);
                   break;
               case DataType.AdvancedGolden:
                   where.ColumnName = EAdvancedGolden.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.In;
                   where.Value = valueList.ToArray();
                   whereList.Add(where);
                   break;
               case DataType.AdvancedImgLink:
                   where.ColumnName = EAdvancedImgLink.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.In;
                   where.Value = valueList.ToArray();
                   whereList.Add(where);
                   break;
               default:
                   break;
           }

           return whereList;
       }

       /// <summary>
       /// 探索搜索筛选重复关键词Sql
       /// </summary>
       /// <param name="currentDataType"></param>
       /// <returns></returns>
       private static List<SqlWhere> GetRepeatKeywordSqlWheres(Pro.Model.Enum.DataType currentDataType, Pro.Model.Enum.DataType targetDataType, string planuuid, string groupuuid)
       {
           // Only the keyword grid gets a condition. Each branch emits raw SQL through
           // SearchSign.Tag with RepeatTag as the duplicate key, and a row matches when its key
           // occurs more than once in the chosen scope.
           List<SqlWhere> whereList = new List<SqlWhere>();
           // The table of the account database (001 TableNames), as the grid reads it.
           string keywordTable = "[" + new Pro.DalSqlite.TableNames().GetTableName<VKeyWord>() + "]";
           SqlWhere where = new SqlWhere();
           switch (currentDataType)
           {
               case DataType.KeyWord:
                   break;
               default:
                   return whereList;
           }
           switch (targetDataType)
           {
               // Account scope. Example: three keywords with RepeatTag k1 in different plans all
               // match, because the count over the whole table is 3.
               case DataType.None:
                    where = new SqlWhere();
                    where.Connection = ConnectionSign.And;
                    where.Search = SearchSign.Tag;
                    where.Tag = keywordTable + ".[RepeatTag] in ( select  RepeatTag  from " + keywordTable + " group by RepeatTag having(count(*))>1)";
                    whereList.Add(where);
                   break;
               // Plan scope joins RepeatTag and Planuuid into one key, so only repeats inside the
               // same plan count. Example: k1 twice in plan A and once in plan B gives k1A a count
               // of 2, so only the two rows in plan A match.
               case DataType.Plan:
                    where = new SqlWhere();
                    where.Connection = ConnectionSign.And;
                    where.Search = SearchSign.Tag;
                    string planRepeatTagsql1 = "";
                    // With a plan selected, the inner count covers only that plan's rows. Single
                    // quotes are doubled so the uuid stays inside its SQL string literal.
                    if (!string.IsNullOrEmpty(planuuid))
                    {
                        planRepeatTagsql1 = " where " + keywordTable + ".planuuid ='" + planuuid.Replace("'", "''") + "' ";
                    }
                    where.Tag = keywordTable + ".[RepeatTag]||" + keywordTable + ".[Planuuid] in ( select  tt.rr  from ( select RepeatTag||Planuuid as rr  from " + keywordTable + planRepeatTagsql1 + " group by rr having(count(*))>1) as tt)";
                    whereList.Add(where);
                   break;
               // Group scope joins RepeatTag and Groupuuid, so only repeats inside the same unit
               // count.
               case DataType.Group:
                   where = new SqlWhere();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Tag;
                   string planRepeatTagsql2 = "";
                   if (!string.IsNullOrEmpty(planuuid))
                   {
                       planRepeatTagsql2 = " where " + keywordTable + ".planuuid ='" + planuuid.Replace("'", "''") + "' ";
                   }
                   string groupRepeatTagsql2 = "";
                   if (!string.IsNullOrEmpty(groupuuid))
                   {
                       groupRepeatTagsql2 = " where " + keywordTable + ".groupuuid ='" + groupuuid.Replace("'", "''") + "' ";
                   }
                   // The inner count is limited to the selected group. With no group given it
                   // falls back to the selected plan, and with neither it covers the whole table.
                   if (string.IsNullOrEmpty(groupRepeatTagsql2))
                   {
                       groupRepeatTagsql2 = planRepeatTagsql2;
                   }
                   where.Tag = keywordTable + ".[RepeatTag]||" + keywordTable + ".[Groupuuid] in ( select  tt.rr  from ( select RepeatTag||Groupuuid as rr  from " + keywordTable + groupRepeatTagsql2 + " group by rr having(count(*))>1) as tt)";
                   whereList.Add(where);
                   break;
               default:
                   break;
           }

           return whereList;
       }

       /// <summary>
       /// 探索搜索筛选重复创意Sql
       /// </summary>
       /// <param name="currentDataType"></param>
       /// <returns></returns>
       private static List<SqlWhere> GetRepeatIdeaSqlWheres(Pro.Model.Enum.DataType currentDataType, Pro.Model.Enum.DataType targetDataType, string planuuid, string groupuuid)
       {
           // Built the same way as the keyword version, but on the idea table and only for the
           // idea grid; every other grid gets the empty list.
           List<SqlWhere> whereList = new List<SqlWhere>();
           // The table of the account database (001 TableNames), as the grid reads it.
           string ideaTable = "[" + new Pro.DalSqlite.TableNames().GetTableName<VIdea>() + "]";
           SqlWhere where = new SqlWhere();
           switch (currentDataType)
           {
               case DataType.Idea:
                   break;
               default:
                   return whereList;
           }
           switch (targetDataType)
           {
               // Account scope: every idea whose RepeatTag occurs more than once anywhere in the
               // idea table matches.
               case DataType.None:
                    where = new SqlWhere();
                    where.Connection = ConnectionSign.And;
                    where.Search = SearchSign.Tag;
                    where.Tag = ideaTable + ".[RepeatTag] in ( select  RepeatTag  from " + ideaTable + " group by RepeatTag having(count(*))>1)";
                    whereList.Add(where);
                   break;
               // Plan scope keys on RepeatTag joined with Planuuid, with the inner count narrowed
               // to the selected plan when one is given.
               case DataType.Plan:
                    where = new SqlWhere();
                    where.Connection = ConnectionSign.And;
                    where.Search = SearchSign.Tag;
                    string planRepeatTagsql1 = "";
                    if (!string.IsNullOrEmpty(planuuid))
                    {
                        planRepeatTagsql1 = " where " + ideaTable + ".planuuid ='" + planuuid.Replace("'", "''") + "' ";
                    }
                    where.Tag = ideaTable + ".[RepeatTag]||" + ideaTable + ".[Planuuid] in ( select  tt.rr  from ( select RepeatTag||Planuuid as rr  from " + ideaTable + planRepeatTagsql1 + " group by rr having(count(*))>1) as tt)";
                    whereList.Add(where);
                   break;
               // Group scope keys on RepeatTag joined with Groupuuid. The inner count uses the
               // group filter, else the plan filter, else the whole table.
               case DataType.Group:
                    where = new SqlWhere();
                    where.Connection = ConnectionSign.And;
                    where.Search = SearchSign.Tag;
                    string planRepeatTagsql2 = "";
                    if (!string.IsNullOrEmpty(planuuid))
                    {
                        planRepeatTagsql2 = " where " + ideaTable + ".planuuid ='" + planuuid.Replace("'", "''") + "' ";
                    }
                    string groupRepeatTagsql2 = "";
                    if (!string.IsNullOrEmpty(groupuuid))
                    {
                        groupRepeatTagsql2 = " where " + ideaTable + ".groupuuid ='" + groupuuid.Replace("'", "''") + "' ";
                    }
                    if (string.IsNullOrEmpty(groupRepeatTagsql2))
                    {
                        groupRepeatTagsql2 = planRepeatTagsql2;
                    }
                    where.Tag = ideaTable + ".[RepeatTag]||" + ideaTable + ".[Groupuuid] in ( select  tt.rr  from ( select RepeatTag||Groupuuid as rr  from " + ideaTable + groupRepeatTagsql2 + " group by rr having(count(*))>1) as tt)";
                    whereList.Add(where);
                    break;
               default:
                   break;
           }

           return whereList;
       }

       /// <summary>
       /// 探索搜索筛选错误记录Sql
       /// </summary>
       /// <param name="currentDataType"></param>
       /// <returns></returns>
       private static List<SqlWhere> GetErrorSqlWheres( Pro.Model.Enum.DataType currentDataType)
       {
           // The error filter adds IsRight <> 0 on the grid's own table for each type listed
           // below. Rows with IsRight equal to 0 are left out; None and unlisted types give the
           // empty list.
           List<SqlWhere> whereList = new List<SqlWhere>();
           SqlWhere where = new SqlWhere();

           switch (currentDataType)
           {
               case DataType.None:
                   return whereList;
               case DataType.Plan:
                   where.ColumnName = EPlan.IsRight.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.NotEqual;
                   where.Value = 0;
                   whereList.Add(where);
                   break;
               case DataType.Group:
                   where.ColumnName = EGroup.IsRight.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.NotEqual;
                   where.Value = 0;
                   whereList.Add(where);
                   break;
               case DataType.KeyWord:
                   where.ColumnName = EKeyWord.IsRight.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.NotEqual;
                   where.Value = 0;
                   whereList.Add(where);
                   break;
               case DataType.Idea:
                   where.ColumnName = EIdea.IsRight.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.NotEqual;
                   where.Value = 0;
                   whereList.Add(where);
                   break;
               case DataType.Sublink:
                   where.ColumnName = ESublink.IsRight.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.NotEqual;
                   where.Value = 0;
                   whereList.Add(where);
                   break;
               case DataType.Phone:
                   where.ColumnName = EPhone.IsRight.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.NotEqual;
                   where.Value = 0;
                   whereList.Add(where);
                   break;
               case DataType.APP:
                   where.ColumnName = EAPP.IsRight.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.NotEqual;
                   where.Value = 0;
                   whereList.Add(where);
                   break;
               case DataType.AdvancedCss:
                   where.ColumnName = EAdvancedCss.IsRight.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.NotEqual;
                   where.Value = 0;
                   whereList.Add(where);
                   break;
               case DataType.AdvancedApp:
                   where.ColumnName = EAdvancedAPP.IsRight.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.NotEqual;
                   where.Value = 0;
                   whereList.Add(where);
                   break;
               case DataType.AdvancedGolden:
                   where.ColumnName = EAdvancedGolden.IsRight.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.NotEqual;
                   where.Value = 0;
                   whereList.Add(where);
                   break;
               case DataType.AdvancedImgLink:
                   where.ColumnName = EAdvancedImgLink.IsRight.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.NotEqual;
                   where.Value = 0;
                   whereList.Add(where);
                   break;
               default:
                   break;
           }

           return whereList;
       }

       /// <summary>
       /// 探索搜索筛选创意无通配符Sql
       /// </summary>
       /// <param name="currentDataType"></param>
       /// <returns></returns>
       private static List<SqlWhere> GetNoWildcardsSqlWheres(Pro.Model.Enum.DataType currentDataType)
       {
           // Only the idea grid is filtered; every other grid gets the empty list.
           List<SqlWhere> whereList = new List<SqlWhere>();

           switch (currentDataType)
           {
               case DataType.Idea:
                   break;
               default:
                   return whereList;
           }

           // The two conditions are joined with And, so an idea is kept only when neither
           // Description1 nor Description2 contains a '{' followed later by a '}'. Example: Buy
           // {kw} today matches '%{%}%' and is excluded, while Buy today is kept.
           whereList.Add(new SqlWhere() { ColumnName = EIdea.Description1.ToString(), Value = "%{%}%", Search = SearchSign.NotLike, Connection = ConnectionSign.And });
           whereList.Add(new SqlWhere() { ColumnName = EIdea.Description2.ToString(), Value = "%{%}%", Search = SearchSign.NotLike, Connection = ConnectionSign.And });
           return whereList;
       }

       /// <summary>
       /// 探索搜索筛选空关键词推广单元Sql
       /// </summary>
       /// <param name="currentDataType"></param>
       /// <returns></returns>
       private static List<SqlWhere> GetEmptyKeyWordGroupSqlWheres( Pro.Model.Enum.DataType currentDataType)
       {
           // Only the group grid gets a condition. A group matches when no keyword row shares its
           // Groupuuid; other grids get the empty list.
           List<SqlWhere> whereList = new List<SqlWhere>();
           SqlWhere where;
           switch (currentDataType)
           {
               case DataType.Group:
                   where = new SqlWhere();
                   where.ColumnName = EGroup.Groupuuid.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Tag;
                   where.Tag = "not exists (select 1 from [" + new Pro.DalSqlite.TableNames().GetTableName<VKeyWord>() + "] as temptable1 where temptable1.Groupuuid = [" + new Pro.DalSqlite.TableNames().GetTableName<VGroup>() + "].Groupuuid)";
                   whereList.Add(where);
                   break;
               default:
                   break;
           }

           return whereList;
       }

       /// <summary>
       /// 探索搜索筛选空计划Sql
       /// </summary>
       /// <param name="currentDataType"></param>
       /// <returns></returns>
       private static List<SqlWhere> GetEmptyPlanGroupSqlWheres( Pro.Model.Enum.DataType currentDataType)
       {
           // Raw SQL with literal table names. Only the Group and Plan grids produce a condition;
           // every other type gives the empty list.
           List<SqlWhere> whereList = new List<SqlWhere>();
           SqlWhere where;
           switch (currentDataType)
           {
               case DataType.Group:
                   where = new SqlWhere();
                   where.ColumnName = EGroup.Groupuuid.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Tag;
                   where.Tag = "Groupuuid IN(SELECT Groupuuid FROM [Group] " +
                                "WHERE Groupuuid NOT IN(SELECT DISTINCT Groupuuid FROM KeyWord) " +
                                "AND Groupuuid NOT IN(SELECT DISTINCT Groupuuid FROM Idea) " +
                                "AND Groupuuid NOT IN(SELECT DISTINCT Groupuuid FROM Sublink) " +
                                "AND Groupuuid NOT IN(SELECT DISTINCT Groupuuid FROM Phone) " +
                                "AND Groupuuid NOT IN(SELECT DISTINCT Groupuuid FROM APP) " +
                                "AND Groupuuid NOT IN(SELECT DISTINCT Groupuuid FROM AdvancedAPP) " +
                                "AND Groupuuid NOT IN(SELECT DISTINCT Groupuuid FROM AdvancedCss))";
                   whereList.Add(where);
                   break;
               case DataType.Plan:
                   where = new SqlWhere();
                   where.ColumnName = EPlan.Planuuid.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Tag;
                   where.Tag = "Planuuid IN(SELECT Planuuid FROM [Plan] " +
                               "WHERE Planuuid  NOT IN(SELECT DISTINCT Planuuid FROM [Group]) " +
                               "AND Planuuid  NOT IN(SELECT DISTINCT Planuuid FROM KeyWord) " +
                               "AND Planuuid  NOT IN(SELECT DISTINCT Planuuid  FROM Idea) " +
                               "AND Planuuid  NOT IN(SELECT DISTINCT Planuuid  FROM Sublink) " +
                               "AND Planuuid  NOT IN(SELECT DISTINCT Planuuid  FROM Phone) " +
                               "AND Planuuid  NOT IN(SELECT DISTINCT Planuuid  FROM APP) " +
                               "AND Planuuid  NOT IN(SELECT DISTINCT Planuuid  FROM AdvancedAPP) " +
                               "AND Planuuid  NOT IN(SELECT DISTINCT Planuuid  FROM AdvancedCss))";
                   whereList.Add(where);
                   break;
               default:
                   break;
           }

           return whereList;
       }

       /// <summary>
       /// 探索搜索筛选空创意推广单元Sql
       /// </summary>
       /// <param name="currentDataType"></param>
       /// <returns></returns>
       private static List<SqlWhere> GetEmptyIdeaGroupSqlWheres( Pro.Model.Enum.DataType currentDataType)
       {
           // Only the group grid gets a condition. A group matches when no idea row shares its
           // Groupuuid, correlated through the group table's name from TableNames.
           List<SqlWhere> whereList = new List<SqlWhere>();
           SqlWhere where;
           switch (currentDataType)
           {
               case DataType.Group:
                   where = new SqlWhere();
                   where.ColumnName = EGroup.Groupuuid.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Tag;
                   where.Tag = "not exists (select 1 from [" + new Pro.DalSqlite.TableNames().GetTableName<VIdea>() + "] as temptable2 where temptable2.Groupuuid = [" + new Pro.DalSqlite.TableNames().GetTableName<VGroup>() + "].Groupuuid)";
                   whereList.Add(where);
                   break;
               default:
                   break;
           }

           return whereList;
       }

       /// <summary>
       /// 探索搜索筛选状态Sql
       /// </summary>
       /// <param name="currentDataType"></param>
       /// <returns></returns>
       private static List<SqlWhere> GetTagSqlWheres(Pro.Model.Enum.DataType currentDataType, ShenmaEnum.OnlineType tag)
       {
           // Matches rows whose Tag equals the one given state, compared as an int.
           // GetTemplateWheres uses it for the Add, Update and Delete searches, over the same data
           // types as the unpublished filter.
           List<SqlWhere> whereList = new List<SqlWhere>();
           SqlWhere where = new SqlWhere();

           switch (currentDataType)
           {
               case DataType.None:
                   return whereList;
               case DataType.Plan:
                   where.ColumnName = EPlan.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Equal;
                   where.Value = (int)tag;
                   whereList.Add(where);
                   break;
               case DataType.Group:
                   where.ColumnName = EGroup.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Equal;
                   where.Value = (int)tag;
                   whereList.Add(where);
                   break;
               case DataType.KeyWord:
                   where.ColumnName = EKeyWord.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Equal;
                   where.Value = (int)tag;
                   whereList.Add(where);
                   break;
               case DataType.Idea:
                   where.ColumnName = EIdea.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Equal;
                   where.Value = (int)tag;
                   whereList.Add(where);
                   break;
               case DataType.Sublink:
                   where.ColumnName = ESublink.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Equal;
                   where.Value = (int)tag;
                   whereList.Add(where);
                   break;
               case DataType.Phone:
                   where.ColumnName = EPhone.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Equal;
                   where.Value = (int)tag;
                   whereList.Add(where);
                   break;
               case DataType.APP:
                   where.ColumnName = EAPP.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Equal;
                   where.Value = (int)tag;
                   whereList.Add(where);
                   break;
               case DataType.AdvancedCss:
                   where.ColumnName = EAdvancedCss.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Equal;
                   where.Value = (int)tag;
                   whereList.Add(where);
                   break;
               case DataType.AdvancedApp:
                   where.ColumnName = EAdvancedAPP.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Equal;
                   where.Value = (int)tag;
                   whereList.Add(where);
                   break;
               case DataType.AdvancedGolden:
                   where.ColumnName = EAdvancedGolden.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Equal;
                   where.Value = (int)tag;
                   whereList.Add(where);
                   break;
               case DataType.AdvancedImgLink:
                   where.ColumnName = EAdvancedImgLink.Tag.ToString();
                   where.Connection = ConnectionSign.And;
                   where.Search = SearchSign.Equal;
                   where.Value = (int)tag;
                   whereList.Add(where);
                   break;
               default:
                   break;
           }

           return whereList;
       }
        #endregion

        #region 快速搜索条件汇总
       /// <summary>
       /// Header counterpart of GetAdSqlWheres: one bracketed condition per item that fits the
       /// grid, with items that give null dropped. A null or empty item list gives the empty
       /// result.
       /// </summary>
       public static List<SqlWhere> GetHeaderWheres(List<MSearchItem> MSearchItemList, Pro.Model.Enum.DataType currentDataType)
       {
           List<SqlWhere> whereList = new List<SqlWhere>();
           if (MSearchItemList == null || MSearchItemList.Count == 0)
           {
               return whereList;
           }

           foreach (var item in MSearchItemList)
           {
               SqlWhere where = GetHeaderSqlWhere(item, currentDataType);
               if (where != null)
               {
                   whereList.Add(where);
               }
           }

           return whereList;
       }
       private static SqlWhere GetHeaderSqlWhere(MSearchItem MSearchItem, Pro.Model.Enum.DataType currentDataType)
       {
           // Uses the same fit check and p/g qualifiers as the template path, and also covers
           // AdvancedThematic. Types with no case still pass every item with an empty qualifier.
           string tableName = string.Empty;
           SqlWhere where;

           switch (currentDataType)
           {
               case DataType.None:
                   return null;
               case DataType.Plan:
                   if (MSearchItem.ColumnType != SearchColumnType.Plan)
                   {
                       return null;
                   }
                   break;
               case DataType.Group:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.Group:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.KeyWord:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.KeyWord:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.Idea:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.Idea:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.Sublink:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.Sublink:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.Phone:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.Phone:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.APP:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.APP:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.AdvancedCss:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.AdvancedCss:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.AdvancedApp:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.AdvancedApp:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.AdvancedGolden:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.AdvancedGolden:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.AdvancedImgLink:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.AdvancedImgLink:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               case DataType.AdvancedThematic:
                   switch (MSearchItem.ColumnType)
                   {
                       case SearchColumnType.AdvancedThematic:
                           break;
                       case SearchColumnType.Plan:
                           tableName = "p";
                           break;
                       case SearchColumnType.Group:
                           tableName = "g";
                           break;
                       default:
                           return null;
                   }
                   break;
               default:
                   break;
           }

           where = new SqlWhere();
           where.Connection = ConnectionSign.And;
           // An item with no values gives no condition. ValueList must not be null, since Count is
           // read directly.
           if (MSearchItem.ValueList.Count == 0)
           {
               return null;
           }
           else if (MSearchItem.ValueList.Count > 1)
           {
               where.ColumnName = MSearchItem.ColumnName;
               where.TableName = tableName;
               where.Search = MSearchItem.Sign;
               // As in the template path, several values turn Equal into In and NotEqual into
               // NotIn, and the untrimmed values become the array value.
               switch (MSearchItem.Sign)
               {
                   case SearchSign.Equal:
                       where.Search = SearchSign.In;
                       break;
                   case SearchSign.NotEqual:
                       where.Search = SearchSign.NotIn;
                       break;
                   default:
                       break;
               }
               //类型处理
               where.Value = MSearchItem.ValueList.ToArray();
               // A keyword Price search with two or more values is rebuilt as a range test. Only
               // the first two values are read, and this branch guarantees that both exist.
               if (where.ColumnName == EKeyWord.Price.ToString() && MSearchItem.ColumnType == SearchColumnType.KeyWord)
               {
                   GetHeaderSqlKeywordPrice(ref where, MSearchItem);
               }
               // A group PriceRatio search is rebuilt the same way, falling back to the plan's
               // DefaultPriceRatio for a ratio of 0.
               if (where.ColumnName == EGroup.PriceRatio.ToString() && MSearchItem.ColumnType == SearchColumnType.Group)
               {
                   GetHeaderSqlGroupPriceRatio(ref where, MSearchItem);
               }
               // Like handling runs after the price rewrite; if the sign is Like or NotLike, it
               // replaces the children the rewrite built.
               if (MSearchItem.Sign == SearchSign.Like || MSearchItem.Sign == SearchSign.NotLike )
               {
                   GetHeaderSqlStringLike(ref where, MSearchItem);
               }
               if (MSearchItem.ColumnName == EIdea.Description5.ToString() || MSearchItem.ColumnName == EIdea.DescriptionUrl5.ToString() )
               {
                   GetHeaderSqlSublink5(ref where, MSearchItem);
               }
           }
           else
           {
               where.ColumnName = MSearchItem.ColumnName;
               where.TableName = tableName;
               where.Search = MSearchItem.Sign;
               // One value turns In into Equal and NotIn into NotEqual. The price rewrites are not
               // applied here, so one Price value stays a plain comparison.
               switch (MSearchItem.Sign)
               {
                   case SearchSign.In:
                       where.Search = SearchSign.Equal;
                       break;
                   case SearchSign.NotIn:
                       where.Search = SearchSign.NotEqual;
                       break;
                   default:
                       break;
               }
               //类型处理
               where.Value = MSearchItem.ValueList[0].Trim();
               if (MSearchItem.Sign == SearchSign.Like || MSearchItem.Sign == SearchSign.NotLike )
               {
                   GetHeaderSqlStringLike(ref where, MSearchItem);
               }
               if (MSearchItem.ColumnName == EIdea.Description5.ToString() || MSearchItem.ColumnName == EIdea.DescriptionUrl5.ToString())
               {
                   GetHeaderSqlSublink5(ref where, MSearchItem);
               }
           }


           // Each item's condition is wrapped in its own And bracket, as in GetAdSqlWhere.
           return new SqlWhere() { Search = SearchSign.BracketLeft, Connection = ConnectionSign.And, Wheres = new List<SqlWhere>() { where } };
       }

       /// <summary>
       /// Same layout as GetAdSqlStringLike: trimmed values joined by Or for Like, untrimmed values
       /// joined by And for NotLike, with a split into two brackets above 500 values.
       /// </summary>
       private static void GetHeaderSqlStringLike(ref SqlWhere where, MSearchItem MSearchItem)
       {
           where.Wheres = new List<SqlWhere>();
           where.ColumnName = "";
           where.Search = SearchSign.BracketLeft;
           where.Connection = ConnectionSign.And;
           where.Value = "";
           if (MSearchItem.Sign == SearchSign.Like)
           {
               // Example: 600 values put the first 499 Or tests in one bracket and the remaining
               // 101 in the other.
               if (MSearchItem.ValueList.Count > 500)
               {
                   SqlWhere whereInner1 = new SqlWhere();
                   whereInner1.Wheres = new List<SqlWhere>();
                   whereInner1.Search = SearchSign.BracketLeft;
                   whereInner1.Connection = ConnectionSign.Or;

                   SqlWhere whereInner2 = new SqlWhere();
                   whereInner2.Wheres = new List<SqlWhere>();
                   whereInner2.Search = SearchSign.BracketLeft;
                   whereInner2.Connection = ConnectionSign.Or;

                   int i = 0;
                   foreach (var item in MSearchItem.ValueList)
                   {
                       i++;
                       SqlWhere whereDetail = new SqlWhere();
                       whereDetail.Connection = ConnectionSign.Or;
                       whereDetail.ColumnName = MSearchItem.ColumnName;
                       whereDetail.Search = SearchSign.Like;
                       whereDetail.Value = "%" + item.Trim() + "%";
                       if (i < 500)
                       {
                           whereInner1.Search = SearchSign.BracketLeft;
                           whereInner1.Connection = ConnectionSign.Or;
                           whereInner1.Wheres.Add(whereDetail);
                       }
                       else
                       {
                           whereInner2.Search = SearchSign.BracketLeft;
                           whereInner2.Connection = ConnectionSign.Or;
                           whereInner2.Wheres.Add(whereDetail);
                       }
                   }

                   where.Wheres.Add(whereInner1);
                   where.Wheres.Add(whereInner2);
               }
               else
               {
                   foreach (var item in MSearchItem.ValueList)
                   {
                       SqlWhere whereDetail = new SqlWhere();
                       whereDetail.Connection = ConnectionSign.Or;
                       whereDetail.ColumnName = MSearchItem.ColumnName;
                       whereDetail.Search = SearchSign.Like;
                       whereDetail.Value = "%" + item.Trim() + "%";
                       where.Wheres.Add(whereDetail);
                   }
               }
           }


           // NotLike keeps a row only when it contains none of the values.
           if (MSearchItem.Sign == SearchSign.NotLike)
           {
               if (MSearchItem.ValueList.Count > 500)
               {
                   SqlWhere whereInner1 = new SqlWhere();
                   whereInner1.Wheres = new List<SqlWhere>();
                   whereInner1.Search = SearchSign.BracketLeft;
                   whereInner1.Connection = ConnectionSign.And;

                   SqlWhere whereInner2 = new SqlWhere();
                   whereInner2.Wheres = new List<SqlWhere>();
                   whereInner2.Search = SearchSign.BracketLeft;
                   whereInner2.Connection = ConnectionSign.And;

                   int i = 0;
                   foreach (var item in MSearchItem.ValueList)
                   {
                       i++;
                       SqlWhere whereDetail = new SqlWhere();
                       whereDetail.Connection = ConnectionSign.And;
                       whereDetail.ColumnName = MSearchItem.ColumnName;
                       whereDetail.Search = SearchSign.NotLike;
                       whereDetail.Value = "%" + item + "%";
                       if (i < 500)
                       {
                           whereInner1.Search = SearchSign.BracketLeft;
                           whereInner1.Connection = ConnectionSign.And;
                           whereInner1.Wheres.Add(whereDetail);
                       }
                       else
                       {
                           whereInner2.Search = SearchSign.BracketLeft;
                           whereInner2.Connection = ConnectionSign.And;
                           whereInner2.Wheres.Add(whereDetail);
                       }
                   }

                   where.Wheres.Add(whereInner1);
                   where.Wheres.Add(whereInner2);
               }
               else
               {
                   foreach (var item in MSearchItem.ValueList)
                   {
                       SqlWhere whereDetail = new SqlWhere();
                       whereDetail.Connection = ConnectionSign.And;
                       whereDetail.ColumnName = MSearchItem.ColumnName;
                       whereDetail.Search = SearchSign.NotLike;
                       whereDetail.Value = "%" + item + "%";
                       where.Wheres.Add(whereDetail);
                   }

               }
           }
       }

       /// <summary>
       /// Builds (g.DefaultPrice between lo and hi AND Price = 0) OR (Price &lt;&gt; 0 AND Price
       /// between lo and hi), so a keyword with Price 0 is judged by its group's DefaultPrice. The
       /// sign the user picked is replaced by this range.
       /// </summary>
       private static void GetHeaderSqlKeywordPrice(ref SqlWhere where, MSearchItem MSearchItem)
       {
           SqlWhere whereLeft = new SqlWhere();
           whereLeft.Connection = ConnectionSign.And;
           whereLeft.ColumnName = EGroup.DefaultPrice.ToString();
           whereLeft.TableName = "g";
           whereLeft.Search = SearchSign.Between;
           List<object> valueList = new List<object>();
           double a = 0.0;
           // Bounds that cannot be parsed become 0, and the pair is put in order. Example: values
           // 5 and 2 give between 2 and 5, and values x and 3 give between 0 and 3.
           if (!double.TryParse(MSearchItem.ValueList[0], out a))
           {
               a = 0.0;
           }

           double b = 0.0;
           if (!double.TryParse(MSearchItem.ValueList[1], out b))
           {
               b = 0.0;
           }

           if (a <= b)
           {
               valueList.Add(a);
               valueList.Add(b);
           }
           else
           {
               valueList.Add(b);
               valueList.Add(a);
           }
           whereLeft.Value = valueList.ToArray();


           SqlWhere whereLeftB = new SqlWhere();
           whereLeftB.Connection = ConnectionSign.And;
           whereLeftB.ColumnName = EKeyWord.Price.ToString();
           whereLeftB.Search = SearchSign.Equal;
           whereLeftB.Value = 0;

           // The fallback half: a keyword price of 0 combined with the group's default price in
           // range.
           SqlWhere whereLeftT = new SqlWhere();
           whereLeftT.Wheres = new List<SqlWhere>() { whereLeft, whereLeftB };
           whereLeftT.Connection = ConnectionSign.Or;

           
           // The direct half: a non-zero keyword price that is itself in range. Both halves use
           // the same ordered pair.
           SqlWhere whereRight = new SqlWhere();
           whereRight.Connection = ConnectionSign.And;
           whereRight.ColumnName = EKeyWord.Price.ToString();
           whereRight.Search = SearchSign.NotEqual;
           whereRight.Value = 0;

           SqlWhere whereRightA = new SqlWhere();
           whereRightA.Connection = ConnectionSign.And;
           whereRightA.ColumnName = EKeyWord.Price.ToString();
           whereRightA.Search = SearchSign.Between;
           whereRightA.Value = valueList.ToArray();

           SqlWhere whereRightT = new SqlWhere();
           whereRightT.Wheres = new List<SqlWhere>() { whereRight, whereRightA };
           whereRightT.Connection = ConnectionSign.Or;

           where.Connection = ConnectionSign.And;
           where.Search = SearchSign.BracketLeft;
           where.Wheres = new List<SqlWhere>() { whereLeftT, whereRightT };

       }

       /// <summary>
       /// Builds (p.DefaultPriceRatio between lo and hi AND PriceRatio = 0) OR (PriceRatio &lt;&gt;
       /// 0 AND PriceRatio between lo and hi), so a group with ratio 0 is judged by its plan's
       /// default ratio.
       /// </summary>
       private static void GetHeaderSqlGroupPriceRatio(ref SqlWhere where, MSearchItem MSearchItem)
       {
           SqlWhere whereLeft = new SqlWhere();
           whereLeft.Connection = ConnectionSign.And;
           whereLeft.ColumnName = EPlan.DefaultPriceRatio.ToString();
           whereLeft.TableName = "p";
           whereLeft.Search = SearchSign.Between;
           List<object> valueList = new List<object>();
           double a = 0.0;
           // Same parsing and ordering as the keyword price: text that cannot be parsed counts as
           // 0, and the smaller value becomes the lower bound.
           if (!double.TryParse(MSearchItem.ValueList[0], out a))
           {
               a = 0.0;
           }

           double b = 0.0;
           if (!double.TryParse(MSearchItem.ValueList[1], out b))
           {
               b = 0.0;
           }

           if (a <= b)
           {
               valueList.Add(a);
               valueList.Add(b);
           }
           else
           {
               valueList.Add(b);
               valueList.Add(a);
           }
           whereLeft.Value = valueList.ToArray();


           SqlWhere whereLeftB = new SqlWhere();
           whereLeftB.Connection = ConnectionSign.And;
           whereLeftB.ColumnName = EGroup.PriceRatio.ToString();
           whereLeftB.Search = SearchSign.Equal;
           whereLeftB.Value = 0;

           SqlWhere whereLeftT = new SqlWhere();
           whereLeftT.Wheres = new List<SqlWhere>() { whereLeft, whereLeftB };
           whereLeftT.Connection = ConnectionSign.Or;


           SqlWhere whereRight = new SqlWhere();
           whereRight.Connection = ConnectionSign.And;
           whereRight.ColumnName = EGroup.PriceRatio.ToString();
           whereRight.Search = SearchSign.NotEqual;
           whereRight.Value = 0;

           SqlWhere whereRightA = new SqlWhere();
           whereRightA.Connection = ConnectionSign.And;
           whereRightA.ColumnName = EGroup.PriceRatio.ToString();
           whereRightA.Search = SearchSign.Between;
           whereRightA.Value = valueList.ToArray();

           SqlWhere whereRightT = new SqlWhere();
           whereRightT.Wheres = new List<SqlWhere>() { whereRight, whereRightA };
           whereRightT.Connection = ConnectionSign.Or;

           where.Connection = ConnectionSign.And;
           where.Search = SearchSign.BracketLeft;
           where.Wheres = new List<SqlWhere>() { whereLeftT, whereRightT };

       }

       /// <summary>
       /// Appends SublinkDevice = 0 to the node's children and creates the child list if it has
       /// none. The connection is set to And, while the node's Search sign and its own column test
       /// are left in place.
       /// </summary>
       private static void GetHeaderSqlSublink5(ref SqlWhere where, MSearchItem MSearchItem)
       {
           SqlWhere whereInner = new SqlWhere();
           whereInner.Connection = ConnectionSign.And;
           whereInner.ColumnName = ESublink.SublinkDevice.ToString();
           whereInner.Search = SearchSign.Equal;
           whereInner.Value = 0;

           where.Connection = ConnectionSign.And;
           if (where.Wheres == null)
           {
               where.Wheres = new List<SqlWhere>();
           }
           where.Wheres.Add(whereInner);
       }

       /// <summary>
       /// Holds Like, NotLike, Equal and NotEqual, the signs that GetHeaderSqlWhere and
       /// GetHeaderSqlStringLike handle specially besides In and NotIn. Because it is a public
       /// static list, every caller shares it and any change is seen by all.
       /// </summary>
       public static List<SearchSign> HeaderSearchSign = new List<SearchSign>() { SearchSign.Like, SearchSign.NotLike, SearchSign.Equal, SearchSign.NotEqual };
       #endregion
       #endregion
    }
}
