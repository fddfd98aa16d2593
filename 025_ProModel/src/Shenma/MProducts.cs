/*
 * Holds one product record that belongs to a plan and a group, and exposes it to data binding
 * through INotifyPropertyChanged. The record carries identifiers, status enums, text content,
 * backup copies of content, tag and pause, report figures and timestamps. Each public property
 * setter that receives a different value sets a per-field modified flag and raises
 * PropertyChanged. The SetX methods and Create write the fields silently, so records can be loaded
 * through them and edited through the properties without loaded fields being flagged. Edit copies
 * selected columns from another instance, then adjusts Tag, recomputes RepeatTag and stamps
 * LastUpdateTime, while UpdateBackup and RevertBackup move Content, Tag and Pause between the live
 * and backup fields.
 */
using Pro.Common;
using Pro.Model.Enum;
using System;
using System.ComponentModel;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// The modified flags are only ever set to true by this class itself and nothing here clears
    /// them, so whatever consumes them must reset each one through its IsX property.
    /// </summary>
    public class MProducts : INotifyPropertyChanged
    {
        /// <summary>
        /// 流水唯一ID
        /// </summary>
        private string _uuid;
        /// <summary>
        /// Uuid also drives ToString, GetHashCode and Equals, so changing it on an instance held in
        /// a hash-based collection changes its hash code, and the collection will no longer find it
        /// under the old one.
        /// </summary>
        public String Uuid
        {
            get { return _uuid; }
            // Every property setter in this class follows the same steps as this one: compare,
            // flag, store, then notify.
            set
            {
                // Assigning the value already held does nothing: no flag is set and no event
                // fires. For strings the comparison is by value, so assigning an equal but
                // distinct string instance also does nothing.
                if (value != _uuid)
                {
                    // The flag is set before the store and the event, so a PropertyChanged handler
                    // that inspects IsUuid already sees it true.
                    _isUuid = true;
                    _uuid = value;
                    // The name passed here must match the property name exactly, because binding
                    // clients match on this string; renaming the property without updating the
                    // literal stops its notifications from reaching them.
                    NotifyPropertyChanged("Uuid");
                }
            }
        }
        /// <summary>
        /// 自增主键ID
        /// </summary>
        private Int64 _id;
        public Int64 ID
        {
            get { return _id; }
            set 
            {
                if (value != _id)
                {
                    _isID = true;
                    _id = value;
                    NotifyPropertyChanged("ID");
                }
            }
        }
        /// <summary>
        /// 计划UUID
        /// </summary>
        private String _planUUid;
        public String PlanUUid
        {
            get { return _planUUid; }
            set 
            {
                if (value != _planUUid)
                {
                    _isPlanUUid = true;
                    _planUUid = value;
                    NotifyPropertyChanged("PlanUUid");
                }
            }
        }
        /// <summary>
        /// 计划ID
        /// </summary>
        private Int64 _planId;
        public Int64 PlanID
        {
            get { return _planId; }
            set 
            {
                if (value != _planId)
                {
                    _isPlanID = true;
                    _planId = value;
                    NotifyPropertyChanged("PlanID");
                }
            }
        }
        /// <summary>
        /// 推广组UUID
        /// </summary>
        private String _groupUUid;
        public String GroupUUid
        {
            get { return _groupUUid; }
            set 
            {
                if (value != _groupUUid)
                {
                    _isGroupUUid = true;
                    _groupUUid = value;
                    NotifyPropertyChanged("GroupUUid");
                }
            }
        }
        /// <summary>
        /// 推广组ID
        /// </summary>
        private Int64 _groupId;
        public Int64 GroupID
        {
            get { return _groupId; }
            set
            {
                if (value != _groupId)
                {
                    _isGroupID = true;
                    _groupId = value;
                    NotifyPropertyChanged("GroupID");
                }
            }
        }
        /// <summary>
        /// 本地状态
        /// </summary>
        private Int64 _localState;
        /// <summary>
        /// Create and RevertBackup both put LocalState at 0; apart from the property itself and
        /// Copy, nothing else here changes it.
        /// </summary>
        public Int64 LocalState
        {
            get { return _localState; }
            set
            {
                if (value != _localState)
                {
                    _isLocalState = true;
                    _localState = value;
                    NotifyPropertyChanged("LocalState");
                }
            }
        }
        /// <summary>
        /// 在线状态
        /// </summary>
        private ShenmaEnum.OnlineStatus _onlineStatus;
        public ShenmaEnum.OnlineStatus OnlineStatus
        {
            get { return _onlineStatus; }
            set
            {
                if (value != _onlineStatus)
                {
                    _isOnlineStatus = true;
                    _onlineStatus = value;
                    NotifyPropertyChanged("OnlineStatus");
                }
            }
        }
        /// <summary>
        /// 创意暂停原因
        /// </summary>
        private String _cause;
        public String Cause
        {
            get { return _cause; }
            set
            {
                if (value != _cause)
                {
                    _isCause = true;
                    _cause = value;
                    NotifyPropertyChanged("Cause");
                }
            }
        }
        /// <summary>
        /// 创意类型
        /// </summary>
        private ShenmaEnum.ProductsType _productType;
        public ShenmaEnum.ProductsType ProductType
        {
            get { return _productType; }
            set
            {
                if (value != _productType)
                {
                    _isProductType = true;
                    _productType = value;
                    NotifyPropertyChanged("ProductType");
                }
            }
        }
        /// <summary>
        /// 操作标识
        /// </summary>
        private ShenmaEnum.OnlineType _tag;
        /// <summary>
        /// Tag holds the pending operation for this record; Create sets it to Add, and SetTag turns
        /// None into Update while leaving other values, such as Add, as they are.
        /// </summary>
        public ShenmaEnum.OnlineType Tag
        {
            get { return _tag; }
            set
            {
                if (value != _tag)
                {
                    _isTag = true;
                    _tag = value;
                    NotifyPropertyChanged("Tag");
                }
            }
        }
        /// <summary>
        /// 备份操作标识
        /// </summary>
        private ShenmaEnum.OnlineType _tagBak;
        /// <summary>
        /// TagBak, ContentBak and PauseBak form the snapshot that UpdateBackup writes and
        /// RevertBackup restores from; apart from Copy, no other method here touches them.
        /// </summary>
        public ShenmaEnum.OnlineType TagBak
        {
            get { return _tagBak; }
            set
            {
                if (value != _tagBak)
                {
                    _isTagBak = true;
                    _tagBak = value;
                    NotifyPropertyChanged("TagBak");
                }
            }
        }
        /// <summary>
        /// 重复标识TAG
        /// </summary>
        private Int64 _repeatTag;
        /// <summary>
        /// RepeatTag is derived from Content by GetRepeatTag, but only Edit refreshes it; setting
        /// Content directly, through Create or through RevertBackup leaves RepeatTag as it was
        /// until the next Edit.
        /// </summary>
        public Int64 RepeatTag
        {
            get { return _repeatTag; }
            set
            {
                if (value != _repeatTag)
                {
                    _isRepeatTag = true;
                    _repeatTag = value;
                    NotifyPropertyChanged("RepeatTag");
                }
            }
        }
        /// <summary>
        /// 标题
        /// </summary>
        private String _content;
        /// <summary>
        /// Content is what Edit copies for EProducts.Content and what GetRepeatTag reads;
        /// UpdateBackup and RevertBackup mirror it into and out of ContentBak.
        /// </summary>
        public String Content
        {
            get { return _content; }
            set
            {
                if (value != _content)
                {
                    _isContent = true;
                    _content = value;
                    NotifyPropertyChanged("Content");
                }
            }
        }
        /// <summary>
        /// 备份标题
        /// </summary>
        private String _contentBak;
        public String ContentBak
        {
            get { return _contentBak; }
            set
            {
                if (value != _contentBak)
                {
                    _isContentBak = true;
                    _contentBak = value;
                    NotifyPropertyChanged("ContentBak");
                }
            }
        }
        /// <summary>
        /// 暂停状态
        /// </summary>
        private ShenmaEnum.Status _pause;
        /// <summary>
        /// Pause is the other field Edit can copy, and it is backed up in PauseBak in the same way
        /// that Content is backed up in ContentBak.
        /// </summary>
        public ShenmaEnum.Status Pause
        {
            get { return _pause; }
            set
            {
                if (value != _pause)
                {
                    _isPause = true;
                    _pause = value;
                    NotifyPropertyChanged("Pause");
                }
            }
        }
        /// <summary>
        /// 备份暂停状态
        /// </summary>
        private ShenmaEnum.Status _pauseBak;
        public ShenmaEnum.Status PauseBak
        {
            get { return _pauseBak; }
            set
            {
                if (value != _pauseBak)
                {
                    _isPauseBak = true;
                    _pauseBak = value;
                    NotifyPropertyChanged("PauseBak");
                }
            }
        }
        /// <summary>
        /// 花费(元)
        /// </summary>
        private Double _rCost;
        /// <summary>
        /// The change check uses plain double inequality, so any difference, however small, counts
        /// as a change and sets IsRCost.
        /// </summary>
        public Double RCost
        {
            get { return _rCost; }
            set
            {
                if (value != _rCost)
                {
                    _isRCost = true;
                    _rCost = value;
                    NotifyPropertyChanged("RCost");
                }
            }
        }
        /// <summary>
        /// 点击量
        /// </summary>
        private Int64 _rClick;
        public Int64 RClick
        {
            get { return _rClick; }
            set
            {
                if (value != _rClick)
                {
                    _isRClick = true;
                    _rClick = value;
                    NotifyPropertyChanged("RClick");
                }
            }
        }
        /// <summary>
        /// 展现量
        /// </summary>
        private Int64 _rImpression;
        public Int64 RImpression
        {
            get { return _rImpression; }
            set
            {
                if (value != _rImpression)
                {
                    _isRImpression = true;
                    _rImpression = value;
                    NotifyPropertyChanged("RImpression");
                }
            }
        }
        /// <summary>
        /// 平均点击花费(元)
        /// </summary>
        private Double _rCpc;
        public Double RCpc
        {
            get { return _rCpc; }
            set
            {
                if (value != _rCpc)
                {
                    _isRCpc = true;
                    _rCpc = value;
                    NotifyPropertyChanged("RCpc");
                }
            }
        }
        /// <summary>
        /// 点击率
        /// </summary>
        private Int64 _rCtr;
        public Int64 RCtr
        {
            get { return _rCtr; }
            set
            {
                if (value != _rCtr)
                {
                    _isRCtr = true;
                    _rCtr = value;
                    NotifyPropertyChanged("RCtr");
                }
            }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        private DateTime _createTime;
        /// <summary>
        /// Create stamps this field with DateTime.Now, whereas Edit and RevertBackup stamp
        /// LastUpdateTime through MyTools.CurrentDateTime.
        /// </summary>
        public DateTime CreateTime
        {
            get { return _createTime; }
            set
            {
                if (value != _createTime)
                {
                    _isCreateTime = true;
                    _createTime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        private DateTime _lastUpdateTime;
        public DateTime LastUpdateTime
        {
            get { return _lastUpdateTime; }
            set
            {
                if (value != _lastUpdateTime)
                {
                    _isLastUpdateTime = true;
                    _lastUpdateTime = value;
                    NotifyPropertyChanged("LastUpdateTime");
                }
            }
        }


        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isUuid;
        /// <summary>
        /// All IsX flags start false on a new instance and stay false after SetX or Create. Only a
        /// property setter can raise a flag, whether it is called directly or through Copy, Edit,
        /// UpdateBackup or RevertBackup, and only when the value actually changes.
        /// </summary>
        public bool IsUuid
        {
            get { return _isUuid; }
            set { _isUuid = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isID;
        public bool IsID
        {
            get { return _isID; }
            set { _isID = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isPlanUUid;
        public bool IsPlanUUid
        {
            get { return _isPlanUUid; }
            set { _isPlanUUid = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isPlanID;
        public bool IsPlanID
        {
            get { return _isPlanID; }
            set { _isPlanID = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isGroupUUid;
        public bool IsGroupUUid
        {
            get { return _isGroupUUid; }
            set { _isGroupUUid = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isGroupID;
        public bool IsGroupID
        {
            get { return _isGroupID; }
            set { _isGroupID = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isLocalState;
        public bool IsLocalState
        {
            get { return _isLocalState; }
            set { _isLocalState = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isOnlineStatus;
        public bool IsOnlineStatus
        {
            get { return _isOnlineStatus; }
            set { _isOnlineStatus = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isCause;
        public bool IsCause
        {
            get { return _isCause; }
            set { _isCause = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isProductType;
        public bool IsProductType
        {
            get { return _isProductType; }
            set { _isProductType = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isTag;
        public bool IsTag
        {
            get { return _isTag; }
            set { _isTag = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isTagBak;
        public bool IsTagBak
        {
            get { return _isTagBak; }
            set { _isTagBak = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isRepeatTag;
        public bool IsRepeatTag
        {
            get { return _isRepeatTag; }
            set { _isRepeatTag = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isContent;
        public bool IsContent
        {
            get { return _isContent; }
            set { _isContent = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isContentBak;
        public bool IsContentBak
        {
            get { return _isContentBak; }
            set { _isContentBak = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isPause;
        public bool IsPause
        {
            get { return _isPause; }
            set { _isPause = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isPauseBak;
        public bool IsPauseBak
        {
            get { return _isPauseBak; }
            set { _isPauseBak = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isRCost;
        public bool IsRCost
        {
            get { return _isRCost; }
            set { _isRCost = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isRClick;
        public bool IsRClick
        {
            get { return _isRClick; }
            set { _isRClick = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isRImpression;
        public bool IsRImpression
        {
            get { return _isRImpression; }
            set { _isRImpression = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isRCpc;
        public bool IsRCpc
        {
            get { return _isRCpc; }
            set { _isRCpc = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isRCtr;
        public bool IsRCtr
        {
            get { return _isRCtr; }
            set { _isRCtr = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isCreateTime;
        public bool IsCreateTime
        {
            get { return _isCreateTime; }
            set { _isCreateTime = value; }
        }
        /// <summary>
        /// 是否已修改
        /// </summary>
        private bool _isLastUpdateTime;
        public bool IsLastUpdateTime
        {
            get { return _isLastUpdateTime; }
            set { _isLastUpdateTime = value; }
        }


        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="uuid"></param>
        public void SetUuid(String uuid)
        {
            // Like every SetX method, this writes the field only: no modified flag is set and no
            // PropertyChanged is raised, so bound views are not refreshed by this call.
            _uuid = uuid;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="id"></param>
        public void SetID(Int64 id)
        {
            _id = id;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="planuuid"></param>
        public void SetPlanUUid(String planuuid)
        {
            _planUUid = planuuid;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="planid"></param>
        public void SetPlanID(Int64 planid)
        {
            _planId = planid;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="groupuuid"></param>
        public void SetGroupUUid(String groupuuid)
        {
            _groupUUid = groupuuid;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="groupid"></param>
        public void SetGroupID(Int64 groupid)
        {
            _groupId = groupid;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="localstate"></param>
        public void SetLocalState(Int64 localstate)
        {
            _localState = localstate;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="onlinestatus"></param>
        public void SetOnlineStatus(ShenmaEnum.OnlineStatus onlinestatus)
        {
            _onlineStatus = onlinestatus;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="cause"></param>
        public void SetCause(String cause)
        {
            _cause = cause;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="producttype"></param>
        public void SetProductType(ShenmaEnum.ProductsType producttype)
        {
            _productType = producttype;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="tag"></param>
        public void SetTag(ShenmaEnum.OnlineType tag)
        {
            _tag = tag;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="tagbak"></param>
        public void SetTagBak(ShenmaEnum.OnlineType tagbak)
        {
            _tagBak = tagbak;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="repeattag"></param>
        public void SetRepeatTag(Int64 repeattag)
        {
            _repeatTag = repeattag;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="content"></param>
        public void SetContent(String content)
        {
            _content = content;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="contentbak"></param>
        public void SetContentBak(String contentbak)
        {
            _contentBak = contentbak;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="pause"></param>
        public void SetPause(ShenmaEnum.Status pause)
        {
            _pause = pause;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="pausebak"></param>
        public void SetPauseBak(ShenmaEnum.Status pausebak)
        {
            _pauseBak = pausebak;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="rcost"></param>
        public void SetRCost(Double rcost)
        {
            _rCost = rcost;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="rclick"></param>
        public void SetRClick(Int64 rclick)
        {
            _rClick = rclick;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="rimpression"></param>
        public void SetRImpression(Int64 rimpression)
        {
            _rImpression = rimpression;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="rcpc"></param>
        public void SetRCpc(Double rcpc)
        {
            _rCpc = rcpc;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="rctr"></param>
        public void SetRCtr(Int64 rctr)
        {
            _rCtr = rctr;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="createtime"></param>
        public void SetCreateTime(DateTime createtime)
        {
            _createTime = createtime;
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="lastupdatetime"></param>
        public void SetLastUpdateTime(DateTime lastupdatetime)
        {
            _lastUpdateTime = lastupdatetime;
        }

        /// <summary>
        /// 更新备份
        /// </summary>
        public void UpdateBackup()
        {
            // Assigning through the properties means that each backup field differing from its
            // live value sets its IsXBak flag and raises PropertyChanged. For example, if Content
            // was edited but Tag and Pause were not, only IsContentBak becomes true.
            ContentBak = Content;
            TagBak = Tag;
            PauseBak = Pause;
        }
        /// <summary>
        /// 撤回备份
        /// </summary>
        public void RevertBackup()
        {
            // Restores the live values from the snapshot last written by UpdateBackup or Create;
            // if neither ever ran, the defaults of the backup fields are restored instead, which
            // are null content and the enums' zero values.
            Content = ContentBak;
            Tag = TagBak;
            Pause = PauseBak;
            // LocalState goes back to 0, the same value Create assigns to a new record.
            LocalState = 0;
            // The timestamp moves to the current time even though Content, Tag and Pause return to
            // older values, and RepeatTag is not recomputed here.
            LastUpdateTime = MyTools.CurrentDateTime();
        }

        /// <summary>
        /// 设置修改标记
        /// </summary>
        public ShenmaEnum.OnlineType SetTag()
        {
            // Only None and Update become Update, and Add or any other value is kept. A record
            // built by Create has Tag set to Add, so editing it keeps Add. When Tag is already
            // Update, the assignment is a no-op in the setter.
            if (Tag == ShenmaEnum.OnlineType.None || Tag == ShenmaEnum.OnlineType.Update)
            {
                Tag = ShenmaEnum.OnlineType.Update;
            }
            // Returns the resulting Tag, so the caller learns which operation is now pending
            // without reading the property again.
            return Tag;
        }


        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="data"></param>
        /// <param name="columns"></param>
        public void Edit(MProducts data, params EProducts[] columns)
        {
            // With no columns nothing happens at all, and Tag, RepeatTag and LastUpdateTime are
            // left untouched, unlike a call whose columns are all skipped by the switch below.
            if (columns == null || columns.Length == 0)
            {
                return;
            }


            // Columns are applied in the given order; a duplicate column copies the same value
            // again, which the setter treats as no change.
            foreach (EProducts e in columns)
            {
                // Only Content and Pause are copied, and any other EProducts value is skipped
                // without notice but still lets the steps after the loop run. data is dereferenced
                // only in these two cases, so a null data throws NullReferenceException only when
                // one of them is listed.
                switch (e)
                {
                    case EProducts.Content:
                        Content = data.Content;
                        break;
                    case EProducts.Pause:
                        Pause = data.Pause;
                        break;
                }
            }


            // Runs even when the copied values equalled the current ones, so an edit that changed
            // nothing still turns a Tag of None into Update.
            SetTag();//修改标记
            // RepeatTag must be recomputed after the copy, because GetRepeatTag reads the content
            // field as it stands now.
            RepeatTag = GetRepeatTag();
            // Stamped on every edit that lists at least one column, even when no value changed, so
            // IsLastUpdateTime is set whenever the new time differs from the stored one.
            LastUpdateTime = MyTools.CurrentDateTime();//更新时间
        }
        /// <summary>
        /// 获取重复标识
        /// </summary>
        public Int64 GetRepeatTag()
        {
            // Only the content field is passed, as a one-element array, so Pause, Tag and the ids
            // take no part in the input; a null content is passed through as a null element.
            return MyTools.GetRepeatTag(new string[] { _content });
        }
        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="model"></param>
        public void Copy(MProducts model)
        {
            // A null source leaves this instance unchanged.
            if (model == null)
            {
                return;
            }


            // Every field goes through its property, so afterwards exactly the fields whose values
            // differed carry a modified flag and have raised PropertyChanged. The modified flags
            // of model itself are not copied. Uuid is taken first, so identity and hash code
            // switch to the source's before the other fields arrive.
            Uuid = model.Uuid;
            ID = model.ID;
            PlanUUid = model.PlanUUid;
            PlanID = model.PlanID;
            GroupUUid = model.GroupUUid;
            GroupID = model.GroupID;
            LocalState = model.LocalState;
            OnlineStatus = model.OnlineStatus;
            Cause = model.Cause;
            ProductType = model.ProductType;
            // Tag and the backup fields are copied as they are rather than recomputed, so this
            // instance takes over the source's pending operation and snapshot. RepeatTag, too, is
            // taken from the source rather than from GetRepeatTag.
            Tag = model.Tag;
            TagBak = model.TagBak;
            RepeatTag = model.RepeatTag;
            Content = model.Content;
            ContentBak = model.ContentBak;
            Pause = model.Pause;
            PauseBak = model.PauseBak;
            RCost = model.RCost;
            RClick = model.RClick;
            RImpression = model.RImpression;
            RCpc = model.RCpc;
            RCtr = model.RCtr;
            CreateTime = model.CreateTime;
            LastUpdateTime = model.LastUpdateTime;
        }
        /// <summary>
        /// 新建
        /// </summary>
        /// <param name="planuuid"></param>
        /// <param name="groupuuid"></param>
        public void Create(String planuuid, Int64 planid, String groupuuid, Int64 groupid, String content, ShenmaEnum.Status pause, ShenmaEnum.ProductsType productsType)
        {
            // Create writes fields directly, so it raises no PropertyChanged and leaves every IsX
            // flag as it was; an instance that already had flags set keeps them.
            _planUUid = planuuid;
            _planId = planid;
            _groupUUid = groupuuid;
            _groupId = groupid;
            // The Uuid comes from MyTools.NewGuid rather than from the arguments, and since
            // ToString, GetHashCode and Equals use Uuid alone, identity after Create rests on
            // whatever that call returned.
            _uuid = MyTools.NewGuid();
            _localState = 0;
            _onlineStatus = ShenmaEnum.OnlineStatus.Shenma_AdvancedAPP_Effective;
            _cause = null;
            _productType = productsType;
            // Tag starts as Add, and because SetTag keeps any value other than None and Update,
            // later Edit calls leave it as Add. TagBak gets the same value, so a RevertBackup
            // before any UpdateBackup restores Add.
            _tag = ShenmaEnum.OnlineType.Add;
            _tagBak = _tag;
            // RepeatTag is set to 0 here instead of being computed from the content, so it
            // reflects the content only once Edit has run.
            _repeatTag = 0;
            // Content and Pause are also written into their backups, so the snapshot starts equal
            // to the live values. A RevertBackup right after Create therefore changes only
            // LastUpdateTime, since LocalState is already 0.
            _content = content;
            _contentBak = content;
            _pause = pause;
            _pauseBak = pause;
            _rCost = 0.0;
            _rClick = 0;
            _rImpression = 0;
            _rCpc = 0.0;
            _rCtr = 0;
            // The two timestamps read DateTime.Now separately, so they can differ by the time that
            // passes between the two reads.
            _createTime = DateTime.Now;
            _lastUpdateTime = DateTime.Now;
        }


        #region 实现接口方法


        /// <summary>
        /// 添加接口方法
        /// </summary> 
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 通知变更
        /// </summary>
        /// <param name="info"></param>
        protected void NotifyPropertyChanged(String info)
        {
            // With no subscribers the event field is null, so this check avoids invoking a null
            // delegate, and the notification is simply dropped.
            if (PropertyChanged != null)
            {
                // The sender is this instance, and the arguments carry only the property name, so
                // handlers read the new value from the instance.
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }


        /// <summary>
        /// 重写toString方法
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Uuid is null on an instance made with new and never given one through the property,
            // SetUuid, Copy or Create. In that case this call throws NullReferenceException, as do
            // GetHashCode and Equals, which both call it.
            return Uuid.ToString();
        }
        /// <summary>
        /// 重写GetHashCode算法
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes the Uuid string, so instances that Equals treats as equal also get equal hash
            // codes, as Dictionary and HashSet require.
            return ToString().GetHashCode();
        }
        /// <summary>
        /// 重写Equals算法
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // The exact type check rejects instances of any class derived from MProducts, even
            // when their Uuid matches.
            if (obj == null || typeof(MProducts) != obj.GetType())
            {
                return false;
            }


            // Two products are equal when their Uuid strings match; no other field takes part.
            return this.ToString() == obj.ToString();
        }


        #endregion
    }
}
