/*
 * Filters, caches and reloads bidding records for the Sogou bidding settings view. Each data load
 * starts from loadDataView, which sets a fresh _loadDataToken, copies the current UI state into an
 * MDataView and queues one of two loaders on the thread pool. GetBiddingCheckedWheres turns that
 * request's copied plan-to-group map into one grouped condition. Deleting a folder asks for
 * confirmation, then reloads folders and either rebinds the list or calls loadDataView again.
 */
using Pro.Common;
using MelriRio;
using Pro.ProBiddingAd.Sogou.Common;
using Pro.ProBiddingAd.Sogou.Control;
using Pro.ProjectInterfaces;
using System.Windows;
using System.Windows.Controls;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Bll.Bidding;
using ICSharpCode.AvalonEdit;
using Pro.ProBiddingAd.Common;
using Pro.PromotePlatformSogou;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Pro.Model.TreeModels;
using Pro.Bll.Sogou;
using Jwsem.Tracking;

namespace Pro.ProBiddingAd.Sogou.CenterGrid
{
	public partial class BiddingSettings
	{
		/// <summary>
		/// Builds one grouped condition from data's copy of _dicPlanGroups. A plan with ad groups adds
		/// its group IDs. A plan with no groups adds its own ID, but only if it appears in data's copy
		/// of TreeItemList. For example, A→[g1,g2] and B→[] gives KEYPLANID IN (B) OR ADGROUPID IN (g1,g2).
		/// </summary>
		private void GetBiddingCheckedWheres(MDataView data, List<SqlWhere> wheres)
		{
			// With no plan groups in the request, no condition is added.
			if(data.PlanGroups == null || data.PlanGroups.Count <1)
				return ;

			List<string> listGrouped = new List<string> ();
			List<string> listEssencePlan = new List<string> ();

			foreach (string key in data.PlanGroups.Keys) {

				// A null or empty group list means the plan is filtered by its own ID instead.
				if (data.PlanGroups [key]!= null && data.PlanGroups [key].Count > 0) {
					listGrouped.AddRange(data.PlanGroups [key]);
				} 
				else if(data.TreeItems != null && data.TreeItems.Count > 0 && data.TreeItems.Exists(t=>t.ItemId == key)){
					listEssencePlan.Add (key);
				}
			}
		
			var where = new SqlWhere ();
			where.Connection = ConnectionSign.And;
			where.Wheres = new List<SqlWhere> ();
			if (listEssencePlan.Count > 0) {
				where.Wheres.Add (new SqlWhere{Connection=ConnectionSign.And,
					ColumnName=EBidding.SOGOU_KEYPLANID.ToString(),
					Search=SearchSign.In,
					Value=listEssencePlan.ToArray()
				});
			}

			// Or when a plan condition comes first, so a row matches either list; otherwise this
			// is the only inner condition.
			if (listGrouped.Count > 0) {
				where.Wheres.Add (new SqlWhere{Connection=listEssencePlan.Count>0?ConnectionSign.Or:ConnectionSign.And,
					ColumnName=EBidding.SOGOU_ADGROUPID.ToString(),
					Search=SearchSign.In,
					Value=listGrouped.ToArray()
				});
			}

			// An empty wrapper is never added.
			if(where.Wheres.Count > 0)
			wheres.Add (where);
		}

		void loadBiddinguuidData(){
			// The query runs on a pool thread, so the caller returns at once.
			System.Threading.ThreadPool.QueueUserWorkItem (new System.Threading.WaitCallback (_loadBiddinguuidData));
		}

		void _loadBiddinguuidData (object value)
		{
			// The cache is emptied first, so if the query returns null or no rows it stays empty.
			BiddinguuidManager.DicClear ();
			// Only the keyword ID and bidding UUID columns are requested, since only these fill
			// the cache.
			var list = BBidding.GetList (aDBKeyBid, null, null, null, null, new EBidding[]{ EBidding.SOGOU_KEYWORDID, EBidding.BIDDINGUUID });
			if (list != null && list.Count > 0) {
				foreach (var m in list) {
					BiddinguuidManager.DicAdd (m.KeywordId.ToString (), m.Biddinguuid);
				}
			}
		}

