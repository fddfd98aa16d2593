/*
 * Builds trees of ExportModel nodes that name the records to export, and turns a DataTable into
 * tab-separated text. The first GetExportModel works from a checkbox tree: it takes checked plans
 * and groups as they are, and queries the database for the groups of any plan whose node has no
 * children. The second works from a list of selected uuids of one DataType: it queries those
 * records with an In filter and groups the rows by plan and group to rebuild the path down to each
 * record. Every node is created with its parent and then added to the parent's Children list, so
 * that list must be assigned before any child is added. DataTableExportToCSV and DataTableToString
 * quote fields the same way; one writes to a file and the other returns a string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Pro.Bll;
using Pro.Bll.ImportExport;
using Pro.Bll.Shenma;
using MelriRio;
using Pro.Error;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using Pro.ProShenma.Manager;
using Pro.RoutedProtocol;
using Pro.Model.Common;

namespace Pro.ProShenma.ImportExport
{
    /// <summary>
    /// 导入导出辅助类
    /// </summary>
    public class ImportExportHelper
    {
        /// <summary>
        /// 获取导出的数据Model
        /// </summary>
        /// <param name="exportTreeModel"></param>
        /// <param name="dbKey"></param>
        /// <returns></returns>
        public static ExportModel GetExportModel(ExportTreeModel exportTreeModel, DBKey dbKey)
        {
            // One SqlWhere filters groups by their PlanUUID column with a Like comparison. The
            // same object is shared by every plan in the loops below. Its Value is overwritten
            // just before each BGroup.GetList call, so each query has to run before Value changes
            // again.
            List<SqlWhere> where_AccountAbstract = new List<SqlWhere>();
            var whereModel_AccountAbstract = new SqlWhere();
            whereModel_AccountAbstract.ColumnName = EGroup.PlanUUID.ToString();
            whereModel_AccountAbstract.Search = SearchSign.Like;
            where_AccountAbstract.Add(whereModel_AccountAbstract);

            // The root node carries the uuid of the tree's root. The result is at most three
            // levels deep: root, plans, groups. Group nodes are never given a Children list in
            // this method.
            ExportTreeModel rootModel = exportTreeModel;
            var exportModel = new ExportModel(rootModel.Uuid);

            exportModel.Children = new List<ExportModel>();

            #region 获取计划、组

            #region 当选中了部分计划和组时

            // A root with children means the tree was expanded and may hold a partial selection. A
            // null or empty Children list falls to the else branch, which exports every plan that
            // BPlan.GetList returns for dbKey.
            if (rootModel.Children != null && rootModel.Children.Count > 0)
            {
                foreach (TreeBaseModel planModel in rootModel.Children)
                {
                    // Any CheckState other than false passes the test. So a checked plan is
                    // exported, and so is a plan whose state is null, where the property allows
                    // null.
                    if (planModel.CheckState != false)
                    {
                        string planUuid = planModel.Uuid;
                        var planExportModel = new ExportModel(planUuid, exportModel);
                        planExportModel.Children = new List<ExportModel>();
                        exportModel.Children.Add(planExportModel);

                        // A plan node that has child nodes exports only its checked groups. If
                        // none of them is checked, the plan is still added, with an empty Children
                        // list. A plan node with no child nodes gets all of its groups from the
                        // database instead.
                        if (planModel.Children != null && planModel.Children.Count > 0)
                        {
                            foreach (TreeBaseModel groupModel in planModel.Children)
                            {
                                // Groups use the same rule as plans: only a CheckState of exactly
                                // false leaves a group out.
                                if (groupModel.CheckState != false)
                                {

                                    string groupUuid = groupModel.Uuid;
                                    var groupExportModel = new ExportModel(groupUuid, planExportModel);
                                    planExportModel.Children.Add(groupExportModel);
                                }
                            }
                        }

                        else
                        {
                            // The shared filter is pointed at this plan before the query runs. For
                            // example, an unexpanded plan P1 triggers one query with PlanUUID Like
                            // P1, and every returned group becomes a child of P1's node.
                            whereModel_AccountAbstract.Value = planUuid;

                            List<VGroup> vGroupList =
                                    BGroup.GetList(
                                    dbKey,
                                        where_AccountAbstract, null, null, null, EGroup.GroupUUID);

                            // A null result adds no groups, and the plan keeps an empty Children
                            // list.
                            if (vGroupList != null)
                            {
                                foreach (VGroup vGroup in vGroupList)
                                {
                                    string groupUuid = vGroup.Groupuuid;
                                    var groupExportModel = new ExportModel(groupUuid, planExportModel);
                                    planExportModel.Children.Add(groupExportModel);
                                }
                            }
                        }
                    }
                }
            }

            #endregion

            #region 当直接勾选全部账户时（账户下的计划组需要全部导出）

            else  // （若无任何变动，则直接是勾选全部账户时）
            {
                // No where list is passed, so every plan behind dbKey is returned, ordered by the
                // PlanUUID column argument. Each plan then costs one group query in the loop
                // below.
                List<VPlan> vPlanList =
                        BPlan.GetList(
                       dbKey, null, null, null, null, EPlan.PlanUUID);

                if (vPlanList != null)
                {
                    foreach (VPlan vPlan in vPlanList)
                    {
                        string planUuid = vPlan.Planuuid;
                        var planExportModel = new ExportModel(planUuid, exportModel);
                        planExportModel.Children = new List<ExportModel>();
                        exportModel.Children.Add(planExportModel);

                        // The shared filter is switched to this plan before its group query.
                        // Otherwise the previous plan's groups would be fetched again.
                        whereModel_AccountAbstract.Value = planUuid;

                        List<VGroup> vGroupList =
                                BGroup.GetList(
                                dbKey,
                                    where_AccountAbstract, null, null, null, EGroup.GroupUUID);

                        if (vGroupList != null)
                        {
                            foreach (VGroup vGroup in vGroupList)
                            {
                                string groupUuid = vGroup.Groupuuid;
                                var groupExportModel = new ExportModel(groupUuid, planExportModel);
                                planExportModel.Children.Add(groupExportModel);
                            }
                        }
                    }
                }
            }

            #endregion

            #endregion

            // The returned tree is never null. If no plan is checked, or the plan query returns
            // null, the root's Children list is simply empty.
            return exportModel;
        }

        /// <summary>
        /// 获取导出的数据Model
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="selectedData"></param>
        /// <returns></returns>
        public static ExportModel GetExportModel(DataType dataType, SelectedData selectedData)
        {
            // A null or empty selection returns null rather than an empty tree, so callers must
            // check the result for null.
            if (selectedData == null || selectedData.Count <= 0)
            {
                return null;
            }

            // The root is keyed by the current account's uuid, and every query uses the current
            // database key. Both are read from ShenmaGlobal, so both must be set before this
            // method is called.
            string accountUUId = ShenmaGlobal.CurrentAccount.Accountuuid;
            var dbKey = ShenmaGlobal.CurrentDBKey;
            var rootModel = new ExportModel(accountUUId);

            List<string> selectedUUIds = selectedData.Uuids;

            // Each case below assigns rootModel.Children. A DataType with no case leaves Children
            // unassigned, and only the bare root is returned.
            switch (dataType)
            {
                case DataType.PLAN:

                    #region 选中计划导出，则不增加组

                    // Selected uuids are used as plan nodes directly, without being looked up.
                    // Every group of each plan is then fetched, so the whole plan is exported.
                    List<string> items_Plan = selectedUUIds;


                    // As in the first overload, one Like filter on PlanUUID is reused for every
                    // selected plan.
                    List<SqlWhere> where_AccountAbstract = new List<SqlWhere>();
                    var whereModel_AccountAbstract = new SqlWhere();
                    whereModel_AccountAbstract.ColumnName = EGroup.PlanUUID.ToString();
                    whereModel_AccountAbstract.Search = SearchSign.Like;
                    where_AccountAbstract.Add(whereModel_AccountAbstract);

                    rootModel.Children = new List<ExportModel>();
                    foreach (var item in items_Plan)
                    {
                        ExportModel planModel = new ExportModel(item, rootModel);
                        rootModel.Children.Add(planModel);

                        planModel.Children = new List<ExportModel>();

                        // The shared filter's Value is replaced for each plan, so each query sees
                        // only the current plan. For example, selecting P1 and P2 gives two plan
                        // nodes and two BGroup.GetList queries.
                        whereModel_AccountAbstract.Value = item;

                        List<VGroup> vGroupList =
                                BGroup.GetList(
                                dbKey,
                                    where_AccountAbstract, null, null, null, EGroup.GroupUUID);
                        // A null group list leaves the plan with an empty Children list. The plan
                        // node itself is still exported.
                        if (vGroupList != null)
                        {
                            foreach (VGroup vGroup in vGroupList)
                            {
                                string groupUuid = vGroup.Groupuuid;
                                var groupExportModel = new ExportModel(groupUuid, planModel);
                                planModel.Children.Add(groupExportModel);
                            }
                        }

                    }

                    #endregion

                    break;

                case DataType.GROUP:

                    #region 选中的是组导出

                    // The selected groups are fetched in one query with an In filter over all
                    // their uuids. The query also reads PlanUUID, so each group can be placed
                    // under its plan.
                    List<string> items_Group = selectedUUIds;


                    List<SqlWhere> where_Group = new List<SqlWhere>();
                    var whereModel_Group = new SqlWhere();
                    whereModel_Group.ColumnName = EGroup.GroupUUID.ToString();
                    whereModel_Group.Search = SearchSign.In;
                    whereModel_Group.Value = items_Group.ToArray();
                    where_Group.Add(whereModel_Group);

                    List<VGroup> vGroupList2 =
                    BGroup.GetList(
                    dbKey,
                        where_Group, null, null, null, EGroup.GroupUUID, EGroup.PlanUUID);

                    // GroupBy puts plans in the order in which their first group appears in the
                    // result, and keeps groups in result order within each plan. For example, rows
                    // (P1,G1), (P2,G2), (P1,G3) give P1 with G1 and G3, then P2 with G2. Uuids the
                    // query does not return produce no node.
                    var anuGroup = vGroupList2.GroupBy(a => a.Planuuid, a => a.Groupuuid);
                    rootModel.Children = new List<ExportModel>();
                    foreach (var ag in anuGroup)
                    {
                        string planUuid = ag.Key;
                        var planExportModel = new ExportModel(planUuid, rootModel);
                        rootModel.Children.Add(planExportModel);

                        planExportModel.Children = new List<ExportModel>();

                        foreach (var item in ag)
                        {
                            // In this case group nodes are leaves and get no Children list.
                            var groupModel = new ExportModel(item, planExportModel);
                            planExportModel.Children.Add(groupModel);
                        }
                    }
                    #endregion

                    break;

                case DataType.KEYWORD:

                    #region 选中的是关键词导出

                    // Keywords are looked up by uuid, and the plan and group columns read with
                    // them supply the path. The tree gets four levels: account, plan, group,
                    // keyword.
                    List<string> items_KeyWord = selectedUUIds;


                    List<SqlWhere> where_KeyWord = new List<SqlWhere>();
                    var whereModel_KeyWord = new SqlWhere();
                    whereModel_KeyWord.ColumnName = EKeyWord.KeyWordUUID.ToString();
                    whereModel_KeyWord.Search = SearchSign.In;
                    whereModel_KeyWord.Value = items_KeyWord.ToArray();
                    where_KeyWord.Add(whereModel_KeyWord);

                    List<VKeyWord> vKeyWordList =
                    BKeyWord.GetList(
                    dbKey,
                        where_KeyWord, null, null, null, EKeyWord.PlanUUID, EKeyWord.GroupUUID, EKeyWord.KeyWordUUID);

                    // Rows are grouped first by plan, then by group within each plan. This yields
                    // one node per distinct plan, and one node per distinct group inside that
                    // plan.
                    var anuKeyWord = vKeyWordList.GroupBy(a => a.Planuuid);
                    rootModel.Children = new List<ExportModel>();
                    foreach (var kg in anuKeyWord)
                    {
                        string planUuid = kg.Key;
                        var planExportModel = new ExportModel(planUuid, rootModel);
                        rootModel.Children.Add(planExportModel);

                        // The element selector keeps only the keyword uuid, so each gk lists
                        // keyword uuids under the group gk.Key.
                        var anu_GK = kg.GroupBy(a => a.Groupuuid, a => a.KeyWorduuid);

                        planExportModel.Children = new List<ExportModel>();

                        foreach (var gk in anu_GK)
                        {
                            string groupUuid = gk.Key;
                            var groupExportModel = new ExportModel(groupUuid, planExportModel);
                            planExportModel.Children.Add(groupExportModel);
                            groupExportModel.Children = new List<ExportModel>();

                            // Every selected keyword the query returned becomes a leaf under its
                            // group. For example, K1 and K2 in group G1 of plan P1, plus K3 in G2
                            // of P1, give P1 holding G1 (with K1 and K2) and G2 (with K3).
                            foreach (var item in gk)
                            {
                                var keyWordExportModel = new ExportModel(item, groupExportModel);
                                groupExportModel.Children.Add(keyWordExportModel);
                            }
                        }
                    }
                    #endregion

                    break;

                case DataType.IDEA:

                    #region 选中的是创意导出

                    // This case repeats the keyword pattern for VIdea rows: one In query on
                    // IdeaUUID, then grouping by Planuuid and Groupuuid.
                    List<string> items_Idea = selectedUUIds;


                    List<SqlWhere> where_Idea = new List<SqlWhere>();
                    var whereModel_Idea = new SqlWhere();
                    whereModel_Idea.ColumnName = EIdea.IdeaUUID.ToString();
                    whereModel_Idea.Search = SearchSign.In;
                    whereModel_Idea.Value = items_Idea.ToArray();
                    where_Idea.Add(whereModel_Idea);

                    List<VIdea> vIdeaList =
                    BIdea.GetList(
                    dbKey, where_Idea, null, null, null, EIdea.PlanUUID, EIdea.GroupUUID, EIdea.IdeaUUID);
                    // A plan node appears only if at least one selected idea belongs to it. The
                    // order follows the first appearance of each plan in the query result.
                    var anuIdea = vIdeaList.GroupBy(a => a.Planuuid);

                    rootModel.Children = new List<ExportModel>();
                    foreach (var ig in anuIdea)
                    {
                        string planUuid = ig.Key;
                        var planExportModel = new ExportModel(planUuid, rootModel);
                        rootModel.Children.Add(planExportModel);

                        // The leaf nodes created below carry Ideauuid values.
                        var anu_GI = ig.GroupBy(a => a.Groupuuid, a => a.Ideauuid);

                        planExportModel.Children = new List<ExportModel>();

                        foreach (var gi in anu_GI)
                        {
                            string groupUuid = gi.Key;
                            var groupExportModel = new ExportModel(groupUuid, planExportModel);
                            planExportModel.Children.Add(groupExportModel);
                            groupExportModel.Children = new List<ExportModel>();

                            foreach (var item in gi)
                            {
                                var keyWordExportModel = new ExportModel(item, groupExportModel);
                                groupExportModel.Children.Add(keyWordExportModel);
                            }
                        }
                    }
                    #endregion

                    break;

                case DataType.SUBLINK:

                    #region 选中的是子链接导出

                    // This case repeats the same three-level pattern for VSublink rows, filtered
                    // by an In query on SublinkUUID.
                    List<string> items_Sublink = selectedUUIds;


                    List<SqlWhere> where_Sublink = new List<SqlWhere>();
                    var whereModel_Sublink = new SqlWhere();
                    whereModel_Sublink.ColumnName = ESublink.SublinkUUID.ToString();
                    whereModel_Sublink.Search = SearchSign.In;
                    whereModel_Sublink.Value = items_Sublink.ToArray();
                    where_Sublink.Add(whereModel_Sublink);

                    List<VSublink> vSublinkList = BSublink.GetList(
                    dbKey,
                    where_Sublink,
                        null,
                        null,
                        null,
                        ESublink.PlanUUID,
                        ESublink.GroupUUID,
                        ESublink.SublinkUUID);
                    var anuSublink = vSublinkList.GroupBy(a => a.Planuuid);

                    rootModel.Children = new List<ExportModel>();
                    foreach (var ig in anuSublink)
                    {
                        string planUuid = ig.Key;
                        var planExportModel = new ExportModel(planUuid, rootModel);
                        rootModel.Children.Add(planExportModel);

                        // The leaf nodes carry Sublinkuuid values, grouped under the Groupuuid of
                        // their rows.
                        var anu_GI = ig.GroupBy(a => a.Groupuuid, a => a.Sublinkuuid);

                        planExportModel.Children = new List<ExportModel>();

                        foreach (var gi in anu_GI)
                        {
                            string groupUuid = gi.Key;
                            var groupExportModel = new ExportModel(groupUuid, planExportModel);
                            planExportModel.Children.Add(groupExportModel);
                            groupExportModel.Children = new List<ExportModel>();

                            foreach (var item in gi)
                            {
                                var keyWordExportModel = new ExportModel(item, groupExportModel);
                                groupExportModel.Children.Add(keyWordExportModel);
                            }
                        }
                    }
                    #endregion

                    break;

                case DataType.PHONE:

                    #region 选中的是移动导出

                    // This case repeats the same three-level pattern for VPhone rows, filtered by
                    // an In query on PhoneUUID.
                    List<string> items_Phone = selectedUUIds;


                    List<SqlWhere> where_Phone = new List<SqlWhere>();
                    var whereModel_Phone = new SqlWhere();
                    whereModel_Phone.ColumnName = EPhone.PhoneUUID.ToString();
                    whereModel_Phone.Search = SearchSign.In;
                    whereModel_Phone.Value = items_Phone.ToArray();
                    where_Phone.Add(whereModel_Phone);

                    List<VPhone> vPhoneList = BPhone.GetList(
                    dbKey, where_Phone, null, null, null, EPhone.PlanUUID, EPhone.GroupUUID, EPhone.PhoneUUID);
                    var anuPhone = vPhoneList.GroupBy(a => a.Planuuid);

                    rootModel.Children = new List<ExportModel>();
                    foreach (var ig in anuPhone)
                    {
                        string planUuid = ig.Key;
                        var planExportModel = new ExportModel(planUuid, rootModel);
                        rootModel.Children.Add(planExportModel);

                        // The leaf nodes carry Phoneuuid values, grouped under the Groupuuid of
                        // their rows.
                        var anu_GI = ig.GroupBy(a => a.Groupuuid, a => a.Phoneuuid);

                        planExportModel.Children = new List<ExportModel>();

                        foreach (var gi in anu_GI)
                        {
                            string groupUuid = gi.Key;
                            var groupExportModel = new ExportModel(groupUuid, planExportModel);
                            planExportModel.Children.Add(groupExportModel);
                            groupExportModel.Children = new List<ExportModel>();

                            foreach (var item in gi)
                            {
                                var keyWordExportModel = new ExportModel(item, groupExportModel);
                                groupExportModel.Children.Add(keyWordExportModel);
                            }
                        }
                    }
                    #endregion

                    break;


                case DataType.APP:

                    #region 选中的是应用导出

                    // This case repeats the same three-level pattern for VAPP rows, filtered by an
                    // In query on APPUUID.
                    List<string> items_APP = selectedUUIds;


                    List<SqlWhere> where_APP = new List<SqlWhere>();
                    var whereModel_APP = new SqlWhere();
                    whereModel_APP.ColumnName = EAPP.APPUUID.ToString();
                    whereModel_APP.Search = SearchSign.In;
                    whereModel_APP.Value = items_APP.ToArray();
                    where_APP.Add(whereModel_APP);

                    // Here the requested columns are passed as an explicit array. The other cases
                    // pass them as separate arguments.
                    List<VAPP> vAPPList = BAPP.GetList(
                    dbKey, where_APP, null, null, null, new[] { EAPP.PlanUUID, EAPP.GroupUUID, EAPP.APPUUID });
                    var anuAPP = vAPPList.GroupBy(a => a.Planuuid);

                    rootModel.Children = new List<ExportModel>();
                    foreach (var ig in anuAPP)
                    {
                        string planUuid = ig.Key;
                        var planExportModel = new ExportModel(planUuid, rootModel);
                        rootModel.Children.Add(planExportModel);

                        // The leaf nodes carry APPuuid values, grouped under the Groupuuid of
                        // their rows.
                        var anu_GI = ig.GroupBy(a => a.Groupuuid, a => a.APPuuid);

                        planExportModel.Children = new List<ExportModel>();

                        foreach (var gi in anu_GI)
                        {
                            string groupUuid = gi.Key;
                            var groupExportModel = new ExportModel(groupUuid, planExportModel);
                            planExportModel.Children.Add(groupExportModel);
                            groupExportModel.Children = new List<ExportModel>();

                            foreach (var item in gi)
                            {
                                var keyWordExportModel = new ExportModel(item, groupExportModel);
                                groupExportModel.Children.Add(keyWordExportModel);
                            }
                        }
                    }
                    #endregion

                    break;

                case DataType.ADVANCEDCSS:

                    #region 选中的是高级css导出

                    // This case repeats the same three-level pattern for VAdvancedCss rows. They
                    // are filtered on AdvancedCssUuid and read with PlanUuid and GroupUuid.
                    List<string> items_AdvancedCss = selectedUUIds;


                    List<SqlWhere> where_AdvancedCss = new List<SqlWhere>();
                    var whereModel_AdvancedCss = new SqlWhere();
                    whereModel_AdvancedCss.ColumnName = EAdvancedCss.AdvancedCssUuid.ToString();
                    whereModel_AdvancedCss.Search = SearchSign.In;
                    whereModel_AdvancedCss.Value = items_AdvancedCss.ToArray();
                    where_AdvancedCss.Add(whereModel_AdvancedCss);

                    List<VAdvancedCss> vAdvancedCssList =
                    BAdvancedCss.GetList(
                    dbKey, where_AdvancedCss, null, null, null, EAdvancedCss.PlanUuid, EAdvancedCss.GroupUuid, EAdvancedCss.AdvancedCssUuid);
                    var anuAdvancedCss = vAdvancedCssList.GroupBy(a => a.Planuuid);

                    rootModel.Children = new List<ExportModel>();
                    foreach (var ig in anuAdvancedCss)
                    {
                        string planUuid = ig.Key;
                        var planExportModel = new ExportModel(planUuid, rootModel);
                        rootModel.Children.Add(planExportModel);

                        // The leaf nodes carry AdvancedCssUuid values.
                        var anu_GI = ig.GroupBy(a => a.Groupuuid, a => a.AdvancedCssUuid);

                        planExportModel.Children = new List<ExportModel>();

                        foreach (var gi in anu_GI)
                        {
                            string groupUuid = gi.Key;
                            var groupExportModel = new ExportModel(groupUuid, planExportModel);
                            planExportModel.Children.Add(groupExportModel);
                            groupExportModel.Children = new List<ExportModel>();

                            foreach (var item in gi)
                            {
                                var keyWordExportModel = new ExportModel(item, groupExportModel);
                                groupExportModel.Children.Add(keyWordExportModel);
                            }
                        }
                    }
                    #endregion

                    break;

                case DataType.ADVANCEDAPP:

                    #region 选中的是高级app导出

                    // This case repeats the same three-level pattern for VAdvancedAPP rows,
                    // filtered by an In query on AdvancedAPPUuid.
                    List<string> items_AdvancedAPP = selectedUUIds;


                    List<SqlWhere> where_AdvancedAPP = new List<SqlWhere>();
                    var whereModel_AdvancedAPP = new SqlWhere();
                    whereModel_AdvancedAPP.ColumnName = EAdvancedAPP.AdvancedAPPUuid.ToString();
                    whereModel_AdvancedAPP.Search = SearchSign.In;
                    whereModel_AdvancedAPP.Value = items_AdvancedAPP.ToArray();
                    where_AdvancedAPP.Add(whereModel_AdvancedAPP);

                    List<VAdvancedAPP> vAdvancedAPPList =
                    BAdvancedAPP.GetList(
                    dbKey, where_AdvancedAPP, null, null, null, EAdvancedAPP.PlanUuid, EAdvancedAPP.GroupUuid, EAdvancedAPP.AdvancedAPPUuid);
                    var anuAdvancedAPP = vAdvancedAPPList.GroupBy(a => a.Planuuid);

                    rootModel.Children = new List<ExportModel>();
                    foreach (var ig in anuAdvancedAPP)
                    {
                        string planUuid = ig.Key;
                        var planExportModel = new ExportModel(planUuid, rootModel);
                        rootModel.Children.Add(planExportModel);

                        // The leaf nodes carry AdvancedAPPUuid values.
                        var anu_GI = ig.GroupBy(a => a.Groupuuid, a => a.AdvancedAPPUuid);

                        planExportModel.Children = new List<ExportModel>();

                        foreach (var gi in anu_GI)
                        {
                            string groupUuid = gi.Key;
                            var groupExportModel = new ExportModel(groupUuid, planExportModel);
                            planExportModel.Children.Add(groupExportModel);
                            groupExportModel.Children = new List<ExportModel>();

                            foreach (var item in gi)
                            {
                                var keyWordExportModel = new ExportModel(item, groupExportModel);
                                groupExportModel.Children.Add(keyWordExportModel);
                            }
                        }
                    }
                    #endregion

                    break;

                case DataType.ADVANCEDGOLDEN:

                    #region 选中的是高级golden导出

                    // This case repeats the same three-level pattern for VAdvancedGolden rows,
                    // filtered by an In query on AdvancedGoldenUuid.
                    List<string> items_AdvancedGolden = selectedUUIds;


                    List<SqlWhere> where_AdvancedGolden = new List<SqlWhere>();
                    var whereModel_AdvancedGolden = new SqlWhere();
                    whereModel_AdvancedGolden.ColumnName = EAdvancedGolden.AdvancedGoldenUuid.ToString();
                    whereModel_AdvancedGolden.Search = SearchSign.In;
                    whereModel_AdvancedGolden.Value = items_AdvancedGolden.ToArray();
                    where_AdvancedGolden.Add(whereModel_AdvancedGolden);

                    List<VAdvancedGolden> vAdvancedGoldenList =
                    BAdvancedGolden.GetList(
                    dbKey, where_AdvancedGolden, null, null, null, EAdvancedGolden.PlanUuid, EAdvancedGolden.GroupUuid, EAdvancedGolden.AdvancedGoldenUuid);
                    var anuAdvancedGolden = vAdvancedGoldenList.GroupBy(a => a.Planuuid);

                    rootModel.Children = new List<ExportModel>();
                    foreach (var ig in anuAdvancedGolden)
                    {
                        string planUuid = ig.Key;
                        var planExportModel = new ExportModel(planUuid, rootModel);
                        rootModel.Children.Add(planExportModel);

                        // The leaf nodes carry AdvancedGoldenUuid values.
                        var anu_GI = ig.GroupBy(a => a.Groupuuid, a => a.AdvancedGoldenUuid);

                        planExportModel.Children = new List<ExportModel>();

                        foreach (var gi in anu_GI)
                        {
                            string groupUuid = gi.Key;
                            var groupExportModel = new ExportModel(groupUuid, planExportModel);
                            planExportModel.Children.Add(groupExportModel);
                            groupExportModel.Children = new List<ExportModel>();

                            foreach (var item in gi)
                            {
                                var keyWordExportModel = new ExportModel(item, groupExportModel);
                                groupExportModel.Children.Add(keyWordExportModel);
                            }
                        }
                    }
                    #endregion

                    break;

                case DataType.ADVANCEDIMGLINK:

                    #region 选中的是高级imglink导出

                    // This case repeats the same three-level pattern for VAdvancedImgLink rows,
                    // filtered by an In query on AdvancedImgLinkUuid.
                    List<string> items_AdvancedImgLink = selectedUUIds;


                    List<SqlWhere> where_AdvancedImgLink = new List<SqlWhere>();
                    var whereModel_AdvancedImgLink = new SqlWhere();
                    whereModel_AdvancedImgLink.ColumnName = EAdvancedImgLink.AdvancedImgLinkUuid.ToString();
                    whereModel_AdvancedImgLink.Search = SearchSign.In;
                    whereModel_AdvancedImgLink.Value = items_AdvancedImgLink.ToArray();
                    where_AdvancedImgLink.Add(whereModel_AdvancedImgLink);

                    List<VAdvancedImgLink> vAdvancedImgLinkList =
                    BAdvancedImgLink.GetList(
                    dbKey, where_AdvancedImgLink, null, null, null, EAdvancedImgLink.PlanUuid, EAdvancedImgLink.GroupUuid, EAdvancedImgLink.AdvancedImgLinkUuid);
                    var anuAdvancedImgLink = vAdvancedImgLinkList.GroupBy(a => a.Planuuid);

                    rootModel.Children = new List<ExportModel>();
                    foreach (var ig in anuAdvancedImgLink)
                    {
                        string planUuid = ig.Key;
                        var planExportModel = new ExportModel(planUuid, rootModel);
                        rootModel.Children.Add(planExportModel);

                        // The leaf nodes carry AdvancedImgLinkUuid values.
                        var anu_GI = ig.GroupBy(a => a.Groupuuid, a => a.AdvancedImgLinkUuid);

                        planExportModel.Children = new List<ExportModel>();

                        foreach (var gi in anu_GI)
                        {
                            string groupUuid = gi.Key;
                            var groupExportModel = new ExportModel(groupUuid, planExportModel);
                            planExportModel.Children.Add(groupExportModel);
                            groupExportModel.Children = new List<ExportModel>();

                            foreach (var item in gi)
                            {
                                var keyWordExportModel = new ExportModel(item, groupExportModel);
                                groupExportModel.Children.Add(keyWordExportModel);
                            }
                        }
                    }
                    #endregion

                    break;
            }

            // In every case except PLAN, a selection whose uuids match no rows returns the root
            // with an empty Children list.
            return rootModel;
        }

        /// <summary>
        /// 将Datatable 中的数据导出并保存到CSV文件中
        /// </summary>
        /// <param name="filePath">保存文件的路径</param>
        /// <param name="dt">需要导出保存的 data table</param>
        public static void DataTableExportToCSV(string filePath, DataTable dt)
        {
            // sw is declared outside the try so the finally block can flush and close it. If
            // opening the file throws, sw stays null and nothing is closed.
            StreamWriter sw = null;
            try
            {
                // FileMode.Create replaces any existing file at filePath. Encoding.Unicode writes
                // UTF-16 little-endian text, which starts with a byte order mark.
                sw = new StreamWriter(new FileStream(filePath, FileMode.Create), Encoding.Unicode);

                var textTop = new StringBuilder();
                var textOther = new StringBuilder();
                // 首先写入title
                foreach (DataColumn c in dt.Columns)
                {
                    // The header uses column captions, not column names, each followed by a tab.
                    textTop.Append(c.Caption);
                    textTop.Append("\t");
                }
                // The trailing tab is dropped here. With zero columns the builder is empty, so
                // Remove(-1, 1) throws; the catch below then shows the error in a dialog.
                textTop.Remove(textTop.Length - 1, 1);
                sw.WriteLine(textTop);

                // Each data row becomes one line of tab-separated fields. textOther is reused and
                // cleared at the start of every row.
                for (int row = 0; row < dt.Rows.Count; row++)
                {
                    textOther.Remove(0, textOther.Length);
                    foreach (DataColumn column in dt.Columns)
                    {
                        // Values are read by column name. A DBNull value converts to an empty
                        // string.
                        string text = dt.Rows[row][column.ColumnName].ToString();
                        // Embedded double quotes are doubled, for example a"b becomes a""b. Such a
                        // field is then wrapped below.
                        if (text.IndexOfAny(new[] { '\"' }) != -1)
                        {
                            text = text.Replace("\"", "\"\"");
                        }
                        // A field is wrapped in quotes when it contains a quote, comma, tab or
                        // line break, so such characters stay inside the value.
                        if (text.IndexOfAny(new[] { '\"', ',', '\t', '\r', '\n' }) != -1)
                        {
                            text = string.Format("\"{0}\"", text);
                        }
                        textOther.Append(text);
                        textOther.Append("\t");
                    }
                    // The last field's trailing tab is removed before the line is written.
                    textOther.Remove(textOther.Length - 1, 1);
                    sw.WriteLine(textOther);
                }
            }
            catch (Exception e)
            {
                // Any failure, such as an unwritable path, is shown in a dialog owned by the main
                // window and is not rethrown. The caller therefore cannot tell that the file is
                // missing or only partly written.
                MessageDialog.Show(MainManager.MainWindow, e.Message);
            }
            finally
            {
                if (sw != null)
                {
                    // Flush and Close write out the buffered text and release the file. This also
                    // happens after an exception part-way through the rows, which leaves the rows
                    // written so far in the file.
                    sw.Flush();
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// 将Datatable 中的数据转换为 字符串
        /// </summary>
        /// <param name="dt">需要转换的 data table</param>
        public static string DataTableToString(DataTable dt)
        {
            // The result is the header line followed by one line per row. It uses the same tab
            // layout as DataTableExportToCSV.
            string result = string.Empty;
            // text collects the whole output and keeps whatever was appended before any exception.
            var text = new StringBuilder();
            try
            {
                // 首先写入title
                foreach (DataColumn c in dt.Columns)
                {
                    text.Append(c.Caption);
                    text.Append("\t");
                }
                // The trailing tab is removed and the header is ended with Environment.NewLine.
                // With zero columns, Remove throws, the exception is swallowed, and an empty
                // string is returned.
                text.Remove(text.Length - 1, 1);
                text.AppendLine();

                var textOne = new StringBuilder();
                for (int row = 0; row < dt.Rows.Count; row++)
                {
                    // textOne holds one row at a time and is cleared before each row is built.
                    textOne.Remove(0, textOne.Length);
                    foreach (DataColumn column in dt.Columns)
                    {
                        // A DBNull value converts to an empty string, so null cells become empty
                        // fields.
                        string singleWord = dt.Rows[row][column.ColumnName].ToString();
                        // A quote, comma, tab or line break in a value triggers both the doubling
                        // and the wrapping. For example, a"b becomes "a""b", and x,y becomes "x,y".
                        if (singleWord.IndexOfAny(new[] { '\"', ',', '\t', '\r', '\n' }) != -1)
                        {
                            singleWord = string.Format("\"{0}\"", singleWord.Replace("\"", "\"\""));
                        }

                        textOne.Append(singleWord);
                        textOne.Append("\t");
                    }
                    // The last field's trailing tab is removed before the row is appended as its
                    // own line.
                    textOne.Remove(textOne.Length - 1, 1);
                    text.AppendLine(textOne.ToString());
                }
            }
            catch (Exception)
            {
            }
            // Exceptions are ignored, and the text built before a failure is returned. A failure
            // part-way therefore yields the header and the rows finished so far.
            result = text.ToString();

            return result;
        }

        /// <summary>
        /// Joins the ids into one string of single-quoted, comma-separated values; for example, a
        /// and b give 'a','b'. A null or empty sequence returns an empty string. Count() enumerates
        /// the sequence once before the loop enumerates it again.
        /// </summary>
        private static string GetSqlIn(IEnumerable<string> lstIds)
        {
            string result = string.Empty;
            if (lstIds == null || lstIds.Count() == 0)
            {
                return result;
            }
            var temp = new StringBuilder();
            foreach (string item in lstIds)
            {
                temp.Append("'");
                temp.Append(item);
                temp.Append("',");
            }
            // TrimEnd removes the comma left after the last item.
            result = temp.ToString().TrimEnd(',');

            return result;
        }
    }
}
