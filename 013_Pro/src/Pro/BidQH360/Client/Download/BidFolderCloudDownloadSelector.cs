/*
 * Lets the user pick bid folders from the cloud backup for one database and start downloading
 * them. Init wires the handlers, loads the online folder list into a shared LoadStatus with an
 * error callback, and turns off submit when BAccount.IsDownloadAccount rejects the account. On
 * submit, the load status is checked, the ticked folders are gathered by GetMBidFolders, Max is
 * set, and a BidFolderCloudDownloadProgress window is opened with this selector. SyncData then
 * passes the selection, SetMessageMethod, TaskFinish and mCancel to FolderBackupHelper.SyncData.
 */
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Model.BidData;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pro.BidQH360.Client.Download {
	/// <summary>
	/// BidFolderCloudDownloadSelector.xaml 的交互逻辑
	/// </summary>
	public partial class BidFolderCloudDownloadSelector : PopupWindow {
		public BidFolderCloudDownloadSelector(DBKey key) {
			InitializeComponent();
			// dbKey must be set before Init, because Init uses it to load folders and to check the
			// account.
			dbKey = key;
			Init();
		}

		public DBKey dbKey;
		public MCancel mCancel = new MCancel();
		public int Max { get; set; }

		public int Min { get; set; }
		/// <summary>
		/// 数据
		/// </summary>
		public ListLoadStatus LoadStatus { get; set; } = new ListLoadStatus();

		/// <summary>
		/// Both delegates are passed unchanged to FolderBackupHelper.SyncData; they are null until
		/// someone outside this class assigns them.
		/// </summary>
		public Action<string, string, string, string, bool, bool> SetMessageMethod;
		public Action<bool> TaskFinish;

		/// <summary>
		/// 初始化标书选择器
		/// </summary>
		public void Init() {
			this.Button_Submit.Click += Button_Copy_Click;
			this.Button_Cancel.Click += Button_Cancel_Click;
			this.ListView_BiddingFolder.MouseLeftButtonUp += ListView_BiddingFolder_MouseLeftButtonUp;
			TextBox_TreeView_Search.SetSearchInfo(TextBox_TreeView_Search_OnSearch);


			// LoadStatus is filled while the list loads; Button_Copy_Click reads it later to spot
			// a failed folder load.
			ListView_BiddingFolder.ItemsSource = FolderBackupHelper.GetOnlineBidFolderItems(dbKey, LoadStatus, LoadBidFolderError);
			Button_Submit.IsEnabled = BAccount.IsDownloadAccount(dbKey); //账号 已授权、未过期
			if(!Button_Submit.IsEnabled)
				Label_Warning.Content = lg.dao["Bid_Editor_ImportBid_StatusErrorAccount"];
		}

		/// <summary>
		///确定事件
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		private void Button_Copy_Click(object a, RoutedEventArgs b) {
			switch (LoadStatus.LoadStatus) {
				case EBackupStatus.loadFolderUUIDsFail:
					Label_Warning.Content = lg.dao["Bid_Editor_CloudFolder_NetWorkError"];
					Label_Warning.Visibility = Visibility.Visible;
					break;
				case EBackupStatus.loadFolderUUIDsFail_ForUpload:
					Label_Warning.Content = lg.dao["Bid_Editor_CloudFolder_NetWorkError_Download"];
					Label_Warning.Visibility = Visibility.Visible;
					break;
				default: //继续
					#region 同步
					List<MBidFolder> selectFolders;
					// A false result means a ticked row has a non-default header colour; an empty
					// list means nothing usable was ticked.
					if(GetMBidFolders(RadioBtn_Merge.IsChecked == true, out selectFolders)) {
						if(selectFolders.Count == 0) {
							Label_Warning.Content = lg.dao["Bid_Editor_FolderManage_IsEmpty"];
							Label_Warning.Visibility = Visibility.Visible;
							return;
						}
					} else {
						Label_Warning.Content = lg.dao["Bid_Editor_ImportBid_StatusErrorOverWrite"];
						Label_Warning.Visibility = Visibility.Visible;
						return;
					}
					// DialogResult is set before the progress dialog opens, so whoever opened this
					// selector sees true.
					this.DialogResult = true;
					// Each folder gets eight progress steps plus one extra step, so three folders
					// give Max = 25.
					Max = (selectFolders.Count * 8) + 1;//同步前进度
					var win = new BidFolderCloudDownloadProgress(this);
					win.Owner = SetMainManager.MainForm;
					win.ShowDialog();
					#endregion
					break;
			}
		}

		/// <summary>
		///关闭窗口
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		private void Button_Cancel_Click(object a, RoutedEventArgs b) {
			this.Close();
		}

		/// <summary>
		/// 选中列表项
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		private void ListView_BiddingFolder_MouseLeftButtonUp(object a, MouseButtonEventArgs b) {
			FolderBackupHelper.BidFolderSelected(this.ListView_BiddingFolder);
		}

		/// <summary>
		/// 选框状态改变
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		private void Btn_Check_Click(object a, RoutedEventArgs b) {
			CheckBox sender = a as CheckBox;
			if("All" == sender.Tag.ToString()) {
				var s = sender.IsChecked;
				// The loop also covers the "All" row, so its own value is set again along with the
				// others.
				foreach(BidFolderItemEx bi in this.ListView_BiddingFolder.ItemsSource) {
					if(s == true) {
						bi.IsCheck = true;
					} else {
						bi.IsCheck = false;
					}
				}
			} else {
				BidFolderItemEx checkAll = new BidFolderItemEx();
				// have starts as the number of rows other than "All" and drops by one for each
				// ticked row, so it ends as the count of unticked rows.
				int have = this.ListView_BiddingFolder.Items.Count - 1;
				foreach(BidFolderItemEx bi in this.ListView_BiddingFolder.ItemsSource) {
					if(bi.Header == "All") {
						checkAll = bi;
					} else if(bi.IsCheck == true) {
						have--;
					}
				}
				// With four folder rows: 0 unticked ticks "All", 4 unticks it, and 2 sets it to
				// null, the indeterminate state.
				if(have == 0) {
					checkAll.IsCheck = true;
				} else if(have == this.ListView_BiddingFolder.Items.Count - 1) {
					checkAll.IsCheck = false;
				} else {
					checkAll.IsCheck = null;
				}
			}
		}

		/// <summary>
		/// 同步数据
		/// </summary>
		public void SyncData() {
			List<MBidFolder> selectFolders;
			if(GetMBidFolders(RadioBtn_Merge.IsChecked == true, out selectFolders)) {
				// NeedReload is raised before the sync starts, and only when the selection passed
				// the check.
				FolderBackupHelper.NeedReload = true;
				FolderBackupHelper.SyncData(dbKey, selectFolders, SetMessageMethod, TaskFinish, mCancel, true);
			} else {
				Label_Warning.Content = lg.dao["Bid_Editor_ImportBid_StatusErrorOverWrite"];
				Label_Warning.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// 判断是否选择了合并选项 并获取标书列表
		/// </summary>
		/// <param name="IsChecked"></param>
		/// <param name="selectFolders"></param>
		/// <returns></returns>
		private bool GetMBidFolders(bool IsChecked, out List<MBidFolder> selectFolders) {
			ObservableCollection<BidFolderItemEx> Allslect = this.ListView_BiddingFolder.ItemsSource as ObservableCollection<BidFolderItemEx>;
			selectFolders = new List<MBidFolder>();
			// Allslect is null if ItemsSource is not an ObservableCollection of BidFolderItemEx.
			foreach(BidFolderItemEx item in Allslect) {
				if(item.IsCheck == true && item.Folderuuid != null && item.Header != "All") {
					// One ticked row with a non-default HeaderColor stops the whole selection and
					// returns false.
					if(item.HeaderColor != BidFolderItemEx.DefaultBrush) return false;
					//云同步
					MBidFolder mBidFolder = null;
					// A folder that already exists locally is added as it is returned; only a
					// newly built MBidFolder takes IsMerge from the radio button.
					mBidFolder = BBidFolder.GetMForder(dbKey, item.QuickSearch.Value.ToString());
					if(mBidFolder == null) {
						mBidFolder = new MBidFolder {
							Folderuuid = item.Folderuuid,
							Name = item.Header,
							IsMerge = IsChecked,
						};
					}
					selectFolders.Add(mBidFolder);
				}
			}
			return true;
		}

		/// <summary>
		/// ui显示网络错误
		/// </summary>
		/// <param name="iserr"></param>
		private void LoadBidFolderError(bool iserr) {
			// The callback may run off the UI thread, so the panel switch goes through the main
			// form's dispatcher.
			InvokeHelper.Invoke(SetMainManager.MainForm, () => {
				if(iserr) {
					StackPanel_NetWorkErr.Visibility = Visibility.Visible;
					StackPanel_Option.Visibility = Visibility.Collapsed;
				} else {
					StackPanel_NetWorkErr.Visibility = Visibility.Collapsed;
					StackPanel_Option.Visibility = Visibility.Visible;
				}
			});
		}

		private void TextBox_TreeView_Search_OnSearch(string obj) {
			FolderSearchManager.SearchFolder(obj, ListView_BiddingFolder);
		}
	}
}
