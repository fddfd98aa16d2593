using System;
using System.ComponentModel;
using EConfigDetails = Pro.BidShenma.Model.Config.ColumnName.EConfigDetails;

namespace Pro.BidShenma.Model.Config
{
    /// <summary>
    /// 表 ConfigDetails（配置项明细）的数据实体基类：一项配置下的多行，键为 Itemuuid，按 Configuuid 归属。
    /// Is 标记记录属性是否经过 setter 赋值（DAL 只更新已赋值的列）；Set 方法只写字段。
    /// </summary>
    public class MConfigDetailsBase : INotifyPropertyChanged
    {
        protected string _itemuuid;
        protected string _configuuid;
        protected int _itemtype;
        protected string _itemvalue;
        protected string _description;
        protected DateTime _updatetime;
        protected DateTime _createtime;
        protected bool _isitemuuid;
        protected bool _isconfiguuid;
        protected bool _isitemtype;
        protected bool _isitemvalue;
        protected bool _isdescription;
        protected bool _isupdatetime;
        protected bool _iscreatetime;

        public virtual string Itemuuid
        {
            get { return _itemuuid; }
            set
            {
                _isitemuuid = true;
                if (!Equals(value, _itemuuid))
                {
                    _itemuuid = value;
                    NotifyPropertyChanged("Itemuuid");
                }
            }
        }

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

        public bool IsItemuuid { get { return _isitemuuid; } set { _isitemuuid = value; } }
        public bool IsConfiguuid { get { return _isconfiguuid; } set { _isconfiguuid = value; } }
        public bool IsItemType { get { return _isitemtype; } set { _isitemtype = value; } }
        public bool IsItemValue { get { return _isitemvalue; } set { _isitemvalue = value; } }
        public bool IsDescription { get { return _isdescription; } set { _isdescription = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }

        public void SetItemuuid(string itemuuid) { _itemuuid = itemuuid; }
        public void SetConfiguuid(string configuuid) { _configuuid = configuuid; }
        public void SetItemType(int itemtype) { _itemtype = itemtype; }
        public void SetItemValue(string itemvalue) { _itemvalue = itemvalue; }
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
        public static string GetColumnString(EConfigDetails column)
        {
            return column.ToString();
        }

    }
}
