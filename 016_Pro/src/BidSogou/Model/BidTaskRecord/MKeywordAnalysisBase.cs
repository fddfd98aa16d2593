/*
 * Holds eight values for one keyword entry in an object that tells bound listeners about changes:
 * a uuid, keyword text, area code, device type, an integer ad type, a repeat tag, and creation and
 * update times. Property setters record a per-field assignment flag and raise PropertyChanged only
 * on a real change, while the Set methods write the field without either. Text form, hashing and
 * equality depend on Analysisuuid alone, and equality also needs matching runtime types.
 * GetColumnString turns the column enum into property name text, and Copy builds a fresh base
 * instance through the setters.
 */
namespace Pro.BidSogou.Model.BidTaskRecord
{
    using Pro.Bidding.Enum;
    using Pro.BidSogou.Model;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Threading;

    public class MKeywordAnalysisBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the eight value properties. Being protected, subclasses can write
        /// them directly, which bypasses flags and events just as the Set methods do.
        /// </summary>
        protected string _analysisuuid;
        
        protected string _keyword;
        
        protected string _areacode;
        
        protected BidEnum.EDeviceType _device;
        
        protected int _adtype;
        
        protected string _keywordrepeattag;
        
        protected DateTime _createtime;
        
        protected DateTime _updatetime;

        /// <summary>
        /// Assignment flags, one per value field. A flag becomes true whenever its property setter
        /// runs, even with an unchanged value, and returns to false only through its Is property.
        /// </summary>
        protected bool _isanalysisuuid;

        protected bool _iskeyword;

        protected bool _isareacode;

        protected bool _isdevice;

        protected bool _isadtype;

        protected bool _iskeywordrepeattag;

        protected bool _iscreatetime;

        protected bool _isupdatetime;
        
        /// <summary>
        /// Backing delegate behind PropertyChanged; it is hidden from the debugger view and
        /// replaced only through the atomic loops in the event accessors.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PropertyChangedEventHandler PropertyChangedinfo;
        
        public virtual string Analysisuuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _analysisuuid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The flag is set before the comparison, so assigning the same uuid again still
                // marks the field as assigned, but it raises nothing.
                _isanalysisuuid = true;
                
                // Ordinal string comparison; two nulls are equal, so assigning null to a new
                // instance sets the flag without an event.
                if (value == this._analysisuuid)
                {
                    return;
                }
                
                this._analysisuuid = value;
                
