/*
 * Keeps the account, plan and group nodes under MainManager.MainTree in step with data changes,
 * and refreshes the status flags those nodes show. The plan and group methods either find the
 * account node by matching a DBKey against the root's children, or take the account node directly.
 * They skip any account whose children are not loaded, then do the node lookup and change inside
 * ThreadContext.InvokeOnCheck or a Dispatcher.BeginInvoke call on the main window. A flag refresh
 * calls a node's SetFlagFun when the node is in the tree, and otherwise falls back to
 * BPlan.SetPlanState and BGroup.SetGroupState by uuid. The batch paths hand their data to
 * ParameterThread workers that call the same per-node flag methods, and every flag method first
 * checks the shared static DoSet switch.
 */
using Pro.Bll.Shenma;
using Pro.Common;
using MelriRio;
using Pro.Log;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using Pro.ProjectInterfaces;
using Pro.ProShenma.Tree.View;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Telerik.Windows.Controls;

namespace Pro.ProShenma.Manager
{
    /// <summary>
    /// Holds only static members. Apart from the DoSet switch, all state it reads or changes lives
    /// in MainManager and in the tree nodes themselves.
    /// </summary>
    public class TreeViewManager
	{
		/// <summary>
		/// Read at the start of every flag-refresh method. With the false value it is given here,
		/// SetGroupFlag, SetPlanFlag, SetPlanAndGroupFlag and the Async and batch methods return
		/// without doing anything. The add, modify and remove paths still change nodes but leave
		/// their flags as they are.
		/// </summary>
		private static bool DoSet = false;

        /// <summary>
        /// Rebuilds a node's children from its own LoadChildrenFun. Clearing first means a second
        /// call replaces the children instead of duplicating them. HasLoaded, which every other
        /// method here tests before walking into a node, is set only after the new children are in
        /// place.
        /// </summary>
        public static void LoadChildern(TreeBaseModel parent)
        {
            parent.Children.Clear();
			// The loader is handed the node it belongs to. The returned list is copied in item by
			// item, so the node keeps the same Children collection object.
			List<TreeBaseModel> list = parent.LoadChildrenFun(parent);
			list.ForEach(delegate(TreeBaseModel c)
			{
				parent.Children.Add(c);
			});
            parent.HasLoaded = true;
        }  

