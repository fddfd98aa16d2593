/*
 * Handles the keyword page's batch rule reset, clearing of downloaded report dates, folder
 * deletion, and startup loading for one account database. DbKey names the current account and is
 * shared by every handler, and isPageLoaded marks whether first load has run. On Loaded, five jobs
 * go onto taskQueueManager in a fixed order: the account and rights refresh behind a progress
 * dialog, then the keyword data load, then permission refresh, bid task setup and startup cleanup.
 * Long jobs run as TaskCommand callbacks that report progress and call Complate in a finally
 * block, so the progress window is told the job ended even when it throws.
 */
using CsvReader;
using FontAwesome.WPF;
using Jwsem.AdSDK;
using Jwsem.MainSDK.V2;
using EFunCode = Jwsem.MainSDK.V2.MyEnums.EFunCode;
using RecordUsing = Jwsem.MainSDK.V2.MyModels.User.RecordUsing;
using Microsoft.Win32;
using Pro.Bidding;
using Pro.Bidding.BidEnum;
using Pro.Bidding.Common;
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;
using Pro.Bidding.SQLite;
using Pro.BidSqlite;
using Pro.Bll.ProConfig.BidQH360;
using Pro.BidQH360;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.Controls.ProgressBar;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.UpdateDB;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Forms;
using Pro.Common;
using Pro.BidQH360.AccountManager;
using Pro.BidQH360.AccountManager.Report;
using Pro.BidQH360.AccountManager.Report.Model;
using Pro.BidQH360.Client.Controls;
using Path = System.IO.Path;
using BidKeyword.FolderActions;

namespace Pro.BidQH360.Client.BidKeyword
{
	/// <summary>
	/// 搜索架正文页
	/// </summary>
	public partial class BidKeywordSet : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
	{
		#region 方法
		
		/// <summary>
		/// Params[0] picks which rank fields go back to position0: 1 resets only the PC position, 2
		/// only the mobile position, and any other value resets both. The seven stored ad URLs are
		/// blanked in every case, and the changes are written for each keyword ID in
		/// BBidKeyword.SelectIndexDic.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
    	private void ResetKeywordRulesInBatches(Pro.Bidding.Common.TaskCommand command, params object[] Params)
    	{
    		try
    		{
			    // Returning here on cancel still runs the finally block below.
			    if (command.IsCancel)
				{
					command.Complate(null, null, ResourceStrings.StringTable.cGtGgej2Uo(39198));
					return;
				}
                int num = (int)Params[0];
                // This one object is the template applied to every batch; only the fields assigned
                // below are meant to change.
                MBidKeywordRules Item = new MBidKeywordRules();
                if (num == 1)
                {
                    Item.CurrentPostion = EPostionType.position0;
                }
                else if (num == 2)
                {
                    Item.CurrentMobilePostion = EPostionType.position0;
                }
                else
                {
                    Item.CurrentPostion = EPostionType.position0;
                    Item.CurrentMobilePostion = EPostionType.position0;
                }
                Item.PreAdUrl = string.Empty;
                Item.LastAdUrl = string.Empty;
				Item.FirstAdUrl = string.Empty;
				Item.SecAdUrl = string.Empty;
				Item.ThdAdUrl = string.Empty;
				Item.FourAdUrl = string.Empty;
				Item.FifAdUrl = string.Empty;
				
                // IDs are collected and flushed in batches of 5000. For example, 12000 selected
                // keywords give two full batches inside the loop, with progress 5000/12000 and
                // then 10000/12000. The remaining 2000 go out after the loop, reaching
                // 12000/12000.
                int count = 0;
                List<long> ids = new List<long>();
                foreach (KeyValuePair<long, int> one in BBidKeyword.SelectIndexDic)
                {
                    ids.Add(one.Key);
                    if (ids.Count < 5000)
                    {
                        continue;
                    }
                    BBidKeywordRulesBase.Update(
                        DbKey,
                        Item,
                        new System.Collections.Generic.List<Pro.BidSqlite.SqlWhere>
                        {
                            new Pro.BidSqlite.SqlWhere
                            {
                                // MemberOf matches every row whose KeyWordID is in the batch
                                // array, so one Update covers up to 5000 keywords.
                                ColumnName = EBidKeywordRules.KeyWordID.ToString(),
                                Search = Pro.BidSqlite.SearchSign.MemberOf,
                                Value = ids.ToArray()
                            }
                        });
                    count += ids.Count;
                    // ToArray already copied the IDs into the condition, so the list can be
                    // cleared and refilled for the next batch.
                    ids.Clear();
                    command.Report(count, BBidKeyword.SelectIndexDic.Count,
                        string.Format(ResourceStrings.StringTable.cGtGgej2Uo(44988), count, BBidKeyword.SelectIndexDic.Count));
                }
                // This tail flush sends the last partial batch. When the count is an exact
                // multiple of 5000, ids is empty here and nothing more is written.
                if (ids.Count > 0)
                {
                    BBidKeywordRulesBase.Update(
                        DbKey,
                        Item,
                        new System.Collections.Generic.List<Pro.BidSqlite.SqlWhere>
                        {
                            new Pro.BidSqlite.SqlWhere
                            {
                                ColumnName = EBidKeywordRules.KeyWordID.ToString(),
                                Search = Pro.BidSqlite.SearchSign.MemberOf,
                                Value = ids.ToArray()
                            }
                        });
                    count += ids.Count;
                    ids.Clear();
                    command.Report(count, BBidKeyword.SelectIndexDic.Count,
                        string.Format(ResourceStrings.StringTable.cGtGgej2Uo(44988), count, BBidKeyword.SelectIndexDic.Count));
                }

                // The display is redrawn once, after all batches are written, rather than once per
                // batch.
                BidKeywordHelper.ToDisplayCenter(DbKey);
            }
			catch (Exception exception)
			{
				// Errors are logged and not rethrown, and the finally block still reports
				// completion as true.
				BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.cGtGgej2Uo(45024), exception);
			}
			finally
			{
				command.Complate(true, null, ResourceStrings.StringTable.cGtGgej2Uo(14060));
			}
    	}
    	
