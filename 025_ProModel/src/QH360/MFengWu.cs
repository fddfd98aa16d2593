/*
 * Holds one 360 ad-unit keyword item with its text, its parent plan and group identifiers, its
 * status enums and its report metrics, and tracks which columns have changed. Each public property
 * setter compares the new value with its backing field. Only on a real change does it set the
 * matching Is… flag, store the value and raise PropertyChanged. The Set… methods write backing
 * fields directly, with no flag and no event. Create starts a fresh Add item, Edit applies chosen
 * columns and then refreshes Tag, RepeatTag and UpdateTime, and Copy pulls fields through the
 * setters; once Tag is Discard, all three return without touching anything.
 */
using System;
using Pro.Common;
using System.ComponentModel;
using static Pro.Model.Enum.QH360Enum;

namespace Pro.Model.QH360
{
    public class MFengWu : INotifyPropertyChanged
    {

        #region IsColumn

        /// <summary>
        /// One flag per column, all starting false. A public setter sets its flag to true only when
        /// the value actually changes, and nothing in this class clears a flag. A flag therefore
        /// means "written at least once through a setter", including writes made by Copy, Edit or
        /// RevertBackup, until outside code sets the Is… property back to false.
        /// </summary>
        private bool _isFengWuUuid, _IsPlanuuid, _isGroupuuid, _isPlanID, _isGroupID, _isFengWuID, _isContent, _isContentUpdate, _isPauseUpdate, _isType, _isLocalState, _isTag,
            _isRepeatTag, _isPause, _isOnlineStatus, _isRCost, _isRCpc, _isRClick, _isRImpression, _isRCtr, _isCreateTime, _isUpdateTime;

        /// <summary>
        /// The Is… properties are plain accessors: changing one raises no PropertyChanged event and
        /// does not affect the column value it describes.
        /// </summary>
        public bool IsFengWuUuid { get { return _isFengWuUuid; } set { _isFengWuUuid = value; } }
        public bool IsPlanuuid { get { return _IsPlanuuid; } set { _IsPlanuuid = value; } }
        public bool IsGroupuuid { get { return _isGroupuuid; } set { _isGroupuuid = value; } }
        public bool IsPlanID { get { return _isPlanID; } set { _isPlanID = value; } }
        public bool IsGroupID { get { return _isGroupID; } set { _isGroupID = value; } }
        public bool IsFengWuID { get { return _isFengWuID; } set { _isFengWuID = value; } }
        public bool IsContent { get { return _isContent; } set { _isContent = value; } }
        public bool IsContentUpdate { get { return _isContentUpdate; } set { _isContentUpdate = value; } }
        public bool IsPauseUpdate { get { return _isPauseUpdate; } set { _isPauseUpdate = value; } }
        public bool IsType { get { return _isType; } set { _isType = value; } }
        public bool IsLocalState { get { return _isLocalState; } set { _isLocalState = value; } }
        public bool IsTag { get { return _isTag; } set { _isTag = value; } }
        public bool IsRepeatTag { get { return _isRepeatTag; } set { _isRepeatTag = value; } }
        public bool IsPause { get { return _isPause; } set { _isPause = value; } }
        public bool IsOnlineStatus { get { return _isOnlineStatus; } set { _isOnlineStatus = value; } }
        public bool IsRCost { get { return _isRCost; } set { _isRCost = value; } }
        public bool IsRCpc { get { return _isRCpc; } set { _isRCpc = value; } }
        public bool IsRClick { get { return _isRClick; } set { _isRClick = value; } }
        public bool IsRImpression { get { return _isRImpression; } set { _isRImpression = value; } }
        public bool IsRCtr { get { return _isRCtr; } set { _isRCtr = value; } }
        public bool IsCreateTime { get { return _isCreateTime; } set { _isCreateTime = value; } }
        public bool IsUpdateTime { get { return _isUpdateTime; } set { _isUpdateTime = value; } }

        #endregion

        #region 基本数据

        /// <summary>
        /// Every field here is written both by the notifying properties below and by the silent
        /// Set… methods and Create, so a field's value does not by itself tell whether its Is… flag
        /// was raised.
        /// </summary>
        private string _fengWuUuid, _planuuid, _groupUuid, _content;

