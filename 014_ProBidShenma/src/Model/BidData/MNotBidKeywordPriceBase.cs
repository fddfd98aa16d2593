/*
 * Holds one keyword price record as a model that raises change notifications. The record has a
 * keyword id, a device, a type code, two prices, a description and two timestamps, and each field
 * has an "assigned" flag. Each property setter sets its flag and raises PropertyChanged only when
 * the new value differs, while the Set methods write the backing field with neither side effect.
 * The flags start false and can be read or cleared through the Is properties, so callers can tell
 * which fields a setter touched since the last reset. ToString, GetHashCode and Equals all derive
 * from KeyWordID alone, and Copy rebuilds a record through the setters.
 */
using Pro.Bidding.Enum;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Model.BidData
{
    public class MNotBidKeywordPriceBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields are written either by the property setters (with flag and event) or by
        /// the Set methods (silently).
        /// </summary>
        protected long _keywordid;
        protected BidEnum.EDeviceType _device;
        protected int _ptype;
        protected Double _kprice;
        protected Double _kstopprice;
        protected String _descript;
        protected DateTime _createtime;
        protected DateTime _updatetime;
        /// <summary>
        /// Each flag turns true whenever its property setter runs, even if the value did not
        /// change, and stays true until cleared through its Is property.
        /// </summary>
        protected Boolean _iskeywordid;
        protected Boolean _isdevice;
        protected Boolean _isptype;
        protected Boolean _iskprice;
        protected Boolean _iskstopprice;
        protected Boolean _isdescript;
        protected Boolean _iscreatetime;
        protected Boolean _isupdatetime;

        /// <summary>
        /// Example: on a new instance, assigning KeyWordID = 0 sets IsKeyWordID to true but raises
        /// no event, because 0 equals the default.
        /// </summary>
        public virtual long KeyWordID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _keywordid; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _iskeywordid = true; if (value != _keywordid) { _keywordid = value; NotifyPropertyChanged("KeyWordID"); } }
        }

        public virtual BidEnum.EDeviceType Device
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _device; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _isdevice = true; if (value != _device) { _device = value; NotifyPropertyChanged("Device"); } }
        }

        public virtual int PType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _ptype; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _isptype = true; if (value != _ptype) { _ptype = value; NotifyPropertyChanged("PType"); } }
        }

        public virtual Double KPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _kprice; }
            // Double uses != here, so assigning NaN raises PropertyChanged every time, since NaN
            // never compares equal to itself.
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _iskprice = true; if (value != _kprice) { _kprice = value; NotifyPropertyChanged("KPrice"); } }
        }

        public virtual Double KStopPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _kstopprice; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _iskstopprice = true; if (value != _kstopprice) { _kstopprice = value; NotifyPropertyChanged("KStopPrice"); } }
        }

        public virtual String Descript
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _descript; }
            // String != compares contents, so assigning an equal string built elsewhere raises no
            // event; switching between null and "" does raise one.
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _isdescript = true; if (value != _descript) { _descript = value; NotifyPropertyChanged("Descript"); } }
        }

        public virtual DateTime CreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _createtime; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _iscreatetime = true; if (value != _createtime) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }

        public virtual DateTime UpdateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _updatetime; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _isupdatetime = true; if (value != _updatetime) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
        }

        /// <summary>
        /// The Is setters only change the flag, letting a caller clear or force the "assigned"
        /// state without touching the value or raising an event.
        /// </summary>
        public Boolean IsKeyWordID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _iskeywordid; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _iskeywordid = value; }
        }

        public Boolean IsDevice
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _isdevice; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _isdevice = value; }
        }

        public Boolean IsPType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _isptype; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _isptype = value; }
        }

        public Boolean IsKPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _iskprice; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _iskprice = value; }
        }

        public Boolean IsKStopPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _iskstopprice; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _iskstopprice = value; }
        }

        public Boolean IsDescript
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _isdescript; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _isdescript = value; }
        }

        public Boolean IsCreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _iscreatetime; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _iscreatetime = value; }
        }

        public Boolean IsUpdateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get { return _isupdatetime; }
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set { _isupdatetime = value; }
        }

        /// <summary>
        /// Changes the value silently: IsKeyWordID keeps its current state and no PropertyChanged
        /// is raised, unlike the KeyWordID setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void SetKeyWordID(long keywordid)
        {
            _keywordid = keywordid;
        }
        /// <summary>
        /// Same silent write as SetKeyWordID, applied to the device field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void SetDevice(BidEnum.EDeviceType device)
        {
            _device = device;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void SetPType(int ptype)
        {
            _ptype = ptype;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void SetKPrice(Double kprice)
        {
            _kprice = kprice;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void SetKStopPrice(Double kstopprice)
        {
            _kstopprice = kstopprice;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void SetDescript(String descript)
        {
            _descript = descript;
        }
        /// <summary>
        /// Same silent write, applied to the creation time; the IsCreateTime flag is left as it
        /// was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void SetCreateTime(DateTime createtime)
        {
            _createtime = createtime;
        }
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public void SetUpdateTime(DateTime updatetime)
        {
            _updatetime = updatetime;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        [MethodImpl(MethodImplOptions.NoInlining)] 
        protected void NotifyPropertyChanged(String info)
        {
            // The handler is read into a local once so that a subscriber detaching between the
            // null check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)] 
        public override string ToString()
        {
            // Goes through the virtual getter, so a subclass overriding KeyWordID changes the text
            // used for hashing and equality too.
            return this.KeyWordID.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)] 
        public override int GetHashCode()
        {
            // Hashes the decimal text of KeyWordID, so instances with the same id produce the same
            // hash whatever their other fields hold.
            return this.ToString().GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)] 
        public override bool Equals(object obj)
        {
            // Both objects must have exactly the same runtime type; a subclass instance is never
            // equal to a base instance even with the same KeyWordID.
            if (obj == null || this.GetType() != obj.GetType()) return false;
            // Equality is decided by comparing hash codes, which makes two records of the same
            // type with KeyWordID 42 equal even if prices or descriptions differ.
            return this.GetHashCode() == obj.GetHashCode();
        }

        /// <summary>
        ///  获取到列的字符串
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public static string GetColumnString(Model.BidData.ColumnName.ENotBidKeywordPrice column)
        {
            // Maps each column enum value to the matching property name, which is also the name
            // passed to NotifyPropertyChanged by that property's setter.
            switch (column)
            {
                case ColumnName.ENotBidKeywordPrice.KeyWordID:
                    return "KeyWordID";
                case ColumnName.ENotBidKeywordPrice.Device:
                    return "Device";
                case ColumnName.ENotBidKeywordPrice.PType:
                    return "PType";
                case ColumnName.ENotBidKeywordPrice.KPrice:
                    return "KPrice";
                case ColumnName.ENotBidKeywordPrice.KStopPrice:
                    return "KStopPrice";
                case ColumnName.ENotBidKeywordPrice.Descript:
                    return "Descript";
                case ColumnName.ENotBidKeywordPrice.CreateTime:
                    return "CreateTime";
                case ColumnName.ENotBidKeywordPrice.UpdateTime:
                    return "UpdateTime";
                default:
                    // Any enum value outside the eight handled columns throws, so adding a column
                    // to the enum needs a matching case here.
                    throw new Exception("这里出错了!");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)] 
        public MNotBidKeywordPriceBase()
        {
            // Every flag starts false, so a fresh instance reports no field as assigned until a
            // property setter runs.
            this._iskeywordid = false;
            this._isdevice = false;
            this._isptype = false;
            this._iskprice = false;
            this._iskstopprice = false;
            this._isdescript = false;
            this._iscreatetime = false;
            this._isupdatetime = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] 
        public MNotBidKeywordPriceBase Copy()
        {
            // The copy has no PropertyChanged subscribers and is always of the base type, even
            // when called on a subclass instance.
            MNotBidKeywordPriceBase r = new MNotBidKeywordPriceBase();
            // Assigning through the setters sets every Is flag on the copy to true, regardless of
            // the flags on the source record.
            r.KeyWordID = this.KeyWordID;
            r.Device = this.Device;
            r.PType = this.PType;
            r.KPrice = this.KPrice;
            r.KStopPrice = this.KStopPrice;
            r.Descript = this.Descript;
            r.CreateTime = this.CreateTime;
            r.UpdateTime = this.UpdateTime;
            return r;
        }

    }
}
