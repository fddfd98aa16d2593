/*
 * Holds one time-interval bidding rule for a keyword. A new instance starts from fixed defaults.
 * The rule can be copied, turned into an upload item with the same fields, and written to or read
 * from a one-line text form. VIntervalRules builds that text as "HH:mm-HH:mm{label:【value】,...}",
 * and SetRules splits the same shape on the braces and commas, passing each value by its position
 * through the column mapping to ImportConvert. The V-prefixed properties either turn enum values
 * into display text through GetAttachBinderData or only store text that callers set.
 */
namespace Pro.BidShenma.Model.BidData
{
	using Pro.BidShenma.AccountManager.Backup;
	using Pro.BidShenma.BidManager.Enum;
	using Pro.BidShenma.Common;
	using static Pro.Bidding.Enum.BidEnum;
	using Pro.Common;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Runtime.CompilerServices;
	using System.Text;

	public class MBidTimeIntervalRules : MBidTimeIntervalRulesBase, INotifyPropertyChanged
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MBidTimeIntervalRules()
		{
			// Defaults are applied in the constructor, so Copy's new instance starts from them
			// before its copied fields are overwritten. Members that Copy does not copy keep their
			// initial values: IsDefault, DataStatus, the name fields, VRegion and SelKwIds.
			SetDefault();
		}

		private bool isDefault;

		public bool IsDefault
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isDefault;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isDefault = value;
				// IsDefault is the only property in this class that raises PropertyChanged; every
				// other setter here only stores the field.
				NotifyPropertyChanged("IsDefault");
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool isChange;

		public bool IsChange
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isChange;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isChange = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EDataStatus dataStatus;

