/*
 * Handles part of the keyword bidding page: a right-side drawer that lists download history, a
 * batch command that switches the selected keywords to manual bidding, clearing of cached report
 * dates and their per-period report databases, folder deletion after a confirmation dialog, and
 * the queue of startup work run when the page first loads. Batch work runs through a TaskCommand
 * whose callback gets the arguments passed to Excute, while an EditorProgressBar dialog is shown
 * until the command completes. The code shares the selected-keyword dictionary
 * BBidKeyword.SelectIndexDic, the account database key CurrentDbKey and the isLoaded and
 * isFolderTaskQueued flags. On load, LoadSearchHistoryTask runs RunUserRightsTask, waits for it to
 * finish, and then fills the account search box from AppGlobal.ListFolderAccount.
 */
using BidFolderTasks;
using Jw.Common;
using Jw.Control;
using Jwsem.AdSDK;
using Jwsem.MainSDK.V2;
using Pro.Bidding;
using Pro.Bidding.Common;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.BidShenma;
using Pro.BidShenma.AccountManager.Report.Model;
using Pro.BidShenma.AccountManager.Report;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.Controls.Download;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using FIFOTaskItem = Pro.BidQH360.Common.FIFOTaskItem;
using Pro.Bidding.Enum;
using Pro.BidShenma.Client.Controls.ProgressBar;
using BidKeywordService = BidFolderTasks;

namespace Pro.BidShenma.Client.BidKeyword
{
    /// <summary>
    /// 自定义控件
    /// </summary>
    public partial class BidKeywordSet : UserControl
    {
        #region 文件夹右键菜单点击事件
        /// <summary>
        /// Builds a new drawer on every call: title bar above, HistoryTaskWorker in a star-sized
        /// row below, docked right in cover mode over a mask that can close it. Any exception is
        /// logged and the drawer is not shown.
        /// </summary>
        private void BuildDrawer()
        {
            try
            {
                // Clears the host first, so the previous drawer and its content are dropped before
                // the new one is built.
                ContentControl_JwDrawer.Content = null;

                JwDrawer jwdrawer = new JwDrawer();
                jwdrawer.Dock = Dock.Right;
                jwdrawer.MaskCanClose = true;
                jwdrawer.ShowMask = true;
                jwdrawer.ShowMode = JwDrawerShowMode.ShowInCoverMode;
                // OnDrawerClosed empties the drawer and the host, so a later BuildDrawer starts
                // from an empty ContentControl.
                jwdrawer.Closed += OnDrawerClosed;

                // The 40-unit top margin keeps the drawer below the page header; in the
                // EditorCityTool start type the border starts at the very top.
                int topheight = 40;
                if (AppGlobal.EProductStartType == EProductStartType.EditorCityTool)
                {
                    topheight = 0;
                }

                Border border = new Border()
                {
                    BorderBrush = Brushes.Gray,
                    BorderThickness = new Thickness(1),
                    CornerRadius = new CornerRadius(3),
                    Margin = new Thickness(0, topheight, 0, 0),
                    Background = Brushes.White,
                };

                Grid grid = new Grid()
                {
                    Background = Brushes.Transparent,
                };
                grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });

                Border border_Title = new Border()
                {
                    Height = 40, 
                    Background = this.FindResource("MainButtonBackground") as Brush,
                    CornerRadius = new CornerRadius(3, 3, 0, 0),
                };