		public void DeleteFolderExcute(object sender)
		{
			var treeview = sender as MyTreeViewItem;
			// Any sender that is not a bidding folder item is ignored.
			if (treeview == null || treeview.ItemType != TreeItemType.BiddingFolder)
				return;

			if (MessageDialog.Show ("是否要删除文件夹[" + treeview.Header + "]?", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes) {
					

					// If Delete returns false, nothing is reloaded.
					if (BFolder.Delete (aDBKeyBid, treeview.ItemId)) {

						reloadfolder ();

						if(aDBKey.Type == DBType.BiddingSupervise){
							MyListView.Rebinding();
						}
						else {
							loadDataView ();				
						}
					}
				}
		}
		void loadDataView(bool isLeftTree=true)
		{
			// The value used is isLeftTreeView; the argument passed in is replaced.
			isLeftTree = isLeftTreeView;
			// A new token on each call is kept in the field and copied into the request.
			_loadDataToken = MyTools.NewGuid();

			MDataView data;
			// With items in TreeItemList, the first one is the Tree. Both branches copy
			// _dicPlanGroups and TreeItemList, so the pool thread reads copies rather than the
			// live collections.
			if (TreeItemList != null && TreeItemList.Count > 0) {

				if (isLeftTree) {
					data = new MDataView
					{
						LoadDataToken = _loadDataToken,
						IsExact = CheckBox_ExactSearch.IsChecked.HasValue && CheckBox_ExactSearch.IsChecked.Value,
						Tree = TreeItemList[0],
						Search = LeftSearchView.SelectedItem as MyTreeViewItem,
						SearchValue = TextBox_SearchValue.GetLines(),
						PlanGroups = _dicPlanGroups.ToDictionary(p => p.Key, p => new List<string>(p.Value)),
						TreeItems = new List<MyTreeViewItem>(TreeItemList)
					};
				} else {
					data = new MDataView
					{
						LoadDataToken = _loadDataToken,
						IsExact = CheckBox_ExactSearch.IsChecked.HasValue && CheckBox_ExactSearch.IsChecked.Value,
						Tree = TreeItemList[0],
						Search = LeftSearchView.SelectedItem as MyTreeViewItem,
						SearchValue = TextBox_SearchValue.GetLines(),
						PlanGroups = _dicPlanGroups.ToDictionary(p => p.Key, p => new List<string>(p.Value)),
						TreeItems = new List<MyTreeViewItem>(TreeItemList)
					};

				}
				System.Threading.ThreadPool.QueueUserWorkItem (new System.Threading.WaitCallback (_loadMultiDataView), data);
				return;
			} else {

				// With no TreeItemList items, Tree is the item selected in LeftRecordView or
				// BiddingFolderView, and the request has no plan groups.
				if (isLeftTree) {
					data = new MDataView
					{
						LoadDataToken = _loadDataToken,
						IsExact = CheckBox_ExactSearch.IsChecked.HasValue && CheckBox_ExactSearch.IsChecked.Value,
						Tree = LeftRecordView.SelectedItem as MyTreeViewItem,
						Search = LeftSearchView.SelectedItem as MyTreeViewItem,
						SearchValue = TextBox_SearchValue.GetLines()
					};

				} else {
					data = new MDataView
					{
						LoadDataToken = _loadDataToken,
						IsExact = CheckBox_ExactSearch.IsChecked.HasValue && CheckBox_ExactSearch.IsChecked.Value,
						Tree = BiddingFolderView.SelectedItem as MyTreeViewItem,
						Search = LeftSearchView.SelectedItem as MyTreeViewItem,
						SearchValue = TextBox_SearchValue.GetLines()
					};

				}

				System.Threading.ThreadPool.QueueUserWorkItem (new System.Threading.WaitCallback (_loadDataView), data);
				return;
			}


		}
	}
}