    	/// <summary>
    	/// Reads every downloaded report date, sorted ascending, before the records are deleted.
    	/// The first and last entries then give the full date range, whose report databases are
    	/// dropped one by one.
    	/// </summary>
    	[MethodImpl(MethodImplOptions.NoInlining)]
    	private void ClearDownloadedReportDates(object sender, RoutedEventArgs e)
    	{
    		try
            {
                List<MKeywordDayReportDownloadedDate> items = BKeywordDayReportDownloadedDateBase.GetList(
                	DbKey,
                	null,
                	new List<SqlSort>
	             	{
	             		new SqlSort
	             		{
	             			ColumnName = Pro.BidQH360.Model.BidData.ColumnName.EKeywordDayReportDownloadedDate.ReportDate.ToString(),
	             			Order = Pro.BidSqlite.Order.Asc
	             		}
	             	});
				
				//先删除目标下载记录
				BKeywordDayReportDownloadedDateBase.Delete(DbKey,null);
								
                if (items!=null && items.Count > 0)
                {
					// Because the list is ascending, items[0] is the earliest date and the last
					// item is the latest, so the TimeSlot covers everything that was downloaded.
					TimeSlot ts=new TimeSlot(items[0].ReportDate, items[items.Count - 1].ReportDate);
					var indexs = ts.GetReportDbIndexs();
					foreach (var item in indexs)
					{
						// Each report database key is the account key followed by the index key as
						// plain text. For example, account "123" with index key "05" gives
						// "12305".
						DBKey key=new DBKey
						{
							Type = DBType.Report,
							Key = DbKey.Key +item.Key
						};
						
						ManagerConnection.DeletaDataBase(key);
					}
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error(ResourceStrings.StringTable.cGtGgej2Uo(45058), ex);
            }
			
            // This call sits outside the try, so the report range is refreshed even when the
            // deletion failed.
            OnReportRangeChanged(null, null);
		}
		
		/// <summary>
		/// Gathers the folder ID of every list entry except the one whose header equals the
		/// excluded resource text, whether checked or not. It then asks for confirmation with that
		/// count. On confirm, the IDs and the dialog go to a FolderDeleteContext whose wu method
		/// runs on a thread-pool thread, so the UI thread does not wait for the deletion.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ConfirmDeleteSelectedFolders(object sender, RoutedEventArgs e)
		{
			var folderIds=new List<string>();
            var items = ListView_BiddingFolder.ItemsSource as ObservableCollection<BidFolderItemEx>;
			foreach (var item in items)
			{
                if (item.Header != ResourceStrings.StringTable.cGtGgej2Uo(12948))
                {
					folderIds.Add((string)item.QuickSearch.Value);
				}
			}
			
            DeleteFolderTip dTip = new DeleteFolderTip(folderIds.Count);
            dTip.Owner = SetMainManager.MainForm;
            bool? b2 = dTip.ShowDialog();
            if (b2 == true)
            {	
				FolderDeleteContext stepTask=new FolderDeleteContext();
				stepTask.folderIds=folderIds;
				stepTask.dTip=dTip;
				
				System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(stepTask.wu));
            }
		}
		
