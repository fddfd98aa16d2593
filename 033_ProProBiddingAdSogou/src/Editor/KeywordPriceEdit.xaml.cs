/*
 * Lets the user change the click prices of a chosen set of keywords in three ways: set one fixed
 * price, scale each current price by a percentage, or shift it by a fixed amount. Each option
 * builds a map from account ID to price entries and hands it to a thread-pool worker. The worker
 * sends the entries to the Sogou CPC service account by account, in batches of up to 1000,
 * retrying each batch. After each successful batch it writes the new prices and statuses into the
 * local keyword and bidding stores. The shared field CurAccountID carries the current account from
 * the worker loop into the API call.
 */
using Pro.API.Sogou;
using Pro.API.Sogou.CpcService;
using Pro.API.Sogou.Common;
using Pro.API.Sogou.Services;
using Pro.Bll;
using Pro.Bll.Bidding;
using Pro.Bll.Sogou;
using Pro.Common;
using MelriRio;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Enum;
using Pro.Model.Sogou;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ProBiddingAd.Sogou.Editor
{
	public partial class KeywordPriceEdit : FixedWindow
	{
		/// <summary>
		/// Lowest price allowed: fixed prices below it are rejected, and lowered prices are raised
		/// back up to it.
		/// </summary>
		private double minPrice = 0.01;

		/// <summary>
		/// Scope of the edit: Account means all KeywordIds belong to the account in Key, and any
		/// other type means the keywords are looked up in the bidding store to find each one's
		/// account.
		/// </summary>
		private DBKey aDBKey;

		private List<string> KeywordIds = new List<string>();

		/// <summary>
		/// Key used to read current bidding rows, which give each keyword's account ID and current
		/// price.
		/// </summary>
		private DBKey aDBKeyBid = new DBKey
		{
			Type = DBType.SogouBidding
		};

		/// <summary>
		/// Set by updateprice before each account's batches and read by updateApiPrice, so it is
		/// only valid on the worker thread during that loop.
		/// </summary>
		private long CurAccountID;

		public KeywordPriceEdit(DBKey dbkey, List<string> keywordids)
		{
			// The dialog keeps this list and does not copy it; the label shows its count as the
			// number of keywords being edited.
			aDBKey = dbkey;
			KeywordIds = keywordids;
			InitializeComponent();
			Btn_Cancle.Click += Btn_Cancle_Click;
			Btn_Sure.Click += Btn_Sure_Click;
			CBox_Scale.SelectionChanged += Combox_Percent_Type_SelectionChanged;
			CBox_ModOriginal.SelectionChanged += ComboBox_Increase_Type_SelectionChanged;
			// Index 0 of both direction combo boxes means raise and index 1 means lower, which is
			// how getScalePrice and getModOriginalPrice choose their branch.
			CBox_Scale.Items.Add("上调");
			CBox_Scale.Items.Add("下调");
			CBox_Scale.SelectedIndex = 0;
			CBox_ModOriginal.Items.Add("上调");
			CBox_ModOriginal.Items.Add("下调");
			CBox_ModOriginal.SelectedIndex = 0;
			Label_keyword_num.Content = keywordids.Count;
		}

		private void Btn_Cancle_Click(object sender, RoutedEventArgs e)
		{
			base.DialogResult = false;
			base.Close();
		}

		/// <summary>
		/// Runs each option whose radio button is checked; each builds its own map and queues its
		/// own update, so the dialog closes when a worker finishes.
		/// </summary>
		private void Btn_Sure_Click(object sender, RoutedEventArgs e)
		{
			bool? isChecked = Rad_Original.IsChecked;
			if (isChecked.HasValue && isChecked.Value)
			{
				SetOriginal();
			}
			isChecked = Rad_Scale.IsChecked;
			if (isChecked.HasValue && isChecked.Value)
			{
				SetScale();
			}
			isChecked = Rad_ModOriginal.IsChecked;
			if (isChecked.HasValue && isChecked.Value)
			{
				SetModOriginal();
			}
		}

		/// <summary>
		/// Switches the bound label so that a raise reads as a ceiling and a lower as a floor,
		/// matching how getScalePrice uses TBox_ScaMoney.
		/// </summary>
		private void Combox_Percent_Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (CBox_Scale.SelectedIndex == 0)
			{
				lab_PercentTag.Content = "不超过";
			}
			else
			{
				lab_PercentTag.Content = "不低于";
			}
		}

		private void ComboBox_Increase_Type_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (CBox_ModOriginal.SelectedIndex == 0)
			{
				lab_IncreaseTag.Content = "不超过";
			}
			else
			{
				lab_IncreaseTag.Content = "不低于";
			}
		}

		/// <summary>
		/// Sets every keyword to the same price; text that does not parse is given to MyConvert,
		/// and any result below minPrice stops the edit with a message.
		/// </summary>
		private void SetOriginal()
		{
			Dictionary<long, List<CpcType>> dictionary = new Dictionary<long, List<CpcType>>();
			double num = MyConvert.ToDouble(TBox_Original.Text.Trim());
			if (num < minPrice)
			{
				MessageDialog.Show("关键词价格不能小于" + minPrice, "提示信息", MessageBoxButton.OK);
				return;
			}
			// For an Account scope the keyword IDs are used as they are, without checking that
			// they exist locally.
			if (aDBKey.Type == DBType.Account)
			{
				long num2 = MyConvert.ToLong(aDBKey.Key);
				dictionary[num2] = new List<CpcType>();
				foreach (string current in KeywordIds)
				{
					CpcType cpcType = new CpcType();
					cpcType.cpcId = MyConvert.ToLong(current);
					cpcType.cpcIdSpecified = true;
					cpcType.price = num;
					cpcType.priceSpecified = true;
					dictionary[num2].Add(cpcType);
				}
			}
			else if (aDBKey.Type == DBType.Bid)
			{
				List<MBiddingAll> mBiddingAllByKeywordIds = BBidding.GetMBiddingAllByKeywordIds(aDBKeyBid, KeywordIds);
				if (mBiddingAllByKeywordIds == null || mBiddingAllByKeywordIds.Count <= 0)
				{
					MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
					return;
				}
				foreach (MBiddingAll item in mBiddingAllByKeywordIds)
				{
					if (!dictionary.ContainsKey(item.AccountId))
					{
						dictionary[item.AccountId] = new List<CpcType>();
					}
					CpcType cpcType2 = new CpcType();
					cpcType2.cpcId = item.KeywordId;
					cpcType2.cpcIdSpecified = true;
					cpcType2.price = num;
					cpcType2.priceSpecified = true;
					dictionary[item.AccountId].Add(cpcType2);
				}
			}
			// If aDBKey is neither Account nor Bid the map is empty, so the worker sends nothing
			// and closes the dialog as a success.
			upKeywordPrices(dictionary);
		}

		private void upKeywordPrices(Dictionary<long, List<CpcType>> _temp)
		{
			// Runs off the UI thread so the dialog stays responsive during the network calls and
			// retry sleeps.
			System.Threading.ThreadPool.QueueUserWorkItem(updateprice, _temp);
		}

		private void updateprice(object dicPrice)
		{
			try
			{
				// Dispatcher.Invoke is needed because this method runs on a pool thread and WPF
				// controls may only be touched on their own thread.
				Btn_Sure.Dispatcher.Invoke(delegate
				{
					Btn_Sure.Content = "修改中...";
					Btn_Sure.IsEnabled = false;
				});
				Dictionary<long, List<CpcType>> dictionary = dicPrice as Dictionary<long, List<CpcType>>;
				foreach (long key in dictionary.Keys)
				{
					CpcType[] array = dictionary[key].ToArray();
					if (array == null || array.Length == 0)
					{
						continue;
					}
					// Must be set before upateApiPriceTry, because updateApiPrice reads it for the
					// auth header and for the local store keys.
					CurAccountID = key;
					List<CpcType> list = new List<CpcType>();
					for (int i = 0; i < array.Length; i++)
					{
						list.Add(array[i]);
						// Sends in chunks of 1000; for example 2500 entries go as 1000, 1000 and
						// then the remaining 500 after the loop.
						if (list.Count >= 1000)
						{
							if (!upateApiPriceTry(list))
							{
								// A failed batch stops all later batches and accounts, but batches
								// already sent stay applied.
								throw new Exception("尝试3次更新关键词价格失败");
							}
							list.Clear();
						}
					}
					if (list.Count > 0 && !upateApiPriceTry(list))
					{
						throw new Exception("尝试3次更新关键词价格失败");
					}
				}
				base.Dispatcher.Invoke(delegate
				{
					base.DialogResult = true;
					base.Close();
				});
			}
			catch (Exception ex)
			{
				// On any failure the button is re-enabled and the dialog stays open so the user
				// can try again.
				base.Dispatcher.Invoke(delegate
				{
					Btn_Sure.Content = "确定";
					Btn_Sure.IsEnabled = true;
					MessageDialog.Show("关键词价格更新失败,请重试", "提示信息", MessageBoxButton.OK);
				});
				MyLog.SogouAPI.Print.Error("ServiceKeyword.updateprice 关键词价格更新失败：", ex);
			}
		}

		/// <summary>
		/// Makes up to three attempts with a two-second wait after each failed one, including the
		/// last. Only a failure reported in the response header counts as a failed attempt here,
		/// since an exception from updateApiPrice passes straight through.
		/// </summary>
		private bool upateApiPriceTry(List<CpcType> KPriceTypes)
		{
			for (int i = 0; i < 3; i++)
			{
				if (updateApiPrice(KPriceTypes.ToArray()))
				{
					return true;
				}
				System.Threading.Thread.Sleep(2000);
			}
			return false;
		}

		private bool updateApiPrice(CpcType[] kTypes)
		{
			MyResHeader myResHeader = new MyResHeader();
			try
			{
				SogouAuthHeader authHeader = BiddingSogouInstance.getAuthHeader(CurAccountID);
				ServiceCpc serviceCpc = new ServiceCpc(authHeader);
				// The array is passed by ref, so after the call kTypes holds the service's reply,
				// and its price and status are what get saved locally.
				myResHeader = serviceCpc.UpdateCpc(ref kTypes);
				// Logs the first failure code and message when there is one, otherwise the header
				// description, and returns false so the caller retries.
				if (myResHeader.IsFail)
				{
					if (myResHeader.failures != null && myResHeader.failures.Count > 0)
					{
						MyLog.SogouAPI.Print.Error("ServiceKeyword.UpdateKeywordPrice错误：" + myResHeader.failures[0].code + " " + myResHeader.failures[0].message);
					}
					else
					{
						MyLog.SogouAPI.Print.Error("ServiceKeyword.UpdateKeywordPrice错误：" + myResHeader.desc);
					}
					return false;
				}
				List<MKeyWord> list = new List<MKeyWord>();
				List<MBidding> list2 = new List<MBidding>();
				foreach (CpcType cpcType in kTypes)
				{
					MKeyWord mKeyWord = new MKeyWord();
					mKeyWord.SetKeyWordID(cpcType.cpcId);
					mKeyWord.Price = cpcType.price;
					mKeyWord.IsPrice = true;
					mKeyWord.PriceBackup = cpcType.price;
					mKeyWord.OnlineStatus = (SogouEnum.StatusAll)cpcType.status;
					mKeyWord.IsOnlineStatus = true;
					list.Add(mKeyWord);
					MBidding mBidding = new MBidding();
					mBidding.SetKeywordId(cpcType.cpcId);
					mBidding.CurrentPrice = cpcType.price;
					mBidding.IsCurrentPrice = true;
					DBKey dBKey = new DBKey
					{
						Type = DBType.Account,
						Key = CurAccountID.ToString()
					};
					// One lookup per keyword gives its VPriceRate; for example a price of 1.5 and
					// a rate of 1.2 give a mobile price of 1.80, rounded half away from zero.
					List<VKeyWord> biddingList = BKeyword.GetBiddingList(dBKey, new List<string>
					{
						cpcType.cpcId.ToString()
					});
					// If no row is found, the mobile price is left unset and IsMobilePrice stays
					// false.
					if (biddingList != null && biddingList.Count > 0)
					{
						mBidding.MobilePrice = Math.Round(cpcType.price * biddingList[0].VPriceRate, 2, MidpointRounding.AwayFromZero);
						mBidding.IsMobilePrice = true;
					}
					mBidding.KeywordStatus = cpcType.status;
					mBidding.IsKeywordStatus = true;
					list2.Add(mBidding);
				}
				// The local stores are updated only after the service call succeeds, so they
				// follow what the service accepted.
				BKeyword.UpdateByKeywordid(new DBKey
				{
					Type = DBType.Account,
					Key = CurAccountID.ToString()
				}, list);
				BBidding.UpdatePrice(new DBKey
				{
					Type = DBType.SogouBidding
				}, list2);
				return true;
			}
			catch (Exception ex)
			{
				MyLog.SogouAPI.Print.Error("ServiceKeyword.updateApiPrice 错误：", ex);
				throw ex;
			}
		}

		/// <summary>
		/// Prices are worked out from the locally stored current price of each keyword, not from
		/// the service.
		/// </summary>
		private void SetScale()
		{
			double num = MyConvert.ToDouble(TBox_Scale.Text.Trim());
			if (num <= 0.0)
			{
				MessageDialog.Show("关键词按比例调价比例不能小于等于 0", "提示信息", MessageBoxButton.OK);
				return;
			}
			Dictionary<long, List<CpcType>> dictionary = new Dictionary<long, List<CpcType>>();
			// Here any scope other than Account is treated as a bidding lookup.
			if (aDBKey.Type == DBType.Account)
			{
				List<MKeyWord> listPrice = BKeyword.GetListPrice(aDBKey, KeywordIds);
				if (listPrice.Count <= 0)
				{
					MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
					return;
				}
				long num2 = MyConvert.ToLong(aDBKey.Key);
				dictionary[num2] = new List<CpcType>();
				foreach (MKeyWord item in listPrice)
				{
					CpcType cpcType = new CpcType();
					cpcType.cpcId = item.KeyWordID;
					cpcType.cpcIdSpecified = true;
					cpcType.price = getScalePrice(item.Price);
					cpcType.priceSpecified = true;
					dictionary[num2].Add(cpcType);
				}
			}
			else
			{
				List<MBiddingAll> mBiddingAllByKeywordIds = BBidding.GetMBiddingAllByKeywordIds(aDBKeyBid, KeywordIds);
				if (mBiddingAllByKeywordIds == null || mBiddingAllByKeywordIds.Count <= 0)
				{
					MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
					return;
				}
				foreach (MBiddingAll item2 in mBiddingAllByKeywordIds)
				{
					if (!dictionary.ContainsKey(item2.AccountId))
					{
						dictionary[item2.AccountId] = new List<CpcType>();
					}
					CpcType cpcType2 = new CpcType();
					cpcType2.cpcId = item2.KeywordId;
					cpcType2.cpcIdSpecified = true;
					cpcType2.price = getScalePrice(item2.CurrentPrice);
					cpcType2.priceSpecified = true;
					dictionary[item2.AccountId].Add(cpcType2);
				}
			}
			upKeywordPrices(dictionary);
		}

		/// <summary>
		/// Percent change with an optional bound from TBox_ScaMoney, where a bound of 0 or less
		/// means no bound. For example, price 2.00 and 10 percent give 2.20 on a raise, cut to 2.10
		/// if the bound is 2.10, and 1.80 on a lower, lifted to 1.90 if the bound is 1.90.
		/// </summary>
		private double getScalePrice(double price)
		{
			double num = MyConvert.ToDouble(TBox_ScaMoney.Text.Trim());
			double num2 = MyConvert.ToDouble(TBox_Scale.Text.Trim()) / 100.0;
			switch (CBox_Scale.SelectedIndex)
			{
			case 0:
			{
				double num4 = price + price * num2;
				if (num4 > num && num > 0.0)
				{
					num4 = num;
				}
				// A raise is capped at 999.99 even when no bound is set.
				if (num4 > 999.99)
				{
					num4 = 999.99;
				}
				return num4;
			}
			case 1:
			{
				double num3 = price - price * num2;
				if (num3 < num && num > 0.0)
				{
					num3 = num;
				}
				// A lower never goes below minPrice; for example 100 percent of 0.50 gives 0,
				// which becomes 0.01.
				if (num3 < minPrice)
				{
					num3 = minPrice;
				}
				return num3;
			}
			default:
				return price;
			}
		}

		/// <summary>
		/// Same flow as SetScale, but for an Account scope an empty price list is not reported and
		/// gives an empty batch that updateprice skips.
		/// </summary>
		private void SetModOriginal()
		{
			double num = MyConvert.ToDouble(TBox_ModOriginal.Text.Trim());
			if (num <= 0.0)
			{
				MessageDialog.Show("关键词按金额调价调整价格不能小于等于 0", "提示信息", MessageBoxButton.OK);
				return;
			}
			Dictionary<long, List<CpcType>> dictionary = new Dictionary<long, List<CpcType>>();
			if (aDBKey.Type == DBType.Account)
			{
				long num2 = MyConvert.ToLong(aDBKey.Key);
				dictionary[num2] = new List<CpcType>();
				List<MKeyWord> listPrice = BKeyword.GetListPrice(aDBKey, KeywordIds);
				foreach (MKeyWord item in listPrice)
				{
					CpcType cpcType = new CpcType();
					cpcType.cpcId = item.KeyWordID;
					cpcType.cpcIdSpecified = true;
					cpcType.price = getModOriginalPrice(item.Price);
					cpcType.priceSpecified = true;
					dictionary[num2].Add(cpcType);
				}
			}
			else
			{
				List<MBiddingAll> mBiddingAllByKeywordIds = BBidding.GetMBiddingAllByKeywordIds(aDBKeyBid, KeywordIds);
				if (mBiddingAllByKeywordIds == null || mBiddingAllByKeywordIds.Count <= 0)
				{
					MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
					return;
				}
				foreach (MBiddingAll item2 in mBiddingAllByKeywordIds)
				{
					if (!dictionary.ContainsKey(item2.AccountId))
					{
						dictionary[item2.AccountId] = new List<CpcType>();
					}
					CpcType cpcType2 = new CpcType();
					cpcType2.cpcId = item2.KeywordId;
					cpcType2.cpcIdSpecified = true;
					cpcType2.price = getModOriginalPrice(item2.CurrentPrice);
					cpcType2.priceSpecified = true;
					dictionary[item2.AccountId].Add(cpcType2);
				}
			}
			upKeywordPrices(dictionary);
		}

		/// <summary>
		/// Adds or subtracts a fixed amount, bounded by TBox_LessModOriginal when it is above 0.
		/// For example, price 1.00 and amount 0.30 give 1.30 on a raise and 0.70 on a lower; a
		/// lower with a bound of 0.80 gives 0.80.
		/// </summary>
		private double getModOriginalPrice(double price)
		{
			double num = MyConvert.ToDouble(TBox_LessModOriginal.Text.Trim());
			double num2 = MyConvert.ToDouble(TBox_ModOriginal.Text.Trim());
			switch (CBox_ModOriginal.SelectedIndex)
			{
			case 0:
			{
				double num4 = price + num2;
				if (num4 > num && num > 0.0)
				{
					num4 = num;
				}
				if (num4 > 999.99)
				{
					num4 = 999.99;
				}
				return num4;
			}
			case 1:
			{
				double num3 = price - num2;
				if (num3 < num && num > 0.0)
				{
					num3 = num;
				}
				if (num3 < minPrice)
				{
					num3 = minPrice;
				}
				return num3;
			}
			default:
				return price;
			}
		}
	}
}