        private long _planID, _groupID, _fengWuID, _LocalState, _RepeatTag, _RClick, _RImpression, _RCtr;

        private ColumnState _ContentUpdate, _PauseUpdate;

        private FengWuType _Type;

        private OnlineType _Tag;

        private Status _Pause;

        private OnlineStatus _OnlineStatus;

        private double _RCost, _RCpc;

        private DateTime _CreateTime, _UpdateTime;

        #endregion

        #region 属性封装

        /// <summary>
        /// 单元本地ID
        /// </summary>
        public string FengWuUuid
        {
            get { return _fengWuUuid; }
            set
            {
                // String != compares contents, so assigning an equal string leaves the flag and
                // listeners untouched. Null and an empty string count as different, so going from
                // null to "" marks the column changed.
                if (value != _fengWuUuid)
                {
                    // The flag is set before the field is stored and before the event fires, so a
                    // PropertyChanged handler already sees both the new value and the raised flag.
                    IsFengWuUuid = true;
                    _fengWuUuid = value;
                    NotifyPropertyChanged("FengWuUuid");
                }
            }
        }

        /// <summary>
        /// 父级计划本地ID
        /// </summary>
        public string Planuuid
        {
            get { return _planuuid; }
            set
            {
                if (value != _planuuid)
                {
                    IsPlanuuid = true;
                    _planuuid = value;
                    NotifyPropertyChanged("Planuuid");
                }
            }
        }

        /// <summary>
        /// 父级组本地ID
        /// </summary>
        public string Groupuuid
        {
            get { return _groupUuid; }
            set
            {
                if (value != _groupUuid)
                {
                    IsGroupuuid = true;
                    _groupUuid = value;
                    NotifyPropertyChanged("Groupuuid");
                }
            }
        }

        /// <summary>
        /// 父级计划远程ID
        /// </summary>
        public long PlanID
        {
            get { return _planID; }
            set
            {
                if (value != _planID)
                {
                    IsPlanID = true;
                    _planID = value;
                    NotifyPropertyChanged("PlanID");
                }
            }
        }

        /// <summary>
        /// 父级组远程ID
        /// </summary>
        public long GroupID
        {
            get { return _groupID; }
            set
            {
                if (value != _groupID)
                {
                    IsGroupID = true;
                    _groupID = value;
                    NotifyPropertyChanged("GroupID");
                }
            }
        }

        /// <summary>
        /// 单元远程ID
        /// </summary>
        public long FengWuID
        {
            get { return _fengWuID; }
            set
            {
                if (value != _fengWuID)
                {
                    IsFengWuID = true;
                    _fengWuID = value;
                    NotifyPropertyChanged("FengWuID");
                }
            }
        }
        /// <summary>
        /// 关键字
        /// </summary>
        public string Content
        {
            get { return _content; }
            set
            {
                if (value != _content)
                {
                    IsContent = true;
                    _content = value;
                    NotifyPropertyChanged("Content");
                }
            }
        }
        /// <summary>
        /// 关键词的更新状态
        /// </summary>
        public ColumnState ContentUpdate
        {
            get { return _ContentUpdate; }
            set
            {
                // Enum comparison is by underlying value, so setting the current state again
                // raises no flag and no event; Edit relies on this when it marks Changed
                // repeatedly.
                if (value != _ContentUpdate)
                {
                    IsContentUpdate = true;
                    _ContentUpdate = value;
                    NotifyPropertyChanged("ContentUpdate");
                }
            }
        }

        /// <summary>
        /// 单元状态的更新状态
        /// </summary>
        public ColumnState PauseUpdate
        {
            get { return _PauseUpdate; }
            set
            {
                if (value != _PauseUpdate)
                {
                    IsPauseUpdate = true;
                    _PauseUpdate = value;
                    NotifyPropertyChanged("PauseUpdate");
                }
            }
        }