		public EDataStatus DataStatus
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.dataStatus;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.dataStatus = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MBidTimeIntervalRules Copy()
		{
			MBidTimeIntervalRules item = new MBidTimeIntervalRules();
			item.IntervalID = this.IntervalID;
			item.KeywordID = this.KeywordID;
			item.Device = this.Device;
			item.Type = this.Type;
			item.AdRankBegin = this.AdRankBegin;
			item.AdRankEnd = this.AdRankEnd;
			item.RankType = this.RankType;
			item.MaxBid = this.MaxBid;
			item.MaxBidType = this.MaxBidType;
			item.IsEnableEstimate = this.IsEnableEstimate;
			item.RegionType = this.RegionType;
			item.Region = this.Region;
			item.MinBid = this.MinBid;
			item.MinBidType = this.MinBidType;
			item.Ways = this.Ways;
			item.Priority = this.Priority;
			item.Strategy = this.Strategy;
			item.RestorePrice = this.RestorePrice;
			item.IntervalStart = this.IntervalStart;
			item.IntervalEnd = this.IntervalEnd;
			item.CreateTime = this.CreateTime;
			item.UpdateTime = this.UpdateTime;
			return item;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDefault()
		{
			// Type is set to Default and MaxBid to 0, so a fresh rule fails IsSetRule until both
			// are given real values. RegionType, RankType and the interval times are not touched
			// here.
			this.Device = EDeviceType.Mobile;
			this.Region = 0;
			this.IsEnableEstimate = 0;
			this.Priority = EPriority.First;
			this.Ways = EBiddingWays.Expand;
			this.Type = EBiddingRulesType.Default;
			this.AdRankBegin = 1;
			this.AdRankEnd = 1;
			this.MaxBidType = EFixedBidType.PositonBid;
			this.MaxBid = 0;
			this.MinBid = 0.45;
			this.Strategy = EBiddingRulesStrategy.StopBidding;
			this.RestorePrice = 0;
			// Copy does not carry IsChange, so a copy always starts with it false.
			this.IsChange = false;
			this.MinBidType = EFixedBidType.PositonBid;
		}

		public bool IsSetRule
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Only true when device and type are not Default, both bids are non-zero, and, if
				// both bid types are equal, MaxBid is not below MinBid. For example, equal types
				// with MaxBid 0.4 and MinBid 0.45 give false, while different bid types allow any
				// non-zero pair.
				return this.Device != EDeviceType.Default && this.Type != EBiddingRulesType.Default && this.MaxBid != 0 && this.MinBid != 0
					&& (this.MaxBidType != this.MinBidType || !(this.MaxBid < this.MinBid));
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string accountName;

		public string VAccountName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.accountName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.accountName = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string planName;

		public string VPlanName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.planName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.planName = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string groupName;

		public string VGroupName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.groupName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.groupName = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string folderName;

		public string FolderName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.folderName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.folderName = value;
			}
		}

		public string VDevice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ((EDeviceType)Device).GetAttachBinderData(); }
		}

		public string VRank
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				EBiddingRulesType type = this.Type;
				string value = string.Empty;
				// For PC or Mobile, the exact types show only AdRankBegin and the segmentation
				// types show "begin-end"; Segmentation on Mobile with ranks 1 and 3 gives
				// "移动端-精确:1-3". Other types fall back to the enum's attached text, and any other
				// device gives an empty string.
				if (Device == EDeviceType.PC)
				{
					if (type == EBiddingRulesType.Exact) value = "PC-精确:" + this.AdRankBegin.ToString();
					else if (type == EBiddingRulesType.Segmentation) value = "PC-精确:" + this.AdRankBegin.ToString() + "-" + this.AdRankEnd.ToString();
					else if (type == EBiddingRulesType.Exact_AFS) value = "PC-精确AFS:" + this.AdRankBegin.ToString();
					else if (type == EBiddingRulesType.Segmentation_AFS) value = "PC-精确AFS:" + this.AdRankBegin.ToString() + "-" + this.AdRankEnd.ToString();
					else { value = EnumExtensions.GetAttachBinderData(type); }
				}
				else if (Device == EDeviceType.Mobile)
				{
					if (type == EBiddingRulesType.Exact) value = "移动端-精确:" + this.AdRankBegin.ToString();
					else if (type == EBiddingRulesType.Segmentation) value = "移动端-精确:" + this.AdRankBegin.ToString() + "-" + this.AdRankEnd.ToString();
					else if (type == EBiddingRulesType.Exact_AFS) value = "移动端-精确AFS:" + this.AdRankBegin.ToString();
					else if (type == EBiddingRulesType.Segmentation_AFS) value = "移动端-精确AFS:" + this.AdRankBegin.ToString() + "-" + this.AdRankEnd.ToString();
					else { value = EnumExtensions.GetAttachBinderData(type); }
				}
				else
				{
					value = string.Empty;
				}
				return value;
			}
		}

		public string VWays
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ((EBiddingWays)this.Ways).GetAttachBinderData(); }
		}

		public string VStrategy
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				EBiddingRulesStrategy item = this.Strategy;
				return item.GetAttachBinderData();
			}
		}

		public string VIsEnableEstimate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				EEnableEstimate item = (EEnableEstimate)this.IsEnableEstimate;
				return item.GetAttachBinderData();
			}
		}

		public string VPriority
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				EPriority item = (EPriority)this.Priority;
				return item.GetAttachBinderData();
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string region;

		public string VRegion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.region;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.region = value;
			}
		} // 地域

		public string VIntervalStart
		{
			// IntervalStart is split into hours and minutes by 60, so 510 becomes "08:30";
			// SetRules reverses this.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (this.IntervalStart / 60).ToString("00") + ":" + (this.IntervalStart % 60).ToString("00"); }
		}

		public string VIntervalEnd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (this.IntervalEnd / 60).ToString("00") + ":" + (this.IntervalEnd % 60).ToString("00"); }
		}

		public string VInterval
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return VIntervalStart + "-" + VIntervalEnd; }
		}

		public string VIntervalRules
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				StringBuilder builder = new StringBuilder();
				// SetRules reads this layout back. The text before '{' is the interval, and inside
				// the braces each comma-separated piece has one bracket character after its first
				// colon and one at its end. The order of the pieces is what the positional mapping
				// in SetRules follows.
				builder.Append(VInterval);
				builder.Append("{");
				builder.Append("设备:"); builder.Append("【" + VDevice + "】,");
				builder.Append("排名条件:"); builder.Append("【" + VRank + "】,");
				builder.Append("最小出价:"); builder.Append("【" + this.MinBid.ToString() + "】,");
				builder.Append("最大出价:"); builder.Append("【" + this.MaxBid.ToString() + "】,");
				builder.Append("出价类型:"); builder.Append("【" + this.MaxBidType.GetAttachBinderData() + "】,");
				string region = this.VRegion;
				// Region 0 or RegionType All both show 全部; otherwise the area name is looked up by
				// code. In both branches the VRegion value read just above is overwritten.
				if (this.RegionType == ERegionType.All || this.Region == 0)
				{
					region = "全部";
				}
				else
				{
					MRegionCodeItem item = RegionManagerSHC.GetRegionItemByCode(this.Region);
					region = item.areaname;
				}
				builder.Append("地域:"); builder.Append("【" + region + "】,");
				builder.Append("出价策略:"); builder.Append("【" + this.VStrategy + "】,");
				string restorePrice = "-";
				// A restore price is shown only under the SetPrice strategy; otherwise "-" is
				// written.
				if (this.Strategy == EBiddingRulesStrategy.SetPrice) { restorePrice = this.RestorePrice.ToString(); }
				builder.Append("恢复价格:"); builder.Append("【" + restorePrice + "】,");
				builder.Append("优先级:"); builder.Append("【" + this.VPriority + "】,");
				builder.Append("是否预出价:"); builder.Append("【" + this.VIsEnableEstimate + "】,");
				builder.Append("按区域获客出价:"); builder.Append("【" + this.MinBidType.GetAttachBinderData() + "】");
				builder.Append("}");
				return builder.ToString();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SetRules(string value)
		{
			// Any parse failure, such as a missing brace, a missing colon in the interval or a
			// short list of pieces, is logged and returns false. Fields set before the failure
			// stay changed.
			try
			{
				string str = value;
				int indexStart = str.IndexOf('{');
				int indexEnd = str.IndexOf('}');
				string intervalStr = str.Substring(0, indexStart);
				string[] intervalStrs = intervalStr.Split(new char[] { '-' });
				string[] interStart = intervalStrs[0].Split(new char[] { ':' });
				string[] interEnd = intervalStrs[1].Split(new char[] { ':' });
				// "08:30-17:00" gives IntervalStart 510 and IntervalEnd 1020.
				this.IntervalStart = interStart[0].ToInt() * 60 + interStart[1].ToInt();
				this.IntervalEnd = interEnd[0].ToInt() * 60 + interEnd[1].ToInt();
				// Only the text between the first '{' and the first '}' is parsed, so anything
				// after the closing brace is ignored.
				string ruleStr = str.Substring(indexStart + 1, indexEnd - indexStart - 1);
				string[] ruleStrs = ruleStr.Split(new char[] { ',' });
				for (int i = 0; i < ruleStrs.Length; i++)
				{
					// The first colon ends the label, so a colon inside the value, as in the rank
					// text "PC-精确:1", stays in the value.
					int index = ruleStrs[i].IndexOf(':');
					// Drops the one character after the colon and the last character, so "设备:【X】"
					// yields "X".
					string itemValue = ruleStrs[i].Substring(index + 2, ruleStrs[i].Length - index - 3);
					// Each piece is matched to a column by its index i, not by its label, so the
					// order of the pieces must match TimeIntervalMapping.
					ImportConvert.ConvertValue(BidColumnAdapter.TimeIntervalMapping[i], itemValue, this);
				}
				return true;
			} catch (Exception ex)
			{
				BidShenmaLog.Bll.Print.Error("出价时间段规则设置 出错", ex);
				return false;
			}
		}

		/// <summary>
		/// Carries the same set of rule fields as Copy into the upload type; the display names,
		/// status flags and SelKwIds are not included.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public BidTimeIntervalUploadItem ConvertToIntervalItem()
		{
			BidTimeIntervalUploadItem item = new BidTimeIntervalUploadItem();
			item.IntervalID = this.IntervalID;
			item.KeywordID = this.KeywordID;
			item.Device = this.Device;
			item.Type = this.Type;
			item.AdRankBegin = this.AdRankBegin;
			item.AdRankEnd = this.AdRankEnd;
			item.RankType = this.RankType;
			item.MaxBid = this.MaxBid;
			item.MaxBidType = this.MaxBidType;
			item.MinBidType = this.MinBidType;
			item.IsEnableEstimate = this.IsEnableEstimate;
			item.RegionType = this.RegionType;
			item.Region = this.Region;
			item.MinBid = this.MinBid;
			item.Ways = this.Ways;
			item.Priority = this.Priority;
			item.Strategy = this.Strategy;
			item.RestorePrice = this.RestorePrice;
			item.IntervalStart = this.IntervalStart;
			item.IntervalEnd = this.IntervalEnd;
			item.CreateTime = this.CreateTime;
			item.UpdateTime = this.UpdateTime;
			return item;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<long> selKwIds;

		/// <summary>
		/// Neither Copy nor ConvertToIntervalItem passes this list on.
		/// </summary>
		public List<long> SelKwIds
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.selKwIds;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.selKwIds = value;
			}
		}
	}
}