		#region 组
		/// <summary>
		/// 增加组只刷新父菜单不需刷新兄弟菜单
		/// </summary>
		/// <param name="key"></param>
		/// <param name="mGroup"></param>
		public static void AddGroup(DBKey key, MGroup mGroup, Func<TreeBaseModel, List<TreeBaseModel>> loadChildrenFun,Action<TreeBaseModel> setFlagFun,bool SynParentsFlags = true)
		{
			// A null key or group ends the call with no change and nothing logged.
			if (key == null || mGroup == null)
				return;
			// The key is compared only with the root's direct children, so it has to identify an
			// account node.
			TreeBaseModel RootView = MainManager.MainTree.RootNode;
			if (RootView == null || RootView.Children.Count == 0)
				return;
			// FirstOrDefault gives null when no account has this key, and the null check after it
			// then returns.
			TreeBaseModel AccountView = RootView.Children.FirstOrDefault(m => m.MKey.Equals(key));
			// An account whose children were never loaded has no plan nodes to change, so nothing
			// is added here and the account is left to its own loader.
			if (AccountView == null || !AccountView.HasLoaded)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				// The plan node is found through the group's Planuuid. If no child of the account
				// has that Uuid, the delegate does nothing.
				string planuuid = mGroup.Planuuid;
				List<TreeBaseModel> list = AccountView.Children.Where((TreeBaseModel p) => p.Uuid.Equals(planuuid)).ToList();
				if (list != null && list.Count > 0)
				{
					// A group added to an unloaded plan would be wiped by the Clear in
					// LoadChildern when that plan is first opened, so only the plan's flag is
					// refreshed in that case.
					if (!list[0].HasLoaded)
					{
						if (SynParentsFlags)
							SetPlanFlag(AccountView.MKey, list[0]);
						return;
					}
					// The new group node takes the plan's MKey and the plan as its parent. Its Id
					// is GroupID as text, and its state comes from mGroup.Tag through
					// ShenmaConverterToTree. loadChildrenFun and setFlagFun are passed through
					// unchanged.
					EditorTreeModel editorTreeModel2 = new EditorTreeModel(list[0].MKey, list[0], TreeItemType.Group, mGroup.GroupName, mGroup.Groupuuid, mGroup.GroupID.ToString(), loadChildrenFun, setFlagFun, ShenmaConverterToTree.OnlineTypeConverterToTree(mGroup.Tag), mGroup.LocalState, null);
					// Appended after the plan's existing groups; it is not sorted into place.
					list[0].Children.Add(editorTreeModel2);
					// When SynParentsFlags is true, both the plan and the new group are refreshed;
					// when it is false, only the group is.
					if (SynParentsFlags)
						SetPlanAndGroupFlag(AccountView.MKey, list[0], editorTreeModel2);
					else
						SetGroupFlag(AccountView.MKey, editorTreeModel2);
				}
			}, MainManager.MainTree);
		}
        /// <summary>
        /// 增加组只刷新父菜单不需刷新兄弟菜单
        /// </summary>
        /// <param name="AccountView"></param>
        /// <param name="mGroup"></param>
        public static void AddGroup(TreeBaseModel AccountView, MGroup mGroup, Func<TreeBaseModel, List<TreeBaseModel>> loadChildrenFun, Action<TreeBaseModel> setFlagFun, bool SynParentsFlags = true)
        {
            // Same steps as the DBKey overload, but the caller supplies the account node. No root
            // lookup happens, so the node is not checked to be a child of the root.
            if (AccountView == null || !AccountView.HasLoaded)
				return;
			if (mGroup == null)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				string planuuid = mGroup.Planuuid;
				// Where gathers every plan with this Uuid, but only the first is used. If plan
				// Uuids repeat, the later copies are left untouched.
				List<TreeBaseModel> list = AccountView.Children.Where((TreeBaseModel p) => p.Uuid.Equals(planuuid)).ToList();
				if (list != null && list.Count > 0)
				{
					if (!list[0].HasLoaded)
					{
						if (SynParentsFlags)
							SetPlanFlag(AccountView.MKey, list[0]);
						return;
					}
					EditorTreeModel editorTreeModel2 = new EditorTreeModel(list[0].MKey, list[0], TreeItemType.Group, mGroup.GroupName, mGroup.Groupuuid, mGroup.GroupID.ToString(), loadChildrenFun, setFlagFun, ShenmaConverterToTree.OnlineTypeConverterToTree(mGroup.Tag), mGroup.LocalState, null);
					list[0].Children.Add(editorTreeModel2);
					if (SynParentsFlags)
						SetPlanAndGroupFlag(AccountView.MKey, list[0], editorTreeModel2);
					else
						SetGroupFlag(AccountView.MKey, editorTreeModel2);
				}
			}, MainManager.MainTree);
		}
		/// <summary>
		/// 删除组刷新父菜单及后续兄弟菜单
		/// </summary>
		/// <param name="key"></param>
		/// <param name="mGroup"></param>
        public static void DeleteGroup(DBKey key, MGroup mGroup, bool SynParentsFlags = true)
		{
			// Deleting leaves the group node in the tree. Only flags are refreshed here;
			// RemoveGroup is what takes a node out.
			if (key == null || mGroup == null)
				return;
			TreeBaseModel RootView = MainManager.MainTree.RootNode;
			if (RootView == null || RootView.Children.Count == 0)
				return;
			TreeBaseModel AccountView = RootView.Children.FirstOrDefault(m => m.MKey.Equals(key));
			if (AccountView == null || !AccountView.HasLoaded)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				string planuuid = mGroup.Planuuid;
				List<TreeBaseModel> list = AccountView.Children.Where((TreeBaseModel p) => p.Uuid.Equals(planuuid)).ToList();
				if (list != null && list.Count > 0)
				{
                    // For a plan that is not loaded there is no group node to reach, so only the
                    // plan's flag is refreshed.
                    if (!list[0].HasLoaded)
                    {
                        if (SynParentsFlags)
                            SetPlanFlag(AccountView.MKey, list[0]);
						return;
                    }
					string groupuuid = mGroup.Groupuuid;
					// ToList copies the children so that List.Find can be used. If the group Uuid
					// is not under this plan, the call ends with no flag refresh at all.
					TreeBaseModel treeBaseModel2 = list[0].Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(groupuuid));
                    if (treeBaseModel2 == null)
                        return;
                    if (SynParentsFlags)
                        SetPlanAndGroupFlag(AccountView.MKey, list[0], treeBaseModel2);
                    else
                        SetGroupFlag(AccountView.MKey, treeBaseModel2);
				}
			}, MainManager.MainTree);
		}
        /// <summary>
        /// 删除组刷新父菜单及后续兄弟菜单
        /// </summary>
        /// <param name="AccountView"></param>
        /// <param name="mGroup"></param>
        public static void DeleteGroup(TreeBaseModel AccountView, MGroup mGroup, bool SynParentsFlags = true)
        {
            // Account-node overload of DeleteGroup. The guards run in the same order: account
            // first, then group.
            if (AccountView == null || !AccountView.HasLoaded)
				return;
			if (mGroup == null)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				string planuuid = mGroup.Planuuid;
				List<TreeBaseModel> list = AccountView.Children.Where((TreeBaseModel p) => p.Uuid.Equals(planuuid)).ToList();
				if (list != null && list.Count > 0)
				{
                    if (!list[0].HasLoaded)
                    {
                        if (SynParentsFlags)
                            SetPlanFlag(AccountView.MKey, list[0]);
						return;
                    }
					string groupuuid = mGroup.Groupuuid;
					TreeBaseModel treeBaseModel2 = list[0].Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(groupuuid));
                    if (treeBaseModel2 == null)
                        return;
                    if (SynParentsFlags)
                        SetPlanAndGroupFlag(AccountView.MKey, list[0], treeBaseModel2);
                    else
                        SetGroupFlag(AccountView.MKey, treeBaseModel2);
				}
			}, MainManager.MainTree);
		}
		/// <summary>
		/// 修改组刷新父菜单及后续兄弟菜单
		/// </summary>
		/// <param name="key"></param>
		/// <param name="mGroup"></param>
        public static void ModifyGroup(DBKey key, MGroup mGroup, bool SynParentsFlags = true)
		{
			// Only the displayed name is copied from mGroup; the existing node's Id and state are
			// not rewritten here.
			if (key == null || mGroup == null)
				return;
			TreeBaseModel RootView = MainManager.MainTree.RootNode;
			if (RootView == null || RootView.Children.Count == 0)
				return;
			TreeBaseModel AccountView = RootView.Children.FirstOrDefault(m => m.MKey.Equals(key));
			if (AccountView == null || !AccountView.HasLoaded)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				string planuuid = mGroup.Planuuid;
				List<TreeBaseModel> list = AccountView.Children.Where((TreeBaseModel p) => p.Uuid.Equals(planuuid)).ToList();
				if (list != null && list.Count > 0)
				{
                    if (!list[0].HasLoaded)
                    {
                        if (SynParentsFlags)
                            SetPlanFlag(AccountView.MKey, list[0]);
						return;
                    }
					string groupuuid = mGroup.Groupuuid;
					TreeBaseModel treeBaseModel2 = list[0].Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(groupuuid));
                    if (treeBaseModel2 == null)
                        return;
                    // The existing node is renamed in place rather than replaced, so it keeps its
                    // children and its loaded state.
                    treeBaseModel2.Name = mGroup.GroupName;
                    if (SynParentsFlags)
                        SetPlanAndGroupFlag(AccountView.MKey, list[0], treeBaseModel2);
                    else
                        SetGroupFlag(AccountView.MKey, treeBaseModel2);
				}
			}, MainManager.MainTree);
		}
        /// <summary>
        /// 修改组刷新父菜单及后续兄弟菜单
        /// </summary>
        /// <param name="AccountView"></param>
        /// <param name="mGroup"></param>
        public static void ModifyGroup(TreeBaseModel AccountView, MGroup mGroup, bool SynParentsFlags = true)
        {
            // Account-node overload of ModifyGroup, with the same guards minus the root lookup.
            if (AccountView == null || !AccountView.HasLoaded)
				return;
			if (mGroup == null)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				string planuuid = mGroup.Planuuid;
				List<TreeBaseModel> list = AccountView.Children.Where((TreeBaseModel p) => p.Uuid.Equals(planuuid)).ToList();
				if (list != null && list.Count > 0)
				{
                    if (!list[0].HasLoaded)
                    {
                        if (SynParentsFlags)
                            SetPlanFlag(AccountView.MKey, list[0]);
						return;
                    }
					string groupuuid = mGroup.Groupuuid;
					TreeBaseModel treeBaseModel2 = list[0].Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(groupuuid));
                    if (treeBaseModel2 == null)
                        return;
                    treeBaseModel2.Name = mGroup.GroupName;
                    if (SynParentsFlags)
                        SetPlanAndGroupFlag(AccountView.MKey, list[0], treeBaseModel2);
                    else
                        SetGroupFlag(AccountView.MKey, treeBaseModel2);
				}
			}, MainManager.MainTree);
		}
		/// <summary>
		/// 移除组刷新父菜单及后续兄弟菜单
		/// </summary>
		/// <param name="key"></param>
		/// <param name="planUuid"></param>
		/// <param name="groupUuid"></param>
        public static void RemoveGroup(DBKey key, string planUuid,string groupUuid, bool SynParentsFlags = true)
		{
			// Takes bare uuids, so empty strings are rejected as well as null. For example, a
			// planUuid of "" returns before the tree is read.
			if (key == null || string.IsNullOrEmpty(planUuid) || string.IsNullOrEmpty(groupUuid))
				return;
			TreeBaseModel RootView = MainManager.MainTree.RootNode;
			if (RootView == null || RootView.Children.Count == 0)
				return;
			TreeBaseModel AccountView = RootView.Children.FirstOrDefault(m => m.MKey.Equals(key));
			if (AccountView == null || !AccountView.HasLoaded)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				string planuuid = planUuid;
				List<TreeBaseModel> planNodes = AccountView.Children.Where((TreeBaseModel p) => p.Uuid.Equals(planuuid)).ToList();
				if (planNodes != null && planNodes.Count > 0)
				{
                    // An unloaded plan has no group nodes to remove, but its flag is still
                    // refreshed.
                    if (!planNodes[0].HasLoaded)
                    {
                        if (SynParentsFlags)
                            SetPlanFlag(AccountView.MKey, planNodes[0]);
						return;
                    }
					string groupuuid = groupUuid;

					List<TreeBaseModel> groupNodes = planNodes[0].Children.Where((TreeBaseModel g) => g.Uuid.Equals(groupuuid)).ToList();
                    if (groupNodes != null && groupNodes.Count > 0)
                    {
                        // If the group being removed is selected, selection is handed to its plan
                        // before the node goes.
                        if (groupNodes[0].IsSelected)
                            planNodes[0].IsSelected = true;
                        // Only the first matching group node is removed. A missing group skips the
                        // removal but still reaches the plan refresh below.
                        planNodes[0].Children.Remove(groupNodes[0]);
                    }
                    // After a removal only the plan can be refreshed, because the group node no
                    // longer exists.
                    if (SynParentsFlags)
                        SetPlanFlag(AccountView.MKey, planNodes[0]);
				}
			}, MainManager.MainTree);
		}
        /// <summary>
        /// 移除组刷新父菜单及后续兄弟菜单
        /// </summary>
        /// <param name="key"></param>
        /// <param name="mGroup"></param>
        public static void RemoveGroup(DBKey key, MGroup mGroup, bool SynParentsFlags = true)
        {
            // Same as the uuid overload, with both uuids read from mGroup.
            if (key == null || mGroup == null)
				return;
			TreeBaseModel RootView = MainManager.MainTree.RootNode;
			if (RootView == null || RootView.Children.Count == 0)
				return;
			TreeBaseModel AccountView = RootView.Children.FirstOrDefault(m => m.MKey.Equals(key));
			if (AccountView == null || !AccountView.HasLoaded)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				string planuuid = mGroup.Planuuid;
				List<TreeBaseModel> planNodes = AccountView.Children.Where((TreeBaseModel p) => p.Uuid.Equals(planuuid)).ToList();
				if (planNodes != null && planNodes.Count > 0)
				{
                    if (!planNodes[0].HasLoaded)
                    {
                        if (SynParentsFlags)
                            SetPlanFlag(AccountView.MKey, planNodes[0]);
						return;
                    }
					string groupuuid = mGroup.Groupuuid;
					List<TreeBaseModel> groupNodes = planNodes[0].Children.Where((TreeBaseModel g) => g.Uuid.Equals(groupuuid)).ToList();
                    if (groupNodes != null && groupNodes.Count > 0)
                    {
                        if (groupNodes[0].IsSelected)
                            planNodes[0].IsSelected = true;
                        planNodes[0].Children.Remove(groupNodes[0]);
                    }
                    if (SynParentsFlags)
                        SetPlanFlag(AccountView.MKey, planNodes[0]);
				}
			}, MainManager.MainTree);
		}
		/// <summary>
		/// 移除组刷新父菜单及后续兄弟菜单
		/// </summary>
		/// <param name="AccountView"></param>
		/// <param name="mGroup"></param>
        public static void RemoveGroup(TreeBaseModel AccountView, MGroup mGroup, bool SynParentsFlags = true)
		{
			// Account-node overload. Like the others, an unloaded account ends the call before
			// anything is queued.
			if (AccountView == null || !AccountView.HasLoaded)
				return;
			if (mGroup == null)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				string planuuid = mGroup.Planuuid;
				List<TreeBaseModel> planNodes = AccountView.Children.Where((TreeBaseModel p) => p.Uuid.Equals(planuuid)).ToList();
				if (planNodes != null && planNodes.Count > 0)
				{
                    if (!planNodes[0].HasLoaded)
                    {
                        if (SynParentsFlags)
                            SetPlanFlag(AccountView.MKey, planNodes[0]);
						return;
                    }
					string groupuuid = mGroup.Groupuuid;
					List<TreeBaseModel> groupNodes = planNodes[0].Children.Where((TreeBaseModel g) => g.Uuid.Equals(groupuuid)).ToList();
                    if (groupNodes != null && groupNodes.Count > 0)
                    {
                        if (groupNodes[0].IsSelected)
                            planNodes[0].IsSelected = true;
                        planNodes[0].Children.Remove(groupNodes[0]);
                    }
                    if (SynParentsFlags)
                        SetPlanFlag(AccountView.MKey, planNodes[0]);
				}
			}, MainManager.MainTree);
		}
		#endregion

		#region 计划
		/// <summary>
		/// 增加计划
		/// </summary>
		/// <param name="key"></param>
		/// <param name="mPlan"></param>
		public static void AddPlan(DBKey key, MPlan mPlan, Func<TreeBaseModel, List<TreeBaseModel>> loadChildrenFun, Action<TreeBaseModel> setFlagFun)
		{
			// Guards work as in AddGroup. No plan-level loaded check is needed, because the new
			// plan goes straight under an account that is already loaded.
			if (key == null || mPlan == null)
				return;
			TreeBaseModel RootView = MainManager.MainTree.RootNode;
			if (RootView == null || RootView.Children.Count == 0)
				return;
			TreeBaseModel AccountView = RootView.Children.FirstOrDefault(m => m.MKey.Equals(key));
			if (AccountView == null || !AccountView.HasLoaded)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				string planuuid = mPlan.Planuuid;
				// The plan node is parented to the account and shares its MKey. PlanId becomes its
				// string Id, and its state comes from mPlan.Tag.
				TreeBaseModel newPlanItem = new EditorTreeModel(AccountView.MKey, AccountView, TreeItemType.Plan, mPlan.PlanName, mPlan.Planuuid, mPlan.PlanId.ToString(), loadChildrenFun, setFlagFun, ShenmaConverterToTree.OnlineTypeConverterToTree(mPlan.Tag), mPlan.LocalState, null);
				// Appended after the existing plans. No check is made for a plan already present
				// with this Uuid, so two calls add two nodes.
				AccountView.Children.Add(newPlanItem);
				// The new plan's flag is refreshed every time; AddPlan has no SynParentsFlags
				// option.
				SetPlanFlag(AccountView.MKey, newPlanItem);
			}, MainManager.MainTree);
		}
        /// <summary>
        /// 增加计划
        /// </summary>
        /// <param name="AccountView"></param>
        /// <param name="mPlan"></param>
        public static void AddPlan(TreeBaseModel AccountView, MPlan mPlan, Func<TreeBaseModel, List<TreeBaseModel>> loadChildrenFun, Action<TreeBaseModel> setFlagFun)
        {
            // Account-node overload of AddPlan, with the same node construction.
            if (AccountView == null || !AccountView.HasLoaded)
				return;
			if (mPlan == null)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				string planuuid = mPlan.Planuuid;
				TreeBaseModel newPlanItem = new EditorTreeModel(AccountView.MKey, AccountView, TreeItemType.Plan, mPlan.PlanName, mPlan.Planuuid, mPlan.PlanId.ToString(), loadChildrenFun, setFlagFun, ShenmaConverterToTree.OnlineTypeConverterToTree(mPlan.Tag), mPlan.LocalState, null);
				AccountView.Children.Add(newPlanItem);
				SetPlanFlag(AccountView.MKey, newPlanItem);
			}, MainManager.MainTree);
		}
        /// <summary>
		/// 删除计划
		/// </summary>
		/// <param name="key"></param>
		/// <param name="mPlan"></param>
        public static void DeletePlan(DBKey key, MPlan mPlan)
		{
			// Deleting a plan only refreshes its flag; the node stays in the tree until RemovePlan
			// is called.
			if (key == null || mPlan == null)
				return;
			TreeBaseModel RootView = MainManager.MainTree.RootNode;
			if (RootView == null || RootView.Children.Count == 0)
				return;
			TreeBaseModel AccountView = RootView.Children.FirstOrDefault(m => m.MKey.Equals(key));
			if (AccountView == null || !AccountView.HasLoaded)
				return;
            // Dispatcher.BeginInvoke queues the delegate on the main window's thread and returns
            // at once, so the lookup runs later. If the plan is gone by then, Find gives null and
            // nothing happens.
            MainManager.Main.Dispatcher.BeginInvoke(new Action(delegate
			{
				string planuuid = mPlan.Planuuid;
				TreeBaseModel treeBaseModel2 = AccountView.Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(planuuid));
				if (treeBaseModel2 == null)
					return;
				SetPlanFlag(AccountView.MKey, treeBaseModel2);
			}));
		}
        /// <summary>
        /// 删除计划
        /// </summary>
        /// <param name="AccountView"></param>
        /// <param name="mPlan"></param>
        public static void DeletePlan(TreeBaseModel AccountView, MPlan mPlan)
        {
            // Account-node overload of DeletePlan, queued through the dispatcher in the same way.
            if (AccountView == null || !AccountView.HasLoaded)
				return;
			if (mPlan == null)
				return;
            MainManager.Main.Dispatcher.BeginInvoke(new Action(delegate
			{
				string planuuid = mPlan.Planuuid;
				TreeBaseModel treeBaseModel2 = AccountView.Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(planuuid));
				if (treeBaseModel2 == null)
					return;
				SetPlanFlag(AccountView.MKey, treeBaseModel2);
			}));
		}
        /// <summary>
		/// 修改计划
		/// </summary>
		/// <param name="key"></param>
		/// <param name="mPlan"></param>
        public static void ModifyPlan(DBKey key, MPlan mPlan)
		{
			// Renames the plan node found by Planuuid and then refreshes its flag, queued through
			// the dispatcher.
			if (key == null || mPlan == null)
				return;
			TreeBaseModel RootView = MainManager.MainTree.RootNode;
			if (RootView == null || RootView.Children.Count == 0)
				return;
			TreeBaseModel AccountView = RootView.Children.FirstOrDefault(m => m.MKey.Equals(key));
			if (AccountView == null || !AccountView.HasLoaded)
				return;
            MainManager.Main.Dispatcher.BeginInvoke(new Action(delegate
			{
				string planuuid = mPlan.Planuuid;
				TreeBaseModel treeBaseModel2 = AccountView.Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(planuuid));
				if (treeBaseModel2 == null)
					return;
				// Only the name changes; the node is kept, so its groups and its loaded state
				// survive.
				treeBaseModel2.Name = mPlan.PlanName;
				SetPlanFlag(AccountView.MKey, treeBaseModel2);
			}));
		}
        /// <summary>
        /// 修改计划
        /// </summary>
        /// <param name="AccountView"></param>
        /// <param name="mPlan"></param>
        public static void ModifyPlan(TreeBaseModel AccountView, MPlan mPlan)
        {
            // Account-node overload of ModifyPlan.
            if (AccountView == null || !AccountView.HasLoaded)
				return;
			if (mPlan == null)
				return;
            MainManager.Main.Dispatcher.BeginInvoke(new Action(delegate
			{
				string planuuid = mPlan.Planuuid;
				TreeBaseModel treeBaseModel2 = AccountView.Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(planuuid));
				if (treeBaseModel2 == null)
					return;
				treeBaseModel2.Name = mPlan.PlanName;
				SetPlanFlag(AccountView.MKey, treeBaseModel2);
			}));
		}
        /// <summary>
		/// 移除计划
		/// </summary>
		/// <param name="key"></param>
		/// <param name="planUuid"></param>
        public static void RemovePlan(DBKey key, string planUuid)
		{
            // Takes the plan uuid directly, so an empty string is rejected as well as null.
            if (key == null || string.IsNullOrEmpty(planUuid))
				return;
			TreeBaseModel RootView = MainManager.MainTree.RootNode;
			if (RootView == null || RootView.Children.Count == 0)
				return;
			TreeBaseModel AccountView = RootView.Children.FirstOrDefault(m => m.MKey.Equals(key));
			if (AccountView == null || !AccountView.HasLoaded)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				string planuuid = planUuid;
				TreeBaseModel treeBaseModel2 = AccountView.Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(planuuid));
				if (treeBaseModel2 != null)
				{
					// If the plan being removed is selected, selection moves to the account before
					// the node is removed.
					if (treeBaseModel2.IsSelected)
						AccountView.IsSelected = true;
					// Removing the plan node also drops its group nodes from the tree, since they
					// hang beneath it. No flag is refreshed afterwards.
					AccountView.Children.Remove(treeBaseModel2);
				}
			}, MainManager.MainTree);
		}
        /// <summary>
        /// 移除计划
        /// </summary>
        /// <param name="key"></param>
        /// <param name="mPlan"></param>
        public static void RemovePlan(DBKey key, MPlan mPlan)
        {
            // Same as the uuid overload, with the uuid read from mPlan.
            if (key == null || mPlan == null)
				return;
			TreeBaseModel RootView = MainManager.MainTree.RootNode;
			if (RootView == null || RootView.Children.Count == 0)
				return;
			TreeBaseModel AccountView = RootView.Children.FirstOrDefault(m => m.MKey.Equals(key));
			if (AccountView == null || !AccountView.HasLoaded)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				string planuuid = mPlan.Planuuid;
				TreeBaseModel treeBaseModel2 = AccountView.Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(planuuid));
				if (treeBaseModel2 != null)
				{
					if (treeBaseModel2.IsSelected)
						AccountView.IsSelected = true;
					AccountView.Children.Remove(treeBaseModel2);
				}
			}, MainManager.MainTree);
		}
		/// <summary>
		/// 移除计划
		/// </summary>
		/// <param name="AccountView"></param>
		/// <param name="mPlan"></param>
        public static void RemovePlan(TreeBaseModel AccountView, MPlan mPlan)
		{
			// Account-node overload of RemovePlan.
			if (AccountView == null || !AccountView.HasLoaded)
				return;
			if (mPlan == null)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				string planuuid = mPlan.Planuuid;
				TreeBaseModel treeBaseModel2 = AccountView.Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(planuuid));
				if (treeBaseModel2 != null)
				{
					if (treeBaseModel2.IsSelected)
						AccountView.IsSelected = true;
					AccountView.Children.Remove(treeBaseModel2);
				}
			}, MainManager.MainTree);
		}
		#endregion

		#region 账户
        /// <summary>
        /// Builds an account node under the root from a settings item. Only a null root stops it;
        /// an empty root is fine, because the node is simply added.
        /// </summary>
        public static void AddAccount(ISettingItem ISettingItem, Func<TreeBaseModel, List<TreeBaseModel>> loadChildrenFun, Action<TreeBaseModel> setFlagFun)
		{
			if (ISettingItem == null)
				return;
            TreeBaseModel RootView = MainManager.MainTree.RootNode;
			if (RootView == null)
				return;
			ThreadContext.InvokeOnCheck(delegate
			{
				// This key, the account ID as text with type ShenmaTree, is what the DBKey
				// overloads later compare with each account's MKey.
				DBKey dBKey2 = new DBKey();
				dBKey2.Key = ISettingItem.AccountID.ToString();
				dBKey2.Type = DBType.ShenmaTree;
                // A new account node starts with StateType.Null and a local state of 0.
                TreeBaseModel treeBaseModel2 = new EditorTreeModel(dBKey2, RootView, TreeItemType.Account, ISettingItem.AccountName, ISettingItem.AccountUuid, ISettingItem.AccountID.ToString(), loadChildrenFun, setFlagFun, Pro.Model.Enum.TreeEnum.StateType.Null, 0L, null);
                // Inserted at index 0, so it appears above the accounts already present.
                RootView.Children.Insert(0, treeBaseModel2);
			}, MainManager.MainTree);
		}

        /// <summary>
        /// Finds the account by AccountUuid rather than by DBKey. The lookup is queued through the
        /// dispatcher.
        /// </summary>
        public static void RemoveAccount(ISettingItem ISettingItem)
		{
			if (ISettingItem == null)
				return;
			TreeBaseModel RootView = MainManager.MainTree.RootNode;
			if (RootView == null || RootView.Children.Count == 0)
				return;
			MainManager.Main.Dispatcher.BeginInvoke(new Action(delegate
			{
				TreeBaseModel treeBaseModel2 = RootView.Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(ISettingItem.AccountUuid));
				if (treeBaseModel2 != null)
				{
					// Only the account node itself, compared by Uuid, is deselected. A selected
					// plan or group under it keeps SelectedItem as it is.
					if (MainManager.MainTree.SelectedItem != null && MainManager.MainTree.SelectedItem.Uuid == treeBaseModel2.Uuid)
						MainManager.MainTree.SelectedItem = null;
					RootView.Children.Remove(treeBaseModel2);
				}
			}));
		}

        /// <summary>
        /// Only the account's name is updated. If no root child has the AccountUuid, nothing
        /// happens.
        /// </summary>
        public static void UpdateAccount(ISettingItem ISettingItem)
        {
            if (ISettingItem == null)
                return;
            TreeBaseModel RootView = MainManager.MainTree.RootNode;
            if (RootView == null || RootView.Children.Count == 0)
                return;
            MainManager.Main.Dispatcher.BeginInvoke(new Action(delegate
            {
                TreeBaseModel treeBaseModel = RootView.Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(ISettingItem.AccountUuid));
                if (treeBaseModel != null)
                {
                    treeBaseModel.Name = ISettingItem.AccountName;
                }
            }));
        }
		#endregion

        /// <summary>
		/// 选中当前的菜单
		/// </summary>
        public static void BringSelectIntoView()
        {
            // Works on the Telerik RadTreeViewItem container of the selection. When there is no
            // selected container, it does nothing.
            ThreadContext.InvokeOnCheck(delegate
            {
                ProTreeView tree = MainManager.MainTree;
                RadTreeViewItem theSelectNode = tree.SelectedRadTreeViewItem;
                if (theSelectNode != null)
                {
                    // Selecting and expanding the item before BringIntoView means it is shown open
                    // when it is scrolled to.
                    theSelectNode.IsSelected = true;
                    theSelectNode.IsExpanded = true;
                    theSelectNode.BringIntoView();
                }
            }, MainManager.MainTree);
        }
        /// <summary>
		/// 获得当前选中的账户的UUID
		/// </summary>
		/// <returns></returns>
        public static string GetSelectedAccountUuid()
        {
            // res starts empty, is filled inside the delegate, and is read after InvokeOnCheck
            // returns.
            string res = "";
            ThreadContext.InvokeOnCheck(delegate
            {
                if (MainManager.MainTree.SelectedItem == null || MainManager.MainTree.SelectedItem == null)
                {
                    res = string.Empty;
                    return;
                }
                // Climbs from the selected node according to its type. An account gives its own
                // Uuid, a plan its Parent's, and a group its Parent.Parent's. For example, with a
                // group selected the result is the Uuid two levels up; any other item type leaves
                // the empty string.
                if (MainManager.MainTree.SelectedItem.ItemType == TreeItemType.Account)
                {
                    EditorTreeModel item = MainManager.MainTree.SelectedItem as EditorTreeModel;
                    res = item.Uuid;
                }
                if (MainManager.MainTree.SelectedItem.ItemType == TreeItemType.Plan)
                {
                    EditorTreeModel item = MainManager.MainTree.SelectedItem.Parent as EditorTreeModel;
                    res = item.Uuid;
                }
                if (MainManager.MainTree.SelectedItem.ItemType == TreeItemType.Group)
                {
                    EditorTreeModel item = MainManager.MainTree.SelectedItem.Parent.Parent as EditorTreeModel;
                    res = item.Uuid;
                }
            }, MainManager.MainTree);
            return res;
        }
		/// <summary>
		/// 获得当前选中的组的UUID
		/// </summary>
		/// <returns></returns>
        public static string GetSelectedGroupUuid()
        {
            // Reads SelectedItem directly, without InvokeOnCheck. Any selection that is not a
            // group returns string.Empty.
            if (MainManager.MainTree.SelectedItem == null)
                return string.Empty;
            if (MainManager.MainTree.SelectedItem.ItemType == TreeItemType.Group)
                return MainManager.MainTree.SelectedItem.Uuid;
            return string.Empty;
        }
		/// <summary>
		/// 获得当前选中的计划的UUID
		/// </summary>
		/// <returns></returns>
        public static string GetSelectedPlanUuid()
        {
            // A selected plan gives its own Uuid and a selected group gives its Parent's. An
            // account selection, or no selection, leaves the empty string.
            string res = "";
            ThreadContext.InvokeOnCheck(delegate
            {
                if (MainManager.MainTree.SelectedItem == null || MainManager.MainTree.SelectedItem == null)
                {
                    res = string.Empty;
                    return;
                }
                if (MainManager.MainTree.SelectedItem.ItemType == TreeItemType.Plan)
                {
                    EditorTreeModel item = MainManager.MainTree.SelectedItem as EditorTreeModel;
                    res = item.Uuid;
                }
                if (MainManager.MainTree.SelectedItem.ItemType == TreeItemType.Group)
                {
                    EditorTreeModel item = MainManager.MainTree.SelectedItem.Parent as EditorTreeModel;
                    res = item.Uuid;
                }
            }, MainManager.MainTree);
            return res;
        }
		/// <summary>
		/// 选中账户
		/// </summary>
		/// <param name="account"></param>
        public static void SelectAccount(TreeBaseModel account)
        {
            // Sets both the node's IsSelected and the tree's SelectedItem. A null account does
            // nothing.
            ThreadContext.InvokeOnCheck(delegate
            {
                if (account != null)
                {
                    account.IsSelected = true;
                    MainManager.MainTree.SelectedItem = account;
                }
            }, MainManager.MainTree);
        }
		/// <summary>
		/// 选中账户
		/// </summary>
		/// <param name="TargetAccountUuid"></param>
        public static void SelectAccount(string TargetAccountUuid)
        {
            // Compares the root's children by Uuid and selects the first match. A missing tree,
            // root or child list ends the call.
            ThreadContext.InvokeOnCheck(delegate
            {
                ProTreeView tree = MainManager.MainTree;
                if (tree == null || tree.RootNode == null || tree.RootNode.Children.Count == 0)
                    return;
                List<TreeBaseModel> accountNodes = tree.RootNode.Children.Where((TreeBaseModel a) => a.Uuid.Equals(TargetAccountUuid)).ToList();
                if (accountNodes != null && accountNodes.Count > 0)
                {
                    accountNodes[0].IsSelected = true;
                    tree.SelectedItem = accountNodes[0];
                }
            }, MainManager.MainTree);
        }
		/// <summary>
		/// 	选中账户
		/// </summary>
		/// <param name="TargetAccountid"></param>
        public static void SelectAccount(long TargetAccountid)
        {
            // Compares each node's Id text with the number's ToString, so the Id has to hold the
            // plain decimal form. For example, 12345 matches an Id of "12345" but not "012345".
            ThreadContext.InvokeOnCheck(delegate
            {
                ProTreeView tree = MainManager.MainTree;
                if (tree == null || tree.RootNode == null || tree.RootNode.Children.Count == 0)
                    return;
                List<TreeBaseModel> accountNodes = tree.RootNode.Children.Where((TreeBaseModel a) => a.Id.Equals(TargetAccountid.ToString())).ToList();
                if (accountNodes != null && accountNodes.Count > 0)
                {
                    accountNodes[0].IsSelected = true;
                    tree.SelectedItem = accountNodes[0];
                }
            }, MainManager.MainTree);
        }
        /// <summary>
        /// 选中组
        /// </summary>
        /// <param name="TargetPlanUuid"></param>
        /// <param name="TargetGroupUuid"></param>
        public static void SelectGroup(string TargetPlanUuid, string TargetGroupUuid)
        {
            // Searches only under tree.AccountNode. It loads and expands that node, and then the
            // plan, on demand, so that the group node exists before it is selected.
            ThreadContext.InvokeOnCheck(delegate
            {
                ProTreeView tree = MainManager.MainTree;
                if (tree == null)
                    return;
                // LoadChildern runs only when the account is not yet loaded, so existing plan
                // nodes, and their expansion, survive a repeat call.
                if (!tree.AccountNode.HasLoaded)
                {
                    LoadChildern(tree.AccountNode);
                    tree.AccountNode.IsExpanded = true;
                }
                List<TreeBaseModel> planNodes = tree.AccountNode.Children.Where((TreeBaseModel p) => p.Uuid.Equals(TargetPlanUuid)).ToList();
                if (planNodes != null && planNodes.Count > 0)
                {
                    if (!planNodes[0].HasLoaded)
                    {
                        LoadChildern(planNodes[0]);
                    }
                    // The plan is expanded even when the group is then not found under it.
                    planNodes[0].IsExpanded = true;
                    List<TreeBaseModel> groupNodes = planNodes[0].Children.Where((TreeBaseModel p) => p.Uuid.Equals(TargetGroupUuid)).ToList();
                    if (groupNodes != null && groupNodes.Count > 0)
                    {
                        groupNodes[0].IsSelected = true;
                        tree.SelectedItem = groupNodes[0];
                        // tree.BringIntoView is given the model node, not a container.
                        tree.BringIntoView(groupNodes[0]);
                    }
                }
            }, MainManager.MainTree);
        }
        /// <summary>
        /// 选中计划
        /// </summary>
        /// <param name="TargetPlanUuid"></param>
        public static void SelectPlan(string TargetPlanUuid)
        {
            // Loads the current account in the same way as SelectGroup, then selects the plan
            // without loading the plan's children.
            ThreadContext.InvokeOnCheck(delegate
            {
                ProTreeView tree = MainManager.MainTree;
                if (tree == null)
                    return;
                if (!tree.AccountNode.HasLoaded)
                {
                    LoadChildern(tree.AccountNode);
                    tree.AccountNode.IsExpanded = true;
                }
                List<TreeBaseModel> planNodes = tree.AccountNode.Children.Where((TreeBaseModel p) => p.Uuid.Equals(TargetPlanUuid)).ToList();
                if (planNodes != null && planNodes.Count > 0)
                {
                    planNodes[0].IsSelected = true;
                    tree.SelectedItem = planNodes[0];
                    tree.BringIntoView(planNodes[0]);
                }
            }, MainManager.MainTree);
        }
		/// <summary>
		/// 异步刷新所有菜单的状态图片
		/// </summary>
		/// <param name="key"></param>
        public static void AsyncFreshAllTreeViewFlag(DBKey key)
        {
            if (!DoSet)
                return;
            // The key reaches _SetAllTreeViewFlag as sender[0].
            ParameterThread param = new ParameterThread(_SetAllTreeViewFlag, key);
            param.Start();
        }
		/// <summary>
		/// 异步刷新账户下计划和组的图片
		/// </summary>
		/// <param name="key"></param>
		/// <param name="GroupHashtable"></param>
        public static void AsyncSetBatchItemFlag(DBKey key, Dictionary<string, string> GroupHashtable)
        {
            if (!DoSet)
                return;
            // GetAccountNode runs on the calling thread before any worker starts. If no account
            // node is found, nothing is started.
            TreeBaseModel AccountNode = GetAccountNode(key);
            if (AccountNode != null)
            {
                // The arguments reach _SetBatchItemFlag as sender[0], sender[1] and sender[2], in
                // this order.
                ParameterThread param = new ParameterThread(_SetBatchItemFlag, key, AccountNode, GroupHashtable);
                param.Start();
            }
        }
		/// <summary>
		/// 异步刷新账户下计划的图片
		/// </summary>
		/// <param name="key"></param>
		/// <param name="PlanuuidList"></param>
        public static void AsyncSetBatchItemFlag(DBKey key, List<string> PlanuuidList)
        {
            if (!DoSet)
                return;
            TreeBaseModel AccountNode = GetAccountNode(key);
            if (AccountNode != null)
            {
                // An empty list ends the call here, before any copy is made.
                if (PlanuuidList.Count <= 0)
                    return;
                // The uuids are copied into a new list before the worker starts, so later changes
                // to the caller's list do not reach the loop in _SetBatchPlanFlag.
                List<string> list = new List<string>();
                foreach (string item in PlanuuidList)
                {
                    list.Add(item);
                }
                ParameterThread param = new ParameterThread(_SetBatchPlanFlag, key, AccountNode, list);
                param.Start();
            }
        }
        /// <summary>
		/// 刷新组图片
		/// </summary>
		/// <param name="key"></param>
		/// <param name="group"></param>
        public static void SetGroupFlag(DBKey key, TreeBaseModel group)
        {
            if (!DoSet)
                return;
            try
            {
                // The account lookup only acts as a gate: if no account node is found for key, the
                // group's flag is not refreshed.
                TreeBaseModel AccountNode = GetAccountNode(key);
                if (AccountNode == null)
                    return;
                if (group != null)
                {
                    // The group's own SetFlagFun receives the group itself, so it knows which node
                    // to update.
                    group.SetFlagFun(group);
                }
			}
			catch (Exception e)
			{
				Pro.Log.MyLog.Shenma.Print.Error("刷新树状态出错SetGroupFlag：" + e.Message, e);
			}
		}
		/// <summary>
		/// 刷新组计划图片
		/// </summary>
		/// <param name="key"></param>
		/// <param name="TargetPlanuuid"></param>
		/// <param name="TargetGroupuuid"></param>
        public static void SetPlanAndGroupFlag(DBKey key, string TargetPlanuuid, string TargetGroupuuid)
		{
			// Finds the plan and the group by uuid and picks whichever refresh route reaches them.
			if (!DoSet)
                return;
			try
			{
				// If no account node is found, the state is set through BPlan and BGroup by uuid
				// instead of through tree nodes.
				TreeBaseModel AccountNode = GetAccountNode(key);
				if (AccountNode == null)
				{
					BPlan.SetPlanState(key, TargetPlanuuid);
					BGroup.SetGroupState(key, TargetGroupuuid);
					return;
				}
				// There are three cases. If the account and the plan are both loaded, both node
				// flag functions run. If the account is loaded but the plan is not, the plan node
				// is refreshed and BGroup handles the group. If the account is not loaded, BPlan
				// and BGroup handle both.
				if (AccountNode.HasLoaded)
				{
					TreeBaseModel treeBaseModel = AccountNode.Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(TargetPlanuuid));
                    if (treeBaseModel == null)
                        return;
                    treeBaseModel.SetFlagFun(treeBaseModel);
                    if (treeBaseModel.HasLoaded)
                    {
                        // A child with a null Uuid is logged and skipped instead of throwing, so
                        // one bad node does not stop the search.
                        TreeBaseModel treeBaseModel2 = treeBaseModel.Children.ToList().Find(delegate (TreeBaseModel model)
                        {
                            if (model.Uuid == null)
                            {
                                Pro.Log.MyLog.Shenma.Print.Error("SetGroupFlag 出错：主键不能为空！");
                                return false;
                            }
                            return model.Uuid.Equals(TargetGroupuuid);
                        });

                        // A group uuid that is not under a loaded plan leaves only the plan's flag
                        // refreshed.
                        if (treeBaseModel2 == null)
                            return;
                        treeBaseModel2.SetFlagFun(treeBaseModel2);
                    }
                    else
                    {
                        BGroup.SetGroupState(key, TargetGroupuuid);
                    }
				}
				else
				{
					BPlan.SetPlanState(key, TargetPlanuuid);
					BGroup.SetGroupState(key, TargetGroupuuid);
				}
			}
			catch (Exception e)
			{
				Pro.Log.MyLog.Shenma.Print.Error("刷新树状态出错SetPlanAndGroupFlag：" + e.Message, e);
			}
		}
        /// <summary>
		/// 刷新组计划图片
		/// </summary>
		/// <param name="AccountNode"></param>
		/// <param name="TargetPlanuuid"></param>
		/// <param name="TargetGroupuuid"></param>
        public static void SetPlanAndGroupFlag(TreeBaseModel AccountNode, string TargetPlanuuid, string TargetGroupuuid)
        {
            // Same three cases as the DBKey overload, using AccountNode.MKey for the BPlan and
            // BGroup calls. A null node ends the call.
            if (!DoSet)
                return;
            try
            {
                if (AccountNode == null)
                    return;
                if (AccountNode.HasLoaded)
                {
                    TreeBaseModel treeBaseModel = AccountNode.Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(TargetPlanuuid));
                    if (treeBaseModel == null)
                        return;
                    treeBaseModel.SetFlagFun(treeBaseModel);
                    if (treeBaseModel.HasLoaded)
                    {
                        TreeBaseModel treeBaseModel2 = treeBaseModel.Children.ToList().Find(delegate (TreeBaseModel model)
                        {
                            if (model.Uuid == null)
                            {
                                Pro.Log.MyLog.Shenma.Print.Error("SetGroupFlag 出错：主键不能为空！");
                                return false;
                            }
                            return model.Uuid.Equals(TargetGroupuuid);
                        });
                        if (treeBaseModel2 == null)
                            return;
                        treeBaseModel2.SetFlagFun(treeBaseModel2);
                    }
                    else
                    {
                        BGroup.SetGroupState(AccountNode.MKey, TargetGroupuuid);
                    }
                }
                else
                {
                    BPlan.SetPlanState(AccountNode.MKey, TargetPlanuuid);
                    BGroup.SetGroupState(AccountNode.MKey, TargetGroupuuid);
                }
            }
            catch (Exception e)
            {
                Pro.Log.MyLog.Shenma.Print.Error("刷新树状态出错SetPlanAndGroupFlag：" + e.Message, e);
            }
        }
        /// <summary>
		/// 刷新组计划图片
		/// </summary>
		/// <param name="key"></param>
		/// <param name="plan"></param>
		/// <param name="group"></param>
        public static void SetPlanAndGroupFlag(DBKey key, TreeBaseModel plan,TreeBaseModel group)
        {
            // Node overload: there is no lookup by uuid, and the account lookup only gates the
            // calls. The plan and the group are each refreshed only if they are not null.
            if (!DoSet)
                return;
            try
            {
                TreeBaseModel AccountNode = GetAccountNode(key);
                if (AccountNode == null)
                    return;
                if (plan != null)
                {
                    plan.SetFlagFun(plan);
                }
                if (group != null)
                {
                    group.SetFlagFun(group);
                }
            }
            catch (Exception e)
            {
                Pro.Log.MyLog.Shenma.Print.Error("刷新树状态出错SetPlanAndGroupFlag：" + e.Message, e);
            }
        }
		/// <summary>
		/// 刷新计划图片
		/// </summary>
		/// <param name="key"></param>
		/// <param name="plan"></param>
        public static void SetPlanFlag(DBKey key, TreeBaseModel plan)
        {
            if (!DoSet)
                return;
            try
            {
                // The account node found here is used only to decide whether to go on.
                TreeBaseModel AccountNode = GetAccountNode(key);
                if (AccountNode == null)
                    return;
                if (plan != null)
                {
                    plan.SetFlagFun(plan);
                }
            }
            catch (Exception e)
            {
                Pro.Log.MyLog.Shenma.Print.Error("刷新树状态出错SetPlanFlag：" + e.Message, e);
            }
        }
		/// <summary>
		/// 刷新计划图片
		/// </summary>
		/// <param name="AccountNode"></param>
		/// <param name="TargetPlanuuid"></param>
        public static void SetPlanFlag(TreeBaseModel AccountNode, string TargetPlanuuid)
        {
            // Uses the plan's flag function when the plan sits in a loaded account. Otherwise it
            // calls BPlan.SetPlanState with the account's MKey. A plan uuid not found among loaded
            // children does nothing.
            if (!DoSet)
                return;
            try
            {
                if (AccountNode == null)
                    return;
                if (AccountNode.HasLoaded)
                {
                    TreeBaseModel treeBaseModel = AccountNode.Children.ToList().Find((TreeBaseModel model) => model.Uuid.Equals(TargetPlanuuid));
                    if (treeBaseModel == null)
                        return;
                    treeBaseModel.SetFlagFun(treeBaseModel);
                }
                else
                {
                    BPlan.SetPlanState(AccountNode.MKey, TargetPlanuuid);
                }
            }
            catch (Exception e)
            {
                Pro.Log.MyLog.Shenma.Print.Error("刷新树状态出错SetPlanFlag：" + e.Message, e);
            }
        }

        private static TreeBaseModel GetAccountNode(DBKey key)
        {
            // AccountNode is set inside the delegate and returned after InvokeOnCheck.
            TreeBaseModel AccountNode = null;
            ThreadContext.InvokeOnCheck(delegate
            {
                // A null key, or a key equal to TreeAccountView's MKey, returns TreeAccountView as
                // it is, even when TreeAccountView is null.
                if (key == null || (MainManager.TreeAccountView != null && MainManager.TreeAccountView.MKey.Equals(key)))
                {
                    AccountNode = MainManager.TreeAccountView;
                }
                else
                {
                    TreeBaseModel RootView = MainManager.MainTree.RootNode;
                    // A missing or empty root yields null, which callers take as meaning no
                    // account node.
                    if (RootView == null || RootView.Children.Count == 0)
                    {
                        AccountNode = null;
                    }
                    else
                    {
                        // First throws InvalidOperationException when no root child matches.
                        // SetGroupFlag, SetPlanFlag and SetPlanAndGroupFlag catch and log it; when
                        // it comes from the Async methods, it goes to their caller.
                        AccountNode = RootView.Children.First(m => m.MKey.Equals(key));
                    }
                }
            }, MainManager.MainTree);
            return AccountNode;
        }
        /// <summary>
		/// 刷新所有树
		/// </summary>
		/// <param name="sender"></param>
        private static void _SetAllTreeViewFlag(object[] sender)
        {
            if (!DoSet)
                return;
            try
            {
                // Keyed by group uuid with the plan uuid as the value, which is the shape
                // _SetBatchItemFlag reads (Key is the group, Value is the plan).
                Dictionary<string, string> dicGroupPlan = new Dictionary<string, string>();
                DBKey _key = sender[0] as DBKey;
                // Each row read becomes one entry. A repeated group uuid makes Add throw, the
                // catch below logs it, and no batch refresh follows.
                BGroup.GetDataReader(_key, null, null, null, null, delegate(DbDataReader reader)
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            dicGroupPlan.Add(reader[EGroup.Column_Groupuuid.ToString()].ToString(), reader[EGroup.Column_Planuuid.ToString()].ToString());
                        }
                    }
                }, EGroup.Column_Planuuid, EGroup.Column_Groupuuid);

                // Passes the map to AsyncSetBatchItemFlag, which looks up the account and starts
                // another ParameterThread for it.
                AsyncSetBatchItemFlag(_key, dicGroupPlan);
            }
            catch (Exception e)
            {
                Pro.Log.MyLog.Shenma.Print.Error("全局刷新树状态出错：" + e.Message, e);
            }
        }
        /// <summary>
        /// 刷新账户下计划和组
        /// </summary>
        /// <param name="sender"></param>
        private static void _SetBatchItemFlag(object[] sender)
        {
            if (!DoSet)
                return;
            try
            {
                DBKey _key = sender[0] as DBKey;
                // The account node was fetched before the worker started and is used as it is,
                // without a fresh lookup.
                TreeBaseModel AccountNode = sender[1] as TreeBaseModel;
                Dictionary<string, string> GroupHashtable = sender[2] as Dictionary<string, string>;
                // A missing map ends the worker quietly.
                if (GroupHashtable == null)
                    return;
                // The dictionary is locked while it is iterated; this holds off only code that
                // locks the same object.
                lock (GroupHashtable)
                {
                    foreach (var item in GroupHashtable)
                    {
                        // SetPlanAndGroupFlag catches and logs its own errors, so a failure on one
                        // pair does not stop the loop over the rest.
                        SetPlanAndGroupFlag(AccountNode, item.Value, item.Key);
                    }
                }
            }
            catch (Exception e)
            {
                Pro.Log.MyLog.Shenma.Print.Error("刷新树状态出错SetBatchItemFlag：" + e.Message, e);
            }
        }

        private static void _SetBatchPlanFlag(object[] sender)
        {
            if (!DoSet)
                return;
            try
            {

                DBKey _key = sender[0] as DBKey;
                TreeBaseModel AccountNode = sender[1] as TreeBaseModel;
                // This is the copy made in AsyncSetBatchItemFlag, so the caller's own list is not
                // read here.
                List<string> PlanuuidList = sender[2] as List<string>;
                if (PlanuuidList == null)
                    return;
                foreach (var uuid in PlanuuidList)
                {
                    // SetPlanFlag catches its own errors, so each uuid is tried even when an
                    // earlier one fails.
                    SetPlanFlag(AccountNode, uuid);
                }
            }
            catch (Exception e)
            {
                Pro.Log.MyLog.Shenma.Print.Error("刷新树状态出错SetBatchPlanFlag：" + e.Message, e);
            }
        }
    }
}
