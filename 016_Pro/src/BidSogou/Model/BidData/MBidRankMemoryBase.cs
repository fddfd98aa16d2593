/*
 * Holds twelve record values, each paired with a flag that records whether the value was assigned
 * through its public property. The property setters raise flags and send PropertyChanged only when
 * a value really changes, while the SetX methods write the backing field alone. Identity rests on
 * four values (KeywordId, AccountId, Region, Device), which drive ToString, GetHashCode and
 * Equals. GetColumnString maps each column enum to the same DbConstString lookup that the matching
 * setter uses as its property name, and Copy builds a new instance through the public setters.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Pro.BidSogou.Model.BidData.ColumnName;

namespace Pro.BidSogou.Model.BidData
{
public class MBidRankMemoryBase:INotifyPropertyChanged
	{
		/// <summary>
		/// Backing fields for the twelve values. They are protected, so derived classes can change
		/// them without touching the flags or raising notifications.
		/// </summary>
		protected Int64 _keywordid;		protected Int32 _device;		protected Int32 _region;		protected Int64 _accountid;		protected string _keyword;		protected Int64 _ruleflag;		protected double _price;		protected Int32 _postion;		protected Int32 _rank;		protected string _finishtaskuuid;		protected Int32 _rankstate;		protected DateTime _updatedate;
		#region 是否设置
		/// <summary>
		/// Each flag becomes true whenever its property setter runs, even when the value is
		/// unchanged. The flags stay false after construction and after calls to the SetX methods.
		/// </summary>
		protected bool _iskeywordid;
		protected bool _isdevice;
		protected bool _isregion;
		protected bool _isaccountid;
		protected bool _iskeyword;
		protected bool _isruleflag;
		protected bool _isprice;
		protected bool _ispostion;
		protected bool _isrank;
		protected bool _isfinishtaskuuid;
		protected bool _isrankstate;
		protected bool _isupdatedate;
		#endregion
		#region 属性
		public virtual Int64 KeywordId
		{
			// The flag is set before the comparison, so assigning the current value (for example 0
			// on a fresh object) marks the field as set without raising PropertyChanged.
			set
			{
                _iskeywordid = true;
                if (value != this._keywordid)
				{
					this._keywordid=value;
					NotifyPropertyChanged( DbConstString.rbQfNC4muu(66412) );
				}
			}
			get{ return _keywordid;}
		}
		public virtual Int32 Device
		{
			set
			{
                _isdevice = true;
                if (value != this._device)
				{
					this._device=value;
					NotifyPropertyChanged( DbConstString.rbQfNC4muu(3428) );
				}
			}
			get{ return _device;}
		}
		public virtual Int32 Region
		{
			set
			{
                _isregion = true;
                if (value != this._region)
				{
					this._region=value;
					NotifyPropertyChanged( DbConstString.rbQfNC4muu(66592) );
				}
			}
			get{ return _region;}
		}
		public virtual Int64 AccountId
		{
			set
			{
                _isaccountid = true;
                if (value != this._accountid)
				{
					this._accountid=value;
					NotifyPropertyChanged( DbConstString.rbQfNC4muu(66434) );
				}
			}
			get{ return _accountid;}
		}
		/// <summary>
		/// String comparison here is by value, so assigning an equal string raises no notification.
		/// Assigning null to a field that is still null also raises none, but it still sets the
		/// flag.
		/// </summary>
		public virtual string Keyword
		{
			set
			{
                _iskeyword = true;
                if (value != this._keyword)
				{
					this._keyword=value;
					NotifyPropertyChanged( DbConstString.rbQfNC4muu(88) );
				}
			}
			get{ return _keyword;}
		}
		public virtual Int64 RuleFlag
		{
			set
			{
                _isruleflag = true;
                if (value != this._ruleflag)
				{
					this._ruleflag=value;
					NotifyPropertyChanged( DbConstString.rbQfNC4muu(69428) );
				}
			}
			get{ return _ruleflag;}
		}
		/// <summary>
		/// Because NaN != NaN is true, assigning NaN raises PropertyChanged every time, even when
		/// the field already holds NaN.
		/// </summary>
		public virtual double Price
		{
			set
			{
                _isprice = true;
                if (value != this._price)
				{
					this._price=value;
					NotifyPropertyChanged( DbConstString.rbQfNC4muu(69448) );
				}
			}
			get{ return _price;}
		}
		public virtual Int32 Postion
		{
			set
			{
                _ispostion = true;
                if (value != this._postion)
				{
					this._postion=value;
					NotifyPropertyChanged( DbConstString.rbQfNC4muu(68060) );
				}
			}
			get{ return _postion;}
		}
		public virtual Int32 Rank
		{
			set
			{
                _isrank = true;
                if (value != this._rank)
				{
					this._rank=value;
					NotifyPropertyChanged( DbConstString.rbQfNC4muu(67928) );
				}
			}
			get{ return _rank;}
		}
		public virtual string FinishTaskuuid
		{
			set
			{
                _isfinishtaskuuid = true;
                if (value != this._finishtaskuuid)
				{
					this._finishtaskuuid=value;
					NotifyPropertyChanged( DbConstString.rbQfNC4muu(67480) );
				}
			}
			get{ return _finishtaskuuid;}
		}
		public virtual Int32 RankState
		{
			set
			{
                _isrankstate = true;
                if (value != this._rankstate)
				{
					this._rankstate=value;
					NotifyPropertyChanged( DbConstString.rbQfNC4muu(69462) );
				}
			}
			get{ return _rankstate;}
		}
		public virtual DateTime UpdateDate
		{
			set
			{
                _isupdatedate = true;
                if (value != this._updatedate)
				{
					this._updatedate=value;
					NotifyPropertyChanged( DbConstString.rbQfNC4muu(69484) );
				}
			}
			get{ return _updatedate;}
		}

		#endregion
		#region 修改器
		/// <summary>
		/// These flags are read and written directly and never notify. Callers can clear them, for
		/// example after saving, so that only values assigned later show as set.
		/// </summary>
		public bool IsKeywordId
		{
			set { _iskeywordid = value; }
			get { return _iskeywordid; }
		}
		public bool IsDevice
		{
			set { _isdevice = value; }
			get { return _isdevice; }
		}
		public bool IsRegion
		{
			set { _isregion = value; }
			get { return _isregion; }
		}
		public bool IsAccountId
		{
			set { _isaccountid = value; }
			get { return _isaccountid; }
		}
		public bool IsKeyword
		{
			set { _iskeyword = value; }
			get { return _iskeyword; }
		}
		public bool IsRuleFlag
		{
			set { _isruleflag = value; }
			get { return _isruleflag; }
		}
		public bool IsPrice
		{
			set { _isprice = value; }
			get { return _isprice; }
		}
		public bool IsPostion
		{
			set { _ispostion = value; }
			get { return _ispostion; }
		}
		public bool IsRank
		{
			set { _isrank = value; }
			get { return _isrank; }
		}
		public bool IsFinishTaskuuid
		{
			set { _isfinishtaskuuid = value; }
			get { return _isfinishtaskuuid; }
		}
		public bool IsRankState
		{
			set { _isrankstate = value; }
			get { return _isrankstate; }
		}
		public bool IsUpdateDate
		{
			set { _isupdatedate = value; }
			get { return _isupdatedate; }
		}
		#endregion
		#region 设置器
		/// <summary>
		/// These methods only assign the field. They leave the IsX flag as it was and raise no
		/// PropertyChanged, so bound listeners do not see the change.
		/// </summary>
		public void SetKeywordId(Int64 keywordid)
		{
			_keywordid = keywordid;
		}		public void SetDevice(Int32 device)
		{
			_device = device;
		}		public void SetRegion(Int32 region)
		{
			_region = region;
		}		public void SetAccountId(Int64 accountid)
		{
			_accountid = accountid;
		}		public void SetKeyword(string keyword)
		{
			_keyword = keyword;
		}		public void SetRuleFlag(Int64 ruleflag)
		{
			_ruleflag = ruleflag;
		}		public void SetPrice(double price)
		{
			_price = price;
		}		public void SetPostion(Int32 postion)
		{
			_postion = postion;
		}		public void SetRank(Int32 rank)
		{
			_rank = rank;
		}		public void SetFinishTaskuuid(string finishtaskuuid)
		{
			_finishtaskuuid = finishtaskuuid;
		}		public void SetRankState(Int32 rankstate)
		{
			_rankstate = rankstate;
		}		public void SetUpdateDate(DateTime updatedate)
		{
			_updatedate = updatedate;
		}

		#endregion

         #region  属性改变通知
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed in is the DbConstString entry that the setter chose. If no handler is
        /// attached, the call does nothing.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        #region  重构
        /// <summary>
        /// The four values are joined with no separator. For example, KeywordId 12 with AccountId 3
        /// and KeywordId 1 with AccountId 23 both begin with "123". Such strings can match for
        /// different records, and Equals tells them apart by comparing each field.
        /// </summary>
        public override string ToString()
        {
            return KeywordId.ToString() + AccountId.ToString() + Region.ToString() + Device.ToString();
        }

        /// <summary>
        /// The hash follows the four key values, so do not change KeywordId, AccountId, Region or
        /// Device while the object is stored in a hash-based set or dictionary, or it can no longer
        /// be found there.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Both objects must have the same runtime type.
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            // Equality compares the four key fields that the hash covers.
            MBidRankMemoryBase other = (MBidRankMemoryBase)obj;
            return KeywordId == other.KeywordId && AccountId == other.AccountId
                && Region == other.Region && Device == other.Device;
        }
        #endregion

        #region 字段名字
        /// <summary>
        /// This returns the same string that the matching property setter passes to
        /// NotifyPropertyChanged, so a column name and a property-change name for one value agree.
        /// </summary>
        public static string GetColumnString(EBidRankMemory column)
		{
            switch (column)
			{
				case EBidRankMemory.KeywordId:
					return DbConstString.rbQfNC4muu(66412);
				case EBidRankMemory.Device:
					return DbConstString.rbQfNC4muu(3428);
				case EBidRankMemory.Region:
					return DbConstString.rbQfNC4muu(66592);
				case EBidRankMemory.AccountId:
					return DbConstString.rbQfNC4muu(66434);
				case EBidRankMemory.Keyword:
					return DbConstString.rbQfNC4muu(88);
				case EBidRankMemory.RuleFlag:
					return DbConstString.rbQfNC4muu(69428);
				case EBidRankMemory.Price:
					return DbConstString.rbQfNC4muu(69448);
				case EBidRankMemory.Postion:
					return DbConstString.rbQfNC4muu(68060);
				case EBidRankMemory.Rank:
					return DbConstString.rbQfNC4muu(67928);
				case EBidRankMemory.FinishTaskuuid:
					return DbConstString.rbQfNC4muu(67480);
				case EBidRankMemory.RankState:
					return DbConstString.rbQfNC4muu(69462);
				case EBidRankMemory.UpdateDate:
					return DbConstString.rbQfNC4muu(69484);
				// An enum value not listed above, such as a cast integer, reaches this branch and
				// throws instead of returning a name.
				default:
                    throw new Exception(DbConstString.rbQfNC4muu(664));
			}
		}

        #endregion
		#region 克隆
		/// <summary>
		/// The result is always a plain MBidRankMemoryBase, even when this is a derived instance.
		/// Because it goes through the setters, every IsX flag on the copy is true, whatever the
		/// flags on this object hold. The copy has no PropertyChanged handlers, and the strings it
		/// holds are the same references as on this object.
		/// </summary>
		public MBidRankMemoryBase Copy()
		{
		MBidRankMemoryBase md = new MBidRankMemoryBase();
		md.KeywordId = this.KeywordId;
		md.Device = this.Device;
		md.Region = this.Region;
		md.AccountId = this.AccountId;
		md.Keyword = this.Keyword;
		md.RuleFlag = this.RuleFlag;
		md.Price = this.Price;
		md.Postion = this.Postion;
		md.Rank = this.Rank;
		md.FinishTaskuuid = this.FinishTaskuuid;
		md.RankState = this.RankState;
		md.UpdateDate = this.UpdateDate;
			return md;
		}
		#endregion
		#region 构造函数
        /// <summary>
        /// These assignments repeat the default bool value, so a new instance reports no field as
        /// set until a setter or an IsX property changes it.
        /// </summary>
        public MBidRankMemoryBase()
		{
            #region 是否设置
            _iskeywordid = false;
            _isdevice = false;
            _isregion = false;
            _isaccountid = false;
            _iskeyword = false;
            _isruleflag = false;
            _isprice = false;
            _ispostion = false;
            _isrank = false;
            _isfinishtaskuuid = false;
            _isrankstate = false;
            _isupdatedate = false;
            #endregion
		}
		#endregion
	}
}
