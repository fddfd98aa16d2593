/*
 * Lets the user pick one tag for the keywords selected in the keyword grid, rename tags and create
 * new ones, then starts a CPC update with that choice. The constructor loads the tag list into the
 * grid and, on a thread-pool thread, pre-checks the tag that all selected keywords already share.
 * Row clicks clear every check and leave at most the clicked tag checked. Text edits collect
 * renamed tags in mChangedTabs. Save passes the selected keyword IDs and the checked tag ID to
 * KeywordCpcUpdater, while Cancel empties mChangedTabs.
 */
using KeywordCpcUpdating;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Client.Common;
using Pro.BidSogou.Client.ExControls.Windows;
using Pro.BidSogou.Common.DataGrid;
using Pro.BidSogou.Model.BidData;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
	/// <summary>
	/// KeywordTagConfig.xaml 的交互逻辑
	/// </summary>
	public partial class KeywordTagConfig : PopupWindow
	{
		private DBKey mdSQLiteKey;

		/// <summary>
		/// Tags renamed in this window, each held once; Cancel empties it.
		/// </summary>
		public List<MTabs> mChangedTabs;

		/// <summary>
		/// IDs of tags whose last edit went over 20 bytes and was skipped.
		/// </summary>
		private List<long> mFullTabId;

		private ObservableCollection<MTabs> mObTabs;

		private MTabs mCurSelectTab;

		/// <summary>
		/// Set by mmdGotFocusEvent; makes mpfDataGridClick ignore exactly one following mouse-down
		/// instead of toggling a check.
		/// </summary>
		private bool mbTabsClicked;

		public KeywordTagConfig(DBKey aKey)
		{
			mChangedTabs = new List<MTabs>();
			mFullTabId = new List<long>();
			mObTabs = new ObservableCollection<MTabs>();
			mCurSelectTab = new MTabs();
			mbTabsClicked = false;
			InitializeComponent();
			// The key must be set before mpfInit, which loads the tags and starts the pre-check
			// with it.
			mdSQLiteKey = aKey;
			mpfInit();
		}

		private void mpfInit()
		{
			mObTabs = BTabs.GetNotIncludedNotSet(mdSQLiteKey);
			DataGrid_Tabs.ItemsSource = mObTabs;
			Button_Cancel.Click += mmdButtonCancel;
			Button_Save.Click += mmdButtonOk;
			// handledEventsToo lets this handler still run when a child control has already marked
			// the mouse-down as handled.
			DataGrid_Tabs.AddHandler(UIElement.MouseDownEvent, new RoutedEventHandler(mpfDataGridClick), handledEventsToo: true);
			mpfUpdateKeywordTag();
		}

		private void mpfDataGridClick(object sender, RoutedEventArgs e)
		{
			if (mbTabsClicked)
			{
				mbTabsClicked = false;
				return;
			}
			MTabs mTabs = DataGrid_Tabs.SelectedItem as MTabs;
			if (mTabs == null)
			{
				return;
			}
			// The prior state is captured before every row is cleared: clicking a checked row
			// leaves none checked, and clicking an unchecked row leaves only that row checked.
			bool isChecked = mTabs.IsChecked;
			foreach (MTabs item in DataGrid_Tabs.ItemsSource as ObservableCollection<MTabs>)
			{
				item.IsChecked = false;
			}
			if (!isChecked)
			{
				mTabs.IsChecked = true;
			}
			else
			{
				mTabs.IsChecked = false;
			}
		}

		private void mmdButtonOk(object sender, RoutedEventArgs e)
		{
			try
			{
				// The window closes even when applying fails; the error is only logged.
				mpfSetNewTabId();
				Close();
			}
			catch (Exception ex)
			{
				Pro.BidSogou.Common.BidSogouLog.BidSogou.Print.Error("赋值标签信息出错：", ex);
				Close();
			}
		}

		private void mmdButtonCancel(object sender, RoutedEventArgs e)
		{
			try
			{
				mChangedTabs.Clear();
				Close();
			}
			catch (Exception ex)
			{
				Pro.BidSogou.Common.BidSogouLog.BidSogou.Print.Error("取消标签信息出错：", ex);
			}
		}

		private void mmdTextChanged(object sender, RoutedEventArgs e)
		{
			try
			{
				if (!(sender is TextBox textBox))
				{
					return;
				}
				// The TextBox Tag holds the tag ID; an unmatched ID or unchanged text ends the
				// handler here.
				long tabID = MyConvert.ToLong(textBox.Tag);
				string curText = textBox.Text;
				MTabs oldTab = SetMainManager.FindInObservableCollection(mObTabs, (MTabs mtab) => mtab.TabID == tabID);
				if (oldTab == null || curText.Equals(oldTab.TabName))
				{
					return;
				}
				// Length is counted in bytes of the system default encoding after trimming. The
				// first over-limit edit for a tag is only recorded and skipped; the next edit, of
				// any length, is applied and clears the mark.
				if (Encoding.Default.GetByteCount(curText.Trim()) > 20 && !mFullTabId.Contains(tabID))
				{
					mFullTabId.Add(tabID);
					return;
				}
				// A tag already in mChangedTabs is updated in place so the list holds it once;
				// otherwise the grid item itself is renamed and added.
				MTabs mTabs = mChangedTabs.Find((MTabs mtab) => mtab.TabID == oldTab.TabID);
				if (mTabs != null)
				{
					mTabs.TabName = curText;
				}
				else
				{
					oldTab.TabName = curText;
					mChangedTabs.Add(oldTab);
				}
				if (mFullTabId.Contains(tabID))
				{
					mFullTabId.Remove(tabID);
				}
			}
			catch (Exception ex)
			{
				Pro.BidSogou.Common.BidSogouLog.BidSogou.Print.Error("输入标签信息出错：", ex);
			}
		}

		private void mmdGotFocusEvent(object sender, RoutedEventArgs e)
		{
			mbTabsClicked = true;
		}

		private void mmdCreateNewTabs(object sender, RoutedEventArgs e)
		{
			MTabs newTab;
			if (BTabs.CreateNewTabs(mdSQLiteKey, out newTab))
			{
				// New tags go to the top of the grid.
				mObTabs.Insert(0, newTab);
				return;
			}
			Lable_ErrorTs.Content = "新建标签失败";
			Lable_ErrorTs.Visibility = Visibility.Visible;
			BidSogouClientLog.Client.Print.Error("新建标签不成功");
		}

		private void mmdMouseEnter(object sender, MouseEventArgs e)
		{
			DataGridRow dataGridRow = sender as DataGridRow;
			// The row Tag must be a boxed long tag ID; the tag with ID 0 never shows its delete
			// control.
			long tabid = (long)dataGridRow.Tag;
			MTabs mTabs = SetMainManager.FindInObservableCollection(mObTabs, (MTabs tab) => tab.TabID == tabid);
			if (mTabs != null && mTabs.TabID != 0L)
			{
				mTabs.DelVisiable = Visibility.Visible;
			}
		}

		private void mmdMouseLeave(object sender, MouseEventArgs e)
		{
			DataGridRow dataGridRow = sender as DataGridRow;
			long tabid = (long)dataGridRow.Tag;
			MTabs mTabs = SetMainManager.FindInObservableCollection(mObTabs, (MTabs tab) => tab.TabID == tabid);
			if (mTabs != null && mTabs.TabID != 0L)
			{
				mTabs.DelVisiable = Visibility.Hidden;
			}
		}

		private void mpfUpdateKeywordTag()
		{
			// Runs off the UI thread; only the IsChecked change is marshalled back through
			// InvokeHelper to the main form.
			ThreadPool.QueueUserWorkItem(delegate(object o)
			{
				try
				{
					List<long> data;
					if (mGetSelectKeywordOldTabs(out data))
					{
						foreach (MTabs obTab in mObTabs)
						{
							// Tags are matched by UUID against the TabsIndex that all selected
							// keywords share.
							if (data.Contains(obTab.UUID))
							{
								InvokeHelper.Invoke(SetMainManager.MainForm, (Action)delegate
								{
									obTab.IsChecked = true;
								}, "", 0);
							}
						}
					}
				}
				catch (Exception ex)
				{
					BidSogouClientLog.BidKeyword.Print.Error("修改关键词标签信息失败:" + ex.Message);
				}
			});
		}

		/// <summary>
		/// 获取修改的关键词的旧标签信息
		/// </summary>
		private bool mGetSelectKeywordOldTabs(out List<long> data)
		{
			// Returns true only when every selected keyword has grid data and all share one
			// TabsIndex. For example, values 5, 5, 5 give data [5], while 5, 7 give false. No
			// selection also gives false.
			data = null;
			if (BBidKeyword.SelectIndexDic != null && BBidKeyword.SelectIndexDic.Count > 0)
			{
				BidKeywordDataGridDicData lastData = null;
				foreach (KeyValuePair<long, int> item in BBidKeyword.SelectIndexDic)
				{
					if (!mpfFindNoSameTabsIndex(ref lastData, BBidKeyword.BindingDataIndex.GetDicData(item.Key)))
					{
						return false;
					}
				}
				BidKeywordDataGridDicData dicData = BBidKeyword.BindingDataIndex.GetDicData(BBidKeyword.SelectIndexDic.Keys.First());
				if (dicData == null)
				{
					return false;
				}
				data = new List<long>
				{
					dicData.TabsIndex
				};
				return true;
			}
			return false;
		}

		/// <summary>
		/// 判断选中的关键词的标签是否不一样
		/// </summary>
		private bool mpfFindNoSameTabsIndex(ref BidKeywordDataGridDicData alastData, BidKeywordDataGridDicData aCurData)
		{
			try
			{
				if (aCurData == null)
				{
					return false;
				}
				// The first keyword seeds alastData and every later one is compared with it, so
				// true means the indexes are equal.
				if (alastData == null)
				{
					alastData = aCurData;
					return true;
				}
				return alastData.TabsIndex == aCurData.TabsIndex;
			}
			catch (Exception ex)
			{
				BidSogouClientLog.BidKeyword.Print.Error(ex);
				return false;
			}
		}

		/// <summary>
		/// 主要是管理标签和关键词的关系信息的，并且记录那个标签改变信息
		/// </summary>
		private void mpfSetNewTabId()
		{
			List<long> list = new List<long>();
			foreach (long key in BBidKeyword.SelectIndexDic.Keys)
			{
				list.Add(key);
			}
			// With no selected keywords nothing is started, and the window still closes.
			if (list.Count <= 0)
			{
				return;
			}
			List<long> list2 = new List<long>();
			foreach (MTabs item in mObTabs)
			{
				if (item.IsChecked)
				{
					list2.Add(item.TabID);
				}
			}
			// Only the first checked tag is used; 0 is passed when none is checked, for example
			// after unchecking the clicked row.
			long aTabId = 0L;
			if (list2.Count > 0)
			{
				aTabId = list2[0];
			}
			KeywordCpcUpdater.StartCpcUpdate(mdSQLiteKey, list, aTabId);
		}
	}
}
