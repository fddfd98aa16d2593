/*
 * Runs the batch edits for plans and for four kinds of advanced item (AdvancedCss, AdvancedAPP,
 * AdvancedGolden, AdvancedImgLink), and handles the progress callbacks for copied groups. Each
 * WorkFun resets progressBar.ProgressArg for its data type and passes the editor helper, MKey and
 * MSelectedData to the matching business class. It picks one of two callbacks by NeedCopy.
 * Callbacks get a MyAsyncCallbackModel in one of three states: CurrentChange advances the bar and
 * records each reported item, Completed fills the bar, and Error reloads the main tree. The
 * CompleteFun handlers then read AddedKeys, UpdatedKeys and Tag from the ProgressArgs they are
 * given to update tree flags, run validations, refresh views and report a count.
 */
using System;
using Pro.Bll.Shenma;
using MelriRio.Progress.ProgressHandler;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using Pro.ProShenma.Manager;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Pro.ProShenma.Editor.Advanced.View
{
    /// <summary>
    /// 批量编辑窗口 编辑批量读取过来的数据
    /// </summary>
    public partial class WordEditor
    {
        #region 计划操作
        /// <summary>
        /// 创建计划组异步回调
        /// </summary>
        /// <param name="ar">异步结果状态</param>
        void GroupCallbackNeedCopy(IAsyncResult ar)
        {
            // AsyncState must be a MyAsyncCallbackModel, because State is read straight away with
            // no null check.
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                // Fires once per processed item. CurrentNumber moves the bar, and a non-null Tag
                // holds the group that was just created.
                case MyAsyncCallbackModel.StateType.CurrentChange:
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null)
                    {
                        VGroup group = result.Tag as VGroup;
                        // A copy makes new groups, so the uuid goes into AddedKeys rather than
                        // UpdatedKeys. Completion handlers add both lists together for their
                        // count.
                        progressBar.ProgressArg.AddedKeys.Add(((MGroup)group).Groupuuid);

                        //刷新树列表
                        TreeViewManager.AddGroup(MKey, group, BGroup.GetGroupChildren, BGroup.SetGroupFlag, false);

                        // Tag is created lazily on the first reported group, so it stays null when
                        // no group came back.
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var dic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string groupValue;
                        // Keys are plan uuids with empty values, so there is one entry per plan.
                        // For example, three new groups under plan P1 and one under P2 leave
                        // {P1:"", P2:""}.
                        if (!dic.TryGetValue((((MGroup)group).Planuuid), out groupValue))
                        {
                            dic.Add(((MGroup)group).Planuuid, "");
                        }
                       
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Completed:
                    // Pins the bar to MaxValue whatever CurrentNumber was last reported, so the
                    // bar shows full at the end.
                    progressBar.Value = progressBar.MaxValue;
                    break;
                case MyAsyncCallbackModel.StateType.Error:
                    // Rather than patching single nodes, the whole main tree is cleared and
                    // reloaded from TreeRootView. This drops any nodes added earlier in the failed
                    // run.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    break;
            }
        }

        /// <summary>
        /// 编辑 计划信息 耗时任务处理
        /// </summary>
        /// <param name="tag">参数</param>
        void PlanWorkFun(object[] tag)
        {
            // tag[0] must be a WordEditorHelper<EPlan>. It carries the edit settings and the
            // NeedCopy switch.
            var uc = tag[0] as WordEditorHelper<EPlan>;
            // Each run starts from a fresh ProgressArgs typed as Plan, so keys and Tag from an
            // earlier batch are not counted again.
            progressBar.ProgressArg = new ProgressArgs { DataType = DataType.Plan };
            progressBar.ProgressArg.Clear();
            // NeedCopy only chooses the callback. The copy variant records AddedKeys and adds tree
            // nodes, while the plain one records UpdatedKeys and modifies existing nodes. Both get
            // the same arguments.
            if (uc.NeedCopy)
                BPlan.PlanWordEdit(MKey, uc, MSelectedData, PlanCallbackNeedCopy);
            else
                BPlan.PlanWordEdit(MKey, uc, MSelectedData, PlanCallback);
        }

        /// <summary>
        ///  编辑 计划信息 完成后处理
        /// </summary>
        /// <param name="args">参数</param>
        void PlanCompleteFun(ProgressArgs args)
        {
            // Unlike the advanced-item handlers below, plan completion always runs repeat
            // validation and both refreshes, with no check on Tag.
            BPlan.RepeatValidation(MKey);
            MainManager.FreshDisplay(args);
            ComandManager cm = new ComandManager(_mKey,DataType.Plan);
            cm.RefreshData(DataType.Plan);
            // The reported total is additions plus updates. For example, four plans edited in
            // place give 0 + 4 = 4.
            ResultFun(args.AddedKeys.Count + args.UpdatedKeys.Count);
        }

        /// <summary>
        /// 编辑信息异步回调
        /// </summary>
        /// <param name="ar">异步结果状态</param>
        void PlanCallback(IAsyncResult ar)
        {
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.CurrentChange:
                    // The bar follows the running count sent by the business layer, not a count
                    // kept here.
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null)
                    {
                        VPlan plan = result.Tag as VPlan;
                        // The plan was edited in place, so its uuid counts as updated and its
                        // existing tree node is modified instead of a new one being added.
                        progressBar.ProgressArg.UpdatedKeys.Add(((MPlan)plan).Planuuid);
                        TreeViewManager.ModifyPlan(MKey, plan);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;
                    break;
                case MyAsyncCallbackModel.StateType.Error:
                    // Same recovery as the other callbacks: clear the main tree and rebuild it
                    // from the root view.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    break;
            }
        }
        /// <summary>
        /// Copy variant of PlanCallback. Progress and error handling are the same, but each
        /// reported plan is a new one.
        /// </summary>
        void PlanCallbackNeedCopy(IAsyncResult ar)
        {
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.CurrentChange:
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null)
                    {
                        VPlan plan = result.Tag as VPlan;
                        // The new plan's uuid goes into AddedKeys. AddPlan is given the business
                        // layer's child loader and flag setter so the new node can fill in its
                        // subtree and markers.
                        progressBar.ProgressArg.AddedKeys.Add(((MPlan)plan).Planuuid);
                        //刷新计划列表
                        TreeViewManager.AddPlan(MKey, plan, BPlan.GetPlanChildren, BPlan.SetPlanFlag);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;
                    break;
                case MyAsyncCallbackModel.StateType.Error:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    break;
            }
        }
        #endregion

        #region 编辑关键词操作
        /// <summary>
        /// 编辑 批量编辑关键词 耗时任务处理
        /// </summary>
        /// <param name="tag">参数</param>
        void AdvancedCssWorkFun(object[] tag)
        {
            // tag[0] must be a WordEditorHelper<EAdvancedCss>. Its NeedCopy decides which callback
            // below receives progress.
            var uc = tag[0] as WordEditorHelper<EAdvancedCss>;
            // A new ProgressArgs per run keeps AddedKeys, UpdatedKeys and the group dictionary in
            // Tag from carrying over between batches.
            progressBar.ProgressArg = new ProgressArgs { DataType = DataType.AdvancedCss };
            progressBar.ProgressArg.Clear();
            if (uc.NeedCopy)
                BAdvancedCss.AdvancedCssWordEdit(MKey, uc, MSelectedData, AdvancedCssCallbackNeedCopy);
            else
                BAdvancedCss.AdvancedCssWordEdit(MKey, uc, MSelectedData, AdvancedCssCallback);
        }

        /// <summary>
        ///  编辑 批量编辑关键词 完成后处理
        /// </summary>
        /// <param name="args">参数</param>
        void AdvancedCssCompleteFun(ProgressArgs args)
        {
            // Tag is the group-to-plan dictionary built by the CSS callbacks. The `as` cast leaves
            // it null if no item was reported.
            var planDic = args.Tag as Dictionary<string, string>;
            // With no reported items, tree flags, validations and refreshes are skipped, but
            // ResultFun still runs with whatever counts args holds.
            if (planDic != null && planDic.Count > 0)
            {
                //修改树上计划项目个数
                TreeViewManager.AsyncSetBatchItemFlag(MKey, planDic);

                //批量检查关键词重复问题
                BAdvancedCss.RepeatValidation(MKey, planDic.Keys.ToList());

                //批量检查一些问题 -限制消耗
                BAdvancedCss.CountValidation(MKey, planDic.Keys.ToList());

                // The display refresh and data reload run after both validations, so the views are
                // rebuilt once the checks over the affected groups have run.
                MainManager.FreshDisplay(args);
                ComandManager cm = new ComandManager(_mKey, DataType.AdvancedCss);
                cm.RefreshData(DataType.AdvancedCss);
            }

            // The count covers added and updated items together, so one figure serves both the
            // copy run and the in-place run.
            ResultFun(args.AddedKeys.Count + args.UpdatedKeys.Count);
            
        }

        /// <summary>
        /// 编辑 批量编辑关键词 异步回调
        /// </summary>
        /// <param name="ar">异步结果状态</param>
        void AdvancedCssCallback(IAsyncResult ar)
        {
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.CurrentChange:
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null)
                    {
                        VAdvancedCss css = result.Tag as VAdvancedCss;

                        // Items edited in place are recorded in UpdatedKeys by their
                        // AdvancedCssUuid.
                        progressBar.ProgressArg.UpdatedKeys.Add(((MAdvancedCss) css).AdvancedCssUuid);
                       

                        // The dictionary is created on the first reported item and shared by all
                        // later callbacks in the same run.
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var planDic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planValue;
                        // Keyed by group uuid with the plan uuid as value, and the first item seen
                        // wins. For example, items in G1/P1, G1/P1 and G2/P1 give {G1:P1, G2:P1},
                        // and the completion handler passes [G1, G2] to the validations.
                        if (!planDic.TryGetValue((((MAdvancedCss)css).Groupuuid), out planValue))
                        {
                            planDic.Add(((MAdvancedCss)css).Groupuuid, ((MAdvancedCss)css).Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;
                    break;
                case MyAsyncCallbackModel.StateType.Error:
                    // A failed run discards the tree's current state and reloads it, since nodes
                    // may no longer match the data.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    break;
            }
        }
        /// <summary>
        /// Copy variant of AdvancedCssCallback. The only difference is that reported items go into
        /// AddedKeys instead of UpdatedKeys.
        /// </summary>
        void AdvancedCssCallbackNeedCopy(IAsyncResult ar)
        {
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.CurrentChange:
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null)
                    {
                        VAdvancedCss css = result.Tag as VAdvancedCss;

                        // Copied items are new, so they count as added. The group dictionary below
                        // is still filled so the completion handler can revalidate the target
                        // groups.
                        progressBar.ProgressArg.AddedKeys.Add(((MAdvancedCss)css).AdvancedCssUuid);


                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var planDic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planValue;
                        // Same dedupe as the in-place callback: one entry per group uuid, with the
                        // value taken from the first item in that group.
                        if (!planDic.TryGetValue((((MAdvancedCss)css).Groupuuid), out planValue))
                        {
                            planDic.Add(((MAdvancedCss)css).Groupuuid, ((MAdvancedCss)css).Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;
                    break;
                case MyAsyncCallbackModel.StateType.Error:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    break;
            }
        }
        #endregion

        #region 编辑APP操作
        /// <summary>
        /// 编辑 批量编辑app 耗时任务处理
        /// </summary>
        /// <param name="tag">参数</param>
        void AdvancedAPPWorkFun(object[] tag)
        {
            // tag[0] must be a WordEditorHelper<EAdvancedAPP>.
            var uc = tag[0] as WordEditorHelper<EAdvancedAPP>;
            progressBar.ProgressArg = new ProgressArgs { DataType = DataType.AdvancedAPP };
            progressBar.ProgressArg.Clear();
            // As with the other kinds, NeedCopy chooses between recording added items and
            // recording updated items.
            if (uc.NeedCopy)
                BAdvancedAPP.AdvancedAPPWordEdit(MKey, uc, MSelectedData, AdvancedAPPCallbackNeedCopy);
            else
                BAdvancedAPP.AdvancedAPPWordEdit(MKey, uc, MSelectedData, AdvancedAPPCallback);
        }

        /// <summary>
        ///  编辑 批量编辑app 完成后处理
        /// </summary>
        /// <param name="args">参数</param>
        void AdvancedAPPCompleteFun(ProgressArgs args)
        {
            // Tag holds group uuid to plan uuid pairs gathered by the APP callbacks. It is null
            // when nothing was reported.
            var planDic = args.Tag as Dictionary<string, string>;
            if (planDic != null && planDic.Count > 0)
            {
                //修改树上计划项目个数
                TreeViewManager.AsyncSetBatchItemFlag(MKey, planDic);

                //批量检查重复问题
                BAdvancedAPP.RepeatValidation(MKey, planDic.Keys.ToList());

                //批量检查一些问题 -限制消耗
                BAdvancedAPP.CountValidation(MKey, planDic.Keys.ToList());

                MainManager.FreshDisplay(args);

                ComandManager cm = new ComandManager(_mKey, DataType.AdvancedAPP);
                cm.RefreshData(DataType.AdvancedAPP);
            }
            // Reported total is AddedKeys plus UpdatedKeys. In a run that only updates, for
            // example, five edited apps give 0 + 5 = 5.
            ResultFun(args.AddedKeys.Count + args.UpdatedKeys.Count);
        }

        /// <summary>
        /// 编辑 批量编辑app 异步回调
        /// </summary>
        /// <param name="ar">异步结果状态</param>
        void AdvancedAPPCallback(IAsyncResult ar)
        {
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.CurrentChange:
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null)
                    {
                        VAdvancedAPP apps = result.Tag as VAdvancedAPP;

                        // In-place edit, so the app's uuid goes into UpdatedKeys.
                        progressBar.ProgressArg.UpdatedKeys.Add(((MAdvancedAPP)apps).AdvancedAPPUuid);


                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var planDic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planValue;
                        // Only the first app seen in each group adds an entry. Later apps from the
                        // same group leave the stored plan uuid unchanged.
                        if (!planDic.TryGetValue((((MAdvancedAPP)apps).Groupuuid), out planValue))
                        {
                            planDic.Add(((MAdvancedAPP)apps).Groupuuid, ((MAdvancedAPP)apps).Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;
                    break;
                case MyAsyncCallbackModel.StateType.Error:
                    // Error resets the main tree from its root view, like the other kinds.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    break;
            }
        }
        /// <summary>
        /// Copy variant of AdvancedAPPCallback. It records AddedKeys and fills the same group
        /// dictionary.
        /// </summary>
        void AdvancedAPPCallbackNeedCopy(IAsyncResult ar)
        {
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.CurrentChange:
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null)
                    {
                        VAdvancedAPP apps = result.Tag as VAdvancedAPP;

                        // New copies count as added items.
                        progressBar.ProgressArg.AddedKeys.Add(((MAdvancedAPP)apps).AdvancedAPPUuid);


                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var planDic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planValue;
                        // One entry per group, so the validations run once per affected group
                        // however many apps were copied into it.
                        if (!planDic.TryGetValue((((MAdvancedAPP)apps).Groupuuid), out planValue))
                        {
                            planDic.Add(((MAdvancedAPP)apps).Groupuuid, ((MAdvancedAPP)apps).Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;
                    break;
                case MyAsyncCallbackModel.StateType.Error:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    break;
            }
        }
        #endregion

        #region 编辑对联操作
        /// <summary>
        /// 编辑 批量编辑对联 耗时任务处理
        /// </summary>
        /// <param name="tag">参数</param>
        void AdvancedGoldenWorkFun(object[] tag)
        {
            // tag[0] must be a WordEditorHelper<EAdvancedGolden>.
            var uc = tag[0] as WordEditorHelper<EAdvancedGolden>;
            // A fresh ProgressArgs typed as AdvancedGolden starts the run with empty key lists and
            // a null Tag.
            progressBar.ProgressArg = new ProgressArgs { DataType = DataType.AdvancedGolden };
            progressBar.ProgressArg.Clear();
            if (uc.NeedCopy)
                BAdvancedGolden.AdvancedGoldenWordEdit(MKey, uc, MSelectedData, AdvancedGoldenCallbackNeedCopy);
            else
                BAdvancedGolden.AdvancedGoldenWordEdit(MKey, uc, MSelectedData, AdvancedGoldenCallback);
        }

        /// <summary>
        ///  编辑 批量编辑对联 完成后处理
        /// </summary>
        /// <param name="args">参数</param>
        void AdvancedGoldenCompleteFun(ProgressArgs args)
        {
            var planDic = args.Tag as Dictionary<string, string>;
            // If no item was reported, only ResultFun runs. The tree, validations and views are
            // left as they were.
            if (planDic != null && planDic.Count > 0)
            {
                //修改树上计划项目个数
                TreeViewManager.AsyncSetBatchItemFlag(MKey, planDic);

                //批量检查重复问题
                BAdvancedGolden.RepeatValidation(MKey, planDic.Keys.ToList());

                //批量检查一些问题 -限制消耗
                BAdvancedGolden.CountValidation(MKey, planDic.Keys.ToList());

                // The display refresh uses args, which holds the added or updated keys from this
                // run.
                MainManager.FreshDisplay(args);

                ComandManager cm = new ComandManager(_mKey, DataType.AdvancedGolden);
                cm.RefreshData(DataType.AdvancedGolden);
            }
            // One count covers both added and updated items.
            ResultFun(args.AddedKeys.Count + args.UpdatedKeys.Count);
        }

        /// <summary>
        /// 编辑 批量编辑对联 异步回调
        /// </summary>
        /// <param name="ar">异步结果状态</param>
        void AdvancedGoldenCallback(IAsyncResult ar)
        {
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.CurrentChange:
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null)
                    {
                        VAdvancedGolden golden = result.Tag as VAdvancedGolden;

                        // In-place edit, so the item's uuid goes into UpdatedKeys.
                        progressBar.ProgressArg.UpdatedKeys.Add(((MAdvancedGolden)golden).AdvancedGoldenUuid);


                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var planDic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planValue;
                        // The group uuid is the key and the plan uuid is the value, recorded once
                        // per group.
                        if (!planDic.TryGetValue((((MAdvancedGolden)golden).Groupuuid), out planValue))
                        {
                            planDic.Add(((MAdvancedGolden)golden).Groupuuid, ((MAdvancedGolden)golden).Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;
                    break;
                case MyAsyncCallbackModel.StateType.Error:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    break;
            }
        }
        /// <summary>
        /// Copy variant of AdvancedGoldenCallback. Reported items go into AddedKeys.
        /// </summary>
        void AdvancedGoldenCallbackNeedCopy(IAsyncResult ar)
        {
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.CurrentChange:
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null)
                    {
                        VAdvancedGolden golden = result.Tag as VAdvancedGolden;

                        // Copied items are recorded as added.
                        progressBar.ProgressArg.AddedKeys.Add(((MAdvancedGolden)golden).AdvancedGoldenUuid);


                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var planDic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planValue;
                        // Same per-group dedupe, so the completion handler gets one key per
                        // affected group.
                        if (!planDic.TryGetValue((((MAdvancedGolden)golden).Groupuuid), out planValue))
                        {
                            planDic.Add(((MAdvancedGolden)golden).Groupuuid, ((MAdvancedGolden)golden).Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;
                    break;
                case MyAsyncCallbackModel.StateType.Error:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    break;
            }
        }
        #endregion

        #region 编辑图片链接操作
        /// <summary>
        /// 编辑 批量编辑图片链接 耗时任务处理
        /// </summary>
        /// <param name="tag">参数</param>
        void AdvancedImgLinkWorkFun(object[] tag)
        {
            // tag[0] must be a WordEditorHelper<EAdvancedImgLink>.
            var uc = tag[0] as WordEditorHelper<EAdvancedImgLink>;
            progressBar.ProgressArg = new ProgressArgs { DataType = DataType.AdvancedImgLink };
            progressBar.ProgressArg.Clear();
            // NeedCopy picks the callback that files reported links as added or as updated.
            if (uc.NeedCopy)
                BAdvancedImgLink.AdvancedImgLinkWordEdit(MKey, uc, MSelectedData, AdvancedImgLinkCallbackNeedCopy);
            else
                BAdvancedImgLink.AdvancedImgLinkWordEdit(MKey, uc, MSelectedData, AdvancedImgLinkCallback);
        }

        /// <summary>
        ///  编辑 批量编辑图片链接 完成后处理
        /// </summary>
        /// <param name="args">参数</param>
        void AdvancedImgLinkCompleteFun(ProgressArgs args)
        {
            // The dictionary from the link callbacks. Its keys are group uuids, even though the
            // variable is named for plans.
            var planDic = args.Tag as Dictionary<string, string>;
            if (planDic != null && planDic.Count > 0)
            {
                //修改树上计划项目个数
                TreeViewManager.AsyncSetBatchItemFlag(MKey, planDic);

                //批量检查重复问题
                BAdvancedImgLink.RepeatValidation(MKey, planDic.Keys.ToList());

                //批量检查一些问题 -限制消耗
                BAdvancedImgLink.CountValidation(MKey, planDic.Keys.ToList());

                MainManager.FreshDisplay(args);

                ComandManager cm = new ComandManager(_mKey, DataType.AdvancedImgLink);
                cm.RefreshData(DataType.AdvancedImgLink);
            }
            // Runs whether or not any link was reported, so a result is always shown.
            ResultFun(args.AddedKeys.Count + args.UpdatedKeys.Count);
        }

        /// <summary>
        /// 编辑 批量编辑图片链接 异步回调
        /// </summary>
        /// <param name="ar">异步结果状态</param>
        void AdvancedImgLinkCallback(IAsyncResult ar)
        {
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.CurrentChange:
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null)
                    {
                        VAdvancedImgLink links = result.Tag as VAdvancedImgLink;

                        // In-place edit, so the link's uuid goes into UpdatedKeys.
                        progressBar.ProgressArg.UpdatedKeys.Add(((MAdvancedImgLink)links).AdvancedImgLinkUuid);


                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var planDic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planValue;
                        // Later links in a group already present leave the stored plan uuid
                        // unchanged.
                        if (!planDic.TryGetValue((((MAdvancedImgLink)links).Groupuuid), out planValue))
                        {
                            planDic.Add(((MAdvancedImgLink)links).Groupuuid, ((MAdvancedImgLink)links).Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;
                    break;
                case MyAsyncCallbackModel.StateType.Error:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    break;
            }
        }
        /// <summary>
        /// Copy variant of AdvancedImgLinkCallback. It differs only in filing reported links under
        /// AddedKeys.
        /// </summary>
        void AdvancedImgLinkCallbackNeedCopy(IAsyncResult ar)
        {
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.CurrentChange:
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null)
                    {
                        VAdvancedImgLink links = result.Tag as VAdvancedImgLink;

                        // New copies are counted as added.
                        progressBar.ProgressArg.AddedKeys.Add(((MAdvancedImgLink)links).AdvancedImgLinkUuid);


                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var planDic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planValue;
                        // One dictionary entry per group, so each group is validated once after
                        // the run.
                        if (!planDic.TryGetValue((((MAdvancedImgLink)links).Groupuuid), out planValue))
                        {
                            planDic.Add(((MAdvancedImgLink)links).Groupuuid, ((MAdvancedImgLink)links).Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;
                    break;
                case MyAsyncCallbackModel.StateType.Error:
                    // On failure the main tree is cleared and reloaded from its root view.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    break;
            }
        }
        #endregion
    }
}
