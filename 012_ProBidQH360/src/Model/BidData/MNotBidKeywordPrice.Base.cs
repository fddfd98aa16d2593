/*
 * Holds one keyword's paused-bid price record as a change-notifying model. Each public setter
 * marks a per-field "is set" flag and raises PropertyChanged only when the value actually differs.
 * The Set* methods write the backing field silently, with no flag and no event. ToString,
 * GetHashCode and Equals all reduce to the KeyWordID, so identity rests on that one field. Copy
 * builds a fresh base instance through the setters, and GetColumnString maps column enum values to
 * their names.
 */
using System;
using System.ComponentModel;

using static Pro.Bidding.Enum.BidEnum;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidQH360.Model.BidData;

namespace Pro.BidQH360.Model.BidData
{
	/// <summary>
	/// 类 MNotBidKeywordPrice 的基类
	/// </summary>
	public class MNotBidKeywordPriceBase : INotifyPropertyChanged
	{
		//--------------------------------------------------------------------
		//KeyWordID[1][keywordid][long]
		protected long _keywordid;

		//Device[2][device][暂停设备EDeviceType]
		protected EDeviceType _device;

		//PType[2][PType][暂停关键词类型：根据需要]
		protected int _ptype;

		//KPrice[3][Kprice][暂停价格：元]
		protected double _kprice;

		//KStopPrice[4][KStopPrice][止损价格：元]
		protected double _kstopprice;

		//Descript[8][descript][描述]
		protected string _descript;

		//CreateTime[9][createtime][创建时间]
		protected DateTime _createtime;

		//UpdateTime[10][updatetime][更新时间:最后修改时间]
		protected DateTime _updatetime;

		/// <summary>
		/// Each flag records whether the matching public setter has run since construction, or
		/// since the flag was last cleared through its Is* property.
		/// </summary>
		protected bool _iskeywordid;
		protected bool _isdevice;
		protected bool _isptype;
		protected bool _iskprice;
		protected bool _iskstopprice;
		protected bool _isdescript;
		protected bool _iscreatetime;
		protected bool _isupdatetime;

		//关键词ID[keywordid]
		/// <summary>
		/// 关键词ID
		/// </summary>
		[Description("关键词ID")]
		public virtual long KeyWordID
		{
			get{ return _keywordid;}
			set
			{
				// Set before the early return, so assigning the same value (for example 0 on a new
				// object) still counts as set.
				_iskeywordid=true;
				if( value == _keywordid)return;
				_keywordid = value;
				// The event name comes from the column enum member's ToString, here "KeyWordID",
				// so it matches the property name only while the enum and property names agree.
				NotifyPropertyChanged(ColumnName.ENotBidKeywordPrice.KeyWordID.ToString());
			}
		}//KeyWordID


		//设备ID[device]
		/// <summary>
		/// 设备ID
		/// </summary>
		[Description("设备ID")]
		public virtual EDeviceType Device
		{
			get{ return _device;}
			set
			{
				_isdevice=true;
				if( value == _device)return;
				_device = value;
				NotifyPropertyChanged(ColumnName.ENotBidKeywordPrice.Device.ToString());
			}
		}//Device


		//暂停关键词类型[PType]
		/// <summary>
		/// 暂停关键词类型
		/// </summary>
		[Description("暂停关键词类型")]
		public virtual int PType
		{
			get{ return _ptype;}
			set
			{
				_isptype=true;
				if( value == _ptype)return;
				_ptype = value;
				NotifyPropertyChanged(ColumnName.ENotBidKeywordPrice.PType.ToString());
			}
		}//PType


		//暂停价格[Kprice]
		/// <summary>
		/// 暂停价格
		/// </summary>
		[Description("暂停价格")]
		public virtual double KPrice
		{
			get{ return _kprice;}
			set
			{
				_iskprice=true;
				if( value == _kprice)return;
				_kprice = value;
				NotifyPropertyChanged(ColumnName.ENotBidKeywordPrice.KPrice.ToString());
			}
		}//KPrice


		//止损[KStopPrice]
		/// <summary>
		/// 止损
		/// </summary>
		[Description("止损")]
		public virtual double KStopPrice
		{
			get{ return _kstopprice;}
			set
			{
				_iskstopprice=true;
				if( value == _kstopprice)return;
				_kstopprice = value;
				NotifyPropertyChanged(ColumnName.ENotBidKeywordPrice.KStopPrice.ToString());
			}
		}//KStopPrice


		//描述[Descript]
		/// <summary>
		/// 描述
		/// </summary>
		[Description("描述")]
		public virtual string Descript
		{
			get{ return _descript;}
			set
			{
				_isdescript=true;
				// Strings compare by value here; assigning null over null returns early but still
				// leaves IsDescript true.
				if(value == _descript)return;
				_descript = value;
				NotifyPropertyChanged(ColumnName.ENotBidKeywordPrice.Descript.ToString());
			}
		}//Descript


		//创建时间[createtime]
		/// <summary>
		/// 创建时间
		/// </summary>
		[Description("创建时间")]
		public virtual DateTime CreateTime
		{
			get{ return _createtime;}
			set
			{
				_iscreatetime=true;
				if(value == _createtime)return;
				_createtime = value;
				NotifyPropertyChanged(ColumnName.ENotBidKeywordPrice.CreateTime.ToString());
			}
		}//CreateTime


		//更新时间:最后修改时间[updatetime]
		/// <summary>
		/// 更新时间:最后修改时间
		/// </summary>
		[Description("更新时间:最后修改时间")]
		public virtual DateTime UpdateTime
		{
			get{ return _updatetime;}
			set
			{
				_isupdatetime=true;
				if(value == _updatetime)return;
				_updatetime = value;
				NotifyPropertyChanged(ColumnName.ENotBidKeywordPrice.UpdateTime.ToString());
			}
		}//UpdateTime




