/*
 * Holds a tab-relation record of two 64-bit ids and tracks, for each field, whether that field has
 * been assigned through its property. The property setters raise the flag every time and fire
 * PropertyChanged only when the value actually differs, while the Set methods write the backing
 * field silently with neither effect. Identity comes from TabRelationID alone: ToString,
 * GetHashCode and Equals all derive from it, and Copy rebuilds a new instance through the setters.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.BidManager.Enum;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// <table > T_TabRelation 的摘要说明
    /// 基类，请不要直接用于窗体绑定
    /// </table>
    /// </summary>
    public class MTabRelationBase : INotifyPropertyChanged
    {
        #region 数据定义
        /// <summary>
        /// Backing fields; each Boolean flag pairs with one id and turns true when that id's
        /// property setter runs, and can also be cleared or forced through the matching Is
        /// property.
        /// </summary>
        protected Int64 _tabrelationid;
        protected Int64 _tabid;
        protected Boolean _istabrelationid;
        protected Boolean _istabid;
        #endregion
        #region 字段属性

        /// <summary>
        /// TabRelationID
        /// </summary>
        public virtual Int64 TabRelationID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _tabrelationid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The flag is set before the comparison, so assigning the current value still
                // marks the field as set, but raises no event.
                _istabrelationid = true;
                if (value != _tabrelationid)
                {
                    _tabrelationid = value;
                    // The event name comes from the ETabRelation member's name, so it matches the
                    // column string GetColumnString returns for that member.
                    NotifyPropertyChanged(ColumnName.ETabRelation.TabRelationID.ToString());
                }
            }
        }
        /// <summary>
        /// TabID
        /// </summary>
        public virtual Int64 TabID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _tabid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _istabid = true;
                if (value != _tabid)
                {
                    _tabid = value;
                    NotifyPropertyChanged(ColumnName.ETabRelation.TabID.ToString());
                }
            }
        }
        #endregion

        #region 附属属性
        public Boolean IsTabRelationID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _istabrelationid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _istabrelationid = value;
            }
        }
        public Boolean IsTabID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _istabid;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _istabid = value;
            }
        }
        #endregion

        #region 设定字段值
        /// <summary>
        /// 设定TabRelationID
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTabRelationID(Int64 tabrelationid)
        {
            // Writes the field directly: neither the IsTabRelationID flag nor PropertyChanged is
            // touched, so bound views are not told of the change.
            _tabrelationid=tabrelationid;
        }
        /// <summary>
        /// 设定TabID
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTabID(Int64 tabid)
        {
            _tabid=tabid;
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // For example TabRelationID 42 yields "42"; TabID plays no part in the text, the hash
            // or equality.
            return this.TabRelationID.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // Returns false unless obj's runtime type is exactly MTabRelation, so an argument
            // whose type is MTabRelationBase itself never compares equal.
            if (obj == null || typeof(MTabRelation) != obj.GetType())
                return false;
            // Equality is then decided by comparing the string hashes of the two TabRelationID
            // texts.
            return this.GetHashCode() == obj.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetColumnString(ColumnName.ETabRelation column)
        {
            switch (column)
            {
                case ColumnName.ETabRelation.TabRelationID:
                    return ColumnName.ETabRelation.TabRelationID.ToString();
                case ColumnName.ETabRelation.TabID:
                    return ColumnName.ETabRelation.TabID.ToString();
                default:
                    // Any value other than the two listed members throws.
                    throw new System.Exception("unknow field");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MTabRelationBase Copy() 
        {
            // Assigning through the setters leaves both Is flags true on the copy whatever the
            // source's flags were, and the new object starts with no PropertyChanged subscribers.
            MTabRelationBase mnew = new MTabRelationBase();
            mnew.TabRelationID = this.TabRelationID;
            mnew.TabID = this.TabID;
            return mnew;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MTabRelationBase()
        {
            _istabrelationid = false;
            _istabid = false;
        }
    }
}
