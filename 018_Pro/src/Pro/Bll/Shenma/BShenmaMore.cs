using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pro.Common;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using Pro.ProjectInterfaces;

namespace Pro.Bll.Shenma
{
    /// <summary>
    /// Choices the grids' filter popups and editors offer (text shown, value stored).
    /// </summary>
    public static class ShenmaComboSources
    {
        public static List<MyItem> Of<TEnum>(params TEnum[] values) where TEnum : struct
        {
            IEnumerable<TEnum> all = values != null && values.Length > 0 ? values : Enum.GetValues(typeof(TEnum)).Cast<TEnum>();
            List<MyItem> items = new List<MyItem>();
            foreach (TEnum v in all)
            {
                Enum e = (Enum)(object)v;
                string text = e.GetAttachBinderData();
                if (string.IsNullOrEmpty(text)) text = e.ToString();
                if (items.Any(i => Equals(i.Value, v))) continue;
                items.Add(new MyItem { Text = text, Value = v });
            }
            return items;
        }

        public static List<MyItem> Pause()
        {
            return new List<MyItem>
            {
                new MyItem { Text = "启用", Value = ShenmaEnum.Status.enable },
                new MyItem { Text = "暂停", Value = ShenmaEnum.Status.Pasue }
            };
        }

        public static List<MyItem> Tag()
        {
            return new List<MyItem>
            {
                new MyItem { Text = "未修改", Value = ShenmaEnum.OnlineType.Default },
                new MyItem { Text = "新增", Value = ShenmaEnum.OnlineType.Add },
                new MyItem { Text = "修改", Value = ShenmaEnum.OnlineType.Update },
                new MyItem { Text = "删除", Value = ShenmaEnum.OnlineType.Delete }
            };
        }

        /// <summary>The online states of one kind (the names that start with Shenma_Kind_).</summary>
        public static List<MyItem> OnlineStatus(string kind)
        {
            return Of(Enum.GetValues(typeof(ShenmaEnum.OnlineStatus)).Cast<ShenmaEnum.OnlineStatus>()
                .Where(s => s.ToString().StartsWith("Shenma_" + kind + "_", StringComparison.OrdinalIgnoreCase)).Distinct().ToArray());
        }
    }

    /// <summary>
    /// The tree of the editor: the signed-in user's Shenma accounts.
    /// </summary>
    public static class BUser
    {
        /// <summary>The account nodes under the root: one per account of the user.</summary>
        public static List<TreeBaseModel> GetShenmaUserChildren(TreeBaseModel root)
        {
            List<TreeBaseModel> result = new List<TreeBaseModel>();
            foreach (ISettingItem user in ShenmaGlobal.CurrentUserList.ToList())
            {
                DBKey key = new DBKey { Type = DBType.Shenma, Key = user.AccountID };
                EditorTreeModel node = new EditorTreeModel(key, root, TreeItemType.Account, user.AccountName, user.AccountUuid, user.AccountID,
                    BAccount.GetAccountChildren, BAccount.SetAccountFlag, TreeEnum.StateType.Default, 0);
                result.Add(node);
            }
            return result;
        }

        /// <summary>Makes the user the current account of the editor.</summary>
        public static void SetShenmaCurrentUser(ISettingItem user)
        {
            if (user == null) return;
            ShenmaGlobal.CurrentUser = user;
            ShenmaGlobal.CurrentDBKey = new DBKey { Type = DBType.Shenma, Key = user.AccountID };
            ShenmaGlobal.CurrentAccount = BAccount.GetMAccount(ShenmaGlobal.CurrentDBKey) as VAccount
                ?? new VAccount { Accountuuid = user.AccountUuid, AccountID = MyConvert.ToLong(user.AccountID), AccountName = user.AccountName };
        }
    }

    public partial class BAccount
    {
        /// <summary>The account row of the current account (the grid's account).</summary>
        public static VAccount CurrentAccount
        {
            get { return ShenmaGlobal.CurrentAccount; }
        }