		/// <summary>
		/// Callers can read these flags to see which fields were assigned, or reset them to false.
		/// </summary>
		public bool IsKeyWordID {
		    get{ return _iskeywordid;}
		    set{ _iskeywordid=value;}
		}

		public bool IsDevice {
		    get{ return _isdevice;}
		    set{ _isdevice=value;}
		}

		public bool IsPType {
		    get{ return _isptype;}
		    set{ _isptype=value;}
		}

		public bool IsKPrice {
		    get{ return _iskprice;}
		    set{ _iskprice=value;}
		}

		public bool IsKStopPrice {
		    get{ return _iskstopprice;}
		    set{ _iskstopprice=value;}
		}

		public bool IsDescript {
		    get{ return _isdescript;}
		    set{ _isdescript=value;}
		}

		public bool IsCreateTime {
		    get{ return _iscreatetime;}
		    set{ _iscreatetime=value;}
		}

		public bool IsUpdateTime {
		    get{ return _isupdatetime;}
		    set{ _isupdatetime=value;}
		}



		/// <summary>
		/// Writes the field directly, leaving IsKeyWordID unchanged and raising no PropertyChanged,
		/// so values stored this way do not show as assigned.
		/// </summary>
		public void SetKeyWordID(long keywordid)
		{
		    _keywordid = keywordid;
		}

		public void SetDevice(EDeviceType device)
		{
		    _device = device;
		}

		public void SetPType(int ptype)
		{
		    _ptype = ptype;
		}

		public void SetKPrice(double kprice)
		{
		    _kprice = kprice;
		}

		public void SetKStopPrice(double kstopprice)
		{
		    _kstopprice = kstopprice;
		}

		public void SetDescript(string descript)
		{
		    _descript = descript;
		}

		public void SetCreateTime(DateTime createtime)
		{
		    _createtime = createtime;
		}

		public void SetUpdateTime(DateTime updatetime)
		{
		    _updatetime = updatetime;
		}




		//下面代码的作用是为接口 INotifyPropertyChanged 实现事件的事件处理程序
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the event only when at least one handler is attached; with none, the call does
		/// nothing.
		/// </summary>
		protected void NotifyPropertyChanged(string info) {
			if (PropertyChanged != null)
				PropertyChanged( this, new PropertyChangedEventArgs( info ) );
		}



		/// <summary>
		/// Returns the KeyWordID as decimal text, for example 42 gives "42"; GetHashCode and Equals
		/// build on this string.
		/// </summary>
		public override string ToString()
		{
		    return KeyWordID.ToString();
		}


		/// <summary>
		/// Hashes the KeyWordID string, so two records with KeyWordID 42 get the same hash whatever
		/// their other fields hold.
		/// </summary>
		public override int GetHashCode()
		{
		    return ToString().GetHashCode();
		}

		/// <summary>
		/// 只判断 Identity的字段是否相等
		/// </summary>
		public override bool Equals(object obj)
		{
		    // Only an object whose runtime type is exactly MNotBidKeywordPrice passes this check;
		    // a plain MNotBidKeywordPriceBase or another subclass returns false.
		    if( (obj == null) || (typeof(MNotBidKeywordPrice) != obj.GetType())) return false;

		    // The result comes from matching the hash codes of the two KeyWordID strings.
		    return this.GetHashCode() == obj.GetHashCode();
		}



		/// <summary>
		/// Any enum value outside the eight listed members, such as an integer cast to
		/// ENotBidKeywordPrice, reaches the default branch and throws.
		/// </summary>
		public static string GetColumnString(ENotBidKeywordPrice column)
		{
			switch (column)
			{
				case ENotBidKeywordPrice.KeyWordID:
					return "KeyWordID";
				case ENotBidKeywordPrice.Device:
					return "Device";
				case ENotBidKeywordPrice.PType:
					return "PType";
				case ENotBidKeywordPrice.KPrice:
					return "KPrice";
				case ENotBidKeywordPrice.KStopPrice:
					return "KStopPrice";
				case ENotBidKeywordPrice.Descript:
					return "Descript";
				case ENotBidKeywordPrice.CreateTime:
					return "CreateTime";
				case ENotBidKeywordPrice.UpdateTime:
					return "UpdateTime";
				default:
					throw new Exception("数据库操作失败，未能找到相应的操作对象");
			}
		}//GetColumnString

		/// <summary>
		/// 复制
		/// </summary>
		public MNotBidKeywordPriceBase Copy()
		{
			// Builds the base type even when called on a subclass. It copies through the public
			// setters, so every Is* flag on the copy ends up true. No PropertyChanged fires,
			// because the new object has no handlers yet.
			var newobj = new MNotBidKeywordPriceBase();
			newobj.KeyWordID = KeyWordID;
			newobj.Device = Device;
			newobj.PType = PType;
			newobj.KPrice = KPrice;
			newobj.KStopPrice = KStopPrice;
			newobj.Descript = Descript;
			newobj.CreateTime = CreateTime;
			newobj.UpdateTime = UpdateTime;
			return newobj;
		}

		/// <summary>
		///构造函数
		/// </summary>
		public MNotBidKeywordPriceBase()
		{
			// Every flag starts false, so a fresh object reports no field as assigned until a
			// setter runs.
			_iskeywordid=false;
			_isdevice=false;
			_isptype=false;
			_iskprice=false;
			_iskstopprice=false;
			_isdescript=false;
			_iscreatetime=false;
			_isupdatetime=false;
		}
	}//MNotBidKeywordPriceBase
}
