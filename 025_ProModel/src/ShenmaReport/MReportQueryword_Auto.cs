  /*
   * Holds one row of a search-word report: plan, group, idea and keyword identifiers and names,
   * the search word, the date, the device type, and click, impression and rate counts. Each
   * tracked value has a backing field, a property and a bool flag. The property setter compares
   * the new value with the stored one, and only on a difference sets the flag, stores the value
   * and raises PropertyChanged with the property name. The flags therefore record which properties
   * changed through their setters, and they stay true until a caller resets them through the
   * public Is properties. CustomReportDate sits outside this scheme, with no flag and no event.
   */
  using System;
  using System.ComponentModel;
  using System.Xml.Serialization;

  namespace Pro.Model.ShenmaReport
  {
      /// <summary>
      /// 神马报表
      /// </summary>
      public partial class MReportQueryword : INotifyPropertyChanged
      {
          #region 字段
          /// <summary>
          /// Backing fields hold the values. Writing them directly, as the Set methods and Create
          /// do, bypasses both the change flag and the event.
          /// </summary>
          private long _DeviceType;
          private long _GroupID;
          private string _GroupName;
          private string _IdeaDes1;
          private string _IdeaDes2;
          private long _IdeaID;
          private string _IdeaTitle;
          /// <summary>
          /// One change flag per tracked property. Each starts false and becomes true only inside
          /// the matching property setter when the value differs, or when a caller sets it through
          /// its Is property.
          /// </summary>
          private bool _IsDeviceType;
          private bool _IsGroupID;
          private bool _IsGroupName;
          private bool _IsIdeaDes1;
          private bool _IsIdeaDes2;
          private bool _IsIdeaID;
          private bool _IsIdeaTitle;
          private bool _IsKeywordName;
          private bool _IsPlanID;
          private bool _IsPlanName;
          private bool _IsQuerywordName;
          private bool _IsRClick;
          private bool _IsRCtr;
          private bool _IsReportDate;
          private bool _IsReportUuid;
          private bool _IsRImpression;
          private string _KeywordName;
          private long _PlanID;
          private string _PlanName;
          private string _QuerywordName;
          private long _RClick;
          private long _RCtr;
          /// <summary>
          /// A new object holds default(DateTime) here, so a first ReportDate assignment flags and
          /// notifies unless it passes that same default value.
          /// </summary>
          private DateTime _ReportDate;
          /// <summary>
          /// String fields start null. Assigning null to a fresh object sets no flag, but assigning
          /// an empty string does, since an empty string and null compare unequal.
          /// </summary>
          private string _ReportUuid;
          private long _RImpression;
          /// <summary>
          /// Free-form date text with no flag and no notification. Nothing shown fills it from
          /// ReportDate or copies it between objects.
          /// </summary>
          private string _CustomReportDate;
          #endregion

          #region 属性
          /// <summary>
          /// Plain pass-through property. Assigning it never raises PropertyChanged, so listeners
          /// to that event do not see its changes.
          /// </summary>
          public string CustomReportDate
          {
              // NoInlining keeps each accessor as its own method call instead of letting the JIT
              // inline it. The same attribute is applied to every accessor and to
              // NotifyPropertyChanged.
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _CustomReportDate; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _CustomReportDate = value; }
          }
          /// <summary>
          /// 设备类型
          /// </summary>
          public long DeviceType
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _DeviceType; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // Equal values skip the whole block, so setting the same value twice flags and
                  // notifies only once. Example: from 0, setting 2 flags and raises the event;
                  // setting 2 again does nothing.
                  if (value != _DeviceType)
                  {
                      // The flag and the field are both set before the event, so a PropertyChanged
                      // handler already sees the new value and IsDeviceType true.
                      _IsDeviceType = true;
                      _DeviceType = value;
                      // The name is passed as a literal and must match the property name for
                      // listeners to match the change to the right property.
                      NotifyPropertyChanged("DeviceType");
                  }
              }
          }
          /// <summary>
          /// 推广组ID
          /// </summary>
          public long GroupID
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _GroupID; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // The default is 0, so assigning 0 to a fresh object leaves IsGroupID false.
                  if (value != _GroupID)
                  {
                      _IsGroupID = true;
                      _GroupID = value;
                      NotifyPropertyChanged("GroupID");
                  }
              }
          }
          /// <summary>
          /// 推广组名称
          /// </summary>
          public string GroupName
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _GroupName; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // String inequality compares contents, not references, so an equal string built
                  // elsewhere sets no flag. Case differences count as a change.
                  if (value != _GroupName)
                  {
                      _IsGroupName = true;
                      _GroupName = value;
                      NotifyPropertyChanged("GroupName");
                  }
              }
          }
          /// <summary>
          /// 描述1
          /// </summary>
          public string IdeaDes1
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IdeaDes1; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // A null or whitespace-only description is stored as given; no trimming or
                  // validation happens before the comparison.
                  if (value != _IdeaDes1)
                  {
                      _IsIdeaDes1 = true;
                      _IdeaDes1 = value;
                      NotifyPropertyChanged("IdeaDes1");
                  }
              }
          }
          /// <summary>
          /// 描述2
          /// </summary>
          public string IdeaDes2
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IdeaDes2; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  if (value != _IdeaDes2)
                  {
                      _IsIdeaDes2 = true;
                      _IdeaDes2 = value;
                      NotifyPropertyChanged("IdeaDes2");
                  }
              }
          }
          /// <summary>
          /// 创意ID
          /// </summary>
          public long IdeaID
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IdeaID; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // Same rule as the other long IDs: only a differing value flags. Writing the old
                  // ID back after a change leaves IsIdeaID true.
                  if (value != _IdeaID)
                  {
                      _IsIdeaID = true;
                      _IdeaID = value;
                      NotifyPropertyChanged("IdeaID");
                  }
              }
          }
          /// <summary>
          /// 标题
          /// </summary>
          public string IdeaTitle
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IdeaTitle; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // The title is compared as a whole string, so editing any character flags and
                  // notifies once per assignment.
                  if (value != _IdeaTitle)
                  {
                      _IsIdeaTitle = true;
                      _IdeaTitle = value;
                      NotifyPropertyChanged("IdeaTitle");
                  }
              }
          }
          /// <summary>
          /// Flag accessors are plain. The getter reports whether DeviceType changed through its
          /// setter, and the setter lets a caller clear or force the flag without touching the
          /// value or raising an event.
          /// </summary>
          public bool IsDeviceType
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsDeviceType; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsDeviceType = value; }
          }
          public bool IsGroupID
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsGroupID; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsGroupID = value; }
          }
          public bool IsGroupName
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsGroupName; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsGroupName = value; }
          }
          public bool IsIdeaDes1
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsIdeaDes1; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsIdeaDes1 = value; }
          }
          public bool IsIdeaDes2
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsIdeaDes2; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsIdeaDes2 = value; }
          }
          public bool IsIdeaID
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsIdeaID; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsIdeaID = value; }
          }
          public bool IsIdeaTitle
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsIdeaTitle; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsIdeaTitle = value; }
          }
          public bool IsKeywordName
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsKeywordName; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsKeywordName = value; }
          }
          public bool IsPlanID
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsPlanID; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsPlanID = value; }
          }
          public bool IsPlanName
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsPlanName; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsPlanName = value; }
          }
          public bool IsQuerywordName
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsQuerywordName; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsQuerywordName = value; }
          }
          /// <summary>
          /// Clearing this flag lets the next differing RClick assignment be detected afresh,
          /// because the RClick setter only ever sets it to true and never resets it.
          /// </summary>
          public bool IsRClick
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsRClick; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsRClick = value; }
          }
          public bool IsRCtr
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsRCtr; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsRCtr = value; }
          }
          public bool IsReportDate
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsReportDate; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsReportDate = value; }
          }
          /// <summary>
          /// Setting this to true by hand marks ReportUuid as changed even though its value and its
          /// listeners were never touched.
          /// </summary>
          public bool IsReportUuid
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsReportUuid; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsReportUuid = value; }
          }
          public bool IsRImpression
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _IsRImpression; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set { _IsRImpression = value; }
          }
          /// <summary>
          /// 关键词名称
          /// </summary>
          public string KeywordName
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _KeywordName; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // The keyword and the search word are tracked separately, so changing one never
                  // flags the other.
                  if (value != _KeywordName)
                  {
                      _IsKeywordName = true;
                      _KeywordName = value;
                      NotifyPropertyChanged("KeywordName");
                  }
              }
          }
          /// <summary>
          /// 推广计划ID
          /// </summary>
          public long PlanID
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _PlanID; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // PlanID and PlanName are independent fields. Changing the ID does not clear,
                  // check or update the name.
                  if (value != _PlanID)
                  {
                      _IsPlanID = true;
                      _PlanID = value;
                      NotifyPropertyChanged("PlanID");
                  }
              }
          }
          /// <summary>
          /// 推广计划名称
          /// </summary>
          public string PlanName
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _PlanName; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  if (value != _PlanName)
                  {
                      _IsPlanName = true;
                      _PlanName = value;
                      NotifyPropertyChanged("PlanName");
                  }
              }
          }
          /// <summary>
          /// 搜索词名称
          /// </summary>
          public string QuerywordName
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _QuerywordName; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // A search word that differs only by surrounding spaces counts as a change,
                  // since the strings are compared exactly.
                  if (value != _QuerywordName)
                  {
                      _IsQuerywordName = true;
                      _QuerywordName = value;
                      NotifyPropertyChanged("QuerywordName");
                  }
              }
          }
          /// <summary>
          /// 点击量
          /// </summary>
          public long RClick
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _RClick; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // The comparison is exact long equality. Negative counts are accepted and
                  // flagged like any other value.
                  if (value != _RClick)
                  {
                      _IsRClick = true;
                      _RClick = value;
                      NotifyPropertyChanged("RClick");
                  }
              }
          }
          /// <summary>
          /// 点击率
          /// </summary>
          public long RCtr
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _RCtr; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // RCtr is compared as an exact integer. No rate is derived here from RClick and
                  // RImpression, so callers must keep the three consistent themselves.
                  if (value != _RCtr)
                  {
                      _IsRCtr = true;
                      _RCtr = value;
                      NotifyPropertyChanged("RCtr");
                  }
              }
          }
          /// <summary>
          /// 日期
          /// </summary>
          public DateTime ReportDate
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _ReportDate; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // DateTime inequality compares ticks only, so a date with the same ticks but a
                  // different Kind counts as equal and sets no flag.
                  if (value != _ReportDate)
                  {
                      _IsReportDate = true;
                      _ReportDate = value;
                      NotifyPropertyChanged("ReportDate");
                  }
              }
          }
          /// <summary>
          /// 报表uuid
          /// </summary>
          public string ReportUuid
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _ReportUuid; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // The identifier is compared as text, so letter case or formatting differences
                  // in the same identifier still count as a change.
                  if (value != _ReportUuid)
                  {
                      _IsReportUuid = true;
                      _ReportUuid = value;
                      NotifyPropertyChanged("ReportUuid");
                  }
              }
          }
          /// <summary>
          /// 显示量
          /// </summary>
          public long RImpression
          {
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              get { return _RImpression; }
              [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
              set
              {
                  // As with RClick, a differing value flags and notifies, while equal values are
                  // ignored.
                  if (value != _RImpression)
                  {
                      _IsRImpression = true;
                      _RImpression = value;
                      NotifyPropertyChanged("RImpression");
                  }
              }
          }
          #endregion

          #region 属性变更通知
          /// <summary>
          /// Raised by every tracked setter with the property name. CustomReportDate and the Is
          /// flag setters never raise it.
          /// </summary>
          public event PropertyChangedEventHandler PropertyChanged;

          /// <summary>
          /// Public, so outside code can raise the event too. The name passed is not checked
          /// against the properties of this class.
          /// </summary>
          [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
          public void NotifyPropertyChanged(string info)
          {
              // With no subscribers the event is null and the call does nothing. The setters have
              // already updated the field and flag in that case.
              if (PropertyChanged != null)
              {
                  // Handlers run synchronously before the setter returns. A handler that throws
                  // leaves the field and flag already updated, and the exception reaches the code
                  // that assigned the property.
                  PropertyChanged(this, new PropertyChangedEventArgs(info));
              }
          }
          #endregion
      }
  }