                // Runs only after the field holds the new value, so a handler reading Analysisuuid
                // sees the updated uuid.
                this.NotifyPropertyChanged("Analysisuuid");
            }
        }
        
        public virtual string Keyword
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _keyword;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _iskeyword = true;
                
                // Comparison is case-sensitive: changing "Shoe" to "shoe" stores the new text and
                // raises "Keyword".
                if (value == this._keyword)
                {
                    return;
                }
                
                this._keyword = value;
                
                this.NotifyPropertyChanged("Keyword");
            }
        }
        
        public virtual string AreaCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _areacode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isareacode = true;
                
                // Same flag-then-compare order as the other string setters; an equal area code
                // leaves the field and listeners untouched.
                if (value == this._areacode)
                {
                    return;
                }
                
                this._areacode = value;
                
                this.NotifyPropertyChanged("AreaCode");
            }
        }
        
        public virtual BidEnum.EDeviceType Device
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _device;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isdevice = true;
                
                // Enums compare by underlying value. A new instance holds the member whose value
                // is 0, so assigning that member sets IsDevice but raises nothing.
                if (value == this._device)
                {
                    return;
                }
                
                this._device = value;
                
                this.NotifyPropertyChanged("Device");
            }
        }
        
        public virtual int AdType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _adtype;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isadtype = true;
                
                // A new instance holds AdType 0. Assigning 0 marks IsAdType true without an event,
                // while assigning 3 stores it and raises "AdType".
                if (value == this._adtype)
                {
                    return;
                }
                
                this._adtype = value;
                
                this.NotifyPropertyChanged("AdType");
            }
        }
        
        public virtual string KeywordRepeatTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _keywordrepeattag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _iskeywordrepeattag = true;
                
                // Unchanged tag text returns here after the flag is already set, matching the
                // other setters.
                if (value == this._keywordrepeattag)
                {
                    return;
                }
                
                this._keywordrepeattag = value;
                
                this.NotifyPropertyChanged("KeywordRepeatTag");
            }
        }
        
        public virtual DateTime CreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _createtime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _iscreatetime = true;
                
                // DateTime == compares ticks only, so a time that differs just in Kind counts as
                // equal and is not stored.
                if (value == this._createtime)
                {
                    return;
                }
                
                this._createtime = value;
                
                this.NotifyPropertyChanged("CreateTime");
            }
        }
        
        public virtual DateTime UpdateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _updatetime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isupdatetime = true;
                
                // Same tick comparison as CreateTime; the two time setters are independent, and
                // neither updates the other.
                if (value == this._updatetime)
                {
                    return;
                }
                
                this._updatetime = value;
                
                this.NotifyPropertyChanged("UpdateTime");
            }
        }

        /// <summary>
        /// The Is properties expose the assignment flags for reading or resetting; writing one
        /// changes neither the value nor listeners.
        /// </summary>
        public bool IsAnalysisuuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isanalysisuuid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isanalysisuuid = value;
            }
        }

        public bool IsKeyword
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _iskeyword;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _iskeyword = value;
            }
        }

        public bool IsAreaCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isareacode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isareacode = value;
            }
        }

        public bool IsDevice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isdevice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isdevice = value;
            }
        }

        public bool IsAdType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isadtype;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isadtype = value;
            }
        }

        public bool IsKeywordRepeatTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _iskeywordrepeattag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _iskeywordrepeattag = value;
            }
        }

        public bool IsCreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _iscreatetime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _iscreatetime = value;
            }
        }

        public bool IsUpdateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isupdatetime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isupdatetime = value;
            }
        }
        
        /// <summary>
        /// The Set methods write a field silently: no assignment flag and no PropertyChanged, so
        /// bound listeners keep showing the old value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAnalysisuuid( string analysisuuid )
        {
            _analysisuuid = analysisuuid;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetKeyword( string keyword )
        {
            _keyword = keyword;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAreaCode( string areacode )
        {
            _areacode = areacode;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDevice( BidEnum.EDeviceType device )
        {
            _device = device;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAdType( int adtype )
        {
            _adtype = adtype;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetKeywordRepeatTag( string keywordrepeattag )
        {
            _keywordrepeattag = keywordrepeattag;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCreateTime( DateTime createtime )
        {
            _createtime = createtime;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUpdateTime( DateTime updatetime )
        {
            _updatetime = updatetime;
        }
        
        /// <summary>
        /// Lock-free subscription. Each accessor snapshots the delegate, combines or removes the
        /// handler, and publishes the result only if the field still holds the snapshot; otherwise
        /// it retries with the newer delegate, so no concurrent change is lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler propertyChanged = this.PropertyChangedinfo;
                do
                {
                    handler2 = propertyChanged;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
                    // CompareExchange returns the value it found. The loop ends only when that
                    // equals the snapshot, which means the swap took place.
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedinfo, handler3, handler2);
                }
                while (propertyChanged != handler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler propertyChanged = this.PropertyChangedinfo;
                do
                {
                    handler2 = propertyChanged;
                    PropertyChangedEventHandler handler3 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
                    propertyChanged = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedinfo, handler3, handler2);
                }
                while (propertyChanged != handler2);
            }
        }
        
        /// <summary>
        /// Raises PropertyChanged with the property name as text; when no handler is attached it
        /// does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged( string info )
        {
            if (this.PropertyChangedinfo != null)
            {
                this.PropertyChangedinfo( this, new PropertyChangedEventArgs(info) );
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // A null Analysisuuid gives an empty string, so GetHashCode still works.
            return Analysisuuid ?? string.Empty;
        }
        
        /// <summary>
        /// The hash is built from the same uuid text that Equals compares, so equal objects hash
        /// alike. Changing Analysisuuid while the object sits in a hash-based collection changes
        /// its hash.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
        
        /// <summary>
        /// Because of the exact-type check, a subclass instance never equals a base instance with
        /// the same uuid, even though both give the same hash.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // Requires both objects to have the same runtime type.
            if( obj == null || GetType() != obj.GetType() ) return false;
            // Equality reduces to matching uuid text; no other field is
            // compared.
            return ToString() == obj.ToString();
        }

        /// <summary>
        /// Maps each listed enum member to property name text of the same spelling. Any other
        /// value, such as an out-of-range cast, falls to the default branch and throws a plain
        /// Exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetColumnString( ColumnName.EKeywordAnalysis column )
        {
            switch ( column )
            {
                case ColumnName.EKeywordAnalysis.Analysisuuid:
                    return "Analysisuuid";
                case ColumnName.EKeywordAnalysis.Keyword:
                    return "Keyword";
                case ColumnName.EKeywordAnalysis.AreaCode:
                    return "AreaCode";
                case ColumnName.EKeywordAnalysis.Device:
                    return "Device";
                case ColumnName.EKeywordAnalysis.AdType:
                    return "AdType";
                case ColumnName.EKeywordAnalysis.KeywordRepeatTag:
                    return "KeywordRepeatTag";
                case ColumnName.EKeywordAnalysis.CreateTime:
                    return "CreateTime";
                case ColumnName.EKeywordAnalysis.UpdateTime:
                    return "UpdateTime";
                default:
                    throw new Exception( "未找到对应类型的数据表的" );
            }
        }
        
        /// <summary>
        /// Always creates a base-type instance, even when called on a subclass. Every value passes
        /// through a property setter, so all eight Is flags on the copy end up true whatever the
        /// source flags were. The new object has no subscribers, so no handler runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordAnalysisBase Copy()
        {
            MKeywordAnalysisBase txt = new MKeywordAnalysisBase();
            
                txt.Analysisuuid = Analysisuuid;
            
                txt.Keyword = Keyword;
            
                txt.AreaCode = AreaCode;
            
                txt.Device = Device;
            
                txt.AdType = AdType;
            
                txt.KeywordRepeatTag = KeywordRepeatTag;
            
                txt.CreateTime = CreateTime;
            
                txt.UpdateTime = UpdateTime;
            
            return txt;
        }

        /// <summary>
        /// Clears every flag, which matches the field defaults. Values start as null strings, the 0
        /// device member, AdType 0 and DateTime.MinValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordAnalysisBase()
        {
            _isanalysisuuid = false;
            _iskeyword = false;
            _isareacode = false;
            _isdevice = false;
            _isadtype = false;
            _iskeywordrepeattag = false;
            _iscreatetime = false;
            _isupdatetime = false;
        }
    }
}
