/*
 * A WPF settings panel for QH360 reports that shows the report folder, keeps a list of QH360
 * accounts in step with setting-change notifications, and clears every locally stored report file.
 * The folder text box is filled from the ini value when the panel loads, and the folder picker
 * dialog can replace it. To clear, the user confirms, and WorkFun runs inside a modal,
 * indeterminate progress dialog. WorkFun reads the report rows for currentKey, deletes each
 * matching file on disk, and then calls BReportFile.Delete for the same key. The index is reloaded
 * after that. AccountList is created on the first settings event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pro.Bll;
using Pro.Bll.QH360ReportFile;
using Pro.Common;
using MelriRio;
using MelriRio.Progress.ProgressHandler;
using Pro.Extends;
using Pro.Log;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.QH360ReportFile;
using Pro.ProjectInterfaces;
using Pro.ProReportCenter.QH360.Models;
using Pro.ProReportCenter.QH360.Control;
using Pro.ProReportCenter.QH360.Manager;
using Pro.iService.Framework;

namespace Pro.ProReportCenter.QH360.CenterGrid
{
    /// <summary>
    /// ReportSettings.xaml 的交互逻辑
    /// </summary>
    public partial class ReportSettings : UserControlTemplate
    {
        #region 全局变量
        private CancelProgress progressBar;
        #endregion
        /// <summary>
        /// Holds only QH360 items. Adds and updates remove any earlier entry first, so an account
        /// is not listed twice.
        /// </summary>
        private ObservableCollection<ISettingItem> AccountList;
        /// <summary>
        /// Selects the QH360 report-file store. The row read, the delete and the index reload all
        /// use this key, so they act on the same data.
        /// </summary>
        private DBKey currentKey = new DBKey { Type = DBType.QH360_ReportFile };
        #region 构造函数
        public ReportSettings()
        {
            InitializeComponent();

            base.SettingChanged_Event += new SettingChanged_Event(MainControl_SettingChanged_Event);

            Button_SetPath.Click += Button_SetPath_Click;
            Button_ClearAll.Click += Button_ClearAll_Click;
            this.Loaded += DataReport_Loaded;
        }

   
        private void Button_ClearAll_Click(object sender, RoutedEventArgs e)
        {
            var rslt = MessageDialog.Show("确认清除本地所有报告文件？", "信息确认", MessageBoxButton.YesNo);
            if (rslt == MessageBoxResult.Yes)
            {
                try
                {
                    // WorkFun does the deletion, and CompleteFun does nothing. The index reload in
                    // the block below runs once ShowDialog returns.
                    new MyProgressBar("清除本地所有报告文件,请稍后....", 0, 0, WorkFun, CompleteFun, -1, 0)
                    {
                        IsIndeterminate = true
                    }.ShowDialog();
                    {
                        // Rebuilds the index with the same key and with BReportFile's source
                        // filters and sort order after the rows have been deleted.
                        new LoadReportFileHelper(currentKey, BReportFile.SourceWheres,BReportFile.SourceLoadSorts).LoadIndex();
                    }
                }
                catch (Exception ex)
                {
                    // Catches errors from the dialog or the reload. Failures on single files are
                    // caught inside WorkFun and never reach this handler.
                    MessageDialog.Show("清除失败：" + ex.Message, "错误", MessageBoxButton.OK);
                }
            }
        }

        private void Button_SetPath_Click(object sender, RoutedEventArgs e)
        {
            var folder = new SetFolder();
            folder.Owner = Application.Current.MainWindow;
            folder.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            folder.ShowDialog();
            // The path is used only if the dialog was confirmed and returned a non-empty folder.
            // Cancelling keeps the current text. Nothing is saved here.
            if (folder.ReturnResult && !string.IsNullOrEmpty(folder.FolderPath))
            {
                this.TextBox_Address.Text = folder.FolderPath;
            }
        }
      

        private void DataReport_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded event, so the text box goes back to the saved ini value each
            // time the panel is loaded.
            var folderPath= ConfigHelper.ReadIni();
            TextBox_Address.Text = folderPath;
        }
        #endregion

        private void MainControl_SettingChanged_Event(ISettings iSettings)
        {
            if (AccountList == null)
            {
                this.AccountList = new ObservableCollection<ISettingItem>();
            }

            if (iSettings.AddItem != null)
            {
                foreach (var item in iSettings.AddItem)
                {
                    if (item.Platform == RoutedProtocol.PlatformType.QH360)
                    {
                        // Removing and then adding turns a repeated add into a replace and moves
                        // the item to the end. The match uses item equality, whereas updates match
                        // by AccountID.
                        if (AccountList.Contains(item))
                        {
                            AccountList.Remove(item);
                        }
                        AccountList.Add(item);
                    }
                }
            }

            if (iSettings.RemoveItem != null)
            {
                foreach (var item in iSettings.RemoveItem)
                {
                    if (item.Platform == RoutedProtocol.PlatformType.QH360)
                    {
                        // An item that is not in the list is ignored, because Remove just returns
                        // false.
                        AccountList.Remove(item);
                    }
                }
            }
            if (iSettings.UpdateItems != null)
            {
                foreach (var item in iSettings.UpdateItems)
                {
                    if (item.Platform == RoutedProtocol.PlatformType.QH360)
                    {
                        // An update for an account that was never added is simply added to the
                        // list.
                        var settingItem = AccountList.Where(i => i.AccountID == item.AccountID).FirstOrDefault();
                        if (settingItem != null)
                        {
                            // Matching by AccountID lets a new object for the same account replace
                            // the old one, even when the two are not equal as objects.
                            AccountList.Remove(settingItem);
                        }
                        AccountList.Add(item);
                    }
                }
            }
        }

        #region 私有方法

        void WorkFun(object[] tag)
        {
            List<string> list = new List<string>();
           
                for (MyLinkedListNode<IndexNode> cur = BReportFile.BindingDataIndex.ListDynamic.GetFirst(); cur != null; cur = cur.Next)
                {
                    list.Add(cur.Data.Index);
                }
              
            {
                // Reads only the name, path and type columns, with no filters, and walks each row
                // in the callback.
                BReportFile.GetDataReader(currentKey, null, null, null,
                    null, reader =>
                    {
                        while (reader.Read())
                        {
                            // Each row has its own try, so a bad row or a file that cannot be
                            // deleted does not stop the rest. Such failures are dropped without
                            // notice.
                            try
                            {
                                var fileName = reader[EReportFile.ReportName.ToString()].ToString();
                                var filePath = reader[EReportFile.FilePath.ToString()].ToString();
                                string extendName = "";
                                var kind = (QH360Enum.ReportType)reader[EReportFile.ReportType.ToString()].ToLong();
                                // For example, a Keyword row named "k1" with FilePath "reports"
                                // gives the path reports\k1.csv. A type not listed below leaves
                                // the extension empty, so the bare name is used.
                                switch (kind)
                                {
                                    case QH360Enum.ReportType.AdUnit:
                                    case QH360Enum.ReportType.Creative:
                                    case QH360Enum.ReportType.Keyword:
                                    case QH360Enum.ReportType.NPW:
                                    case QH360Enum.ReportType.Plan:
                                        extendName = ".csv";
                                        break;
                                    case QH360Enum.ReportType.Creative_Attribute:
                                    case QH360Enum.ReportType.Hour:
                                    case QH360Enum.ReportType.Region:
                                    case QH360Enum.ReportType.Visitlink:
                                    case QH360Enum.ReportType.Visitpage:
                                        extendName = ".xlsx";
                                        break;
                                }
                                var path = Path.Combine(filePath, fileName + extendName);
                                // Files that do not exist are skipped. Only files found at the
                                // built path are deleted.
                                if (File.Exists(path))
                                {
                                    File.Delete(path);
                                }
                            }
                            catch (Exception)
                            {

                            }

                        }
                    }, EReportFile.ReportName, EReportFile.FilePath, EReportFile.ReportType);

                  // Runs after the reader has gone through all rows, so the files are handled
                  // before the rows for this key are deleted with a null filter.
                  BReportFile.Delete(currentKey, null);
            }
        }

        /// <summary>
        /// Empty completion callback. The follow-up reload is done by the click handler after the
        /// dialog.
        /// </summary>
        void CompleteFun(ProgressArgs args)
        {
        }
        #endregion

    }
}