        /// <summary>The local account row of a database (null when the account was never downloaded).</summary>
        public static MAccount GetMAccount(DBKey key)
        {
            return Table(key).GetList(null, null).FirstOrDefault();
        }

        /// <summary>Fills the user's fields from the local account row.</summary>
        public static void InitUserInfo(ref ISettingItem user)
        {
            if (user == null) return;
            MAccount account = GetMAccount(new DBKey { Type = DBType.Shenma, Key = user.AccountID });
            if (account != null && string.IsNullOrEmpty(user.AccountName)) user.AccountName = account.AccountName;
        }

        /// <summary>Writes the user's name and id into the local account row (made when missing).</summary>
        public static void SynAccountInfo(DBKey key, ISettingItem user, bool force)
        {
            if (key == null || user == null) return;
            VAccount account = Table(key).GetList(null, null).FirstOrDefault();
            if (account == null)
            {
                account = new VAccount { Accountuuid = string.IsNullOrEmpty(user.AccountUuid) ? MyTools.NewGuid() : user.AccountUuid, AccountID = MyConvert.ToLong(user.AccountID), AccountName = user.AccountName, CreateTime = DateTime.Now, UpdateTime = DateTime.Now };
                Table(key).Insert(new[] { account });
            }
            else if (force || account.AccountName != user.AccountName)
            {
                account.AccountName = user.AccountName;
                Table(key).Update(new[] { account }, "AccountName");
            }
        }

        /// <summary>Sets the columns that are set on model on the rows the conditions select.</summary>
        public static int Update(DBKey key, MAccount model, List<SqlWhere> wheres)
        {
            return UpdateSet(key, model, wheres);
        }

        public static void AccountEditor(DBKey key, VAccount model, SelectedData data, AsyncCallback callback, params EAccount[] columns)
        {
            RunEdit(AccountKey(key), model, data, callback, columns);
        }

        public static void AccountRestore(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunRestore(AccountKey(key), data, callback);
        }

        /// <summary>The plan nodes of an account node.</summary>
        public static List<TreeBaseModel> GetAccountChildren(TreeBaseModel account)
        {
            List<TreeBaseModel> result = new List<TreeBaseModel>();
            foreach (VPlan plan in BPlan.GetList(account.MKey, null, new List<SqlSort> { new SqlSort { ColumnName = EPlan.PlanName.ToString() } })
                .Where(p => p.Tag != ShenmaEnum.OnlineType.Delete))
            {
                result.Add(new EditorTreeModel(account.MKey, account, TreeItemType.Plan, plan.PlanName, plan.Planuuid, plan.PlanId.ToString(),
                    BPlan.GetPlanChildren, BPlan.SetPlanFlag, ShenmaConverterToTree.OnlineTypeConverterToTree(plan.Tag), plan.LocalState, null));
            }
            return result;
        }

        /// <summary>The plan nodes of an account node of the export tree (ticked, with their groups).</summary>
        public static List<TreeBaseModel> GetAccountChildrenByExport(TreeBaseModel account)
        {
            List<TreeBaseModel> result = new List<TreeBaseModel>();
            foreach (VPlan plan in BPlan.GetList(account.MKey, null, new List<SqlSort> { new SqlSort { ColumnName = EPlan.PlanName.ToString() } }))
            {
                ExportTreeModel node = new ExportTreeModel(account.MKey, account, TreeItemType.Plan, plan.PlanName, plan.Planuuid, p =>
                {
                    List<TreeBaseModel> groups = new List<TreeBaseModel>();
                    foreach (VGroup g in BGroup.GetList(p.MKey, Where(EGroup.Planuuid, p.Uuid)))
                        groups.Add(new ExportTreeModel(p.MKey, p, TreeItemType.Group, g.GroupName, g.Groupuuid, null) { CheckState = p.CheckState, HasLoaded = true });
                    return groups;
                });
                node.CheckState = account.CheckState;
                result.Add(node);
            }
            return result;
        }