		/// <summary>
		/// Unlike the handler above, only entries with IsCheck true are collected, and deletion
		/// runs on the calling thread. The online and local options are independent: online
		/// deletion runs first, then local, and either or both may run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DeleteCheckedFolders(object sender, RoutedEventArgs e)
		{
			List<string> folderIds = new List<string>();
            var items = ListView_BiddingFolder.ItemsSource as ObservableCollection<BidFolderItemEx>;
			foreach (var item in items)
			{
				if (item.Header != ResourceStrings.StringTable.cGtGgej2Uo(12948) && item.IsCheck==true)
				{
					folderIds.Add((string)item.QuickSearch.Value);
				}
			}
            DeleteFolderTip dTip = new DeleteFolderTip(folderIds.Count);
            dTip.Owner = SetMainManager.MainForm;
            bool? b2 = dTip.ShowDialog();
            if (b2 == true)
            {
                if (dTip.OnLineChecked == true)
                {
                    FolderCommands.DeleteOnlineFolders(DbKey,folderIds);
                }
                if (dTip.LocalChecked == true)
                {
                    FolderCommands.DeleteFolders(DbKey, folderIds);
                }

            }
		}
				
		/// <summary>
		/// toggleFlag flips on every notification, so a refresh is queued on every second change.
		/// The first change sets it true and queues a refresh; the next sets it false and queues
		/// nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDownloadSettingChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			toggleFlag=!toggleFlag;
			if(toggleFlag){
	            FIFOTaskItem task = new FIFOTaskItem(RefreshDownloadSetting, null);
                taskQueueManager.AddTask(task);
			}
		}
		
		/// <summary>
		/// Runs from the task queue. It reloads the editor download settings and applies them only
		/// after the page has loaded and an account key is set. The account also needs an entry in
		/// EditorDownloadSettings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshDownloadSetting(object[] args)
		{
			try
			{
				
	            BidKeywordHelper.GetEditorDownloadSetting();

	            if (isPageLoaded)
	            {
	                if (string.IsNullOrEmpty(DbKey.Key)) return;

	                if (BidKeywordHelper.EditorDownloadSettings.Count > 0 &&
	                    BidKeywordHelper.EditorDownloadSettings.ContainsKey(DbKey.Key.ToLong()))
	                {
	                    // The file path is the stored FilePath plus a fixed suffix, and the
	                    // download time as a string serves as the file name for
	                    // ProcessEditorSetting.
	                    var path = BidKeywordHelper.EditorDownloadSettings[DbKey.Key.ToLong()].FilePath + ResourceStrings.StringTable.cGtGgej2Uo(44482);
	                    var fileName = BidKeywordHelper.EditorDownloadSettings[DbKey.Key.ToLong()].DownloadTime.ToString();
	                    this.ProcessEditorSetting(path,fileName);
	                }
	            }
			}
			catch (System.Exception e)
			{
				BidQH360Log.Common.Print.Error(ResourceStrings.StringTable.cGtGgej2Uo(45106), e);
			}
		}
		
		/// <summary>
		/// Guarded by isPageLoaded so the setup runs only once, even if Loaded fires again when the
		/// control is re-attached.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnKeywordSetLoaded(object sender, RoutedEventArgs e)
		{
			if (isPageLoaded) return;
            isPageLoaded = true;
			
			//微编、编辑器界面小调整
            if (Pro.BidQH360.Common.AppGlobal.IsEditorBid || (int)Pro.BidQH360.Common.AppGlobal.EProductStartType == 199)
            {
                this.aImage_Logo.Visibility = Visibility.Hidden;
                this.aImage_Logo.Height = 0;
                this.Border_LeftBackground.Visibility = Visibility.Collapsed;
                this.Border_LeftTop.Visibility = Visibility.Collapsed;
                if ((int)Pro.BidQH360.Common.AppGlobal.EProductStartType == 199)
                {
					//微编
                    this.accountRow.Margin = new Thickness(0, 20, 0, 0);
                    this.BidRightAd_Image.Margin = new Thickness(0, -10, 0, 5);
                }
				else
				{
                    this.accountRow.Margin = new Thickness(0, 36, 0, 0);
				}
                if (Pro.BidQH360.Common.AppGlobal.IsEditorBid)
                {
                    // Only editor mode refreshes the main window title.
                    SetMainManager.UpdateTitle();
                }
            }

            // The jobs are queued in this order. The first job waits for the account and rights
            // refresh to finish, and LoadKeywordData, queued after it, reads
            // AppGlobal.CurrentAccounts to choose an account.
            FIFOTaskItem tHistorySearch = new FIFOTaskItem(LoadHistorySearchWithProgress, null);
            taskQueueManager.AddTask(tHistorySearch);

            FIFOTaskItem tKeywordData = new FIFOTaskItem(LoadKeywordData, null);
            taskQueueManager.AddTask(tKeywordData);
			
			FIFOTaskItem tFreshPermission = new FIFOTaskItem(RefreshPermissionsAndSetup, null);
            taskQueueManager.AddTask(tFreshPermission);

            FIFOTaskItem task = new FIFOTaskItem(InitializeBidTasks, null);
            taskQueueManager.AddTask(task);

            FIFOTaskItem tCleanUp = new FIFOTaskItem(CleanUpOnStartup, null);
            taskQueueManager.AddTask(tCleanUp);
		}
		
	    //在线获取一次 加快第一次加载
	    [MethodImpl(MethodImplOptions.NoInlining)]
		private static void FetchAboutAndWeixinCodes(object state) {
		    try {
		        AppGlobal.SoftAboutUs = APIServiceV2.SoftAboutUs();
		        APIServiceV2.GetWeixinCodeURL(EFunCode.BidQhFreeTrailPackage);
		        APIServiceV2.GetWeixinCodeURL(EFunCode.EBidOpenDetailCommit);
		    }
		    catch (System.Exception e) {
		        Pro.BidQH360.Client.Common.BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.cGtGgej2Uo(45124), e);
		    }
		}
				
		/// <summary>
		/// Wraps RefreshUserRightAndAccounts in a TaskCommand, starts it and shows its progress
		/// dialog. If CreateTaskCommand returns null, nothing runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadHistorySearchWithProgress(object[] args)
		{
	        try
	        {
				Pro.Bidding.Common.TaskCommand task = Pro.Bidding.Common.CmdManager.CreateTaskCommand(
                    Pro.Common.MyTools.NewGuid(),
                    ResourceStrings.StringTable.cGtGgej2Uo(45172),
                    ResourceStrings.StringTable.cGtGgej2Uo(45184),
                    RefreshUserRightAndAccounts, false, true);
                if (task == null) return;
                EditorProgressBar proBar = new Pro.BidQH360.Client.Controls.ProgressBar.EditorProgressBar(task, 1800);
                task.Excute(null);
                // ShowDialog blocks until the dialog closes. The loop below then polls every 100
                // ms until the command reports completion, so accounts and history load only after
                // the refresh has ended.
                proBar.ShowDialog();

                while (!task.IsComplate)
                {
                    System.Threading.Thread.Sleep(100);
                }
	            // The account list and image are loaded through InvokeHelper on the control's
	            // thread; the two history loads that follow run on the queue thread.
	            InvokeHelper.InvokeOnCheck(this, () => { LoadAccountListAndLeftImgUrl(); },"",0);
                LoadAccountHistorySearch();
                LoadFolderHistorySearch();
	        }
	        catch (Exception ex)
	        {
	            Pro.BidQH360.Client.Common.BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.cGtGgej2Uo(45208), ex);
	        }

		}
        /// <summary>
        /// Progress is reported with zero counts, so only the message text changes. A failed rights
        /// update or account list refresh is logged and the next step still runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshUserRightAndAccounts(Pro.Bidding.Common.TaskCommand command, params object[] Params)
		{
	        try
	        {
				if (command.IsCancel)
				{
					command.Complate(null, null, ResourceStrings.StringTable.cGtGgej2Uo(39198));
					return;
				}
				if ((int)Pro.BidQH360.Common.AppGlobal.EProductStartType == 199)
				{
					command.Report(0, 0, ResourceStrings.StringTable.cGtGgej2Uo(45246));
					// Legacy user data is migrated only for start type 199, before rights and
					// accounts are refreshed.
					MigrateLegacyUserData();
				}
				command.Report(0, 0, ResourceStrings.StringTable.cGtGgej2Uo(45268));
				if (!Pro.BidQH360.Common.AppGlobal.UpdateUserRight()) Pro.BidQH360.Client.Common.BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.cGtGgej2Uo(45290));
				command.Report(0, 0, ResourceStrings.StringTable.cGtGgej2Uo(45310));
				if (!Pro.BidQH360.Common.AppGlobal.FreshAccountList()) Pro.BidQH360.Client.Common.BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.cGtGgej2Uo(45332));
	        }
	        catch (Exception ex)
	        {
	            Pro.BidQH360.Client.Common.BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.cGtGgej2Uo(45348), ex);
			}
			finally
			{
				command.Complate(true, null, ResourceStrings.StringTable.cGtGgej2Uo(14060));
			}

		}
		
		//兼容以前微编 帐户数据
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void MigrateLegacyUserData()
		{
			try
			{
				
				if(DBKey.UserNameIndex<=0)return;
				
				//本地没有账户目录
				string path = Path.Combine(
				    ManagerFile.CurrentUserDataPath,
				    ResourceStrings.StringTable.cGtGgej2Uo(45392));
				if(Directory.Exists(path))return;
				
				//已经注册
				string filePath = ProductRegistHelper.getRegistFileName(ResourceStrings.StringTable.cGtGgej2Uo(3002), "");
				if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return;
				
				FileInfo fi = new FileInfo(filePath);
				if (!fi.Exists) return;
				
				//存在旧目录
                string srPath = Path.Combine(
                	fi.Directory.FullName,
                	ResourceStrings.StringTable.cGtGgej2Uo(39826),
                	DBKey.UserNameIndex.ToString(),
                	EFileProductType.PsouthKeywordTool.ToString());
				
				if(!Directory.Exists(srPath))return;

				//存在旧目录账户数据
				path=Path.Combine(srPath,ResourceStrings.StringTable.cGtGgej2Uo(45392));
				
				if (!Directory.Exists(path)) return;
				
				//复制账户数据目录
				ManagerFile.CopyFiles(path, ManagerFile.CurrentUserDataPath, false);
				
				//复制客户端配置文件
				var src=Path.Combine(srPath,ResourceStrings.StringTable.cGtGgej2Uo(25438));
				// The client configuration file is copied with overwrite on, and only when it
				// exists in the old folder.
				var des=Path.Combine(ManagerFile.CurrentUserDataPath,ResourceStrings.StringTable.cGtGgej2Uo(25438));
				if(File.Exists(src))
					File.Copy(src, des, true);
			}
			catch(Exception e)
			{
				BidQH360ClientLog.Client.Print.Error(ResourceStrings.StringTable.cGtGgej2Uo(45400), e);
			}
		}

        /// <summary>
        /// Loads the current account's data. First it converts an alarm setting of 0 with a
        /// positive alarm price into BidAlarm -1 and BidAlarmType 1 and saves it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadKeywordData(object[] args)
		{
		    try {
                if (BidSystemSetConfig.MBidSystemConfig.BidAlarm == 0 && BidSystemSetConfig.MBidSystemConfig.AlarmPrice > 0M)
                {
                    BidSystemSetConfig.MBidSystemConfig.BidAlarm = -1;
                    BidSystemSetConfig.MBidSystemConfig.BidAlarmType = 1;
                    BidSystemSetConfig.Update(BidSystemSetConfig.MBidSystemConfig);
                }

                // With no account chosen yet, the account is picked in this order: DefaultAccID,
                // then DefaultLoadKey, then the first account, and each default is used only if it
                // is in AccountIDs. For example, with IDs [7, 9], DefaultAccID 5 and
                // DefaultLoadKey 9, account 9 is chosen.
                if (string.IsNullOrEmpty(DbKey.Key) && AppGlobal.CurrentAccounts.Count > 0 && AppGlobal.CurrentAccounts.AccountIDs.Count > 0) {
                    long accountId = 0L;
                    if (AppGlobal.DefaultAccID > 0 && AppGlobal.CurrentAccounts.AccountIDs.Contains(AppGlobal.DefaultAccID)) accountId = AppGlobal.DefaultAccID;
                    else if (AppGlobal.DefaultLoadKey > 0 && AppGlobal.CurrentAccounts.AccountIDs.Contains(AppGlobal.DefaultLoadKey)) accountId = AppGlobal.DefaultLoadKey;
                    else accountId = AppGlobal.CurrentAccounts.AccountIDs[0];
                    DbKey.Key = accountId.ToString();
                    this.Dispatcher.Invoke(new System.Action(delegate {
                        this.LoadAccountListAndLeftImgUrl();
                    }));
                    // Records use of the chosen account through the asynchronous call, so loading
                    // goes on without waiting for it.
                    APIServiceV2.AsynRecordUsing(new RecordUsing {
                        Plat = 1,
                        Proid = Jw.Common.EProduct.PsouthKeywordTool,
                        Accid = accountId
                    });
                }

                // Still no account: the display and the account tree are cleared, NeedReload is
                // set, and the add-account prompt is shown on the UI thread.
                if (string.IsNullOrEmpty(DbKey.Key))
                {
                    BBidKeyword.NeedReload = true;
                    BidKeywordHelper.ToClearDisplayCenter();
                    SetMainManager.ToClearAccountTreeData();
                    this.Dispatcher.Invoke(new System.Action(ShowAddAccountPrompt));
                    return;
                }
                // The account database must be updated to the program version before anything
                // reads it. On failure an error is shown and loading stops.
                if (!DataBaseUpdater.ExecuteDBUpdate(DbKey.Key, UpdateManager.ProgramVersion.ToString()))
                {
                    BidQH360Log.Common.Print.Error(ResourceStrings.StringTable.cGtGgej2Uo(45440));
                    //更新数据库错误
                    this.Dispatcher.Invoke(new System.Action(DataBaseUpdateFailure.Prompt.ShowAccountDataError));
                    return;
                }

                // Invoke waits for preloaded to finish on the UI thread before the editor settings
                // are applied.
                this.Dispatcher.Invoke(new System.Action(preloaded));

                if (BidKeywordHelper.EditorDownloadSettings.Count > 0 &&
                    BidKeywordHelper.EditorDownloadSettings.ContainsKey(DbKey.Key.ToLong()))
                {
                        if (BidKeywordHelper.EditorDownloadSettings.Count > 0 &&
                    BidKeywordHelper.EditorDownloadSettings.ContainsKey(DbKey.Key.ToLong()))
                        {
                            var path = BidKeywordHelper.EditorDownloadSettings[DbKey.Key.ToLong()].FilePath + ResourceStrings.StringTable.cGtGgej2Uo(44482);
                            var fileName = BidKeywordHelper.EditorDownloadSettings[DbKey.Key.ToLong()].DownloadTime.ToString();
                            this.ProcessEditorSetting(path,fileName);
                        }
                }

                // The refresh tasks, folder load and display depend on the account's conversion
                // permission, so it is set first.
                AppGlobal.SetConvPermission(DbKey.Key.ToLong());
                SetMainManager.ReloadRefreshProgram(ESearchDataType.Text, DbKey);
                SetMainManager.ReloadConvTableProgram(DbKey.Key);
                FolderCommands.EnqueueFolderLoad(DbKey, null);
                BidKeywordHelper.ToDisplayCenter(DbKey);

                List<string> folders = LoadFolderList();
                LoadQuickSearch();
            }
		    catch (Exception ex)
            {
                Pro.BidQH360.Client.Common.BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.cGtGgej2Uo(45458), ex);
            }
        }

        /// <summary>
        /// Refreshes the permission-driven UI and then the other views in sequence. An exception in
        /// any step is logged and skips the steps after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshPermissionsAndSetup(object[] args)
		{
		    try
		    {
		        SetMainManager.InitPermissionUIWithPanelName();
		        SetMainManager.ToFreshPermissionControl();
		        ScheduleDelayedRefresh();
		        LoadUnmergeKeyword();
		        BidKeywordHelper.OtherRefresh();
		    }
		    catch (Exception ex)
		    {
		        Pro.BidQH360.Client.Common.BidQH360ClientLog.BidKeyword.Print.Error(ResourceStrings.StringTable.cGtGgej2Uo(45494), ex);
		    }
		}
	#endregion
    }
}
