using System;
using System.ComponentModel;
using EConfig = Pro.BidShenma.Model.Config.ColumnName.EConfig;

namespace Pro.BidShenma.Model.Config
{
    /// <summary>
    /// 表 Config（配置项）的数据实体基类：一项配置一行，键为 Configuuid，内容在 ItemType / ItemValue / Index / Description（JSON）里。
    /// Is 标记记录属性是否经过 setter 赋值（DAL 只更新已赋值的列）；Set 方法只写字段。
    /// </summary>
    public class MConfigBase : INotifyPropertyChanged
    {
        protected string _configuuid;
        protected string _parentuuid;
        protected int _itemtype;
        protected string _itemvalue;
        protected int _index;
        protected string _description;
        protected DateTime _updatetime;
        protected DateTime _createtime;
        protected bool _isconfiguuid;
        protected bool _isparentuuid;
        protected bool _isitemtype;
        protected bool _isitemvalue;
        protected bool _isindex;
        protected bool _isdescription;
        protected bool _isupdatetime;
        protected bool _iscreatetime;

        public virtual string Configuuid
        {
            get { return _configuuid; }
            set
            {
                _isconfiguuid = true;
                if (!Equals(value, _configuuid))
                {
                    _configuuid = value;
                    NotifyPropertyChanged("Configuuid");
                }
            }
        }

        public virtual string Parentuuid
        {
            get { return _parentuuid; }
            set
            {
                _isparentuuid = true;
                if (!Equals(value, _parentuuid))
                {
                    _parentuuid = value;
                    NotifyPropertyChanged("Parentuuid");
                }
            }
        }

        public virtual int ItemType
        {
            get { return _itemtype; }
            set
            {
                _isitemtype = true;
                if (!Equals(value, _itemtype))
                {
                    _itemtype = value;
                    NotifyPropertyChanged("ItemType");
                }
            }
        }

        public virtual string ItemValue
        {
            get { return _itemvalue; }
            set
            {
                _isitemvalue = true;
                if (!Equals(value, _itemvalue))
                {
                    _itemvalue = value;
                    NotifyPropertyChanged("ItemValue");
                }
            }
        }

        public virtual int Index
        {
            get { return _index; }
            set
            {
                _isindex = true;
                if (!Equals(value, _index))
                {
                    _index = value;
                    NotifyPropertyChanged("Index");
                }
            }
        }

        public virtual string Description
        {
            get { return _description; }
            set
            {
                _isdescription = true;
                if (!Equals(value, _description))
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set
            {
                _isupdatetime = true;
                if (!Equals(value, _updatetime))
                {
                    _updatetime = value;
                    NotifyPropertyChanged("UpdateTime");
                }
            }
        }

        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set
            {
                _iscreatetime = true;
                if (!Equals(value, _createtime))
                {
                    _createtime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }

        public bool IsConfiguuid { get { return _isconfiguuid; } set { _isconfiguuid = value; } }
        public bool IsParentuuid { get { return _isparentuuid; } set { _isparentuuid = value; } }
        public bool IsItemType { get { return _isitemtype; } set { _isitemtype = value; } }
        public bool IsItemValue { get { return _isitemvalue; } set { _isitemvalue = value; } }
        public bool IsIndex { get { return _isindex; } set { _isindex = value; } }
        public bool IsDescription { get { return _isdescription; } set { _isdescription = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }

        public void SetConfiguuid(string configuuid) { _configuuid = configuuid; }
        public void SetParentuuid(string parentuuid) { _parentuuid = parentuuid; }
        public void SetItemType(int itemtype) { _itemtype = itemtype; }
        public void SetItemValue(string itemvalue) { _itemvalue = itemvalue; }
        public void SetIndex(int index) { _index = index; }
        public void SetDescription(string description) { _description = description; }
        public void SetUpdateTime(DateTime updatetime) { _updatetime = updatetime; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// 列名与枚举成员名相同。
        /// </summary>
        public static string GetColumnString(EConfig column)
        {
            return column.ToString();
        }

    }
}