        public FengWuType Type
        {
            get { return _Type; }
            set
            {
                // Same pattern as the other setters. Type has no summary, but Copy and Create both
                // write it.
                if (value != _Type)
                {
                    IsType = true;
                    _Type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// 本地自身状态
        /// </summary>
        public long LocalState
        {
            get { return _LocalState; }
            set
            {
                if (value != _LocalState)
                {
                    IsLocalState = true;
                    _LocalState = value;
                    NotifyPropertyChanged("LocalState");
                }
            }
        }

        /// <summary>
        /// 单元在线状态
        /// </summary>
        public OnlineType Tag
        {
            get { return _Tag; }
            set
            {
                if (value != _Tag)
                {
                    IsTag = true;
                    _Tag = value;
                    NotifyPropertyChanged("Tag");
                }
            }
        }

        /// <summary>
        /// 重复标记
        /// </summary>
        public long RepeatTag
        {
            get { return _RepeatTag; }
            set
            {
                if (value != _RepeatTag)
                {
                    IsRepeatTag = true;
                    _RepeatTag = value;
                    NotifyPropertyChanged("RepeatTag");
                }
            }
        }

        /// <summary>
        /// 关键词在线状态
        /// </summary>
        public Status Pause
        {
            get { return _Pause; }
            set
            {
                if (value != _Pause)
                {
                    IsPause = true;
                    _Pause = value;
                    NotifyPropertyChanged("Pause");
                }
            }
        }

        /// <summary>
        /// 搜索状态(不被依赖的)
        /// </summary>
        public OnlineStatus OnlineStatus
        {
            get { return _OnlineStatus; }
            set
            {
                if (value != _OnlineStatus)
                {
                    IsOnlineStatus = true;
                    _OnlineStatus = value;
                    NotifyPropertyChanged("OnlineStatus");
                }
            }
        }
        /// <summary>
        /// 花费(元)
        /// </summary>
        public double RCost
        {
            get { return _RCost; }
            set
            {
                // With double, NaN != NaN is true, so assigning NaN when the field already holds
                // NaN still sets IsRCost and raises an event each time.
                if (value != _RCost)
                {
                    IsRCost = true;
                    _RCost = value;
                    NotifyPropertyChanged("RCost");
                }
            }
        }
        /// <summary>
        /// 单次点击均价(元)
        /// </summary>
        public double RCpc
        {
            get { return _RCpc; }
            set
            {
                if (value != _RCpc)
                {
                    IsRCpc = true;
                    _RCpc = value;
                    NotifyPropertyChanged("RCpc");
                }
            }
        }
        /// <summary>
        /// 点击量
        /// </summary>
        public long RClick
        {
            get { return _RClick; }
            set
            {
                if (value != _RClick)
                {
                    IsRClick = true;
                    _RClick = value;
                    NotifyPropertyChanged("RClick");
                }
            }
        }
        /// <summary>
        /// 展现量
        /// </summary>
        public long RImpression
        {
            get { return _RImpression; }
            set
            {
                if (value != _RImpression)
                {
                    IsRImpression = true;
                    _RImpression = value;
                    NotifyPropertyChanged("RImpression");
                }
            }
        }
        /// <summary>
        /// 点击率
        /// </summary>
        public long RCtr
        {
            get { return _RCtr; }
            set
            {
                if (value != _RCtr)
                {
                    IsRCtr = true;
                    _RCtr = value;
                    NotifyPropertyChanged("RCtr");
                }
            }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return _CreateTime; }
            set
            {
                // DateTime equality compares ticks only and ignores Kind, so a value with the same
                // ticks but a different Kind counts as unchanged.
                if (value != _CreateTime)
                {
                    IsCreateTime = true;
                    _CreateTime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return _UpdateTime; }
            set
            {
                if (value != _UpdateTime)
                {
                    IsUpdateTime = true;
                    _UpdateTime = value;
                    NotifyPropertyChanged("UpdateTime");
                }
            }
        }

        #endregion

        #region 数据处理

        /// <summary>
        /// This method and the other Set… methods store values without touching Is… flags or
        /// raising PropertyChanged. Values loaded this way are neither marked changed nor pushed to
        /// bound listeners until some other notifying property is set.
        /// </summary>
        public void SetFengWuUuid(string fengwuuuid)
        {
            _fengWuUuid = fengwuuuid;
        }
        public void SetPlanuuid(string planuuid)
        {
            _planuuid = planuuid;
        }
        public void SetGroupuuid(string groupuuid)
        {
            _groupUuid = groupuuid;
        }
        public void SetPlanID(long planid)
        {
            _planID = planid;
        }
        public void SetGroupID(long groupid)
        {
            _groupID = groupid;
        }
        public void SetFengWuID(long fengwuid)
        {
            _fengWuID = fengwuid;
        }
        public void SetContent(string content)
        {
            _content = content;
        }
        public void SetContentUpdate(ColumnState contentUpdate)
        {
            _ContentUpdate = contentUpdate;
        }
        public void SetPauseUpdate(ColumnState pauseUpdate)
        {
            _PauseUpdate = pauseUpdate;
        }
        public void SetType(FengWuType type)
        {
            _Type = type;
        }
        public void SetLocalState(long localstate)
        {
            _LocalState = localstate;
        }
        public void SetTag(OnlineType tag)
        {
            _Tag = tag;
        }
        public void SetRepeatTag(long repeattag)
        {
            _RepeatTag = repeattag;
        }
        public void SetPause(Status pause)
        {
            _Pause = pause;
        }
        public void SetOnlineStatus(OnlineStatus onlinestatus)
        {
            _OnlineStatus = onlinestatus;
        }
        public void SetRCost(double rcost)
        {
            _RCost = rcost;
        }
        public void SetRCpc(double rcpc)
        {
            _RCpc = rcpc;
        }
        public void SetRClick(long rclick)
        {
            _RClick = rclick;
        }
        public void SetRImpression(long rimpression)
        {
            _RImpression = rimpression;
        }
        public void SetRCtr(long rctr)
        {
            _RCtr = rctr;
        }
        public void SetCreateTime(DateTime createtime)
        {
            _CreateTime = createtime;
        }
        public void SetUpdateTime(DateTime updatetime)
        {
            _UpdateTime = updatetime;
        }

        public void UpdateBackup()
        {

        }

        /// <summary>
        /// Goes through the notifying setters, so IsLocalState and IsUpdateTime are raised and
        /// listeners are told whenever the values differ. Every other column keeps its current
        /// value.
        /// </summary>
        public void RevertBackup()
        {
            LocalState = 0;
            UpdateTime = MyTools.CurrentDateTime();
        }

        /// <summary>
        /// Promotes a Normal item to Update and leaves Update as it is. Add, Discard and any other
        /// state stay unchanged. For example, an item fresh from Create is Add and stays Add after
        /// an Edit. Returns the Tag as it stands after the check.
        /// </summary>
        public OnlineType SetTag()
        {
            if (Tag == OnlineType.Normal || Tag == OnlineType.Update)
            {
                Tag = OnlineType.Update;
            }
            return Tag;
        }
        /// <param name="data">更新内容</param>
        /// <param name="columns">更新的列名</param>
        public void Edit(MFengWu data, params EFengWu[] columns)
        {
            // A discarded item ignores edits entirely: nothing is assigned, and neither the tag
            // nor the timestamp changes.
            if (Tag == OnlineType.Discard)
                return;
            // With no columns named, the method returns before SetTag, RepeatTag and UpdateTime,
            // so an empty edit leaves the item exactly as it was.
            if (columns == null || columns.Length == 0)
                return;

            // Columns are applied in the order given. A column listed twice just repeats the same
            // assignment. EFengWu values other than Content and Pause fall to default and change
            // nothing, but they still lead to the tag, repeat-tag and time refresh below.
            foreach (EFengWu item in columns)
            {
                switch (item)
                {
                    case EFengWu.Content:
                        {
                            // This case reads data, so data must be non-null when Content is
                            // listed; a null data here throws NullReferenceException.
                            Content = data.Content;
                            // This is marked Changed even when the new text equals the old one, so
                            // the update state records that an edit was requested, not that the
                            // text differed.
                            ContentUpdate = ColumnState.Changed;
                            break;
                        }
                    case EFengWu.Pause:
                        {
                            // For an item still in Add state, the pause value from data is
                            // ignored: Pause is forced to enable and PauseUpdate is left alone.
                            // data is not read in that branch.
                            if (Tag != OnlineType.Add)
                            {
                                Pause = data.Pause;
                                PauseUpdate = ColumnState.Changed;
                            }
                            else
                            {
                                Pause = Status.enable;
                            }
                            break;
                        }
                    default: break;
                }
            }

            // Runs after the loop so an edited Normal item becomes Update exactly once, whatever
            // columns were applied.
            SetTag();

            // Must come after the Content case above, because the repeat tag is derived from
            // Content. Computing it earlier would keep the value for the old text.
            RepeatTag = GetRepeatTag();

            // Stamped last, through the setter, so UpdateTime reflects the completed edit and
            // raises its own notification.
            UpdateTime = MyTools.CurrentDateTime();
        }

        public void Copy(MFengWu model)
        {

            // A null model is ignored rather than throwing. A Discard item ignores copies
            // entirely.
            if (Tag == OnlineType.Discard || model == null)
                return;

            // All assignments go through the notifying setters, so only columns whose values
            // differ get their Is… flag and an event. ContentUpdate and PauseUpdate are not copied
            // and keep this instance's values.
            this.FengWuUuid = model.FengWuUuid;
            this.Planuuid = model.Planuuid;
            this.Groupuuid = model.Groupuuid;
            this.PlanID = model.PlanID;
            this.GroupID = model.GroupID;
            this.FengWuID = model.FengWuID;
            this.Content = model.Content;
            this.Type = model.Type;

            this.LocalState = model.LocalState;

            // Tag is copied as well, so copying from a Discard model makes this instance Discard,
            // and later Edit, Copy and Create calls on it then do nothing.
            this.Tag = model.Tag;
            // RepeatTag is taken from the model as is rather than recomputed from the copied
            // Content.
            this.RepeatTag = model.RepeatTag;

            this.Pause = model.Pause;
            this.OnlineStatus = model.OnlineStatus;
            this.RCost = model.RCost;
            this.RCpc = model.RCpc;
            this.RClick = model.RClick;
            this.RImpression = model.RImpression;
            this.RCtr = model.RCtr;

            this.CreateTime = model.CreateTime;
            this.UpdateTime = model.UpdateTime;
        }

        /// <summary>
        /// Writes backing fields directly, so no Is… flag is raised and no PropertyChanged event
        /// fires. Listeners bound to an existing instance are not told about the reset. fengwuid
        /// defaults to 0, and type and onlineStatus have defaults for the common case.
        /// </summary>
        public void Create(string planuuid, long planid, string groupuuid, long groupid, long fengwuid = 0, FengWuType type = FengWuType.windows, OnlineStatus onlineStatus = OnlineStatus.QH360_FengWu_Passed)
        {
            if (Tag == OnlineType.Discard)
                return;

            // Each call generates a new local id, so calling Create twice on one instance replaces
            // its identity.
            _fengWuUuid = MyTools.NewGuid();
            _planuuid = planuuid;
            _groupUuid = groupuuid;
            _planID = planid;
            _groupID = groupid;
            _fengWuID = fengwuid;
            // The keyword text starts null, and RepeatTag starts at 0 instead of being derived
            // from it. Both are set later through Edit or the Content setter.
            _content = null;
            _Type = type;

            _LocalState = 0;

            // Starting in Add state means later Edits keep Add, because SetTag only promotes
            // Normal, and Pause edits are forced to enable.
            _Tag = OnlineType.Add;
            _RepeatTag = 0;

            _Pause = Status.enable;
            _OnlineStatus = onlineStatus;
            _RCost = 0;
            _RCpc = 0;
            _RClick = 0;
            _RImpression = 0;
            _RCtr = 0;

            _CreateTime = MyTools.CurrentDateTime();
            _UpdateTime = MyTools.CurrentDateTime();
        }

        /// <summary>
        /// The repeat tag depends only on Content. Two items with the same Content get the same tag
        /// from this call.
        /// </summary>
        public long GetRepeatTag()
        {
            return MyTools.GetRepeatTag(Content);
        }


        #endregion

        #region INotifyPropertyChanged子接口

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event with the given name. The name must match the property name exactly,
        /// because listeners receive only the string.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

    }
}
