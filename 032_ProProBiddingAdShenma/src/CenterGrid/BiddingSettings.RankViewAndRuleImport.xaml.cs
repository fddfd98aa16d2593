/*
 * Code-behind handlers on the BiddingSettings control for three toolbar actions: viewing keyword
 * rankings, exporting bidding rules to a CSV file, and importing bidding rules. Ranking and export
 * both start from MyListView.SelectedIndexs and stop with a prompt when nothing is selected.
 * Import opens a modal ImportWindow and refreshes the list once that window raises
 * ProgressCompleted. The static tokens and lock objects declared here are shared by every instance
 * of the control.
 */
using Jwsem.Tracking;
using Pro.Analytics;
using Pro.Bll.ImportExport.Bidding;
using Pro.Common;
using MelriRio;
using Pro.Exceptions;
using Pro.Log;
using Pro.Model.Bidding;
using Pro.ProBiddingAd.Shenma.Control;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;

namespace Pro.ProBiddingAd.Shenma.CenterGrid
{
    /// <summary>
    /// BiddingSettings.xaml 的交互逻辑
    /// </summary>
    public partial class BiddingSettings : UserControlTemplate
    {
        /// <summary>
        /// Static, so one token is generated per process and shared by every BiddingSettings
        /// instance.
        /// </summary>
        private static string _loadDataToken = MyTools.NewGuid();
        /// <summary>
        /// These lock objects are string literals, so identical literals elsewhere resolve to the
        /// same interned instance and therefore the same lock.
        /// </summary>
        private static object _loadDataView_lock = "_loaddataview_lock_biddingsettings_shenma";
        private static object _loadDataViewTask_lock = "_loaddataviewtask_lock_biddingsettings_shenma";
        private static readonly object _recorddisplaylock = "shenma_Recorddisplaylock";
        private static object objblock = new object();

        /// <summary>
        /// Groups the search terms, exact-match flag, tree selections and plan groups with the
        /// LoadDataToken that was current when they were captured.
        /// </summary>
        private class MDataView
        {
            public bool IsExact { get; set; }

            public List<string> SearchValue { get; set; }

            public MyTreeViewItem Tree { get; set; }

            public MyTreeViewItem Search { get; set; }

            public string LoadDataToken { get; set; }

            public Dictionary<string, List<string>> PlanGroups { get; set; }

            public List<MyTreeViewItem> TreeItems { get; set; }
        }

        #region 查看排名

        /// <summary>
        /// 查看PC排名、查看移动排名、查看全部排名
        /// </summary>
        /// <param name="device"></param>
        private void CommonViewRank(byte device)
        {
            // Each entry is a selected keyword uuid.
            List<string> list = MyListView.SelectedIndexs;
            if (list.Count <= 0)
            {
                MessageDialog.Show("请先选择需要查看排名的关键词！", "提示");
                return;
            }
            List<string> keywordUuids = new List<string>();
            // Keywords whose uuid is a key in dicRuningBid are skipped. For example, if three are
            // selected and two are in dicRuningBid, only one uuid reaches ShowCheckRanking.
            foreach (string s in list)
            {
                if (!dicRuningBid.ContainsKey(s))
                {
                    keywordUuids.Add(s);
                }
            }
            if (keywordUuids.Count <= 0)
            {
                MessageDialog.Show("正在调价的关键词不能查看排名！", "提示");
                return;
            }
            // The device code picks the second argument to ShowCheckRanking: 0 passes false, 1
            // passes true and 2 passes null. Any other value does nothing after validation.
            switch (device)
            {
                case 0:
                    TrackingManager.Click2(TrackingModuleCode.BiddingManagerPC, 10, "查看PC排名", default(EDepth), "");
                    ShowCheckRanking(keywordUuids, false);
                    break;

                case 1:
                    TrackingManager.Click2(TrackingModuleCode.BiddingManagerPC, 11, "查看移动排名", default(EDepth), "");
                    ShowCheckRanking(keywordUuids, true);
                    break;

                case 2:
                    TrackingManager.Click2(TrackingModuleCode.BiddingManagerPC, 12, "查看全部排名", default(EDepth), "");
                    ShowCheckRanking(keywordUuids, null);
                    break;
            }
        }

        private void But_RankingPC_Click(object sender, RoutedEventArgs e)
        {
            CommonViewRank(0);
        }

        private void But_RankingMB_Click(object sender, RoutedEventArgs e)
        {
            CommonViewRank(1);
        }

        private void But_RankingAll_Click(object sender, RoutedEventArgs e)
        {
            CommonViewRank(2);
        }

        #endregion

        #region 导出调价规则

        private void m_ExportRule_Click(object sender, RoutedEventArgs e)
        {
            // Starts as Error, so a cancelled dialog or a thrown export never reaches the
            // open-file prompt.
            EImoprtExportState state = EImoprtExportState.Error;

            List<string> list = MyListView.SelectedIndexs;
            if (list.Count <= 0)
            {
                MessageDialog.Show("请选择需要导出的调价关键词！", "提示");
                return;
            }
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            dialog.AddExtension = true;
            dialog.RestoreDirectory = true;
            dialog.Title = "请选择文件";
            dialog.Filter = "所有文件(*.csv)|*.csv";
            // The timestamp (for example 20240101093005) keeps successive exports from reusing the
            // same default name.
            dialog.FileName = "神马调价规则" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".CSV";
            System.Windows.Forms.DialogResult result = dialog.ShowDialog();
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            string path = dialog.FileName;

            try
            {
                // All selected uuids are exported, including any found in dicRuningBid.
                state = BidExportFillShenma.Export(list, path);
            }
            catch (BidException bidEx)
            {
                MyLog.BiddingShenma.Print.Error("导出调价规则失败！", bidEx);
                MessageDialog.Show(bidEx.Message, "提示");
            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("导出调价规则失败！", ex);
                MessageDialog.Show("导出调价记录失败！", "提示");
            }
            if (state == EImoprtExportState.Successfull)
            {
                if (MessageDialog.Show("数据导出成功！是否直接打开查看", "提示", MessageBoxButton.YesNo) ==
                    MessageBoxResult.Yes)
                {
                    // UseShellExecute hands the CSV path to the shell so it opens in the
                    // associated program.
                    Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
                }
            }
        }

        #endregion

        #region 导入调价规则

        private void m_ImportRule_Click(object sender, RoutedEventArgs e)
        {
            // The account dictionary is passed in, and setting Owner keeps the modal window
            // centred over and tied to the main window.
            ImportWindow myImportWindow = new ImportWindow(accountDictionary) { Owner = Application.Current.MainWindow };
            // Subscribe before ShowDialog, because ShowDialog blocks until the import window
            // closes.
            myImportWindow.ProgressCompleted += myImportWindow_ProgressCompleted;
            myImportWindow.ShowDialog();
        }

        /// <summary>
        /// ImportWindow 调价规则完成后加载调价列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void myImportWindow_ProgressCompleted(object sender, EventArgs e)
        {
            // The list view and bidding uuids are reloaded after every completed import, whatever
            // the sender is.
            loadDataView(true);
            loadBiddinguuidData();
            // The sender is read as a folder dictionary. If it is null, empty or of another type,
            // the folder tree is left unchanged and only the list refresh above applies.
            var helper = sender as Dictionary<string, MFolder>;
            if (helper == null || helper.Count <= 0)
            {
                return;
            }
            reloadfolder();
        }

        #endregion 导入调价规则
    }
}
