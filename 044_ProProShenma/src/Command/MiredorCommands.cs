/*
 * Static WPF command hub for the Shenma module: each public ExcuteCommand property wraps one
 * handler built once in the static constructor, and most handlers take a DataType parameter naming
 * the grid the action applies to. A handler typically returns early when no user is signed in. It
 * then reads the selected rows for that type from the matching center in MainManager.Main and
 * creates a ComandManager over ShenmaGlobal.CurrentDBKey and that type to do the work. Copy and
 * cut store the selection in the shared ShenmaGlobal.ProCopyEditor, and paste later reads it back
 * after filling in the target plan and group, so paste depends on an earlier copy or cut. Several
 * handlers first ask the user through modal dialogs (confirmation, save file, price editor, plan
 * or group selector) and stop when the user declines.
 */
using Microsoft.Win32;
using Pro.Analytics;
using Pro.Bll;
using Pro.Common;
using Pro.Common.Extensions;
using MelriRio;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.TreeModels;
using Pro.ProShenma.Editor.Advanced.View;
using Pro.ProShenma.ImportExport;
using Pro.ProShenma.Manager;
using Pro.ProShenma.Selecter.View;
using Pro.PromotePlatformShenma;
using System;
using System.IO;
using System.Text;
using System.Windows;

namespace Pro.ProShenma.Command
{
    public static class MiredorCommands
    {
        /// <summary>
        /// Backing fields for the public command properties. Every one is assigned in the static
        /// constructor, and a setter can replace one afterwards, so later reads of the property
        /// return the replacement.
        /// </summary>
        private static ExcuteCommand _AccountPopLoginComand;
        private static ExcuteCommand _AddComand;
        private static ExcuteCommand _AddAutoComand;
        private static ExcuteCommand _BatchComand;
        private static ExcuteCommand _CopyComand;
        private static ExcuteCommand _CutComand;
        private static ExcuteCommand _DeleteComand;
        private static ExcuteCommand _DownloadDataComand;
        private static ExcuteCommand _ExportComand;
        private static ExcuteCommand _ImportComand;
        private static ExcuteCommand _ModifyPriceComand;
        private static ExcuteCommand _PasteComand;
        private static ExcuteCommand _RestoreComand;
        private static ExcuteCommand _searchModelAddCommand;
        private static ExcuteCommand _searchModelEditCommand;
        private static ExcuteCommand _UploadDataComand;
        private static ExcuteCommand _UrlEditComand;
        private static ExcuteCommand _WordEditComand;

        /// <summary>
        /// Runs once before any member of the class is first used, so each property already returns
        /// a built command. The two search-model commands differ from the rest in how they read
        /// their parameter.
        /// </summary>
        static MiredorCommands()
        {
            _CopyComand = new ExcuteCommand(CopyExecute);
            _CutComand = new ExcuteCommand(CutExecute);
            _PasteComand = new ExcuteCommand(PasteExecute);
            _DeleteComand = new ExcuteCommand(DeleteExecute);
            _UploadDataComand = new ExcuteCommand(UploadDataExecute);
            _DownloadDataComand = new ExcuteCommand(DownloadDataExecute);
            _AccountPopLoginComand = new ExcuteCommand(AccountPopLoginExecute);
            _ImportComand = new ExcuteCommand(ImportExecute);
            _ExportComand = new ExcuteCommand(ExportExecute);
            _AddComand = new ExcuteCommand(AddExecute);
            _AddAutoComand = new ExcuteCommand(AddAutoExecute);
            _BatchComand = new ExcuteCommand(BatchExecute);
            _RestoreComand = new ExcuteCommand(RestoreExecute);
            _WordEditComand = new ExcuteCommand(WordEditExecute);
            _UrlEditComand = new ExcuteCommand(UrlEditExecute);
            _ModifyPriceComand = new ExcuteCommand(ModifyPriceExecute);

            _searchModelAddCommand = new ExcuteCommand(SearchModelAddExecute);
            _searchModelEditCommand = new ExcuteCommand(SearchModelEditExecute);
        }

