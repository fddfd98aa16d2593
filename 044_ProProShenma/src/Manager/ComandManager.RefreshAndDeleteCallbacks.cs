/*
 * Routes asynchronous progress callbacks for paste, restore, report loading, report export, view
 * refresh and bulk delete to per-type handlers, choosing by a DataType value. The shared
 * progressBar field carries state between them. Its ProgressArg collects DeletedKeys, UpdatedKeys
 * and a Tag payload while Continue notifications arrive. On Success, a Complete method reads that
 * payload to run validation, refresh the display and patch the tree. RefreshData later reads the
 * same DeletedKeys to drop removed rows from the editors, so the bar and its ProgressArg must
 * exist before any callback fires, and they keep the last operation's keys until a new bar
 * replaces them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.ProjectInterfaces;
using MelriRio.Progress.ProgressHandler;
using Pro.Model.Shenma;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Enum;
using System.Windows;
using System.IO;
using Pro.Log;
using Pro.Model.Analytics;
using Jwsem.Tracking;
using Pro.Common;
using Pro.Bll;
using Pro.Model.ShenmaReport;

namespace Pro.ProShenma.Manager
{
    /// <summary>
    /// 命令管理器
    /// </summary>
    public partial class ComandManager
    {
        #region Copy & Paste
        /// <summary>
        /// Dispatches a finished or progressing paste to the handler for the current ItemType
        /// member. The report, URL resource and listed Advanced kinds deliberately do nothing. Any
        /// DataType not named here, such as Account, also does nothing, because the switch has no
        /// default branch.
        /// </summary>
        private void PasteCallback(IAsyncResult args)
        {
            // The switch reads the class-level ItemType at the time the callback runs, not at the
            // time the paste started, so it must still hold the pasted kind.
            switch (ItemType)
            {
                case DataType.Plan:
                    PlanPasteCallback(args);
                    break;
                case DataType.Group:
                    GroupPasteCallback(args);
                    break;
                case DataType.KeyWord:
                    KeyWordPasteCallback(args);
                    break;
                case DataType.Idea:
                    IdeaPasteCallback(args);
                    break;
                case DataType.Sublink:
                    SublinkPasteCallback(args);
                    break;
                case DataType.Phone:
                    PhonePasteCallback(args);
                    break;
                case DataType.AdvancedAPP:
                    AdvancedAPPPasteCallback(args);
                    break;
                case DataType.AdvancedCss:
                    AdvancedCssPasteCallback(args);
                    break;
                case DataType.AdvancedGolden:
                    AdvancedGoldenPasteCallback(args);
                    break;
                case DataType.AdvancedImgLink:
                    AdvancedImgLinkPasteCallback(args);
                    break;
                case DataType.APP:
                    APPPasteCallback(args);
                    break;
                // These kinds have no paste handler; the grouped labels fall through to one break
                // so the notification is silently ignored.
                case DataType.URLResource:
                case DataType.HistoryReport:
                case DataType.ReportSelect:
                case DataType.AdvancedDevice:
                case DataType.AdvancedCity:
                case DataType.AdvancedDate:
                case DataType.AdvancedBusiness:
                case DataType.AdvancedInfo:
                case DataType.AdvancedImgCode:
                case DataType.AdvancedAppExpress:
                case DataType.AdvancedApk:
                case DataType.AdvancedVideo:
                    break;
                case DataType.Products:
                    ProductsPasteCallback(args);
                    break;
            }
        }

        #endregion

        #region Restore
        /// <summary>
        /// Restore dispatch mirrors the paste dispatch but also handles Account. Kinds listed
        /// without a handler are ignored, and unlisted values reach no branch.
        /// </summary>
        private void RestoreCallback(IAsyncResult args)
        {
            switch (ItemType)
            {
                case DataType.Account:
                    AccountRestoreCallback(args);
                    break;
                case DataType.Plan:
                    PlanRestoreCallback(args);
                    break;
                case DataType.Group:
                    GroupRestoreCallback(args);
                    break;
                case DataType.KeyWord:
                    KeywordRestoreCallback(args);
                    break;
                case DataType.Idea:
                    IdeaRestoreCallback(args);
                    break;
                case DataType.Sublink:
                    SublinkRestoreCallback(args);
                    break;
                case DataType.Phone:
                    PhoneRestoreCallback(args);
                    break;
                case DataType.AdvancedAPP:
                    AdvancedAPPRestoreCallback(args);
                    break;
                case DataType.AdvancedCss:
                    AdvancedCssRestoreCallback(args);
                    break;
                case DataType.AdvancedGolden:
                    AdvancedGoldenRestoreCallback(args);
                    break;
                case DataType.AdvancedImgLink:
                    AdvancedImgLinkRestoreCallback(args);
                    break;
                case DataType.APP:
                    APPRestoreCallback(args);
                    break;
                // As in paste, these kinds share a single empty branch and no restore work is done
                // for them.
                case DataType.URLResource:
                case DataType.HistoryReport:
                case DataType.ReportSelect:
                case DataType.AdvancedDevice:
                case DataType.AdvancedCity:
                case DataType.AdvancedDate:
                case DataType.AdvancedBusiness:
                case DataType.AdvancedInfo:
                case DataType.AdvancedImgCode:
                case DataType.AdvancedAppExpress:
                case DataType.AdvancedApk:
                case DataType.AdvancedVideo:
                    break;
                case DataType.Products:
                    ProductsRestoreCallback(args);
                    break;
            }
        }

        #endregion

        #region Upload
        /// <summary>
        /// 同步上传队列委托
        /// </summary>
        /// <param name="ar"></param>
        private void UploadSequenceCallback(IAsyncResult ar)
        {
        }
        /// <summary>
        /// 同步上传队列完成
        /// </summary>
        /// <param name="args"></param>
        private void UploadSequenceComplete(ProgressArgs args)
        {
        }
        #endregion


        #region Get
        /// <summary>
        /// 获取报告
        /// </summary>
        /// <param name="ar"></param>
        private void GetReportDaysCallback(IAsyncResult ar)
        {
            // AsyncState is expected to be the MyAsyncCallbackModel passed by the worker. The
            // as-cast yields null for anything else, and reading State would then throw.
            MyAsyncCallbackModel info = ar.AsyncState as MyAsyncCallbackModel;
            switch (info.State)
            {
                // Continue only moves the bar to the worker's reported position.
                case MyAsyncCallbackModel.StateType.Continue:
                    progressBar.Value = info.CurrentNumber;
                    break;
                case MyAsyncCallbackModel.StateType.Success:
                    // On Success the loaded day rows are stored in ProgressArg.Tag before
                    // completion runs, so GetReportDaysComplete and anyone holding ProgressArg can
                    // read them from there.
                    List<MReportDay> result = info.Tag as List<MReportDay>;
                    progressBar.ProgressArg.Tag = result;
                    // The bar is forced to its maximum and ReturnResult set to true before the
                    // completion call, so the caller sees a finished, successful run.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    GetReportDaysComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Exit:
                    // Exit only marks the run as failed. Unlike the delete paths, it does not
                    // rebuild the tree.
                    progressBar.ReturnResult = false;
                    break;
            }
        }
        /// <summary>
        /// 获取报告完成
        /// </summary>
        /// <param name="args"></param>
        private void GetReportDaysComplete(ProgressArgs args)
        {
        }

        #endregion

        #region Export

        /// <summary>
        /// 导出报表
        /// </summary>
        /// <param name="user"></param>
        public void ExportReportCommand(ISettingItem user, StreamWriter streamWriter, SelectedData data, ShenmaEnum.Operate exportType, DataType type, DateTime timeStart, DateTime timeEnd)
        {
            // The worker delegate ignores its object array and uses the captured user, writer,
            // dates, type and selection instead. The writer is therefore used from the worker
            // while the dialog is open.
            Action<object[]> AsyncHandle = delegate(object[] o)
            {
                // Report rows are looked up by the account id rendered as a string, combined with
                // the Report store type.
                DBKey key = new DBKey() { Key = user.AccountID.ToString(), Type = DBType.Report };
                // Detailed writes one block per day, while Statistic writes a summary over the
                // whole range. Any other Operate value writes nothing and the dialog still closes
                // normally.
                switch (exportType)
                {
                    case ShenmaEnum.Operate.Detailed:
                        BReportDay.WriteReportByDay(key, streamWriter, timeStart, timeEnd, type, data);
                        break;
                    case ShenmaEnum.Operate.Statistic:
                        BReportDay.WriteReportBySummarize(key, streamWriter, timeStart, timeEnd, type, data);
                        break;
                }
            };
            string message = "导出报告数据...";
            // The day span sets the bar maximum. Start and end two days apart give s.Days = 2 and
            // a maximum of 3, one step per calendar day inclusive. Math.Abs gives the same count
            // if the dates are swapped, and TimeSpan.Days drops any partial day.
            TimeSpan s = timeEnd - timeStart;
            progressBar = new MyProgressBar(message, 0, Math.Abs(s.Days) + 1, AsyncHandle, null, (long)1, 0);
            // The bar is switched to indeterminate, so the day-based maximum is not what the user
            // sees moving.
            progressBar.IsIndeterminate = true;
            // The dialog shows until the worker finishes. The caller's StreamWriter must stay open
            // until then, and flushing or closing it afterwards is left to the caller.
            progressBar.ShowDialog();

        }
        #endregion

        #region Refresh
        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="ItemType"></param>
        public void RefreshData(DataType ItemType)
        {
            // The parameter ItemType hides the class member of the same name, so this switch uses
            // the value passed in, not the current ItemType.
            switch (ItemType)
            {
                // Accounts are only refreshed; no deleted keys are synced for them.
                case DataType.Account:
                    MainManager.Main.AccountCenter.Edit_Account.RefreshData();
                    break;
                case DataType.Plan:
                    // Each null check guards the case where no progress operation has run yet, or
                    // it produced no ProgressArg. DeletedKeys come from the last bar shown, which
                    // is not necessarily a plan operation, so SyncDeleteUuid may receive uuids of
                    // another kind.
                    if (progressBar != null && progressBar.ProgressArg != null && progressBar.ProgressArg.DeletedKeys != null)
                    {
                        // Deleted uuids are removed from the editor first, so the RefreshData call
                        // that follows does not show rows that no longer exist.
                        MainManager.Main.PlanCenter.Edit_Plan.SyncDeleteUuid(progressBar.ProgressArg.DeletedKeys.ToArray());
                    }
                    MainManager.Main.PlanCenter.Edit_Plan.RefreshData();
                    break;
                case DataType.Group:
                    if (progressBar != null && progressBar.ProgressArg != null && progressBar.ProgressArg.DeletedKeys != null)
                    {
                        MainManager.Main.GroupCenter.Edit_Group.SyncDeleteUuid(progressBar.ProgressArg.DeletedKeys.ToArray());
                    }
                    MainManager.Main.GroupCenter.Edit_Group.RefreshData();
                    break;
                case DataType.Idea:
                    if (progressBar != null && progressBar.ProgressArg != null && progressBar.ProgressArg.DeletedKeys != null)
                    {
                        MainManager.Main.IdeaCenter.Edit_Idea.SyncDeleteUuid(progressBar.ProgressArg.DeletedKeys.ToArray());
                    }
                    MainManager.Main.IdeaCenter.Edit_Idea.RefreshData();
                    break;
                case DataType.Sublink:
                    if (progressBar != null && progressBar.ProgressArg != null && progressBar.ProgressArg.DeletedKeys != null)
                    {
                        MainManager.Main.SublinkCenter.Edit_Sublink.SyncDeleteUuid(progressBar.ProgressArg.DeletedKeys.ToArray());
                    }
                    MainManager.Main.SublinkCenter.Edit_Sublink.RefreshData();
                    break;
                case DataType.Phone:
                    if (progressBar != null && progressBar.ProgressArg != null && progressBar.ProgressArg.DeletedKeys != null)
                    {
                        MainManager.Main.PhoneCenter.Edit_Phone.SyncDeleteUuid(progressBar.ProgressArg.DeletedKeys.ToArray());
                    }
                    MainManager.Main.PhoneCenter.Edit_Phone.RefreshData();
                    break;
                case DataType.AdvancedAPP:
                    if (progressBar != null && progressBar.ProgressArg != null && progressBar.ProgressArg.DeletedKeys != null)
                    {
                        MainManager.Main.AdvancedAPPCenter.Edit_AdvancedAPP.SyncDeleteUuid(progressBar.ProgressArg.DeletedKeys.ToArray());
                    }
                    MainManager.Main.AdvancedAPPCenter.Edit_AdvancedAPP.RefreshData();
                    break;
                case DataType.AdvancedCss:
                    if (progressBar != null && progressBar.ProgressArg != null && progressBar.ProgressArg.DeletedKeys != null)
                    {
                        MainManager.Main.AdvancedCssCenter.Edit_AdvancedCss.SyncDeleteUuid(progressBar.ProgressArg.DeletedKeys.ToArray());
                    }
                    MainManager.Main.AdvancedCssCenter.Edit_AdvancedCss.RefreshData();
                    break;
                case DataType.AdvancedGolden:
                    if (progressBar != null && progressBar.ProgressArg != null && progressBar.ProgressArg.DeletedKeys != null)
                    {
                        MainManager.Main.AdvancedGoldenCenter.Edit_AdvancedGolden.SyncDeleteUuid(progressBar.ProgressArg.DeletedKeys.ToArray());
                    }
                    MainManager.Main.AdvancedGoldenCenter.Edit_AdvancedGolden.RefreshData();
                    break;
                case DataType.AdvancedImgLink:
                    if (progressBar != null && progressBar.ProgressArg != null && progressBar.ProgressArg.DeletedKeys != null)
                    {
                        MainManager.Main.AdvancedImgLinkCenter.Edit_AdvancedImgLink.SyncDeleteUuid(progressBar.ProgressArg.DeletedKeys.ToArray());
                    }
                    MainManager.Main.AdvancedImgLinkCenter.Edit_AdvancedImgLink.RefreshData();
                    break;
                case DataType.APP:
                    if (progressBar != null && progressBar.ProgressArg != null && progressBar.ProgressArg.DeletedKeys != null)
                    {
                        MainManager.Main.APPCenter.Edit_APP.SyncDeleteUuid(progressBar.ProgressArg.DeletedKeys.ToArray());
                    }
                    MainManager.Main.APPCenter.Edit_APP.RefreshData();
                    break;
                case DataType.KeyWord:
                    if (progressBar != null && progressBar.ProgressArg != null && progressBar.ProgressArg.DeletedKeys != null)
                    {
                        MainManager.Main.KeyWordCenter.Edit_KeyWord.SyncDeleteUuid(progressBar.ProgressArg.DeletedKeys.ToArray());
                    }
                    MainManager.Main.KeyWordCenter.Edit_KeyWord.RefreshData();
                    break;
                // These kinds have no editor to refresh here.
                case DataType.URLResource:
                case DataType.HistoryReport:
                case DataType.ReportSelect:
                case DataType.AdvancedDevice:
                case DataType.AdvancedCity:
                case DataType.AdvancedDate:
                case DataType.AdvancedBusiness:
                case DataType.AdvancedInfo:
                case DataType.AdvancedImgCode:
                case DataType.AdvancedAppExpress:
                case DataType.AdvancedApk:
                case DataType.AdvancedVideo:
                    break;
                // Products follow the same sync-then-refresh order as the other editors.
                case DataType.Products:
                    if (progressBar != null && progressBar.ProgressArg != null && progressBar.ProgressArg.DeletedKeys != null)
                    {
                        MainManager.Main.ProductsCenter.Edit_Products.SyncDeleteUuid(progressBar.ProgressArg.DeletedKeys.ToArray());
                    }
                    MainManager.Main.ProductsCenter.Edit_Products.RefreshData();
                    break;
            }
        }

        #endregion

        #region Delete
        /// <summary>
        /// 删除账户回调
        /// </summary>
        /// <param name="ar"></param>
        private void AccountDeleteCallback(IAsyncResult ar)
        {
        }
        /// <summary>
        /// 账户批量删除完成
        /// </summary>
        private void AccountDeleteComplete(ProgressArgs args)
        {
        }

        /// <summary>
        /// 批量删除推广组回调委托
        /// </summary>
        /// <param name="ar"></param>
        private void GroupDeleteCallback(IAsyncResult ar)
        {
            // Each Continue notification carries one VGroup in Tag, with CurrentNumber as the bar
            // position.
            MyAsyncCallbackModel info = ar.AsyncState as MyAsyncCallbackModel;
            switch (info.State)
            {
                case MyAsyncCallbackModel.StateType.Continue:
                    progressBar.Value = info.CurrentNumber;
                    VGroup vgroup = info.Tag as VGroup;

                    // The first Continue creates the three-map payload. Later notifications reuse
                    // it, so the maps accumulate across the whole batch.
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        // DeleteList maps removed group uuid to plan uuid, used for tree removal.
                        // FreshTreeList maps every reported group uuid to its plan uuid, used for
                        // flag refresh. RepeatList holds distinct plan uuids as keys with empty
                        // values, used for duplicate validation.
                        progressBar.ProgressArg.Tag = new
                        {
                            DeleteList = new Dictionary<string, string>(),
                            FreshTreeList = new Dictionary<string, string>(),
                            RepeatList = new Dictionary<string, string>()
                        };
                    }

                    // The prototype must match the stored anonymous shape exactly: same names,
                    // types and order. Anonymous types with the same shape in one assembly are the
                    // same type, and that is what lets the stored object be read back with typed
                    // members.
                    var tag = ChangeType(progressBar.ProgressArg.Tag,
                        new
                        {
                            DeleteList = new Dictionary<string, string>(),
                            FreshTreeList = new Dictionary<string, string>(),
                            RepeatList = new Dictionary<string, string>()
                        });

                    // A group whose Tag casts to -1 is treated as removed. Its uuid joins
                    // DeletedKeys and its stored subsets are deleted right away with
                    // DataType.GroupSubsetAll. The tree node itself is removed only in
                    // GroupDeleteComplete.
                    if ((int)vgroup.Tag == -1)
                    {
                        progressBar.ProgressArg.DeletedKeys.Add(vgroup.Groupuuid);
                        BGroup.GroupDeleteSubset(MKey, new List<string> { vgroup.Groupuuid }, false, DataType.GroupSubsetAll);
                        // Dictionary.Add throws on a duplicate key, so each map is guarded with
                        // TryGetValue. If the same group is reported twice, only the first plan
                        // uuid is kept.
                        if (!tag.DeleteList.TryGetValue(vgroup.Groupuuid, out string Key))
                        {
                            tag.DeleteList.Add(vgroup.Groupuuid, vgroup.Planuuid);
                        }
                    }
                    // A group marked Update goes to UpdatedKeys and its tree node is handled at
                    // once through DeleteGroup, not deferred to completion.
                    if (vgroup.Tag == ShenmaEnum.OnlineType.Update)
                    {
                        progressBar.ProgressArg.UpdatedKeys.Add(vgroup.Groupuuid);
                        TreeViewManager.DeleteGroup(MKey, vgroup, false);
                    }

                    // Every reported group, deleted or updated, is queued for the batch flag
                    // refresh.
                    if (!tag.FreshTreeList.TryGetValue(vgroup.Groupuuid, out string id))
                    {
                        tag.FreshTreeList.Add(vgroup.Groupuuid, vgroup.Planuuid);
                    }

                    // Keying by plan uuid collapses many groups from one plan into a single
                    // validation entry. For example, three groups under two plans give
                    // RepeatList.Count = 2.
                    if (!tag.RepeatList.TryGetValue(vgroup.Planuuid, out string key))
                    {
                        tag.RepeatList.Add(vgroup.Planuuid, string.Empty);
                    }

                    break;
                case MyAsyncCallbackModel.StateType.Success:
                    // Success finishes the bar, reports success and runs completion in the same
                    // callback.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    GroupDeleteComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Exit:
                    // Exit discards incremental tree state by clearing the main tree and loading
                    // it again from MainManager.TreeRootView, then marks the run as failed.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }
        /// <summary>
        /// 批量删除推广组完成委托
        /// </summary>
        /// <param name="args"></param>
        private void GroupDeleteComplete(ProgressArgs args)
        {
            // The payload is read back with the same anonymous shape that GroupDeleteCallback
            // built.
            var tag = ChangeType(args.Tag,
                        new
                        {
                            DeleteList = new Dictionary<string, string>(),
                            FreshTreeList = new Dictionary<string, string>(),
                            RepeatList = new Dictionary<string, string>()
                        });

            // Duplicate validation runs only for plans that were touched, and is skipped when no
            // group was reported.
            if (tag.RepeatList.Count != 0)
            {
                BGroup.RepeatValidation(MKey, tag.RepeatList.Keys.ToList());
            }
            // The display is refreshed before the tree nodes of removed groups are taken out.
            MainManager.FreshDisplay(args);

            foreach (var item in tag.DeleteList)
            {
                // RemoveGroup needs both ids: the plan uuid stored as the value locates the
                // parent, and the key is the group uuid.
                TreeViewManager.RemoveGroup(MKey, item.Value, item.Key, false);
            }
            // Flags are recomputed for all reported groups, passed as a list of group uuids,
            // unlike the idea path, which passes the whole map.
            TreeViewManager.AsyncSetBatchItemFlag(MKey, tag.FreshTreeList.Keys.ToList());
        }

        /// <summary>
        /// 批量删除创意回调委托
        /// </summary>
        /// <param name="ar"></param>
        private void IdeaDeleteCallback(IAsyncResult ar)
        {
            // Idea notifications follow the group pattern, but Tag is a plain map from group uuid
            // to plan uuid, because completion needs only the affected groups.
            MyAsyncCallbackModel info = ar.AsyncState as MyAsyncCallbackModel;

            switch (info.State)
            {
                case MyAsyncCallbackModel.StateType.Continue:
                    progressBar.Value = info.CurrentNumber;
                    VIdea vo = info.Tag as VIdea;
                    // Removed ideas only record their uuid here; no subset cleanup or tree removal
                    // happens per idea.
                    if ((int)vo.Tag == -1)
                    {
                        progressBar.ProgressArg.DeletedKeys.Add(vo.Ideauuid);
                    }
                    if (vo.Tag == ShenmaEnum.OnlineType.Update)
                    {
                        progressBar.ProgressArg.UpdatedKeys.Add(vo.Ideauuid);
                    }
                    // The map is created on the first Continue and grows with each distinct group;
                    // the first idea seen in a group fixes that group's plan uuid.
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var key = (progressBar.ProgressArg.Tag as Dictionary<string, string>);
                    if (!key.TryGetValue(vo.Groupuuid, out string value))
                    {
                        key.Add(vo.Groupuuid, vo.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Success:
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    IdeaDeleteComplete(progressBar.ProgressArg);
                    break;
                // Same failure handling as the group path: rebuild the tree from the root view and
                // report false.
                case MyAsyncCallbackModel.StateType.Exit:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// 批量删除创意完成委托
        /// </summary>
        /// <param name="args"></param>
        private void IdeaDeleteComplete(ProgressArgs args)
        {
            // The `is` test guards only the tree flag call. Without a Continue callback temp is
            // an empty map, so RepeatValidation checks no group.
            var temp = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();
            if (args.Tag is Dictionary<string, string>)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, temp);
            }
            BIdea.RepeatValidation(MKey, temp.Keys.ToList());
            // The display refreshes after the duplicate check, so it reflects whatever that
            // validation changed.
            MainManager.FreshDisplay(args);

        }

        /// <summary>
        /// 批量删除关键词回调委托
        /// </summary>
        /// <param name="ar"></param>
        private void KeywordDeleteCallback(IAsyncResult ar)
        {
            MyAsyncCallbackModel info = ar.AsyncState as MyAsyncCallbackModel;

            // The try block covers all three states. An exception in Continue, Success or the
            // completion call is handled like Exit, so ReturnResult ends up false even if Success
            // had already set it to true.
            try
            {
                switch (info.State)
                {
                    case MyAsyncCallbackModel.StateType.Continue:
                        progressBar.Value = info.CurrentNumber;
                        VKeyWord vo = info.Tag as VKeyWord;
                        // Keywords are tracked like ideas: uuid into DeletedKeys or UpdatedKeys,
                        // plus one group-to-plan entry per distinct group.
                        if ((int)vo.Tag == -1)
                        {
                            progressBar.ProgressArg.DeletedKeys.Add(vo.KeyWorduuid);
                        }
                        if (vo.Tag == ShenmaEnum.OnlineType.Update)
                        {
                            progressBar.ProgressArg.UpdatedKeys.Add(vo.KeyWorduuid);
                        }
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }
                        var key = (progressBar.ProgressArg.Tag as Dictionary<string, string>);
                        if (!key.TryGetValue(vo.Groupuuid, out string value))
                        {
                            key.Add(vo.Groupuuid, vo.Planuuid);
                        }
                        break;
                    case MyAsyncCallbackModel.StateType.Success:
                        progressBar.Value = progressBar.MaxValue;
                        progressBar.ReturnResult = true;
                        KeywordDeleteComplete(progressBar.ProgressArg);
                        break;
                    case MyAsyncCallbackModel.StateType.Exit:
                        MainManager.MainTree.Clear();
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                        progressBar.ReturnResult = false;
                        break;
                }
            }
            catch (Exception ex)
            {
                // The catch repeats the Exit steps, and the exception itself is not logged or
                // rethrown.
                MainManager.MainTree.Clear();
                MainManager.MainTree.Loading(MainManager.TreeRootView);
                progressBar.ReturnResult = false;
            }
        }

        /// <summary>
        /// 批量删除关键词完成委托
        /// </summary>
        /// <param name="args"></param>
        private void KeywordDeleteComplete(ProgressArgs args)
        {
            // As in IdeaDeleteComplete, the flag call is guarded by the type test, and temp is
            // an empty map when no keyword was reported.
            var temp = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();
            if (args.Tag is Dictionary<string, string>)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, temp);
            }
            BKeyWord.RepeatValidation(MKey, temp.Keys.ToList());
            // FreshDisplay is the last step, after the per-group duplicate check.
            MainManager.FreshDisplay(args);
        }

        /// <summary>
        /// 批量删除推广计划回调委托
        /// </summary>
        /// <param name="ar"></param>
        private void PlanDeleteCallback(IAsyncResult ar)
        {
            // Plan notifications use the same three-map payload as groups, but only DeleteList is
            // filled. FreshTreeList and RepeatList stay empty here.
            MyAsyncCallbackModel info = ar.AsyncState as MyAsyncCallbackModel;
            switch (info.State)
            {
                case MyAsyncCallbackModel.StateType.Continue:
                    progressBar.Value = info.CurrentNumber;
                    VPlan vplan = info.Tag as VPlan;

                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new
                        {
                            DeleteList = new Dictionary<string, string>(),
                            FreshTreeList = new Dictionary<string, string>(),
                            RepeatList = new Dictionary<string, string>()
                        };
                    }

                    var tag = ChangeType(progressBar.ProgressArg.Tag,
                        new
                        {
                            DeleteList = new Dictionary<string, string>(),
                            FreshTreeList = new Dictionary<string, string>(),
                            RepeatList = new Dictionary<string, string>()
                        });

                    // A removed plan has its uuid recorded and all its stored subsets deleted at
                    // once with DataType.PlanSubsetAll. The plan's tree node is removed later in
                    // PlanDeleteComplete.
                    if ((int)vplan.Tag == -1)
                    {
                        progressBar.ProgressArg.DeletedKeys.Add(vplan.Planuuid);
                        BPlan.PlanDeleteSubset(MKey, new List<string> { vplan.Planuuid }, false, DataType.PlanSubsetAll);
                        if (!tag.DeleteList.TryGetValue(vplan.Planuuid, out string Key))
                        {
                            // Only the key matters here: RemovePlan reads the plan uuid, and the
                            // stored value is empty.
                            tag.DeleteList.Add(vplan.Planuuid, string.Empty);
                        }
                    }
                    // An updated plan is recorded and its tree node handled at once through
                    // DeletePlan.
                    if (vplan.Tag == ShenmaEnum.OnlineType.Update)
                    {
                        progressBar.ProgressArg.UpdatedKeys.Add(vplan.Planuuid);
                        TreeViewManager.DeletePlan(MKey, vplan);
                    }

                    break;
                case MyAsyncCallbackModel.StateType.Success:
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    PlanDeleteComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Exit:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }
        /// <summary>
        /// 批量删除推广计划完成委托
        /// </summary>
        /// <param name="args"></param>
        private void PlanDeleteComplete(ProgressArgs args)
        {
            var tag = ChangeType(args.Tag,
                                new
                                {
                                    DeleteList = new Dictionary<string, string>(),
                                    FreshTreeList = new Dictionary<string, string>(),
                                    RepeatList = new Dictionary<string, string>()
                                });

            // Plan duplicate validation takes only MKey and no list of touched plans, so it does
            // not depend on the payload.
            BPlan.RepeatValidation(MKey);
            MainManager.FreshDisplay(args);

            // Tree nodes for removed plans are taken out after the display refresh, one per
            // DeleteList key.
            foreach (var item in tag.DeleteList)
            {
                TreeViewManager.RemovePlan(MKey, item.Key);
            }
        }

        /// <summary>
        /// 批量删除秒链回调委托
        /// </summary>
        /// <param name="ar"></param>
        private void SublinkDeleteCallback(IAsyncResult ar)
        {
            // Sublink notifications collect the same group-to-plan map as ideas and keywords.
            MyAsyncCallbackModel info = ar.AsyncState as MyAsyncCallbackModel;

            switch (info.State)
            {
                case MyAsyncCallbackModel.StateType.Continue:
                    progressBar.Value = info.CurrentNumber;
                    VSublink vo = info.Tag as VSublink;
                    // Removed and updated sublinks only record their uuids; tree and validation
                    // work waits for completion.
                    if ((int)vo.Tag == -1)
                    {
                        progressBar.ProgressArg.DeletedKeys.Add(vo.Sublinkuuid);
                    }
                    if (vo.Tag == ShenmaEnum.OnlineType.Update)
                    {
                        progressBar.ProgressArg.UpdatedKeys.Add(vo.Sublinkuuid);
                    }
                    // The first Continue creates the map; later sublinks in an already-seen group
                    // add nothing.
                    if (progressBar.ProgressArg.Tag == null)
                    {
                        progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                    }
                    var key = (progressBar.ProgressArg.Tag as Dictionary<string, string>);
                    if (!key.TryGetValue(vo.Groupuuid, out string value))
                    {
                        key.Add(vo.Groupuuid, vo.Planuuid);
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Success:
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    SublinkDeleteComplete(progressBar.ProgressArg);
                    break;
                // Exit rebuilds the tree from the root view and marks the run as failed, as in the
                // other delete paths.
                case MyAsyncCallbackModel.StateType.Exit:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// 批量删除秒链完成委托
        /// </summary>
        /// <param name="args"></param>
        private void SublinkDeleteComplete(ProgressArgs args)
        {
            // A Tag that is missing or of another type gives an empty map, so the checks below run
            // over no groups.
            var temp = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();
            if (args.Tag is Dictionary<string, string>)
            {
                TreeViewManager.AsyncSetBatchItemFlag(MKey, temp);
            }
            // Sublinks get both a duplicate check and a count check for each affected group. Both
            // checks read temp, which is empty if no Continue callback ran.
            BSublink.RepeatValidation(MKey, temp.Keys.ToList());
            BSublink.CountValidation(MKey, temp.Keys.ToList());
            // Display refresh runs last, after both per-group checks.
            MainManager.FreshDisplay(args);
        }
        #endregion
    }
}