        /// <summary>Marks an account node in error when one of its plans is.</summary>
        public static void SetAccountFlag(TreeBaseModel node)
        {
            if (node == null || node.MKey == null) return;
            int errors = BPlan.Table(node.MKey).Count(new List<SqlWhere> { new SqlWhere { ColumnName = EPlan.LocalState.ToString(), Search = SearchSign.UnEqual, Value = 0 } });
            node.ItemError = errors > 0 ? TreeEnum.ErrorType.Error : TreeEnum.ErrorType.None;
        }

        internal static List<SqlWhere> Where<TCol>(TCol column, object value)
        {
            return new List<SqlWhere> { new SqlWhere { ColumnName = column.ToString(), Search = SearchSign.Equal, Value = value } };
        }
    }

    public partial class BPlan
    {
        public static List<MyItem> GeOnlineStatusComboBoxSource() { return ShenmaComboSources.OnlineStatus("Plan"); }
        public static List<MyItem> GetPauseComboBoxSource() { return ShenmaComboSources.Pause(); }
        public static List<MyItem> GetTagComboBoxSource() { return ShenmaComboSources.Tag(); }
        public static List<MyItem> GeShowProbComboBoxSource() { return ShenmaComboSources.Of<ShenmaEnum.ShowProbType>(); }

        public static List<MyItem> GeIsDynamicCreativeComboBoxSource()
        {
            return new List<MyItem> { new MyItem { Text = "开启", Value = true }, new MyItem { Text = "关闭", Value = false } };
        }

        /// <summary>The plans as choices: name shown, uuid as value, platform id as Id.</summary>
        public static List<MyItem> GetPlanComboBoxSource(DBKey key)
        {
            return GetList(key, null, new List<SqlSort> { new SqlSort { ColumnName = EPlan.PlanName.ToString() } })
                .Where(p => p.Tag != ShenmaEnum.OnlineType.Delete)
                .Select(p => new MyItem { Text = p.PlanName, Value = p.Planuuid, Id = p.PlanId }).ToList();
        }

        /// <summary>The group nodes of a plan node.</summary>
        public static List<TreeBaseModel> GetPlanChildren(TreeBaseModel plan)
        {
            List<TreeBaseModel> result = new List<TreeBaseModel>();
            foreach (VGroup group in BGroup.GetList(plan.MKey, BAccount.Where(EGroup.Planuuid, plan.Uuid), new List<SqlSort> { new SqlSort { ColumnName = EGroup.GroupName.ToString() } })
                .Where(g => g.Tag != ShenmaEnum.OnlineType.Delete))
            {
                result.Add(new EditorTreeModel(plan.MKey, plan, TreeItemType.Group, group.GroupName, group.Groupuuid, group.GroupID.ToString(),
                    BGroup.GetGroupChildren, BGroup.SetGroupFlag, ShenmaConverterToTree.OnlineTypeConverterToTree(group.Tag), group.LocalState, null));
            }
            return result;
        }

