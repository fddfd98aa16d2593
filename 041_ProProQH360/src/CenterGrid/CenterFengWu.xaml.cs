/*
 * Hosts the list view for FengWu creatives: a virtualised grid, a record and selection counter, a
 * select-all box, header and text filters, and an editor for the selected rows. The constructor
 * wires the grid's data delegates back to methods here and registers this instance's refresh
 * methods on BFengWu, so BFengWu drives reloads while this class turns its shared state into UI
 * updates. Selection lives in BFengWu.DicIndexPos, keyed by uuid, and the row order lives in
 * BFengWu.BindingDataIndex. Filter and search handlers edit QH360Global.FilterArgs through
 * MainManager and then call FreshDisplay to rebuild the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Windows.Controls;
using Pro.Bll;
using Pro.Bll.QH360;
using Pro.Common;
using Pro.Common.Attributes;
using Pro.Common.Extensions;
using MelriRio;
using MelriRio.Component;
using MelriRio.Filter;
using Pro.Extension.SignalChanged;
using Pro.Langs;
using Pro.Log;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.QH360;
using Pro.ProQH360.CommonClass;
using Pro.ProQH360.Converter;
using Pro.ProQH360.Editor.Edit.View;
using Pro.ProQH360.Editor.EditImageContent;
using Pro.ProQH360.Editor.EditMaterialFile;
using Pro.ProQH360.Editor.EditMaterialLink;
using Pro.ProQH360.Editor.EditMaterialTextControl;
using Pro.ProQH360.Editor.EditRtfContent;
using Pro.ProQH360.Editor.EditTagContent;
using Pro.ProQH360.Manager;
using Pro.ProQH360.UcMenuCenter;

namespace Pro.ProQH360.CenterGrid
{
	public partial class CenterFengWu : UserControl
	{
		#region 构造函数
		public CenterFengWu()
		{
			// InitializeComponent must run first, because every named control touched below is
			// created by it.
			InitializeComponent();

			// ******************** 绑定 文字 查询 事件
			Button_Search.Click += new RoutedEventHandler(Button_Search_Click);
			TextBox_SearchValue.KeyDown += new KeyEventHandler(TextBox_SearchValue_KeyDown);

			// ******************** 绑定 筛选条件 事件
			Filter_LabelControl.FilterClearEvent += new RoutedEventHandler(Filter_LabelControl_FilterClearEvent);
			Filter_LabelControl.FilterTemplateCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTemplateCloseEvent);
			Filter_LabelControl.FilterHeaderCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterHeaderCloseEvent);
			Filter_LabelControl.FilterTextCloseEvent += new RoutedEventHandler(Filter_LabelControl_FilterTextCloseEvent);

			// ******************** 绑定 默认命令 RecordCount
			FengWuRecordCount.RecordLabelStr = "/";
			// The counter starts at "0 / 0" until the first ProUpdateGridSrcoll or
			// ProUpdateGridData call writes real counts.
			FengWuRecordCount.RecordCountTextStr = "0";
			FengWuRecordCount.SelectedCountTextStr = "0";

			// ******************** 绑定 滚动条
			CenterFengWuGrid.MScrollBar = MyScrollBar;
			// Each scroll event makes the grid rebind its visible rows from the scroll position,
			// which is how only a window of rows is loaded at a time.
			CenterFengWuGrid.MScrollBar.Scroll += new ScrollEventHandler(MScrollBar_Scroll);

			// ******************** 绑定 DataGrid 委托函数 以及 基本设置
			CenterFengWuGrid.InitControl();
			CenterFengWuGrid.ProCopyItem = ProCopyItem;
			CenterFengWuGrid.ProGetIndexByPost = ProGetIndexByPost;
			CenterFengWuGrid.ProLoadDataByPost = ProLoadDataByPost;
			CenterFengWuGrid.ProSetSelectValue = ProSetSelectValue;
			CenterFengWuGrid.ProSortBindingDataIndex = ProSortBindingDataIndex;
			CenterFengWuGrid.ProEditorSave = ProEditorSave;
			CenterFengWuGrid.ProEditorLoad = ProEditorLoad;
			CenterFengWuGrid.ProSelectCountChanged = ProSelectCountChanged;
			CenterFengWuGrid.ProDoubleClick = ProDoubleClick;
			// The grid is handed BFengWu's selection map itself, so selections made in the grid
			// and in SelectAll or UnSelectAll are visible on both sides.
			CenterFengWuGrid.DicIndexPos = BFengWu.DicIndexPos;

			// ******************** 绑定静态委托函数
			PreviewMouseMove += CenterFengWu_PreviewMouseMove;
			// These are plain assignments on BFengWu, so only the most recently constructed
			// instance receives the callbacks.
			BFengWu.ProClearMateInfo = ProClearMateInfo;
			BFengWu.ProBindingGridData = ProBindingGridData;
			BFengWu.ProUpdateGridData = ProUpdateGridData;
			BFengWu.ProUpdateGridSrcoll = ProUpdateGridSrcoll;
			BFengWu.ProUpdateGridBusy = ProUpdateGridBusy;

			// ******************** 绑定筛选按钮
			CenterFengWuGrid.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(GridButtonEvent));
		}
		#endregion

		#region GridALL
		/// <summary>
		/// 筛选按钮点击
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void GridButtonEvent(object sender, RoutedEventArgs args)
		{
			// The handler is attached to the grid for the bubbling ToggleButton.Checked event, so
			// the original source is checked to react only to header filter buttons.
			ToggleButton toggleBtn = args.OriginalSource as ToggleButton;

			// *************** 报表数据筛选
			if (toggleBtn != null && toggleBtn.Name == "Button_Filter")
			{
				Dictionary<string, MSearchs> headerSearchContainer = new Dictionary<string, MSearchs>();
				if (QH360Global.FilterArgs.HeaderSearchs.TryGetValue(DataType.FengWu, out headerSearchContainer) && headerSearchContainer != null)
				{
					// Four or more header filters already set for FengWu show the over-limit popup
					// instead of opening a fifth filter.
					if (headerSearchContainer.Count >= 4)
					{
						popupFilter.Popup("", toggleBtn, FilterEnum.FilterTemplateOverLook, 2);
						return;
					}
				}

				// The popup is a single shared instance, so its confirm callback is set again
				// before each use.
				popupFilter.Sure_Delegate = FilterSureClick;

				List<MyItem> itemSource;
				// The button's Tag carries the column header text, which selects the column key
				// and the kind of filter shown: item list, plan or group sign, date picker or
				// numeric range.
				switch (toggleBtn.Tag.ToString())
				{
					case "凤舞创意类型":
						itemSource = BFengWu.GeFengWuTypeComboBoxSource();
						popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(itemSource);
						popupFilter.Popup(EFengWu.FengWuType.ToString(), toggleBtn, FilterEnum.FilterItem, 2);
						break;

					case "状态":
						List<MyItem> itemSignSource2 = BFengWu.GeOnlineStatusComboBoxSource();
						popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(itemSignSource2);
						popupFilter.Popup(EFengWu.OnlineStatus.ToString(), toggleBtn, FilterEnum.FilterItem, 2);
						break;

					case "启用/暂停":
						List<MyItem> itemSignSource3 = BFengWu.GetPauseComboBoxSource();
						popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(itemSignSource3);
						popupFilter.Popup(EFengWu.Pause.ToString(), toggleBtn, FilterEnum.FilterItem, 2);
						break;

					case "推广组":
						popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BQH360Search.HeaderSearchSign);
						popupFilter.Popup(EGroup.Uuid.ToString(), toggleBtn, FilterEnum.FilterSign, 2);
						break;

					case "推广计划":
						popupFilter.FilterSignSource = TranslateModel.SearchSignToFilterSign(BQH360Search.HeaderSearchSign);
						popupFilter.Popup(EPlan.Uuid.ToString(), toggleBtn, FilterEnum.FilterSign, 2);
						break;

					case "修改时间":
						popupFilter.Popup(EFengWu.UpdateTime.ToString(), toggleBtn, FilterEnum.FilterDatePicker, 2);
						break;

					case "消费":
						popupFilter.Popup(EFengWu.Cost.ToString(), toggleBtn, FilterEnum.Range, 2);
						break;

					case "点击":

						// Click and Impression pass 0 as the last popup argument, where the other
						// columns pass 2.
						popupFilter.Popup(EFengWu.Click.ToString(), toggleBtn, FilterEnum.Range, 0);
						break;

					case "展示":
						popupFilter.Popup(EFengWu.Impression.ToString(), toggleBtn, FilterEnum.Range, 0);
						break;

					case " ":
						List<MyItem> itemSignSource = BGroup.GetTagComboBoxSource();
						popupFilter.FilterItemSource = TranslateModel.MyItemsToFilterItems(itemSignSource);
						popupFilter.Popup(EGroup.Tag.ToString(), toggleBtn, FilterEnum.FilterItem, 2);

						break;

					default:
						break;
				}
			}
		}


		// 数据筛选确定
		private void FilterSureClick(string column, FilterSign filterSign, List<FilterItem> values, FilterEnum type, string headerName)
		{
			// Runs when the popup is confirmed; it turns the popup's result into one MSearchItem
			// and stores it as the header filter for that column.
			List<MyItem> itemList = TranslateModel.FilterItemsToMyItems(values);
			SearchSign sign = TranslateModel.FilterSignToSearchSign(filterSign);

			// 构建筛选条件
			MSearchItem searchItem = new MSearchItem();
			searchItem.ColumnName = column;

			// Plan and group columns get their own column types; every other header is treated as
			// a normal column.
			switch (headerName)
			{
				case "推广计划":
					searchItem.ColumnType = SearchColumnType.Plan;
					break;

				case "推广组":
					searchItem.ColumnType = SearchColumnType.Group;
					break;

				default:
					searchItem.ColumnType = SearchColumnType.Normal;
					break;
			}
			searchItem.Sign = sign;

			searchItem.ValueList = new List<string>();
			searchItem.TextList = new List<string>();
			foreach (var item in itemList)
			{
				// Items without a Value are dropped from both lists, which keeps ValueList and
				// TextList the same length and in step.
				if (item.Value != null)
				{
					searchItem.ValueList.Add(item.Value.ToString());
					searchItem.TextList.Add(item.Text.ToString());
				}
			}

			// 添加筛选条件
			string headerStr = string.Empty;
			switch (sign)
			{
				case SearchSign.BT:
					// A BT range needs two values; for example header "消费" with texts "1" and "5"
					// gives "消费范围:1 - 5". With fewer values the label stays empty.
					if (searchItem.ValueList.Count > 1)
					{
						headerStr = string.Format(@"{0}范围:{1} - {2}", headerName, searchItem.TextList[0], searchItem.TextList[1]);
					}
					break;

				default:
					if (searchItem.ValueList.Count > 0)
					{
						// Any other sign joins every text with commas behind the header name and
						// the sign's attached text.
						string valueStr = string.Join(@",", searchItem.TextList.ToArray());
						headerStr = string.Format(@"{0}{1}:{2}", headerName, sign.GetAttachBinderData(), valueStr);
					}
					break;
			}

			// 验证数据 修改头部内容
			if (MainManager.SetFilterHeader(QH360Global.CurrentDBKey, DataType.FengWu, column, headerStr))
			{
				// 添加筛选条件
				MSearchs searchs = new MSearchs();
				searchs = new MSearchs();
				searchs.Name = headerStr;
				searchs.SearchItems = new List<MSearchItem>() { searchItem };
				searchs.Uuid = column;

				// The per-type dictionary is created on first use so the indexed assignment below
				// cannot fail.
				if (!QH360Global.FilterArgs.HeaderSearchs.ContainsKey(DataType.FengWu))
				{
					QH360Global.FilterArgs.HeaderSearchs[DataType.FengWu] = new Dictionary<string, MSearchs>();
				}

				// Keyed by column, so a new filter on a column replaces the earlier one instead of
				// adding a second entry.
				QH360Global.FilterArgs.HeaderSearchs[DataType.FengWu][column] = searchs;

				MainManager.FreshDisplay(QH360Global.CurrentDBKey, DataType.FengWu, QH360Global.FilterArgs, true);
			}
		}

		// 滚动条事件
		private void MScrollBar_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
		{
			CenterFengWuGrid.BindindDataByScrolIndex();
		}

		#endregion

		#region 静态委托函数
		/// <summary>
		/// 绑定 DataGrid 引索数据
		/// </summary>
		public void ProBindingGridData()
		{
			// Passes only the total row count; the grid then asks for uuids and rows through
			// ProGetIndexByPost and ProLoadDataByPost.
			CenterFengWuGrid.SetBindingDataIndex(BFengWu.BindingDataIndex.GetCount());
		}

		/// <summary>
		/// 清空 DataGrid 数据
		/// </summary>
		public void ProClearMateInfo()
		{
			ThreadContext.InvokeOnCheck(() =>
			{
				// Resets the grid, both counters and the select-all box together so none of them
				// shows stale numbers.
				CenterFengWuGrid.BindingDataClear();

				FengWuRecordCount.RecordCountTextStr = "0";
				FengWuRecordCount.SelectedCountTextStr = "0";

				SelectAllCheck.IsChecked = false;
			}, this);
		}

		/// <summary>
		/// 编辑器 保存
		/// </summary>
		public void ProEditorSave()
		{
			SaveData();
		}

		/// <summary>
		/// 编辑器 载入
		/// </summary>
		public void ProEditorLoad()
		{
			LoadData();
		}

		private void LoadData()
		{
			// The editor shows the first selected uuid's view model (the first key of DicIndexPos)
			// but receives every selected uuid, so edits can apply to the whole selection.
			if (BFengWu.DicIndexPos.Count > 0)
			{
				List<string> uuids = new List<string>();
				foreach (var item in BFengWu.DicIndexPos.Keys)
				{
					uuids.Add(item);
				}

				List<VFengWu> items = BFengWu.GetViewModel(QH360Global.CurrentDBKey, new List<string>() { uuids[0] });

				// If the first selected row can no longer be loaded, the editor is cleared instead
				// of showing old data.
				if (items.Count > 0)
				{
					Edit_FengWu.LoadData(uuids.ToArray(), items[0], null);
				}
				else
				{
					Edit_FengWu.ClearData();
				}
			}
			else
			{
				Edit_FengWu.ClearData();
			}
		}

		/// <summary>
		/// 双击 DataGrid 当前数据 定位到所属推广组
		/// </summary>
		public void ProDoubleClick(int index)
		{
			// Loads only the row at the clicked position and asks the tree to select that row's
			// plan and group.
			ObservableCollection<object> views = BFengWu.LoadDataByIndex(index, 1);

			if (views != null && views.Count > 0)
			{
				VFengWu view = views[0] as VFengWu;
				if (view != null)
				{
					TreeViewManager.SelectGroup(view.Planuuid, view.Groupuuid);
				}
			}
		}

		/// <summary>
		/// 选择数据变化 函数
		/// </summary>
		public void ProSelectCountChanged()
		{
			ThreadContext.InvokeOnCheck(() =>
			{
				FengWuRecordCount.SelectedCountTextStr = BFengWu.DicIndexPos.Count.ToString();

				// *************** 全部选中
				if (BFengWu.DicIndexPos.Count == BFengWu.BindingDataIndex.GetCount())
				{
					// Each branch writes IsChecked only when it differs, which avoids firing the
					// box's change events again for no change.
					if (SelectAllCheck.IsChecked == false || SelectAllCheck.IsChecked == null)
					{
						SelectAllCheck.IsChecked = true;
					}
				}
				else if (BFengWu.DicIndexPos.Count == 0)
				{
					if (SelectAllCheck.IsChecked == true || SelectAllCheck.IsChecked == null)
					{
						SelectAllCheck.IsChecked = false;
					}
				}
				else
				{
					if (SelectAllCheck.IsChecked != null)
					{
						SelectAllCheck.IsChecked = null;
					}
				}
			}, this);
		}

		/// <summary>
		/// 更新列表数据 繁忙
		/// </summary>
		public void ProUpdateGridBusy(bool isbusy)
		{
			ThreadContext.BeginInvoke(() =>
			{
				try
				{
					// Shows or hides the grid's busy state through BeginInvoke on the grid.
					CenterFengWuGrid.IsBusy = isbusy;
				}
				catch (Exception)
				{
				}
			}, CenterFengWuGrid);
		}

		/// <summary>
		/// 更新列表滚动条
		/// </summary>
		public void ProUpdateGridSrcoll()
		{
			ThreadContext.BeginInvoke(() =>
			{
				// Updates the scrollbar range and the record count from the same index count.
				CenterFengWuGrid.UpdateBindingScroll(BFengWu.BindingDataIndex.GetCount());
				FengWuRecordCount.RecordCountTextStr = BFengWu.BindingDataIndex.GetCount().ToString();
			}, CenterFengWuGrid);
		}

		/// <summary>
		/// 更新列表数据
		/// </summary>
		public void ProUpdateGridData()
		{
			// The work is queued on the thread pool and then goes through
			// ThreadContext.InvokeOnCheck before any control is touched.
			ThreadPool.QueueUserWorkItem(obj =>
			{
				try
				{
					ThreadContext.InvokeOnCheck(() =>
					{
						CenterFengWuGrid.UpdateBindingDataIndex(BFengWu.BindingDataIndex.GetCount());
						FengWuRecordCount.RecordCountTextStr = BFengWu.BindingDataIndex.GetCount().ToString();
						FengWuRecordCount.SelectedCountTextStr = BFengWu.DicIndexPos.Count.ToString();

						// An empty selection clears the editor and unchecks select-all, so the
						// editor never shows rows that are no longer selected.
						if (BFengWu.DicIndexPos.Count == 0)
						{
							Edit_FengWu.ClearData();
							SelectAllCheck.IsChecked = false;
						}

						// 加载完成执行委托函数
						if (CenterFengWuGrid.ProSelectCountChanged != null)
						{
							// Re-runs the selection-count logic so the tri-state box matches the
							// refreshed counts.
							CenterFengWuGrid.ProSelectCountChanged();
						}

					}, this);
				}
				catch (Exception ex)
				{
					MyLog.QH360.Print.Error("Error ProUpdateGridData : ", ex);
				}
			});
		}

		/// <summary>
		/// DataGrid 鼠标 MouseMove 操作
		/// </summary>
		private void CenterFengWu_PreviewMouseMove(object sender, MouseEventArgs e)
		{
			// Forwards mouse moves over the whole control to the grid, so the grid sees moves that
			// happen outside its own bounds.
			CenterFengWuGrid.ParentControl_PreviewMouseMove(sender, e);
		}
		#endregion

		#region DataGrid的静态委托函数
		private void ProCopyItem(object source, object target)
		{
			VFengWu sourceView = source as VFengWu;
			VFengWu targetView = target as VFengWu;

			// Delegates to VFengWu.Copy; both objects are expected to be VFengWu.
			sourceView.Copy(targetView);
		}

		// 获得 index 队列
		private List<string> ProGetIndexByPost(int begin, int end)
		{
			// Positions are returned only when end is below the index count: with 100 rows, end 99
			// is served and end 100 gives an empty list.
			if (BFengWu.BindingDataIndex != null && BFengWu.BindingDataIndex.GetCount() > end)
			{
				List<string> result = new List<string>();
				// The index slice holds IndexNode entries; only their Index strings are returned.
				List<IndexNode> temp = BFengWu.BindingDataIndex[begin, end];
				if (temp == null)
					return result;

				foreach (var item in temp)
				{
					result.Add(item.Index);
				}

				return result;
			}
			else
			{
				return new List<string>();
			}
		}

		// 获得 Data 队列
		private ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
		{
			// 加载数据
			return BFengWu.LoadDataByIndex(start, count);
		}

		/// <summary>
		/// Sets the row view's ProSelected flag when the grid changes that row's selection.
		/// </summary>
		private void ProSetSelectValue(object source, bool value)
		{
			VFengWu sourceView = source as VFengWu;

			sourceView.ProSelected = value;
		}

		/// <summary>
		/// Sorting rebuilds the whole index with the current where-conditions instead of sorting
		/// the rows in memory.
		/// </summary>
		private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
		{
			// 重新排序
			if (string.IsNullOrEmpty(name) || sortDirection == null)
			{
				// Without a column or direction the index is rebuilt with BFengWu.SourceLoadSorts,
				// which returns the list to its default order.
				LoadIndexHelper indexHelper = new LoadIndexHelper(QH360Global.CurrentDBKey, BFengWu.SourceWheres, BFengWu.SourceLoadSorts, new DataType[] { DataType.FengWu });
				indexHelper.LoadIndex();
			}
			else
			{
				// A column sort replaces the source sorts with this single SqlSort.
				SqlSort sqlSort = new SqlSort();
				sqlSort.ColumnName = name;
				switch (sortDirection)
				{
					case ListSortDirection.Ascending:
						sqlSort.Order = Order.Asc;
						break;

					case ListSortDirection.Descending:
						sqlSort.Order = Order.Desc;
						break;

					default:
						sqlSort.Order = Order.Asc;
						break;
				}

				// Load Index
				LoadIndexHelper indexHelper = new LoadIndexHelper(QH360Global.CurrentDBKey, BFengWu.SourceWheres,
					new List<SqlSort>() { sqlSort }, 
					new DataType[] { DataType.FengWu });

				indexHelper.LoadIndex();
			}
		}
		#endregion

		#region SelectData
		/// <summary>
		/// Holds the last result of GetSelectedData; it is cleared before a new one is built.
		/// </summary>
		private SelectedData oldSelectedDatas;
		/// <summary>
		/// 获取选中的数据
		/// </summary>
		/// <returns></returns>
		public SelectedData GetSelectedData()
		{
			if (oldSelectedDatas != null)
				oldSelectedDatas.Clear();

			oldSelectedDatas = new SelectedData();

			// Uuids is only set when at least one row is selected.
			if (BFengWu.DicIndexPos.Count > 0)
			{
				oldSelectedDatas.Uuids = new List<string>();
				foreach (var item in BFengWu.DicIndexPos.Keys)
				{
					oldSelectedDatas.Uuids.Add(item);
				}
			}

			return oldSelectedDatas;
		}

		/// <summary>
		/// 获取当前 筛选后所有的数据
		/// </summary>
		/// <returns></returns>
		public SelectedData GetCurrentAllData()
		{
			// Returns every uuid in the current filtered index, whether selected or not.
			SelectedData sel = new SelectedData()
			{
				Uuids = BFengWu.BindingDataIndex.GetAll()
			};

			return sel;
		}
		#endregion

		#region 显示报表
		/// <summary>
		/// 设置 数值列显示
		/// </summary>
		public void SetReportVisibility(bool b)
		{
			// Report mode shows the five numeric report columns, and any other mode collapses
			// them.
			Visibility vis;

			// 报表模式
			if (b)
			{
				vis = Visibility.Visible;
			}
			// 非报表模式
			else
			{
				vis = Visibility.Collapsed;
			}

			// Each column is written only when its visibility changes, which avoids needless
			// layout updates.
			if (RCpc.Visibility != vis)
				RCpc.Visibility = vis;

			if (RClick.Visibility != vis)
				RClick.Visibility = vis;

			if (RCost.Visibility != vis)
				RCost.Visibility = vis;

			if (RCtr.Visibility != vis)
				RCtr.Visibility = vis;

			if (RImpression.Visibility != vis)
				RImpression.Visibility = vis;
		}
		#endregion

		#region Command
		/// <summary>
		/// One popup instance serves every header filter button on this control.
		/// </summary>
		private PopupFilter popupFilter = new PopupFilter();

		#region 文字查询操作
		// 要素转文字查询
		private void Button_Search_Click(object sender, RoutedEventArgs e)
		{
			bool isExact;
			// IsChecked is a nullable bool, so only an explicit true turns on exact search.
			if (CheckBox_AccurateSearch.IsChecked == true)
			{
				isExact = true;
			}
			else
			{
				isExact = false;
			}

			List<string> lines = TextBox_SearchValue.GetLines();
			// Nothing happens when the search box has no lines, so an empty search leaves the
			// current filters in place.
			if (lines.Count > 0)
			{
				MainManager.SetFilterText(QH360Global.CurrentDBKey, DataType.FengWu, lines, isExact);

				// Text search refreshes with false, while the header filter and close handlers
				// pass true.
				MainManager.FreshDisplay(QH360Global.CurrentDBKey, DataType.FengWu, QH360Global.FilterArgs, false);
			}
		}

		// 要素转文字查询
		void TextBox_SearchValue_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				// Return in the search box runs the same path as clicking the search button.
				this.Button_Search_Click(this.Button_Search, null);
			}
		}
		#endregion

		#region key编辑
		/// <summary>
		/// Key 编辑器载入状态
		/// </summary>
		private void Edit_FengWu_Loaded(object sender, RoutedEventArgs e)
		{
		}
		#endregion

		#region 按钮筛选关键字字符文字
		// 清除筛选条件，并刷新显示
		void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
		{
			// Removes every FengWu filter and then rebuilds the list.
			MainManager.CloseFilterAll(QH360Global.CurrentDBKey, DataType.FengWu);

			MainManager.FreshDisplay(QH360Global.CurrentDBKey, DataType.FengWu, QH360Global.FilterArgs, true);
		}

		// 模板关闭 事件
		void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
		{
			MainManager.CloseFilterTemplate();

			// 当前头部筛选条件，刷新显示
			MainManager.FreshDisplay(QH360Global.CurrentDBKey, DataType.FengWu, QH360Global.FilterArgs, true);
		}

		// 头部 关闭事件
		void Filter_LabelControl_FilterHeaderCloseEvent(object sender, RoutedEventArgs e)
		{
			// The sender's string form names the header filter that is removed.
			MainManager.CloseFilterHeader(DataType.FengWu, sender.ToString());

			// 当前头部筛选条件，刷新显示
			MainManager.FreshDisplay(QH360Global.CurrentDBKey, DataType.FengWu, QH360Global.FilterArgs, true);
		}

		// 文字 关闭事件
		void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
		{
			// Removes only the text search, then rebuilds the list with the remaining filters.
			MainManager.CloseFilterText(DataType.FengWu);

			// 当前头部筛选条件，刷新显示
			MainManager.FreshDisplay(QH360Global.CurrentDBKey, DataType.FengWu, QH360Global.FilterArgs, true);
		}
		#endregion

		#region 保存函数 全选命令
		/// <summary>
		/// 保存函数
		/// </summary>
		private void SaveData()
		{

		}

		/// <summary>
		/// 全选命令 是否可执行
		/// </summary>
		private void binding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Select-all is always available.
			e.CanExecute = true;
		}

		/// <summary>
		/// 全选命令 执行
		/// </summary>
		private void binding_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			SelectAll();
		}
		#endregion

		#region 全选 事件
		/// <summary>
		/// 全选
		/// </summary>
		private void CheckBox_Checked(object sender, RoutedEventArgs e)
		{
			SelectAll();
		}

		/// <summary>
		/// 取消全选
		/// </summary>
		private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
		{
			UnSelectAll();
		}

		/// <summary>
		/// 取消全选
		/// </summary>
		private void UnSelectAll()
		{
			// The count check makes a repeated call a no-op, so setting the box to false again
			// cannot start another clear.
			if (BFengWu.DicIndexPos.Count != 0)
			{
				BFengWu.DicIndexPos.Clear();

				// After the selection changes, BFengWu is asked to refresh the bound rows, and
				// LoadData then clears the editor since nothing is selected.
				BFengWu.BindingDataUpdate(QH360Global.CurrentDBKey);
				LoadData();
				ThreadContext.InvokeOnCheck(() =>
				{
					SelectAllCheck.IsChecked = false;
				}, this);
			}
		}

		/// <summary>
		/// 全选
		/// </summary>
		private void SelectAll()
		{
			// Skips the work when every row is already selected, so a repeat Checked event does
			// nothing.
			if (BFengWu.DicIndexPos.Count != BFengWu.BindingDataIndex.GetCount())
			{
				// The map is cleared first, so adding every uuid again cannot throw on a duplicate
				// key.
				BFengWu.DicIndexPos.Clear();

				// 获得全部 索引
				List<string> uuids = BFengWu.BindingDataIndex.GetAll();
				// 添加所有索引
				if (uuids != null && uuids.Count > 0)
				{
					foreach (var item in uuids)
					{
						// Only the keys matter for selection; each uuid gets the value 0.
						BFengWu.DicIndexPos.Add(item, 0);
					}
				}

				BFengWu.BindingDataUpdate(QH360Global.CurrentDBKey);
				LoadData();
				// While BFengWu.LoadComplate is false the box is set to null instead of true.
				if (BFengWu.LoadComplate)
				{
					ThreadContext.InvokeOnCheck(() =>
					{
						SelectAllCheck.IsChecked = true;
					}, this);
				}
				else
				{
					ThreadContext.InvokeOnCheck(() =>
					{
						SelectAllCheck.IsChecked = null;
					}, this);
				}
			}
		}
		#endregion
		#endregion
	}
}
