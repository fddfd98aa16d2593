/*
 * Handles the progress reports of asynchronous batch edits of tree items (plans, sublinks, phones,
 * advanced golden, image link, app and css items, apps, products) and of group pastes. Each
 * callback casts IAsyncResult.AsyncState to MyAsyncCallbackModel and switches on its State. A
 * NORMAL report moves the progress bar and gathers keys or a group-to-plan map into the shared
 * progressBar.ProgressArg. COMPLETE fills the bar and hands that ProgressArg to the matching
 * Complete method, which validates, refreshes the display and refreshes the right-click menu data.
 * ERROR clears and reloads the main tree. Because ProgressArg builds up across calls, COMPLETE
 * must follow the NORMAL reports it summarises.
 */
using Pro.Bll;
using Pro.Common;
using MelriRio.Progress.ProgressHandler;
using Pro.Error;
using Pro.Log;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using Pro.Bll.Shenma;
using Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using OnlineType = Pro.Model.Enum.ShenmaEnum.OnlineType;

namespace Pro.ProShenma.Manager
{
    /// <summary>
    /// 右键菜单管理
    /// </summary>
    public partial class ComandManager
    {
        #region 计划
        
        /// <summary>
        /// 计划编辑进度回调
        /// </summary>
        /// <param name="ar"></param>
        private void PlanEditCallback(IAsyncResult ar)
        {
            // The cast uses as, so the callback depends on the caller putting a
            // MyAsyncCallbackModel into AsyncState; any other object gives null here.
            MyAsyncCallbackModel callBackArgs = ar.AsyncState as MyAsyncCallbackModel;
            switch (callBackArgs.State)
            {
                case MyAsyncCallbackModel.StateType.NORMAL:
                    // CurrentNumber is cast to long to become the bar's position, so each NORMAL
                    // report sets the bar to the reported position instead of adding to it.
                    progressBar.Value = (long)callBackArgs.CurrentNumber;
                    // In a NORMAL report the Tag carries the plan that was just edited.
                    VPlan item = callBackArgs.Tag as VPlan;
                    // UpdatedKeys builds up across every NORMAL report and reaches
                    // MainManager.FreshDisplay through ProgressArg when COMPLETE arrives.
                    progressBar.ProgressArg.UpdatedKeys.Add(item.Planuuid);
                    // The tree node is modified item by item as each report arrives, not in one
                    // pass at completion; this is why ERROR below has to rebuild the tree.
                    TreeViewManager.ModifyPlan(MKey, item);
                    break;
                case MyAsyncCallbackModel.StateType.COMPLETE:
                    // The bar is forced to MaxValue whatever the last report said. For example, if
                    // the last NORMAL report gave 9 out of a maximum of 10, the bar still shows
                    // full.
                    progressBar.Value = progressBar.MaxValue;
                    // ReturnResult is true only on this path; ERROR sets it to false.
                    progressBar.ReturnResult = true;
                    // ProgressArg holds the plan uuids gathered by the NORMAL reports.
                    PlanEditComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.ERROR:
                    // Earlier NORMAL reports may have modified tree nodes already, so the tree is
                    // cleared and loaded again from TreeRootView rather than left half-updated.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    // A failed run records false and does not call PlanEditComplete, so no
                    // validation or menu refresh happens.
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 计划编辑回调函数
        /// </summary>
        private void PlanEditComplete(ProgressArgs args)
        {
            //验证集合里所有项值是否合法
            BPlan.RepeatValidation(MKey);
            //刷新界面所有数据
            MainManager.FreshDisplay(args);
            //刷新右键菜单
            RefreshData(DataType.PLAN);
        }

        #endregion

        #region 子链接

        /// <summary>
        /// 子链编辑进度回调
        /// </summary>
        /// <param name="ar"></param>
        private void SublinkEditCallback(IAsyncResult ar)
        {
            // Same contract as the plan callback: AsyncState must be a MyAsyncCallbackModel.
            MyAsyncCallbackModel callBackArgs = ar.AsyncState as MyAsyncCallbackModel;
            switch (callBackArgs.State)
            {
                case MyAsyncCallbackModel.StateType.NORMAL:
                    progressBar.Value = (long)callBackArgs.CurrentNumber;
                    // Tag carries the edited sublink, whose own uuid, group uuid and plan uuid are
                    // all used below.
                    VSublink item = callBackArgs.Tag as VSublink;
                    // The sublink's own uuid marks the row as updated for FreshDisplay.
                    progressBar.ProgressArg.UpdatedKeys.Add(item.Sublinkuuid);
                    // The group dictionary is created on the first NORMAL report only. If no
                    // NORMAL report arrives, Tag stays null, and SublinkEditComplete then skips
                    // the tree flag update.
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    // The dictionary maps group uuid to plan uuid. It collects the distinct groups
                    // touched by this batch.
                    var dicWithGroup = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string value;
                    // Only the first item of each group is recorded, and Dictionary.Add would
                    // throw on a repeated key. For example, three sublinks in group G1 under plan
                    // P1 leave one entry, G1 to P1.
                    if (!dicWithGroup.TryGetValue(item.Groupuuid, out value))
                    {
                        dicWithGroup.Add(item.Groupuuid, item.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.COMPLETE:
                    // The bar is shown as full, even if fewer reports arrived than MaxValue.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    // The group dictionary built above travels in ProgressArg.Tag to the
                    // completion step.
                    SublinkEditComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.ERROR:
                    // Earlier reports did not touch the tree here, but the tree is rebuilt on
                    // failure in the same way as for plans.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 子链编辑回调函数
        /// </summary>
        private void SublinkEditComplete(ProgressArgs args)
        {
            // When Tag is null or not a string dictionary, an empty dictionary takes its place, so
            // the validations below get an empty group list instead of null.
            Dictionary<string,string> dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();
            if (args.Tag is Dictionary<string,string>)
            {
                // The group-to-plan map tells AsyncSetBatchItemFlag which groups under which plans
                // were touched.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }
            //验证集合里所有项值是否合法
            BSublink.RepeatValidation(MKey, dic.Keys.ToList());
            //有效性验证
            BSublink.CountValidation(MKey, dic.Keys.ToList());
            //刷新界面所有数据
            MainManager.FreshDisplay(args);
            //刷新右键菜单数据
            RefreshData(DataType.SUBLINK);
        }

        #endregion

        #region 电话

        /// <summary>
        /// 电话号码编辑进度回调
        /// </summary>
        /// <param name="ar"></param>
        private void PhoneEditCallback(IAsyncResult ar)
        {
            // Same contract as the other edit callbacks: AsyncState must be a
            // MyAsyncCallbackModel.
            MyAsyncCallbackModel callBackArgs = ar.AsyncState as MyAsyncCallbackModel;
            switch (callBackArgs.State)
            {
                case MyAsyncCallbackModel.StateType.NORMAL:
                    progressBar.Value = (long)callBackArgs.CurrentNumber;
                    // Tag carries the edited phone item.
                    VPhone item = callBackArgs.Tag as VPhone;
                    // The phone uuid is recorded so that FreshDisplay can refresh that row.
                    progressBar.ProgressArg.UpdatedKeys.Add(item.Phoneuuid);
                    // The group dictionary is created on the first report only, so a run with no
                    // NORMAL reports leaves Tag null.
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dicWithGroup = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string value;
                    // Only the first phone seen in each group adds an entry. Later phones of the
                    // same group are skipped, which keeps Add from throwing on a repeated key.
                    if (!dicWithGroup.TryGetValue(item.Groupuuid, out value))
                    {
                        dicWithGroup.Add(item.Groupuuid, item.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.COMPLETE:
                    // Completion fills the bar before the validation work runs.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    // The gathered updated keys and group map are passed on for validation and
                    // display refresh.
                    PhoneEditComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.ERROR:
                    // On failure the whole tree is reloaded and no validation runs.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 电话号码编辑回调函数
        /// </summary>
        private void PhoneEditComplete(ProgressArgs args)
        {
            // The fallback to an empty dictionary keeps the validation calls from getting a null
            // group list.
            Dictionary<string, string> dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();
            if (args.Tag is Dictionary<string, string>)
            {
                // Phone flags are set per group through the same group-to-plan map that the
                // progress reports built.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }
            //验证集合里所有项值是否合法
            BPhone.RepeatValidation(MKey, dic.Keys.ToList());
            //有效性验证
            BPhone.CountValidation(MKey, dic.Keys.ToList());
            //刷新界面所有数据
            MainManager.FreshDisplay(args);
            //刷新右键菜单数据
            RefreshData(DataType.PHONE);
        }

        #endregion

        #region 高级金

         /// <summary>
        /// 高级金编辑进度回调
        /// </summary>
        /// <param name="ar"></param>
        private void AdvancedGoldenEditCallback(IAsyncResult ar)
        {
            // AsyncState must be a MyAsyncCallbackModel here as well.
            MyAsyncCallbackModel callBackArgs = ar.AsyncState as MyAsyncCallbackModel;
            switch (callBackArgs.State)
            {
                case MyAsyncCallbackModel.StateType.NORMAL:
                    progressBar.Value = (long)callBackArgs.CurrentNumber;
                    // Tag carries the edited advanced golden item; its uuid property is
                    // AdvancedGoldenUuid.
                    VAdvancedGolden item = callBackArgs.Tag as VAdvancedGolden;
                    progressBar.ProgressArg.UpdatedKeys.Add(item.AdvancedGoldenUuid);
                    // The dictionary is created lazily, the same way as in the other per-group
                    // callbacks.
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dicWithGroup = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string value;
                    // Only distinct group uuids are kept, each mapped to the plan of the first
                    // item seen in that group.
                    if (!dicWithGroup.TryGetValue(item.Groupuuid, out value))
                    {
                        dicWithGroup.Add(item.Groupuuid, item.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.COMPLETE:
                    // The bar is set to its maximum on completion.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    // The completion step reads the accumulated ProgressArg.
                    AdvancedGoldenEditComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.ERROR:
                    // On error the tree is rebuilt from its root view.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 高级金编辑回调函数
        /// </summary>
        private void AdvancedGoldenEditComplete(ProgressArgs args)
        {
            // Null or a foreign Tag becomes an empty map, so the validations see no groups.
            Dictionary<string, string> dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();
            if (args.Tag is Dictionary<string, string>)
            {
                // Group flags are updated only when progress reports supplied a map.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }
            //验证集合里所有项值是否合法
            BAdvancedGolden.RepeatValidation(MKey, dic.Keys.ToList());
            //有效性验证
            BAdvancedGolden.CountValidation(MKey, dic.Keys.ToList());
            //刷新界面所有数据
            MainManager.FreshDisplay(args);
            //刷新右键菜单数据
            RefreshData(DataType.ADVANCEDGOLDEN);
        }

        #endregion

        #region 高级图片链

         /// <summary>
        /// 高级图片链编辑进度回调
        /// </summary>
        /// <param name="ar"></param>
        private void AdvancedImgLinkEditCallback(IAsyncResult ar)
        {
            // AsyncState is expected to be a MyAsyncCallbackModel.
            MyAsyncCallbackModel callBackArgs = ar.AsyncState as MyAsyncCallbackModel;
            switch (callBackArgs.State)
            {
                case MyAsyncCallbackModel.StateType.NORMAL:
                    progressBar.Value = (long)callBackArgs.CurrentNumber;
                    // Tag carries the edited advanced image link item.
                    VAdvancedImgLink item = callBackArgs.Tag as VAdvancedImgLink;
                    // AdvancedImgLinkUuid is added to UpdatedKeys for the display refresh.
                    progressBar.ProgressArg.UpdatedKeys.Add(item.AdvancedImgLinkUuid);
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dicWithGroup = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string value;
                    // The first item of each group fixes that group's plan entry; repeats are
                    // ignored.
                    if (!dicWithGroup.TryGetValue(item.Groupuuid, out value))
                    {
                        dicWithGroup.Add(item.Groupuuid, item.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.COMPLETE:
                    // The bar shows full on completion.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    // The collected ProgressArg goes to the completion step.
                    AdvancedImgLinkEditComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.ERROR:
                    // On error the tree is reloaded and ReturnResult is set to false.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 高级图片链编辑回调函数
        /// </summary>
        private void AdvancedImgLinkEditComplete(ProgressArgs args)
        {
            // An empty map stands in when no group data was collected.
            Dictionary<string, string> dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();
            if (args.Tag is Dictionary<string, string>)
            {
                // Only a collected map leads to batch flag marking.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }
            //验证集合里所有项值是否合法
            BAdvancedImgLink.RepeatValidation(MKey, dic.Keys.ToList());
            //有效性验证
            BAdvancedImgLink.CountValidation(MKey, dic.Keys.ToList());
            //刷新界面所有数据
            MainManager.FreshDisplay(args);
            //刷新右键菜单数据
            RefreshData(DataType.ADVANCEDIMGLINK);
        }

        #endregion

        #region 高级app


        /// <summary>
        /// 高级app编辑进度回调
        /// </summary>
        /// <param name="ar"></param>
        private void AdvancedAPPEditCallback(IAsyncResult ar)
        {
            // AsyncState is expected to be a MyAsyncCallbackModel.
            MyAsyncCallbackModel callBackArgs = ar.AsyncState as MyAsyncCallbackModel;
            switch (callBackArgs.State)
            {
                case MyAsyncCallbackModel.StateType.NORMAL:
                    progressBar.Value = (long)callBackArgs.CurrentNumber;
                    // Tag carries the edited advanced app item.
                    VAdvancedAPP item = callBackArgs.Tag as VAdvancedAPP;
                    // AdvancedAPPUuid is recorded as updated.
                    progressBar.ProgressArg.UpdatedKeys.Add(item.AdvancedAPPUuid);
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dicWithGroup = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string value;
                    // A group uuid enters the map once, paired with the plan of its first item.
                    if (!dicWithGroup.TryGetValue(item.Groupuuid, out value))
                    {
                        dicWithGroup.Add(item.Groupuuid, item.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.COMPLETE:
                    // The bar shows full on completion.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    // The accumulated keys and map are passed on.
                    AdvancedAPPEditComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.ERROR:
                    // The tree is reloaded on failure.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 高级app编辑回调函数
        /// </summary>
        private void AdvancedAPPEditComplete(ProgressArgs args)
        {
            // An empty map stands in when the progress reports built none.
            Dictionary<string, string> dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();
            if (args.Tag is Dictionary<string, string>)
            {
                // Flags are set only for groups gathered during progress.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }
            //验证集合里所有项值是否合法
            BAdvancedAPP.RepeatValidation(MKey, dic.Keys.ToList());
            //有效性验证
            BAdvancedAPP.CountValidation(MKey, dic.Keys.ToList());
            //刷新界面所有数据
            MainManager.FreshDisplay(args);
            //刷新右键菜单数据
            RefreshData(DataType.ADVANCEDAPP);
        }

        #endregion

        #region 高级css样式

         /// <summary>
        /// 高级css编辑进度回调
        /// </summary>
        /// <param name="ar"></param>
        private void AdvancedCssEditCallback(IAsyncResult ar)
        {
            // AsyncState is expected to be a MyAsyncCallbackModel.
            MyAsyncCallbackModel callBackArgs = ar.AsyncState as MyAsyncCallbackModel;
            switch (callBackArgs.State)
            {
                case MyAsyncCallbackModel.StateType.NORMAL:
                    progressBar.Value = (long)callBackArgs.CurrentNumber;
                    // Tag carries the edited advanced css item.
                    VAdvancedCss item = callBackArgs.Tag as VAdvancedCss;
                    // AdvancedCssUuid joins UpdatedKeys.
                    progressBar.ProgressArg.UpdatedKeys.Add(item.AdvancedCssUuid);
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dicWithGroup = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string value;
                    // Only the first css item per group adds a map entry.
                    if (!dicWithGroup.TryGetValue(item.Groupuuid, out value))
                    {
                        dicWithGroup.Add(item.Groupuuid, item.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.COMPLETE:
                    // The bar is set to its maximum.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    // The completion step uses the ProgressArg filled by the NORMAL reports.
                    AdvancedCssEditComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.ERROR:
                    // The tree is rebuilt when the edit fails.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 高级css编辑回调函数
        /// </summary>
        private void AdvancedCssEditComplete(ProgressArgs args)
        {
            // Null or a foreign Tag becomes an empty map before validation.
            Dictionary<string, string> dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();
            if (args.Tag is Dictionary<string, string>)
            {
                // Batch flags are set from the collected group-to-plan map.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }
            //验证集合里所有项值是否合法
            BAdvancedCss.RepeatValidation(MKey, dic.Keys.ToList());
            //有效性验证
            BAdvancedCss.CountValidation(MKey, dic.Keys.ToList());
            //刷新界面所有数据
            MainManager.FreshDisplay(args);
            //刷新右键菜单数据
            RefreshData(DataType.ADVANCEDCSS);
        }

        #endregion

        #region app

        /// <summary>
        /// app编辑进度回调
        /// </summary>
        /// <param name="ar"></param>
        private void APPEditCallback(IAsyncResult ar)
        {
            // AsyncState is expected to be a MyAsyncCallbackModel.
            MyAsyncCallbackModel callBackArgs = ar.AsyncState as MyAsyncCallbackModel;
            switch (callBackArgs.State)
            {
                case MyAsyncCallbackModel.StateType.NORMAL:
                    progressBar.Value = (long)callBackArgs.CurrentNumber;
                    // Tag carries the edited app item.
                    VAPP item = callBackArgs.Tag as VAPP;
                    // APPuuid is recorded as updated.
                    progressBar.ProgressArg.UpdatedKeys.Add(item.APPuuid);
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dicWithGroup = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string value;
                    // The first app of each group fixes the plan entry for that group.
                    if (!dicWithGroup.TryGetValue(item.Groupuuid, out value))
                    {
                        dicWithGroup.Add(item.Groupuuid, item.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.COMPLETE:
                    // The bar is set to its maximum on completion.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    // The collected ProgressArg is passed to the app completion step.
                    APPEditComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.ERROR:
                    // On error the tree is reloaded.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// app编辑回调函数
        /// </summary>
        private void APPEditComplete(ProgressArgs args)
        {
            // An empty map stands in for a missing Tag.
            Dictionary<string, string> dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();
            if (args.Tag is Dictionary<string, string>)
            {
                // Flags are set only when a map was collected.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }
            //验证集合里所有项值是否合法
            BAPP.RepeatValidation(MKey, dic.Keys.ToList());
            //有效性验证
            BAPP.CountValidation(MKey, dic.Keys.ToList());
            //刷新界面所有数据
            MainManager.FreshDisplay(args);
            //刷新右键菜单数据
            RefreshData(DataType.APP);
        }

        #endregion

        #region 产品

        /// <summary>
        /// 产品编辑进度回调
        /// </summary>
        /// <param name="ar"></param>
        private void ProductsEditCallback(IAsyncResult ar)
        {
            // AsyncState is expected to be a MyAsyncCallbackModel.
            MyAsyncCallbackModel callBackArgs = ar.AsyncState as MyAsyncCallbackModel;
            switch (callBackArgs.State)
            {
                case MyAsyncCallbackModel.StateType.NORMAL:
                    progressBar.Value = (long)callBackArgs.CurrentNumber;
                    // Tag carries the edited product. Its properties are cased Uuid, GroupUUid and
                    // PlanUUid, unlike the other item types.
                    VProducts item = callBackArgs.Tag as VProducts;
                    // The product's Uuid is recorded as updated.
                    progressBar.ProgressArg.UpdatedKeys.Add(item.Uuid);
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dicWithGroup = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string value;
                    // GroupUUid is the key and PlanUUid the value, and only the first product per
                    // group adds an entry.
                    if (!dicWithGroup.TryGetValue(item.GroupUUid, out value))
                    {
                        dicWithGroup.Add(item.GroupUUid, item.PlanUUid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.COMPLETE:
                    // The bar is set to its maximum on completion.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    // The collected ProgressArg is passed on for product validation.
                    ProductsEditComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.ERROR:
                    // On failure the tree is reloaded and no validation runs.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 产品编辑回调函数
        /// </summary>
        private void ProductsEditComplete(ProgressArgs args)
        {
            // An empty map stands in for a missing Tag, so validation still gets a list.
            Dictionary<string, string> dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();
            if (args.Tag is Dictionary<string, string>)
            {
                // Product flags are set per group from the collected map.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }
            //验证集合里所有项值是否合法
            BProducts.RepeatValidation(MKey, dic.Keys.ToList());
            //有效性验证
            BProducts.CountValidation(MKey, dic.Keys.ToList());
            //刷新界面所有数据
            MainManager.FreshDisplay(args);
            //刷新右键菜单数据
            RefreshData(DataType.PRODUCT);
        }

        #endregion

        #region 账户

        /// <summary>
        /// 账户粘贴进度回调
        /// </summary>
        /// <param name="ar"></param>
        private void AccountPasteCallback(IAsyncResult ar)
        {
        }
        /// <summary>
        /// 账户粘贴回调函数
        /// </summary>
        private void AccountPasteComplete(ProgressArgs args)
        {
        }

        #endregion

        #region 组

        /// <summary>
        /// 组粘贴进度回调
        /// </summary>
        /// <param name="ar"></param>
        private void GroupPasteCallback(IAsyncResult ar)
        {
            // AsyncState must be a MyAsyncCallbackModel for the group paste as well.
            MyAsyncCallbackModel callBackArgs = ar.AsyncState as MyAsyncCallbackModel;
            switch (callBackArgs.State)
            {
                case MyAsyncCallbackModel.StateType.NORMAL:
                    // The bar moves before the null check, so a report without a Tag still
                    // advances it.
                    progressBar.Value = (long)callBackArgs.CurrentNumber;
                    // A NORMAL report with a null Tag only moves the bar; nothing is added to the
                    // tree or recorded.
                    if (callBackArgs.Tag != null)
                    {
                        // ChangeType receives the Tag together with a fresh PasteHelper<VGroup>
                        // whose CopyEditor, Source and Target are new empty objects. The result
                        // supplies the copy/edit info, the source group and the new target group.
                        PasteHelper<VGroup> paste = ChangeType(callBackArgs.Tag, new PasteHelper<VGroup>() { CopyEditorInfo = new CopyEditor(), Source = new VGroup(), Target = new VGroup() });
                        var copyEdit = paste.CopyEditorInfo;
                        var source = paste.Source;
                        var target = paste.Target;
                        //记录当前粘贴数据
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            // The first report with a Tag creates the accumulator. It keeps that
                            // first report's CopyEditor and two empty lists for plan uuids.
                            progressBar.ProgressArg.Tag = new PasteHelper<List<string>>() { CopyEditorInfo = copyEdit, Source = new List<string>(), Target = new List<string>() };
                        }
                        //将对象复制编辑类型转换为组编辑类型，以备直接操作组对象
                        var progargsTag = ChangeType(progressBar.ProgressArg.Tag, new PasteHelper<List<string>>() { CopyEditorInfo = new CopyEditor(), Source = new List<string>(), Target = new List<string>() });
                        // Source and target plan uuids are appended side by side, so the same
                        // index in both lists refers to one pasted group. Duplicates are kept:
                        // pasting three groups from P1 to P2 gives Source [P1, P1, P1] and Target
                        // [P2, P2, P2].
                        progargsTag.Source.Add(source.Planuuid);
                        progargsTag.Target.Add(target.Planuuid);
                        //将新组添加到组树
                        TreeViewManager.AddGroup(MKey, target, BGroup.GetGroupChildren, BGroup.SetGroupFlag, true);
                        // COPY leaves the source group as it is. PASTE then acts on the source
                        // according to its Tag.
                        switch (copyEdit.EditType)
                        {
                            case EditType.COPY:
                                break;
                            case EditType.PASTE:
                                // A Tag of -1 takes the first branch and RECOVERY takes the
                                // second; any other value leaves the source group untouched.
                                if ((int)source.Tag == -1)
                                {
                                    //为删除组
                                    if (copyEdit.SourceKey.Key.Equals(MKey.Key))
                                    {
                                        // With an account selected, any source group is recorded
                                        // as deleted. With a plan selected, only groups of the
                                        // filtered plan are recorded. A group selection records
                                        // nothing.
                                        switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType)
                                        {
                                            case TreeItemType.AUTHORIZATIONACCOUNT:
                                                progressBar.ProgressArg.DeletedKeys.Add(source.Groupuuid);
                                                break;
                                            case TreeItemType.PLAN:
                                                if (ShenmaGlobal.FilterArgs.PlanUuid.Equals(source.Planuuid))
                                                {
                                                    progressBar.ProgressArg.DeletedKeys.Add(source.Groupuuid);
                                                }
                                                break;
                                            case TreeItemType.GROUP:
                                                break;
                                            default:
                                                break;
                                        }
                                        // A group-to-plan map of moved source groups is built on
                                        // the accumulator's own Tag, keeping the first entry per
                                        // group.
                                        if (progargsTag.Tag == null)
                                        {
                                            progargsTag.Tag = new Dictionary<string, string>();
                                        }
                                        var dicWithGroup = progargsTag.Tag as Dictionary<string, string>;
                                        string value;
                                        if (!dicWithGroup.TryGetValue(source.Groupuuid, out value))
                                        {
                                            dicWithGroup.Add(source.Groupuuid, source.Planuuid);
                                        }

                                    }
                                    else
                                    {
                                        // The source node is removed from its own tree, identified
                                        // by the copy's SourceKey.
                                        TreeViewManager.RemoveGroup(copyEdit.SourceKey, source, true);
                                    }
                                }
                                else if (source.Tag == OnlineType.RECOVERY)
                                {
                                    // For RECOVERY, a source in the same tree is marked as
                                    // updated, and DeleteGroup is called whether or not the keys
                                    // match.
                                    if (copyEdit.SourceKey.Key.Equals(MKey.Key))
                                    {
                                        progressBar.ProgressArg.UpdatedKeys.Add(source.Groupuuid);
                                    }
                                    TreeViewManager.DeleteGroup(copyEdit.SourceKey, source, true);
                                }
                                break;
                            default:
                                break;
                        }
                        //判断右键被选项的类型, 并添加到新增集合
                        switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType)
                        {
                            case TreeItemType.ALLACCOUNT:
                                break;
                            // Under an account or a plan selection the new group joins AddedKeys
                            // so that the refresh can show it; ALLACCOUNT and GROUP selections add
                            // nothing.
                            case TreeItemType.AUTHORIZATIONACCOUNT:
                                progressBar.ProgressArg.AddedKeys.Add(target.Groupuuid);
                                break;
                            case TreeItemType.PLAN:
                                progressBar.ProgressArg.AddedKeys.Add(target.Groupuuid);
                                break;
                            case TreeItemType.GROUP:
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.COMPLETE:
                    // Completion fills the bar before GroupPasteComplete runs.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    // ProgressArg carries the added, deleted and updated keys and the paste
                    // accumulator to the completion step.
                    GroupPasteComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.ERROR:
                    // On failure the tree is rebuilt, which discards groups already added or
                    // removed during the reports.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
            #endregion
    }
}
