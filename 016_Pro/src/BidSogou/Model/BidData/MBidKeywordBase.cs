/*
 * Holds one keyword row of bid data as mutable properties that report changes through
 * INotifyPropertyChanged and record, for each property, whether it was ever assigned. Each
 * property setter first turns on its matching Is flag, then stores the value and raises
 * PropertyChanged with a ColumnName constant, but only when the new value differs from the old
 * one. The Set methods write the backing field alone, with no flag and no event. GetColumnString
 * turns an EBidKeyword value into the same column-name constants the setters announce, so
 * listeners can match events against columns. Copy builds a fresh instance through the setters,
 * and hashing and equality both come from the text of KeywordID.
 */
#pragma warning disable 1591

namespace Pro.BidSogou.Model.BidData
{
	using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
	/// <summary>
	/// 关键词基类 基本数据 MBidKeyword
	/// </summary>
	public class MBidKeywordBase : INotifyPropertyChanged
	{
		#region 属性
		/// <summary>
		/// Each value property below is backed by a protected field like this one. A derived class
		/// can therefore write the field directly and skip both the matching Is flag and the
		/// PropertyChanged event; only the public setter does that bookkeeping.
		/// </summary>
		protected long _keywordid;
		/// <summary>
		/// KeywordID is the one property the identity members read: ToString returns its text,
		/// GetHashCode hashes that text, and Equals compares those hashes. Changing it on an
		/// instance held in a hash-based collection gives the instance a different hash, so the key
		/// should stay fixed while the object is stored there.
		/// </summary>
		public virtual long KeywordID
		{
			get
			{
				return this._keywordid;
			}
			set
			{
				// The assigned flag is set before the comparison, so it records that a caller set
				// the property even when the value did not change. For example, on a fresh
				// instance KeywordID is 0; assigning 0 leaves the value at 0 and raises no event,
				// yet IsKeywordID becomes true.
				this._iskeywordid = true;
				// Only a differing value is stored and announced, so bindings get no event for a
				// redundant write. The long comparison is exact: 5 and 5 match, 5 and 6 do not.
				if (value != this._keywordid)
				{
					this._keywordid = value;
					// The name passed on is the ColumnName constant for this column, the same
					// string GetColumnString returns for EBidKeyword.KeywordID, not the C#
					// property name. A listener that filters on PropertyName must compare against
					// these constants.
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.KeywordID);
				}
			}
		}
		/// <summary>
		/// AccountID starts at 0 like every long field here. Since an explicit 0 and a
		/// never-assigned value both read back as 0, only the IsAccountID flag tells them apart.
		/// </summary>
		protected long _accountid;
		public virtual long AccountID
		{
			get
			{
				return this._accountid;
			}
			set
			{
				// Same order as every setter in this class: flag, compare, store, notify. When a
				// handler runs, it already sees the new value and the flag set to true.
				this._isaccountid = true;
				if (value != this._accountid)
				{
					this._accountid = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.AccountID);
				}
			}
		}
		/// <summary>
		/// AccountID, PlanID, GroupID and KeywordID are set independently. No setter checks one id
		/// against another or changes another when one changes.
		/// </summary>
		protected long _planid;
		public virtual long PlanID
		{
			get
			{
				return this._planid;
			}
			set
			{
				this._isplanid = true;
				if (value != this._planid)
				{
					this._planid = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.PlanID);
				}
			}
		}
		protected long _groupid;
		public virtual long GroupID
		{
			get
			{
				return this._groupid;
			}
			set
			{
				this._isgroupid = true;
				if (value != this._groupid)
				{
					this._groupid = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.GroupID);
				}
			}
		}
		/// <summary>
		/// Keyword is a reference type, so its unassigned value is null rather than an empty
		/// string; readers of a fresh instance must allow for null.
		/// </summary>
		protected string _keyword;
		public virtual string Keyword
		{
			get
			{
				return this._keyword;
			}
			set
			{
				this._iskeyword = true;
				// For strings the != operator compares content, ordinal and case-sensitive, not
				// references. Assigning a new string with the same characters raises no event,
				// while "abc" to "ABC" does. Null to an empty string counts as a change; null to
				// null does not.
				if (value != this._keyword)
				{
					this._keyword = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Keyword);
				}
			}
		}
		/// <summary>
		/// KRepeatTag is a plain long. The setter gives it no range or meaning and notifies on any
		/// differing value.
		/// </summary>
		protected long _krepeattag;
		public virtual long KRepeatTag
		{
			get
			{
				return this._krepeattag;
			}
			set
			{
				this._iskrepeattag = true;
				if (value != this._krepeattag)
				{
					this._krepeattag = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.KRepeatTag);
				}
			}
		}
		/// <summary>
		/// Pause holds an enum value. The setter compares underlying numbers and does not check
		/// that the value is a defined member, so an integer cast to PauseStatus is stored and
		/// announced as given. Before any assignment it holds the enum's zero value.
		/// </summary>
		protected Pro.BidSogou.Enum.SogouEnum.PauseStatus _pause;
		public virtual Pro.BidSogou.Enum.SogouEnum.PauseStatus Pause
		{
			get
			{
				return this._pause;
			}
			set
			{
				this._ispause = true;
				if (value != this._pause)
				{
					this._pause = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Pause);
				}
			}
		}
		/// <summary>
		/// OnlineStatus follows the same enum pattern as Pause and is stored independently of it;
		/// neither setter reads or changes the other.
		/// </summary>
		protected Pro.BidSogou.Enum.SogouEnum.OnlineStatus _onlinestatus;
		public virtual Pro.BidSogou.Enum.SogouEnum.OnlineStatus OnlineStatus
		{
			get
			{
				return this._onlinestatus;
			}
			set
			{
				this._isonlinestatus = true;
				if (value != this._onlinestatus)
				{
					this._onlinestatus = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.OnlineStatus);
				}
			}
		}
		/// <summary>
		/// Unlike OnlineStatus, the mobile status is an int rather than an enum. Any integer is
		/// accepted, and the type system does not tie the two statuses to the same set of values.
		/// </summary>
		protected int _mobileonlinestatus;
		public virtual int MobileOnlineStatus
		{
			get
			{
				return this._mobileonlinestatus;
			}
			set
			{
				this._ismobileonlinestatus = true;
				if (value != this._mobileonlinestatus)
				{
					this._mobileonlinestatus = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.MobileOnlineStatus);
				}
			}
		}
		/// <summary>
		/// MobileQuality and PCQuality are plain ints with no bounds check in their setters;
		/// negative values, or values beyond any expected scale, are stored as given.
		/// </summary>
		protected int _mobilequality;
		public virtual int MobileQuality
		{
			get
			{
				return this._mobilequality;
			}
			set
			{
				this._ismobilequality = true;
				if (value != this._mobilequality)
				{
					this._mobilequality = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.MobileQuality);
				}
			}
		}
		protected int _pcquality;
		public virtual int PCQuality
		{
			get
			{
				return this._pcquality;
			}
			set
			{
				this._ispcquality = true;
				if (value != this._pcquality)
				{
					this._pcquality = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.PCQuality);
				}
			}
		}
		/// <summary>
		/// MatchType holds the enum's zero value until the setter or SetMatchType writes it; only
		/// the setter turns on IsMatchType.
		/// </summary>
		protected Pro.BidSogou.Enum.SogouEnum.MatchType _matchtype;
		public virtual Pro.BidSogou.Enum.SogouEnum.MatchType MatchType
		{
			get
			{
				return this._matchtype;
			}
			set
			{
				this._ismatchtype = true;
				if (value != this._matchtype)
				{
					this._matchtype = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.MatchType);
				}
			}
		}
		/// <summary>
		/// Each price has an initial and a current form, held in separate fields. Setting PCPrice
		/// never touches InitPCPrice, and the same holds for the mobile pair, so callers must keep
		/// any relation between them.
		/// </summary>
		protected double _initpcprice;
		public virtual double InitPCPrice
		{
			get
			{
				return this._initpcprice;
			}
			set
			{
				this._isinitpcprice = true;
				// Doubles are compared exactly, with no tolerance, so a value that differs in the
				// last bit counts as a change. In binary floating point 0.1 + 0.2 is not equal to
				// 0.3, so assigning that sum after 0.3 raises an event.
				if (value != this._initpcprice)
				{
					this._initpcprice = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.InitPCPrice);
				}
			}
		}
		protected double _pcprice;
		public virtual double PCPrice
		{
			get
			{
				return this._pcprice;
			}
			set
			{
				// With a listener attached, changing PCPrice from 2.0 to 2.5 raises one event
				// naming the PCPrice column. A second write of 2.5 raises none but still leaves
				// IsPCPrice true.
				this._ispcprice = true;
				if (value != this._pcprice)
				{
					this._pcprice = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.PCPrice);
				}
			}
		}
		/// <summary>
		/// InitMobilePrice is independent of PCPrice and InitPCPrice too; no setter copies a price
		/// between the PC side and the mobile side.
		/// </summary>
		protected double _initmobileprice;
		public virtual double InitMobilePrice
		{
			get
			{
				return this._initmobileprice;
			}
			set
			{
				this._isinitmobileprice = true;
				if (value != this._initmobileprice)
				{
					this._initmobileprice = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.InitMobilePrice);
				}
			}
		}
		protected double _mobileprice;
		public virtual double MobilePrice
		{
			get
			{
				return this._mobileprice;
			}
			set
			{
				this._ismobileprice = true;
				if (value != this._mobileprice)
				{
					this._mobileprice = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.MobilePrice);
				}
			}
		}
		/// <summary>
		/// PriceChange is an int beside the double prices. Its setter does not derive it from
		/// PCPrice or MobilePrice, nor apply it to either.
		/// </summary>
		protected int _pricechange;
		public virtual int PriceChange
		{
			get
			{
				return this._pricechange;
			}
			set
			{
				this._ispricechange = true;
				if (value != this._pricechange)
				{
					this._pricechange = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.PriceChange);
				}
			}
		}
		/// <summary>
		/// PriceRatioType and PriceRatio are stored separately. Setting the type does not rescale
		/// the ratio, and the ratio setter does not consult the type.
		/// </summary>
		protected Pro.BidSogou.Enum.SogouEnum.PriceRatioType _priceratiotype;
		public virtual Pro.BidSogou.Enum.SogouEnum.PriceRatioType PriceRatioType
		{
			get
			{
				return this._priceratiotype;
			}
			set
			{
				this._ispriceratiotype = true;
				if (value != this._priceratiotype)
				{
					this._priceratiotype = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.PriceRatioType);
				}
			}
		}
		protected double _priceratio;
		public virtual double PriceRatio
		{
			get
			{
				return this._priceratio;
			}
			set
			{
				this._ispriceratio = true;
				// NaN is unequal to every double, itself included, so assigning double.NaN raises
				// PropertyChanged on every write, even when the field already holds NaN. Finite
				// and infinite values notify only when they differ.
				if (value != this._priceratio)
				{
					this._priceratio = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.PriceRatio);
				}
			}
		}
		/// <summary>
		/// The R-prefixed figures are stored exactly as supplied, and none is computed from another
		/// here. Setting RClick to 10 and RCost to 50 leaves RCpc and RCtr at whatever they held
		/// before, which is 0 on a fresh instance.
		/// </summary>
		protected double _rcost;
		public virtual double RCost
		{
			get
			{
				return this._rcost;
			}
			set
			{
				this._isrcost = true;
				if (value != this._rcost)
				{
					this._rcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.RCost);
				}
			}
		}
		protected double _rcpc;
		public virtual double RCpc
		{
			get
			{
				return this._rcpc;
			}
			set
			{
				this._isrcpc = true;
				if (value != this._rcpc)
				{
					this._rcpc = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.RCpc);
				}
			}
		}
		/// <summary>
		/// RClick and RImpression are longs, while RCost, RCpc and RCtr are doubles. The setters
		/// convert nothing beyond the language's implicit widening when a caller passes an integer
		/// to a double property.
		/// </summary>
		protected long _rclick;
		public virtual long RClick
		{
			get
			{
				return this._rclick;
			}
			set
			{
				this._isrclick = true;
				if (value != this._rclick)
				{
					this._rclick = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.RClick);
				}
			}
		}
		protected long _rimpression;
		public virtual long RImpression
		{
			get
			{
				return this._rimpression;
			}
			set
			{
				this._isrimpression = true;
				if (value != this._rimpression)
				{
					this._rimpression = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.RImpression);
				}
			}
		}
		protected double _rctr;
		public virtual double RCtr
		{
			get
			{
				return this._rctr;
			}
			set
			{
				this._isrctr = true;
				if (value != this._rctr)
				{
					this._rctr = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.RCtr);
				}
			}
		}
		/// <summary>
		/// KeywordLength is a separate stored number, not a live measure of Keyword. Assigning
		/// Keyword "abcd" leaves KeywordLength unchanged, so the two agree only if callers set
		/// both.
		/// </summary>
		protected int _keywordlength;
		public virtual int KeywordLength
		{
			get
			{
				return this._keywordlength;
			}
			set
			{
				this._iskeywordlength = true;
				if (value != this._keywordlength)
				{
					this._keywordlength = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.KeywordLength);
				}
			}
		}
		/// <summary>
		/// AccountName, PlanName and GroupName are stored text kept beside the ids. Nothing here
		/// looks them up from AccountID, PlanID or GroupID, or checks them against those ids.
		/// </summary>
		protected string _accountname;
		public virtual string AccountName
		{
			get
			{
				return this._accountname;
			}
			set
			{
				this._isaccountname = true;
				if (value != this._accountname)
				{
					this._accountname = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.AccountName);
				}
			}
		}
		protected string _planname;
		public virtual string PlanName
		{
			get
			{
				return this._planname;
			}
			set
			{
				this._isplanname = true;
				if (value != this._planname)
				{
					this._planname = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.PlanName);
				}
			}
		}
		protected string _groupname;
		public virtual string GroupName
		{
			get
			{
				return this._groupname;
			}
			set
			{
				this._isgroupname = true;
				if (value != this._groupname)
				{
					this._groupname = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.GroupName);
				}
			}
		}
		/// <summary>
		/// Visiturl and MobileVisiturl are free strings with no format check. Null, an empty string
		/// or any text is stored and compared by content, as with Keyword.
		/// </summary>
		protected string _visiturl;
		public virtual string Visiturl
		{
			get
			{
				return this._visiturl;
			}
			set
			{
				this._isvisiturl = true;
				if (value != this._visiturl)
				{
					this._visiturl = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Visiturl);
				}
			}
		}
		/// <summary>
		/// Pinyin is stored text, not generated from Keyword; changing Keyword leaves Pinyin as it
		/// was.
		/// </summary>
		protected string _pinyin;
		public virtual string Pinyin
		{
			get
			{
				return this._pinyin;
			}
			set
			{
				this._ispinyin = true;
				if (value != this._pinyin)
				{
					this._pinyin = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Pinyin);
				}
			}
		}
		/// <summary>
		/// CreateTime holds DateTime.MinValue until written. DateTime inequality compares only the
		/// tick count, so two values with the same ticks but a different Kind count as equal and
		/// raise no event.
		/// </summary>
		protected System.DateTime _createtime;
		public virtual System.DateTime CreateTime
		{
			get
			{
				return this._createtime;
			}
			set
			{
				this._iscreatetime = true;
				if (value != this._createtime)
				{
					this._createtime = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.CreateTime);
				}
			}
		}
		/// <summary>
		/// No setter in this class stamps UpdateTime. Changing another property leaves it
		/// untouched, so callers that need it current must assign it themselves.
		/// </summary>
		protected System.DateTime _updatetime;
		public virtual System.DateTime UpdateTime
		{
			get
			{
				return this._updatetime;
			}
			set
			{
				this._isupdatetime = true;
				if (value != this._updatetime)
				{
					this._updatetime = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.UpdateTime);
				}
			}
		}
		protected string _mobilevisiturl;
		public virtual string MobileVisiturl
		{
			get
			{
				return this._mobilevisiturl;
			}
			set
			{
				this._ismobilevisiturl = true;
				if (value != this._mobilevisiturl)
				{
					this._mobilevisiturl = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.MobileVisiturl);
				}
			}
		}
		/// <summary>
		/// Tabs is a plain long with no decoding in this class; it is compared and stored like the
		/// id fields.
		/// </summary>
		protected long _tabs;
		public virtual long Tabs
		{
			get
			{
				return this._tabs;
			}
			set
			{
				this._istabs = true;
				if (value != this._tabs)
				{
					this._tabs = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Tabs);
				}
			}
		}
		/// <summary>
		/// Conv and ConvCost are independent stored figures. ConvCost is not computed from Conv and
		/// RCost: with Conv 4 and RCost 20 it still reads 0 on a fresh instance until assigned.
		/// </summary>
		protected long _conv;
		public virtual long Conv
		{
			get
			{
				return this._conv;
			}
			set
			{
				this._isconv = true;
				if (value != this._conv)
				{
					this._conv = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Conv);
				}
			}
		}
		protected double _convcost;
		public virtual double ConvCost
		{
			get
			{
				return this._convcost;
			}
			set
			{
				this._isconvcost = true;
				if (value != this._convcost)
				{
					this._convcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.ConvCost);
				}
			}
		}
		/// <summary>
		/// From Conversation onward, each count has a Sum counterpart, and the two are stored
		/// separately. Setting Conversation to 5 does not add 5 to SumConversation, so totals
		/// change only through their own setter or Set method.
		/// </summary>
		protected long _conversation;
		public virtual long Conversation
		{
			get
			{
				return this._conversation;
			}
			set
			{
				this._isconversation = true;
				if (value != this._conversation)
				{
					this._conversation = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Conversation);
				}
			}
		}
		protected long _sumconversation;
		public virtual long SumConversation
		{
			get
			{
				return this._sumconversation;
			}
			set
			{
				this._issumconversation = true;
				if (value != this._sumconversation)
				{
					this._sumconversation = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.SumConversation);
				}
			}
		}
		/// <summary>
		/// Customer and SumCustomer follow the same split as the conversation pair; neither setter
		/// reads the other field.
		/// </summary>
		protected long _customer;
		public virtual long Customer
		{
			get
			{
				return this._customer;
			}
			set
			{
				this._iscustomer = true;
				if (value != this._customer)
				{
					this._customer = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Customer);
				}
			}
		}
		protected long _sumcustomer;
		public virtual long SumCustomer
		{
			get
			{
				return this._sumcustomer;
			}
			set
			{
				this._issumcustomer = true;
				if (value != this._sumcustomer)
				{
					this._sumcustomer = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.SumCustomer);
				}
			}
		}
		protected long _message;
		public virtual long Message
		{
			get
			{
				return this._message;
			}
			set
			{
				this._ismessage = true;
				if (value != this._message)
				{
					this._message = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Message);
				}
			}
		}
		protected long _summessage;
		public virtual long SumMessage
		{
			get
			{
				return this._summessage;
			}
			set
			{
				this._issummessage = true;
				if (value != this._summessage)
				{
					this._summessage = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.SumMessage);
				}
			}
		}
		/// <summary>
		/// The cost properties are doubles beside long counts. ConversationCost is not divided out
		/// of Conversation and a spend figure here, so a zero count causes no division and no
		/// infinity inside this class.
		/// </summary>
		protected double _conversationcost;
		public virtual double ConversationCost
		{
			get
			{
				return this._conversationcost;
			}
			set
			{
				this._isconversationcost = true;
				if (value != this._conversationcost)
				{
					this._conversationcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.ConversationCost);
				}
			}
		}
		protected double _sumconversationcost;
		public virtual double SumConversationCost
		{
			get
			{
				return this._sumconversationcost;
			}
			set
			{
				this._issumconversationcost = true;
				if (value != this._sumconversationcost)
				{
					this._sumconversationcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.SumConversationCost);
				}
			}
		}
		protected double _customercost;
		public virtual double CustomerCost
		{
			get
			{
				return this._customercost;
			}
			set
			{
				this._iscustomercost = true;
				if (value != this._customercost)
				{
					this._customercost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.CustomerCost);
				}
			}
		}
		protected double _sumcustomercost;
		public virtual double SumCustomerCost
		{
			get
			{
				return this._sumcustomercost;
			}
			set
			{
				this._issumcustomercost = true;
				if (value != this._sumcustomercost)
				{
					this._sumcustomercost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.SumCustomerCost);
				}
			}
		}
		/// <summary>
		/// MessageCost and SumMessageCost match the message counts by name but are set on their
		/// own; a caller that updates Message without MessageCost leaves the pair out of step.
		/// </summary>
		protected double _messagecost;
		public virtual double MessageCost
		{
			get
			{
				return this._messagecost;
			}
			set
			{
				this._ismessagecost = true;
				if (value != this._messagecost)
				{
					this._messagecost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.MessageCost);
				}
			}
		}
		protected double _summessagecost;
		public virtual double SumMessageCost
		{
			get
			{
				return this._summessagecost;
			}
			set
			{
				this._issummessagecost = true;
				if (value != this._summessagecost)
				{
					this._summessagecost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.SumMessageCost);
				}
			}
		}
		/// <summary>
		/// Itr, Car, Wsr and AvgRank are doubles that the class stores and compares without range
		/// checks or rounding; the caller decides what scale they use.
		/// </summary>
		protected double _itr;
		public virtual double Itr
		{
			get
			{
				return this._itr;
			}
			set
			{
				this._isitr = true;
				if (value != this._itr)
				{
					this._itr = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Itr);
				}
			}
		}
		protected double _car;
		public virtual double Car
		{
			get
			{
				return this._car;
			}
			set
			{
				this._iscar = true;
				if (value != this._car)
				{
					this._car = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Car);
				}
			}
		}
		protected double _wsr;
		public virtual double Wsr
		{
			get
			{
				return this._wsr;
			}
			set
			{
				this._iswsr = true;
				if (value != this._wsr)
				{
					this._wsr = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Wsr);
				}
			}
		}
		protected double _avgrank;
		public virtual double AvgRank
		{
			get
			{
				return this._avgrank;
			}
			set
			{
				this._isavgrank = true;
				if (value != this._avgrank)
				{
					this._avgrank = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.AvgRank);
				}
			}
		}
		/// <summary>
		/// The counters from ClickWx through TConv3 are longs that share one pattern: flag first,
		/// then store and notify on an exact difference. None is derived from another, so, for
		/// example, ClickBtnWx is not bounded by ClickWx.
		/// </summary>
		protected long _clickwx;
		public virtual long ClickWx
		{
			get
			{
				return this._clickwx;
			}
			set
			{
				this._isclickwx = true;
				if (value != this._clickwx)
				{
					this._clickwx = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.ClickWx);
				}
			}
		}
		protected long _clickbtnwx;
		public virtual long ClickBtnWx
		{
			get
			{
				return this._clickbtnwx;
			}
			set
			{
				this._isclickbtnwx = true;
				if (value != this._clickbtnwx)
				{
					this._clickbtnwx = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.ClickBtnWx);
				}
			}
		}
		protected long _copywx;
		public virtual long CopyWx
		{
			get
			{
				return this._copywx;
			}
			set
			{
				this._iscopywx = true;
				if (value != this._copywx)
				{
					this._copywx = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.CopyWx);
				}
			}
		}
		protected long _openwx;
		public virtual long OpenWx
		{
			get
			{
				return this._openwx;
			}
			set
			{
				this._isopenwx = true;
				if (value != this._openwx)
				{
					this._openwx = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.OpenWx);
				}
			}
		}
		protected long _scanwx;
		public virtual long ScanWx
		{
			get
			{
				return this._scanwx;
			}
			set
			{
				this._isscanwx = true;
				if (value != this._scanwx)
				{
					this._scanwx = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.ScanWx);
				}
			}
		}
		/// <summary>
		/// Submit, Phone and the counters after them accept negative numbers as readily as positive
		/// ones; the setters only compare and store.
		/// </summary>
		protected long _submit;
		public virtual long Submit
		{
			get
			{
				return this._submit;
			}
			set
			{
				this._issubmit = true;
				if (value != this._submit)
				{
					this._submit = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Submit);
				}
			}
		}
		protected long _phone;
		public virtual long Phone
		{
			get
			{
				return this._phone;
			}
			set
			{
				this._isphone = true;
				if (value != this._phone)
				{
					this._phone = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Phone);
				}
			}
		}
		protected long _download;
		public virtual long Download
		{
			get
			{
				return this._download;
			}
			set
			{
				this._isdownload = true;
				if (value != this._download)
				{
					this._download = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Download);
				}
			}
		}
		protected long _register;
		public virtual long Register
		{
			get
			{
				return this._register;
			}
			set
			{
				this._isregister = true;
				if (value != this._register)
				{
					this._register = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Register);
				}
			}
		}
		protected long _login;
		public virtual long Login
		{
			get
			{
				return this._login;
			}
			set
			{
				this._islogin = true;
				if (value != this._login)
				{
					this._login = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Login);
				}
			}
		}
		protected long _dialogue;
		public virtual long Dialogue
		{
			get
			{
				return this._dialogue;
			}
			set
			{
				this._isdialogue = true;
				if (value != this._dialogue)
				{
					this._dialogue = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Dialogue);
				}
			}
		}
		protected long _cart;
		public virtual long Cart
		{
			get
			{
				return this._cart;
			}
			set
			{
				this._iscart = true;
				if (value != this._cart)
				{
					this._cart = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Cart);
				}
			}
		}
		protected long _order;
		public virtual long Order
		{
			get
			{
				return this._order;
			}
			set
			{
				this._isorder = true;
				if (value != this._order)
				{
					this._order = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Order);
				}
			}
		}
		protected long _payment;
		public virtual long Payment
		{
			get
			{
				return this._payment;
			}
			set
			{
				this._ispayment = true;
				if (value != this._payment)
				{
					this._payment = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Payment);
				}
			}
		}
		protected long _signup;
		public virtual long Signup
		{
			get
			{
				return this._signup;
			}
			set
			{
				this._issignup = true;
				if (value != this._signup)
				{
					this._signup = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Signup);
				}
			}
		}
		protected long _activity;
		public virtual long Activity
		{
			get
			{
				return this._activity;
			}
			set
			{
				this._isactivity = true;
				if (value != this._activity)
				{
					this._activity = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.Activity);
				}
			}
		}
		/// <summary>
		/// TConv1, TConv2 and TConv3 are three separate fields with their own flags and column
		/// constants; writing one never affects the other two.
		/// </summary>
		protected long _tconv1;
		public virtual long TConv1
		{
			get
			{
				return this._tconv1;
			}
			set
			{
				this._istconv1 = true;
				if (value != this._tconv1)
				{
					this._tconv1 = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.TConv1);
				}
			}
		}
		protected long _tconv2;
		public virtual long TConv2
		{
			get
			{
				return this._tconv2;
			}
			set
			{
				this._istconv2 = true;
				if (value != this._tconv2)
				{
					this._tconv2 = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.TConv2);
				}
			}
		}
		protected long _tconv3;
		public virtual long TConv3
		{
			get
			{
				return this._tconv3;
			}
			set
			{
				this._istconv3 = true;
				if (value != this._tconv3)
				{
					this._tconv3 = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.TConv3);
				}
			}
		}
		/// <summary>
		/// Each per-action cost from ClickWxCost to TConv3Cost matches a counter above by name but
		/// is not computed from it. ClickWxCost, for instance, stays 0 after ClickWx is set to 8,
		/// until ClickWxCost itself is assigned.
		/// </summary>
		protected double _clickwxcost;
		public virtual double ClickWxCost
		{
			get
			{
				return this._clickwxcost;
			}
			set
			{
				this._isclickwxcost = true;
				if (value != this._clickwxcost)
				{
					this._clickwxcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.ClickWxCost);
				}
			}
		}
		protected double _clickbtnwxcost;
		public virtual double ClickBtnWxCost
		{
			get
			{
				return this._clickbtnwxcost;
			}
			set
			{
				this._isclickbtnwxcost = true;
				if (value != this._clickbtnwxcost)
				{
					this._clickbtnwxcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.ClickBtnWxCost);
				}
			}
		}
		protected double _copywxcost;
		public virtual double CopyWxCost
		{
			get
			{
				return this._copywxcost;
			}
			set
			{
				this._iscopywxcost = true;
				if (value != this._copywxcost)
				{
					this._copywxcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.CopyWxCost);
				}
			}
		}
		protected double _openwxcost;
		public virtual double OpenWxCost
		{
			get
			{
				return this._openwxcost;
			}
			set
			{
				this._isopenwxcost = true;
				if (value != this._openwxcost)
				{
					this._openwxcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.OpenWxCost);
				}
			}
		}
		protected double _scanwxcost;
		public virtual double ScanWxCost
		{
			get
			{
				return this._scanwxcost;
			}
			set
			{
				this._isscanwxcost = true;
				if (value != this._scanwxcost)
				{
					this._scanwxcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.ScanWxCost);
				}
			}
		}
		protected double _submitcost;
		public virtual double SubmitCost
		{
			get
			{
				return this._submitcost;
			}
			set
			{
				this._issubmitcost = true;
				if (value != this._submitcost)
				{
					this._submitcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.SubmitCost);
				}
			}
		}
		protected double _phonecost;
		public virtual double PhoneCost
		{
			get
			{
				return this._phonecost;
			}
			set
			{
				this._isphonecost = true;
				if (value != this._phonecost)
				{
					this._phonecost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.PhoneCost);
				}
			}
		}
		protected double _downloadcost;
		public virtual double DownloadCost
		{
			get
			{
				return this._downloadcost;
			}
			set
			{
				this._isdownloadcost = true;
				if (value != this._downloadcost)
				{
					this._downloadcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.DownloadCost);
				}
			}
		}
		protected double _registercost;
		public virtual double RegisterCost
		{
			get
			{
				return this._registercost;
			}
			set
			{
				this._isregistercost = true;
				if (value != this._registercost)
				{
					this._registercost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.RegisterCost);
				}
			}
		}
		protected double _logincost;
		public virtual double LoginCost
		{
			get
			{
				return this._logincost;
			}
			set
			{
				this._islogincost = true;
				if (value != this._logincost)
				{
					this._logincost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.LoginCost);
				}
			}
		}
		protected double _dialoguecost;
		public virtual double DialogueCost
		{
			get
			{
				return this._dialoguecost;
			}
			set
			{
				this._isdialoguecost = true;
				if (value != this._dialoguecost)
				{
					this._dialoguecost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.DialogueCost);
				}
			}
		}
		protected double _cartcost;
		public virtual double CartCost
		{
			get
			{
				return this._cartcost;
			}
			set
			{
				this._iscartcost = true;
				if (value != this._cartcost)
				{
					this._cartcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.CartCost);
				}
			}
		}
		protected double _ordercost;
		public virtual double OrderCost
		{
			get
			{
				return this._ordercost;
			}
			set
			{
				this._isordercost = true;
				if (value != this._ordercost)
				{
					this._ordercost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.OrderCost);
				}
			}
		}
		protected double _paymentcost;
		public virtual double PaymentCost
		{
			get
			{
				return this._paymentcost;
			}
			set
			{
				this._ispaymentcost = true;
				if (value != this._paymentcost)
				{
					this._paymentcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.PaymentCost);
				}
			}
		}
		protected double _signupcost;
		public virtual double SignupCost
		{
			get
			{
				return this._signupcost;
			}
			set
			{
				this._issignupcost = true;
				if (value != this._signupcost)
				{
					this._signupcost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.SignupCost);
				}
			}
		}
		protected double _activitycost;
		public virtual double ActivityCost
		{
			get
			{
				return this._activitycost;
			}
			set
			{
				this._isactivitycost = true;
				if (value != this._activitycost)
				{
					this._activitycost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.ActivityCost);
				}
			}
		}
		protected double _tconv1cost;
		public virtual double TConv1Cost
		{
			get
			{
				return this._tconv1cost;
			}
			set
			{
				this._istconv1cost = true;
				if (value != this._tconv1cost)
				{
					this._tconv1cost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.TConv1Cost);
				}
			}
		}
		protected double _tconv2cost;
		public virtual double TConv2Cost
		{
			get
			{
				return this._tconv2cost;
			}
			set
			{
				this._istconv2cost = true;
				if (value != this._tconv2cost)
				{
					this._tconv2cost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.TConv2Cost);
				}
			}
		}
		protected double _tconv3cost;
		public virtual double TConv3Cost
		{
			get
			{
				return this._tconv3cost;
			}
			set
			{
				this._istconv3cost = true;
				if (value != this._tconv3cost)
				{
					this._tconv3cost = value;
					this.NotifyPropertyChanged(ColumnName.MBidKeyword.TConv3Cost);
				}
			}
		}
		/// <summary>
		/// The Is flags are plain fields behind plain properties: writing one neither raises
		/// PropertyChanged nor touches the value it describes. Setting IsKeywordID to false after a
		/// write leaves KeywordID as it was. Setting it to true marks the property as assigned even
		/// if it still holds its default.
		/// </summary>
		protected bool _iskeywordid;
		public bool IsKeywordID
		{
			get { return this._iskeywordid; }
			set { this._iskeywordid = value; }
		}
		protected bool _isaccountid;
		public bool IsAccountID
		{
			get { return this._isaccountid; }
			set { this._isaccountid = value; }
		}
		protected bool _isplanid;
		public bool IsPlanID
		{
			get { return this._isplanid; }
			set { this._isplanid = value; }
		}
		protected bool _isgroupid;
		public bool IsGroupID
		{
			get { return this._isgroupid; }
			set { this._isgroupid = value; }
		}
		protected bool _iskeyword;
		public bool IsKeyword
		{
			get { return this._iskeyword; }
			set { this._iskeyword = value; }
		}
		protected bool _iskrepeattag;
		public bool IsKRepeatTag
		{
			get { return this._iskrepeattag; }
			set { this._iskrepeattag = value; }
		}
		protected bool _ispause;
		public bool IsPause
		{
			get { return this._ispause; }
			set { this._ispause = value; }
		}
		protected bool _isonlinestatus;
		public bool IsOnlineStatus
		{
			get { return this._isonlinestatus; }
			set { this._isonlinestatus = value; }
		}
		protected bool _ismobileonlinestatus;
		public bool IsMobileOnlineStatus
		{
			get { return this._ismobileonlinestatus; }
			set { this._ismobileonlinestatus = value; }
		}
		protected bool _ismobilequality;
		public bool IsMobileQuality
		{
			get { return this._ismobilequality; }
			set { this._ismobilequality = value; }
		}
		protected bool _ispcquality;
		public bool IsPCQuality
		{
			get { return this._ispcquality; }
			set { this._ispcquality = value; }
		}
		protected bool _ismatchtype;
		public bool IsMatchType
		{
			get { return this._ismatchtype; }
			set { this._ismatchtype = value; }
		}
		/// <summary>
		/// The price flags record assignment, not change. A setter call with an unchanged price
		/// still turns its flag on, while SetPCPrice or SetInitPCPrice leave it off.
		/// </summary>
		protected bool _isinitpcprice;
		public bool IsInitPCPrice
		{
			get { return this._isinitpcprice; }
			set { this._isinitpcprice = value; }
		}
		protected bool _ispcprice;
		public bool IsPCPrice
		{
			get { return this._ispcprice; }
			set { this._ispcprice = value; }
		}
		protected bool _isinitmobileprice;
		public bool IsInitMobilePrice
		{
			get { return this._isinitmobileprice; }
			set { this._isinitmobileprice = value; }
		}
		protected bool _ismobileprice;
		public bool IsMobilePrice
		{
			get { return this._ismobileprice; }
			set { this._ismobileprice = value; }
		}
		protected bool _ispricechange;
		public bool IsPriceChange
		{
			get { return this._ispricechange; }
			set { this._ispricechange = value; }
		}
		protected bool _ispriceratiotype;
		public bool IsPriceRatioType
		{
			get { return this._ispriceratiotype; }
			set { this._ispriceratiotype = value; }
		}
		protected bool _ispriceratio;
		public bool IsPriceRatio
		{
			get { return this._ispriceratio; }
			set { this._ispriceratio = value; }
		}
		protected bool _isrcost;
		public bool IsRCost
		{
			get { return this._isrcost; }
			set { this._isrcost = value; }
		}
		protected bool _isrcpc;
		public bool IsRCpc
		{
			get { return this._isrcpc; }
			set { this._isrcpc = value; }
		}
		protected bool _isrclick;
		public bool IsRClick
		{
			get { return this._isrclick; }
			set { this._isrclick = value; }
		}
		protected bool _isrimpression;
		public bool IsRImpression
		{
			get { return this._isrimpression; }
			set { this._isrimpression = value; }
		}
		protected bool _isrctr;
		public bool IsRCtr
		{
			get { return this._isrctr; }
			set { this._isrctr = value; }
		}
		protected bool _iskeywordlength;
		public bool IsKeywordLength
		{
			get { return this._iskeywordlength; }
			set { this._iskeywordlength = value; }
		}
		protected bool _isaccountname;
		public bool IsAccountName
		{
			get { return this._isaccountname; }
			set { this._isaccountname = value; }
		}
		protected bool _isplanname;
		public bool IsPlanName
		{
			get { return this._isplanname; }
			set { this._isplanname = value; }
		}
		protected bool _isgroupname;
		public bool IsGroupName
		{
			get { return this._isgroupname; }
			set { this._isgroupname = value; }
		}
		protected bool _isvisiturl;
		public bool IsVisiturl
		{
			get { return this._isvisiturl; }
			set { this._isvisiturl = value; }
		}
		protected bool _ispinyin;
		public bool IsPinyin
		{
			get { return this._ispinyin; }
			set { this._ispinyin = value; }
		}
		/// <summary>
		/// For the DateTime properties, the flag is the only way to tell an unassigned time from
		/// one explicitly set to DateTime.MinValue.
		/// </summary>
		protected bool _iscreatetime;
		public bool IsCreateTime
		{
			get { return this._iscreatetime; }
			set { this._iscreatetime = value; }
		}
		protected bool _isupdatetime;
		public bool IsUpdateTime
		{
			get { return this._isupdatetime; }
			set { this._isupdatetime = value; }
		}
		protected bool _ismobilevisiturl;
		public bool IsMobileVisiturl
		{
			get { return this._ismobilevisiturl; }
			set { this._ismobilevisiturl = value; }
		}
		protected bool _istabs;
		public bool IsTabs
		{
			get { return this._istabs; }
			set { this._istabs = value; }
		}
		protected bool _isconv;
		public bool IsConv
		{
			get { return this._isconv; }
			set { this._isconv = value; }
		}
		protected bool _isconvcost;
		public bool IsConvCost
		{
			get { return this._isconvcost; }
			set { this._isconvcost = value; }
		}
		protected bool _isconversation;
		public bool IsConversation
		{
			get { return this._isconversation; }
			set { this._isconversation = value; }
		}
		protected bool _issumconversation;
		public bool IsSumConversation
		{
			get { return this._issumconversation; }
			set { this._issumconversation = value; }
		}
		protected bool _iscustomer;
		public bool IsCustomer
		{
			get { return this._iscustomer; }
			set { this._iscustomer = value; }
		}
		protected bool _issumcustomer;
		public bool IsSumCustomer
		{
			get { return this._issumcustomer; }
			set { this._issumcustomer = value; }
		}
		protected bool _ismessage;
		public bool IsMessage
		{
			get { return this._ismessage; }
			set { this._ismessage = value; }
		}
		protected bool _issummessage;
		public bool IsSumMessage
		{
			get { return this._issummessage; }
			set { this._issummessage = value; }
		}
		protected bool _isconversationcost;
		public bool IsConversationCost
		{
			get { return this._isconversationcost; }
			set { this._isconversationcost = value; }
		}
		protected bool _issumconversationcost;
		public bool IsSumConversationCost
		{
			get { return this._issumconversationcost; }
			set { this._issumconversationcost = value; }
		}
		protected bool _iscustomercost;
		public bool IsCustomerCost
		{
			get { return this._iscustomercost; }
			set { this._iscustomercost = value; }
		}
		protected bool _issumcustomercost;
		public bool IsSumCustomerCost
		{
			get { return this._issumcustomercost; }
			set { this._issumcustomercost = value; }
		}
		protected bool _ismessagecost;
		public bool IsMessageCost
		{
			get { return this._ismessagecost; }
			set { this._ismessagecost = value; }
		}
		protected bool _issummessagecost;
		public bool IsSumMessageCost
		{
			get { return this._issummessagecost; }
			set { this._issummessagecost = value; }
		}
		protected bool _isitr;
		public bool IsItr
		{
			get { return this._isitr; }
			set { this._isitr = value; }
		}
		protected bool _iscar;
		public bool IsCar
		{
			get { return this._iscar; }
			set { this._iscar = value; }
		}
		protected bool _iswsr;
		public bool IsWsr
		{
			get { return this._iswsr; }
			set { this._iswsr = value; }
		}
		protected bool _isavgrank;
		public bool IsAvgRank
		{
			get { return this._isavgrank; }
			set { this._isavgrank = value; }
		}
		protected bool _isclickwx;
		public bool IsClickWx
		{
			get { return this._isclickwx; }
			set { this._isclickwx = value; }
		}
		protected bool _isclickbtnwx;
		public bool IsClickBtnWx
		{
			get { return this._isclickbtnwx; }
			set { this._isclickbtnwx = value; }
		}
		protected bool _iscopywx;
		public bool IsCopyWx
		{
			get { return this._iscopywx; }
			set { this._iscopywx = value; }
		}
		protected bool _isopenwx;
		public bool IsOpenWx
		{
			get { return this._isopenwx; }
			set { this._isopenwx = value; }
		}
		protected bool _isscanwx;
		public bool IsScanWx
		{
			get { return this._isscanwx; }
			set { this._isscanwx = value; }
		}
		protected bool _issubmit;
		public bool IsSubmit
		{
			get { return this._issubmit; }
			set { this._issubmit = value; }
		}
		protected bool _isphone;
		public bool IsPhone
		{
			get { return this._isphone; }
			set { this._isphone = value; }
		}
		protected bool _isdownload;
		public bool IsDownload
		{
			get { return this._isdownload; }
			set { this._isdownload = value; }
		}
		protected bool _isregister;
		public bool IsRegister
		{
			get { return this._isregister; }
			set { this._isregister = value; }
		}
		protected bool _islogin;
		public bool IsLogin
		{
			get { return this._islogin; }
			set { this._islogin = value; }
		}
		protected bool _isdialogue;
		public bool IsDialogue
		{
			get { return this._isdialogue; }
			set { this._isdialogue = value; }
		}
		protected bool _iscart;
		public bool IsCart
		{
			get { return this._iscart; }
			set { this._iscart = value; }
		}
		protected bool _isorder;
		public bool IsOrder
		{
			get { return this._isorder; }
			set { this._isorder = value; }
		}
		protected bool _ispayment;
		public bool IsPayment
		{
			get { return this._ispayment; }
			set { this._ispayment = value; }
		}
		protected bool _issignup;
		public bool IsSignup
		{
			get { return this._issignup; }
			set { this._issignup = value; }
		}
		protected bool _isactivity;
		public bool IsActivity
		{
			get { return this._isactivity; }
			set { this._isactivity = value; }
		}
		/// <summary>
		/// Only the matching property setter turns a flag on, and only the constructor or a direct
		/// flag write turns it off. Copy turns every flag on in the new instance.
		/// </summary>
		protected bool _istconv1;
		public bool IsTConv1
		{
			get { return this._istconv1; }
			set { this._istconv1 = value; }
		}
		protected bool _istconv2;
		public bool IsTConv2
		{
			get { return this._istconv2; }
			set { this._istconv2 = value; }
		}
		protected bool _istconv3;
		public bool IsTConv3
		{
			get { return this._istconv3; }
			set { this._istconv3 = value; }
		}
		protected bool _isclickwxcost;
		public bool IsClickWxCost
		{
			get { return this._isclickwxcost; }
			set { this._isclickwxcost = value; }
		}
		protected bool _isclickbtnwxcost;
		public bool IsClickBtnWxCost
		{
			get { return this._isclickbtnwxcost; }
			set { this._isclickbtnwxcost = value; }
		}
		protected bool _iscopywxcost;
		public bool IsCopyWxCost
		{
			get { return this._iscopywxcost; }
			set { this._iscopywxcost = value; }
		}
		protected bool _isopenwxcost;
		public bool IsOpenWxCost
		{
			get { return this._isopenwxcost; }
			set { this._isopenwxcost = value; }
		}
		protected bool _isscanwxcost;
		public bool IsScanWxCost
		{
			get { return this._isscanwxcost; }
			set { this._isscanwxcost = value; }
		}
		protected bool _issubmitcost;
		public bool IsSubmitCost
		{
			get { return this._issubmitcost; }
			set { this._issubmitcost = value; }
		}
		protected bool _isphonecost;
		public bool IsPhoneCost
		{
			get { return this._isphonecost; }
			set { this._isphonecost = value; }
		}
		protected bool _isdownloadcost;
		public bool IsDownloadCost
		{
			get { return this._isdownloadcost; }
			set { this._isdownloadcost = value; }
		}
		protected bool _isregistercost;
		public bool IsRegisterCost
		{
			get { return this._isregistercost; }
			set { this._isregistercost = value; }
		}
		protected bool _islogincost;
		public bool IsLoginCost
		{
			get { return this._islogincost; }
			set { this._islogincost = value; }
		}
		protected bool _isdialoguecost;
		public bool IsDialogueCost
		{
			get { return this._isdialoguecost; }
			set { this._isdialoguecost = value; }
		}
		protected bool _iscartcost;
		public bool IsCartCost
		{
			get { return this._iscartcost; }
			set { this._iscartcost = value; }
		}
		protected bool _isordercost;
		public bool IsOrderCost
		{
			get { return this._isordercost; }
			set { this._isordercost = value; }
		}
		protected bool _ispaymentcost;
		public bool IsPaymentCost
		{
			get { return this._ispaymentcost; }
			set { this._ispaymentcost = value; }
		}
		protected bool _issignupcost;
		public bool IsSignupCost
		{
			get { return this._issignupcost; }
			set { this._issignupcost = value; }
		}
		protected bool _isactivitycost;
		public bool IsActivityCost
		{
			get { return this._isactivitycost; }
			set { this._isactivitycost = value; }
		}
		protected bool _istconv1cost;
		public bool IsTConv1Cost
		{
			get { return this._istconv1cost; }
			set { this._istconv1cost = value; }
		}
		protected bool _istconv2cost;
		public bool IsTConv2Cost
		{
			get { return this._istconv2cost; }
			set { this._istconv2cost = value; }
		}
		protected bool _istconv3cost;
		public bool IsTConv3Cost
		{
			get { return this._istconv3cost; }
			set { this._istconv3cost = value; }
		}
		#endregion

		#region Set方法
		/// <summary>
		/// The Set methods write the protected field alone: no Is flag, no PropertyChanged. For
		/// example, SetPCPrice(1.5) on a fresh instance leaves PCPrice at 1.5, IsPCPrice false and
		/// no listener informed. They also bypass any override of the virtual setter, and
		/// NoInlining keeps each one a real call in JIT-compiled code.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetKeywordID(long keywordid) { this._keywordid = keywordid; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAccountID(long accountid) { this._accountid = accountid; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPlanID(long planid) { this._planid = planid; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetGroupID(long groupid) { this._groupid = groupid; }
		/// <summary>
		/// SetKeyword stores whatever reference it is given, null included, without comparing it to
		/// the current value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetKeyword(string keyword) { this._keyword = keyword; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetKRepeatTag(long krepeattag) { this._krepeattag = krepeattag; }
		/// <summary>
		/// Enum Set methods take the value as typed, so an undefined member cast from an integer is
		/// stored without any check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPause(Pro.BidSogou.Enum.SogouEnum.PauseStatus pause) { this._pause = pause; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetOnlineStatus(Pro.BidSogou.Enum.SogouEnum.OnlineStatus onlinestatus) { this._onlinestatus = onlinestatus; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMobileOnlineStatus(int mobileonlinestatus) { this._mobileonlinestatus = mobileonlinestatus; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMobileQuality(int mobilequality) { this._mobilequality = mobilequality; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPCQuality(int pcquality) { this._pcquality = pcquality; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMatchType(Pro.BidSogou.Enum.SogouEnum.MatchType matchtype) { this._matchtype = matchtype; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetInitPCPrice(double initpcprice) { this._initpcprice = initpcprice; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPCPrice(double pcprice) { this._pcprice = pcprice; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetInitMobilePrice(double initmobileprice) { this._initmobileprice = initmobileprice; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMobilePrice(double mobileprice) { this._mobileprice = mobileprice; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPriceChange(int pricechange) { this._pricechange = pricechange; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPriceRatioType(Pro.BidSogou.Enum.SogouEnum.PriceRatioType priceratiotype) { this._priceratiotype = priceratiotype; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPriceRatio(double priceratio) { this._priceratio = priceratio; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRCost(double rcost) { this._rcost = rcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRCpc(double rcpc) { this._rcpc = rcpc; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRClick(long rclick) { this._rclick = rclick; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRImpression(long rimpression) { this._rimpression = rimpression; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRCtr(double rctr) { this._rctr = rctr; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetKeywordLength(int keywordlength) { this._keywordlength = keywordlength; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAccountName(string accountname) { this._accountname = accountname; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPlanName(string planname) { this._planname = planname; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetGroupName(string groupname) { this._groupname = groupname; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetVisiturl(string visiturl) { this._visiturl = visiturl; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPinyin(string pinyin) { this._pinyin = pinyin; }
		/// <summary>
		/// SetCreateTime and SetUpdateTime store the DateTime as given, Kind included; nothing
		/// converts it to local time or UTC.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCreateTime(System.DateTime createtime) { this._createtime = createtime; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetUpdateTime(System.DateTime updatetime) { this._updatetime = updatetime; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMobileVisiturl(string mobilevisiturl) { this._mobilevisiturl = mobilevisiturl; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTabs(long tabs) { this._tabs = tabs; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetConv(long conv) { this._conv = conv; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetConvCost(double convcost) { this._convcost = convcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetConversation(long conversation) { this._conversation = conversation; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSumConversation(long sumconversation) { this._sumconversation = sumconversation; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCustomer(long customer) { this._customer = customer; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSumCustomer(long sumcustomer) { this._sumcustomer = sumcustomer; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMessage(long message) { this._message = message; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSumMessage(long summessage) { this._summessage = summessage; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetConversationCost(double conversationcost) { this._conversationcost = conversationcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSumConversationCost(double sumconversationcost) { this._sumconversationcost = sumconversationcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCustomerCost(double customercost) { this._customercost = customercost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSumCustomerCost(double sumcustomercost) { this._sumcustomercost = sumcustomercost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetMessageCost(double messagecost) { this._messagecost = messagecost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSumMessageCost(double summessagecost) { this._summessagecost = summessagecost; }
		/// <summary>
		/// SetItr and the double writers after it store NaN or infinity unchanged, and unlike the
		/// setters they never compare with the old value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetItr(double itr) { this._itr = itr; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCar(double car) { this._car = car; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetWsr(double wsr) { this._wsr = wsr; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAvgRank(double avgrank) { this._avgrank = avgrank; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetClickWx(long clickwx) { this._clickwx = clickwx; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetClickBtnWx(long clickbtnwx) { this._clickbtnwx = clickbtnwx; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCopyWx(long copywx) { this._copywx = copywx; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetOpenWx(long openwx) { this._openwx = openwx; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetScanWx(long scanwx) { this._scanwx = scanwx; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSubmit(long submit) { this._submit = submit; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPhone(long phone) { this._phone = phone; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDownload(long download) { this._download = download; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRegister(long register) { this._register = register; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLogin(long login) { this._login = login; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDialogue(long dialogue) { this._dialogue = dialogue; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCart(long cart) { this._cart = cart; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetOrder(long order) { this._order = order; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPayment(long payment) { this._payment = payment; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSignup(long signup) { this._signup = signup; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetActivity(long activity) { this._activity = activity; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTConv1(long tconv1) { this._tconv1 = tconv1; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTConv2(long tconv2) { this._tconv2 = tconv2; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTConv3(long tconv3) { this._tconv3 = tconv3; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetClickWxCost(double clickwxcost) { this._clickwxcost = clickwxcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetClickBtnWxCost(double clickbtnwxcost) { this._clickbtnwxcost = clickbtnwxcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCopyWxCost(double copywxcost) { this._copywxcost = copywxcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetOpenWxCost(double openwxcost) { this._openwxcost = openwxcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetScanWxCost(double scanwxcost) { this._scanwxcost = scanwxcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSubmitCost(double submitcost) { this._submitcost = submitcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPhoneCost(double phonecost) { this._phonecost = phonecost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDownloadCost(double downloadcost) { this._downloadcost = downloadcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRegisterCost(double registercost) { this._registercost = registercost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLoginCost(double logincost) { this._logincost = logincost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDialogueCost(double dialoguecost) { this._dialoguecost = dialoguecost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCartCost(double cartcost) { this._cartcost = cartcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetOrderCost(double ordercost) { this._ordercost = ordercost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPaymentCost(double paymentcost) { this._paymentcost = paymentcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSignupCost(double signupcost) { this._signupcost = signupcost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetActivityCost(double activitycost) { this._activitycost = activitycost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTConv1Cost(double tconv1cost) { this._tconv1cost = tconv1cost; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTConv2Cost(double tconv2cost) { this._tconv2cost = tconv2cost; }
		/// <summary>
		/// This is the last of the Set methods. There are 90 of them, exactly one for each value
		/// property, and none of them touches a flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTConv3Cost(double tconv3cost) { this._tconv3cost = tconv3cost; }
		#endregion
		
		#region IPersistent
		/// <summary>
		/// The attribute applies to the compiler-generated delegate field behind this field-like
		/// event. Serializers that honor NonSerialized leave the subscriber list out, so a restored
		/// instance starts with no listeners.
		/// </summary>
		[field: NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Derived classes can call this with their own column constant. Handlers run synchronously
        /// on the calling thread before the setter returns. An exception thrown by a handler
        /// escapes the setter after the new value and the flag are already stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(string info)
        {
            // The event is raised only when at least one handler is attached; with none, the
            // setter stores the value and returns without creating event arguments.
            if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
		#endregion
		
		
        #region <<重载方法>>
        /// <summary>
        /// <see cref="object" />
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Reads KeywordID through its virtual getter, so an override in a derived class
            // decides the text. A fresh instance gives "0"; KeywordID 123 gives "123".
            return this.KeywordID.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // Hashes the text from ToString rather than the long itself, so every instance with
            // the same KeywordID shares a hash. String hash codes are not guaranteed stable across
            // processes or runtime versions, so this value should not be persisted.
            return this.ToString().GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // Returns false for null and for any object whose runtime type is not exactly
            // MBidKeywordBase, derived types included. Otherwise two instances are equal when
            // their KeywordID hashes match, so objects with KeywordID 7 but different names or
            // prices compare equal.
            if (obj == null
                || typeof(MBidKeywordBase) != obj.GetType()) return false;
            else return this.GetHashCode() == obj.GetHashCode();
        }
        #endregion


        /// <summary>
		/// 关键词 得到列名
		/// </summary>
		/// <param name="column">列名</param>
		/// <returns>返回字符串</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetColumnString(Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword column)
		{
			// Maps each EBidKeyword member to the ColumnName constant of the same name. These are
			// the same strings the setters pass to NotifyPropertyChanged, so a caller can turn a
			// column choice into the property name that change events carry. There are 90 cases,
			// one for each value property.
			switch (column)
			{
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.KeywordID:
					return ColumnName.MBidKeyword.KeywordID;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.AccountID:
					return ColumnName.MBidKeyword.AccountID;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.PlanID:
					return ColumnName.MBidKeyword.PlanID;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.GroupID:
					return ColumnName.MBidKeyword.GroupID;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Keyword:
					return ColumnName.MBidKeyword.Keyword;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.KRepeatTag:
					return ColumnName.MBidKeyword.KRepeatTag;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Pause:
					return ColumnName.MBidKeyword.Pause;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.OnlineStatus:
					return ColumnName.MBidKeyword.OnlineStatus;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.MobileOnlineStatus:
					return ColumnName.MBidKeyword.MobileOnlineStatus;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.MobileQuality:
					return ColumnName.MBidKeyword.MobileQuality;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.PCQuality:
					return ColumnName.MBidKeyword.PCQuality;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.MatchType:
					return ColumnName.MBidKeyword.MatchType;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.InitPCPrice:
					return ColumnName.MBidKeyword.InitPCPrice;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.PCPrice:
					return ColumnName.MBidKeyword.PCPrice;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.InitMobilePrice:
					return ColumnName.MBidKeyword.InitMobilePrice;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.MobilePrice:
					return ColumnName.MBidKeyword.MobilePrice;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.PriceChange:
					return ColumnName.MBidKeyword.PriceChange;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.PriceRatioType:
					return ColumnName.MBidKeyword.PriceRatioType;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.PriceRatio:
					return ColumnName.MBidKeyword.PriceRatio;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.RCost:
					return ColumnName.MBidKeyword.RCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.RCpc:
					return ColumnName.MBidKeyword.RCpc;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.RClick:
					return ColumnName.MBidKeyword.RClick;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.RImpression:
					return ColumnName.MBidKeyword.RImpression;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.RCtr:
					return ColumnName.MBidKeyword.RCtr;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.KeywordLength:
					return ColumnName.MBidKeyword.KeywordLength;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.AccountName:
					return ColumnName.MBidKeyword.AccountName;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.PlanName:
					return ColumnName.MBidKeyword.PlanName;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.GroupName:
					return ColumnName.MBidKeyword.GroupName;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Visiturl:
					return ColumnName.MBidKeyword.Visiturl;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Pinyin:
					return ColumnName.MBidKeyword.Pinyin;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.CreateTime:
					return ColumnName.MBidKeyword.CreateTime;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.UpdateTime:
					return ColumnName.MBidKeyword.UpdateTime;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.MobileVisiturl:
					return ColumnName.MBidKeyword.MobileVisiturl;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Tabs:
					return ColumnName.MBidKeyword.Tabs;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Conv:
					return ColumnName.MBidKeyword.Conv;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.ConvCost:
					return ColumnName.MBidKeyword.ConvCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Conversation:
					return ColumnName.MBidKeyword.Conversation;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.SumConversation:
					return ColumnName.MBidKeyword.SumConversation;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Customer:
					return ColumnName.MBidKeyword.Customer;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.SumCustomer:
					return ColumnName.MBidKeyword.SumCustomer;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Message:
					return ColumnName.MBidKeyword.Message;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.SumMessage:
					return ColumnName.MBidKeyword.SumMessage;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.ConversationCost:
					return ColumnName.MBidKeyword.ConversationCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.SumConversationCost:
					return ColumnName.MBidKeyword.SumConversationCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.CustomerCost:
					return ColumnName.MBidKeyword.CustomerCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.SumCustomerCost:
					return ColumnName.MBidKeyword.SumCustomerCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.MessageCost:
					return ColumnName.MBidKeyword.MessageCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.SumMessageCost:
					return ColumnName.MBidKeyword.SumMessageCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Itr:
					return ColumnName.MBidKeyword.Itr;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Car:
					return ColumnName.MBidKeyword.Car;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Wsr:
					return ColumnName.MBidKeyword.Wsr;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.AvgRank:
					return ColumnName.MBidKeyword.AvgRank;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.ClickWx:
					return ColumnName.MBidKeyword.ClickWx;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.ClickBtnWx:
					return ColumnName.MBidKeyword.ClickBtnWx;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.CopyWx:
					return ColumnName.MBidKeyword.CopyWx;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.OpenWx:
					return ColumnName.MBidKeyword.OpenWx;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.ScanWx:
					return ColumnName.MBidKeyword.ScanWx;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Submit:
					return ColumnName.MBidKeyword.Submit;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Phone:
					return ColumnName.MBidKeyword.Phone;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Download:
					return ColumnName.MBidKeyword.Download;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Register:
					return ColumnName.MBidKeyword.Register;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Login:
					return ColumnName.MBidKeyword.Login;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Dialogue:
					return ColumnName.MBidKeyword.Dialogue;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Cart:
					return ColumnName.MBidKeyword.Cart;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Order:
					return ColumnName.MBidKeyword.Order;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Payment:
					return ColumnName.MBidKeyword.Payment;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Signup:
					return ColumnName.MBidKeyword.Signup;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.Activity:
					return ColumnName.MBidKeyword.Activity;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.TConv1:
					return ColumnName.MBidKeyword.TConv1;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.TConv2:
					return ColumnName.MBidKeyword.TConv2;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.TConv3:
					return ColumnName.MBidKeyword.TConv3;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.ClickWxCost:
					return ColumnName.MBidKeyword.ClickWxCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.ClickBtnWxCost:
					return ColumnName.MBidKeyword.ClickBtnWxCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.CopyWxCost:
					return ColumnName.MBidKeyword.CopyWxCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.OpenWxCost:
					return ColumnName.MBidKeyword.OpenWxCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.ScanWxCost:
					return ColumnName.MBidKeyword.ScanWxCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.SubmitCost:
					return ColumnName.MBidKeyword.SubmitCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.PhoneCost:
					return ColumnName.MBidKeyword.PhoneCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.DownloadCost:
					return ColumnName.MBidKeyword.DownloadCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.RegisterCost:
					return ColumnName.MBidKeyword.RegisterCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.LoginCost:
					return ColumnName.MBidKeyword.LoginCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.DialogueCost:
					return ColumnName.MBidKeyword.DialogueCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.CartCost:
					return ColumnName.MBidKeyword.CartCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.OrderCost:
					return ColumnName.MBidKeyword.OrderCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.PaymentCost:
					return ColumnName.MBidKeyword.PaymentCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.SignupCost:
					return ColumnName.MBidKeyword.SignupCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.ActivityCost:
					return ColumnName.MBidKeyword.ActivityCost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.TConv1Cost:
					return ColumnName.MBidKeyword.TConv1Cost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.TConv2Cost:
					return ColumnName.MBidKeyword.TConv2Cost;
				
				case Pro.BidSogou.Model.BidData.ColumnName.EBidKeyword.TConv3Cost:
					return ColumnName.MBidKeyword.TConv3Cost;
				// Any value without a case, such as an integer cast to EBidKeyword that names no
				// member, ends here. The thrown Exception carries the Namespace constant as its
				// message, not the value that failed.
				default:
					throw new Exception(ColumnName.MBidKeyword.Namespace);
			}
		}
		
		/// <summary>
		/// Builds a new instance field by field through the public setters, reading values through
		/// this instance's virtual getters. The new object is always exactly MBidKeywordBase, even
		/// when Copy is called on a derived instance, so data added by a subclass is not carried
		/// over.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MBidKeywordBase Copy()
        {
            // The new instance has no subscribers yet, so the assignments below raise no
            // PropertyChanged even where values change.
            MBidKeywordBase _model = new MBidKeywordBase();
			// Each assignment goes through a setter, so every Is flag on the copy becomes true
			// whatever the source's flags say. A source with IsPCPrice false still yields a copy
			// with IsPCPrice true; the source's flags themselves are not copied.
			_model.KeywordID = this.KeywordID;
			_model.AccountID = this.AccountID;
			_model.PlanID = this.PlanID;
			_model.GroupID = this.GroupID;
			// Strings are assigned by reference. Because .NET strings are immutable, assigning a
			// new Keyword to the source later replaces its reference and does not affect the copy.
			_model.Keyword = this.Keyword;
			_model.KRepeatTag = this.KRepeatTag;
			_model.Pause = this.Pause;
			_model.OnlineStatus = this.OnlineStatus;
			_model.MobileOnlineStatus = this.MobileOnlineStatus;
			_model.MobileQuality = this.MobileQuality;
			_model.PCQuality = this.PCQuality;
			_model.MatchType = this.MatchType;
			_model.InitPCPrice = this.InitPCPrice;
			_model.PCPrice = this.PCPrice;
			_model.InitMobilePrice = this.InitMobilePrice;
			_model.MobilePrice = this.MobilePrice;
			_model.PriceChange = this.PriceChange;
			_model.PriceRatioType = this.PriceRatioType;
			_model.PriceRatio = this.PriceRatio;
			_model.RCost = this.RCost;
			_model.RCpc = this.RCpc;
			_model.RClick = this.RClick;
			_model.RImpression = this.RImpression;
			_model.RCtr = this.RCtr;
			_model.KeywordLength = this.KeywordLength;
			_model.AccountName = this.AccountName;
			_model.PlanName = this.PlanName;
			_model.GroupName = this.GroupName;
			_model.Visiturl = this.Visiturl;
			_model.Pinyin = this.Pinyin;
			// DateTime is a value type, so the copy gets its own CreateTime and UpdateTime values,
			// Kind included.
			_model.CreateTime = this.CreateTime;
			_model.UpdateTime = this.UpdateTime;
			_model.MobileVisiturl = this.MobileVisiturl;
			_model.Tabs = this.Tabs;
			_model.Conv = this.Conv;
			_model.ConvCost = this.ConvCost;
			_model.Conversation = this.Conversation;
			_model.SumConversation = this.SumConversation;
			_model.Customer = this.Customer;
			_model.SumCustomer = this.SumCustomer;
			_model.Message = this.Message;
			_model.SumMessage = this.SumMessage;
			_model.ConversationCost = this.ConversationCost;
			_model.SumConversationCost = this.SumConversationCost;
			_model.CustomerCost = this.CustomerCost;
			_model.SumCustomerCost = this.SumCustomerCost;
			_model.MessageCost = this.MessageCost;
			_model.SumMessageCost = this.SumMessageCost;
			_model.Itr = this.Itr;
			_model.Car = this.Car;
			_model.Wsr = this.Wsr;
			_model.AvgRank = this.AvgRank;
			_model.ClickWx = this.ClickWx;
			_model.ClickBtnWx = this.ClickBtnWx;
			_model.CopyWx = this.CopyWx;
			_model.OpenWx = this.OpenWx;
			_model.ScanWx = this.ScanWx;
			_model.Submit = this.Submit;
			_model.Phone = this.Phone;
			_model.Download = this.Download;
			_model.Register = this.Register;
			_model.Login = this.Login;
			_model.Dialogue = this.Dialogue;
			_model.Cart = this.Cart;
			_model.Order = this.Order;
			_model.Payment = this.Payment;
			_model.Signup = this.Signup;
			_model.Activity = this.Activity;
			_model.TConv1 = this.TConv1;
			_model.TConv2 = this.TConv2;
			_model.TConv3 = this.TConv3;
			_model.ClickWxCost = this.ClickWxCost;
			_model.ClickBtnWxCost = this.ClickBtnWxCost;
			_model.CopyWxCost = this.CopyWxCost;
			_model.OpenWxCost = this.OpenWxCost;
			_model.ScanWxCost = this.ScanWxCost;
			_model.SubmitCost = this.SubmitCost;
			_model.PhoneCost = this.PhoneCost;
			_model.DownloadCost = this.DownloadCost;
			_model.RegisterCost = this.RegisterCost;
			_model.LoginCost = this.LoginCost;
			_model.DialogueCost = this.DialogueCost;
			_model.CartCost = this.CartCost;
			_model.OrderCost = this.OrderCost;
			_model.PaymentCost = this.PaymentCost;
			_model.SignupCost = this.SignupCost;
			_model.ActivityCost = this.ActivityCost;
			_model.TConv1Cost = this.TConv1Cost;
			_model.TConv2Cost = this.TConv2Cost;
			_model.TConv3Cost = this.TConv3Cost;
            // The result is typed and built as the base class only; a derived caller gets none of
            // its own members filled in here.
            return _model;
		}

		/// <summary>
		/// Sets all 90 Is flags to false, which is also the runtime default for bool fields, so a
		/// new instance reports no property as assigned. Value fields keep their defaults: 0 for
		/// numbers, null for strings, DateTime.MinValue for times and the zero value for enums.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public MBidKeywordBase()
        {
			// Flags are written directly rather than through properties, and no handler can be
			// attached before the constructor ends, so no PropertyChanged is raised here.
			this._iskeywordid = false;
			this._isaccountid = false;
			this._isplanid = false;
			this._isgroupid = false;
			this._iskeyword = false;
			this._iskrepeattag = false;
			this._ispause = false;
			this._isonlinestatus = false;
			this._ismobileonlinestatus = false;
			this._ismobilequality = false;
			this._ispcquality = false;
			this._ismatchtype = false;
			this._isinitpcprice = false;
			this._ispcprice = false;
			this._isinitmobileprice = false;
			this._ismobileprice = false;
			this._ispricechange = false;
			this._ispriceratiotype = false;
			this._ispriceratio = false;
			this._isrcost = false;
			this._isrcpc = false;
			this._isrclick = false;
			this._isrimpression = false;
			this._isrctr = false;
			this._iskeywordlength = false;
			this._isaccountname = false;
			this._isplanname = false;
			this._isgroupname = false;
			this._isvisiturl = false;
			this._ispinyin = false;
			this._iscreatetime = false;
			this._isupdatetime = false;
			this._ismobilevisiturl = false;
			this._istabs = false;
			this._isconv = false;
			this._isconvcost = false;
			this._isconversation = false;
			this._issumconversation = false;
			this._iscustomer = false;
			this._issumcustomer = false;
			this._ismessage = false;
			this._issummessage = false;
			this._isconversationcost = false;
			this._issumconversationcost = false;
			this._iscustomercost = false;
			this._issumcustomercost = false;
			this._ismessagecost = false;
			this._issummessagecost = false;
			this._isitr = false;
			this._iscar = false;
			this._iswsr = false;
			this._isavgrank = false;
			this._isclickwx = false;
			this._isclickbtnwx = false;
			this._iscopywx = false;
			this._isopenwx = false;
			this._isscanwx = false;
			this._issubmit = false;
			this._isphone = false;
			this._isdownload = false;
			this._isregister = false;
			this._islogin = false;
			this._isdialogue = false;
			this._iscart = false;
			this._isorder = false;
			this._ispayment = false;
			this._issignup = false;
			this._isactivity = false;
			this._istconv1 = false;
			this._istconv2 = false;
			this._istconv3 = false;
			this._isclickwxcost = false;
			this._isclickbtnwxcost = false;
			this._iscopywxcost = false;
			this._isopenwxcost = false;
			this._isscanwxcost = false;
			this._issubmitcost = false;
			this._isphonecost = false;
			this._isdownloadcost = false;
			this._isregistercost = false;
			this._islogincost = false;
			this._isdialoguecost = false;
			this._iscartcost = false;
			this._isordercost = false;
			this._ispaymentcost = false;
			this._issignupcost = false;
			this._isactivitycost = false;
			this._istconv1cost = false;
			this._istconv2cost = false;
			this._istconv3cost = false;
        }
    }
}
#pragma warning restore 1591
