/*
 * Base tab entity holding UUID, TabID, TabName, IDType and TabColor, each paired with a flag that
 * records whether its property setter has run. Property setters raise the flag on every assignment
 * but raise PropertyChanged only when the value differs. The Set methods store a value with
 * neither flag nor event, and the Is properties let callers read or reset the flags. Identity
 * rests on UUID alone: ToString returns it as text, GetHashCode hashes that text, and Equals
 * compares those hashes. GetColumnString maps each ETabs column to its lower-case storage name.
 */
using System;
using System.ComponentModel;
using log4net;
using Pro.Common;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.BidData.ColumnName;
using Pro.BidSogou.Enum;

//****************************************************************************************************
//                       此代码是根据数据表自动生成的
//****************************************************************************************************

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 说明：MTabsBase 数据实体基类
    ///<br />本数据实体基类，bool变量用于识别相应属性是否赋值了。
    /// </summary>
    public class MTabsBase : INotifyPropertyChanged
    {
        #region Member Variables
        protected Int64 _uuid;
        protected Int64 _tabid;
        protected String _tabname;
        protected SogouEnum.TabType _idtype;
        protected String _tabcolor;
        /// <summary>
        /// Assignment flags. All start false and turn true on any property set, including one that
        /// stores the current value.
        /// </summary>
        protected bool _isuuid;
        protected bool _istabid;
        protected bool _istabname;
        protected bool _isidtype;
        protected bool _istabcolor;
        #endregion
        #region Public Properties
        /// <summary>
        /// unique uuid of this Account in this system
        /// <br />描述：本软件的唯一编号
        /// </summary>
        public virtual Int64 UUID
        {
            get { return _uuid; }
            set
            {
                // The flag is raised before the comparison. For example, setting UUID to 0 on a
                // new instance makes IsUUID true, but no event fires because 0 is already stored.
                _isuuid = true;
                if (value != this._uuid)
                {
                    this._uuid = value;
                    NotifyPropertyChanged("UUID");
                }
            }
        }
        /// <summary>
        /// 唯一ID
        /// <br />描述：唯一ID
        /// </summary>
        public virtual Int64 TabID
        {
            get { return _tabid; }
            set
            {
                _istabid = true;
                if (value != this._tabid)
                {
                    this._tabid = value;
                    NotifyPropertyChanged("TabID");
                }
            }
        }
        /// <summary>
        /// 分组名
        /// <br />描述：分组名
        /// </summary>
        public virtual String TabName
        {
            get { return _tabname; }
            set
            {
                _istabname = true;
                // Strings compare by value here, so assigning an equal string, or null over null,
                // fires no event.
                if (value != this._tabname)
                {
                    this._tabname = value;
                    NotifyPropertyChanged("TabName");
                }
            }
        }
        /// <summary>
        /// 
        /// <br />描述：哪类唯一ID
        /// </summary>
        public virtual SogouEnum.TabType IDType
        {
            get { return _idtype; }
            set
            {
                _isidtype = true;
                if (value != this._idtype)
                {
                    this._idtype = value;
                    NotifyPropertyChanged("IDType");
                }
            }
        }
        /// <summary>
        /// 
        /// <br />描述：标签颜色
        /// </summary>
        public virtual String TabColor
        {
            get { return _tabcolor; }
            set
            {
                _istabcolor = true;
                if (value != this._tabcolor)
                {
                    this._tabcolor = value;
                    NotifyPropertyChanged("TabColor");
                }
            }
        }
        /// <summary>
        /// Writable, so a flag can be cleared or set without touching the value or raising an
        /// event.
        /// </summary>
        public bool IsUUID
        {
            get { return _isuuid; }
            set { _isuuid = value; }
        }
        public bool IsTabID
        {
            get { return _istabid; }
            set { _istabid = value; }
        }
        public bool IsTabName
        {
            get { return _istabname; }
            set { _istabname = value; }
        }
        public bool IsIDType
        {
            get { return _isidtype; }
            set { _isidtype = value; }
        }
        public bool IsTabColor
        {
            get { return _istabcolor; }
            set { _istabcolor = value; }
        }
        #endregion
        #region Public Functions
        /// <summary>
        /// unique uuid of this Account in this system
        ///<br />描述：本软件的唯一编号
        /// </summary>
        public void SetUUID(Int64 uuid)
        {
            // Skips both the flag and PropertyChanged, so bound listeners see no update for this
            // write.
            this._uuid = uuid;
        }
        /// <summary>
        /// 唯一ID
        ///<br />描述：唯一ID
        /// </summary>
        public void SetTabID(Int64 tabid)
        {
            this._tabid = tabid;
        }
        /// <summary>
        /// 分组名
        ///<br />描述：分组名
        /// </summary>
        public void SetTabName(String tabname)
        {
            this._tabname = tabname;
        }
        /// <summary>
        /// 
        ///<br />描述：哪类唯一ID
        /// </summary>
        public void SetIDType(SogouEnum.TabType idtype)
        {
            this._idtype = idtype;
        }
        /// <summary>
        /// 
        ///<br />描述：标签颜色
        /// </summary>
        public void SetTabColor(String tabcolor)
        {
            this._tabcolor = tabcolor;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string info)
        {
            // With no subscribers, the change is not reported anywhere.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        public override string ToString()
        {
            return this.UUID.ToString();
        }
        public override int GetHashCode()
        {
            // Hashes the decimal text of UUID, so instances with the same UUID hash alike whatever
            // their other fields hold.
            return this.ToString().GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // Only the argument's runtime type is checked, and it must be exactly MTabs. Passing a
            // plain MTabsBase, such as a result of Copy, therefore returns false.
            if (obj == null || (typeof(MTabs) != obj.GetType())) return false;
            else return this.GetHashCode() == obj.GetHashCode();
        }
        /// <summary>
        /// Maps each column to its lower-case storage name. Any unlisted value throws.
        /// </summary>
        public static string GetColumnString(ETabs column)
        {
            switch (column)
            {
                case ETabs.UUID: return "uuid";
                case ETabs.TabID: return "tabid";
                case ETabs.TabName: return "tabname";
                case ETabs.IDType: return "idtype";
                case ETabs.TabColor: return "tabcolor";
                default: throw new Exception("Unknow ETabs Column: ");
            }
        }
        public MTabsBase Copy()
        {
            // The copy is filled through the property setters, so every assignment flag in it
            // becomes true. It is a plain MTabsBase even when Copy is called on a subclass.
            MTabsBase one = new MTabsBase();
            one.UUID = this.UUID;
            one.TabID = this.TabID;
            one.TabName = this.TabName;
            one.IDType = this.IDType;
            one.TabColor = this.TabColor;
            return one;
        }
        #endregion
        #region Constructors
        public MTabsBase()
        {
            // Every assignment flag starts false, so only later property sets mark a field.
            _isuuid = false;
            _istabid = false;
            _istabname = false;
            _isidtype = false;
            _istabcolor = false;
        }
        #endregion
    }
}
