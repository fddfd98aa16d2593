/*
 * Holds one idea record's fields as change-notifying properties: its ids, title, two description
 * lines, desktop and mobile visit and show URLs, pause and online status, and timestamps. Each
 * public setter first marks a matching Is* flag and then, only if the value differs, stores it and
 * raises PropertyChanged. The Set* methods write the backing field alone, with neither flag nor
 * event. Because the Is* flags decide which fields are inserted, the way a value is assigned
 * decides whether it is saved. Equality and hashing rest on IdeaID alone, and Copy yields a new
 * base-type object with every field flagged.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// MIdeaBase类。
    /// </summary>
	public class MIdeaBase : INotifyPropertyChanged
	{
        #region 变量/属性/事件
        /// <summary>
        /// Backing fields are protected, so a derived type that writes them directly bypasses both
        /// the Is* flag and the PropertyChanged event.
        /// </summary>
        protected long _ideaid;
        public virtual long IdeaID 
        { 
            get { return _ideaid; }
            set
            {
                // The flag is set before the equality check, so assigning the current value still
                // marks the field as assigned even though no event fires; for example, IdeaID = 0
                // on a fresh object sets IsIdeaID to true.
                _isideaid = true;
                if (value == _ideaid) return;
                _ideaid = value;
                // The event carries the property name as a string literal, so renaming the
                // property without editing this string leaves listeners matching on the old name.
                NotifyPropertyChanged("IdeaID");
            }
        }

        protected long _planid;
        public virtual long PlanID 
        { 
            get { return _planid; }
            set
            {
                _isplanid = true;
                if (value == _planid) return;
                _planid = value;
                NotifyPropertyChanged("PlanID");
            }
        }

        protected long _groupid;
        public virtual long GroupID 
        { 
            get { return _groupid; }
            set
            {
                _isgroupid = true;
                if (value == _groupid) return;
                _groupid = value;
                NotifyPropertyChanged("GroupID");
            }
        }

        protected string _title;
        public virtual string Title 
        { 
            get { return _title; }
            set
            {
                _istitle = true;
                // String == compares contents, so assigning an equal string from another instance
                // raises no event, and assigning null over null counts as no change; in both cases
                // the flag is still set.
                if (value == _title) return;
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }

        protected string _description1;
        public virtual string Description1 
        { 
            get { return _description1; }
            set
            {
                _isdescription1 = true;
                if (value == _description1) return;
                _description1 = value;
                NotifyPropertyChanged("Description1");
            }
        }

        protected string _description2;
        public virtual string Description2 
        { 
            get { return _description2; }
            set
            {
                _isdescription2 = true;
                if (value == _description2) return;
                _description2 = value;
                NotifyPropertyChanged("Description2");
            }
        }

        protected string _mobilevisiturl;
        public virtual string MobileVisitUrl 
        { 
            get { return _mobilevisiturl; }
            set
            {
                _ismobilevisiturl = true;
                if (value == _mobilevisiturl) return;
                _mobilevisiturl = value;
                NotifyPropertyChanged("MobileVisitUrl");
            }
        }

        protected string _visiturl;
        public virtual string VisitUrl 
        { 
            get { return _visiturl; }
            set
            {
                _isvisiturl = true;
                if (value == _visiturl) return;
                _visiturl = value;
                NotifyPropertyChanged("VisitUrl");
            }
        }

        protected string _mobileshowurl;
        public virtual string MobileShowUrl 
        { 
            get { return _mobileshowurl; }
            set
            {
                _ismobileshowurl = true;
                if (value == _mobileshowurl) return;
                _mobileshowurl = value;
                NotifyPropertyChanged("MobileShowUrl");
            }
        }

        protected string _showurl;
        public virtual string ShowUrl 
        { 
            get { return _showurl; }
            set
            {
                _isshowurl = true;
                if (value == _showurl) return;
                _showurl = value;
                NotifyPropertyChanged("ShowUrl");
            }
        }

        protected int _pause;
        public virtual int Pause 
        { 
            get { return _pause; }
            set
            {
                _ispause = true;
                // Any int is accepted and compared as is; no range is checked.
                if (value == _pause) return;
                _pause = value;
                NotifyPropertyChanged("Pause");
            }
        }

        protected int _onlinestatus;
        public virtual int OnlineStatus 
        { 
            get { return _onlinestatus; }
            set
            {
                _isonlinestatus = true;
                if (value == _onlinestatus) return;
                _onlinestatus = value;
                NotifyPropertyChanged("OnlineStatus");
            }
        }

        protected DateTime _createtime;
        public virtual DateTime CreateTime 
        { 
            get { return _createtime; }
            set
            {
                _iscreatetime = true;
                // DateTime == compares ticks only, so a value that differs just in Kind counts as
                // unchanged and raises no event, although the flag is still set.
                if (value == _createtime) return;
                _createtime = value;
                NotifyPropertyChanged("CreateTime");
            }
        }

        protected DateTime _updatetime;
        public virtual DateTime UpdateTime 
        { 
            get { return _updatetime; }
            set
            {
                _isupdatetime = true;
                if (value == _updatetime) return;
                _updatetime = value;
                NotifyPropertyChanged("UpdateTime");
            }
        }

        
        #region 数据库字段是否赋值标记，只在将数据转存到数据库的表时赋值。为true时才插入数据库

        /// <summary>
        /// After construction, a flag turns true only through its property setter or through a
        /// write to the matching Is* property. Nothing in this class sets it back to false, so it
        /// stays true until a caller writes false through that Is* property.
        /// </summary>
        protected bool _isideaid;
        public bool IsIdeaID 
        { 
            get { return _isideaid; } 
            set { _isideaid = value; } 
        }

        protected bool _isplanid;
        public bool IsPlanID 
        { 
            get { return _isplanid; } 
            set { _isplanid = value; } 
        }

        protected bool _isgroupid;
        public bool IsGroupID 
        { 
            get { return _isgroupid; } 
            set { _isgroupid = value; } 
        }

        protected bool _istitle;
        public bool IsTitle 
        { 
            get { return _istitle; } 
            set { _istitle = value; } 
        }

        protected bool _isdescription1;
        public bool IsDescription1 
        { 
            get { return _isdescription1; } 
            set { _isdescription1 = value; } 
        }

        protected bool _isdescription2;
        public bool IsDescription2 
        { 
            get { return _isdescription2; } 
            set { _isdescription2 = value; } 
        }

        protected bool _ismobilevisiturl;
        public bool IsMobileVisitUrl 
        { 
            get { return _ismobilevisiturl; } 
            set { _ismobilevisiturl = value; } 
        }

        protected bool _isvisiturl;
        public bool IsVisitUrl 
        { 
            get { return _isvisiturl; } 
            set { _isvisiturl = value; } 
        }

        protected bool _ismobileshowurl;
        public bool IsMobileShowUrl 
        { 
            get { return _ismobileshowurl; } 
            set { _ismobileshowurl = value; } 
        }

        protected bool _isshowurl;
        public bool IsShowUrl 
        { 
            get { return _isshowurl; } 
            set { _isshowurl = value; } 
        }

        protected bool _ispause;
        public bool IsPause 
        { 
            get { return _ispause; } 
            set { _ispause = value; } 
        }

        protected bool _isonlinestatus;
        public bool IsOnlineStatus 
        { 
            get { return _isonlinestatus; } 
            set { _isonlinestatus = value; } 
        }

        protected bool _iscreatetime;
        public bool IsCreateTime 
        { 
            get { return _iscreatetime; } 
            set { _iscreatetime = value; } 
        }

        protected bool _isupdatetime;
        public bool IsUpdateTime 
        { 
            get { return _isupdatetime; } 
            set { _isupdatetime = value; } 
        }

        #endregion
 
        /// <summary>
        /// Writes only the backing field: IsIdeaID keeps its current value and no PropertyChanged
        /// is raised. Values loaded this way are therefore not marked for insertion, and listeners
        /// are not told of them; the same holds for every Set* method below.
        /// </summary>
        public void SetIdeaID(long ideaid)
        {
            _ideaid = ideaid;
        }

        public void SetPlanID(long planid)
        {
            _planid = planid;
        }

        public void SetGroupID(long groupid)
        {
            _groupid = groupid;
        }

        public void SetTitle(string title)
        {
            _title = title;
        }

        public void SetDescription1(string description1)
        {
            _description1 = description1;
        }

        public void SetDescription2(string description2)
        {
            _description2 = description2;
        }

        public void SetMobileVisitUrl(string mobilevisiturl)
        {
            _mobilevisiturl = mobilevisiturl;
        }

        public void SetVisitUrl(string visiturl)
        {
            _visiturl = visiturl;
        }

        public void SetMobileShowUrl(string mobileshowurl)
        {
            _mobileshowurl = mobileshowurl;
        }

        public void SetShowUrl(string showurl)
        {
            _showurl = showurl;
        }

        public void SetPause(int pause)
        {
            _pause = pause;
        }

        public void SetOnlineStatus(int onlinestatus)
        {
            _onlinestatus = onlinestatus;
        }

        public void SetCreateTime(DateTime createtime)
        {
            _createtime = createtime;
        }

        public void SetUpdateTime(DateTime updatetime)
        {
            _updatetime = updatetime;
        }

        #endregion


        #region INotifyPropertyChanged成员
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Checks the delegate for subscribers and invokes it synchronously, so handlers run on the
        /// thread that called the setter, before the setter returns.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        #region 方法

        public override string ToString()
        {
            // Returns the IdeaID as text, for example "42" for IdeaID 42; GetHashCode and Equals
            // are built on this string.
            return IdeaID.ToString();
        }

        public override int GetHashCode()
        {
            // The hash comes from the string form of IdeaID, so objects with the same IdeaID hash
            // alike whatever their other fields hold. Changing IdeaID while the object is a
            // dictionary key or set member leaves it stored under its old hash.
            return this.ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Only an argument whose runtime type is exactly MIdeaBase can be equal; an instance
            // of a derived type is rejected here, as is null.
            if (obj == null || typeof(MIdeaBase) != obj.GetType())
                return false;
            // Equality is decided by comparing hash values, so two objects with IdeaID 42 are
            // equal even if their titles or URLs differ.
            return this.GetHashCode() == obj.GetHashCode();
        }

        /// <summary>
        /// Maps a column enum value to the matching property and column name text; any enum value
        /// without a case falls through to the throw at the end.
        /// </summary>
        public static string GetColumnString(ColumnName.EIdea column)
        {
            switch (column)
            {
                case ColumnName.EIdea.IdeaID:
                    return "IdeaID";
                case ColumnName.EIdea.PlanID:
                    return "PlanID";
                case ColumnName.EIdea.GroupID:
                    return "GroupID";
                case ColumnName.EIdea.Title:
                    return "Title";
                case ColumnName.EIdea.Description1:
                    return "Description1";
                case ColumnName.EIdea.Description2:
                    return "Description2";
                case ColumnName.EIdea.MobileVisitUrl:
                    return "MobileVisitUrl";
                case ColumnName.EIdea.VisitUrl:
                    return "VisitUrl";
                case ColumnName.EIdea.MobileShowUrl:
                    return "MobileShowUrl";
                case ColumnName.EIdea.ShowUrl:
                    return "ShowUrl";
                case ColumnName.EIdea.Pause:
                    return "Pause";
                case ColumnName.EIdea.OnlineStatus:
                    return "OnlineStatus";
                case ColumnName.EIdea.CreateTime:
                    return "CreateTime";
                case ColumnName.EIdea.UpdateTime:
                    return "UpdateTime";
            }
            // Reached for any value with no case above, including a number cast to the enum that
            // matches no named member.
            throw new Exception("没有共用属性。");
        }

        public MIdeaBase Copy()
        {
            // Always builds a plain MIdeaBase, even when called on a derived instance, and the new
            // object starts with no PropertyChanged subscribers.
            MIdeaBase obj = new MIdeaBase();
            // Copying through the setters marks every Is* flag true on the copy, even for fields
            // that hold defaults or were unflagged on the source, so all fourteen fields count as
            // assigned. Strings are copied as shared references, which cannot cause side effects
            // because strings are immutable.
            obj.IdeaID = this.IdeaID;
            obj.PlanID = this.PlanID;
            obj.GroupID = this.GroupID;
            obj.Title = this.Title;
            obj.Description1 = this.Description1;
            obj.Description2 = this.Description2;
            obj.MobileVisitUrl = this.MobileVisitUrl;
            obj.VisitUrl = this.VisitUrl;
            obj.MobileShowUrl = this.MobileShowUrl;
            obj.ShowUrl = this.ShowUrl;
            obj.Pause = this.Pause;
            obj.OnlineStatus = this.OnlineStatus;
            obj.CreateTime = this.CreateTime;
            obj.UpdateTime = this.UpdateTime;
            return obj;
        }
        #endregion

        /// <summary>
        /// All fourteen flags start false, matching their default values, so a fresh object has no
        /// field marked for insertion until a property setter or Is* property runs.
        /// </summary>
        public MIdeaBase()
		{
            _isideaid = false;
            _isplanid = false;
            _isgroupid = false;
            _istitle = false;
            _isdescription1 = false;
            _isdescription2 = false;
            _ismobilevisiturl = false;
            _isvisiturl = false;
            _ismobileshowurl = false;
            _isshowurl = false;
            _ispause = false;
            _isonlinestatus = false;
            _iscreatetime = false;
            _isupdatetime = false;
        }
	}
}
