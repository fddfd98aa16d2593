/*
 * Holds one day's report row for a plan: record type, report date, plan id and device type. These
 * four values are change-tracked the same way as the account model, through compare-and-flag
 * setters that raise PropertyChanged, plus Set* methods and Create that write fields silently.
 * Copy sends these four values through the setters. The daily figures are plain auto-properties
 * outside this tracking.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.Model.ShenmaReport {
    public partial class MReportDay : INotifyPropertyChanged {
        #region 属性

        /// <summary>
        /// Backing fields for the four tracked values, each paired with an Is* flag that starts
        /// false.
        /// </summary>
        private long m_DeviceType;
        private bool m_IsDeviceType = false;
        private bool m_IsPlanID = false;
        private bool m_IsRDateTime = false;
        private bool m_IsRType = false;
        private long m_PlanID;
        private DateTime m_RDateTime;
        private long m_RType;
        #endregion

        #region 属性

        /// <summary>
        /// 设置DeviceType
        /// </summary>
        public long DeviceType {
            get {
                return m_DeviceType;
            }
            set {
                // Assigning the stored value is a no-op, so the flag and the event only follow
                // real differences.
                if (value != m_DeviceType) {
                    IsDeviceType = true;
                    m_DeviceType = value;
                    NotifyPropertyChanged("DeviceType");
                }
            }
        }

        /// <summary>
        /// 获取IsDeviceType
        /// </summary>
        /// <value>
        /// 获取DeviceType
        /// </value>
        public bool IsDeviceType {
            get {
                return m_IsDeviceType;
            }
            set {
                m_IsDeviceType = value;
            }
        }

        /// <summary>
        /// 获取IsPlanID
        /// </summary>
        /// <value>
        /// 获取Plan_id
        /// </value>
        public bool IsPlanID {
            get {
                return m_IsPlanID;
            }
            set {
                m_IsPlanID = value;
            }
        }

        /// <summary>
        /// 获取IsRDateTime
        /// </summary>
        /// <value>
        /// 获取RDateTime
        /// </value>
        public bool IsRDateTime {
            get {
                return m_IsRDateTime;
            }
            set {
                m_IsRDateTime = value;
            }
        }

        /// <summary>
        /// 获取IsRType
        /// </summary>
        /// <value>
        /// 获取RType
        /// </value>
        public bool IsRType {
            get {
                return m_IsRType;
            }
            set {
                m_IsRType = value;
            }
        }

        /// <summary>
        /// 设置PlanID
        /// </summary>
        public long PlanID {
            get {
                return m_PlanID;
            }
            set {
                if (value != m_PlanID) {
                    IsPlanID = true;
                    m_PlanID = value;
                    NotifyPropertyChanged("PlanID");
                }
            }
        }

        /// <summary>
        /// 设置RDateTime
        /// </summary>
        public DateTime RDateTime {
            get {
                return m_RDateTime;
            }
            set {
                // DateTime inequality compares ticks only. Two values at the same instant but with
                // different Kind count as equal, so neither the flag nor the event fires.
                if (value != m_RDateTime) {
                    IsRDateTime = true;
                    m_RDateTime = value;
                    NotifyPropertyChanged("RDateTime");
                }
            }
        }

        /// <summary>
        /// 设置RType
        /// </summary>
        public long RType {
            get {
                return m_RType;
            }
            set {
                // RType begins at 0, so a first assignment of 0 does not raise IsRType.
                if (value != m_RType) {
                    IsRType = true;
                    m_RType = value;
                    NotifyPropertyChanged("RType");
                }
            }
        }

        #endregion
        #region 方法组

        /// <summary>
        /// 设置DeviceType
        /// </summary>
        public  void SetDeviceType(long devicetype) {
            // Writes the field without touching IsDeviceType or raising PropertyChanged, unlike
            // the DeviceType setter.
            this.m_DeviceType = devicetype;
        }

        /// <summary>
        /// 设置PlanID
        /// </summary>
        public  void SetPlanID(long planid) {
            this.m_PlanID = planid;
        }

        /// <summary>
        /// 设置RDateTime
        /// </summary>
        public  void SetRDateTime(DateTime rdatetime) {
            this.m_RDateTime = rdatetime;
        }

        /// <summary>
        /// 设置RType
        /// </summary>
        public  void SetRType(long rtype) {
            this.m_RType = rtype;
        }

        /// <summary>
        /// 复制MReportDay
        /// </summary>
        public  void Copy(MReportDay model) {
            // A null source leaves this row unchanged. The assignments go through the setters, so
            // only differing values set flags and fire events.
            if (model != null) {
                RType = model.RType;
                RDateTime = model.RDateTime;
                PlanID = model.PlanID;
                // Only the four tracked values are copied. The RCost to RCtr figures keep their
                // current values on this object.
                DeviceType = model.DeviceType;
            }
        }

        /// <summary>
        /// 实例化对象MReportDay
        /// </summary>
        /// <summary>
        /// The day's report figures: cost, cost per click, cost per thousand impressions,
        /// conversions, clicks, impressions and click rate.
        /// </summary>
        public double RCost { get; set; }
        /// <summary>
        /// These figure properties store values without comparison, without an Is* flag and without
        /// PropertyChanged. Neither Copy nor Create changes them.
        /// </summary>
        public double RCpc { get; set; }
        public double RCpm { get; set; }
        public long RConversion { get; set; }
        public long RClick { get; set; }
        public long RImpression { get; set; }
        public long RCtr { get; set; }

        /// <summary>
        /// Sets PlanID and clears the other three tracked fields directly. The date becomes
        /// default(DateTime), which is DateTime.MinValue. No flag changes and no event fires.
        /// </summary>
        public  void Create(long planid) {
            this.m_PlanID = planid;
            this.m_RType = 0;
            this.m_RDateTime = default(DateTime);
            this.m_DeviceType = 0;
        }
        #endregion


        private PropertyChangedEventHandler PropertyChangedEvent;
        /// <summary>
        /// Custom add and remove accessors swap the handler list with a compare-and-exchange retry
        /// loop. This is the same pattern as in the account model.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged {
            add {
                PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
                    // Retries until the swap succeeds against an unchanged list, so a concurrent
                    // subscription is not lost.
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedEvent, value2, handler2);
                }
                while (handler != handler2);
            }
            remove {
                PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedEvent, value2, handler2);
                }
                while (handler != handler2);
            }
        }
        /// <summary>
        /// Private here, unlike the public version in the account model, so only this class's
        /// setters raise the event.
        /// </summary>
        private void NotifyPropertyChanged(string info) {
            if (PropertyChangedEvent != null) {
                this.PropertyChangedEvent(this, new PropertyChangedEventArgs(info));
            }
        }
    }
    /*预留文件和目录，请不要创建目录和文件，并且不要修改文件中的类名称*/
    public class VReportDay : MReportDay {

    }
}