        /// <summary>Shows a plan node's state (its tag) and whether it or a group of it is in error.</summary>
        public static void SetPlanFlag(TreeBaseModel node)
        {
            if (node == null || node.MKey == null) return;
            VPlan plan = GetViewModel(node.MKey, node.Uuid);
            if (plan == null) return;
            node.Name = plan.PlanName;
            node.ItemState = ShenmaConverterToTree.OnlineTypeConverterToTree(plan.Tag);
            int errors = BGroup.Table(node.MKey).Count(new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EGroup.Planuuid.ToString(), Search = SearchSign.Equal, Value = plan.Planuuid },
                new SqlWhere { ColumnName = EGroup.LocalState.ToString(), Connection = ConnectionSign.And, Search = SearchSign.UnEqual, Value = 0 }
            });
            node.ItemError = plan.LocalState != 0 || errors > 0 ? TreeEnum.ErrorType.Error : TreeEnum.ErrorType.None;
        }

        /// <summary>Writes into a plan row whether one of its groups is in error (LocalState).</summary>
        public static void SetPlanState(DBKey key, string planuuid)
        {
            VPlan plan = GetViewModel(key, planuuid);
            if (plan == null) return;
            int errors = BGroup.Table(key).Count(new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EGroup.Planuuid.ToString(), Search = SearchSign.Equal, Value = planuuid },
                new SqlWhere { ColumnName = EGroup.LocalState.ToString(), Connection = ConnectionSign.And, Search = SearchSign.UnEqual, Value = 0 }
            });
            if (errors > 0 && plan.LocalState == 0)
            {
                plan.LocalState = (long)ShenmaEnum.ErrorCode.Error;
                Table(key).Update(new[] { plan }, EPlan.LocalState.ToString());
            }
        }

        public static void SetPlanState(DBKey key, List<string> planuuids)
        {
            foreach (string uuid in planuuids ?? new List<string>()) SetPlanState(key, uuid);
        }

        public static List<VPlan> GetListByPlanId(DBKey key, params string[] planIds)
        {
            return GetIn(key, EPlan.PlanId, planIds.Select(s => MyConvert.ToLong(s)).Cast<object>());
        }

        /// <summary>The plans that have a change to upload in them or under them.</summary>
        public static List<VPlan> GetModifyPlans(DBKey key)
        {
            HashSet<string> changed = new HashSet<string>();
            List<SqlWhere> tagged = new List<SqlWhere> { new SqlWhere { ColumnName = "Tag", Search = SearchSign.UnEqual, Value = (int)ShenmaEnum.OnlineType.Default } };
            foreach (VPlan p in GetList(key, tagged)) changed.Add(p.Planuuid);
            foreach (VGroup g in BGroup.GetList(key, tagged)) changed.Add(g.Planuuid);
            foreach (VKeyWord k in BKeyWord.GetList(key, tagged)) changed.Add(k.Planuuid);
            foreach (VIdea i in BIdea.GetList(key, tagged)) changed.Add(i.Planuuid);
            foreach (VSublink s in BSublink.GetList(key, tagged)) changed.Add(s.Planuuid);
            foreach (VPhone s in BPhone.GetList(key, tagged)) changed.Add(s.Planuuid);
            foreach (VAPP s in BAPP.GetList(key, tagged)) changed.Add(s.Planuuid);
            return GetList(key, null, new List<SqlSort> { new SqlSort { ColumnName = EPlan.PlanName.ToString() } }).Where(p => changed.Contains(p.Planuuid)).ToList();
        }

        /// <summary>The plans (with their regions) of the keywords of the given ids.</summary>
        public static List<MPlan> GetPlanRegionsByKeywordids(DBKey key, params string[] keywordIds)
        {
            List<string> planuuids = BKeyWord.GetIn(key, EKeyWord.KeyWordID, keywordIds.Select(s => MyConvert.ToLong(s)).Cast<object>()).Select(k => k.Planuuid).Distinct().ToList();
            return GetViewModel(key, planuuids).Cast<MPlan>().ToList();
        }

        public static List<MPlan> GetPlanRegionsByPlanids(DBKey key, params long[] planIds)
        {
            return GetIn(key, EPlan.PlanId, planIds.Cast<object>()).Cast<MPlan>().ToList();
        }

        public static List<MPlan> GetPlanRegionsByPlanids(DBKey key, params string[] planIds)
        {
            return GetPlanRegionsByPlanids(key, planIds.Select(s => MyConvert.ToLong(s)).ToArray());
        }

        public static List<MPlan> GetTreePlans(DBKey key)
        {
            return GetList(key, null, new List<SqlSort> { new SqlSort { ColumnName = EPlan.PlanName.ToString() } })
                .Where(p => p.Tag != ShenmaEnum.OnlineType.Delete).Cast<MPlan>().ToList();
        }

        /// <summary>The plans a new group, keyword ... may be added to (not deleted).</summary>
        public static List<MPlan> GetSubChildAddTreePlans(DBKey key)
        {
            return GetTreePlans(key);
        }

        /// <summary>
        /// Deletes the rows under the plans (groups and everything in them); with
        /// deletePlans the plans too.
        /// </summary>
        public static void PlanDeleteSubset(DBKey key, List<string> planuuids, bool deletePlans, DataType type = DataType.PlanSubsetAll)
        {
            if (planuuids == null || planuuids.Count == 0) return;
            DBKey k = AccountKey(key);
            BGroup.DeleteByParents(k, "Planuuid", planuuids);
            BKeyWord.DeleteByParents(k, "Planuuid", planuuids);
            BIdea.DeleteByParents(k, "Planuuid", planuuids);
            BSublink.DeleteByParents(k, "Planuuid", planuuids);
            BPhone.DeleteByParents(k, "Planuuid", planuuids);
            BAPP.DeleteByParents(k, "Planuuid", planuuids);
            BAdvancedAPP.DeleteByParents(k, "Planuuid", planuuids);
            BAdvancedCss.DeleteByParents(k, "Planuuid", planuuids);
            if (deletePlans) DeleteByParents(k, "Planuuid", planuuids);
        }
    }

    public partial class BGroup
    {
        public static List<MyItem> GeOnlineStatusComboBoxSource() { return ShenmaComboSources.OnlineStatus("Group"); }
        public static List<MyItem> GetPauseComboBoxSource() { return ShenmaComboSources.Pause(); }
        public static List<MyItem> GetTagComboBoxSource() { return ShenmaComboSources.Tag(); }

        public static List<MyItem> GeAdPlatformOSComboBoxSource()
        {
            return ShenmaComboSources.Of(ShenmaEnum.AdPlatform.IOS, ShenmaEnum.AdPlatform.Android, ShenmaEnum.AdPlatform.Other,
                ShenmaEnum.AdPlatform.IOS_Android, ShenmaEnum.AdPlatform.IOS_Other, ShenmaEnum.AdPlatform.Android_Other, ShenmaEnum.AdPlatform.IOS_Android_Other);
        }

        /// <summary>The three systems a group can serve, as check-box choices.</summary>
        public static List<MyItem> GeAdPlatformOSComCheckBoxSource()
        {
            return ShenmaComboSources.Of(ShenmaEnum.AdPlatform.IOS, ShenmaEnum.AdPlatform.Android, ShenmaEnum.AdPlatform.Other);
        }

        /// <summary>Groups have no child nodes in the tree.</summary>
        public static List<TreeBaseModel> GetGroupChildren(TreeBaseModel group)
        {
            return new List<TreeBaseModel>();
        }

        public static void SetGroupFlag(TreeBaseModel node)
        {
            if (node == null || node.MKey == null) return;
            VGroup group = GetViewModel(node.MKey, node.Uuid);
            if (group == null) return;
            node.Name = group.GroupName;
            node.ItemState = ShenmaConverterToTree.OnlineTypeConverterToTree(group.Tag);
            int errors = BKeyWord.Table(node.MKey).Count(new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EKeyWord.Groupuuid.ToString(), Search = SearchSign.Equal, Value = group.Groupuuid },
                new SqlWhere { ColumnName = EKeyWord.LocalState.ToString(), Connection = ConnectionSign.And, Search = SearchSign.UnEqual, Value = 0 }
            });
            node.ItemError = group.LocalState != 0 || errors > 0 ? TreeEnum.ErrorType.Error : TreeEnum.ErrorType.None;
        }

        /// <summary>Writes into a group row whether one of its keywords is in error.</summary>
        public static void SetGroupState(DBKey key, string groupuuid)
        {
            VGroup group = GetViewModel(key, groupuuid);
            if (group == null) return;
            int errors = BKeyWord.Table(key).Count(new List<SqlWhere>
            {
                new SqlWhere { ColumnName = EKeyWord.Groupuuid.ToString(), Search = SearchSign.Equal, Value = groupuuid },
                new SqlWhere { ColumnName = EKeyWord.LocalState.ToString(), Connection = ConnectionSign.And, Search = SearchSign.UnEqual, Value = 0 }
            });
            if (errors > 0 && group.LocalState == 0)
            {
                group.LocalState = (long)ShenmaEnum.ErrorCode.Error;
                Table(key).Update(new[] { group }, EGroup.LocalState.ToString());
            }
        }

        public static void SetGroupState(DBKey key, List<string> groupuuids)
        {
            foreach (string uuid in groupuuids ?? new List<string>()) SetGroupState(key, uuid);
        }

        public static List<VGroup> GetListByGroupId(DBKey key, params string[] groupIds)
        {
            return GetIn(key, EGroup.GroupID, groupIds.Select(s => MyConvert.ToLong(s)).Cast<object>());
        }

        /// <summary>The groups of a plan (by its platform id), with the columns given.</summary>
        public static List<MGroup> GetTreeGroups(DBKey key, string planId, params EGroup[] columns)
        {
            return GetList(key, BAccount.Where(EGroup.PlanID, MyConvert.ToLong(planId)), new List<SqlSort> { new SqlSort { ColumnName = EGroup.GroupName.ToString() } })
                .Where(g => g.Tag != ShenmaEnum.OnlineType.Delete).Cast<MGroup>().ToList();
        }

        public static List<MGroup> GetSubChildAddTreeGroups(DBKey key, string planuuid)
        {
            return GetList(key, BAccount.Where(EGroup.Planuuid, planuuid), new List<SqlSort> { new SqlSort { ColumnName = EGroup.GroupName.ToString() } })
                .Where(g => g.Tag != ShenmaEnum.OnlineType.Delete).Cast<MGroup>().ToList();
        }

        /// <summary>Adds a new local group (to be uploaded).</summary>
        public static void GroupAdd(DBKey key, VGroup group, AsyncCallback callback)
        {
            DBKey k = AccountKey(key);
            RunJob(new List<VGroup> { group }, callback, g =>
            {
                if (string.IsNullOrEmpty(g.Groupuuid)) g.Groupuuid = MyTools.NewGuid();
                g.Tag = ShenmaEnum.OnlineType.Add;
                g.CreateTime = g.UpdateTime = DateTime.Now;
                SetRepeatTag(g);
                Table(k).Insert(new[] { g });
                return g;
            }, done => RepeatValidation(k, done.Select(g => g.Planuuid).Distinct().ToList()));
        }

        public static void GroupModifyPrice(DBKey key, SelectedData data, MyPriceHelper helper, AsyncCallback callback)
        {
            RunModifyPrice(AccountKey(key), data, helper, callback, EGroup.Price.ToString());
        }

        /// <summary>Deletes the rows under the groups; with deleteGroups the groups too.</summary>
        public static void GroupDeleteSubset(DBKey key, List<string> groupuuids, bool deleteGroups, DataType type = DataType.GroupSubsetAll)
        {
            if (groupuuids == null || groupuuids.Count == 0) return;
            DBKey k = AccountKey(key);
            BKeyWord.DeleteByParents(k, "Groupuuid", groupuuids);
            BIdea.DeleteByParents(k, "Groupuuid", groupuuids);
            BSublink.DeleteByParents(k, "Groupuuid", groupuuids);
            BPhone.DeleteByParents(k, "Groupuuid", groupuuids);
            BAPP.DeleteByParents(k, "Groupuuid", groupuuids);
            BAdvancedAPP.DeleteByParents(k, "Groupuuid", groupuuids);
            BAdvancedCss.DeleteByParents(k, "Groupuuid", groupuuids);
            if (deleteGroups) DeleteByParents(k, "Groupuuid", groupuuids);
        }
    }

    public partial class BKeyWord
    {
        public static List<MyItem> GeOnlineStatusComboBoxSource() { return ShenmaComboSources.OnlineStatus("KeyWord"); }
        public static List<MyItem> GetPauseComboBoxSource() { return ShenmaComboSources.Pause(); }
        public static List<MyItem> GetTagComboBoxSource() { return ShenmaComboSources.Tag(); }

        public static List<MyItem> GetMatchTypeComboBoxSource()
        {
            return new List<MyItem>
            {
                new MyItem { Text = "精确", Value = ShenmaEnum.MatchType.Shenma_MathType_Exacet },
                new MyItem { Text = "短语", Value = ShenmaEnum.MatchType.Shenma_MathType_GroupCore },
                new MyItem { Text = "广泛", Value = ShenmaEnum.MatchType.Shenma_MathType_Widely }
            };
        }

        /// <summary>The keywords of the given platform ids, with the names of their plans and groups (VPlanName, VGroupName) and their plan's price ratio (VPriceRatio).</summary>
        public static List<VKeyWord> GetBiddingList(DBKey key, List<string> keywordIds)
        {
            List<VKeyWord> keywords = GetIn(key, EKeyWord.KeyWordID, (keywordIds ?? new List<string>()).Select(s => MyConvert.ToLong(s)).Cast<object>());
            Dictionary<string, VPlan> plans = BPlan.GetViewModel(key, keywords.Select(k => k.Planuuid).Distinct().ToList()).ToDictionary(p => p.Planuuid);
            Dictionary<string, string> groups = BGroup.GetViewModel(key, keywords.Select(k => k.Groupuuid).Distinct().ToList()).ToDictionary(g => g.Groupuuid, g => g.GroupName);
            foreach (VKeyWord k in keywords)
            {
                string name;
                VPlan plan;
                if (k.Planuuid != null && plans.TryGetValue(k.Planuuid, out plan)) { k.VPlanName = plan.PlanName; k.VPriceRatio = plan.PriceRatio.ToString(); }
                if (k.Groupuuid != null && groups.TryGetValue(k.Groupuuid, out name)) k.VGroupName = name;
            }
            return keywords;
        }

        /// <summary>The keyword texts of the given platform ids.</summary>
        public static List<string> GetKeyword(DBKey key, params string[] keywordIds)
        {
            return GetBiddingList(key, keywordIds.ToList()).Select(k => k.KeyWord).ToList();
        }

        public static string GetKeyworduuidById(DBKey key, long keywordId)
        {
            VKeyWord k = GetIn(key, EKeyWord.KeyWordID, new object[] { keywordId }).FirstOrDefault();
            return k == null ? null : k.KeyWorduuid;
        }

        /// <summary>The keywords (with their prices) of the given platform ids.</summary>
        public static List<VKeyWord> GetListPrice(DBKey key, List<string> keywordIds)
        {
            return GetBiddingList(key, keywordIds);
        }

        /// <summary>
        /// The platform ids of the keywords the conditions select, handed to the callback (Start,
        /// the ids, End) on a worker thread.
        /// </summary>
        public static void GetKeywordIdsBiding(DBKey key, List<SqlWhere> wheres, List<SqlSort> sorts, Action<CommonHandler.CallBackEventArgs, List<string>> callback)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                if (callback != null) callback(new CommonHandler.CallBackEventArgs { LoadState = CommonHandler.CallBackEnumState.Start }, new List<string>());
                List<string> ids = GetList(key, wheres, sorts).Select(k => k.KeyWordID.ToString()).ToList();
                if (callback != null)
                {
                    callback(new CommonHandler.CallBackEventArgs { LoadState = CommonHandler.CallBackEnumState.Back, AllListId = ids }, ids);
                    callback(new CommonHandler.CallBackEventArgs { LoadState = CommonHandler.CallBackEnumState.End, AllListId = ids }, ids);
                }
            });
        }

        /// <summary>Writes the columns set on model to its row (by uuid) or to the rows the conditions select.</summary>
        public static int Update(DBKey key, MKeyWord model, List<SqlWhere> wheres = null)
        {
            if (wheres == null) wheres = BAccount.Where(EKeyWord.KeyWorduuid, model.KeyWorduuid);
            return UpdateSet(key, model, wheres);
        }

        /// <summary>Writes the columns set on each model to the row of its platform id.</summary>
        public static int UpdateByKeywordid<T>(DBKey key, List<T> models) where T : MKeyWord
        {
            int n = 0;
            foreach (T m in models ?? new List<T>()) n += UpdateSet(key, m, BAccount.Where(EKeyWord.KeyWordID, m.KeyWordID));
            return n;
        }

        public static void KeyWordModifyPrice(DBKey key, SelectedData data, MyPriceHelper helper, AsyncCallback callback)
        {
            RunModifyPrice(AccountKey(key), data, helper, callback, EKeyWord.Price.ToString());
        }
    }

    public partial class BIdea
    {
        public static List<MyItem> GeOnlineStatusComboBoxSource() { return ShenmaComboSources.OnlineStatus("Idea"); }
        public static List<MyItem> GetPauseComboBoxSource() { return ShenmaComboSources.Pause(); }
        public static List<MyItem> GetTagComboBoxSource() { return ShenmaComboSources.Tag(); }
    }

    public partial class BPhone
    {
        public static List<MyItem> GeOnlineStatusComboBoxSource() { return ShenmaComboSources.OnlineStatus("Phone"); }
        public static List<MyItem> GetPauseComboBoxSource() { return ShenmaComboSources.Pause(); }
        public static List<MyItem> GetTagComboBoxSource() { return ShenmaComboSources.Tag(); }
    }

    public partial class BAPP
    {
        public static List<MyItem> GeOnlineStatusComboBoxSource() { return ShenmaComboSources.OnlineStatus("App"); }
        public static List<MyItem> GetPauseComboBoxSource() { return ShenmaComboSources.Pause(); }
        public static List<MyItem> GetTagComboBoxSource() { return ShenmaComboSources.Tag(); }
    }

    public partial class BProducts
    {
        public static List<MyItem> GeOnlineStatusComboBoxSource() { return ShenmaComboSources.OnlineStatus("Products"); }
        public static List<MyItem> GetPauseComboBoxSource() { return ShenmaComboSources.Pause(); }
        public static List<MyItem> GetTagComboBoxSource() { return ShenmaComboSources.Tag(); }
        public static List<MyItem> GeFengWuTypeComboBoxSource() { return ShenmaComboSources.Of<ShenmaEnum.ProductsType>(); }
    }

    public partial class BSublink
    {
        public static List<MyItem> GeOnlineStatusComboBoxSource() { return ShenmaComboSources.OnlineStatus("Sublink"); }
        public static List<MyItem> GetPauseComboBoxSource() { return ShenmaComboSources.Pause(); }
        public static List<MyItem> GetTagComboBoxSource() { return ShenmaComboSources.Tag(); }
        public static List<MyItem> GetDeviceComboBoxSource() { return ShenmaComboSources.Of<ShenmaEnum.SublinkDevice>(); }
    }

    /// <summary>
    /// The report download of an account (the trend chart reads the stored days through
    /// BReportDay; this holds the account it downloads for).
    /// </summary>
    public class BDownloadReport
    {
        public BDownloadReport(ISettingItem user)
        {
            User = user;
        }

        public ISettingItem User { get; private set; }
    }
}
