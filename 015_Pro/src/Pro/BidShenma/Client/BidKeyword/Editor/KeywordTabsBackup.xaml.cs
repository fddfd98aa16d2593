/*
 * Popup window that creates a new keyword tab backup or renames an existing one, depending on
 * which constructor is used. In create mode the window gets a new uuid and timestamps, then a
 * thread-pool task counts the tab data, registers a file-creation task, generates the backup file
 * and shows its size or a failure. Save checks the trimmed name. When editing, it updates the
 * remote description and then the local row for that uuid. When creating, it inserts detail rows
 * and then uploads on a background thread, tracking progress in
 * KeywordTabsBackupHelper.BackupStatusDic.
 */
using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidShenma;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Pro.Common;
using Pro.Common.Tools;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Threading;
using ColumnName = Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Client.BidKeyword.Editor
{
	public partial class KeywordTabsBackup : PopupWindow
	{
		/// <summary>
		/// True only when built from a backup uuid; Save then renames instead of creating.
		/// </summary>
		private bool IsEdit;

		/// <summary>
		/// Set only in edit mode, where it serves as both the remote file id and the local row key.
		/// </summary>
		private string backupuuid = string.Empty;

		private List<long> SelKeyordIds = new List<long>();

		/// <summary>
		/// Set by the background file generation when it fails; after that, every Save click
		/// returns at once.
		/// </summary>
		private bool isShowAlert;

		private bool isGenFile;

		private DBKey sqlkey;

		/// <summary>
		/// In create mode, holds the uuid, timestamps, name and selected ids; both the background
		/// generation and Save use it.
		/// </summary>
		private MKTabBackup SaveItem = new MKTabBackup();

		public KeywordTabsBackup(DBKey key, List<long> selectedKeyords)
		{
			InitializeComponent();
			Label_keyword_num.Content = selectedKeyords.Count;
			Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
			Button_Cancle.Click += new RoutedEventHandler(Button_Cancle_Click);
			TextBox_BackupName.TextChanged += new TextChangedEventHandler(TextBox_BackupName_TextChanged);
			sqlkey = key;
			SelKeyordIds.AddRange(selectedKeyords);
			SaveItem.Backupuuid = MyTools.NewGuid();
			MKTabBackup saveItem = SaveItem;
			// Create and update times come from one DateTime.Now read, so they are equal on a new
			// backup.
			DateTime createTime = (saveItem.UpdateTime = DateTime.Now);
			saveItem.CreateTime = createTime;
			// File generation starts as soon as the window opens, before a name is typed.
			LoadEffectiveHeight();
		}

		public KeywordTabsBackup(DBKey key, string backupuuid)
		{
			InitializeComponent();
			// Edit mode never starts file generation, so isShowAlert stays false here.
			IsEdit = true;
			base.Title = "修改备份";
			StackPanel_Display.Visibility = Visibility.Collapsed;
			StackPanel_Cal.Visibility = Visibility.Collapsed;
			Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
			Button_Cancle.Click += new RoutedEventHandler(Button_Cancle_Click);
			TextBox_BackupName.TextChanged += new TextChangedEventHandler(TextBox_BackupName_TextChanged);
			this.backupuuid = backupuuid;
			sqlkey = key;
		}

		private void TextBox_BackupName_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Any edit to the name clears the previous error message.
			Lable_ErrorTs.Content = string.Empty;
		}

		private void Button_Cancle_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void Button_Save_Click(object sender, RoutedEventArgs e)
		{
			if (isShowAlert)
			{
				return;
			}
			// The name is trimmed first, so "  abc " counts as 3 characters; empty or over 40
			// characters is rejected.
			string text = TextBox_BackupName.Text.Trim();
			if (text.Length <= 0)
			{
				Lable_ErrorTs.Content = "请输入备份名称";
				TextBox_BackupName.Focus();
			}
			else if (text.Length > 40)
			{
				Lable_ErrorTs.Content = "备份名称长度必须小于等于" + 40 + "个字!";
				TextBox_BackupName.Focus();
			}
			else if (IsEdit)
			{
				MKTabBackup mKTabBackup = new MKTabBackup();
				mKTabBackup.BackupName = text;
				mKTabBackup.Pinyin = PinYinConverter.GetFirst(text);
				mKTabBackup.SetBackupuuid(backupuuid);
				// The remote description is updated first; the local row is touched only when
				// status is 0, so a remote failure leaves local data unchanged.
				Jwsem.MainSDK.V2.Result result = APIServiceV2.UpdateSoftDataDesc(new Jwsem.MainSDK.V2.MyModels.File.FileSoftDataDescriptEdit_Req
				{
					fid = backupuuid,
					dc = text
				});
				if (result.status != 0)
				{
					Lable_ErrorTs.Content = "保存备份失败！";
				}
				else if (BKTabBackupBase.Update(sqlkey, mKTabBackup, new List<SqlWhere>
				{
					new SqlWhere
					{
						ColumnName = ColumnName.EKTabBackup.Backupuuid.ToString(),
						Search = SearchSign.Equals,
						Value = mKTabBackup.Backupuuid
					}
				}))
				{
					base.DialogResult = true;
				}
				else
				{
					Lable_ErrorTs.Content = "保存备份失败！";
				}
			}
			else
			{
				TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.OperationKeyword, 4006000L, "备份", "");
				SaveItem.BackupName = text;
				SaveItem.Pinyin = PinYinConverter.GetFirst(text);
				SaveItem.Descript = "";
				// Data is counted again at save time; a count of zero or less inserts nothing.
				long num = BBidKeywordRules.HaveTabs(sqlkey, SelKeyordIds, 10000);
				if (num <= 0)
				{
					Lable_ErrorTs.Content = "没有数据可备份。";
					Lable_ErrorTs.Visibility = Visibility.Visible;
				}
				else if (BKTabBackup.InsertRulesBackupDetails(sqlkey, SaveItem, SelKeyordIds))
				{
					// The upload runs on the thread pool and the dialog closes without waiting.
					// The status entry exists only while PutSoftData runs, and then the main form
					// reloads its left-side data if a handler is set.
					ThreadPool.QueueUserWorkItem(delegate
					{
						if (!KeywordTabsBackupHelper.BackupStatusDic.ContainsKey(SaveItem.Backupuuid))
						{
							KeywordTabsBackupHelper.BackupStatusDic.Add(SaveItem.Backupuuid, EBackupStatus.EBackupStatus_生成中);
						}
						KeywordTabsBackupHelper.PutSoftData(sqlkey, SaveItem);
						if (KeywordTabsBackupHelper.BackupStatusDic.ContainsKey(SaveItem.Backupuuid))
						{
							KeywordTabsBackupHelper.BackupStatusDic.Remove(SaveItem.Backupuuid);
						}
						InvokeHelper.Invoke(SetMainManager.MainForm, delegate
						{
							KeywordTabsBackupHelper.LoadLeftData?.Invoke(null);
						});
					});
					// num is the count returned by HaveTabs above.
					OperatorLog.SetDisplayLog("备份关键词" + num + "个:" + text + "成功。");
					base.DialogResult = true;
					Close();
				}
				else
				{
					Lable_ErrorTs.Content = "因为其他原因保存失败。";
					Lable_ErrorTs.Visibility = Visibility;
				}
			}
		}

		private void LoadEffectiveHeight()
		{
			ThreadPool.QueueUserWorkItem(delegate
			{
				try
				{
					isGenFile = true;
					long num = BBidKeywordRules.HaveTabs(sqlkey, SelKeyordIds, 10000);
					if (num <= 0)
					{
						InvokeHelper.Invoke(SetMainManager.MainForm, delegate
						{
							Image_Wait.Visibility = Visibility.Collapsed;
							Label_FileSize.Content = string.Format("<a href='#'  data='{0}'>清理废弃文件</a>", 0);
							Lable_ErrorTs.Content = "没有数据可备份。";
							Lable_ErrorTs.Visibility = Visibility;
						});
						return;
					}
					// If AddCreateFileTask returns false, the task ends without touching the UI,
					// so the wait image stays visible.
					if (!SetMainManager.AddCreateFileTask(SaveItem.Backupuuid))
					{
						return;
					}
					// The ids are copied onto SaveItem because GenAndCheckFile receives only the
					// backup list.
					SaveItem.SelKeywordIds = SelKeyordIds;
					GenAndCheckFileResult genResult = KeywordTabsBackupHelper.GenAndCheckFile(sqlkey, new List<MKTabBackup>
					{
						SaveItem
					});
					InvokeHelper.Invoke(SetMainManager.MainForm, delegate
					{
						if (!genResult.IsSuccess)
						{
							Image_Wait.Visibility = Visibility.Collapsed;
							Label_FileSize.Content = $"<a href='#'  data='{0}'>清理废弃文件</a>";
							Lable_ErrorTs.Content = "生成备份文件失败";
							Lable_ErrorTs.Visibility = Visibility;
							isShowAlert = true;
						}
						else
						{
							ShowFileSize(genResult.FileSize, genResult.ResCapacity, genResult.SumCapacity);
						}
					});
					// Reached only after generation ran; the early returns and exceptions leave
					// isGenFile true.
					isGenFile = false;
				}
				catch (Exception ex)
				{
					// Exceptions are only logged; the window is not updated.
					BidShenmaClientLog.BidKeyword.Print.Error("生成文件大小线程出现异常。", ex);
				}
			});
		}

		private void ShowFileSize(double fileSize, double resCapacity, double sumCapacity)
		{
			InvokeHelper.Invoke(SetMainManager.MainForm, delegate
			{
				Image_Wait.Visibility = Visibility.Collapsed;
				// The size is formatted with three decimals and an MB suffix, so 1.5 becomes
				// "1.500 MB" inside the link's data attribute.
				Label_FileSize.Content = string.Format("<a href='#'  data='{0}'>清理废弃文件</a>", fileSize.ToString("0.000 MB"));
			});
		}
	}
}
