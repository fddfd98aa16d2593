/*
 * Handles the progress callbacks of batch delete jobs (phones, golden slots, image links, promoted
 * apps, styles, apps, products) and batch edit jobs (accounts, groups, ideas, keywords). Each job
 * has a callback that switches on the MyAsyncCallbackModel state and a Complete method that the
 * callback calls at the end. In the ING state, each processed item moves the shared progressBar
 * forward and records its uuid in progressBar.ProgressArg, while group and plan ids gather in
 * ProgressArg.Tag. In the Complete state the bar is pushed to its maximum, ReturnResult is set to
 * true and ProgressArg goes to the matching Complete method, which flags tree items, runs the
 * business-layer validations and refreshes the display. In the Cancel state the whole main tree is
 * reloaded and ReturnResult is set to false; because every callback shares progressBar and its
 * ProgressArg, one job's ING calls must come before its Complete call, and Tag must hold the
 * accumulator shape that job reads.
 */
using Pro.Bll.Shenma;
using MelriRio.Progress.ProgressHandler;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using OnlineType = Pro.Model.Enum.ShenmaEnum.OnlineType;

namespace Pro.ProShenma.Manager
{
    /// <summary>
    /// 说明：菜单命令管理
    /// </summary>
    public partial class ComandManager
    {
        #region 电话删除回调,重新加载