        /// <summary>
        /// Opens the account login flow for the given data type. Unlike the other handlers, it does
        /// not check ShenmaGlobal.CurrentUser first; it passes the user on as is, with
        /// AccountLogonType.Normal.
        /// </summary>
        public static void AccountPopLoginExecute(object param)
        {

            // GetType() compares exact types, so only a boxed DataType value passes. Null or any
            // other object makes the handler do nothing, and the same guard recurs in the other
            // DataType handlers.
            if (param != null && param.GetType() == typeof(DataType))
            {
                DataType type = (DataType)param;
                ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                mana.AccountPopLoginComand(ShenmaGlobal.CurrentUser, AccountLogonType.Normal);
            }
        }

        /// <summary>
        /// Starts adding an item of the given type under the plan and group currently chosen in
        /// ShenmaGlobal.FilterArgs. Either uuid may be empty when nothing is filtered, and
        /// ComandManager receives it unchanged.
        /// </summary>
        public static void AddExecute(object param)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {
                DataType type = (DataType)param;
                // A new ComandManager is built on every call over the current database key, so no
                // manager instance is reused between commands.
                ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                mana.AddComand(ShenmaGlobal.FilterArgs.PlanUuid, ShenmaGlobal.FilterArgs.GroupUuid);
            }
        }

        /// <summary>
        /// Same flow as AddExecute, but it calls AddAutoComand with the filtered plan and group
        /// uuids.
        /// </summary>
        public static void AddAutoExecute(object param)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {
                DataType type = (DataType)param;
                ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                mana.AddAutoComand(ShenmaGlobal.FilterArgs.PlanUuid, ShenmaGlobal.FilterArgs.GroupUuid);
            }
        }

        /// <summary>
        /// Opens batch editing for the given type under the filtered plan and group, recording a
        /// tracking click first; it does not read a grid selection.
        /// </summary>
        public static void BatchExecute(object param)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {
                DataType type = (DataType)param;
                // The tracking id is the module code times 100 plus the type value; copy adds 400
                // and the edit area adds 500. For module value M and type value T, batch, copy and
                // edit give M*100+T, M*100+400+T and M*100+500+T, which stay in separate ranges
                // while T is below 100.
                TrackingManager.Click(TrackingModuleCode.Shenma, ((int)TrackingModuleCode.Shenma * 100) + (int)type, type.GetAttachBinderData() + "批量编辑");
                ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                mana.BatchComand(ShenmaGlobal.FilterArgs.PlanUuid, ShenmaGlobal.FilterArgs.GroupUuid, "");
            }
        }


        /// <summary>
        /// Records the current selection as the copy source in the shared
        /// ShenmaGlobal.ProCopyEditor, which PasteExecute reads later. Nothing is stored when no
        /// row is selected, so whatever an earlier copy or cut left in the editor stays in place.
        /// </summary>
        public static void CopyExecute(object param)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {

                DataType type = (DataType)param;
                TrackingManager.Click(TrackingModuleCode.Shenma, ((int)TrackingModuleCode.Shenma * 100) + 400 + (int)type, type.GetAttachBinderData() + "复制");
                // A type without a case in InitSelectData yields null here, which skips the copy
                // like an empty selection.
                SelectedData data = InitSelectData(type);

                if (data != null && data.Count > 0)
                {

                    // The editor is cleared before EditType, ItemType and SourceKey are written.
                    // SourceKey keeps the database key at copy time, separate from the
                    // CurrentDBKey that PasteExecute later passes to ComandManager.
                    ShenmaGlobal.ProCopyEditor.Clear();
                    ShenmaGlobal.ProCopyEditor.EditType = EditType.Copy;
                    ShenmaGlobal.ProCopyEditor.ItemType = type;
                    ShenmaGlobal.ProCopyEditor.SourceKey = ShenmaGlobal.CurrentDBKey;

                    // SourceData is filled before CopyComand runs, so the editor already holds the
                    // source rows when the manager is called.
                    ShenmaGlobal.ProCopyEditor.SourceData.Cpoy(data);
                    ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                    mana.CopyComand(data);
                }
            }
        }

        /// <summary>
        /// Same flow as CopyExecute except for EditType.Cut and no tracking click. CutComand takes
        /// no arguments, so the selection reaches later steps only through
        /// ProCopyEditor.SourceData.
        /// </summary>
        public static void CutExecute(object param)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {

                DataType type = (DataType)param;

                SelectedData data = InitSelectData(type);
                if (data != null && data.Count > 0)
                {
                    ShenmaGlobal.ProCopyEditor.Clear();
                    ShenmaGlobal.ProCopyEditor.EditType = EditType.Cut;
                    ShenmaGlobal.ProCopyEditor.ItemType = type;
                    ShenmaGlobal.ProCopyEditor.SourceKey = ShenmaGlobal.CurrentDBKey;
                    ShenmaGlobal.ProCopyEditor.SourceData.Cpoy(data);

                    ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                    mana.CutComand();
                }
            }
        }

        /// <summary>
        /// Deletes the selected rows only after the user answers Yes.
        /// </summary>
        public static void DeleteExecute(object param)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {

                DataType type = (DataType)param;

                SelectedData data = InitSelectData(type);

                // The && chain shows the confirmation only when something is selected, so an empty
                // selection returns silently without a prompt.
                if (data != null && data.Count > 0 && MessageDialog.Show(Properties.Strings.Shenma_Delete_OperTip, "提示信息", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                    mana.DeleteComand(data);
                }
            }
        }

        public static void DownloadDataExecute(object param)
        {
            // The click is tracked before the user check, so it is counted even when no user is
            // signed in; ImportExecute and EditComand do the same.
            TrackingManager.Click(TrackingModuleCode.Shenma, 3, "账户下载");
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {
                DataType type = (DataType)param;

                ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                // Download uses only the type and the current user, not any grid selection.
                mana.DownloadDataComand(ShenmaGlobal.CurrentUser);
            }

        }

        /// <summary>
        /// Applies an edit from the edit area to the selected rows of itemType. Model and columns
        /// are generic and passed through untouched to ComandManager.EditComand, so their meaning
        /// is set there. Nothing happens when no row is selected.
        /// </summary>
        public static void EditComand<T1, T2>(DataType itemType, T1 model, T2 columns)
        {
            TrackingManager.Click(TrackingModuleCode.Shenma, ((int)TrackingModuleCode.Shenma * 100) + 
                500 + (int)itemType, itemType.GetAttachBinderData() + "编辑区操作");
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            SelectedData data = InitSelectData(itemType);

            if (data != null && data.Count > 0)
            {

                ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, itemType);
                mana.EditComand(data, model, columns);
            }
        }

        /// <summary>
        /// Writes a statistics report for the selected rows of type over timeStart to timeEnd into
        /// a CSV or text file the user picks. The report body comes from
        /// ComandManager.ExportReportCommand, which receives an open StreamWriter; this method only
        /// chooses the file and owns the writer's lifetime.
        /// </summary>
        public static void ExportReportExcute(ShenmaEnum.Operate exportType, DataType type, DateTime timeStart, DateTime timeEnd)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            SelectedData data = InitSelectData(type);
            if (data != null && data.Count > 0)
            {
                SaveFileDialog sf = new SaveFileDialog();
                // Both dates use yyyyMMdd and are joined with a hyphen, and this range forms the
                // end of the suggested file name.
                string time = timeStart.ToString("yyyyMMdd") + "-" + timeEnd.ToString("yyyyMMdd");
                // DayReport and TotalReport differ only in the label inside the name. Any other
                // operation leaves FileName at the dialog's default.
                switch (exportType)
                {
                    case ShenmaEnum.Operate.DayReport:
                        sf.FileName = ShenmaGlobal.CurrentUser.AccountName + "_" + type.GetAttachBinderData() + "_统计报告(按天)_" + time;
                        break;
                    case ShenmaEnum.Operate.TotalReport:
                        sf.FileName = ShenmaGlobal.CurrentUser.AccountName + "_" + type.GetAttachBinderData() + "_统计报告(汇总)_" + time;   
                        break;
                    default:
                        break;
                }

                // Every ASCII dot becomes a full-width dot, so a dot inside the account name or
                // label is not read as the start of a file extension. For an account named a.b the
                // name begins a．b_.
                sf.FileName = sf.FileName.Replace(".", "．");
                // Filter entries alternate display text and pattern. AddExtension makes the dialog
                // append the chosen filter's extension when the user types none.
                sf.Filter = ("CSV file|*.csv|Txt file|*.Txt");
                sf.Title = "Save a file";
                sf.AddExtension = true;

                // ShowDialog returns a nullable bool; only true, meaning the user confirmed a
                // path, leads to the export.
                if ((bool)(sf.ShowDialog()))
                {
                    string filePath = sf.FileName.ToString();

                    // Opening and closing an existing file for reading checks that it can be
                    // opened. If that throws, a message is shown and nothing is written. A path
                    // that does not exist skips the check.
                    try
                    {
                        if (File.Exists(filePath))
                        {
                            using (FileStream fs = File.OpenRead(filePath))
                            {
                                fs.Close();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        MessageDialog.Show("文件正在使用，请关闭后重试", "提示信息", MessageBoxButton.OK);
                        return;
                    }

                    // The false argument overwrites any existing file. The using block disposes
                    // the writer once ExportReportCommand returns or throws, which flushes and
                    // closes the file.
                    using (StreamWriter sw = new StreamWriter(filePath, false, Encoding.Default))
                    {

                        ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                        mana.ExportReportCommand(ShenmaGlobal.CurrentUser, sw, data, exportType, type, timeStart, timeEnd);
                    }
                }
            }
        }

        /// <summary>
        /// Account exports open the separate ExportWindow for the current user. Every other type
        /// writes its selected rows to a CSV file the user chooses, through
        /// ComandManager.ExportComand.
        /// </summary>
        public static void ExportExecute(object param)
        {

            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {
                DataType type = (DataType)param;

                if (type.Equals(DataType.Account))
                {
                    //数据导出的追踪包与账户下的不一样 改为account
                    TrackingManager.Click(TrackingModuleCode.Shenma, 400 + (int)type, type.GetAttachBinderData() + "导出");
                    // The window is modal and owned by the main window, and no selection is read
                    // for accounts.
                    new ExportWindow(ShenmaGlobal.CurrentUser) { Owner = System.Windows.Application.Current.MainWindow }.ShowDialog();
                }
                else
                {

                    SelectedData data = InitSelectData(type);

                    if (data != null && data.Count > 0)
                    {

                        if (data.Count == 0)
                        {
                            return;
                        }

                        string filePath = string.Empty;
                        string itemExtension = type.GetAttachBinderData();

                        SaveFileDialog saveFileDialog = new SaveFileDialog();
                        // The suggested name is the account name, an underscore, the type's label
                        // and a yyMMddHHmmss timestamp with no separator, so exports made in
                        // different seconds get different names.
                        saveFileDialog.FileName = ShenmaGlobal.CurrentUser.AccountName + "_" + itemExtension + DateTime.Now.ToString("yyMMddHHmmss");
                        saveFileDialog.DefaultExt = ".csv";
                        saveFileDialog.Filter = "csv|*.csv";

                        if ((bool)(saveFileDialog.ShowDialog(MainManager.MainWindow)))
                        {
                            filePath = saveFileDialog.FileName;

                            try
                            {
                                // Creating and disposing a StreamReader on an existing file checks
                                // that it can be opened. A failure shows the exception message and
                                // returns before ExportComand runs.
                                if (File.Exists(filePath))
                                {
                                    using (StreamReader sr = new StreamReader(filePath, Encoding.Unicode))
                                    {
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageDialog.Show(MainManager.MainWindow, ex.Message);
                                return;
                            }

                            // ExportComand receives only the path, so it opens the output file
                            // itself.
                            ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                            mana.ExportComand(data, filePath);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Import is not tied to a grid selection, and both string arguments to ImportComand are
        /// passed empty.
        /// </summary>
        public static void ImportExecute(object param)
        {
            TrackingManager.Click(TrackingModuleCode.Shenma, 10, "账户导入");
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {
                DataType type = (DataType)param;
                ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                mana.ImportComand(ShenmaGlobal.CurrentUser, "", "");
            }
        }

        /// <summary>
        /// Asks for the new price through the PriceEditor dialog and applies it to the selected
        /// rows only when the dialog is confirmed.
        /// </summary>
        public static void ModifyPriceExecute(object param)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {
                DataType type = (DataType)param;

                SelectedData data = InitSelectData(type);

                if (data != null && data.Count > 0)
                {

                    // GetPriceInfo replaces this instance through the ref parameter when the
                    // dialog is confirmed, so ModifyPriceComand receives the helper produced by
                    // the editor.
                    MyPriceHelper priceHelper = new MyPriceHelper();
                    if (GetPriceInfo(type, data, ref priceHelper))
                    {
                        ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                        mana.ModifyPriceComand(data, priceHelper);
                    }
                }
            }
        }


        /// <summary>
        /// Pastes the rows held in ShenmaGlobal.ProCopyEditor into the target plan or group for
        /// type. Nothing happens when the editor or its SourceData is null, or when
        /// GetPasteTargetInfo returns false because the user cancelled a selector.
        /// </summary>
        public static void PasteExecute(object param)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            // The && chain tests ProCopyEditor before SourceData, so a null editor stops the check
            // instead of throwing.
            if (ShenmaGlobal.ProCopyEditor != null && ShenmaGlobal.ProCopyEditor.SourceData != null && param != null && param.GetType() == typeof(DataType))
            {
                DataType type = (DataType)param;

                if (GetPasteTargetInfo(type))
                {
                    ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                    // The whole editor, with source rows, edit type and targets, is handed over.
                    // ComandManager is built over the current database key, which can differ from
                    // the SourceKey stored at copy time.
                    mana.PasteComand(ShenmaGlobal.ProCopyEditor);
                }
            }
        }

        /// <summary>
        /// Restores the selected rows after a Yes answer to the restore prompt. As in
        /// DeleteExecute, an empty selection returns without a prompt.
        /// </summary>
        public static void RestoreExecute(object param)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {

                DataType type = (DataType)param;

                SelectedData data = InitSelectData(type);

                if (data != null && data.Count > 0 && MessageDialog.Show(Properties.Strings.Shenma_Restore_OperTip, "提示信息", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                    mana.RestoreComand(data);
                }
            }
        }

        /// <summary>
        /// The parameter is ignored. The selected node of MainManager.SearchTree supplies the uuid
        /// when it has a non-empty Uuid; otherwise an empty string is passed. The manager always
        /// works on DataType.SysWords.
        /// </summary>
        public static void SearchModelAddExecute(object parameter)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            string selectUuid = "";
            if (MainManager.SearchTree.SelectedItem != null && !string.IsNullOrEmpty(MainManager.SearchTree.SelectedItem.Uuid))
            {
                selectUuid = MainManager.SearchTree.SelectedItem.Uuid;
            }

            ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, DataType.SysWords);
            mana.EditAdSearchComand(selectUuid);
        }


        /// <summary>
        /// Takes its uuid from the parameter when that is a SearchTreeModel; a null or different
        /// parameter gives an empty uuid. Like the add command, it calls EditAdSearchComand on
        /// DataType.SysWords, so the two differ only in where the uuid comes from.
        /// </summary>
        public static void SearchModelEditExecute(object parameter)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            SearchTreeModel nodeModel = parameter as SearchTreeModel;

            string currSearchModelUuid = "";
            if (nodeModel != null)
            {

                currSearchModelUuid = nodeModel.Uuid;

            }

            ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, DataType.SysWords);
            mana.EditAdSearchComand(currSearchModelUuid);
        }

        /// <summary>
        /// Uploads the selection for type. When a non-account type has nothing selected, the user
        /// is asked whether to upload every row currently shown; a No answer or an empty result
        /// ends the handler. Account uploads go ahead even with nothing selected.
        /// </summary>
        public static void UploadDataExecute(object param)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {
                DataType type = (DataType)param;

                SelectedData data = InitSelectData(type);

                // Example: for Keyword with no selection, Yes loads all shown keywords through
                // InitCurrentAllData, and if that comes back empty the inner check returns. For
                // Account this whole block is skipped.
                if ((data == null || data.Count == 0) && type != DataType.Account)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("未选择数据项,是否上传当前全部项？", "提示", MessageBoxButton.YesNo))
                    {
                        data = InitCurrentAllData(type);
                    }

                    if ((data == null || data.Count == 0) && type != DataType.Account)
                    {
                        return;
                    }
                }

                // && binds tighter than ||, so this reads as "data has rows, or type is Account".
                if (data != null && data.Count > 0 || type == DataType.Account)
                {
                    ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                    mana.UploadDataComand(ShenmaGlobal.CurrentUser, data);
                }
            }
        }

        /// <summary>
        /// Shares ComandManager.WordEditComand with WordEditExecute; only the mode differs,
        /// WordEditType.Url here and WordEditType.Replace there.
        /// </summary>
        public static void UrlEditExecute(object param)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {
                DataType type = (DataType)param;
                SelectedData data = InitSelectData(type);
                if (data != null && data.Count > 0)
                {
                    ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                    mana.WordEditComand(data, WordEditType.Url);
                }
            }
        }

        /// <summary>
        /// Opens word replacement for the selected rows of the given type; with no selection
        /// nothing happens.
        /// </summary>
        public static void WordEditExecute(object param)
        {
            if (ShenmaGlobal.CurrentUser == null)
            {
                return;
            }

            if (param != null && param.GetType() == typeof(DataType))
            {
                DataType type = (DataType)param;
                SelectedData data = InitSelectData(type);
                if (data != null && data.Count > 0)
                {
                    ComandManager mana = new ComandManager(ShenmaGlobal.CurrentDBKey, type);
                    mana.WordEditComand(data, WordEditType.Replace);
                }
            }

        }

        /// <summary>
        /// Fills the target plan and group on ShenmaGlobal.ProCopyEditor for a paste of ItemType
        /// and returns whether the paste can go ahead. Plans need no parent, groups need a plan,
        /// and other types need both a plan and a group. These come from FilterArgs when set,
        /// otherwise from a modal selector.
        /// </summary>
        private static bool GetPasteTargetInfo(DataType ItemType)
        {

            bool ret = false;
            // Any filtered plan or group is copied first, whatever the type. Target fields with no
            // filter value keep whatever they held before this call, and ids are converted from
            // FilterArgs with MyConvert.ToLong.
            if (!string.IsNullOrEmpty(ShenmaGlobal.FilterArgs.PlanUuid))
            {

                ShenmaGlobal.ProCopyEditor.TargetPlanUuid = ShenmaGlobal.FilterArgs.PlanUuid;
                ShenmaGlobal.ProCopyEditor.TargetPlanId = MyConvert.ToLong(ShenmaGlobal.FilterArgs.PlanId);
            }

            if (!string.IsNullOrEmpty(ShenmaGlobal.FilterArgs.GroupUuid))
            {
                ShenmaGlobal.ProCopyEditor.TargetGroupUuid = ShenmaGlobal.FilterArgs.GroupUuid;
                ShenmaGlobal.ProCopyEditor.TargetGroupId = MyConvert.ToLong(ShenmaGlobal.FilterArgs.GroupId);
            }

            switch (ItemType)
            {
                // A plan paste needs no parent, so it always proceeds, whatever the filter.
                case DataType.Plan:

                    ret = true;
                    break;
                case DataType.Group:
                    // With a plan in the filter, the group is placed under it. Otherwise the user
                    // picks a plan in PlanSelector, and cancelling returns false.
                    if (!string.IsNullOrEmpty(ShenmaGlobal.FilterArgs.PlanUuid))
                    {
                        ShenmaGlobal.ProCopyEditor.TargetPlanUuid = ShenmaGlobal.FilterArgs.PlanUuid;
                        ShenmaGlobal.ProCopyEditor.TargetPlanId = MyConvert.ToLong(ShenmaGlobal.FilterArgs.PlanId);
                        ret = true;
                    }
                    else
                    {
                        PlanSelector plan = new PlanSelector(ShenmaGlobal.CurrentDBKey);
                        plan.Owner = System.Windows.Application.Current.MainWindow;
                        plan.ShowDialog();
                        if (plan.ReturnResult)
                        {
                            ret = true;
                            ShenmaGlobal.ProCopyEditor.TargetPlanUuid = plan.Planuuid;
                            ShenmaGlobal.ProCopyEditor.TargetPlanId = plan.Planid;
                        }
                        else
                        {
                            ret = false;
                        }
                    }

                    break;
                // Keywords and the other remaining types need both a plan and a group. Example:
                // with a plan filtered but no group, GroupSelector opens with that plan uuid, and
                // on confirm its choice overwrites both the plan and group targets.
                default:
                    if (!string.IsNullOrEmpty(ShenmaGlobal.FilterArgs.PlanUuid) && !string.IsNullOrEmpty(ShenmaGlobal.FilterArgs.GroupUuid))
                    {
                        ShenmaGlobal.ProCopyEditor.TargetPlanUuid = ShenmaGlobal.FilterArgs.PlanUuid;
                        ShenmaGlobal.ProCopyEditor.TargetPlanId = MyConvert.ToLong(ShenmaGlobal.FilterArgs.PlanId);
                        ShenmaGlobal.ProCopyEditor.TargetGroupUuid = ShenmaGlobal.FilterArgs.GroupUuid;
                        ShenmaGlobal.ProCopyEditor.TargetGroupId = MyConvert.ToLong(ShenmaGlobal.FilterArgs.GroupId);
                        ret = true;
                    }
                    else
                    {
                        // FilterArgs.PlanUuid can be empty here when no plan is filtered; it is
                        // passed on as it is.
                        GroupSelector group = new GroupSelector(ShenmaGlobal.CurrentDBKey, ShenmaGlobal.FilterArgs.PlanUuid);
                        group.Owner = System.Windows.Application.Current.MainWindow;
                        group.ShowDialog();
                        if (group.ReturnResult)
                        {
                            ret = true;
                            ShenmaGlobal.ProCopyEditor.TargetPlanUuid = group.Planuuid;
                            ShenmaGlobal.ProCopyEditor.TargetPlanId = group.Planid;
                            ShenmaGlobal.ProCopyEditor.TargetGroupUuid = group.Groupuuid;
                            ShenmaGlobal.ProCopyEditor.TargetGroupId = group.Groupid;
                        }
                        else
                        {
                            ret = false;
                        }
                    }
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Shows PriceEditor with the record count and type. When ReturnResult is true, it replaces
        /// PriceHelper with the editor's Tag and returns true; the as cast yields null when Tag is
        /// not a MyPriceHelper. On cancel it leaves PriceHelper unchanged and returns false.
        /// </summary>
        private static bool GetPriceInfo(DataType ItemType, SelectedData data, ref MyPriceHelper PriceHelper)
        {
            PriceEditor priceEditor = new PriceEditor();
            priceEditor.Data.RecordCount = data.Count;
            priceEditor.Data.RecordType = ItemType;
            priceEditor.Owner = System.Windows.Application.Current.MainWindow;
            priceEditor.ShowDialog();
            if (priceEditor.ReturnResult)
            {
                PriceHelper = priceEditor.Tag as MyPriceHelper;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps a DataType to the center in MainManager.Main that owns its grid and returns that
        /// grid's selected rows. Types with no case, such as SysWords, return null, which callers
        /// handle like an empty selection.
        /// </summary>
        private static SelectedData InitSelectData(DataType itemType)
        {
            SelectedData data = null;

            switch (itemType)
            {
                case DataType.Account:
                    data = MainManager.Main.AccountCenter.GetSelectedData();
                    break;
                case DataType.Plan:
                    data = MainManager.Main.PlanCenter.GetSelectedData();
                    break;
                case DataType.Group:
                    data = MainManager.Main.GroupCenter.GetSelectedData();
                    break;
                case DataType.Keyword:
                    data = MainManager.Main.KeyWordCenter.GetSelectedData();
                    break;
                case DataType.Idea:
                    data = MainManager.Main.IdeaCenter.GetSelectedData();
                    break;
                case DataType.APP:
                    data = MainManager.Main.APPCenter.GetSelectedData();
                    break;
                case DataType.AdvancedAPP:
                    data = MainManager.Main.AdvancedAPPCenter.GetSelectedData();
                    break;
                case DataType.AdvancedCss:
                    data = MainManager.Main.AdvancedCssCenter.GetSelectedData();
                    break;
                case DataType.AdvancedGolden:
                    data = MainManager.Main.AdvancedGoldenCenter.GetSelectedData();
                    break;
                case DataType.AdvancedImgLink:
                    data = MainManager.Main.AdvancedImgLinkCenter.GetSelectedData();
                    break;
                case DataType.SubLink:
                    data = MainManager.Main.SublinkCenter.GetSelectedData();
                    break;
                case DataType.Phone:
                    data = MainManager.Main.PhoneCenter.GetSelectedData();
                    break;

                case DataType.Products:
                    data = MainManager.Main.ProductsCenter.GetSelectedData();
                    break;
            }
            return data;
        }

        /// <summary>
        /// This returns every row currently shown for the type. Types not listed, Products among them,
        /// return null, so an upload of those types with nothing selected stops after the prompt.
        /// </summary>
        private static SelectedData InitCurrentAllData(DataType itemType)
        {
            SelectedData data = null;

            // Cases mirror InitSelectData, but each calls GetCurrentAllData on the matching center
            // instead of GetSelectedData.
            switch (itemType)
            {
                case DataType.Account:
                    data = MainManager.Main.AccountCenter.GetCurrentAllData();
                    break;
                case DataType.Plan:
                    data = MainManager.Main.PlanCenter.GetCurrentAllData();
                    break;
                case DataType.Group:
                    data = MainManager.Main.GroupCenter.GetCurrentAllData();
                    break;
                case DataType.Keyword:
                    data = MainManager.Main.KeyWordCenter.GetCurrentAllData();
                    break;
                case DataType.Idea:
                    data = MainManager.Main.IdeaCenter.GetCurrentAllData();
                    break;
                case DataType.APP:
                    data = MainManager.Main.APPCenter.GetCurrentAllData();
                    break;
                case DataType.AdvancedAPP:
                    data = MainManager.Main.AdvancedAPPCenter.GetCurrentAllData();
                    break;
                case DataType.AdvancedCss:
                    data = MainManager.Main.AdvancedCssCenter.GetCurrentAllData();
                    break;
                case DataType.AdvancedGolden:
                    data = MainManager.Main.AdvancedGoldenCenter.GetCurrentAllData();
                    break;
                case DataType.AdvancedImgLink:
                    data = MainManager.Main.AdvancedImgLinkCenter.GetCurrentAllData();
                    break;
                case DataType.SubLink:
                    data = MainManager.Main.SublinkCenter.GetCurrentAllData();
                    break;
                case DataType.Phone:
                    data = MainManager.Main.PhoneCenter.GetCurrentAllData();
                    break;
            }

            return data;
        }

        /// <summary>
        /// Public accessors for the UI to bind; each getter returns the instance built in the
        /// static constructor until a setter replaces it.
        /// </summary>
        public static ExcuteCommand AccountPopLoginComand
        {
            get { return _AccountPopLoginComand; }
            set { _AccountPopLoginComand = value; }
        }

        public static ExcuteCommand AddComand
        {
            get { return _AddComand; }
            set { _AddComand = value; }
        }

        public static ExcuteCommand AddAutoComand
        {
            get { return _AddAutoComand; }
            set { _AddAutoComand = value; }
        }

        public static ExcuteCommand BatchComand
        {
            get { return _BatchComand; }
            set { _BatchComand = value; }
        }


        public static ExcuteCommand CopyComand
        {
            get { return _CopyComand; }
            set { _CopyComand = value; }
        }

        public static ExcuteCommand CutComand
        {
            get { return _CutComand; }
            set { _CutComand = value; }
        }


        public static ExcuteCommand DeleteComand
        {
            get { return _DeleteComand; }
            set { _DeleteComand = value; }
        }

        public static ExcuteCommand DownloadDataComand
        {
            get { return _DownloadDataComand; }
            set { _DownloadDataComand = value; }
        }

        public static ExcuteCommand ExportComand
        {
            get { return _ExportComand; }
            set { _ExportComand = value; }
        }

        public static ExcuteCommand ImportComand
        {
            get { return _ImportComand; }
            set { _ImportComand = value; }
        }

        public static ExcuteCommand ModifyPriceComand
        {
            get { return _ModifyPriceComand; }
            set { _ModifyPriceComand = value; }
        }

        public static ExcuteCommand PasteComand
        {
            get { return _PasteComand; }
            set { _PasteComand = value; }
        }

        public static ExcuteCommand RestoreComand
        {
            get { return _RestoreComand; }
            set { _RestoreComand = value; }
        }

        /// <summary>
        /// Unlike the DataType commands, these two read a SearchTreeModel parameter or none at all.
        /// </summary>
        public static ExcuteCommand SearchModelAddCommand
        {
            get { return _searchModelAddCommand; }
            set { _searchModelAddCommand = value; }
        }

        public static ExcuteCommand SearchModelEditCommand
        {
            get { return _searchModelEditCommand; }
            set { _searchModelEditCommand = value; }
        }

        public static ExcuteCommand UploadDataComand
        {
            get { return _UploadDataComand; }
            set { _UploadDataComand = value; }
        }

        public static ExcuteCommand UrlEditComand
        {
            get { return _UrlEditComand; }
            set { _UrlEditComand = value; }
        }

        public static ExcuteCommand WordEditComand
        {
            get { return _WordEditComand; }
            set { _WordEditComand = value; }
        }
    }
}
