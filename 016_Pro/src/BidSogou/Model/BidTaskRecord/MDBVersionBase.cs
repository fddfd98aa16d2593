/*
 * Holds four values, an ID string, two version strings and an update time, in an object that tells
 * bound listeners about changes. Each property setter first marks a per-field assignment flag,
 * then stores the value and raises PropertyChanged only when the value really differs. The Set
 * methods write the field alone, with no flag and no event. GetColumnString turns the column enum
 * into the matching property name text. Text form, hashing and equality all rest on DatabaseID
 * alone.
 */
namespace Pro.BidSogou.Model.BidTaskRecord
{
    using Pro.BidSogou.Model;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Threading;

    public class MDBVersionBase : INotifyPropertyChanged
    {
        protected string _databaseid;
        
        protected string _databasever;
        
        protected string _programver;
        
        protected DateTime _updatetime;

        /// <summary>
        /// Assignment flags, one per value field. Each turns true whenever its property setter
        /// runs, even with an unchanged value. It goes back to false only through its Is property
        /// or in a new instance, and the Set methods leave it as it is.
        /// </summary>
        protected bool _isdatabaseid;

        protected bool _isdatabasever;

        protected bool _isprogramver;

        protected bool _isupdatetime;
        
        /// <summary>
        /// Backing delegate for PropertyChanged; it is hidden from the debugger view and swapped
        /// atomically by the event accessors.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PropertyChangedEventHandler PropertyChangedinfo;
        
        public virtual string DatabaseID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _databaseid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The flag is set before the equality check, so assigning the current value still
                // counts: on a new instance, DatabaseID = null makes IsDatabaseID true but raises
                // no event.
                _isdatabaseid = true;
                
                // String == compares content ordinally and case-sensitively, so equal text held in
                // different string objects counts as unchanged.
                if (value == this._databaseid)
                {
                    return;
                }
                
                this._databaseid = value;
                
                // Example: from null, assigning "a" stores it and raises "DatabaseID"; assigning
                // "a" again only reaffirms the flag.
                this.NotifyPropertyChanged("DatabaseID");
            }
        }
        
        public virtual string DataBaseVer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _databasever;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Same pattern as DatabaseID: the flag is set first, then unchanged text is
                // skipped without an event.
                _isdatabasever = true;
                
                if (value == this._databasever)
                {
                    return;
                }
                
                this._databasever = value;
                
                this.NotifyPropertyChanged("DataBaseVer");
            }
        }
        
        public virtual string ProgramVer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _programver;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isprogramver = true;
                
                if (value == this._programver)
                {
                    return;
                }
                
                this._programver = value;
                
                this.NotifyPropertyChanged("ProgramVer");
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
                
                // DateTime == compares ticks only, so a value that differs just in Kind (local
                // versus UTC) counts as unchanged and is not stored.
                if (value == this._updatetime)
                {
                    return;
                }
                
                this._updatetime = value;
                
                this.NotifyPropertyChanged("UpdateTime");
            }
        }

        /// <summary>
        /// The Is properties read or reset the assignment flags directly; writing one neither
        /// touches the value nor raises an event.
        /// </summary>
        public bool IsDatabaseID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isdatabaseid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isdatabaseid = value;
            }
        }

        public bool IsDataBaseVer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isdatabasever;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isdatabasever = value;
            }
        }

        public bool IsProgramVer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isprogramver;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isprogramver = value;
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
        /// Writes the field silently: no assignment flag and no PropertyChanged, so listeners are
        /// not told of the new value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDatabaseID( string databaseid )
        {
            _databaseid = databaseid;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDataBaseVer( string databasever )
        {
            _databasever = databasever;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetProgramVer( string programver )
        {
            _programver = programver;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUpdateTime( DateTime updatetime )
        {
            _updatetime = updatetime;
        }
        
        /// <summary>
        /// Lock-free subscription. Each accessor reads the current delegate, builds the combined or
        /// reduced one, and publishes it with CompareExchange. If another thread replaced the
        /// delegate in the meantime, the loop retries with the newer value, so no concurrent add or
        /// remove is lost.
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
        /// Raises PropertyChanged with the property name as text and does nothing when no handler
        /// is attached. Setters call it only after storing the new value, so handlers already read
        /// the updated property.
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
            // A null DatabaseID gives an empty string, so GetHashCode and Equals still work.
            return DatabaseID ?? string.Empty;
        }
        
        /// <summary>
        /// The hash comes from the same text that Equals compares, so equal objects hash alike.
        /// Changing DatabaseID changes the hash, so an instance kept in a hash-based collection
        /// should keep its ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // Any MDBVersionBase, including a subclass instance, can compare equal.
            if( obj == null || !(obj is MDBVersionBase) ) return false;
            // Equality reduces to equal ID text; the version and time fields play no part.
            return ToString() == obj.ToString();
        }

        /// <summary>
        /// Maps each listed enum member to property name text of the same spelling. Any other
        /// value, such as an out-of-range cast, throws a plain Exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetColumnString( ColumnName.EDBVersion column )
        {
            switch ( column )
            {
                case ColumnName.EDBVersion.DatabaseID:
                    return "DatabaseID";
                case ColumnName.EDBVersion.DataBaseVer:
                    return "DataBaseVer";
                case ColumnName.EDBVersion.ProgramVer:
                    return "ProgramVer";
                case ColumnName.EDBVersion.UpdateTime:
                    return "UpdateTime";
                default:
                    throw new Exception( "未找到对应类型的数据表的" );
            }
        }
        
        /// <summary>
        /// Returns a new base-type instance even when called on a subclass. Values pass through the
        /// property setters, so every Is flag on the copy is true whatever the source flags were,
        /// and the copy has no subscribers to notify.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MDBVersionBase Copy()
        {
            MDBVersionBase txt = new MDBVersionBase();
            
                txt.DatabaseID = DatabaseID;
            
                txt.DataBaseVer = DataBaseVer;
            
                txt.ProgramVer = ProgramVer;
            
                txt.UpdateTime = UpdateTime;
            
            return txt;
        }

        /// <summary>
        /// Sets every flag false, which matches the field defaults; values start as null strings
        /// and DateTime.MinValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MDBVersionBase()
        {
            _isdatabaseid = false;
            _isdatabasever = false;
            _isprogramver = false;
            _isupdatetime = false;
        }
    }
}
