/*
 * Holds one custom report record: keyword, plan, group and idea ids, a report date, a device type,
 * conversation, customer and message counts, six reserved slots and an update time. Each property
 * setter records in a paired flag that the field was assigned, then stores the value and raises
 * PropertyChanged only when the value differs. The Set methods write the field alone, with no flag
 * and no event. The flags are public properties of their own, so callers can read or clear them to
 * learn which fields were assigned. Equality and hashing rest on KeywordID, ReportDate and
 * DeviceType, and GetColumnString turns a column enum into the matching property name.
 */
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.Bidding.Enum;
using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
  /// <summary>
  /// The class is not sealed and every value property is virtual, so a subclass can override them.
  /// Equals and Copy read through those properties.
  /// </summary>
  public class MCustomReportBase : INotifyPropertyChanged
  {
    /// <summary>
    /// 表名
    /// </summary>
    public const string cCustomReport = "CustomReport";

    /// <summary>
    /// Backing fields for the value properties. Both the property setters and the Set methods write
    /// here, but only the setters touch the flags below.
    /// </summary>
    protected long _keywordid;
    protected long _planid;
    protected long _groupid;
    protected long _ideaid;
    protected DateTime _reportdate;
    protected BidEnum.EDeviceType _devicetype;
    protected long _usefulconversation;
    protected long _sumconversation;
    protected long _usefulcustomer;
    protected long _sumcustomer;
    protected long _message;
    protected long _summessage;
    protected long _reserved1;
    protected double _reserved2;
    protected long _reserved3;
    protected double _reserved4;
    protected long _reserved5;
    protected double _reserved6;
    protected DateTime _lastupdatetime;
    /// <summary>
    /// One flag per value field. Any assignment through the matching property sets it to true, even
    /// one that leaves the value the same. Within this class, only the constructor and the Is...
    /// setters ever put a flag back to false.
    /// </summary>
    protected bool _iskeywordid;
    protected bool _isplanid;
    protected bool _isgroupid;
    protected bool _isideaid;
    protected bool _isreportdate;
    protected bool _isdevicetype;
    protected bool _isusefulconversation;
    protected bool _issumconversation;
    protected bool _isusefulcustomer;
    protected bool _issumcustomer;
    protected bool _ismessage;
    protected bool _issummessage;
    protected bool _isreserved1;
    protected bool _isreserved2;
    protected bool _isreserved3;
    protected bool _isreserved4;
    protected bool _isreserved5;
    protected bool _isreserved6;
    protected bool _islastupdatetime;

    public virtual long KeywordID
    {
      get
      {
        return this._keywordid;
      }
      set
      {
        // The flag is set before the equality test, so assigning the current value still marks the
        // field as set while no event fires. For example, setting KeywordID to 0 on a new object
        // leaves it at 0 and raises nothing, yet IsKeywordID becomes true.
        this._iskeywordid = true;
        if (value == this._keywordid)
          return;
        this._keywordid = value;
        this.NotifyPropertyChanged("KeywordID");
      }
    }

    public virtual long PlanID
    {
      get
      {
        return this._planid;
      }
      set
      {
        this._isplanid = true;
        if (value == this._planid)
          return;
        this._planid = value;
        this.NotifyPropertyChanged("PlanID");
      }
    }

    public virtual long GroupID
    {
      get
      {
        return this._groupid;
      }
      set
      {
        this._isgroupid = true;
        if (value == this._groupid)
          return;
        this._groupid = value;
        this.NotifyPropertyChanged("GroupID");
      }
    }

    public virtual long IdeaID
    {
      get
      {
        return this._ideaid;
      }
      set
      {
        this._isideaid = true;
        if (value == this._ideaid)
          return;
        this._ideaid = value;
        this.NotifyPropertyChanged("IdeaID");
      }
    }

    public virtual DateTime ReportDate
    {
      get
      {
        return this._reportdate;
      }
      set
      {
        this._isreportdate = true;
        // The double negation is plain equality. DateTime equality compares ticks only, so a value
        // with the same ticks but a different Kind counts as unchanged. It is not stored, and the
        // field keeps its old Kind.
        if (!(value != this._reportdate))
          return;
        this._reportdate = value;
        this.NotifyPropertyChanged("ReportDate");
      }
    }

    public virtual BidEnum.EDeviceType DeviceType
    {
      get
      {
        return this._devicetype;
      }
      set
      {
        this._isdevicetype = true;
        if (value == this._devicetype)
          return;
        this._devicetype = value;
        this.NotifyPropertyChanged("DeviceType");
      }
    }

    public virtual long UsefulConversation
    {
      get
      {
        return this._usefulconversation;
      }
      set
      {
        this._isusefulconversation = true;
        if (value == this._usefulconversation)
          return;
        this._usefulconversation = value;
        this.NotifyPropertyChanged("UsefulConversation");
      }
    }

    public virtual long SumConversation
    {
      get
      {
        return this._sumconversation;
      }
      set
      {
        this._issumconversation = true;
        if (value == this._sumconversation)
          return;
        this._sumconversation = value;
        this.NotifyPropertyChanged("SumConversation");
      }
    }

    public virtual long UsefulCustomer
    {
      get
      {
        return this._usefulcustomer;
      }
      set
      {
        this._isusefulcustomer = true;
        if (value == this._usefulcustomer)
          return;
        this._usefulcustomer = value;
        this.NotifyPropertyChanged("UsefulCustomer");
      }
    }

    public virtual long SumCustomer
    {
      get
      {
        return this._sumcustomer;
      }
      set
      {
        this._issumcustomer = true;
        if (value == this._sumcustomer)
          return;
        this._sumcustomer = value;
        this.NotifyPropertyChanged("SumCustomer");
      }
    }

    public virtual long Message
    {
      get
      {
        return this._message;
      }
      set
      {
        this._ismessage = true;
        if (value == this._message)
          return;
        this._message = value;
        this.NotifyPropertyChanged("Message");
      }
    }

    public virtual long SumMessage
    {
      get
      {
        return this._summessage;
      }
      set
      {
        this._issummessage = true;
        if (value == this._summessage)
          return;
        this._summessage = value;
        this.NotifyPropertyChanged("SumMessage");
      }
    }

    public virtual long Reserved1
    {
      get
      {
        return this._reserved1;
      }
      set
      {
        this._isreserved1 = true;
        if (value == this._reserved1)
          return;
        this._reserved1 = value;
        this.NotifyPropertyChanged("Reserved1");
      }
    }

    public virtual double Reserved2
    {
      get
      {
        return this._reserved2;
      }
      set
      {
        this._isreserved2 = true;
        // NaN never equals itself, so assigning NaN when the field already holds NaN still stores
        // it and raises PropertyChanged on every call. Also, 0.0 equals -0.0, so switching between
        // them is ignored.
        if (value == this._reserved2)
          return;
        this._reserved2 = value;
        this.NotifyPropertyChanged("Reserved2");
      }
    }

    public virtual long Reserved3
    {
      get
      {
        return this._reserved3;
      }
      set
      {
        this._isreserved3 = true;
        if (value == this._reserved3)
          return;
        this._reserved3 = value;
        this.NotifyPropertyChanged("Reserved3");
      }
    }

    public virtual double Reserved4
    {
      get
      {
        return this._reserved4;
      }
      set
      {
        this._isreserved4 = true;
        if (value == this._reserved4)
          return;
        this._reserved4 = value;
        this.NotifyPropertyChanged("Reserved4");
      }
    }

    public virtual long Reserved5
    {
      get
      {
        return this._reserved5;
      }
      set
      {
        this._isreserved5 = true;
        if (value == this._reserved5)
          return;
        this._reserved5 = value;
        this.NotifyPropertyChanged("Reserved5");
      }
    }

    public virtual double Reserved6
    {
      get
      {
        return this._reserved6;
      }
      set
      {
        this._isreserved6 = true;
        if (value == this._reserved6)
          return;
        this._reserved6 = value;
        this.NotifyPropertyChanged("Reserved6");
      }
    }

    public virtual DateTime LastUpdateTime
    {
      get
      {
        return this._lastupdatetime;
      }
      set
      {
        this._islastupdatetime = true;
        // This uses the same tick-only comparison as ReportDate, so a change of Kind alone is
        // neither stored nor announced.
        if (!(value != this._lastupdatetime))
          return;
        this._lastupdatetime = value;
        this.NotifyPropertyChanged("LastUpdateTime");
      }
    }

    /// <summary>
    /// The Is... properties expose the flags directly. Setting one writes only the flag, without
    /// touching the value or raising any event. A caller can therefore clear a flag after acting on
    /// it, or mark a field as set without assigning it.
    /// </summary>
    public bool IsKeywordID
    {
      get
      {
        return this._iskeywordid;
      }
      set
      {
        this._iskeywordid = value;
      }
    }

    public bool IsPlanID
    {
      get
      {
        return this._isplanid;
      }
      set
      {
        this._isplanid = value;
      }
    }

    public bool IsGroupID
    {
      get
      {
        return this._isgroupid;
      }
      set
      {
        this._isgroupid = value;
      }
    }

    public bool IsIdeaID
    {
      get
      {
        return this._isideaid;
      }
      set
      {
        this._isideaid = value;
      }
    }

    public bool IsReportDate
    {
      get
      {
        return this._isreportdate;
      }
      set
      {
        this._isreportdate = value;
      }
    }

    public bool IsDeviceType
    {
      get
      {
        return this._isdevicetype;
      }
      set
      {
        this._isdevicetype = value;
      }
    }

    public bool IsUsefulConversation
    {
      get
      {
        return this._isusefulconversation;
      }
      set
      {
        this._isusefulconversation = value;
      }
    }

    public bool IsSumConversation
    {
      get
      {
        return this._issumconversation;
      }
      set
      {
        this._issumconversation = value;
      }
    }

    public bool IsUsefulCustomer
    {
      get
      {
        return this._isusefulcustomer;
      }
      set
      {
        this._isusefulcustomer = value;
      }
    }

    public bool IsSumCustomer
    {
      get
      {
        return this._issumcustomer;
      }
      set
      {
        this._issumcustomer = value;
      }
    }

    public bool IsMessage
    {
      get
      {
        return this._ismessage;
      }
      set
      {
        this._ismessage = value;
      }
    }

    public bool IsSumMessage
    {
      get
      {
        return this._issummessage;
      }
      set
      {
        this._issummessage = value;
      }
    }

    public bool IsReserved1
    {
      get
      {
        return this._isreserved1;
      }
      set
      {
        this._isreserved1 = value;
      }
    }

    public bool IsReserved2
    {
      get
      {
        return this._isreserved2;
      }
      set
      {
        this._isreserved2 = value;
      }
    }

    public bool IsReserved3
    {
      get
      {
        return this._isreserved3;
      }
      set
      {
        this._isreserved3 = value;
      }
    }

    public bool IsReserved4
    {
      get
      {
        return this._isreserved4;
      }
      set
      {
        this._isreserved4 = value;
      }
    }

    public bool IsReserved5
    {
      get
      {
        return this._isreserved5;
      }
      set
      {
        this._isreserved5 = value;
      }
    }

    public bool IsReserved6
    {
      get
      {
        return this._isreserved6;
      }
      set
      {
        this._isreserved6 = value;
      }
    }

    public bool IsLastUpdateTime
    {
      get
      {
        return this._islastupdatetime;
      }
      set
      {
        this._islastupdatetime = value;
      }
    }

    /// <summary>
    /// The Set... methods store the value only: the flag stays as it was and PropertyChanged is not
    /// raised. A value loaded this way therefore looks unassigned to anyone reading the Is...
    /// flags, unless a flag was already true.
    /// </summary>
    public void SetKeywordID(long keywordid)
    {
      this._keywordid = keywordid;
    }

    public void SetPlanID(long planid)
    {
      this._planid = planid;
    }

    public void SetGroupID(long groupid)
    {
      this._groupid = groupid;
    }

    public void SetIdeaID(long ideaid)
    {
      this._ideaid = ideaid;
    }

    public void SetReportDate(DateTime reportdate)
    {
      this._reportdate = reportdate;
    }

    public void SetDeviceType(BidEnum.EDeviceType devicetype)
    {
      this._devicetype = devicetype;
    }

    public void SetUsefulConversation(long usefulconversation)
    {
      this._usefulconversation = usefulconversation;
    }

    public void SetSumConversation(long sumconversation)
    {
      this._sumconversation = sumconversation;
    }

    public void SetUsefulCustomer(long usefulcustomer)
    {
      this._usefulcustomer = usefulcustomer;
    }

    public void SetSumCustomer(long sumcustomer)
    {
      this._sumcustomer = sumcustomer;
    }

    public void SetMessage(long message)
    {
      this._message = message;
    }

    public void SetSumMessage(long summessage)
    {
      this._summessage = summessage;
    }

    public void SetReserved1(long reserved1)
    {
      this._reserved1 = reserved1;
    }

    public void SetReserved2(double reserved2)
    {
      this._reserved2 = reserved2;
    }

    public void SetReserved3(long reserved3)
    {
      this._reserved3 = reserved3;
    }

    public void SetReserved4(double reserved4)
    {
      this._reserved4 = reserved4;
    }

    public void SetReserved5(long reserved5)
    {
      this._reserved5 = reserved5;
    }

    public void SetReserved6(double reserved6)
    {
      this._reserved6 = reserved6;
    }

    public void SetLastUpdateTime(DateTime lastupdatetime)
    {
      this._lastupdatetime = lastupdatetime;
    }

    /// <summary>
    /// Raised only by the value property setters, with the property name as the argument. The
    /// Set... methods, the Is... setters and the constructor never raise it.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    protected void NotifyPropertyChanged(string info)
    {
      // With no subscribers, the notification is simply dropped.
      if (this.PropertyChanged == null)
        return;
      this.PropertyChanged((object) this, new PropertyChangedEventArgs(info));
    }

    /// <summary>
    /// Joins KeywordID, ReportDate and DeviceType with no separator, and the date is formatted with
    /// the current culture. Hashing is built on this text; Equals compares the same three fields.
    /// Other fields play no part.
    /// </summary>
    public override string ToString()
    {
      // For example, KeywordID 12 yields "12", then the date's culture text, then the enum's
      // member name. An enum value with no named member prints as its number. The default date
      // text stops at whole seconds, so dates that differ only below a second give the same text.
      return this.KeywordID.ToString() + (object) this.ReportDate + (object) this.DeviceType;
    }

    public override int GetHashCode()
    {
      // Equal records share keyword, date ticks and device, so their texts and hashes match. The
      // reverse need not hold, because the text drops fractions of a second and has no separator.
      // Changing KeywordID, ReportDate or DeviceType while the object sits in a hashed collection
      // changes its hash.
      return this.ToString().GetHashCode();
    }

    /// <summary>
    /// Two records are equal only when the other object's runtime type is exactly
    /// MCustomReportBase, so a derived instance never equals anything through this check. Beyond
    /// that, equality is decided by comparing KeywordID, ReportDate and DeviceType. Changes to any
    /// field other than KeywordID, ReportDate or DeviceType leave equality and the hash unchanged.
    /// </summary>
    public override bool Equals(object obj)
    {
      // The type test looks only at obj, so whether this instance is itself derived does not
      // affect this check.
      if (obj == null || typeof (MCustomReportBase) != obj.GetType())
        return false;
      MCustomReportBase other = (MCustomReportBase) obj;
      // The comparison reads through the virtual properties, so a subclass override of KeywordID,
      // ReportDate or DeviceType changes what is compared.
      return this.KeywordID == other.KeywordID && this.ReportDate == other.ReportDate && this.DeviceType == other.DeviceType;
    }

    /// <summary>
    /// Each named member of ECustomReport maps to the property name of the same spelling. Any other
    /// value, such as an integer cast to the enum, falls to the default branch.
    /// </summary>
    public static string GetColumnString(ECustomReport column)
    {
      switch (column)
      {
        case ECustomReport.KeywordID:
          return "KeywordID";
        case ECustomReport.PlanID:
          return "PlanID";
        case ECustomReport.GroupID:
          return "GroupID";
        case ECustomReport.IdeaID:
          return "IdeaID";
        case ECustomReport.ReportDate:
          return "ReportDate";
        case ECustomReport.DeviceType:
          return "DeviceType";
        case ECustomReport.UsefulConversation:
          return "UsefulConversation";
        case ECustomReport.SumConversation:
          return "SumConversation";
        case ECustomReport.UsefulCustomer:
          return "UsefulCustomer";
        case ECustomReport.SumCustomer:
          return "SumCustomer";
        case ECustomReport.Message:
          return "Message";
        case ECustomReport.SumMessage:
          return "SumMessage";
        case ECustomReport.Reserved1:
          return "Reserved1";
        case ECustomReport.Reserved2:
          return "Reserved2";
        case ECustomReport.Reserved3:
          return "Reserved3";
        case ECustomReport.Reserved4:
          return "Reserved4";
        case ECustomReport.Reserved5:
          return "Reserved5";
        case ECustomReport.Reserved6:
          return "Reserved6";
        case ECustomReport.LastUpdateTime:
          return "LastUpdateTime";
        default:
          // A plain Exception with a fixed message is thrown. It does not carry the offending
          // column value.
          throw new Exception("ConnOperation.UpdateTableNames的列名获取失败");
      }
    }

    public MCustomReportBase Copy()
    {
      // Values are assigned through the property setters, so every Is... flag on the copy ends up
      // true, whatever the source's flags were. The new object has no subscribers yet, so the
      // changes reach no one. The copy is always a plain MCustomReportBase, even when called on a
      // subclass, and it hashes the same as the source.
      return new MCustomReportBase()
      {
        KeywordID = this.KeywordID,
        PlanID = this.PlanID,
        GroupID = this.GroupID,
        IdeaID = this.IdeaID,
        ReportDate = this.ReportDate,
        DeviceType = this.DeviceType,
        UsefulConversation = this.UsefulConversation,
        SumConversation = this.SumConversation,
        UsefulCustomer = this.UsefulCustomer,
        SumCustomer = this.SumCustomer,
        Message = this.Message,
        SumMessage = this.SumMessage,
        Reserved1 = this.Reserved1,
        Reserved2 = this.Reserved2,
        Reserved3 = this.Reserved3,
        Reserved4 = this.Reserved4,
        Reserved5 = this.Reserved5,
        Reserved6 = this.Reserved6,
        LastUpdateTime = this.LastUpdateTime
      };
    }

    public MCustomReportBase()
    {
      // Every flag starts false, so a new object reports no field as assigned until a property
      // setter or an Is... setter runs.
      this._iskeywordid = false;
      this._isplanid = false;
      this._isgroupid = false;
      this._isideaid = false;
      this._isreportdate = false;
      this._isdevicetype = false;
      this._isusefulconversation = false;
      this._issumconversation = false;
      this._isusefulcustomer = false;
      this._issumcustomer = false;
      this._ismessage = false;
      this._issummessage = false;
      this._isreserved1 = false;
      this._isreserved2 = false;
      this._isreserved3 = false;
      this._isreserved4 = false;
      this._isreserved5 = false;
      this._isreserved6 = false;
      this._islastupdatetime = false;
    }
  }
}
