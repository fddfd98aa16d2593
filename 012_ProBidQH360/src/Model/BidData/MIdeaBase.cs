using System;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// Row of the Idea table: each property marks its Is flag when set, so updates write only the columns that were set.
    /// </summary>
    public class MIdeaBase : INotifyPropertyChanged
    {
        protected Int64 _ideaid;
        protected Int64 _planid;
        protected Int64 _groupid;
        protected String _title;
        protected String _description1;
        protected String _description2;
        protected String _mobilevisiturl;
        protected String _visiturl;
        protected String _mobileshowurl;
        protected String _showurl;
        protected Pro.BidQH360.Enum.QH360Enum.PauseStatus _pause;
        protected Pro.BidQH360.Enum.QH360Enum.OnlineStatus _onlinestatus;
        protected DateTime _createtime;
        protected DateTime _updatetime;
        protected bool _isideaid;
        protected bool _isplanid;
        protected bool _isgroupid;
        protected bool _istitle;
        protected bool _isdescription1;
        protected bool _isdescription2;
        protected bool _ismobilevisiturl;
        protected bool _isvisiturl;
        protected bool _ismobileshowurl;
        protected bool _isshowurl;
        protected bool _ispause;
        protected bool _isonlinestatus;
        protected bool _iscreatetime;
        protected bool _isupdatetime;

        public virtual Int64 IdeaID
        {
            get { return _ideaid; }
            set { _isideaid = true; if (value != _ideaid) { _ideaid = value; NotifyPropertyChanged("IdeaID"); } }
        }

        public virtual Int64 PlanID
        {
            get { return _planid; }
            set { _isplanid = true; if (value != _planid) { _planid = value; NotifyPropertyChanged("PlanID"); } }
        }

        public virtual Int64 GroupID
        {
            get { return _groupid; }
            set { _isgroupid = true; if (value != _groupid) { _groupid = value; NotifyPropertyChanged("GroupID"); } }
        }

        public virtual String Title
        {
            get { return _title; }
            set { _istitle = true; if (value != _title) { _title = value; NotifyPropertyChanged("Title"); } }
        }

        public virtual String Description1
        {
            get { return _description1; }
            set { _isdescription1 = true; if (value != _description1) { _description1 = value; NotifyPropertyChanged("Description1"); } }
        }

        public virtual String Description2
        {
            get { return _description2; }
            set { _isdescription2 = true; if (value != _description2) { _description2 = value; NotifyPropertyChanged("Description2"); } }
        }

        public virtual String MobileVisitUrl
        {
            get { return _mobilevisiturl; }
            set { _ismobilevisiturl = true; if (value != _mobilevisiturl) { _mobilevisiturl = value; NotifyPropertyChanged("MobileVisitUrl"); } }
        }

        public virtual String VisitUrl
        {
            get { return _visiturl; }
            set { _isvisiturl = true; if (value != _visiturl) { _visiturl = value; NotifyPropertyChanged("VisitUrl"); } }
        }

        public virtual String MobileShowUrl
        {
            get { return _mobileshowurl; }
            set { _ismobileshowurl = true; if (value != _mobileshowurl) { _mobileshowurl = value; NotifyPropertyChanged("MobileShowUrl"); } }
        }

        public virtual String ShowUrl
        {
            get { return _showurl; }
            set { _isshowurl = true; if (value != _showurl) { _showurl = value; NotifyPropertyChanged("ShowUrl"); } }
        }

        public virtual Pro.BidQH360.Enum.QH360Enum.PauseStatus Pause
        {
            get { return _pause; }
            set { _ispause = true; if (value != _pause) { _pause = value; NotifyPropertyChanged("Pause"); } }
        }

        public virtual Pro.BidQH360.Enum.QH360Enum.OnlineStatus OnlineStatus
        {
            get { return _onlinestatus; }
            set { _isonlinestatus = true; if (value != _onlinestatus) { _onlinestatus = value; NotifyPropertyChanged("OnlineStatus"); } }
        }

        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (value != _createtime) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }

        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (value != _updatetime) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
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

        public void SetIdeaID(Int64 ideaID_) { _ideaid = ideaID_; }
        public void SetPlanID(Int64 planID_) { _planid = planID_; }
        public void SetGroupID(Int64 groupID_) { _groupid = groupID_; }
        public void SetTitle(String title_) { _title = title_; }
        public void SetDescription1(String description1_) { _description1 = description1_; }
        public void SetDescription2(String description2_) { _description2 = description2_; }
        public void SetMobileVisitUrl(String mobileVisitUrl_) { _mobilevisiturl = mobileVisitUrl_; }
        public void SetVisitUrl(String visitUrl_) { _visiturl = visitUrl_; }
        public void SetMobileShowUrl(String mobileShowUrl_) { _mobileshowurl = mobileShowUrl_; }
        public void SetShowUrl(String showUrl_) { _showurl = showUrl_; }
        public void SetPause(Pro.BidQH360.Enum.QH360Enum.PauseStatus pause_) { _pause = pause_; }
        public void SetOnlineStatus(Pro.BidQH360.Enum.QH360Enum.OnlineStatus onlineStatus_) { _onlinestatus = onlineStatus_; }
        public void SetCreateTime(DateTime createTime_) { _createtime = createTime_; }
        public void SetUpdateTime(DateTime updateTime_) { _updatetime = updateTime_; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public override string ToString()
        {
            return Convert.ToString(this.IdeaID);
        }

        public static String GetColumnString(ColumnName.EIdea column)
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
                default: throw new Exception("Unknown column!");
            }
        }
    }
}
