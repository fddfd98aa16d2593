using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 推广创意. Each property carries an "Is" flag that records whether it was assigned, so an update writes
    /// only the assigned columns; the Set methods fill a field from the database without raising the flag.
    /// </summary>
    public class MIdeaBase : INotifyPropertyChanged
    {
        public const string TableName = "Idea";

        protected long _ideaid;
        protected bool _isideaid;
        protected long _planid;
        protected bool _isplanid;
        protected long _groupid;
        protected bool _isgroupid;
        protected string _title;
        protected bool _istitle;
        protected string _description1;
        protected bool _isdescription1;
        protected string _description2;
        protected bool _isdescription2;
        protected string _mobilevisiturl;
        protected bool _ismobilevisiturl;
        protected string _visiturl;
        protected bool _isvisiturl;
        protected string _mobileshowurl;
        protected bool _ismobileshowurl;
        protected string _showurl;
        protected bool _isshowurl;
        protected int _pause;
        protected bool _ispause;
        protected int _onlinestatus;
        protected bool _isonlinestatus;
        protected DateTime _createtime;
        protected bool _iscreatetime;
        protected DateTime _updatetime;
        protected bool _isupdatetime;

        public virtual long IdeaID
        {
            get { return _ideaid; }
            set { _isideaid = true; if (!Equals(value, _ideaid)) { _ideaid = value; NotifyPropertyChanged("IdeaID"); } }
        }
        public virtual long PlanID
        {
            get { return _planid; }
            set { _isplanid = true; if (!Equals(value, _planid)) { _planid = value; NotifyPropertyChanged("PlanID"); } }
        }
        public virtual long GroupID
        {
            get { return _groupid; }
            set { _isgroupid = true; if (!Equals(value, _groupid)) { _groupid = value; NotifyPropertyChanged("GroupID"); } }
        }
        public virtual string Title
        {
            get { return _title; }
            set { _istitle = true; if (!Equals(value, _title)) { _title = value; NotifyPropertyChanged("Title"); } }
        }
        public virtual string Description1
        {
            get { return _description1; }
            set { _isdescription1 = true; if (!Equals(value, _description1)) { _description1 = value; NotifyPropertyChanged("Description1"); } }
        }
        public virtual string Description2
        {
            get { return _description2; }
            set { _isdescription2 = true; if (!Equals(value, _description2)) { _description2 = value; NotifyPropertyChanged("Description2"); } }
        }
        public virtual string MobileVisitUrl
        {
            get { return _mobilevisiturl; }
            set { _ismobilevisiturl = true; if (!Equals(value, _mobilevisiturl)) { _mobilevisiturl = value; NotifyPropertyChanged("MobileVisitUrl"); } }
        }
        public virtual string VisitUrl
        {
            get { return _visiturl; }
            set { _isvisiturl = true; if (!Equals(value, _visiturl)) { _visiturl = value; NotifyPropertyChanged("VisitUrl"); } }
        }
        public virtual string MobileShowUrl
        {
            get { return _mobileshowurl; }
            set { _ismobileshowurl = true; if (!Equals(value, _mobileshowurl)) { _mobileshowurl = value; NotifyPropertyChanged("MobileShowUrl"); } }
        }
        public virtual string ShowUrl
        {
            get { return _showurl; }
            set { _isshowurl = true; if (!Equals(value, _showurl)) { _showurl = value; NotifyPropertyChanged("ShowUrl"); } }
        }
        public virtual int Pause
        {
            get { return _pause; }
            set { _ispause = true; if (!Equals(value, _pause)) { _pause = value; NotifyPropertyChanged("Pause"); } }
        }
        public virtual int OnlineStatus
        {
            get { return _onlinestatus; }
            set { _isonlinestatus = true; if (!Equals(value, _onlinestatus)) { _onlinestatus = value; NotifyPropertyChanged("OnlineStatus"); } }
        }
        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (!Equals(value, _createtime)) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }
        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (!Equals(value, _updatetime)) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
        }

        public bool IsIdeaID { get { return _isideaid; } set { _isideaid = value; } }
        public bool IsPlanID { get { return _isplanid; } set { _isplanid = value; } }
        public bool IsGroupID { get { return _isgroupid; } set { _isgroupid = value; } }
        public bool IsTitle { get { return _istitle; } set { _istitle = value; } }
        public bool IsDescription1 { get { return _isdescription1; } set { _isdescription1 = value; } }
        public bool IsDescription2 { get { return _isdescription2; } set { _isdescription2 = value; } }
        public bool IsMobileVisitUrl { get { return _ismobilevisiturl; } set { _ismobilevisiturl = value; } }
        public bool IsVisitUrl { get { return _isvisiturl; } set { _isvisiturl = value; } }
        public bool IsMobileShowUrl { get { return _ismobileshowurl; } set { _ismobileshowurl = value; } }
        public bool IsShowUrl { get { return _isshowurl; } set { _isshowurl = value; } }
        public bool IsPause { get { return _ispause; } set { _ispause = value; } }
        public bool IsOnlineStatus { get { return _isonlinestatus; } set { _isonlinestatus = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public void SetIdeaID(long ideaid) { _ideaid = ideaid; }
        public void SetPlanID(long planid) { _planid = planid; }
        public void SetGroupID(long groupid) { _groupid = groupid; }
        public void SetTitle(string title) { _title = title; }
        public void SetDescription1(string description1) { _description1 = description1; }
        public void SetDescription2(string description2) { _description2 = description2; }
        public void SetMobileVisitUrl(string mobilevisiturl) { _mobilevisiturl = mobilevisiturl; }
        public void SetVisitUrl(string visiturl) { _visiturl = visiturl; }
        public void SetMobileShowUrl(string mobileshowurl) { _mobileshowurl = mobileshowurl; }
        public void SetShowUrl(string showurl) { _showurl = showurl; }
        public void SetPause(int pause) { _pause = pause; }
        public void SetOnlineStatus(int onlinestatus) { _onlinestatus = onlinestatus; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }
        public void SetUpdateTime(DateTime updatetime) { _updatetime = updatetime; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.EIdea column)
        {
            switch (column)
            {
                case ColumnName.EIdea.IdeaID: return "IdeaID";
                case ColumnName.EIdea.PlanID: return "PlanID";
                case ColumnName.EIdea.GroupID: return "GroupID";
                case ColumnName.EIdea.Title: return "Title";
                case ColumnName.EIdea.Description1: return "Description1";
                case ColumnName.EIdea.Description2: return "Description2";
                case ColumnName.EIdea.MobileVisitUrl: return "MobileVisitUrl";
                case ColumnName.EIdea.VisitUrl: return "VisitUrl";
                case ColumnName.EIdea.MobileShowUrl: return "MobileShowUrl";
                case ColumnName.EIdea.ShowUrl: return "ShowUrl";
                case ColumnName.EIdea.Pause: return "Pause";
                case ColumnName.EIdea.OnlineStatus: return "OnlineStatus";
                case ColumnName.EIdea.CreateTime: return "CreateTime";
                case ColumnName.EIdea.UpdateTime: return "UpdateTime";
                default: throw new Exception("unknow field");
            }
        }
    }
}
