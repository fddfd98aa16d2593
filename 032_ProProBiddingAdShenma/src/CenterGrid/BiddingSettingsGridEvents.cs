/*
 * Event handlers and data loading for the Shenma bidding grid, driven by two shared structures in
 * BiddingSettingsDataHelper: BindingDataIndex, the ordered list of keyword ids shown, and
 * DicIndexPos, the selected ids mapped to their positions. The list view asks for id ranges and
 * pages of rows, and LoadDataByIndex builds each page by merging bid settings, keyword details and
 * cached ranks into MBidKeywordView rows. Selection flows through SelectAll, UnSelectAll and the
 * tri-state select-all box, which ProSelectCountChanged keeps in step with DicIndexPos. Sort,
 * filter and search handlers change the sort or filter state, then reload through loadDataView.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MelriRio;
using MelriRio.Component;
using MelriRio.Controls;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Shenma;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Shenma.Control;
using Pro.ProBiddingAd.Shenma.Model;
using Pro.Bll;
using Pro.PromotePlatformShenma;
using Pro.Bll.Shenma;
using Pro.Bll.Bidding;

#endregion

namespace Pro.ProBiddingAd.Shenma.CenterGrid
{
	/// <summary>
	///     Interaction logic for BiddingSettings.xaml
	/// </summary>
	public partial class BiddingSettings
	{
		#region impl

        public void ProSelectCountChanged()
        {
            // Runs on the UI thread and maps the selection to the three checkbox states: all rows
            // selected gives true, none gives false, and any other count gives null
            // (indeterminate). Each state is written only when it differs, so the Checked and
            // Unchecked handlers are not raised again for a value the box already has; SelectAll
            // and UnSelectAll also return early when the counts already match.
            ThreadContext.InvokeOnCheck(new Action(
                 () =>
                 {
                     GroupRecordCount.SelectedCountTextStr = BiddingSettingsDataHelper.DicIndexPos.Count.ToString();
                     if (BiddingSettingsDataHelper.DicIndexPos.Count == BiddingSettingsDataHelper.BindingDataIndex.GetCount())
                     {
                         if (SelectAllCheck.IsChecked == false || SelectAllCheck.IsChecked == null)
                         {
                             SelectAllCheck.IsChecked = true;
                         }
                     }
                     else if (BiddingSettingsDataHelper.DicIndexPos.Count == 0)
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
                 }), this);
        }

        public void ProUpdateGridData()
        {
            // Pushes the current total row count to the list view and refreshes both counters.
            // Only the empty-selection case resets the select-all box here; the all-selected and
            // partial cases are left to ProSelectCountChanged.
            ThreadContext.InvokeOnCheck(new Action(
                 () =>
                 {
                     this.MyListView.UpdateBindingDataIndex(BiddingSettingsDataHelper.BindingDataIndex.GetCount());
                     this.GroupRecordCount.RecordCountTextStr = BiddingSettingsDataHelper.BindingDataIndex.GetCount().ToString();
                     this.GroupRecordCount.SelectedCountTextStr = BiddingSettingsDataHelper.DicIndexPos.Count.ToString();
                     if (BiddingSettingsDataHelper.DicIndexPos.Count == 0)
                     {
                         this.SelectAllCheck.IsChecked = false;
                     }
                 }), this);
        }

		private void CenterGroup_PreviewMouseMove(object sender, MouseEventArgs e)
		{
			// The grid's parent forwards mouse moves to the list view, which handles them in its
			// own code.
			MyListView.ParentControl_PreviewMouseMove(sender, e);
		}

		private void ProCopyItem(object source, object target)
		{
			// Both arguments are expected to be MBidKeywordView rows; the state of source is
			// copied onto target.
			MBidKeywordView sourcekeyword = source as MBidKeywordView;
			MBidKeywordView targetkeyword = target as MBidKeywordView;
			sourcekeyword.Copy(targetkeyword);
		}

		private List<string> ProGetIndexByPost(int begin, int end)
		{
			List<string> results = new List<string>();
			// Returns ids only when end is a valid position, i.e. the count is greater than end;
			// with 10 rows, begin 2 and end 9 yields eight ids, while end 10 yields an empty list.
			if (BiddingSettingsDataHelper.BindingDataIndex != null && BiddingSettingsDataHelper.BindingDataIndex.GetCount() > end)
			{
				List<IndexNode> indexNodes = BiddingSettingsDataHelper.BindingDataIndex[begin, end];
				if (indexNodes == null)
				{
					return results;
				}

				foreach (IndexNode node in indexNodes)
				{
					results.Add(node.Index);
				}
				return results;
			}
			return results;
		}

		///<summary>
		/// 根据索引加载数据
		///</summary>
		///<param name="start"></param>
		///<param name="count"></param>
		private System.Collections.ObjectModel.ObservableCollection<object> ProLoadDataByPost(int start, int count, List<string> indexs)
		{
			return LoadDataByIndex(start, count, indexs);
		}

		/// <summary>
		/// 实现设置选中状态的方法。
		/// </summary>
		/// <param name="source"></param>
		/// <param name="value"></param>
		private void ProSetSelectValue(object source, bool value)
		{
			// The argument is expected to be an MBidKeywordView row.
			MBidKeywordView keyword = source as MBidKeywordView;
			keyword.ProSelected = value;
		}

		/// <summary>
		/// 排序
		/// </summary>
		/// <param name="name"></param>
		/// <param name="sortDirection"></param>
		private void ProSortBindingDataIndex(string name, ListSortDirection? sortDirection)
		{
			// Sorting is not done in memory: a direction sets the column and order on aSqlSort,
			// and null replaces it with a new SqlSort so no column is set. The rows are then
			// reloaded through loadDataView so that the new order takes effect.
			if (sortDirection != null)
			{
				switch ((ListSortDirection)sortDirection)
				{
					case ListSortDirection.Ascending:
						{
							aSqlSort.ColumnName = name;
							aSqlSort.Order = Order.Asc;
							break;
						}
					case ListSortDirection.Descending:
						{
							aSqlSort.ColumnName = name;
							aSqlSort.Order = Order.Desc;
							break;
						}
				}
			}
			else
			{
				aSqlSort = new SqlSort();
			}
			loadDataView(isLeftTreeView);
		}


		private System.Collections.ObjectModel.ObservableCollection<object> LoadDataByIndex(int start, int count, List<string> indexs)
		{
			List<string> newindexs = new List<string>();
			// Collects the ids at positions start to start+count-1, stopping at the end of the
			// index; with 25 rows, start 20 and count 10 gives positions 20 to 24, which is five
			// ids. The ids are also appended to the caller's indexs list, which serves as a second
			// output.
			for (int i = start; i < start + count; i++)
			{
				if (i >= BiddingSettingsDataHelper.BindingDataIndex.GetCount())
				{
					break;
				}
				var tempindex = BiddingSettingsDataHelper.BindingDataIndex[i];
				if (tempindex != null)
				{
					newindexs.Add(tempindex.Index);
				}
			}
			indexs.AddRange(newindexs);

			System.Collections.ObjectModel.ObservableCollection<object> temps = new System.Collections.ObjectModel.ObservableCollection<object>();
			List<MBidKeywordView> tempviews = new List<MBidKeywordView>();

			// An empty page also drops the previously kept page in this.tempviews.
			if (newindexs == null || newindexs.Count == 0)
			{
				if (this.tempviews != null)
				{
					this.tempviews = null;
				}
				return temps;
			}

			// Bid settings for the page are read from the route connection; they supply both the
			// per-account grouping below and the bid fields of each row.
			List<MBiddingAll> ikeyWordList = BBidding.GetMBiddingAllByKeywordIds(new DBKey() { Type = DBType.Connection_Shenma_PC_Route }, newindexs);
			List<VKeyWord> keyWordList = new List<VKeyWord>();

			//获取所有任务
			List<MTask> tasks = BTask.GetLastTasks(new DBKey() { Type = DBType.Connection_Shenma_PC_Route }, null);

			// On an account's key (the account tree's: DBType.Bidding with the account; a folder node's names none) the keyword details come from aDBKey in one query.
			// Otherwise they are read per account: the accounts are taken from the bid settings,
			// so a keyword with no bid setting on the route connection gets no details here.
			if (aDBKey.Type == DBType.Bidding && aDBKey.Key != null)
			{
				keyWordList = BKeyWord.GetBiddingList(aDBKey, newindexs);
			}
			else
			{
				Dictionary<long, List<long>> dict = new Dictionary<long, List<long>>();

				// Groups keyword ids by account id, but each per-account query below is still
				// given the whole page's id list.
				foreach (MBiddingAll item in ikeyWordList)
				{
					if (dict.ContainsKey(item.AccountId))
					{
						dict[item.AccountId].Add(item.KeywordId);
					}
					else
					{
						dict[item.AccountId] = new List<long>() { item.KeywordId };
					}
				}

				foreach (var id in dict.Keys)
				{
					var list = BKeyWord.GetBiddingList(new DBKey() { Type = DBType.Connection_Shenma_PC, Key = id.ToString() }, newindexs);
					if (list != null && list.Count > 0)
					{
						keyWordList.AddRange(list);
					}
				}
			}

			if (keyWordList == null)
			{
				if (this.tempviews != null)
				{
					this.tempviews = null;
				}
				return temps;
			}

			// Builds one row per id in page order, so a row exists even when neither source has
			// the id. Each id must be a numeric string, since Convert.ToInt64 throws on any other
			// text; when several details share an id, Find takes the first.
			foreach (string bin in newindexs) 
			{
				long keywordId = Convert.ToInt64(bin);

				VKeyWord keyWord = keyWordList.Find(
				delegate(VKeyWord c)
				{
					return c.KeyWordID == keywordId;
				});

				MBidKeywordView model = new MBidKeywordView();
				model.BiddingPause = EBiddingPause.Default;
				if (keyWord != null)
				{

                    if (dicAccountName.ContainsKey(keyWord.AccountID))
                    {
                        model.AccountName = dicAccountName[keyWord.AccountID];
                    }
                    model.AccountId = keyWord.AccountID.ToString();
                    model.Keyworduuid = keyWord.KeyWorduuid;
					model.KeyWordID = keyWord.KeyWordID;
					model.KeyWord = keyWord.KeyWord; ;
					model.PlanId = keyWord.PlanID;
					model.GroupID = keyWord.GroupID;
					model.PlanName = keyWord.VPlanName;
					model.GroupName = keyWord.VGroupName;
					model.Price = keyWord.Price;
					model.PriceRatio = Convert.ToDouble(keyWord.VPriceRatio);
					model.MobilePrice = keyWord.Price;
					model.MatchType = keyWord.MatchType;
					model.OnlineStatus = keyWord.OnlineStatus;
					model.Quality = keyWord.Quality;
					model.MobileQuality = keyWord.Quality;
					model.GroupPrice = keyWord.GroupPrice;

					model.SnapShotPath = keyWord.SnapShotPath;
					model.MobileSnapShotPath = keyWord.MobileSnapShotPath;

					// The first segment before '-' turns on exactly one of the two rank-view
					// flags; any other value leaves both flags as they are.
					if (!string.IsNullOrEmpty(model.BiddingShowSetting))
					{
						string[] strsArr = model.BiddingShowSetting.Split('-');
						if (strsArr[0] == "搜索")
						{
							model.IsLookRankEnabled = true;
							model.IsLookMobileRankEnabled = false;
						}
						else if (strsArr[0] == "移动")
						{
							model.IsLookRankEnabled = false;
							model.IsLookMobileRankEnabled = true;
						}
					}

					// These ad URLs from the last rank check are kept only when the keyword has no
					// bid setting; otherwise the bid setting's URLs replace them further down.
					var tempchckrank = lastCheckRank.GetModel(keyWord.AccountID, keyWord.KeyWordID);
					if (tempchckrank != null)
					{
						model.PreAdUrl = tempchckrank.PreAdUrl;
						model.LastAdUrl = tempchckrank.LastAdUrl;
					}
				}

				MBiddingAll biddingModel = ikeyWordList.Find(
				delegate(MBiddingAll c)
				{
					return c.KeywordId == keywordId;
				});

				// Bid-setting values overwrite the account, price and rank fields taken from the
				// keyword details. Name, plan and group are filled from the bid setting only when
				// no keyword details were found.
				if (biddingModel != null)
				{
					model.Biddinguuid = biddingModel.Biddinguuid;
					model.Type = biddingModel.Type;
					model.MinBid = biddingModel.MinBid;
					model.MaxBid = biddingModel.MaxBid;
					model.AdRankBegin = biddingModel.AdRankBegin;
					model.AdRankEnd = biddingModel.AdRankEnd;
					model.BrRegion = biddingModel.BRRegion;
					model.SnapShotRegion = biddingModel.BRRegion;

                    if (dicAccountName.ContainsKey(biddingModel.AccountId))
                    {
                        model.AccountName = dicAccountName[biddingModel.AccountId];
                    }
                    model.AccountId = biddingModel.AccountId.ToString();
                    if (keyWord == null)
					{
						model.KeyWordID = biddingModel.KeywordId;
						model.KeyWord = biddingModel.Keyword;

						model.PlanName = biddingModel.Campaign;
						model.GroupName = biddingModel.AdGroupName;
					}
					MTask task = tasks.Find(t => t.Biddinguuid == biddingModel.Biddinguuid);

					model.BiddingPause = biddingModel.BiddingPause;
					model.BiddingStatus = biddingModel.BiddingStatus;

					model.FolderName = biddingModel.FolderName;

					// The change marker compares the initial price with the current price: equal
					// gives "0", a drop gives "-1", and a rise gives "1". For example, an initial
					// price of 1.50 and a current price of 1.20 gives "-1".
					if (biddingModel.InitPrice == biddingModel.CurrentPrice)
					{
						model.PCPriceChange = "0";
					}
					else
					{
						model.PCPriceChange = biddingModel.InitPrice > biddingModel.CurrentPrice ? "-1" : "1";
					}

					if (biddingModel.InitMobilePrice == biddingModel.MobilePrice)
					{
						model.MobilePriceChange = "0";
					}
					else
					{
						model.MobilePriceChange = biddingModel.InitMobilePrice > biddingModel.MobilePrice ? "-1" : "1";
					}

					//出价方式
					if (biddingModel.Ways.Equals(EBiddingWays.Rank) || biddingModel.Ways.Equals(EBiddingWays.RankTop))
					{
						model.Price = biddingModel.CurrentPrice;
						if (biddingModel.MobilePrice != 0)
						{
							model.MobilePrice = biddingModel.MobilePrice;
						}
						model.PostionType = biddingModel.CurrentPostion;
						model.CurrentRank = biddingModel.CurrentRank;
						// A rank is cached only when the keyword has no entry yet. Because the
						// cached entry is applied to the row after this block, the first rank
						// cached for a keyword is the one shown on later loads.
						if (!dicRanks.ContainsKey(model.KeyWordID.ToString()))
						{
							dicRanks[model.KeyWordID.ToString()] = new MBidKeywordRank()
							{
								PostionType = model.PostionType,
								Rank = model.CurrentRank
							};
						}
					}
					else if (biddingModel.Ways.Equals(EBiddingWays.MobileRank) || biddingModel.Ways.Equals(EBiddingWays.MobileRankTop))
					{
						model.Price = biddingModel.CurrentPrice;
						if (biddingModel.MobilePrice != 0)
						{
							model.MobilePrice = biddingModel.MobilePrice;
						}
						model.MobilePostionType = biddingModel.CurrentPostion;
						model.CurrentMobileRank = biddingModel.CurrentRank;
						if (!dicMobileRanks.ContainsKey(model.KeyWordID.ToString()))
						{
							dicMobileRanks[model.KeyWordID.ToString()] = new MBidKeywordRank()
							{
								PostionType = model.MobilePostionType,
								Rank = model.CurrentMobileRank
							};
						}
					}

					model.InitPrice = biddingModel.InitPrice;
					model.InitMobilePrice = biddingModel.InitMobilePrice;

					model.Ways = biddingModel.Ways;
					model.Status = biddingModel.CompleteStatus;

					model.PreAdUrl = biddingModel.PreAdUrl;
					model.BidUrl = biddingModel.BidUrl;
					model.LastAdUrl = biddingModel.LastAdUrl;

					// Snapshot paths fall back to the loaded path caches only when the keyword
					// details supplied none.
					if (string.IsNullOrEmpty(model.SnapShotPath))
					{
						if (loadDataSnaptPath.ContainsKey(biddingModel.KeywordId.ToString()))
						{
							model.SnapShotPath = loadDataSnaptPath[biddingModel.KeywordId.ToString()];
						}
					}
					if (string.IsNullOrEmpty(model.MobileSnapShotPath))
					{
						if (loadDataSnaptMobilePath.ContainsKey(biddingModel.KeywordId.ToString()))
						{
							model.MobileSnapShotPath = loadDataSnaptMobilePath[biddingModel.KeywordId.ToString()];
						}
					}

					if (PCrankchangeDictionary.ContainsKey(model.KeyWordID.ToString()))
					{
						model.RankChange = PCrankchangeDictionary[model.KeyWordID.ToString()];
					}

					if (mobileRankChangeDictionary.ContainsKey(model.KeyWordID.ToString())) 
					{
						model.MobileRankChange = mobileRankChangeDictionary[model.KeyWordID.ToString()];
					}
				}


				// Applied to every row, including rows without a bid setting, so a cached rank
				// still shows for them.
				if (dicRanks.ContainsKey(model.KeyWordID.ToString()))
				{
					model.PostionType = dicRanks[model.KeyWordID.ToString()].PostionType;
					model.CurrentRank = dicRanks[model.KeyWordID.ToString()].Rank;
				}

				if (dicMobileRanks.ContainsKey(model.KeyWordID.ToString()))
				{
					model.MobilePostionType = dicMobileRanks[model.KeyWordID.ToString()].PostionType;
					model.CurrentMobileRank = dicMobileRanks[model.KeyWordID.ToString()].Rank;
				}

				// Records the row's completion status per keyword id; rows without a bid setting
				// record the model's default Status.
				dicExceptions[model.KeyWordID.ToString()] = model.Status;

				temps.Add(model);
				tempviews.Add(model);

			}
			// Both source lists are emptied once all rows are built, and the new page replaces
			// this.tempviews; temps and tempviews hold the same row objects.
			ikeyWordList.Clear();
			keyWordList.Clear();

			this.tempviews = tempviews;
			return temps;
		}

		private void binding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// The select-all command is always enabled; executing it runs the same SelectAll as
			// checking the box.
			e.CanExecute = true;
		}

		private void binding_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			SelectAll();
		}


		///<summary>
		/// 全选
		///</summary>
		///<param name="sender"></param>
		///<param name="e"></param>
		private void CheckBox_Checked(object sender, RoutedEventArgs e)
		{
			SelectAll();
		}

		///<summary>
		/// 全不选
		///</summary>
		///<param name="sender"></param>
		///<param name="e"></param>
		private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
		{
			UnSelectAll();
		}

		private void UnSelectAll()
		{
			// Returns early when nothing is selected, so the Unchecked event raised when
			// ProSelectCountChanged writes false does no extra work.
			if (BiddingSettingsDataHelper.DicIndexPos.Count == 0)
			{
				return;
			}
			BiddingSettingsDataHelper.DicIndexPos.Clear();
			// After the selection is cleared, the bound data is refreshed for the current key
			// before the box is set on the UI thread.
			BiddingSettingsDataHelper.BindingDataUpdate(aDBKey);
			ThreadContext.InvokeOnCheck(() =>
			{
				SelectAllCheck.IsChecked = false;
			}, this);
		}

		private void SelectAll()
		{
			// Does nothing when every row is already selected, which stops the Checked event
			// raised from ProSelectCountChanged from looping back here.
			if (BiddingSettingsDataHelper.DicIndexPos.Count != BiddingSettingsDataHelper.BindingDataIndex.GetCount())
			{
				// The dictionary is cleared first because Add throws on a key it already holds.
				// The walk then maps each id to its position from 0; for example, ids 11, 12 and
				// 13 become {11:0, 12:1, 13:2}. Ids in the index must therefore be unique.
				BiddingSettingsDataHelper.DicIndexPos.Clear();
				var node = BiddingSettingsDataHelper.BindingDataIndex.ListDynamic.GetFirst();
				int index = 0;
				while (node != null)
				{
					BiddingSettingsDataHelper.DicIndexPos.Add(node.Data.Index, index);
					index++;
					node = node.Next;
				}

				BiddingSettingsDataHelper.BindingDataUpdate(aDBKey);
				ThreadContext.InvokeOnCheck(() =>
				{
					SelectAllCheck.IsChecked = true;
				}, this);
			}
		}

		private void Filter_LabelControl_FilterClearEvent(object sender, RoutedEventArgs e)
		{
			// Clears both the text filter and the template filter. It then reloads the
			// quick-search settings into the left search view and reloads the rows with argument
			// true.
			Filter_LabelControl.FilterTextContext = string.Empty;
			Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
			Filter_LabelControl.FilterTemplateContext = string.Empty;
			Filter_LabelControl.FilterTemplateVisibility = Visibility.Collapsed;
			TextBox_SearchValue.ClearValue();

			QuickSearchManager quickSearch = new QuickSearchManager();

			quickSearch.LoadingSetting(this.LeftSearchView);

			loadDataView(true);
		}

		private void Binding_TreeSearch_event_Selected(object sender, EventArgs e)
		{
			// The sender carries the search hit. On the account tree, a plan hit matches a plan by
			// ItemID, and a group hit finds its plan by ParentID and then the group by ItemID. The
			// collapsed parents are expanded before the match is selected, and the search stops at
			// the first match. A hit with no match changes nothing.
			SearchModel entity = sender as SearchModel;
			if (isLeftTreeView)
			{
				foreach (MyTreeViewItem account in LeftRecordView.Items)
				{
					if (account.ItemId == entity.AccountID)
					{
						foreach (MyTreeViewItem plan in account.Items)
						{
							if (entity.ModelType == ESearchModelType.Plan && entity.ItemID == plan.ItemId)
							{
								if (!account.IsExpanded)
								{
									account.IsExpanded = true;
								}
								plan.IsSelected = true;
								return;
							}
							if (entity.ModelType == ESearchModelType.Group && entity.ParentID == plan.ItemId)
							{
								foreach (MyTreeViewItem item in plan.Items)
								{
									if (entity.ItemID == item.ItemId)
									{
										if (!account.IsExpanded)
										{
											account.IsExpanded = true;
										}
										if (!plan.IsExpanded)
										{
											plan.IsExpanded = true;
										}
										item.IsSelected = true;
										return;
									}
								}
							}
						}
					}
				}
			}
			else
			{
				// On the folder tree only top-level folders are compared, by ItemID.
				foreach (MyTreeViewItem folder in this.BiddingFolderView.Items)
				{
					if (folder.ItemId == entity.ItemID)
					{
						folder.IsSelected = true;
						return;
					}
				}
			}
		}

		private void Filter_LabelControl_FilterTextCloseEvent(object sender, RoutedEventArgs e)
		{
			// Clears only the text filter and keeps any template filter before reloading.
			Filter_LabelControl.FilterTextContext = string.Empty;
			Filter_LabelControl.FilterTextVisibility = Visibility.Collapsed;
			TextBox_SearchValue.ClearValue();
			loadDataView(true);
		}

		private void Filter_LabelControl_FilterTemplateCloseEvent(object sender, RoutedEventArgs e)
		{
			Filter_LabelControl.FilterTemplateContext = string.Empty;
			Filter_LabelControl.FilterTemplateVisibility = System.Windows.Visibility.Collapsed;
			// Closing the template filter also reloads the quick-search settings into the left
			// search view, as the full clear does.
			QuickSearchManager quickSearch = new QuickSearchManager();
			quickSearch.LoadingSetting(this.LeftSearchView);

			loadDataView(true);
		}

		private void ArrowPanel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Both buttons end up visible, whatever their state before the resize.
			But_Modify.Visibility = Visibility.Collapsed;
			But_MathType.Visibility = Visibility.Collapsed;

			But_Modify.Visibility = Visibility.Visible;
			But_MathType.Visibility = Visibility.Visible;
		}

		private void copy_keyword_Click(object sender, RoutedEventArgs e)
		{
			// The selection is sent as keyword ids. The keywords are read from the keyword table
			// on an account's key, and from the bid settings on any other key.
			List<string> indexs = MyListView.SelectedIndexs;

			// The keywords are sent by id. Nothing is copied when no row is selected or when the
			// lookup yields no text.
			if (indexs.Count <= 0)
			{
				return;
			}
			List<string> keywords = new List<string>();

			if (aDBKey.Type == DBType.Bidding && aDBKey.Key != null)
			{
				keywords = BKeyWord.GetKeyword(aDBKey, indexs.ToArray());
			}
			else
			{
				keywords = BBidding.GetKeywords(aDBKey, indexs.ToArray());
			}

			string text = string.Empty;
			if (keywords != null)
			{
				// Each keyword is followed by a CRLF; for example, "a" and "b" become
				// "a\r\nb\r\n", trailing break included.
				foreach (string kw in keywords)
				{
					text += kw + "\r\n";
				}
			}

			if (!string.IsNullOrEmpty(text))
			{
				System.Windows.Clipboard.SetText(text);
			}
		}

		private void GridTextBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			TextBox textbox = sender as TextBox;
			if (textbox == null)
			{
				return;
			}
			// Marking the event handled keeps the mouse-down from reaching the text box. Without
			// this, the click would place the caret and clear the select-all just applied.
			textbox.Focus();
			textbox.SelectAll();
			e.Handled = true;
		}

		private void Grid_Spliter_CloseEvent(object sender, RoutedEventArgs e)
		{
		}

		private void Grid_Spliter_OpenEvent(object sender, RoutedEventArgs e)
		{
		}

		private void TextBox_SearchValue_KeyUp(object sender, KeyEventArgs e)
		{

			// Enter starts a search only while the box is not in multi-line mode, so in multi-line
			// mode Enter still adds a line.
			if (e.Key == Key.Return && !TextBox_SearchValue.IsMultipleLines())
			{
				Button_Search_Click(Button_Search, new RoutedEventArgs());
			}
		}

		#endregion
	}
}