        /// <summary>
        /// Receives one call per processed phone plus a final Complete or Cancel call.
        /// ar.AsyncState must be a MyAsyncCallbackModel; any other object makes the as-cast yield
        /// null and the switch throw. A state not listed in the switch has no effect.
        /// </summary>
        private void PhoneDeleteCallback(IAsyncResult ar)
        {
            var myAsyncCallback = ar.AsyncState as MyAsyncCallbackModel;
            switch (myAsyncCallback.State)
            {
                case MyAsyncCallbackModel.StateType.ING:
                    //处理ing
                    progressBar.Value = myAsyncCallback.CurrentNumber;
                    // The item rides in Tag and must be a VPhone, or model is null and the next
                    // line throws.
                    var model = myAsyncCallback.Tag as VPhone;
                    // Online phones go to DeletedKeys and UpdateToOnline phones go to UpdatedKeys.
                    // A phone with any other Tag value lands in neither list, but its group is
                    // still collected below.
                    if (model.Tag == OnlineType.Online)
                    {
                        progressBar.ProgressArg.DeletedKeys.Add(model.Phoneuuid);
                    }
                    if (model.Tag == OnlineType.UpdateToOnline)
                    {
                        progressBar.ProgressArg.UpdatedKeys.Add(model.Phoneuuid);
                    }
                    // The first ING call of a job creates the group-to-plan dictionary and later
                    // calls reuse it. If Tag already holds some other type, dic is null and
                    // TryGetValue throws.
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string plan;
                    // Keeps one entry per group, and the first item's plan wins. For example,
                    // three phones in group G1 under plan P1 leave the single pair G1→P1, and a
                    // fourth phone in G1 under plan P2 is ignored.
                    if (!dic.TryGetValue(model.Groupuuid, out plan))
                    {
                        dic.Add(model.Groupuuid, model.Planuuid);
                    }
                    break;
                // Pins the bar at MaxValue whatever the last CurrentNumber was, and reports
                // success before the tree flagging and validation run.
                case MyAsyncCallbackModel.StateType.Complete:
                    //处理结束
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    PhoneDeleteComplete(progressBar.ProgressArg);
                    break;
                // Rebuilds the whole main tree from TreeRootView instead of flagging single
                // groups, then reports failure. PhoneDeleteComplete is not called, so no
                // validation runs for the keys already collected.
                case MyAsyncCallbackModel.StateType.Cancel:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// Consumes the group→plan pairs gathered by PhoneDeleteCallback. It first flags those tree
        /// items so the tree reacts before the heavier work, then runs repeat and count validation
        /// on the affected groups, and last refreshes the main display with the full ProgressArgs.
        /// </summary>
        private void PhoneDeleteComplete(ProgressArgs args)
        {
            // Unlike the other delete handlers, dic can stay null here. The null check below then
            // skips both validations, and only FreshDisplay runs.
            var dic = args.Tag as Dictionary<string, string>;

            #region  提升感知，先局部刷新TREE

            if (args.Tag is Dictionary<string, string>)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }

            #endregion

            if (dic != null)
            {
                // Both validations receive group ids, which are the dictionary keys, not the
                // deleted phone ids. A group touched by several phones therefore appears once in
                // each list.
                BPhone.RepeatValidation(MKey, dic.Keys.ToList());
                BPhone.CountValidation(MKey, dic.Keys.ToList());
            }

            //完成删除后刷新
            MainManager.FreshDisplay(args);
        }

        #endregion

        #region 金刚位删除回调，重新加载

        /// <summary>
        /// Follows the same three-state flow as PhoneDeleteCallback, for VAdvancedGolden items
        /// recorded by AdvancedGoldenUuid. Cancel reloads the tree and skips
        /// AdvancedGoldenDeleteComplete.
        /// </summary>
        private void AdvancedGoldenDeleteCallback(IAsyncResult ar)
        {
            var myAsyncCallback = ar.AsyncState as MyAsyncCallbackModel;
            switch (myAsyncCallback.State)
            {
                case MyAsyncCallbackModel.StateType.ING:
                    //处理ing
                    progressBar.Value = myAsyncCallback.CurrentNumber;
                    // The item must be a VAdvancedGolden, or model is null and the Tag check
                    // throws.
                    var model = myAsyncCallback.Tag as VAdvancedGolden;
                    if (model.Tag == OnlineType.Online)
                    {
                        progressBar.ProgressArg.DeletedKeys.Add(model.AdvancedGoldenUuid);
                    }
                    if (model.Tag == OnlineType.UpdateToOnline)
                    {
                        progressBar.ProgressArg.UpdatedKeys.Add(model.AdvancedGoldenUuid);
                    }
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string plan;
                    // Keeps only the first plan per group, so repeated items of one group add a
                    // single entry.
                    if (!dic.TryGetValue(model.Groupuuid, out plan))
                    {
                        dic.Add(model.Groupuuid, model.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    //处理结束
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    AdvancedGoldenDeleteComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// Falls back to an empty dictionary when Tag is not a dictionary. In that case the tree
        /// flagging is skipped, but both validations still run with an empty group list.
        /// </summary>
        private void AdvancedGoldenDeleteComplete(ProgressArgs args)
        {
            var dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();

            #region  提升感知，先局部刷新TREE

            if (args.Tag is Dictionary<string, string>)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }

            #endregion

            // Validation runs after the tree flags are set and before FreshDisplay, on the ids of
            // every group that had a deleted golden slot.
            BAdvancedGolden.RepeatValidation(MKey, dic.Keys.ToList());
            BAdvancedGolden.CountValidation(MKey, dic.Keys.ToList());
            //完成删除后刷新
            MainManager.FreshDisplay(args);
        }

        #endregion

        #region 图片链接删除回调，重新加载

        /// <summary>
        /// Follows the same three-state flow as PhoneDeleteCallback, for VAdvancedImgLink items
        /// recorded by AdvancedImgLinkUuid.
        /// </summary>
        private void AdvancedImgLinkDeleteCallback(IAsyncResult ar)
        {
            var myAsyncCallback = ar.AsyncState as MyAsyncCallbackModel;
            switch (myAsyncCallback.State)
            {
                case MyAsyncCallbackModel.StateType.ING:
                    //处理ing
                    progressBar.Value = myAsyncCallback.CurrentNumber;
                    var model = myAsyncCallback.Tag as VAdvancedImgLink;
                    // Only Online and UpdateToOnline items reach DeletedKeys or UpdatedKeys, but
                    // every item's group is collected below.
                    if (model.Tag == OnlineType.Online)
                    {
                        progressBar.ProgressArg.DeletedKeys.Add(model.AdvancedImgLinkUuid);
                    }
                    if (model.Tag == OnlineType.UpdateToOnline)
                    {
                        progressBar.ProgressArg.UpdatedKeys.Add(model.AdvancedImgLinkUuid);
                    }
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string plan;
                    // Keeps the first plan seen for each group and ignores later items of that
                    // group.
                    if (!dic.TryGetValue(model.Groupuuid, out plan))
                    {
                        dic.Add(model.Groupuuid, model.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    //处理结束
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    AdvancedImgLinkDeleteComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// An empty fallback dictionary lets both image-link validations run without a null check,
        /// with an empty key list when no ING call stored a dictionary.
        /// </summary>
        private void AdvancedImgLinkDeleteComplete(ProgressArgs args)
        {
            var dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();

            #region  提升感知，先局部刷新TREE

            if (args.Tag is Dictionary<string, string>)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }

            #endregion

            // Repeat validation comes before count validation, and both take the group ids
            // collected during the job.
            BAdvancedImgLink.RepeatValidation(MKey, dic.Keys.ToList());
            BAdvancedImgLink.CountValidation(MKey, dic.Keys.ToList());
            //完成删除后刷新
            MainManager.FreshDisplay(args);
        }

        #endregion

        #region 推广应用删除回调，重新加载

        /// <summary>
        /// Follows the same three-state flow as PhoneDeleteCallback, for VAdvancedAPP items
        /// recorded by AdvancedAPPUuid.
        /// </summary>
        private void AdvancedAPPDeleteCallback(IAsyncResult ar)
        {
            var myAsyncCallback = ar.AsyncState as MyAsyncCallbackModel;
            switch (myAsyncCallback.State)
            {
                case MyAsyncCallbackModel.StateType.ING:
                    //处理ing
                    progressBar.Value = myAsyncCallback.CurrentNumber;
                    var model = myAsyncCallback.Tag as VAdvancedAPP;
                    if (model.Tag == OnlineType.Online)
                    {
                        progressBar.ProgressArg.DeletedKeys.Add(model.AdvancedAPPUuid);
                    }
                    if (model.Tag == OnlineType.UpdateToOnline)
                    {
                        progressBar.ProgressArg.UpdatedKeys.Add(model.AdvancedAPPUuid);
                    }
                    // The dictionary is created lazily on the first item and shared by every later
                    // ING call through progressBar.ProgressArg.
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string plan;
                    // With group G2 seen twice under plans P3 and P4, only G2→P3 is stored.
                    if (!dic.TryGetValue(model.Groupuuid, out plan))
                    {
                        dic.Add(model.Groupuuid, model.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    //处理结束
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    AdvancedAPPDeleteComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// Flags the collected groups in the tree, validates them through BAdvancedAPP, then
        /// refreshes the display. The same order holds in every delete Complete method.
        /// </summary>
        private void AdvancedAPPDeleteComplete(ProgressArgs args)
        {
            var dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();

            #region  提升感知，先局部刷新TREE

            if (args.Tag is Dictionary<string, string>)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }

            #endregion

            BAdvancedAPP.RepeatValidation(MKey, dic.Keys.ToList());
            BAdvancedAPP.CountValidation(MKey, dic.Keys.ToList());
            //完成删除后刷新
            MainManager.FreshDisplay(args);
        }

        #endregion

        #region 推广样式删除回调，重新加载

        /// <summary>
        /// Follows the same three-state flow as PhoneDeleteCallback, for VAdvancedCss items
        /// recorded by AdvancedCssUuid.
        /// </summary>
        private void AdvancedCssDeleteCallback(IAsyncResult ar)
        {
            var myAsyncCallback = ar.AsyncState as MyAsyncCallbackModel;
            switch (myAsyncCallback.State)
            {
                case MyAsyncCallbackModel.StateType.ING:
                    //处理ing
                    progressBar.Value = myAsyncCallback.CurrentNumber;
                    var model = myAsyncCallback.Tag as VAdvancedCss;
                    if (model.Tag == OnlineType.Online)
                    {
                        progressBar.ProgressArg.DeletedKeys.Add(model.AdvancedCssUuid);
                    }
                    if (model.Tag == OnlineType.UpdateToOnline)
                    {
                        progressBar.ProgressArg.UpdatedKeys.Add(model.AdvancedCssUuid);
                    }
                    // Tag starts null for a new job, so the first ING call sets it here.
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string plan;
                    if (!dic.TryGetValue(model.Groupuuid, out plan))
                    {
                        dic.Add(model.Groupuuid, model.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    //处理结束
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    AdvancedCssDeleteComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// Tag not being a dictionary skips only the tree flagging; the style validations still run
        /// on an empty list.
        /// </summary>
        private void AdvancedCssDeleteComplete(ProgressArgs args)
        {
            var dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();

            #region  提升感知，先局部刷新TREE

            if (args.Tag is Dictionary<string, string>)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }

            #endregion

            // Validates per group, not per deleted style, so each group is checked once however
            // many styles it lost.
            BAdvancedCss.RepeatValidation(MKey, dic.Keys.ToList());
            BAdvancedCss.CountValidation(MKey, dic.Keys.ToList());
            //完成删除后刷新
            MainManager.FreshDisplay(args);
        }

        #endregion

        #region 应用删除回调，重新加载

        /// <summary>
        /// Follows the same three-state flow as PhoneDeleteCallback, for VAPP items recorded by
        /// APPuuid.
        /// </summary>
        private void APPDeleteCallback(IAsyncResult ar)
        {
            var myAsyncCallback = ar.AsyncState as MyAsyncCallbackModel;
            switch (myAsyncCallback.State)
            {
                case MyAsyncCallbackModel.StateType.ING:
                    //处理ing
                    progressBar.Value = myAsyncCallback.CurrentNumber;
                    var model = myAsyncCallback.Tag as VAPP;
                    if (model.Tag == OnlineType.Online)
                    {
                        progressBar.ProgressArg.DeletedKeys.Add(model.APPuuid);
                    }
                    if (model.Tag == OnlineType.UpdateToOnline)
                    {
                        progressBar.ProgressArg.UpdatedKeys.Add(model.APPuuid);
                    }
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string plan;
                    // Duplicate groups are skipped rather than overwritten, so the stored plan
                    // comes from the first app of each group.
                    if (!dic.TryGetValue(model.Groupuuid, out plan))
                    {
                        dic.Add(model.Groupuuid, model.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    //处理结束
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    APPDeleteComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// Sets tree flags for the groups in Tag, runs BAPP repeat and count validation on those
        /// groups, then refreshes the display.
        /// </summary>
        private void APPDeleteComplete(ProgressArgs args)
        {
            var dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();

            #region  提升感知，先局部刷新TREE

            if (args.Tag is Dictionary<string, string>)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }

            #endregion

            BAPP.RepeatValidation(MKey, dic.Keys.ToList());
            BAPP.CountValidation(MKey, dic.Keys.ToList());
            //完成删除后刷新
            MainManager.FreshDisplay(args);
        }

        #endregion

        #region 商品删除回调，重新加载

        /// <summary>
        /// Follows the same three-state flow as PhoneDeleteCallback, for VProducts items recorded
        /// by Uuid.
        /// </summary>
        private void ProductsDeleteCallback(IAsyncResult ar)
        {
            var myAsyncCallback = ar.AsyncState as MyAsyncCallbackModel;
            switch (myAsyncCallback.State)
            {
                case MyAsyncCallbackModel.StateType.ING:
                    //处理ing
                    progressBar.Value = myAsyncCallback.CurrentNumber;
                    var model = myAsyncCallback.Tag as VProducts;
                    if (model.Tag == OnlineType.Online)
                    {
                        progressBar.ProgressArg.DeletedKeys.Add(model.Uuid);
                    }
                    if (model.Tag == OnlineType.UpdateToOnline)
                    {
                        progressBar.ProgressArg.UpdatedKeys.Add(model.Uuid);
                    }
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string plan;
                    // VProducts exposes GroupUUid and PlanUUid, with different casing from the
                    // Groupuuid and Planuuid used by the other view models.
                    if (!dic.TryGetValue(model.GroupUUid, out plan))
                    {
                        dic.Add(model.GroupUUid, model.PlanUUid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    //处理结束
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    ProductsDeleteComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// Uses the same fallback, flagging, validation and refresh order as the other delete
        /// Complete methods, with BProducts doing the checks.
        /// </summary>
        private void ProductsDeleteComplete(ProgressArgs args)
        {
            var dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();

            #region  提升感知，先局部刷新TREE

            if (args.Tag is Dictionary<string, string>)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }

            #endregion

            BProducts.RepeatValidation(MKey, dic.Keys.ToList());
            BProducts.CountValidation(MKey, dic.Keys.ToList());
            //完成删除后刷新
            MainManager.FreshDisplay(args);
        }

        #endregion

        #region 账户编辑回调，重新加载

        /// <summary>
        /// For each edited account, adds its uuid to UpdatedKeys whatever its online state. No
        /// group dictionary is built, so Tag is left untouched.
        /// </summary>
        private void AccountEditCallback(IAsyncResult ar)
        {
            var myAsyncCallback = ar.AsyncState as MyAsyncCallbackModel;
            switch (myAsyncCallback.State)
            {
                case MyAsyncCallbackModel.StateType.ING:
                    //处理ing
                    progressBar.Value = myAsyncCallback.CurrentNumber;
                    // The item must be a VAccount, or the next line throws on a null model.
                    var model = myAsyncCallback.Tag as VAccount;
                    progressBar.ProgressArg.UpdatedKeys.Add(model.Accountuuid);
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    //处理结束
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    AccountEditComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// Runs no tree flagging or validation. FreshDisplay comes first, then
        /// RefreshData(DataType.Account) reloads the account data.
        /// </summary>
        private void AccountEditComplete(ProgressArgs args)
        {
            //完成编辑后刷新
            MainManager.FreshDisplay(args);
            RefreshData(DataType.Account);
        }

        #endregion

        #region 单位编辑回调，重新加载

        /// <summary>
        /// Besides recording the group uuid, each ING call updates that group's tree node at once
        /// through ModifyGroup with false. It also fills a RepeatTreeArg whose RepeatList gathers
        /// plan ids and whose FreshTreeList gathers group→plan pairs.
        /// </summary>
        private void GroupEditCallback(IAsyncResult ar)
        {
            var myAsyncCallback = ar.AsyncState as MyAsyncCallbackModel;
            switch (myAsyncCallback.State)
            {
                case MyAsyncCallbackModel.StateType.ING:
                    //处理ing
                    progressBar.Value = myAsyncCallback.CurrentNumber;
                    var model = myAsyncCallback.Tag as VGroup;
                    progressBar.ProgressArg.UpdatedKeys.Add(model.Groupuuid);
                    TreeViewManager.ModifyGroup(MKey, model, false);
                    // The first call creates a RepeatTreeArg with two empty dictionaries; later
                    // calls find it already set.
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new RepeatTreeArg<Dictionary<string, string>, Dictionary<string, string>>(new Dictionary<string, string>(), new Dictionary<string, string>());
                    }
                    // The dictionaries filled below are the ones GroupEditComplete reads back
                    // through the same ChangeType call on Tag.
                    var requestArg = ChangeType(progressBar.ProgressArg.Tag, new RepeatTreeArg<Dictionary<string, string>, Dictionary<string, string>>(new Dictionary<string, string>(), new Dictionary<string, string>()));
                    string i;
                    // RepeatList is keyed by plan with an empty string as value. Two edited groups
                    // in plan P1 therefore add P1 once, and validation later runs per plan.
                    if (!requestArg.RepeatList.TryGetValue(model.Planuuid, out i))
                    {
                        requestArg.RepeatList.Add(model.Planuuid, "");
                    }
                    string j;
                    // FreshTreeList keeps one pair per group, holding the plan from the first edit
                    // of that group.
                    if (!requestArg.FreshTreeList.TryGetValue(model.Groupuuid, out j))
                    {
                        requestArg.FreshTreeList.Add(model.Groupuuid, model.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    //处理结束
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    GroupEditComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// Runs repeat validation only when at least one plan was collected. The tree flagging
        /// always runs, even with an empty FreshTreeList, followed by FreshDisplay and then
        /// RefreshData(DataType.Group).
        /// </summary>
        private void GroupEditComplete(ProgressArgs args)
        {
            var requestArg = ChangeType(args.Tag, new RepeatTreeArg<Dictionary<string, string>, Dictionary<string, string>>(new Dictionary<string, string>(), new Dictionary<string, string>()));

            if (requestArg.RepeatList.Count != 0)
            {
                // BGroup.RepeatValidation receives plan ids here, whereas the delete handlers pass
                // group ids.
                BGroup.RepeatValidation(MKey, requestArg.RepeatList.Keys.ToList());
            }

            TreeViewManager.AsyncSetBatchItemFlag(MKey, requestArg.FreshTreeList);

            //完成编辑后刷新
            MainManager.FreshDisplay(args);

            RefreshData(DataType.Group);
        }

        #endregion

        #region 创意编辑回调，重新加载

        /// <summary>
        /// For each edited idea, adds its uuid to UpdatedKeys whatever its online state. Groups go
        /// into a plain group→plan dictionary in Tag, as in the delete callbacks.
        /// </summary>
        private void IdeaEditCallback(IAsyncResult ar)
        {
            var myAsyncCallback = ar.AsyncState as MyAsyncCallbackModel;
            switch (myAsyncCallback.State)
            {
                case MyAsyncCallbackModel.StateType.ING:
                    //处理ing
                    progressBar.Value = myAsyncCallback.CurrentNumber;
                    var model = myAsyncCallback.Tag as VIdea;
                    progressBar.ProgressArg.UpdatedKeys.Add(model.Ideauuid);

                    // Idea jobs expect Tag to be a plain dictionary; a RepeatTreeArg left in Tag
                    // would make dic null.
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dic = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string plan;
                    if (!dic.TryGetValue(model.Groupuuid, out plan))
                    {
                        dic.Add(model.Groupuuid, model.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    //处理结束
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    IdeaEditComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// Runs repeat validation only, with no count check, between the tree flagging and the
        /// display refresh. RefreshData(DataType.Idea) comes last.
        /// </summary>
        private void IdeaEditComplete(ProgressArgs args)
        {
            var dic = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();

            #region  提升感知，先局部刷新TREE

            if (args.Tag is Dictionary<string, string>)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, dic);
            }

            #endregion

            //重复校验
            BIdea.RepeatValidation(MKey, dic.Keys.ToList());
            //完成编辑后刷新
            MainManager.FreshDisplay(args);

            RefreshData(DataType.Idea);
        }

        #endregion

        #region 关键词编辑回调，重新加载

        /// <summary>
        /// Uses the RepeatTreeArg shape like GroupEditCallback, but both RepeatList and
        /// FreshTreeList are keyed by group id with the plan id as value. The two dictionaries
        /// therefore end up holding the same pairs.
        /// </summary>
        private void KeywordEditCallback(IAsyncResult ar)
        {
            var myAsyncCallback = ar.AsyncState as MyAsyncCallbackModel;
            switch (myAsyncCallback.State)
            {
                case MyAsyncCallbackModel.StateType.ING:
                    //处理ing
                    progressBar.Value = myAsyncCallback.CurrentNumber;
                    var model = myAsyncCallback.Tag as VKeyWord;
                    progressBar.ProgressArg.UpdatedKeys.Add(model.KeyWorduuid);

                    // The first keyword of a job creates the RepeatTreeArg; later keywords add to
                    // it through ChangeType below.
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new RepeatTreeArg<Dictionary<string, string>, Dictionary<string, string>>(new Dictionary<string, string>(), new Dictionary<string, string>());
                    }
                    var arg = ChangeType(progressBar.ProgressArg.Tag, new RepeatTreeArg<Dictionary<string, string>, Dictionary<string, string>>(new Dictionary<string, string>(), new Dictionary<string, string>()));
                    string plan;
                    // Keyword G1/P1 followed by keyword G1/P2 stores only G1→P1 in each
                    // dictionary.
                    if (!arg.RepeatList.TryGetValue(model.Groupuuid, out plan))
                    {
                        arg.RepeatList.Add(model.Groupuuid, model.Planuuid);
                    }
                    string i;
                    if (!arg.FreshTreeList.TryGetValue(model.Groupuuid, out i))
                    {
                        arg.FreshTreeList.Add(model.Groupuuid, model.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    //处理结束
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    KeywordEditComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// Reads the RepeatTreeArg built during the ING calls, or gets one from ChangeType built on
        /// the empty dictionaries passed in.
        /// </summary>
        private void KeywordEditComplete(ProgressArgs args)
        {
            var arg = ChangeType(args.Tag, new RepeatTreeArg<Dictionary<string, string>, Dictionary<string, string>>(new Dictionary<string, string>(), new Dictionary<string, string>()));

            //重复校验
            if (arg.RepeatList.Count > 0)
            {
                // Keyword repeat validation receives group ids and is skipped when no keyword was
                // processed.
                BKeyWord.RepeatValidation(MKey, arg.RepeatList.Keys.ToList());
            }

            #region  提升感知，先局部刷新TREE

            // Runs even with an empty FreshTreeList, before FreshDisplay and
            // RefreshData(DataType.KeyWord).
            TreeViewManager.AsyncSetBatchItemFlag(MKey, arg.FreshTreeList);

            #endregion
            //完成编辑后刷新
            MainManager.FreshDisplay(args);

            RefreshData(DataType.KeyWord);
        }

        #endregion
    }
}
