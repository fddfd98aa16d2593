/*
 * Holds one report file record (account, report type, level and summary codes, storage path and
 * name, date range and timestamps) as a bindable object that also tracks which values have been
 * changed. Each data property's setter compares the incoming value with the stored field and, only
 * when they differ, sets the matching _is flag, stores the value and raises PropertyChanged with
 * the property name. The Set methods and Create write fields directly and bypass both the flags
 * and the event, while Copy goes through the public setters. The Is properties expose the flags so
 * callers can read or reset them independently of the values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.Model.ShenmaReport
{
    /// <summary>
    /// 报表文件
    /// </summary>
    public class MReportFile : INotifyPropertyChanged
    {
        #region 定义变量

        /// <summary>
        /// 定义变量
        /// </summary>
        private Int64 _AccountID;                       // 启动报告的账户ID
        private String _AccountName;                    // 启动报告的账户名称
        private DateTime _CreateTime;                   // 建立日期
        private DateTime _EndData;                      // 报告结束日期
        private string _FileName;                       // 文件名
        private string _FilePath;                       // 存储位置
        /// <summary>
        /// Each _is flag is set to true by its property's public setter when a differing value
        /// arrives, and is otherwise changed only through its Is property. Neither Create nor the
        /// Set methods touch these flags, so they can stay true after a reset.
        /// </summary>
        private bool _isAccountID;                      // 是否赋值了关联的账户ID
        private bool _isAccountName;                    // 是否赋值了关联的账户名
        private bool _isCreateTime;                     // 是否赋值了关联的建立日期
        private bool _isEndData;                        // 是否赋值了关联的报告结束日期
        private bool _isFileName;                       // 是否赋值了关联的文件名
        private bool _isFilePath;                       // 是否赋值了关联的存储位置
        private bool _isReportLevel;                    // 是否赋值了关联的报表层级（由Pro.Constants.ShenmaReport.ReportLevelEnum定义）
        private bool _isReportSummaryType;              // 是否赋值了关联的报表汇总方式（由Pro.Constants.ShenmaReport.ReportSummaryTypeEnum定义）
        private bool _isReportType;                     // 是否赋值了关联的报表类型（由Pro.Constants.ShenmaReport.ReportTypeEnum定义）
        private bool _isReportuuid;                     // 是否赋值了关联的Uuid（唯一标识）
        private bool _isStartDate;                      // 是否赋值了关联的报告起始日期
        private bool _isUpdateTime;                     // 是否赋值了关联的更新日期
        private Int64 _ReportLevel;                     // 报表层级（由Pro.Constants.ShenmaReport.ReportLevelEnum定义）
        private Int64 _ReportSummaryType;               // 报表汇总方式（由Pro.Constants.ShenmaReport.ReportSummaryTypeEnum定义）
        private Int64 _ReportType;                      // 报表类型（由Pro.Constants.ShenmaReport.ReportTypeEnum定义）
        private String _Reportuuid;                     // Uuid（唯一标识）
        private DateTime _StartDate;                    // 报告起始日期
        private DateTime _UpdateTime;                   // 更新日期

        #endregion

        #region 属性

        /// <summary>
        /// 属性处理
        /// </summary>
        public Int64 AccountID
        {
            // The MethodImpl hint only asks the JIT to inline the accessor; the behaviour is the
            // same without it.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _AccountID;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                // The flag and the event depend on the value changing, not on the setter being
                // called. On a new instance _AccountID is 0, so assigning 0 leaves IsAccountID
                // false and raises nothing, while assigning 42 sets the flag and notifies once.
                if (value != _AccountID)
                {
                    _isAccountID = true;
                    _AccountID = value;
                    NotifyPropertyChanged("AccountID");
                }
            }
        }
        public String AccountName
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _AccountName;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                // String != compares contents, so assigning an equal string, or null when the
                // field is already null, is treated as no change.
                if (value != _AccountName)
                {
                    _isAccountName = true;
                    _AccountName = value;
                    NotifyPropertyChanged("AccountName");
                }
            }
        }
        public DateTime CreateTime
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _CreateTime;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                // DateTime != compares ticks only and ignores Kind, so a value with the same ticks
                // but a different Kind does not count as a change and neither the field nor the
                // flag is updated.
                if (value != _CreateTime)
                {
                    _isCreateTime = true;
                    _CreateTime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }
        public DateTime EndData
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _EndData;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                // A new instance holds default(DateTime), so assigning DateTime.MinValue is not
                // recorded as a change and IsEndData stays false.
                if (value != _EndData)
                {
                    _isEndData = true;
                    _EndData = value;
                    NotifyPropertyChanged("EndData");
                }
            }
        }
        public string FileName
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _FileName;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                // An empty string and null are different values here, so changing null to an empty
                // string sets IsFileName and raises the event.
                if (value != _FileName)
                {
                    _isFileName = true;
                    _FileName = value;
                    NotifyPropertyChanged("FileName");
                }
            }
        }
        public string FilePath
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _FilePath;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                // The path is stored exactly as given, with no normalisation or existence check,
                // so two strings naming the same location but written differently count as a
                // change.
                if (value != _FilePath)
                {
                    _isFilePath = true;
                    _FilePath = value;
                    NotifyPropertyChanged("FilePath");
                }
            }
        }
        /// <summary>
        /// Writing IsAccountID changes only the flag: no event is raised and AccountID keeps its
        /// value. After being cleared, the flag stays false until AccountID is next assigned a
        /// different value.
        /// </summary>
        public bool IsAccountID
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _isAccountID;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                _isAccountID = value;
            }
        }
        public bool IsAccountName
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _isAccountName;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                _isAccountName = value;
            }
        }
        public bool IsCreateTime
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _isCreateTime;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                _isCreateTime = value;
            }
        }
        public bool IsEndData
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _isEndData;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                _isEndData = value;
            }
        }
        public bool IsFileName
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _isFileName;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                _isFileName = value;
            }
        }
        public bool IsFilePath
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _isFilePath;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                _isFilePath = value;
            }
        }
        public bool IsReportLevel
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _isReportLevel;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                _isReportLevel = value;
            }
        }
        public bool IsReportSummaryType
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _isReportSummaryType;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                _isReportSummaryType = value;
            }
        }
        public bool IsReportType
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _isReportType;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                _isReportType = value;
            }
        }
        /// <summary>
        /// Like the other Is properties, this flag can be set to true without any change to
        /// Reportuuid, so a true flag does not by itself prove that the value was assigned through
        /// the setter.
        /// </summary>
        public bool IsReportuuid
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _isReportuuid;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                _isReportuuid = value;
            }
        }
        public bool IsStartDate
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _isStartDate;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                _isStartDate = value;
            }
        }
        public bool IsUpdateTime
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _isUpdateTime;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                _isUpdateTime = value;
            }
        }
        public Int64 ReportLevel
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _ReportLevel;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                // Any Int64 is accepted. Nothing checks that the number matches a level from the
                // enum named in the field comment, so an out-of-range code is stored and flagged
                // like any other.
                if (value != _ReportLevel)
                {
                    _isReportLevel = true;
                    _ReportLevel = value;
                    NotifyPropertyChanged("ReportLevel");
                }
            }
        }
        public Int64 ReportSummaryType
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _ReportSummaryType;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                if (value != _ReportSummaryType)
                {
                    _isReportSummaryType = true;
                    _ReportSummaryType = value;
                    NotifyPropertyChanged("ReportSummaryType");
                }
            }
        }
        public Int64 ReportType
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _ReportType;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                if (value != _ReportType)
                {
                    _isReportType = true;
                    _ReportType = value;
                    NotifyPropertyChanged("ReportType");
                }
            }
        }
        public String Reportuuid
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _Reportuuid;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                // Create also writes _Reportuuid, but it does so directly. A uuid set through
                // Create therefore leaves IsReportuuid unchanged and raises no event, unlike this
                // setter.
                if (value != _Reportuuid)
                {
                    _isReportuuid = true;
                    _Reportuuid = value;
                    NotifyPropertyChanged("Reportuuid");
                }
            }
        }
        public DateTime StartDate
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _StartDate;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                if (value != _StartDate)
                {
                    // Nothing ensures that StartDate precedes EndData; each date is stored and
                    // flagged independently.
                    _isStartDate = true;
                    _StartDate = value;
                    NotifyPropertyChanged("StartDate");
                }
            }
        }
        public DateTime UpdateTime
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                return _UpdateTime;
            }

            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                if (value != _UpdateTime)
                {
                    _isUpdateTime = true;
                    // UpdateTime is not refreshed automatically when other properties change. It
                    // changes only when assigned here, through SetUpdateTime, through Copy or
                    // through Create.
                    _UpdateTime = value;
                    NotifyPropertyChanged("UpdateTime");
                }
            }
        }
        #endregion

        #region 设置内部变量的值，初始化内部变量的值

        /// <summary>
        /// 设置内部变量的值
        /// </summary>
        /// <param name="accountid"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetAccountID(Int64 accountid)
        {
            // Writes the field only: IsAccountID is left as it was and no PropertyChanged is
            // raised, so bound listeners keep showing the old value. For example, with AccountID 5
            // and IsAccountID false, SetAccountID(9) makes the getter return 9 while the flag
            // stays false.
            _AccountID = accountid;
        }

        /// <summary>
        /// 设置内部变量的值
        /// </summary>
        /// <param name="accountname"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetAccountName(String accountname)
        {
            _AccountName = accountname;
        }

        /// <summary>
        /// 设置内部变量的值
        /// </summary>
        /// <param name="createtime"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetCreateTime(DateTime createtime)
        {
            _CreateTime = createtime;
        }

        /// <summary>
        /// 设置内部变量的值
        /// </summary>
        /// <param name="enddata"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetEndData(DateTime enddata)
        {
            _EndData = enddata;
        }

        /// <summary>
        /// 设置内部变量的值
        /// </summary>
        /// <param name="filename"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetFileName(string filename)
        {
            _FileName = filename;
        }

        /// <summary>
        /// 设置内部变量的值
        /// </summary>
        /// <param name="filepath"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetFilePath(string filepath)
        {
            _FilePath = filepath;
        }

        /// <summary>
        /// 设置内部变量的值
        /// </summary>
        /// <param name="reportlevel"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetReportLevel(Int64 reportlevel)
        {
            _ReportLevel = reportlevel;
        }

        /// <summary>
        /// 设置内部变量的值
        /// </summary>
        /// <param name="reportsummarytype"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetReportSummaryType(Int64 reportsummarytype)
        {
            _ReportSummaryType = reportsummarytype;
        }

        /// <summary>
        /// 设置内部变量的值
        /// </summary>
        /// <param name="reporttype"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetReportType(Int64 reporttype)
        {
            _ReportType = reporttype;
        }

        /// <summary>
        /// 设置内部变量的值
        /// </summary>
        /// <param name="reportuuid"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetReportuuid(String reportuuid)
        {
            // As with the other Set methods, the new uuid is visible through Reportuuid
            // immediately, but IsReportuuid and any listeners are not updated.
            _Reportuuid = reportuuid;
        }

        /// <summary>
        /// 设置内部变量的值
        /// </summary>
        /// <param name="startdate"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetStartDate(DateTime startdate)
        {
            _StartDate = startdate;
        }

        /// <summary>
        /// 设置内部变量的值
        /// </summary>
        /// <param name="updatetime"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void SetUpdateTime(DateTime updatetime)
        {
            _UpdateTime = updatetime;
        }

        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="model"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Copy(MReportFile model)
        {
            // A null model is ignored and leaves this instance unchanged.
            if (model != null)
            {
                // Each assignment goes through the public setter. Only properties whose values
                // differ set their flags and raise events, in the order written here, and equal
                // values keep their current flags. For example, if both objects have AccountID 5
                // and this IsAccountID is false, it stays false after the copy. The source model's
                // flags are not copied. A handler reacting to an early event sees later properties
                // still holding their old values.
                Reportuuid = model.Reportuuid;
                AccountID = model.AccountID;
                AccountName = model.AccountName;
                ReportType = model.ReportType;
                ReportLevel = model.ReportLevel;
                ReportSummaryType = model.ReportSummaryType;
                FilePath = model.FilePath;
                FileName = model.FileName;
                StartDate = model.StartDate;
                EndData = model.EndData;
                CreateTime = model.CreateTime;
                UpdateTime = model.UpdateTime;
            }
        }

        /// <summary>
        /// 创建
        /// </summary>
        /// <param name="reportuuid">Uuid（唯一标识）</param>
        /// <param name="accountid">启动报告的账户ID</param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Create(String reportuuid, Int64 accountid)
        {
            // Resets every data field directly, bypassing the setters, so no PropertyChanged
            // events are raised and the _is flags keep whatever values they had. For example,
            // after Create("a", 7) the getters return "a" and 7, null for the account name, path
            // and file name, 0 for the three codes, and DateTime.MinValue for all four dates.
            _Reportuuid = reportuuid; // Uuid（唯一标识）
            _AccountID = accountid; // 启动报告的账户ID
            _AccountName = null; // 启动报告的账户名称
            _ReportType = 0; // 报表类型（由Pro.Constants.ShenmaReport.ReportTypeEnum定义）
            _ReportLevel = 0; // 报表层级（由Pro.Constants.ShenmaReport.ReportLevelEnum定义）
            _ReportSummaryType = 0; // 报表汇总方式（由Pro.Constants.ShenmaReport.ReportSummaryTypeEnum定义）
            _FilePath = null; // 存储位置
            _FileName = null; // 文件名
            _StartDate = default(DateTime); // 报告起始日期
            _EndData = default(DateTime); // 报告结束日期
            _CreateTime = default(DateTime); // 建立日期
            _UpdateTime = default(DateTime); // 更新日期
        }

        #endregion

        #region IInterface 成员

        /// <summary>
        /// PropertyChanged 触发的事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// PropertyChanged 触发的事件的处理函数
        /// </summary>
        /// <param name="info"></param>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void NotifyPropertyChanged(String info)
        {
            // With no subscribers the event field is null and the call does nothing. The info
            // string should match a property name exactly, because the setters pass hard-coded
            // literals. Renaming a property without updating its literal would make listeners
            // receive a name that no longer exists. Since the method is public, outside code can
            // also raise the event with any name.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        #region Class Constructor
        /// <summary>
        /// Class Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public MReportFile()
        {
        }
        #endregion
    }
}
