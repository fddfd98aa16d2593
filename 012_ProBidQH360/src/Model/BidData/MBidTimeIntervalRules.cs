/*
 * Models one time-of-day bidding rule for a keyword on top of the base record, adding edit state
 * and display text. The constructor applies SetDefault, and IsSetRule decides whether the rule is
 * complete enough to use. The V-prefixed properties turn enum values into display text via
 * GetAttachBinderData and turn minute counts into HH:mm. VIntervalRules writes the rule as
 * "HH:mm-HH:mm{...}" text, and SetRules parses that text back field by field. Copy and
 * ConvertToIntervalItem copy the stored fields into a new rule or an upload item.
 */
using Pro.BidQH360.ImportExport;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Common;
using Pro.Bidding.Enum;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Text;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.Model.BidData
{
	/// <summary>
	/// BidTimeIntervalRules
	/// </summary>
	public class MBidTimeIntervalRules : MBidTimeIntervalRulesBase
	{
		/// <summary>
		/// Every new instance starts from SetDefault, including the one Copy creates before it
		/// overwrites the fields.
		/// </summary>
		public MBidTimeIntervalRules()
		{
			SetDefault();
		}

		private bool _IsDefault;
		public bool IsDefault
		{
			get { return _IsDefault; }
			// Of the properties here, only IsDefault raises a change notification; the others just
			// store their value.
			set { _IsDefault = value; this.NotifyPropertyChanged("IsDefault"); }
		}


		/// <summary>
		/// Excluded from serialization that honours NonSerialized; SetDefault resets it to false.
		/// </summary>
		[NonSerialized]
		private bool _IsChange;
		public bool IsChange
		{
			get { return _IsChange; }
			set { _IsChange = value; }
		}

		[NonSerialized]
		private EDataStatus _DataStatus;
		public EDataStatus DataStatus
		{
			get { return _DataStatus; }
			set { _DataStatus = value; }
		}

		/// <summary>
		/// Copies the base rule fields one by one. IsDefault, DataStatus, the name fields, VRegion
		/// and SelKwIds are not copied, so they stay at their defaults in the copy.
		/// </summary>
		public MBidTimeIntervalRules Copy()
		{
			MBidTimeIntervalRules copyModel = new MBidTimeIntervalRules();
			copyModel.IntervalID = this.IntervalID;
			copyModel.KeywordID = this.KeywordID;
			copyModel.Device = this.Device;
			copyModel.Type = this.Type;
			copyModel.AdRankBegin = this.AdRankBegin;
			copyModel.AdRankEnd = this.AdRankEnd;
			copyModel.RankType = this.RankType;
			copyModel.MaxBid = this.MaxBid;
			copyModel.MaxBidType = this.MaxBidType;
			copyModel.IsEnableEstimate = this.IsEnableEstimate;
			copyModel.RegionType = this.RegionType;
			copyModel.Region = this.Region;
			copyModel.DefaultRegion = this.DefaultRegion;
			copyModel.MinBid = this.MinBid;
			copyModel.MinBidType = this.MinBidType;
			copyModel.Ways = this.Ways;
			copyModel.Priority = this.Priority;
			copyModel.Strategy = this.Strategy;
			copyModel.RestorePrice = this.RestorePrice;
			copyModel.IntervalStart = this.IntervalStart;
			copyModel.IntervalEnd = this.IntervalEnd;
			copyModel.CreateTime = this.CreateTime;
			copyModel.UpdateTime = this.UpdateTime;
			copyModel.MinBidType = this.MinBidType;

			return copyModel;
		}

		/// <summary>
		/// Device Default, Type None and MaxBid 0 make IsSetRule false, so a fresh rule counts as
		/// unset. The interval bounds and RegionType are not touched here.
		/// </summary>
		public void SetDefault()
		{
			this.Device = EDeviceType.Default;
			this.Region = 0;//不区分省市
			IsEnableEstimate = 0;
			this.Priority = EPriority.None;
			this.Ways = EBiddingWays.NotUsed;
			this.Type = EBiddingRulesType.None;
			this.AdRankBegin = 1;
			this.AdRankEnd = 1;
			this.MaxBidType = EFixedBidType.NotUsed;
			this.MinBidType = EFixedBidType.NotUsed;
			this.MaxBid = 0;
			this.MinBid = 0.3;
			this.Strategy = EBiddingRulesStrategy.NotUsed;
			this.RestorePrice = 0;
			this.IsChange = false;
		}

		/// <summary>
		/// Hides the base member with new, so callers get this version only through an
		/// MBidTimeIntervalRules reference. A rule needs a device, a type and a nonzero MaxBid.
		/// With MaxBidType NotUsed, MaxBid must also be at least MinBid: with the default MinBid
		/// 0.3, a MaxBid of 0.2 fails and 0.5 passes.
		/// </summary>
		public new bool IsSetRule
		{
			get
			{
				return this.Device != EDeviceType.Default && this.Type != EBiddingRulesType.None && this.MaxBid != 0
					&& (this.MaxBidType != EFixedBidType.NotUsed || (this.MaxBidType == EFixedBidType.NotUsed && this.MaxBid >= this.MinBid));
			}
		}

		[NonSerialized]
		private string _VAccountName;
		public string VAccountName
		{
			get { return _VAccountName; }
			set { _VAccountName = value; }
		}

		[NonSerialized]
		private string _VPlanName;
		public string VPlanName
		{
			get { return _VPlanName; }
			set { _VPlanName = value; }
		}

		[NonSerialized]
		private string _VGroupName;
		public string VGroupName
		{
			get { return _VGroupName; }
			set { _VGroupName = value; }
		}

		[NonSerialized]
		private string _FolderName;
		public string FolderName
		{
			get { return _FolderName; }
			set { _FolderName = value; }
		}

		public string VDevice
		{
			get
			{
				return this.Device.GetAttachBinderData();
			}
		}

		/// <summary>
		/// 平滑排名
		/// </summary>
		public string VRank
		{
			get
			{
				// PC and Wireless both label rank types with AdRankBegin or "Begin-End". Their
				// right-side types are separate enum values (Pc_ for PC, F_ for Wireless). Any
				// other type falls back to the enum's binder text, and any other device gives an
				// empty string.
				EBiddingRulesType type = this.Type;
				string rankString = string.Empty;
				if (this.Device == EDeviceType.PC)
				{
					if (type == EBiddingRulesType.RankBid)
						rankString = "排名 " + this.AdRankBegin.ToString();
					else if (type == EBiddingRulesType.RankRangeBid)
						rankString = "排名 " + this.AdRankBegin.ToString() + "-" + this.AdRankEnd.ToString();
					//pc前页
					else if (type == EBiddingRulesType.Pc_ControlRightSide)
						rankString = "右侧 " + this.AdRankBegin.ToString();
					else if (type == EBiddingRulesType.Pc_ControlRightSide_PlusCount)
						rankString = "右侧 " + this.AdRankBegin.ToString() + "-" + this.AdRankEnd.ToString();
					else
					{
						rankString = type.GetAttachBinderData();
					}
				}
				else if (this.Device == EDeviceType.Wireless)
				{
					if (type == EBiddingRulesType.RankBid)
						rankString = "排名 " + this.AdRankBegin.ToString();
					else if (type == EBiddingRulesType.RankRangeBid)
						rankString = "排名 " + this.AdRankBegin.ToString() + "-" + this.AdRankEnd.ToString();
					else if (type == EBiddingRulesType.F_ControlRightSide)
						rankString = "右侧 " + this.AdRankBegin.ToString();
					else if (type == EBiddingRulesType.F_ControlRightSide_PlusCount)
						rankString = "右侧 " + this.AdRankBegin.ToString() + "-" + this.AdRankEnd.ToString();
					else
					{
						rankString = type.GetAttachBinderData();
					}
				}
				else
				{
					rankString = string.Empty;
				}
				return rankString;
			}
		}

		public string VWays
		{
			get
			{
				return this.Ways.GetAttachBinderData();
			}
		}

		public string VStrategy
		{
			get
			{
				EBiddingRulesStrategy strategy = this.Strategy;

				return strategy.GetAttachBinderData();
			}
		}

		public string VIsEnableEstimate
		{
			get
			{
				// The stored integer is cast to EEnableEstimate only to look up its display text.
				EEnableEstimate eval = (EEnableEstimate)this.IsEnableEstimate;
				return eval.GetAttachBinderData();
			}
		}

		public string VPriority
		{
			get
			{
				EPriority priority = this.Priority;
				return priority.GetAttachBinderData();
			}
		}

		[NonSerialized]
		private string _VRegion;
		public string VRegion
		{
			get { return _VRegion; }
			set { _VRegion = value; }
		}


		public string VIntervalStart
		{
			get
			{
				// Hours come from the quotient and minutes from the remainder, each padded to two
				// digits, so a start of 570 shows as 09:30.
				return ((IntervalStart / 60)).ToString("00") + ":" + (IntervalStart % 60).ToString("00");
			}
		}
		public string VIntervalEnd
		{
			get
			{
				return ((IntervalEnd / 60)).ToString("00") + ":" + (IntervalEnd % 60).ToString("00");
			}
		}
		public string VInterval
		{
			get
			{
				// Gives a result such as "09:30-18:00", the prefix SetRules splits on '-' and ':'.
				return VIntervalStart + "-" + VIntervalEnd;
			}
		}

		public string VIntervalRules
		{
			get
			{
				// The field order must match BidColumnAdapter.TimeIntervalMapping, because
				// SetRules assigns fields by position. Every value is quoted and followed by a
				// comma except the last.
				StringBuilder vStringBuilder = new StringBuilder();
				vStringBuilder.Append(VInterval);
				vStringBuilder.Append("{");
				vStringBuilder.Append("设备:\"" + this.VDevice + "\",");
				vStringBuilder.Append("排名:\"" + this.VRank + "\",");
				vStringBuilder.Append("最低出价:\"" + this.MinBid.ToString() + "\",");
				vStringBuilder.Append("最高出价:\"" + this.MaxBid.ToString() + "\",");
				vStringBuilder.Append("出价方式:\"" + this.MaxBidType.GetAttachBinderData() + "\",");
				string region = this.VRegion;
				// City or province regions with a nonzero code show the area name looked up by
				// code; all other cases show a fixed label.
				if ((this.RegionType == ERegionType.City || this.RegionType == ERegionType.Province) && this.Region != 0)
				{
					var mRegionCode = Jwsem.qh360api.Common.RegionBiddingManager.GetRegionItemByCode(Region.ToString());
					region = mRegionCode.areaname;
				}
				else
				{
					region = "推词区域";
				}
				vStringBuilder.Append("区域:\"" + region + "\",");
				vStringBuilder.Append("区域加价:\"" + this.VStrategy + "\",");
				string restorePrice = "-";
				// The increment is shown only for the DownAdd strategy; otherwise it shows "-".
				if (this.Strategy == EBiddingRulesStrategy.DownAdd)
					restorePrice = this.RestorePrice.ToString();
				vStringBuilder.Append("加价幅度:\"" + restorePrice + "\",");
				vStringBuilder.Append("出价优先级:\"" + this.VPriority + "\",");
				vStringBuilder.Append("是否预估到达区域:\"" + this.VIsEnableEstimate + "\",");
				vStringBuilder.Append("启动时调价幅度:\"" + this.MinBidType.GetAttachBinderData() + "\"");
				vStringBuilder.Append("}");
				return vStringBuilder.ToString();
			}
		}

		/// <summary>
		/// Any exception is logged and yields false. Fields assigned before the failure keep their
		/// new values.
		/// </summary>
		public bool SetRules(string value)
		{
			try
			{
				// \d{2}:\d{2}-\d{2}:\d{2}{设备\".*\",排名\".*\",最低出价\"\d*\",最高出价\"\d*\",出价方式\"\d*元\",出价优先级\".*\",是否.*}
				string del = value;
				int indexStart = del.IndexOf('{');
				int indexEnd = del.IndexOf('}');
				// For "09:30-18:00{...}", the text before the first '{' gives IntervalStart 570
				// and IntervalEnd 1080.
				string interval = del.Substring(0, indexStart);
				string[] timeArray = interval.Split('-');
				string[] strStart = timeArray[0].Split(':');
				string[] strEnd = timeArray[1].Split(':');
				this.IntervalStart = strStart[0].ToInt() * 60 + strStart[1].ToInt();
				this.IntervalEnd = strEnd[0].ToInt() * 60 + strEnd[1].ToInt();

				// Takes the text between the first '{' and the first '}', so values must not
				// contain commas or braces.
				string strRule = del.Substring(indexStart + 1, indexEnd - indexStart - 1);
				string[] arrays = strRule.Split(',');
				for (int i = 0; i < arrays.Length; i++)
				{
					int index = arrays[i].IndexOf(':');
					// Skips the colon and opening quote and drops the closing quote. For x:"5",
					// index is 1, giving Substring(3, 1) = "5".
					string valString = arrays[i].Substring(index + 2, arrays[i].Length - index - 3);
					// Field i is written into this rule through the i-th mapping entry.
					ImportConvert.ConvertValue(BidColumnAdapter.TimeIntervalMapping[i], valString, this);
				}
				return true;
			}
			catch (Exception ex)
			{
				BidQH360Log.Bll.Print.Error("时间段设置规则", ex);
				return false;
			}
		}

		/// <summary>
		/// Fills an upload item with the same base fields that Copy copies.
		/// </summary>
		public BidTimeIntervalUploadItem ConvertToIntervalItem()
		{
			BidTimeIntervalUploadItem model = new BidTimeIntervalUploadItem();
			model.IntervalID = this.IntervalID;
			model.KeywordID = this.KeywordID;
			model.Device = this.Device;
			model.Type = this.Type;
			model.AdRankBegin = this.AdRankBegin;
			model.AdRankEnd = this.AdRankEnd;
			model.RankType = this.RankType;
			model.MaxBid = this.MaxBid;
			model.MaxBidType = this.MaxBidType;
			model.IsEnableEstimate = this.IsEnableEstimate;
			model.RegionType = this.RegionType;
			model.Region = this.Region;
			model.DefaultRegion = this.DefaultRegion;
			model.MinBid = this.MinBid;
			model.MinBidType = this.MinBidType;
			model.Ways = this.Ways;
			model.Priority = this.Priority;
			model.Strategy = this.Strategy;
			model.RestorePrice = this.RestorePrice;
			model.IntervalStart = this.IntervalStart;
			model.IntervalEnd = this.IntervalEnd;
			model.CreateTime = this.CreateTime;
			model.UpdateTime = this.UpdateTime;
			return model;
		}

		/// <summary>
		/// Not serialized and not copied by Copy or ConvertToIntervalItem.
		/// </summary>
		[NonSerialized]
		private List<long> _SelKwIds;
		public List<long> SelKwIds
		{
			get { return _SelKwIds; }
			set { _SelKwIds = value; }
		}
	}
}
