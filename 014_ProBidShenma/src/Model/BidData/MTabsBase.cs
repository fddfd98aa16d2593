/*
 * Holds a tab record of id, name, type enum and colour string, tied to the table name "TabInfo",
 * with a flag for each field recording whether it was assigned through its property. Each property
 * setter raises its flag unconditionally and fires PropertyChanged with the literal field name
 * only when the value differs; the Set methods write the backing field without flag or event.
 * ToString, GetHashCode and Equals all rest on TabID alone, GetColumnString maps the ETabs members
 * to the same literal names, and Copy builds a new instance through the setters.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.BidManager.Enum;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// <table > T_Tabs 的摘要说明
    /// 基类，请不要直接用于窗体绑定
    /// </table>
    /// </summary>
    public class MTabsBase : INotifyPropertyChanged
    {
        /// <summary>
        /// 表名
        /// </summary>
        public const string TableName = "TabInfo";

        #region 数据定义
        /// <summary>
        /// Backing fields; each Boolean flag pairs with one field and turns true when that field's
        /// property setter runs, and can also be cleared or forced through the matching Is
        /// property.
        /// </summary>
        protected Int64 _tabid;
        protected String _tabname;
        protected ShenmaEnum.TabType _idtype;
        protected String _tabcolor;
        protected Boolean _istabid;
        protected Boolean _istabname;
        protected Boolean _isidtype;
        protected Boolean _istabcolor;
        #endregion
        #region 字段属性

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
                // The flag goes up before the comparison, so re-assigning the same id still counts
                // as set but raises no event.
                _istabid = true;
                if (value != _tabid)
                {
                    _tabid = value;
                    NotifyPropertyChanged("TabID");
                }
            }
        }
        /// <summary>
        /// TabName
        /// </summary>
        public virtual String TabName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _tabname;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _istabname = true;
                // String != compares contents, so assigning an equal string held in another
                // instance fires nothing; null over null likewise stays silent while still setting
                // the flag.
                if (value != _tabname)
                {
                    _tabname = value;
                    // Raised after the field is updated, so handlers reading TabName see the new
                    // value.
                    NotifyPropertyChanged("TabName");
                }
            }
        }
        /// <summary>
        /// IDType
        /// </summary>
        public virtual ShenmaEnum.TabType IDType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _idtype;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isidtype = true;
                // Enum values compare by their underlying number.
                if (value != _idtype)
                {
                    _idtype = value;
                    NotifyPropertyChanged("IDType");
                }
            }
        }
        /// <summary>
        /// TabColor
        /// </summary>
        public virtual String TabColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _tabcolor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _istabcolor = true;
                if (value != _tabcolor)
                {
                    _tabcolor = value;
                    NotifyPropertyChanged("TabColor");
                }
            }
        }
        #endregion

        #region 附属属性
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
        public Boolean IsTabName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _istabname;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set 
            {
                _istabname = value;
            }
        }
        public Boolean IsIDType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _isidtype;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set 
            {
                _isidtype = value;
            }
        }
        public Boolean IsTabColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _istabcolor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set 
            {
                _istabcolor = value;
            }
        }
        #endregion

        #region 设定字段值
        /// <summary>
        /// 设定TabID
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTabID(Int64 tabid)
        {
            // Direct write: IsTabID keeps its value and no listener is notified, so a bound view
            // keeps showing the old id.
            _tabid=tabid;
        }
        /// <summary>
        /// 设定TabName
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTabName(String tabname)
        {
            _tabname=tabname;
        }
        /// <summary>
        /// 设定IDType
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIDType(ShenmaEnum.TabType idtype)
        {
            _idtype=idtype;
        }
        /// <summary>
        /// 设定TabColor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTabColor(String tabcolor)
        {
            _tabcolor=tabcolor;
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                // Every notification in this class passes the literal property name, which
                // GetColumnString also returns for the matching ETabs member.
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // For example TabID 7 gives "7", and GetHashCode hashes that text; name, type and
            // colour play no part.
            return this.TabID.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // Only an argument whose runtime type is exactly MTabs can compare equal; any other
            // type, including MTabsBase itself, returns false.
            if (obj == null || typeof(MTabs) != obj.GetType())
                return false;
            // Two such objects are equal when the hashes of their TabID strings match.
            return this.GetHashCode() == obj.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetColumnString(ColumnName.ETabs column)
        {
            switch (column)
            {
                case ColumnName.ETabs.TabID:
                    return "TabID";
                case ColumnName.ETabs.TabName:
                    return "TabName";
                case ColumnName.ETabs.IDType:
                    return "IDType";
                case ColumnName.ETabs.TabColor:
                    return "TabColor";
                default:
                    // A value outside the four listed members throws.
                    throw new System.Exception("unknow field");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MTabsBase Copy() 
        {
            // Because each field goes through its setter, the copy ends with all four Is flags
            // true regardless of the source's flags, and it has no subscribers.
            MTabsBase mnew = new MTabsBase();
            mnew.TabID = this.TabID;
            mnew.TabName = this.TabName;
            mnew.IDType = this.IDType;
            mnew.TabColor = this.TabColor;
            return mnew;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MTabsBase()
        {
            // A fresh instance reports every field as unset until a setter or Is property changes
            // it.
            _istabid = false;
            _istabname = false;
            _isidtype = false;
            _istabcolor = false;
        }
    }
}
