/*
 * Provides a combo box for picking a time of day as an hour and a minute, backed by a TimeSel view
 * model that the constructor installs as its DataContext. The template's PART_HS and PART_MS list
 * views report picks to OnHourChanged and OnMinuteChanged. These mark the chosen TimeItem in
 * TimeSel and, once both an hour and a minute are marked, close the drop-down, refresh the dptime
 * text and raise TotalMinuteChanged. Opening the drop-down clears both marks. Closing it either
 * records the picked total as the fallback or, if the pick is incomplete, restores the last
 * recorded total.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pro.BidQH360.Client.Controls.UTimeRangeView
{
    public class UTimeSelector : ComboBox
    {
        static UTimeSelector()
        {
            // Makes WPF look up a default style keyed by UTimeSelector instead of the ComboBox
            // one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(UTimeSelector), new FrameworkPropertyMetadata(typeof(UTimeSelector)));
        }
        /// <summary>
        /// Total minutes of the picked time, read from and written to the TimeSel in DataContext;
        /// if DataContext has been replaced by anything else, reads give 0 and writes are dropped.
        /// </summary>
        public int TotalMinute { 
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get 
            { 
                TimeSel vm = DataContext as TimeSel;
                if (vm == null)
                    return 0;
                return vm.totalt;
            } 
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set 
            { 
                TimeSel vm = DataContext as TimeSel;
                if (vm == null)
                    return;
                vm.totalt = value;
            } 
        }
        /// <summary>
        /// Forwards to TimeSel.IsError, with the same fallback of false and dropped writes when
        /// DataContext is not a TimeSel.
        /// </summary>
        public bool IsError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                TimeSel vm = DataContext as TimeSel;
                if (vm == null)
                    return false;
                return vm.IsError;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                TimeSel vm = DataContext as TimeSel;
                if (vm == null)
                    return;
                vm.IsError=value;
            }
        }

        public UTimeSelector()
        {
            // Sets up hour items 0 to 23 and minute items 0 to 59.
            DataContext = new TimeSel(24,60);
        }
        /// <summary>
        /// Set in InitSubControl from the applied template.
        /// </summary>
        ListView _hsv;
        ListView _msv;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();        
            InitSubControl();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void InitSubControl()
        {
            _hsv = Template.FindName("PART_HS", this) as ListView;
            _msv = Template.FindName("PART_MS", this) as ListView;
            // If either part is missing, an error is logged and neither list gets a handler, so
            // picks in the drop-down no longer change the time.
            if(_hsv==null||_msv == null)
            {
                Client.Common.BidQH360ClientLog.Controls.Print.Error(MethodBase.GetCurrentMethod().Module.FullyQualifiedName
                    + MethodBase.GetCurrentMethod().DeclaringType.FullName + "." + MethodBase.GetCurrentMethod().Name + "() : Module not Found");
                return;
            }

            _hsv.SelectionChanged += OnHourChanged;
            _msv.SelectionChanged += OnMinuteChanged;
        }
        public event ValueChangeCallback TotalMinuteChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHourChanged(object sender, SelectionChangedEventArgs e)
        {
            TimeSel vm = DataContext as TimeSel;
            TimeItem item = null;
            // Only the first newly selected item is used; a change that only removes a selection
            // is ignored.
            if (vm == null||e.AddedItems ==null || e.AddedItems.Count ==0)
                return;
            item = e.AddedItems[0] as TimeItem;
            if (item == null)
                return;
            // Marks this hour and unmarks every other hour.
            vm.seth(item.t);
            // Until a minute is also marked (both are cleared when the drop-down opens), the
            // drop-down stays open and no change is reported; for example, picking hour 9 alone
            // waits for a minute.
            if(vm.sms ==null||vm.shs==null)
                return;
            // Closing with both parts marked stores this total as oldTotalMinutes, the value
            // restored after a later incomplete pick.
            vm.IsDropDownOpen = false;           
            vm.NotifyDpTime();
            TotalMinuteChanged?.Invoke(this, EventArgs.Empty);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMinuteChanged(object sender, SelectionChangedEventArgs e)
        {
            TimeSel vm = DataContext as TimeSel;
            TimeItem item = null;
            if (vm == null || e.AddedItems == null || e.AddedItems.Count ==0)
                return;
            item = e.AddedItems[0] as TimeItem;
            if (item == null)
                return;
            // Same flow as OnHourChanged, for the minute list: nothing is reported until an hour
            // is also marked.
            vm.setm(item.t);
            if (vm.sms == null || vm.shs == null)
                return;
            vm.IsDropDownOpen = false;
            vm.NotifyDpTime();
            TotalMinuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    /// <summary>
    /// One hour or minute entry: t is its number, s marks it as the picked one, and ts is its
    /// two-digit text.
    /// </summary>
    public class TimeItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Setting the number raises a change for ts, the text derived from it.
        /// </summary>
        public int t {[MethodImpl(MethodImplOptions.NoInlining)] get { return _t; } [MethodImpl(MethodImplOptions.NoInlining)] set { _t = value; NotifyPropertyChanged(("ts")); } }
        public bool s { [MethodImpl(MethodImplOptions.NoInlining)] get { return _s; } [MethodImpl(MethodImplOptions.NoInlining)] set { _s = value; NotifyPropertyChanged(("s")); } }
        public bool e { [MethodImpl(MethodImplOptions.NoInlining)] get { return _e; } [MethodImpl(MethodImplOptions.NoInlining)] set { _e = value; NotifyPropertyChanged(("e")); } }

        /// <summary>
        /// Pads numbers below 10 with a leading zero, so 5 gives "05" and 23 gives "23"; the setter
        /// parses text back into t and ignores text that is not an integer.
        /// </summary>
        public string ts { [MethodImpl(MethodImplOptions.NoInlining)] get { return t-10 >=0 ? t.ToString() : "0" + t.ToString(); } [MethodImpl(MethodImplOptions.NoInlining)] set { int i; if (Int32.TryParse(value, out i)) { t = i; NotifyPropertyChanged(("ts")); } } }
        public event PropertyChangedEventHandler PropertyChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public TimeItem()
        {
            _e = true;
        }

        int _t;
        bool _s;
        bool _e;
    }
    /// <summary>
    /// Hour and minute lists with selection marks; seth and setm leave at most one item marked per
    /// list, and shs and sms return the first marked one.
    /// </summary>
    public class TimeSel : INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeSel(int hn,int mn)
        {
            _hs = new List<TimeItem>();
            _ms = new List<TimeItem>();
            for(int i =0;i<hn;i++)
            {
                hs.Add(new TimeItem() { s = false, t =i });
            }
            for(int i =0;i<mn;i++)
            {
                ms.Add(new TimeItem() { s = false, t = i });
            }
        }
        /// <summary>
        /// Reads as hour*60 + minute, e.g. hour 13 and minute 5 give 785, or 0 while either part is
        /// unmarked.
        /// </summary>
        public int totalt          
        { 
            [MethodImpl(MethodImplOptions.NoInlining)] 
            get 
            {
                int tmp = 0;
                if (shs == null || sms == null)
                    return 0;
                tmp += shs.t * 60;
                tmp += sms.t;
                return tmp; 
            } 
            [MethodImpl(MethodImplOptions.NoInlining)] 
            set 
            {
                // Splits the total the other way, 785 into 13 and 5; a total with no matching
                // item, such as 1500 (hour 25) or a negative one, leaves that list unmarked.
                int h = value/60;
                int m = value%60;
                seth(h);
                setm(m);
                // Closing the drop-down here restores oldTotalMinutes when a part is unmarked, so
                // an out-of-range total falls back to the last complete time.
                NotifyDpTime();              
            } 
        }
        public List<TimeItem> hs { [MethodImpl(MethodImplOptions.NoInlining)] get => _hs; }
        public List<TimeItem> ms { [MethodImpl(MethodImplOptions.NoInlining)] get => _ms; }
        /// <summary>
        /// Linear scan for the marked hour; null when none is marked.
        /// </summary>
        public TimeItem shs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                foreach (TimeItem item in hs)
                    if (item.s)
                        return item;
                return null;
            }
        }
        public TimeItem sms
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                foreach(TimeItem item in ms)
                    if (item.s)
                        return item;
                return null;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void seth(int sh = -1)
        {
            foreach(TimeItem item in hs)
            {
                if (item.t == sh)
                    item.s = true;
                else
                    item.s = false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setm(int sm = -1)
        {
            foreach (TimeItem item in ms)
            {
                if(item.t ==sm)
                    item.s = true;
                else
                    item.s = false;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeItem geth(int sh = -1)
        {
            foreach (TimeItem item in hs)
            {
                if (item.t == sh)
                    return item;
            }
            return new TimeItem();
        }
    
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeItem getm(int sm = -1)
        {
            foreach (TimeItem item in ms)
            {
                if (item.t == sm)
                    return item;
            }
            return new TimeItem();
        }
        /// <summary>
        /// Display text such as "13:05", or empty until both parts are marked.
        /// </summary>
        public string dptime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (shs == null || sms == null)
                    return String.Empty;
                return shs.ts + ":" + sms.ts;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyDpTime()
        {
            NotifyPropertyChanged("dptime");
            IsDropDownOpen = false;
        }
        /// <summary>
        /// True unmarks both parts so a fresh hour and minute must be picked; false or null records
        /// the current total when complete and otherwise restores oldTotalMinutes, so setting false
        /// after only hour 8 is marked reverts to the previous time.
        /// </summary>
        public bool? IsDropDownOpen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                return _idp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _idp = value;
                if (_idp == true)
                    ClearSelection();
                else
                {
                    if (shs == null || sms == null)
                        totalt = oldTotalMinutes;
                    else
                        oldTotalMinutes = totalt;
                }
                NotifyPropertyChanged("IsDropDownOpen");
            }
        }
        /// <summary>
        /// Raises a change on every set, even when the value is the same.
        /// </summary>
        public bool IsError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _iserror; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _iserror = value;
                NotifyPropertyChanged("IsError");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearSelection()
        {
            if (shs != null)
                shs.s = false;
            if(sms!=null)
                sms.s = false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        /// <summary>
        /// Last complete total, taken when the drop-down closes with both parts marked; starts at
        /// 0, which maps to 00:00.
        /// </summary>
        int oldTotalMinutes;
        /// <summary>
        /// Starts null, which IsDropDownOpen handles the same way as false.
        /// </summary>
        bool? _idp;
        bool _iserror;
        readonly List<TimeItem> _hs;
        readonly List<TimeItem> _ms;
    }
}
