/*
 * Handles the progress callbacks for pasting advanced apps, apps and product promotions, and for
 * restoring accounts, groups and ideas, on the main window's tree. Most callbacks receive a
 * MyAsyncCallbackModel whose State is Doing once per processed item and then Complete or Cancel.
 * During Doing they advance this.progressBar and fill its shared ProgressArg: the Added, Updated
 * and Deleted key lists, plus a Tag object that collects group and plan uuids across calls. On
 * Complete the matching Complete method reads that Tag back to set tree item flags, rerun repeat
 * and count validations and refresh the display. On Cancel the main tree is cleared and reloaded
 * from its root view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Common;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using static Pro.Model.Enum.ShenmaEnum;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using System.Data.Common;
using Pro.Bll;
using MelriRio.Progress.ProgressHandler;
using Pro.Bll.Shenma;
using MelriRio.Controls;

namespace Pro.ProShenma.Manager
{
    /// <summary>
    /// 主界面右键菜单命令类
    /// </summary>
    public partial class ComandManager
    {
        #region 高级推广应用

        /// <summary>
        /// 高级推广应用粘贴回调
        /// </summary>
        /// <param name="ar"></param>
        private void AdvancedAPPPasteCallback(IAsyncResult ar)
        {
            // AsyncState must be a MyAsyncCallbackModel. The as-cast gives null for anything else,
            // and reading State on the next line would then throw a NullReferenceException.
            var callbackObj = ar.AsyncState as MyAsyncCallbackModel;
            switch (callbackObj.State)
            {
                case MyAsyncCallbackModel.StateType.Doing:
                    // Doing arrives once per pasted item, so the bar follows the item count
                    // reported by the worker. Complete later sets it straight to MaxValue.
                    this.progressBar.Value = callbackObj.CurrentNumber;
                    if (callbackObj.Tag != null)
                    {
                        // The new PasteHelper<VAdvancedAPP> is passed only as a template alongside
                        // the Tag. The helper that comes back supplies the edit info, the source
                        // row and the newly created target row for this step.
                        var paste = this.ChangeType(callbackObj.Tag, new PasteHelper<VAdvancedAPP>
                            {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new VAdvancedAPP(),
                                Target = new VAdvancedAPP()
                            });
                        var copyEditType = paste.CopyEditorInfo;
                        var source = paste.Source;
                        var target = paste.Target;
                        // Only a move needs bookkeeping for the source row. For any other EditType
                        // this switch is skipped and the row is only recorded as added below.
                        switch (copyEditType.EditType)
                        {
                            case EditType.Move:
                                //判断是否是移动的目标账户
                                if (((MAdvancedAPP) source).Tag == OnlineType.Add && copyEditType.SourceKey.Key.Equals(MKey.Key))
                                {
                                    // An unsaved source row (Tag Add) in the open account goes
                                    // into DeletedKeys only if it falls within the current tree
                                    // selection. That is always the case for an account node, and
                                    // for a plan or group node only when the row belongs to the
                                    // selected plan or group. Other node types add nothing.
                                    switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType)
                                    {
                                        case TreeItemType.SubProject://账户
                                            this.progressBar.ProgressArg.DeletedKeys.Add(((MAdvancedAPP) source).AdvancedAPPUuid);
                                            break;
                                        case TreeItemType.Plan://计划
                                            // Example: with plan P1 selected, a moved row whose
                                            // Planuuid is P1 is listed as deleted, while a row
                                            // from plan P2 is not.
                                            if (ShenmaGlobal.FilterArgs.PlanUuid.Equals(((MAdvancedAPP) source).Planuuid))
                                            {
                                                this.progressBar.ProgressArg.DeletedKeys.Add(((MAdvancedAPP) source).AdvancedAPPUuid);
                                            }
                                            break;
                                        case TreeItemType.Group://单元
                                            if (ShenmaGlobal.FilterArgs.GroupUuid.Equals(((MAdvancedAPP) source).Groupuuid))
                                            {
                                                this.progressBar.ProgressArg.DeletedKeys.Add(((MAdvancedAPP) source).AdvancedAPPUuid);
                                            }
                                            break;
                                    }
                                }
                                //判断是否是移动的来源账户
                                if (((MAdvancedAPP) source).Tag == OnlineType.Online && copyEditType.SourceKey.Key.Equals(MKey.Key))
                                {
                                    // A moved row that is already online (Tag Online) in the open
                                    // account is listed as updated, not deleted.
                                    this.progressBar.ProgressArg.UpdatedKeys.Add(((MAdvancedAPP)source).AdvancedAPPUuid);
                                }
                                break;
                        }
                        //添加ADDED列表
                        this.progressBar.ProgressArg.AddedKeys.Add(((MAdvancedAPP)target).AdvancedAPPUuid);

                        //保存属于该单元的多个APP但未被移动进来的数据ADGUTGUID
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            // The Tag is built on the first Doing call only. The CopyEditor it
                            // keeps, and so the EditType and SourceKey used in the Complete step,
                            // come from the first pasted item. Source will map each source group
                            // uuid to its plan uuid, and Target does the same for the new rows.
                            this.progressBar.ProgressArg.Tag = new PasteHelper<Dictionary<string, string>>
                            {
                                CopyEditorInfo = copyEditType,
                                Source = new Dictionary<string, string>(),
                                Target = new Dictionary<string, string>()
                            };
                        }
                        // The Complete step reads these dictionaries back from ProgressArg.Tag.
                        // Entries added below therefore carry over between Doing calls only
                        // through the returned helper sharing its dictionaries with the stored
                        // Tag.
                        PasteHelper<Dictionary<string, string>> pasteArg = this.ChangeType(this.progressBar.ProgressArg.Tag, new PasteHelper<Dictionary<string, string>>
                            {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new Dictionary<string, string>(),
                                Target = new Dictionary<string, string>()
                            });
                        {
                            string tempStr;
                            // Each group is recorded once, with the plan of its first row, because
                            // TryGetValue skips repeats. Example: three apps in group G1 of plan
                            // P1 and one app in G2 of plan P2 give Source {G1: P1, G2: P2}. That
                            // is two entries, so the later validations run once per group.
                            if (!pasteArg.Source.TryGetValue(((MAdvancedAPP) source).Groupuuid, out tempStr))
                            {
                                pasteArg.Source.Add(((MAdvancedAPP) source).Groupuuid, ((MAdvancedAPP) source).Planuuid);
                            }
                            if (!pasteArg.Target.TryGetValue(((MAdvancedAPP)target).Groupuuid, out tempStr))
                            {
                                pasteArg.Target.Add(((MAdvancedAPP)target).Groupuuid, ((MAdvancedAPP)target).Planuuid);
                            }
                        }
                    }
                    break;
                // Complete fills the bar, reports success through ReturnResult and runs the
                // finishing refresh on the accumulated ProgressArg.
                case MyAsyncCallbackModel.StateType.Complete:
                    this.progressBar.Value = this.progressBar.MaxValue;
                    this.progressBar.ReturnResult = true;
                    AdvancedAPPPasteComplete(this.progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    // Cancel rebuilds the whole tree from MainManager.TreeRootView instead of
                    // patching single nodes. ReturnResult false marks the run as not completed.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    this.progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// 高级推广应用粘贴完成
        /// </summary>
        /// <param name="args">进度条参数</param>
        private void AdvancedAPPPasteComplete(ProgressArgs args)
        {
            // When ProgressArg.Tag is still null, for example because no Doing call carried a Tag,
            // this method does nothing, not even FreshDisplay.
            if (args.Tag != null)
            {
                var pasteArg = this.ChangeType(args.Tag, new PasteHelper<Dictionary<string, string>>
                {
                    CopyEditorInfo = new CopyEditor(),
                    Source = new Dictionary<string, string>(),
                    Target = new Dictionary<string, string>()
                });
                // These EditType and SourceKey values are the ones captured by the first Doing
                // call.
                var copyEditType = pasteArg.CopyEditorInfo;
                var source = pasteArg.Source;
                var target = pasteArg.Target;
                //移动时对原来的单元刷新（重复提示，计数）
                if (copyEditType.EditType == EditType.Move && source != null && source.Count > 0)
                {
                    // For a move, the groups the rows came from, under the source account
                    // SourceKey, get their tree item flags set and their repeat and count
                    // validations rerun. This is skipped when no source group was collected.
                    TreeViewManager.AsyncSetBatchItemFlag(copyEditType.SourceKey, source);
                    BAdvancedAPP.RepeatValidation(copyEditType.SourceKey, source.Keys.ToList());
                    BAdvancedAPP.CountValidation(copyEditType.SourceKey, source.Keys.ToList());
                }
                //复制时对新单元刷新（重复提示，计数）
                TreeViewManager.AsyncSetBatchItemFlag(MKey, target);
                BAdvancedAPP.RepeatValidation(MKey, target.Keys.ToList());
                BAdvancedAPP.CountValidation(MKey, target.Keys.ToList());
                // FreshDisplay runs last, after the flag and validation calls, and uses the Added,
                // Updated and Deleted lists gathered during Doing.
                MainManager.FreshDisplay(args);
            }
        }

        #endregion

        #region APP
        /// <summary>
        /// 应用粘贴回调
        /// </summary>
        /// <param name="ar"></param>
        private void APPPasteCallback(IAsyncResult ar)
        {
            // Same flow as the advanced-app paste callback, with VAPP/MAPP rows keyed by APPuuid.
            // AsyncState must again be a MyAsyncCallbackModel.
            var callbackObj = ar.AsyncState as MyAsyncCallbackModel;
            switch (callbackObj.State)
            {
                case MyAsyncCallbackModel.StateType.Doing:
                    this.progressBar.Value = callbackObj.CurrentNumber;
                    if (callbackObj.Tag != null)
                    {
                        // The template helper only fixes the shape the Tag is read as. Source is
                        // the original app and Target is the pasted copy.
                        var paste = this.ChangeType(callbackObj.Tag, new PasteHelper<VAPP>
                            {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new VAPP(),
                                Target = new VAPP()
                            });
                        var copyEditType = paste.CopyEditorInfo;
                        var source = paste.Source;
                        var target = paste.Target;
                        // Only EditType.Move adds source-side keys. A copy records nothing but the
                        // target row below.
                        switch (copyEditType.EditType)
                        {
                            case EditType.Move:
                                //判断是否是移动的目标账户
                                if (((MAPP) source).Tag == OnlineType.Add && copyEditType.SourceKey.Key.Equals(MKey.Key))
                                {
                                    // Unsaved source apps in the open account count as deleted
                                    // only when they fall under the selected account, plan or
                                    // group node. Any other selection adds nothing.
                                    switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType)
                                    {
                                        case TreeItemType.SubProject://账户
                                            this.progressBar.ProgressArg.DeletedKeys.Add(((MAPP) source).APPuuid);
                                            break;
                                        case TreeItemType.Plan://计划
                                            if (ShenmaGlobal.FilterArgs.PlanUuid.Equals(((MAPP) source).Planuuid))
                                            {
                                                this.progressBar.ProgressArg.DeletedKeys.Add(((MAPP) source).APPuuid);
                                            }
                                            break;
                                        case TreeItemType.Group://单元
                                            if (ShenmaGlobal.FilterArgs.GroupUuid.Equals(((MAPP) source).Groupuuid))
                                            {
                                                this.progressBar.ProgressArg.DeletedKeys.Add(((MAPP) source).APPuuid);
                                            }
                                            break;
                                    }
                                }
                                //判断是否是移动的来源账户
                                if (((MAPP) source).Tag == OnlineType.Online && copyEditType.SourceKey.Key.Equals(MKey.Key))
                                {
                                    // Online apps moved within the open account go to UpdatedKeys.
                                    this.progressBar.ProgressArg.UpdatedKeys.Add(((MAPP)source).APPuuid);
                                }
                                break;
                        }
                        //添加ADDED列表
                        this.progressBar.ProgressArg.AddedKeys.Add(((MAPP)target).APPuuid);

                        //保存属于该单元的多个APP但未被移动进来的数据ADGUTGUID
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            // Built once per run, so the first app's CopyEditor decides the edit
                            // type and source key later used by APPPasteComplete.
                            this.progressBar.ProgressArg.Tag = new PasteHelper<Dictionary<string, string>>
                            {
                                CopyEditorInfo = copyEditType,
                                Source = new Dictionary<string, string>(),
                                Target = new Dictionary<string, string>()
                            };
                        }
                        // The entries added below must reach the dictionaries stored in
                        // ProgressArg.Tag, or APPPasteComplete will not see them.
                        PasteHelper<Dictionary<string, string>> pasteArg = this.ChangeType(this.progressBar.ProgressArg.Tag, new PasteHelper<Dictionary<string, string>>
                            {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new Dictionary<string, string>(),
                                Target = new Dictionary<string, string>()
                            });
                        {
                            string tempStr;
                            // One entry per group uuid, keeping the plan uuid of the first app
                            // seen in that group. Both the source and the target side are
                            // deduplicated this way.
                            if (!pasteArg.Source.TryGetValue(((MAPP) source).Groupuuid, out tempStr))
                            {
                                pasteArg.Source.Add(((MAPP) source).Groupuuid, ((MAPP) source).Planuuid);
                            }
                            if (!pasteArg.Target.TryGetValue(((MAPP)target).Groupuuid, out tempStr))
                            {
                                pasteArg.Target.Add(((MAPP)target).Groupuuid, ((MAPP)target).Planuuid);
                            }
                        }
                    }
                    break;
                // Completion forces the bar to its maximum before the refresh, whatever count the
                // last Doing call reported.
                case MyAsyncCallbackModel.StateType.Complete:
                    this.progressBar.Value = this.progressBar.MaxValue;
                    this.progressBar.ReturnResult = true;
                    APPPasteComplete(this.progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    // Cancel discards the per-item bookkeeping, reloads the tree from its root and
                    // reports failure.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    this.progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// 应用粘贴完成
        /// </summary>
        /// <param name="args"></param>
        private void APPPasteComplete(ProgressArgs args)
        {
            // A null Tag means no app was recorded, so no flags, validations or display refresh
            // follow.
            if (args.Tag != null)
            {
                var pasteArg = this.ChangeType(args.Tag, new PasteHelper<Dictionary<string, string>>
                {
                    CopyEditorInfo = new CopyEditor(),
                    Source = new Dictionary<string, string>(),
                    Target = new Dictionary<string, string>()
                });
                var copyEditType = pasteArg.CopyEditorInfo;
                var source = pasteArg.Source;
                var target = pasteArg.Target;
                //移动时对原来的单元刷新（重复提示，计数）
                if (copyEditType.EditType == EditType.Move && source != null && source.Count > 0)
                {
                    // Source-side refresh happens only for moves that collected at least one
                    // source group.
                    TreeViewManager.AsyncSetBatchItemFlag(copyEditType.SourceKey, source);
                    BAPP.RepeatValidation(copyEditType.SourceKey, source.Keys.ToList());
                    BAPP.CountValidation(copyEditType.SourceKey, source.Keys.ToList());
                }
                //复制时对新单元刷新（重复提示，计数）
                TreeViewManager.AsyncSetBatchItemFlag(MKey, target);
                // Target groups are validated under MKey for copies and moves alike.
                BAPP.RepeatValidation(MKey, target.Keys.ToList());
                BAPP.CountValidation(MKey, target.Keys.ToList());
                // Display refresh comes after the validation calls.
                MainManager.FreshDisplay(args);
            }
        }

        #endregion

        #region Products
        /// <summary>
        /// 商品推广粘贴回调
        /// </summary>
        /// <param name="ar"></param>
        private void ProductsPasteCallback(IAsyncResult ar)
        {
            // Product promotion paste follows the same steps, with rows keyed by Uuid and grouped
            // through GroupUUid and PlanUUid.
            var callbackObj = ar.AsyncState as MyAsyncCallbackModel;
            switch (callbackObj.State)
            {
                case MyAsyncCallbackModel.StateType.Doing:
                    this.progressBar.Value = callbackObj.CurrentNumber;
                    if (callbackObj.Tag != null)
                    {
                        // The returned helper gives the original product row and its pasted copy.
                        var paste = this.ChangeType(callbackObj.Tag, new PasteHelper<VProducts>
                            {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new VProducts(),
                                Target = new VProducts()
                            });
                        var copyEditType = paste.CopyEditorInfo;
                        var source = paste.Source;
                        var target = paste.Target;
                        // Non-move edits skip straight to recording the target as added.
                        switch (copyEditType.EditType)
                        {
                            case EditType.Move:
                                //判断是否是移动的目标账户
                                if (((MProducts)source).Tag == OnlineType.Add && copyEditType.SourceKey.Key.Equals(MKey.Key))
                                {
                                    // An unsaved product in the open account is marked deleted
                                    // only if it lies under the selected account, or under the
                                    // selected plan or group when one of those is chosen.
                                    switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType)
                                    {
                                        case TreeItemType.SubProject://账户
                                            this.progressBar.ProgressArg.DeletedKeys.Add(((MProducts)source).Uuid);
                                            break;
                                        case TreeItemType.Plan://计划
                                            // Example: with plan P1 selected, a product whose
                                            // PlanUUid is P1 is listed, while one in P2 is left
                                            // out.
                                            if (ShenmaGlobal.FilterArgs.PlanUuid.Equals(((MProducts)source).PlanUUid))
                                            {
                                                this.progressBar.ProgressArg.DeletedKeys.Add(((MProducts)source).Uuid);
                                            }
                                            break;
                                        case TreeItemType.Group://单元
                                            if (ShenmaGlobal.FilterArgs.GroupUuid.Equals(((MProducts)source).GroupUUid))
                                            {
                                                this.progressBar.ProgressArg.DeletedKeys.Add(((MProducts)source).Uuid);
                                            }
                                            break;
                                    }
                                }
                                //判断是否是移动的来源账户
                                if (((MProducts)source).Tag == OnlineType.Online && copyEditType.SourceKey.Key.Equals(MKey.Key))
                                {
                                    // An already-online product moved within the open account is
                                    // marked as updated.
                                    this.progressBar.ProgressArg.UpdatedKeys.Add(((MProducts)source).Uuid);
                                }
                                break;
                        }
                        //添加ADDED列表
                        this.progressBar.ProgressArg.AddedKeys.Add(((MProducts)target).Uuid);

                        //保存属于该单元的多个Products但未被移动进来的数据UTUID
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            // Created once, so its CopyEditor reflects the first product in the
                            // run.
                            this.progressBar.ProgressArg.Tag = new PasteHelper<Dictionary<string, string>>
                            {
                                CopyEditorInfo = copyEditType,
                                Source = new Dictionary<string, string>(),
                                Target = new Dictionary<string, string>()
                            };
                        }
                        // Entries below accumulate across Doing calls only through the
                        // dictionaries held by ProgressArg.Tag.
                        PasteHelper<Dictionary<string, string>> pasteArg = this.ChangeType(this.progressBar.ProgressArg.Tag, new PasteHelper<Dictionary<string, string>>
                            {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new Dictionary<string, string>(),
                                Target = new Dictionary<string, string>()
                            });
                        {
                            string tempStr;
                            // Each group is recorded once, keyed by GroupUUid with the first
                            // product's PlanUUid as value. Example: four products in one group
                            // give a single entry.
                            if (!pasteArg.Source.TryGetValue(((MProducts)source).GroupUUid, out tempStr))
                            {
                                pasteArg.Source.Add(((MProducts)source).GroupUUid, ((MProducts)source).PlanUUid);
                            }
                            if (!pasteArg.Target.TryGetValue(((MProducts)target).GroupUUid, out tempStr))
                            {
                                pasteArg.Target.Add(((MProducts)target).GroupUUid, ((MProducts)target).PlanUUid);
                            }
                        }
                    }
                    break;
                // Completion sets the bar to MaxValue and reports success before
                // ProductsPasteComplete runs.
                case MyAsyncCallbackModel.StateType.Complete:
                    this.progressBar.Value = this.progressBar.MaxValue;
                    this.progressBar.ReturnResult = true;
                    ProductsPasteComplete(this.progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    // On cancel the tree is rebuilt from the root view and the result is false.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    this.progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// 商品推广粘贴完成
        /// </summary>
        /// <param name="args">进度条参数</param>
        private void ProductsPasteComplete(ProgressArgs args)
        {
            // Nothing is refreshed when no product was recorded.
            if (args.Tag != null)
            {
                var pasteArg = this.ChangeType(args.Tag, new PasteHelper<Dictionary<string, string>>
                {
                    CopyEditorInfo = new CopyEditor(),
                    Source = new Dictionary<string, string>(),
                    Target = new Dictionary<string, string>()
                });
                var copyEditType = pasteArg.CopyEditorInfo;
                var source = pasteArg.Source;
                var target = pasteArg.Target;
                //移动时对原来的单元刷新（重复提示，计数） 
                if (copyEditType.EditType == EditType.Move && source != null && source.Count > 0)
                {
                    // Moves refresh the source account's groups when at least one was collected.
                    TreeViewManager.AsyncSetBatchItemFlag(copyEditType.SourceKey, source);
                    BAPP.RepeatValidation(copyEditType.SourceKey,source.Keys.ToList());
                    BAPP.CountValidation(copyEditType.SourceKey, source.Keys.ToList());
                }
                //复制时对新单元刷新（重复提示，计数）
                TreeViewManager.AsyncSetBatchItemFlag(MKey, target);
                // The target groups under MKey get repeat and count validations using the
                // collected group uuids.
                BAPP.RepeatValidation(MKey, target.Keys.ToList());
                BAPP.CountValidation(MKey, target.Keys.ToList());
                // Display refresh runs after the group flags and validations.
                MainManager.FreshDisplay(args);
            }
        }
        #endregion

        #region 账户还原

        /// <summary>
        /// 账户还原回调
        /// </summary>
        /// <param name="ar"></param>
        private void AccountRestoreCallback(IAsyncResult ar)
        {
            // The completion runs on every invocation without reading ar.AsyncState, so Doing,
            // Complete and Cancel are not told apart here. Whatever ProgressArg holds at that
            // moment is displayed.
            AccountRestoreComplete(this.progressBar.ProgressArg);
        }

        /// <summary>
        /// 账户还原完成
        /// </summary>
        /// <param name="args"></param>
        private void AccountRestoreComplete(ProgressArgs args)
        {
            // The display is refreshed from the progress arguments first, then project-level data
            // is reloaded.
            MainManager.FreshDisplay(args);
            this.RefreshData(DataType.Project);
        }
        #endregion

        #region 单元还原

        /// <summary>
        /// 单元还原回调
        /// </summary>
        /// <param name="ar"></param>
        private void GroupRestoreCallback(IAsyncResult ar)
        {
            // Group restore keeps three maps in ProgressArg.Tag, for groups to delete, plans to
            // revalidate and groups whose tree flags need setting.
            var callbackObj = ar.AsyncState as MyAsyncCallbackModel;
            switch (callbackObj.State)
            {
                case MyAsyncCallbackModel.StateType.Doing:
                    this.progressBar.Value = callbackObj.CurrentNumber;
                    // Tag is read as a VGroup, and the MGroup casts below assume it is one.
                    var group = callbackObj.Tag as VGroup;
                    if (this.progressBar.ProgressArg.Tag == null)
                    {
                        // Built on the first Doing call and reused by later ones.
                        // GroupRestoreComplete reads the same three dictionaries back.
                        this.progressBar.ProgressArg.Tag = new Triple<Dictionary<string, string>, Dictionary<string, string>, Dictionary<string, string>>(
                    new Dictionary<string, string>(),
                    new Dictionary<string, string>(),
                    new Dictionary<string, string>());
                    }
                    // Entries added below must land in the stored Triple's dictionaries for the
                    // Complete step to see them.
                    var tripleArg = this.ChangeType(this.progressBar.ProgressArg.Tag, new Triple<Dictionary<string, string>, Dictionary<string, string>, Dictionary<string, string>>(
                    new Dictionary<string, string>(),
                    new Dictionary<string, string>(),
                    new Dictionary<string, string>()));
                    if (((MGroup)group).Tag == OnlineType.Add)//删除的单元
                    {
                        // A group whose Tag is Add is handled as a deletion. It is listed in
                        // DeletedKeys, passed as a one-item list to BGroup.GroupDeleteSubset under
                        // MKey with false, and recorded in DeleteList so its tree node is removed
                        // in the Complete step.
                        this.progressBar.ProgressArg.DeletedKeys.Add(((MGroup)group).Groupuuid);
                        //存储需要删除的分身
                        BGroup.GroupDeleteSubset(this.MKey,new List<string>(){((MGroup)group).Groupuuid}, false);

                        //保存需要删除的单元uuid和对应的计划uuid
                        #region 组织数据ADGUTGUID

                        {
                            string tempStr;
                            // Example: if group G1 of plan P1 arrives twice, DeleteList keeps the
                            // single entry {G1: P1}.
                            if (!tripleArg.DeleteList.TryGetValue(((MGroup)group).Groupuuid, out tempStr))
                            {
                                tripleArg.DeleteList.Add(((MGroup)group).Groupuuid, ((MGroup)group).Planuuid);
                            }

                        }


                        #endregion
                    }
                    else
                    {
                        // Any other group is treated as updated, and its tree node is modified
                        // right away. Deleted groups wait for the Complete step instead.
                        this.progressBar.ProgressArg.UpdatedKeys.Add(((MGroup)group).Groupuuid);
                        //刷新树节点
                        TreeViewManager.ModifyGroup(MKey, (MGroup)group, false);
                    }

                    #region 组织重复验证uuid

                    {
                        string tempStr;
                        // RepeatList is keyed by plan uuid with an empty value, and only its keys
                        // are used, which gives one repeat validation per plan. Example: groups G1
                        // and G2 in plan P1 plus G3 in P2 give the keys P1 and P2.
                        if (!tripleArg.RepeatList.TryGetValue(((MGroup)group).Planuuid, out tempStr))
                        {
                            tripleArg.RepeatList.Add(((MGroup)group).Planuuid, "");

                        }
                    }

                    #endregion

                    #region 组织批量还原uuid和对应的计划uuid

                    {
                        string tempStr;
                        // FreshTreeList receives every restored group, whether deleted or updated,
                        // mapped to its plan for the batch flag update at the end.
                        if (!tripleArg.FreshTreeList.TryGetValue(((MGroup)group).Groupuuid, out tempStr))
                        {
                            tripleArg.FreshTreeList.Add(((MGroup)group).Groupuuid, ((MGroup)group).Planuuid);

                        }
                    }

                    #endregion

                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    // The bar is filled and success reported before GroupRestoreComplete uses the
                    // collected maps.
                    this.progressBar.Value = this.progressBar.MaxValue;
                    this.progressBar.ReturnResult = true;
                    GroupRestoreComplete(this.progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    // Cancel reloads the whole tree from its root and reports failure.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    this.progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// 单元还原完成
        /// </summary>
        /// <param name="args"></param>
        private void GroupRestoreComplete(ProgressArgs args)
        {
            // Reads back the three maps filled during the Doing calls.
            var tripleArg = this.ChangeType(args.Tag, new Triple<Dictionary<string, string>, Dictionary<string, string>, Dictionary<string, string>>(
                    new Dictionary<string, string>(),
                    new Dictionary<string, string>(),
                    new Dictionary<string, string>()));

            //刷新计数
            if (tripleArg.RepeatList.Count != 0)
            {
                // Repeat validation is skipped when no plan was recorded.
                BGroup.RepeatValidation(this.MKey, tripleArg.RepeatList.Keys.ToList());
            }
            // FreshDisplay runs before the deleted group nodes are removed and before the batch
            // flags are set.
            MainManager.FreshDisplay(args);


            //删除树节点
            foreach (var item in tripleArg.DeleteList)
            {
                // Key is the group uuid and Value is its plan uuid, so each deleted group is
                // removed from its plan's node under MKey.
                TreeViewManager.RemoveGroup(MKey, item.Value, item.Key, false);
            }   
            //设置节点状态
            TreeViewManager.AsyncSetBatchItemFlag(MKey, tripleArg.FreshTreeList);

            // After the tree updates, group-level data is reloaded.
            this.RefreshData(DataType.Group);
        }
        #endregion

        #region 创意还原

        /// <summary>
        /// 创意还原回调
        /// </summary>
        /// <param name="ar"></param>
        private void IdeaRestoreCallback(IAsyncResult ar)
        {
            // Idea restore records each idea as deleted or updated and collects its group-to-plan
            // pair for the final refresh.
            var callbackObj = ar.AsyncState as MyAsyncCallbackModel;
            switch (callbackObj.State)
            {
                case MyAsyncCallbackModel.StateType.Doing:
                    this.progressBar.Value = callbackObj.CurrentNumber;
                    // Tag is read as a VIdea, and the MIdea casts below assume it is one.
                    var idea = callbackObj.Tag as VIdea;
                    // An idea with Tag Add is listed as deleted, and any other as updated. Unlike
                    // group restore, no tree node is touched per item.
                    if (((MIdea)idea).Tag == OnlineType.Add)//删除的创意
                    {
                        this.progressBar.ProgressArg.DeletedKeys.Add(((MIdea)idea).Ideauuid);
                    }
                    else//更新的创意
                    {
                        this.progressBar.ProgressArg.UpdatedKeys.Add(((MIdea)idea).Ideauuid);
                    }
                    // Here the Tag is a plain dictionary from group uuid to plan uuid, created on
                    // the first Doing call.
                    if (this.progressBar.ProgressArg.Tag == null)
                    {
                        this.progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var dicParam = this.progressBar.ProgressArg.Tag as Dictionary<string, string>;
                    string tempStr;
                    // One entry per group. Example: five ideas spread over groups G1 and G2 leave
                    // two entries.
                    if (!dicParam.TryGetValue(((MIdea)idea).Groupuuid, out tempStr))
                    {
                        dicParam.Add(((MIdea)idea).Groupuuid, ((MIdea)idea).Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    // The bar is set to its maximum and success reported before
                    // IdeaRestoreComplete runs.
                    this.progressBar.Value = this.progressBar.MaxValue;
                    this.progressBar.ReturnResult = true;
                    IdeaRestoreComplete(this.progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    // Cancel rebuilds the tree from the root view and returns false.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    this.progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// 创意还原完成
        /// </summary>
        /// <param name="args"></param>
        private void IdeaRestoreComplete(ProgressArgs args)
        {
            // If no Doing call ran, Tag is null. The is-check then skips the flag and
            // repeat-validation step, while FreshDisplay and RefreshData(DataType.Idea) still run.
            var arg = args.Tag as Dictionary<string, string>;
            if (args.Tag is Dictionary<string, string>)
            {
                // Tree flags and repeat validation run once for each group that held a restored
                // idea. No count validation is done here.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, arg);
                BIdea.RepeatValidation(MKey,arg.Keys.ToList());
            }
            MainManager.FreshDisplay(args);
            this.RefreshData(DataType.Idea);
        }
        #endregion
    }
}
