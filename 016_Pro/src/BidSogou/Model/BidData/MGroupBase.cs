/*
 * Holds one group record as thirteen fields, each paired with a flag that records whether that
 * field has been assigned. The public property setters set the flag, store the value only when it
 * differs, and then raise PropertyChanged with the property's name. The SetX methods write the
 * backing field directly, leaving the flag and listeners untouched. Identity is defined by GroupID
 * alone, because ToString, GetHashCode and Equals all go through its string form. GetColumnString
 * maps a column enum to the same names the setters report, and Copy rebuilds a fresh instance
 * through the setters.
 */
using System;
using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// The properties are virtual and the fields protected, so a derived class can change how
    /// values are stored or reported; Copy and the identity methods read through the properties and
    /// will use such overrides.
    /// </summary>
    public class MGroupBase : INotifyPropertyChanged
    {
        #region 数据项定义
        /// <summary>
        /// 始终有效
        /// </summary>
        protected long _groupid;
        protected long _planid;
        protected string _groupname;
        protected double _price;
        protected int _pause;
        protected int _onlinestatus;
        protected long _ideacount;
        protected long _keywordcount;
        protected int _priceratiotype;
        protected double _priceratio;
        protected string _pinyin;
        protected DateTime _updatetime;
        protected DateTime _createtime;

        /// <summary>
        /// 是否有数据
        /// </summary>
        protected bool _isgroupid;   
        /// <summary>
        /// The property setter for a field sets its flag to true on every assignment, even when the
        /// value is unchanged. Only the IsX properties can clear a flag, and the SetX methods never
        /// touch it.
        /// </summary>
        protected bool _isplanid;   
        protected bool _isgroupname;   
        protected bool _isprice;   
        protected bool _ispause;   
        protected bool _isonlinestatus;   
        protected bool _isideacount;   
        protected bool _iskeywordcount;   
        protected bool _ispriceratiotype;   
        protected bool _ispriceratio;   
        protected bool _ispinyin;   
        protected bool _isupdatetime;   
        protected bool _iscreatetime;   
        
        /////////////////////////////////////////////////////////////////
        //定义属性
        public virtual long GroupID
        {
            get { return _groupid; }
            set
            {
                // The flag is raised before the comparison, so assigning a value equal to the
                // current one still marks the field as present. For example, setting GroupID to 0
                // on a new instance makes IsGroupID true, but no event fires because the field
                // already holds 0.
                _isgroupid = true;
                // No notification is sent when the value is unchanged, so listeners see only real
                // changes.
                if (value != _groupid)
                {
                    _groupid = value;
                    this.NotifyPropertyChanged("GroupID");
                }
            }
        }

        public virtual long PlanID
        {
            get { return _planid; }
            set
            {
                _isplanid = true;
                if (value != _planid)
                {
                    _planid = value;
                    this.NotifyPropertyChanged("PlanID");
                }
            }
        }

        public virtual string GroupName
        {
            get { return _groupname; }
            set
            {
                _isgroupname = true;
                // The string == operator compares contents, not references. Assigning an equal
                // string raises no event, and neither does assigning null when the field is
                // already null.
                if ( value != _groupname)
                {
                    _groupname = value;
                    this.NotifyPropertyChanged("GroupName");
                }
            }
        }

        public virtual double Price
        {
            get { return _price; }
            set
            {
                _isprice = true;
                // For doubles, NaN != NaN evaluates to true. Assigning NaN therefore stores it and
                // raises PropertyChanged every time, even when the field already holds NaN.
                if (value != _price)
                {
                    _price = value;
                    this.NotifyPropertyChanged("Price");
                }
            }
        }

        public virtual int Pause
        {
            get { return _pause; }
            set
            {
                _ispause = true;
                if (value != _pause)
                {
                    _pause = value;
                    this.NotifyPropertyChanged("Pause");
                }
            }
        }

        public virtual int OnlineStatus
        {
            get { return _onlinestatus; }
            set
            {
                _isonlinestatus = true;
                if (value != _onlinestatus)
                {
                    _onlinestatus = value;
                    this.NotifyPropertyChanged("OnlineStatus");
                }
            }
        }

        public virtual long IdeaCount
        {
            get { return _ideacount; }
            set
            {
                _isideacount = true;
                if (value != _ideacount)
                {
                    _ideacount = value;
                    this.NotifyPropertyChanged("IdeaCount");
                }
            }
        }

        public virtual long KeywordCount
        {
            get { return _keywordcount; }
            set
            {
                _iskeywordcount = true;
                if (value != _keywordcount)
                {
                    _keywordcount = value;
                    this.NotifyPropertyChanged("KeywordCount");
                }
            }
        }

        public virtual int PriceRatioType
        {
            get { return _priceratiotype; }
            set
            {
                _ispriceratiotype = true;
                if (value != _priceratiotype)
                {
                    _priceratiotype = value;
                    this.NotifyPropertyChanged("PriceRatioType");
                }
            }
        }

        public virtual double PriceRatio
        {
            get { return _priceratio; }
            set
            {
                _ispriceratio = true;
                if (value != _priceratio)
                {
                    _priceratio = value;
                    this.NotifyPropertyChanged("PriceRatio");
                }
            }
        }

        public virtual string Pinyin
        {
            get { return _pinyin; }
            set
            {
                _ispinyin = true;
                if (value != _pinyin)
                {
                    _pinyin = value;
                    this.NotifyPropertyChanged("Pinyin");
                }
            }
        }

        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set
            {
                _isupdatetime = true;
                // DateTime equality compares ticks only. Two values with the same ticks but a
                // different Kind count as equal, so the new Kind is not stored and no event fires.
                if (value != _updatetime)
                {
                    _updatetime = value;
                    this.NotifyPropertyChanged("UpdateTime");
                }
            }
        }

        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set
            {
                _iscreatetime = true;
                if (value != _createtime)
                {
                    _createtime = value;
                    this.NotifyPropertyChanged("CreateTime");
                }
            }
        }

        /////////////////////////////////////////////////////////////////
        //定义变量修改器
        public bool IsGroupID
        {
            // Writing false here marks the field as absent again. It leaves the stored value as it
            // is and raises no event; writing true likewise changes only the flag.
            get { return _isgroupid; }
            set { _isgroupid = value; }
        }

        public bool IsPlanID
        {
            get { return _isplanid; }
            set { _isplanid = value; }
        }

        public bool IsGroupName
        {
            get { return _isgroupname; }
            set { _isgroupname = value; }
        }

        public bool IsPrice
        {
            get { return _isprice; }
            set { _isprice = value; }
        }

        public bool IsPause
        {
            get { return _ispause; }
            set { _ispause = value; }
        }

        public bool IsOnlineStatus
        {
            get { return _isonlinestatus; }
            set { _isonlinestatus = value; }
        }

        public bool IsIdeaCount
        {
            get { return _isideacount; }
            set { _isideacount = value; }
        }

        public bool IsKeywordCount
        {
            get { return _iskeywordcount; }
            set { _iskeywordcount = value; }
        }

        public bool IsPriceRatioType
        {
            get { return _ispriceratiotype; }
            set { _ispriceratiotype = value; }
        }

        public bool IsPriceRatio
        {
            get { return _ispriceratio; }
            set { _ispriceratio = value; }
        }

        public bool IsPinyin
        {
            get { return _ispinyin; }
            set { _ispinyin = value; }
        }

        public bool IsUpdateTime
        {
            get { return _isupdatetime; }
            set { _isupdatetime = value; }
        }

        public bool IsCreateTime
        {
            get { return _iscreatetime; }
            set { _iscreatetime = value; }
        }

        /////////////////////////////////////////////////////////////////
        //定义设置数据的方法
        public void SetGroupID(long groupid)
        {
            // Assigns the backing field with no flag update and no PropertyChanged. After calling
            // this, IsGroupID keeps its previous value, and bound listeners are not told about the
            // change.
            _groupid = groupid;
        }

        public void SetPlanID(long planid)
        {
            _planid = planid;
        }

        public void SetGroupName(string groupname)
        {
            _groupname = groupname;
        }

        public void SetPrice(double price)
        {
            _price = price;
        }

        public void SetPause(int pause)
        {
            _pause = pause;
        }

        public void SetOnlineStatus(int onlinestatus)
        {
            _onlinestatus = onlinestatus;
        }

        public void SetIdeaCount(long ideacount)
        {
            _ideacount = ideacount;
        }

        public void SetKeywordCount(long keywordcount)
        {
            _keywordcount = keywordcount;
        }

        public void SetPriceRatioType(int priceratiotype)
        {
            _priceratiotype = priceratiotype;
        }

        public void SetPriceRatio(double priceratio)
        {
            _priceratio = priceratio;
        }

        public void SetPinyin(string pinyin)
        {
            _pinyin = pinyin;
        }

        public void SetUpdateTime(DateTime updatetime)
        {
            _updatetime = updatetime;
        }

        public void SetCreateTime(DateTime createtime)
        {
            _createtime = createtime;
        }

        #endregion

        /////////////////////////////////////////////////////////////////
        //创建数据通知机制
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            // When no handler is attached, the notification is skipped. Otherwise every handler
            // receives this instance and the property name exactly as the setter passed it.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /////////////////////////////////////////////////////////////////
        //定义比较方法
        public override string ToString()
        {
            // The decimal text of GroupID, for example "1024", is what both the hash and equality
            // are built on.
            return GroupID.ToString();
        }

        public override int GetHashCode()
        {
            // Hashing the same string that Equals compares keeps the two consistent. Instances
            // with equal GroupID values fall into the same hash bucket whatever their other fields
            // hold.
            return this.ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Both objects must have the same runtime type.
            if((obj == null) || (GetType() != obj.GetType()))
                return false;

            // Equality compares the GroupID strings, so two groups with the same
            // GroupID are equal whatever their other fields hold.
            return (ToString() == obj.ToString());
        }

        /////////////////////////////////////////////////////////////////
        //根据列名获取列的字符串
        public static string GetColumnString(ColumnName.EGroup column)
        {
            // Each returned string equals the property name that the matching setter passes to
            // NotifyPropertyChanged. A column can therefore be matched against
            // PropertyChangedEventArgs.PropertyName.
            switch (column)
            {
                case ColumnName.EGroup.GroupID:
                    return "GroupID";
                case ColumnName.EGroup.PlanID:
                    return "PlanID";
                case ColumnName.EGroup.GroupName:
                    return "GroupName";
                case ColumnName.EGroup.Price:
                    return "Price";
                case ColumnName.EGroup.Pause:
                    return "Pause";
                case ColumnName.EGroup.OnlineStatus:
                    return "OnlineStatus";
                case ColumnName.EGroup.IdeaCount:
                    return "IdeaCount";
                case ColumnName.EGroup.KeywordCount:
                    return "KeywordCount";
                case ColumnName.EGroup.PriceRatioType:
                    return "PriceRatioType";
                case ColumnName.EGroup.PriceRatio:
                    return "PriceRatio";
                case ColumnName.EGroup.Pinyin:
                    return "Pinyin";
                case ColumnName.EGroup.UpdateTime:
                    return "UpdateTime";
                case ColumnName.EGroup.CreateTime:
                    return "CreateTime";
                default:
                    // Any value not listed above, such as an integer cast to the enum that names
                    // none of these thirteen members, ends in a plain Exception instead of a
                    // returned string.
                    throw new Exception("StrategyBase.SetColumn: column设置错误");
            }
        }

        /////////////////////////////////////////////////////////////////
        //拷贝
        public MGroupBase Copy()
        {
            // The copy is always a plain MGroupBase, even when this instance is a derived type. It
            // starts with no PropertyChanged handlers, so the assignments below notify no one.
            MGroupBase CopyObject = new MGroupBase();

            // Copying through the setters sets every flag on the copy to true, whatever the
            // source's flags were. For example, a source with only IsGroupID true yields a copy
            // with all thirteen flags true.
            CopyObject.GroupID = this.GroupID;
            CopyObject.PlanID = this.PlanID;
            CopyObject.GroupName = this.GroupName;
            CopyObject.Price = this.Price;
            CopyObject.Pause = this.Pause;
            CopyObject.OnlineStatus = this.OnlineStatus;
            CopyObject.IdeaCount = this.IdeaCount;
            CopyObject.KeywordCount = this.KeywordCount;
            CopyObject.PriceRatioType = this.PriceRatioType;
            CopyObject.PriceRatio = this.PriceRatio;
            // Strings are immutable, so sharing the reference is enough for the copy. The
            // remaining fields are value types and are copied by value.
            CopyObject.Pinyin = this.Pinyin;
            CopyObject.UpdateTime = this.UpdateTime;
            CopyObject.CreateTime = this.CreateTime;

            // The copy compares equal to its source under Equals as long as this instance is
            // exactly MGroupBase. If this is a derived type, the runtime types differ and the two
            // are not equal.
            return CopyObject;
        }
    }
}