                Grid grid_Title = new Grid();
                border_Title.Child = grid_Title;
                grid_Title.ColumnDefinitions.Add(new ColumnDefinition());
                // Column 0 takes the remaining width for the title and column 1 sizes to the 40x40
                // close button.
                grid_Title.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });

                TextBlock textblock_Title = new TextBlock()
                {
                    Padding = new Thickness(0),
                    HorizontalAlignment = HorizontalAlignment.Left,
                    VerticalAlignment = VerticalAlignment.Center,
                    FontSize = 14,
                    Foreground = Brushes.Black,
                    Text = "下载历史任务",
                    TextTrimming = TextTrimming.CharacterEllipsis,
                    TextWrapping = TextWrapping.NoWrap,
                    Margin = new Thickness(20, 0, 0, 0),
                };

                Button m_DrawerClose = new Button();
                m_DrawerClose.ToolTip = "关闭";
                // IsCancel lets the Escape key trigger this button, as in standard WPF dialogs,
                // and closing works by clearing IsOpen.
                m_DrawerClose.IsCancel = true;
                m_DrawerClose.IsTabStop = false;
                m_DrawerClose.Width = 40;
                m_DrawerClose.Height = 40;
                m_DrawerClose.Style = this.FindResource("MyStyle_Button_DrawerClose") as Style;
                m_DrawerClose.Click += (a, b) =>
                {
                    if (jwdrawer != null) jwdrawer.IsOpen = false;
                };

                grid_Title.Children.Add(textblock_Title);
                grid_Title.Children.Add(m_DrawerClose);

                Grid.SetColumn(textblock_Title, 0);
                Grid.SetColumn(m_DrawerClose, 1);

                grid.Children.Add(border_Title);
                Grid.SetRow(border_Title, 0);

                Border border_Detail = new Border()
                {
                    Padding = new Thickness(20),
                    CornerRadius = new CornerRadius(0, 0, 3, 3)
                };

                Grid grid_Detail = new Grid();
                border_Detail.Child = grid_Detail;

                grid_Detail.Children.Add(new HistoryTaskWorker());

                grid.Children.Add(border_Detail);
                Grid.SetRow(border_Detail, 1);

                border.Child = grid;

                jwdrawer.Content = border;

                // Content is attached before IsOpen is set, so the drawer opens with its full
                // layout.
                ContentControl_JwDrawer.Content = jwdrawer;
                jwdrawer.IsOpen = true;
                ContentControl_JwDrawer.Background = Brushes.Transparent;
            }
            catch (Exception m_Exception)
            {
                BidShenmaClientLog.Client.Print.Error("关于我们提示出现异常了。", m_Exception);
            }
        }

        private void OnDrawerClosed(object sender, RoutedEventArgs e)
        {
            // The sender is the drawer whose Closed event this handler was attached to in
            // BuildDrawer.
            JwDrawer m = sender as JwDrawer;
            m.Content = null;

            ContentControl_JwDrawer.Content = null;
        }

        //文件夹右键菜单点击事件
        private void FolderLevelMenu_Click(object sender, RoutedEventArgs e)
        {
            // With no selected keywords no command is created and no progress dialog opens.
            if (BBidKeyword.SelectIndexDic.Count <= 0) return;

            MenuItem meun = sender as MenuItem;
            if (meun == null) return;
            // The menu item Tag picks the side: 1 is PC, 2 is mobile, and any other value,
            // including a missing or unparsable Tag that converts to 0, means both.
            int type = MyConvert.ToInt(meun.Tag, 0);

            string handmove = type == 1 ? "PC" : type == 2 ? "移动" : "全部";

            TaskCommand cmd = CmdManager.CreateTaskCommand(MyTools.NewGuid(),
                 "批量设置手动降价-" + handmove + "端 操作批量跳转到设置手动降价弹窗",
                "批量设置手动降价-" + handmove + "端 操作批量跳转到设置手动降价弹窗",
                UpdateSelectedKeywordRules, true, true);

            if (cmd == null) return;
            EditorProgressBar waitbar = new Controls.ProgressBar.EditorProgressBar(cmd, 1800, null);
            // The int passed here reaches UpdateSelectedKeywordRules as Params[0]; ShowDialog then
            // blocks the UI until the dialog closes.
            cmd.Excute(type);
            waitbar.ShowDialog();
        }

        /// <summary>
        /// Task callback that writes one rules object to every selected keyword, chunk by chunk,
        /// and reports progress after each chunk.
        /// </summary>
        private void UpdateSelectedKeywordRules(TaskCommand cmd, params object[] Params)
        {
            try
            {
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null,"User Cancel");
                    return;
                }

                // Boxed int from Excute in FolderLevelMenu_Click; the same 1, 2 or other values
                // select PC, mobile or both positions.
                int type = (int)Params[0];

                // Only the fields set below are prepared; the whole object goes to
                // BBidKeywordRulesBase.Update for each chunk of keyword IDs.
                MBidKeywordRules paramRules = new MBidKeywordRules();
                if (type == 1)
                {
                    paramRules.CurrentPostion = Pro.Bidding.Enum.BidEnum.EPostionType.HandRun;
                }
                else if (type == 2)
                {
                    paramRules.CurrentMobilePostion = Pro.Bidding.Enum.BidEnum.EPostionType.HandRun;
                }
                else
                {
                    paramRules.CurrentPostion = Pro.Bidding.Enum.BidEnum.EPostionType.HandRun;
                    paramRules.CurrentMobilePostion = Pro.Bidding.Enum.BidEnum.EPostionType.HandRun;
                }

                //清理客户地址
                paramRules.PreAdUrl = string.Empty;
                // Alongside the position change, the seven ad URL fields are set to empty strings
                // on the rules object.
                paramRules.LastAdUrl = string.Empty;
                paramRules.FirstAdUrl = string.Empty;
                paramRules.SecAdUrl = string.Empty;
                paramRules.ThdAdUrl = string.Empty;
                paramRules.FourAdUrl = string.Empty;
                paramRules.FifAdUrl = string.Empty;

                int TotalCount = 0;

                List<long> ids = new List<long>();
                // Keyword IDs are the dictionary keys; they are sent in chunks of 5000 per Update
                // call, matched with a ContainList condition on KeywordID.
                foreach (var item in BBidKeyword.SelectIndexDic)
                {
                    ids.Add(item.Key);
                    // Example: 12000 selected IDs give updates of 5000 and 5000 inside the loop,
                    // reporting 5000/12000 and 10000/12000, and the last 2000 go through the
                    // branch after the loop, reporting 12000/12000.
                    if (ids.Count >= 5000)
                    {
                        BBidKeywordRulesBase.Update(CurrentDbKey, paramRules, new List<SqlWhere>()
                    {
                    new SqlWhere()
                    {
                        ColumnName = Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword.KeywordID.ToString(),
                        Search = SearchSign.ContainList,
                        Value = ids.ToArray(),
                    }
                     });


                        TotalCount += ids.Count;

                        // Clearing after each chunk keeps each IN list at most 5000 IDs and lets
                        // the list be reused for the next chunk.
                        ids.Clear();
                        cmd.Report(TotalCount, BBidKeyword.SelectIndexDic.Count, string.Format("正在设置第{0}/{1}个关键词为手动降价。", TotalCount, BBidKeyword.SelectIndexDic.Count), null);
                    }
                }


                // Writes the remainder that did not fill a whole chunk; when the selection is an
                // exact multiple of 5000, the list is empty here and this is skipped.
                if (ids.Count > 0)
                {
                    //设置手动模式
                    BBidKeywordRulesBase.Update(CurrentDbKey, paramRules, new List<SqlWhere>()
                    {
                    new SqlWhere()
                    {
                        ColumnName = Pro.BidShenma.Model.BidData.ColumnName.EBidKeyword.KeywordID.ToString(),
                        Search = SearchSign.ContainList,
                        Value = ids.ToArray(),
                    }
                     });

                    TotalCount += ids.Count;

                    ids.Clear();
                    cmd.Report(TotalCount, BBidKeyword.SelectIndexDic.Count, string.Format("正在设置第{0}/{1}个关键词为手动降价。", TotalCount, BBidKeyword.SelectIndexDic.Count), null);
                }

                // Runs after all chunks are written, so the display is refreshed with the new
                // rules.
                BidKeywordHelper.ToDisplayCenter(CurrentDbKey);
            }
            catch (Exception m_Exception)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("批量操作批量跳转到设置手动降价弹窗出现异常了。", m_Exception);
            }
            finally
            {
                // Reached whether the updates succeed or throw, so the command always finishes and
                // the waiting dialog can end.
                cmd.Complate(true, null, MyConvert.Status.Complate);
            }
        }
        #endregion

        #region 配置中心历史数据搜索缓存

        //关键词最后下载日期点击事件
        private void OnClearReportDatesClick(object sender, RoutedEventArgs e)
        {
            try
            {
                //清空数据库。
                List<MKeywordDayReportDownloadedDate> m_DownloadedDateList = BKeywordDayReportDownloadedDateBase.GetList(CurrentDbKey, null, new List<SqlSort> { new SqlSort() { Order = Order.Desc, ColumnName = Pro.BidShenma.Model.BidData.ColumnName.EKeywordDayReportDownloadedDate.ReportDate.ToString() } });
                // The dates are read before the delete because the newest and oldest dates are
                // still needed to find which report databases to drop; a null condition deletes
                // every row.
                BKeywordDayReportDownloadedDateBase.Delete(CurrentDbKey, null);

                if (m_DownloadedDateList != null && m_DownloadedDateList.Count > 0)
                {
                    // The list is sorted newest first, so element 0 is the latest report date and
                    // the last element is the earliest; a single date gives a slot whose two ends
                    // are equal.
                    TimeSlot m_FindTimeSlot = new TimeSlot(m_DownloadedDateList[0].ReportDate, m_DownloadedDateList[m_DownloadedDateList.Count - 1].ReportDate);
                    Dictionary<string, TimeSlot> m_ReportDbIndexs = m_FindTimeSlot.GetReportDbIndexs();
                    foreach (var pair in m_ReportDbIndexs)
                    {
                        DBKey m_DBKey_Temp = new DBKey();
                        m_DBKey_Temp.Type = DBType.ReportDB;
                        // Each report database key is the account key with the period suffix from
                        // GetReportDbIndexs appended, so only this account's report databases are
                        // dropped.
                        m_DBKey_Temp.Key = CurrentDbKey.Key + pair.Key;
                        ManagerConnection.DeletaDataBase(m_DBKey_Temp);
                    }
                }
            }
            catch (Exception m_Exception)
            {
                BidShenmaLog.BidShenma.Print.Error("清除报表本地缓存出现异常。", m_Exception);
            }

            // Outside the try, so the date display refreshes even when clearing failed part way.
            OnReportDateChanged(null, null);
        }


        //删除当前百度账户缓存。
        private void OnDeleteAllFoldersClick(object sender, RoutedEventArgs e)
        {
            ObservableCollection<BidFolderItemEx> FolderItems = ListView_BiddingFolder.ItemsSource as ObservableCollection<BidFolderItemEx>;

            List<string> folderIds = new List<string>();

            // Every folder except the "全部推广计划" entry is counted, checked or not; the count is only
            // shown in the confirmation dialog.
            foreach (var item in FolderItems)
            {
                if (item.Header != "全部推广计划") folderIds.Add((string)item.QuickSearch.Value);
            }

            DeleteFolderTip dTip = new DeleteFolderTip(folderIds.Count);
            dTip.Owner = SetMainManager.MainForm;

            var result = dTip.ShowDialog();
            if (result == true)
            {
                // The deletion runs on a thread-pool thread so the UI thread is not blocked while
                // the cache is cleared.
                ThreadPool.QueueUserWorkItem(param =>
                {
                    DeleteAllCache();
                });
            }
        }

        //删除当前百度账户推广计划缓存
        private void JWDrawer_DeleteBaiduCache_Click2(object sender, RoutedEventArgs e)
        {
            List<string> folderIds = new List<string>();

            ObservableCollection<BidFolderItemEx> FolderItems = ListView_BiddingFolder.ItemsSource as ObservableCollection<BidFolderItemEx>;
            foreach (var item in FolderItems)
            {
                // Unlike the delete-all handler, only checked folders other than "全部推广计划" are
                // collected; the folder ID is the QuickSearch value of each item.
                if (item.Header != "全部推广计划" && item.IsCheck == true) folderIds.Add((string)item.QuickSearch.Value);
            }


            DeleteFolderTip dTip = new DeleteFolderTip(folderIds.Count);
            dTip.Owner = SetMainManager.MainForm;
            var result = dTip.ShowDialog();
            if (result == true)
            {
                // Both options can be ticked: online folders are deleted first, then the local
                // copies; with neither ticked nothing is deleted.
                if (dTip.OnLineChecked == true) BidKeywordService.BidFolderActions.DeleteOnlineFolders(CurrentDbKey, folderIds);
                if (dTip.LocalChecked == true) BidKeywordService.BidFolderActions.DeleteFolders(CurrentDbKey, folderIds);
            }
        }

        #endregion

        #region 常规工具方法函数
        void OnFlagChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Each property change flips the flag, so a task is queued only on every other change,
            // when the flag turns true.
            isFolderTaskQueued = !isFolderTaskQueued;

            if (isFolderTaskQueued)
            {
                FIFOTaskItem task = new FIFOTaskItem(this.refresh_fun, null);
                TaskQueue.AddTask(task);
            }
        }

        void refresh_fun(object[] args)
        {

        }
        #endregion

        #region 框架窗体加载成功事件
        //框架窗体加载成功事件
        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            // WPF can raise Loaded again when the control re-enters the visual tree; the flag
            // keeps the layout changes and startup tasks to the first time.
            if (isLoaded) return;

            isLoaded = true;

            if (AppGlobal.IsEditorBid || AppGlobal.EProductStartType == EProductStartType.EditorCityTool)
            {
                aImage_Logo.Visibility = Visibility.Collapsed;
                // The logo ends up Hidden with zero height, so it neither shows nor takes vertical
                // space.
                aImage_Logo.Visibility = Visibility.Hidden;
                aImage_Logo.Height = 0;
                Border_LeftBackground.Visibility = Visibility.Collapsed;
                Border_LeftTop.Visibility = Visibility.Collapsed;

                if (AppGlobal.EProductStartType == EProductStartType.EditorCityTool)
                {
                    // The account row moves up to 20 in the EditorCityTool start type and to 36
                    // for editor bidding, once the logo and top-left border are collapsed.
                    accountRow.Margin = new Thickness(0, 20, 0, 0);

                    BidRightAd_Image.Margin = new Thickness(0, -10, 0, 5);
                }
                else accountRow.Margin = new Thickness(0, 36, 0, 0);

                if (AppGlobal.IsEditorBid) SetMainManager.CloseAccountRow();
            }

            //加载顶部功具条
            FIFOTaskItem task = new FIFOTaskItem(this.LoadSearchHistoryTask, null);
            TaskQueue.AddTask(task);

            FIFOTaskItem task2 = new FIFOTaskItem(this.LoadAccountListTask, null);
            TaskQueue.AddTask(task2);

            FIFOTaskItem task3 = new FIFOTaskItem(this.RefreshPermissionsAndDisplay, null);
            TaskQueue.AddTask(task3);

            FIFOTaskItem task4 = new FIFOTaskItem(this.RestoreRunningTasks, null);
            TaskQueue.AddTask(task4);

            FIFOTaskItem task5 = new FIFOTaskItem(this.CleanupOnStartup, null);
            TaskQueue.AddTask(task5);
        }

        //关于我们
        static void PreloadAppInfo(object o)
        {
            try
            {
                //公司信息
                AppGlobal.SoftAboutUs = APIServiceV2.SoftAboutUs();

                //微信咨询
                APIServiceV2.GetWeixinCodeURL(Jwsem.MainSDK.V2.MyEnums.EFunCode.CompanyToUser);

                //微信社群
                APIServiceV2.GetWeixinCodeURL(Jwsem.MainSDK.V2.MyEnums.EFunCode.WeixinSQ);
            }
            catch (Exception m_Exception)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("获取服务器资源时出现异常了。", m_Exception);
            }
        }

        //加载顶部功具条
        void LoadSearchHistoryTask(object[] Params)
        {
            try
            {
                // RunUserRightsTask does the work; its progress is shown by the dialog created
                // next.
                TaskCommand cmd = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "加载顶部功具条", "加载顶部功具条", this.RunUserRightsTask, false, true);

                if (cmd == null) return;

                EditorProgressBar waitbar = new Controls.ProgressBar.EditorProgressBar(cmd, 1800, null);

                cmd.Excute(null);

                // ShowDialog blocks until the dialog closes, and the polling loop below then waits
                // in 100 ms steps until the command reports completion.
                waitbar.ShowDialog();

                while (!cmd.IsComplate)
                { System.Threading.Thread.Sleep(100); }

                // The account list is assigned on the UI thread; the first account is selected
                // only when the list has at least one entry.
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    m_AccountsSearchBytxtMainText.QSCMyItems = AppGlobal.ListFolderAccount;
                    if (AppGlobal.ListFolderAccount != null && AppGlobal.ListFolderAccount.Count > 0) this.m_AccountsSearchBytxtMainText.SelectedIndex = 0;
                }, "", 0);

                // Runs only after the account list has been loaded and bound.
                LoadAccountHistorySearch();
                LoadFolderHistorySearch();

            }
            catch (Exception m_Exception)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("刷新用户余额及百度用户列表出现异常了。", m_Exception);
            }
        }

        //刷新账户及用户余额
        void RunUserRightsTask(TaskCommand cmd, params object[] Params)
        {
            try
            {
                if (cmd.IsCancel)
                {
                    cmd.Complate(null, null,"User Cancel");
                    return;
                }

                // In the EditorCityTool start type, old user data is migrated before the user's
                // bidding rights and account list are loaded.
                if (AppGlobal.EProductStartType == EProductStartType.EditorCityTool)
                {
                    cmd.Report( 0,0,"获取本地注册文件的目录作为数据连接串。", null);

                    MigrateUserData();
                }

                cmd.Report(0, 0, "获取并缓存用户竞价模式。", null);
                //获取并缓存用户竞价模式
                if (!AppGlobal.UpdateUserRight())
                {
                    BidShenmaClientLog.BidKeyword.Print.Error("缓存竞价模式失败");
                }

                cmd.Report(0, 0, "正在布局竞价账户顶层竞价文件夹", null);

                //布局账户在最顶层
                if (!AppGlobal.FreshAccountList())
                {
                    BidShenmaClientLog.Client.Print.Error("布局账户在最顶层失败!"); return;
                }
            }
            catch (Exception m_Exception)
            {
                BidShenmaClientLog.Client.Print.Error("获取用户账户信息出现异常了。", m_Exception);
            }
            finally
            {
                // Completing here on every path ends the polling loop in LoadSearchHistoryTask;
                // without it that loop would not end.
                cmd.Complate(true, null, MyConvert.Status.Complate);
            }
        }

        //迁移旧版用户数据
        void MigrateUserData()
        {
            try
            {
                //未登录时直接返回
                if (DBKey.UserNameIndex <= 0) return;

                string UserDataRoodPath = System.IO.Path.Combine(ManagerFile.CurrentUserDataPath, Pro.BidShenma.AccountSqlite.AccountSqliteShare.ProductName);
                // An existing product folder under the current user data path counts as already
                // migrated, so a second run copies nothing.
                if (Directory.Exists(UserDataRoodPath)) return; //本地如果已经存在，直接返回

                string RegistFileName= ProductRegistHelper.getRegistFileName(Jwsem.MainSDK.V2.MyEnums.ProductKeyIDs.ProductSQCName, "");
                if (string.IsNullOrEmpty(RegistFileName) || !File.Exists(RegistFileName)) return;

                FileInfo fileInfo = new FileInfo(RegistFileName);
                if (!fileInfo.Exists) return; //如果本地注册文件已经不存在

                //我们获取源数据目录
                string OldCurrentPath = Path.Combine(fileInfo.Directory.FullName, "DataBackUp", DBKey.UserNameIndex.ToString(), EFileProductType.PCBidManager.ToString());

                if (!Directory.Exists(OldCurrentPath)) return; //如果源数据目录不存在

 
                
                string oldPedFile = Path.Combine(OldCurrentPath, Pro.BidShenma.AccountSqlite.AccountSqliteShare.ProductName);
                if(!Directory.Exists(oldPedFile))return ;

                // Copies the old product folder into the current user data path; the final false
                // argument is passed through to CopyFiles as given.
                Pro.Bidding.ManagerFile.CopyFiles(oldPedFile,Pro.Bidding.ManagerFile.CurrentUserDataPath, false) ;

                // Despite the variable names, destfileName is the licence file in the old backup
                // folder and is the copy source, while sourcefileName is the target under the
                // current user data path.
                string destfileName=Path.Combine( OldCurrentPath,  Pro.BidShenma.AccountSqlite.AccountSqliteShare.LicenceFile);
                string sourcefileName=Path.Combine( Pro.Bidding.ManagerFile.CurrentUserDataPath, Pro.BidShenma.AccountSqlite.AccountSqliteShare.LicenceFile);

                // The licence file is copied only when it exists in the backup, overwriting any
                // licence already in the current path.
                if(File.Exists(destfileName)) File.Copy(destfileName, sourcefileName, true);
 
            }
            catch (Exception m_Exception)
            {
                // Migration errors are logged and swallowed, so RunUserRightsTask goes on to load
                // rights and accounts.
                BidShenmaClientLog.Client.Print.Error("迁移城市数据出现异常", m_Exception);
            }
        }
        #endregion


    }
   
}
