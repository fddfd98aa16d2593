/*
 * Runs the bulk commands for the currently selected item type: exporting, report downloads, price
 * changes, pasting, restoring from the recycle bin, account login, uploading and word editing.
 * Each command takes a positional params object[] tags array, reads its arguments by index, and
 * usually branches on this.ItemType. Most branches tag progressBar.ProgressArg with the type,
 * clear it, and hand this.MKey plus an AsyncCallback to a per-type business method. Results come
 * back through progressBar.ProgressArg.Tag, progressBar.ReturnResult, a bool return value, or the
 * callbacks at the end. Those callbacks again switch on ItemType and forward to per-type handlers
 * defined elsewhere in the class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input; 
 
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Common;
using Pro.Common;
using Pro.Common.Extensions;
using Pro.ProjectInterfaces;
using Pro.Bll;
using Pro.Bll.Shenma;
using MelriRio;
using MelriRio.Progress.ProgressHandler;
using Pro.Bll.ImportExport;
using Pro.PromotePlatformShenma;
using Pro.Analytics;
using Jwsem.Tracking; 
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Editor.Advanced.View;
using Pro.ProShenma.ImportExport;
using Pro.Bll.ImportExport.Shenma;
using Pro.ProShenma.SynOnline.Upload;
 
namespace Pro.ProShenma.Manager
{
    public partial class ComandManager
    { 
        #region Function 方法

        #region 导出

        /// <summary>
        /// Expects tags[0] as the selection, tags[1] as the CSV path and an optional tags[2]
        /// clipboard flag. With fewer than two tags it returns at once and never sets
        /// progressBar.ReturnResult.
        /// </summary>
        private void Export(params object[] tags)
        {
            if (tags == null || tags.Length < 2) return;
            SelectedData selectedData = tags[0] as SelectedData;
            // tags[1] must be non-null, or ToString throws here.
            string path = tags[1].ToString();
            // bool.Parse runs on the text form, so tags[2] may be a bool or a "true"/"false"
            // string in any case. Any other text throws FormatException.
            bool isExportClipboard = tags.Length >= 3 ? bool.Parse(tags[2].ToString()) : false;

            // Types with no case in the switch below, such as Account or Product, keep this empty
            // column list and pass it on as is.
            List<ColumnItem> tagetColumns = new List<ColumnItem>();
            DataType dataType = this.ItemType;
            // The export model is built from the same ItemType and selection that pick the
            // columns, so both describe the same data set.
            ExportModel exportModel = ImportExportHelper.GetExportModel(this.ItemType, selectedData);

            List<string> alreadyExportKeys = new List<string>();

            switch (this.ItemType)
            {
                case DataType.Plan:
                    tagetColumns = ShenmaExportColumnsAdapter.ExportPlanColumns;
                    break;
                case DataType.Group:
                    tagetColumns = ShenmaExportColumnsAdapter.ExportGroupColumns;
                    break;
                case DataType.Keyword:
                    tagetColumns = ShenmaExportColumnsAdapter.ExportKeywordColumns;
                    break;
                case DataType.Idea:
                    tagetColumns = ShenmaExportColumnsAdapter.ExportIdeaColumns;
                    break;
                case DataType.Sublink:
                    tagetColumns = ShenmaExportColumnsAdapter.ExportSublinkColumns;
                    break;
                case DataType.Phone:
                    tagetColumns = ShenmaExportColumnsAdapter.ExportPhoneColumns;
                    break;
                case DataType.App:
                    tagetColumns = ShenmaExportColumnsAdapter.ExportAppColumns;
                    break;
                case DataType.Css:
                    tagetColumns = ShenmaExportColumnsAdapter.ExportCssColumns;
                    break;
                case DataType.AdvancedApp:
                    tagetColumns = ShenmaExportColumnsAdapter.ExportAdvAppColumns;
                    break;
                case DataType.Golden:
                    tagetColumns = ShenmaExportColumnsAdapter.ExportGoldenColumns;
                    break;
                case DataType.AdvancedImgLink:
                    tagetColumns = ShenmaExportColumnsAdapter.ExportImgLinkColumns;
                    break;
            }

            DataTable mydt = new DataTable();
            // The clipboard path runs synchronously on the calling thread. It returns before
            // progressBar.ReturnResult is set.
            if (isExportClipboard)
            {
                mydt = ExportAdapter.ExportForTable(tagetColumns, exportModel, dataType, ShenmaGlobal.CurrentDBKey, isExportClipboard);
                string txt = ImportExportHelper.DataTableToString(mydt);
                // Passing false as the copy argument means the text does not stay on the clipboard
                // after the application exits.
                Clipboard.SetDataObject(txt, false);
                return;
            }

            System.AsyncCallback callback = null;
            Action exportAction = null;
            // Plan and Group exports run on a separate thread inside an UnRealProgress wrapper,
            // and this method returns straight away. For these two types progressBar.ReturnResult
            // is also not set here. Every other type exports synchronously and reports progress
            // through the callback.
            if (ItemType.Equals(DataType.Plan) || ItemType.Equals(DataType.Group))
            {
                exportAction = delegate
                {
                    Action realaction = () =>
                    {
                        // mydt is the local captured by the closure. The table built on the worker
                        // thread replaces it there, and the caller never reads it.
                        mydt = ExportAdapter.ExportForTable(tagetColumns, exportModel, dataType, ShenmaGlobal.CurrentDBKey, isExportClipboard);
                        ImportExportHelper.DataTableExportToCSV(path, mydt);
                    };
                    // The progress message reads "Exporting materials...". realaction is handed to
                    // the wrapper, which runs it from its Progress call.
                    var unRealProgress = new UnRealProgress("正在导出物料中...", realaction);
                    unRealProgress.Progress();
                };
                // exAction and exportAction refer to the same delegate. The thread body invokes
                // this copy.
                var exAction = exportAction;

                var th = new Thread(new ThreadStart(() =>
                {
                    exAction();
                }
                ));
                // A background thread does not keep the process alive, so closing the application
                // can stop an export that is still running.
                th.IsBackground = true;
                th.Start();
                return;
            }
            else
            {
                // Each time ExportAdapter invokes this callback, the progress bar moves forward by
                // one unit. Starting from 0, five invocations leave Value at 5.
                callback = new System.AsyncCallback((ar) =>
                {
                    this.progressBar.Value = this.progressBar.Value + 1;
                });

                mydt = ExportAdapter.ExportForTable(tagetColumns, exportModel, dataType, ShenmaGlobal.CurrentDBKey, isExportClipboard, callback);
                ImportExportHelper.DataTableExportToCSV(path, mydt);
            }
            // Only the synchronous export path for types other than Plan and Group reaches this
            // line.
            this.progressBar.ReturnResult = true;
        }

        #endregion 

        #region 获得数据

        /// <summary>
        /// Reads tags as [user, beginTime, endTime, byGuideDate, isLogisticDay]. Missing dates
        /// default to DateTime.Now and missing flags default to false. The casts unbox, so a value
        /// of the wrong type throws InvalidCastException.
        /// </summary>
        private void GetAccountReport(params object[] tags)
        {
            ISettingItem user = tags != null && tags.Length > 0 ? tags[0] as ISettingItem : null;
            DateTime beginTime = tags != null && tags.Length > 1 ? (DateTime)tags[1] : DateTime.Now;
            DateTime endTime = tags != null && tags.Length > 2 ? (DateTime)tags[2] : DateTime.Now;
            bool byGuideDate = tags != null && tags.Length > 3 ? (bool)tags[3] : false;
            bool isLogisticDay = tags != null && tags.Length > 4 ? (bool)tags[4] : false;

            // The report is downloaded first. The per-day data is loaded only when that download
            // succeeds, and it finishes in GetReportDaysCallback.
            bool returnResult = BReportDay.DownloadAccountReport(this.MKey, beginTime, endTime, byGuideDate, isLogisticDay);

            if (returnResult)
            {
                BReportDay.GetReportDaysData(this.MKey, user, beginTime, endTime, ShenmaEnum.ReportItemType.AccountItem
                    , new AsyncCallback(GetReportDaysCallback));
            }
            else
            {
                // A null Tag is how a failed download is reported. On success the Tag is left for
                // the callback path.
                this.progressBar.ProgressArg.Tag = null;
            }
        }

        /// <summary>
        /// Takes the same tag layout as GetAccountReport. It runs no follow-up load and stores the
        /// download result as a bool directly in the progress Tag.
        /// </summary>
        private void GetMaterialsReport(params object[] tags)
        {
            ISettingItem user = tags != null && tags.Length > 0 ? tags[0] as ISettingItem : null;
            DateTime beginTime = tags != null && tags.Length > 1 ? (DateTime)tags[1] : DateTime.Now;
            DateTime endTime = tags != null && tags.Length > 2 ? (DateTime)tags[2] : DateTime.Now;
            bool byGuideDate = tags != null && tags.Length > 3 ? (bool)tags[3] : false;
            bool isLogisticDay = tags != null && tags.Length > 4 ? (bool)tags[4] : false;

            bool returnResult = BReportDay.DownloadMaterialsReport(this.MKey, beginTime, endTime, byGuideDate, isLogisticDay);

            this.progressBar.ProgressArg.Tag = returnResult;
        }

        #endregion
        
        #region 改价

        /// <summary>
        /// Takes tags[0] as the selection and tags[1] as the price helper. A missing or empty
        /// selection, or a missing helper, returns without touching the progress state.
        /// </summary>
        private void ModifyPrice(params object[] tags)
        {
            SelectedData selectedData = tags != null && tags.Length > 0 ? tags[0] as SelectedData : null;
            MyPriceHelper priceHelper = tags != null && tags.Length > 1 ? tags[1] as MyPriceHelper : null;

            if (selectedData == null || selectedData.Count <= 0 || priceHelper == null)
            {
                return;
            }

            DataType dataType = this.ItemType;
            // Only Group and Keyword prices can be changed. For any other ItemType this method
            // does nothing, and ModifyPriceCallback handles the same two types.
            switch (dataType)
            {
                case DataType.Group:
                    // The progress args are tagged with the type and cleared before the business
                    // call. Whatever that call and its callback record then starts from an empty
                    // state.
                    this.progressBar.ProgressArg.DataType = DataType.Group;
                    this.progressBar.ProgressArg.Clear();
                    BGroup.GroupModifyPrice(this.MKey, selectedData, priceHelper, new AsyncCallback(ModifyPriceCallback));
                    break;

                case DataType.Keyword:
                    this.progressBar.ProgressArg.DataType = DataType.Keyword;
                    this.progressBar.ProgressArg.Clear();
                    BKeyWord.KeyWordModifyPrice(this.MKey, selectedData, priceHelper, new AsyncCallback(ModifyPriceCallback));
                    break; 
            }
        }

        #endregion

        #region 粘贴

        /// <summary>
        /// Needs a CopyEditor in tags[0] with non-null SourceData. Otherwise it returns without
        /// clearing the progress state.
        /// </summary>
        private void Paste(params object[] tags)
        {
            CopyEditor copyEditor = tags != null && tags.Length > 0 ? tags[0] as CopyEditor : null;

            if (copyEditor == null || copyEditor.SourceData == null)
            {
                return;
            }
            DataType dataType = this.ItemType;
            // Each case follows the same order: set ProgressArg.DataType, clear it, then start the
            // per-type paste with PasteCallback. Account has no case, so pasting accounts does
            // nothing.
            switch (dataType)
            {
                case DataType.Plan:
                    this.progressBar.ProgressArg.DataType = DataType.Plan;
                    this.progressBar.ProgressArg.Clear();
                    BPlan.PlanPaste(this.MKey, copyEditor, new AsyncCallback(PasteCallback));
                    break;

                case DataType.Group:
                    this.progressBar.ProgressArg.DataType = DataType.Group;
                    this.progressBar.ProgressArg.Clear();
                    BGroup.GroupPaste(this.MKey, copyEditor, new AsyncCallback(PasteCallback));
                    break;

                case DataType.Keyword:
                    this.progressBar.ProgressArg.DataType = DataType.Keyword;
                    this.progressBar.ProgressArg.Clear();
                    BKeyWord.KeyWordPaste(this.MKey, copyEditor, new AsyncCallback(PasteCallback));
                    break;

                case DataType.Idea:
                    this.progressBar.ProgressArg.DataType = DataType.Idea;
                    this.progressBar.ProgressArg.Clear();
                    BIdea.IdeaPaste(this.MKey, copyEditor, new AsyncCallback(PasteCallback));
                    break;

                case DataType.Sublink:
                    this.progressBar.ProgressArg.DataType = DataType.Sublink;
                    this.progressBar.ProgressArg.Clear();
                    BSublink.SublinkPaste(this.MKey, copyEditor, new AsyncCallback(PasteCallback));
                    break;

                case DataType.Phone:
                    this.progressBar.ProgressArg.DataType = DataType.Phone;
                    this.progressBar.ProgressArg.Clear();
                    BPhone.PhonePaste(this.MKey, copyEditor, new AsyncCallback(PasteCallback));
                    break;

                case DataType.AdvancedApp:
                    this.progressBar.ProgressArg.DataType = DataType.AdvancedApp;
                    this.progressBar.ProgressArg.Clear();
                    BAdvancedAPP.AdvancedAPPPaste(this.MKey, copyEditor, new AsyncCallback(PasteCallback));
                    break;

                case DataType.Css:
                    this.progressBar.ProgressArg.DataType = DataType.Css;
                    this.progressBar.ProgressArg.Clear();
                    BAdvancedCss.AdvancedCssPaste(this.MKey, copyEditor, new AsyncCallback(PasteCallback));
                    break;

                case DataType.Golden:
                    this.progressBar.ProgressArg.DataType = DataType.Golden;
                    this.progressBar.ProgressArg.Clear();
                    BAdvancedGolden.AdvancedGoldenPaste(this.MKey, copyEditor, new AsyncCallback(PasteCallback));
                    break;

                case DataType.AdvancedImgLink:
                    this.progressBar.ProgressArg.DataType = DataType.AdvancedImgLink;
                    this.progressBar.ProgressArg.Clear();
                    BAdvancedImgLink.AdvancedImgLinkPaste(this.MKey, copyEditor, new AsyncCallback(PasteCallback));
                    break;

                case DataType.App:
                    this.progressBar.ProgressArg.DataType = DataType.App;
                    this.progressBar.ProgressArg.Clear();
                    BAPP.APPPaste(this.MKey, copyEditor, new AsyncCallback(PasteCallback));
                    break;

                case DataType.Product:
                    this.progressBar.ProgressArg.DataType = DataType.Product;
                    this.progressBar.ProgressArg.Clear();
                    Bll.Shenma.BProducts.ProductsPaste(this.MKey, copyEditor, new AsyncCallback(PasteCallback));
                    break;
            }
        }

        #endregion

        #region 账户登录

        /// <summary>
        /// tags must not be null, because Length is read without a check. tags[1] is unboxed to
        /// AccountLogonType and must hold that enum.
        /// </summary>
        private bool PopAccountLogin(params object[] tags)
        {
            if (tags.Length < 2)
                return false;

            ISettingItem user = tags[0] as ISettingItem;
            AccountLogonType LogonType = (AccountLogonType)tags[1];
            bool returnResult = false;
            List<ISettingItem> ReturnItems = new List<ISettingItem>();
            // The dialog runs inside the delegate passed to ThreadContext.InvokeOnCheck with
            // Application.Current. The rest of the method then reads the result and the items
            // copied out of the closed window.
            ThreadContext.InvokeOnCheck(() =>
            {
                WindowLogonOAuthPro win = new WindowLogonOAuthPro(LogonType, user);
                win.Owner = Application.Current.MainWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.ShowDialog();
                returnResult = win.ReturnResult;
                ReturnItems = win.ReturnItems;

            }, Application.Current);

            if (returnResult)
            {
                // Only the first returned item is checked against the requested user. In Account
                // mode the AccountName must match, and in Agent mode the AgentName must match. A
                // mismatch returns false without applying any settings.
                if (ReturnItems != null && ReturnItems.Count > 0)
                {
                    ISettingItem item = ReturnItems[0];

                    if (LogonType == AccountLogonType.Account && item.AccountName != user.AccountName)
                    {
                        //AccountLogonType.Account: 账户登录AccountName作为唯一识别
                       return false;
                    }

                    if (LogonType == AccountLogonType.Agent && item.AgentName != user.AgentName)
                    {
                        //AccountLogonType.Agent: 代理商登录AgentName作为唯一识别
                        return false;
                    }
                }

                // AddItem stays empty. Returned items only update accounts that are already known
                // and are never added as new ones.
                ISettings setting = new ISettings();
                setting.AddItem = new List<ISettingItem>();
                setting.UpdateItems = new List<ISettingItem>();

                foreach (ISettingItem item in ReturnItems)
                {
                    // An item counts as known when its AccountID equals that of an entry in
                    // ShenmaGlobal.CurrentUserList. Items with an unknown AccountID are dropped.
                    ISettingItem user2 = ShenmaGlobal.CurrentUserList.Find(m => m.AccountID.Equals(item.AccountID));
                    if (user2 != null)
                    {
                        setting.UpdateItems.Add(item);
                    }
                }

                {
                    // The settings change is applied only when a main manager exists. The method
                    // returns true after a successful login either way, even if no item was
                    // forwarded.
                    if (MainManager.Main != null)
                        MainManager.Main.SettingChanging(setting);//更新
                }

                return true;
            }


            return false;
        }

        #endregion

        #region 回收站

        /// <summary>
        /// Needs a non-empty SelectedData in tags[0]. Unlike Paste, Account selections can be
        /// restored here as well.
        /// </summary>
        private void Restore(params object[] tags)
        {
            SelectedData selectedData = tags != null && tags.Length > 0 ? tags[0] as SelectedData : null;

            if (selectedData == null || selectedData.Count <= 0)
            {
                return;
            }

            DataType dataType = this.ItemType;
            // Each case tags and clears the progress args, then starts the per-type restore with
            // RestoreCallback. Item types without a case return without doing anything.
            switch (dataType)
            {
                case DataType.Account:
                    this.progressBar.ProgressArg.DataType = DataType.Account;
                    this.progressBar.ProgressArg.Clear(); 
                    BAccount.AccountRestore(this.MKey, selectedData, new AsyncCallback(RestoreCallback));
                    break;

                case DataType.Plan:
                    this.progressBar.ProgressArg.DataType = DataType.Plan;
                    this.progressBar.ProgressArg.Clear();
                    BPlan.PlanRestore(this.MKey, selectedData, new AsyncCallback(RestoreCallback));
                    break;

                case DataType.Group:
                    this.progressBar.ProgressArg.DataType = DataType.Group;
                    this.progressBar.ProgressArg.Clear();
                    BGroup.GroupRestore(this.MKey, selectedData, new AsyncCallback(RestoreCallback));
                    break;

                case DataType.Keyword:
                    this.progressBar.ProgressArg.DataType = DataType.Keyword;
                    this.progressBar.ProgressArg.Clear();
                    BKeyWord.KeywordRestore(this.MKey, selectedData, new AsyncCallback(RestoreCallback));
                    break;

                case DataType.Idea:
                    this.progressBar.ProgressArg.DataType = DataType.Idea;
                    this.progressBar.ProgressArg.Clear();
                    BIdea.IdeaRestore(this.MKey, selectedData, new AsyncCallback(RestoreCallback));
                    break;

                case DataType.Sublink:
                    this.progressBar.ProgressArg.DataType = DataType.Sublink;
                    this.progressBar.ProgressArg.Clear();
                    BSublink.SublinkRestore(this.MKey, selectedData, new AsyncCallback(RestoreCallback));
                    break;

                case DataType.Phone:
                    this.progressBar.ProgressArg.DataType = DataType.Phone;
                    this.progressBar.ProgressArg.Clear();
                    BPhone.PhoneRestore(this.MKey, selectedData, new AsyncCallback(RestoreCallback));
                    break;

                case DataType.AdvancedApp:
                    this.progressBar.ProgressArg.DataType = DataType.AdvancedApp;
                    this.progressBar.ProgressArg.Clear();
                    BAdvancedAPP.AdvancedAPPRestore(this.MKey, selectedData, new AsyncCallback(RestoreCallback));
                    break;

                case DataType.Css:
                    this.progressBar.ProgressArg.DataType = DataType.Css;
                    this.progressBar.ProgressArg.Clear();
                    BAdvancedCss.AdvancedCssRestore(this.MKey, selectedData, new AsyncCallback(RestoreCallback));
                    break;
                case DataType.Golden:
                    this.progressBar.ProgressArg.DataType = DataType.Golden;
                    this.progressBar.ProgressArg.Clear();
                    BAdvancedGolden.AdvancedGoldenRestore(this.MKey, selectedData, new AsyncCallback(RestoreCallback));
                    break;
                case DataType.AdvancedImgLink:
                    this.progressBar.ProgressArg.DataType = DataType.AdvancedImgLink;
                    this.progressBar.ProgressArg.Clear();
                    BAdvancedImgLink.AdvancedImgLinkRestore(this.MKey, selectedData, new AsyncCallback(RestoreCallback));
                    break;

                case DataType.App:
                    this.progressBar.ProgressArg.DataType = DataType.App;
                    this.progressBar.ProgressArg.Clear();
                    BAPP.APPRestore(this.MKey, selectedData, new AsyncCallback(RestoreCallback));
                    break;

                case DataType.Product:
                    this.progressBar.ProgressArg.DataType = DataType.Product;
                    this.progressBar.ProgressArg.Clear();
                    Bll.Shenma.BProducts.ProductsRestore(this.MKey, selectedData, new AsyncCallback(RestoreCallback));
                    break;
            }
        }

        #endregion

        #region 上传数据

        /// <summary>
        /// Reads tags as [user, selection]. Without a user it returns false before any tracking or
        /// upload takes place.
        /// </summary>
        private bool UploadData(params object[] tags)
        {
            ISettingItem user = tags != null && tags.Length > 0 ? tags[0] as ISettingItem : null;
            SelectedData selectedData = tags != null && tags.Length > 1 ? tags[1] as SelectedData : null;
            DataType dataType = this.ItemType;
            bool allUpload = false;
            List<string> keys = new List<string>();
            if (user == null)
            {
                return false;
            }
            //上传不传具体账户id
            TrackingManager.Click(TrackingModuleCode.ProShenma, (long)(200 + (int)dataType), dataType.GetAttachBinderData() + "上传");
            switch (dataType)
            {
                // An Account upload sends the whole account, with no selection and allUpload set
                // to true. Other types upload only a non-empty selection, with allUpload false and
                // an empty key list.
                case DataType.Account:
                    CommonUploadMain.Upload(dataType, user, null, true, null);
                    break;

                default:
                    if (selectedData != null && selectedData.Count > 0)
                    {
                        CommonUploadMain.Upload(dataType, user, selectedData, allUpload, keys);
                    }
                    break;
            }
            TrackingManager.Click2(TrackingModuleCode.ProShenma, 19, "上传完成", EDepth.Depth2, CommonUploadMain.State.ToString());
            // Uploaded, StandBy and Uploading all count as success. The state is read even when no
            // upload was started, so a call with an empty selection for a type other than Account
            // is judged by whatever State already holds.
            if (CommonUploadMain.State == ShenmaEnum.UploadState.Uploaded || CommonUploadMain.State == ShenmaEnum.UploadState.StandBy
                || CommonUploadMain.State == ShenmaEnum.UploadState.Uploading)
            {
                // On success the account's operate time is stamped, the account tree view is told
                // to refresh for this user, and the account's display is refreshed.
                Pro.PromotePlatformShenma.ShenmaLogon.SetOperateTime(user.AccountID, DateTime.Now);
                MainManager.Main.Routed_Event.Invoke(
                    new Pro.RoutedProtocol.Routed()
                    {
                        Navigation = Pro.RoutedProtocol.NavigationType.AccountTreeView,
                        Operation = Pro.RoutedProtocol.OperationType.Refresh,
                        Value = user
                    });
                // The account is addressed by a DBKey whose Key is the AccountID text and whose
                // Type is DBType.account.
                MainManager.FreshDisplay(new DBKey() { Key = user.AccountID.ToString(), Type = DBType.account });
                return true;
            }
            return false;
        }

        #endregion

        #region 编辑类Dialog

        /// <summary>
        /// Takes tags[0] as the selection and tags[1] as the edit mode, which defaults to Replace.
        /// An empty or missing selection returns false without opening the editor.
        /// </summary>
        private bool WordEdit(params object[] tags)
        {
            SelectedData selectedData = tags != null && tags.Length > 0 ? tags[0] as SelectedData : null;
            WordEditType editType = tags != null && tags.Length > 1 ? (WordEditType)tags[1] : WordEditType.Replace;

            if (selectedData == null || selectedData.Count <= 0)
            {
                return false;
            }
            WordEditor win = new WordEditor(this.MKey, selectedData, this.ItemType, editType);
            win.Owner = Application.Current.MainWindow;
            // ShowDialog blocks until the editor closes. The editor's ReturnResult then becomes
            // this method's result.
            win.ShowDialog();
            return win.ReturnResult;
        }

        #endregion
         
        #region 回调函数

        private void DeleteComplete(ProgressArgs args)
        {

        }

        private void EditComplete(ProgressArgs args)
        {
             
        }

        private void ModifyPriceComplete(ProgressArgs args)
        {
             
        }
        private void PasteComplete(ProgressArgs args)
        {
             
        }
        private void RestoreComplete(ProgressArgs args)
        {
             
        }

        #endregion

        #region 回调

        /// <summary>
        /// Dispatches on this.ItemType, not on the IAsyncResult, so ItemType must still match the
        /// type that started the delete. Account and other types without a case are ignored.
        /// </summary>
        private void DeleteCallback(IAsyncResult args)
        {
            switch (this.ItemType)
            {
                case DataType.Plan:
                    PlanDeleteCallback(args);
                    break;

                case DataType.Group:
                    GroupDeleteCallback(args);
                    break;

                case DataType.Keyword:
                    KeywordDeleteCallback(args);
                    break;

                case DataType.Idea:
                    IdeaDeleteCallback(args);
                    break;

                case DataType.Sublink:
                    SublinkDeleteCallback(args);
                    break;

                case DataType.Phone:
                    PhoneDeleteCallback(args);
                    break;

                case DataType.AdvancedApp:
                    AdvancedAPPDeleteCallback(args);
                    break;

                case DataType.Css:
                    AdvancedCssDeleteCallback(args);
                    break;
                case DataType.Golden:
                    AdvancedGoldenDeleteCallback(args);
                    break;
                case DataType.AdvancedImgLink:
                    AdvancedImgLinkDeleteCallback(args);
                    break;

                case DataType.App:
                    APPDeleteCallback(args);
                    break;

                case DataType.Product:
                    ProductsDeleteCallback(args);
                    break;
            }
        }

        /// <summary>
        /// Same dispatch as DeleteCallback, with an extra Account case. The
        /// AdvancedImgLinkEditCallback handler is reached through the DataType.Images case.
        /// </summary>
        private void EditCallback(IAsyncResult args)
        {
            switch (this.ItemType)
            {
                case DataType.Account:
                    AccountEditCallback(args);
                    break;

                case DataType.Plan:
                    PlanEditCallback(args);
                    break;

                case DataType.Group:
                    GroupEditCallback(args);
                    break;

                case DataType.Keyword:
                    KeywordEditCallback(args);
                    break;

                case DataType.Idea:
                    IdeaEditCallback(args);
                    break;

                case DataType.Sublink:
                    SublinkEditCallback(args);
                    break;

                case DataType.Phone:
                    PhoneEditCallback(args);
                    break;

                case DataType.AdvancedApp:
                    AdvancedAPPEditCallback(args);
                    break;

                case DataType.Css:
                    AdvancedCssEditCallback(args);
                    break;

                case DataType.Golden:
                    AdvancedGoldenEditCallback(args);
                    break;
                case DataType.Images:
                    AdvancedImgLinkEditCallback(args);
                    break;

                case DataType.App:
                    APPEditCallback(args);
                    break;

                case DataType.Product:
                    ProductsEditCallback(args);
                    break;
            }
        }

        /// <summary>
        /// Covers only the two types that ModifyPrice starts, Group and Keyword. Any other ItemType
        /// ignores the callback.
        /// </summary>
        private void ModifyPriceCallback(IAsyncResult args)
        {
            switch (this.ItemType)
            {
                case DataType.Group:
                    GroupModifyPriceCallback(args);
                    break;

                case DataType.Keyword:
                    KeywordModifyPriceCallback(args);
                    break;
            }
        }

        #endregion

        #endregion 
    }
} 
