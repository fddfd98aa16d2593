/*
 * Holds one database-version record (an ID, a database version, a program version and an update
 * time) as a bindable model that tracks which fields were assigned. Each property setter marks its
 * Is flag true on every assignment and raises PropertyChanged only when the value differs. The Set
 * methods write the backing field alone, with no flag and no event. Values loaded through the Set
 * methods and later edits made through the properties therefore let the Is flags single out the
 * fields touched after loading. Identity rests on DatabaseID alone, through ToString, GetHashCode
 * and Equals.
 */
using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidReport
{
    public class MDBVersionBase : INotifyPropertyChanged
    {
        #region 属性

        /// <summary>
        /// Backing fields for the four values; the Set methods write these directly, bypassing
        /// change tracking and events.
        /// </summary>
        protected string _databaseid;
        protected string _databasever;
        protected string _programver;
        protected DateTime _updatetime;
        /// <summary>
        /// Change flags, each set true by its property setter; only the Is properties can set one
        /// back to false.
        /// </summary>
        protected bool _isdatabaseid;
        protected bool _isdatabasever;
        protected bool _isprogramver;
        protected bool _isupdatetime;

        /// <summary>
        ///  数据库识别ID
        /// </summary>
        public virtual string DatabaseID
        {
            get { return _databaseid; }
            set
            {
                // The flag is raised before the comparison, so assigning the current value still
                // counts as a change even though no event fires; for example, assigning "a" to a
                // DatabaseID that is already "a" raises no PropertyChanged, yet IsDatabaseID
                // becomes true.
                _isdatabaseid = true;
                if (value != _databaseid)
                {
                    _databaseid = value;
                    NotifyPropertyChanged("DatabaseID");
                }
            }
        }

        /// <summary>
        ///  数据库版本（暂不自动更新）
        /// </summary>
        public virtual string DataBaseVer
        {
            get { return _databasever; }
            set
            {
                _isdatabasever = true;
                if (value != _databasever)
                {
                    _databasever = value;
                    NotifyPropertyChanged("DataBaseVer");
                }
            }
        }

        /// <summary>
        ///  程序版本（暂不自动更新）
        /// </summary>
        public virtual string ProgramVer
        {
            get { return _programver; }
            set
            {
                _isprogramver = true;
                if (value != _programver)
                {
                    _programver = value;
                    NotifyPropertyChanged("ProgramVer");
                }
            }
        }

        /// <summary>
        ///  更新时间（自动更新，跳过上传）
        /// </summary>
        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set
            {
                _isupdatetime = true;
                // DateTime inequality compares ticks only, so the same instant with a different
                // Kind counts as unchanged and raises no event.
                if (value != _updatetime)
                {
                    _updatetime = value;
                    NotifyPropertyChanged("UpdateTime");
                }
            }
        }

        /// <summary>
        ///  数据库识别ID是否被改动过，true表示改动过
        /// </summary>
        public bool IsDatabaseID
        {
            get { return _isdatabaseid; }
            set { _isdatabaseid = value; }
        }

        /// <summary>
        ///  数据库版本（暂不自动更新）是否被改动过，true表示改动过
        /// </summary>
        public bool IsDataBaseVer
        {
            get { return _isdatabasever; }
            set { _isdatabasever = value; }
        }

        /// <summary>
        ///  程序版本（暂不自动更新）是否被改动过，true表示改动过
        /// </summary>
        public bool IsProgramVer
        {
            get { return _isprogramver; }
            set { _isprogramver = value; }
        }

        /// <summary>
        ///  更新时间（可手动可自动更新）是否被改动过，true表示改动过
        /// </summary>
        public bool IsUpdateTime
        {
            get { return _isupdatetime; }
            set { _isupdatetime = value; }
        }

        #endregion

        #region Set数据值，只有在第一次获取初始化数量使用（因为涉及到数据库改动判断）

        /// <summary>
        ///  设置数据库识别ID的值
        /// </summary>
        public void SetDatabaseID(string databaseid)
        {
            // Writes the field without touching IsDatabaseID or raising PropertyChanged, so a
            // value loaded here is not reported as modified.
            _databaseid = databaseid;
        }

        /// <summary>
        ///  设置数据库版本（暂不自动更新）的值
        /// </summary>
        public void SetDataBaseVer(string databasever)
        {
            _databasever = databasever;
        }

        /// <summary>
        ///  设置程序版本（暂不自动更新）的值
        /// </summary>
        public void SetProgramVer(string programver)
        {
            _programver = programver;
        }

        /// <summary>
        ///  设置更新时间（自动更新，跳过上传）的值
        /// </summary>
        public void SetUpdateTime(DateTime updatetime)
        {
            _updatetime = updatetime;
        }

        #endregion

        /// <summary>
        /// 属性值变更的句柄
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 执行一次属性改变
        /// </summary>
        /// <param name="info">改变的属性</param>
        protected void NotifyPropertyChanged(String info)
        {
            // Raises the event only when at least one handler is attached; with none, the call
            // does nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// 获取对象哈希值的字串
        /// </summary>
        public override string ToString()
        {
            // The ID string is the identity key for GetHashCode and Equals; a null DatabaseID
            // makes this call, and with it hashing and equality, throw NullReferenceException.
            return this.DatabaseID.ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Any MDBVersionBase, including a subclass instance, matches when it has the same ID.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (null == obj || !(obj is MDBVersionBase))
                return false;

            // Compares this ID's string hash with the hash obj computes for itself; for example,
            // two records with DatabaseID "x" compare equal whatever their version and time fields
            // hold.
            return (GetHashCode() == obj.GetHashCode());
        }

        /// <summary>
        /// 通过ColumnName字段枚举获取ColumnName字符串名称
        /// </summary>
        public static String GetColumnString(Pro.BidShenma.Model.BidReport.ColumnName.EDBVersion column)
        {
            // Each listed enum value returns the matching property name; any other value falls
            // through to the exception below.
            switch (column)
            {
                case Pro.BidShenma.Model.BidReport.ColumnName.EDBVersion.DatabaseID:
                    return "DatabaseID";
                case Pro.BidShenma.Model.BidReport.ColumnName.EDBVersion.DataBaseVer:
                    return "DataBaseVer";
                case Pro.BidShenma.Model.BidReport.ColumnName.EDBVersion.ProgramVer:
                    return "ProgramVer";
                case Pro.BidShenma.Model.BidReport.ColumnName.EDBVersion.UpdateTime:
                    return "UpdateTime";
            }
            throw new Exception("获取ColumnName失败");
        }

        /// <summary>
        /// 复制对象数据
        /// </summary>
        /// <returns>复制出来的对象</returns>
        public MDBVersionBase Copy()
        {
            // The copy is filled through the property setters, so every Is flag on it is true
            // whatever the source's flags were, and no event fires because the new object has no
            // handlers yet; the result is a plain MDBVersionBase even when called on a subclass.
            MDBVersionBase modelT = new MDBVersionBase();
            modelT.DatabaseID = this.DatabaseID;
            modelT.DataBaseVer = this.DataBaseVer;
            modelT.ProgramVer = this.ProgramVer;
            modelT.UpdateTime = this.UpdateTime;
            return modelT;
        }

    }
}
