/*
 * Holds one tab as an Int64 TabID, a TabName string, an IDType enum value and a TabColor string.
 * Each value has a flag that records whether its property setter has run. Setters set the flag on
 * every assignment and raise PropertyChanged only when the new value differs. The SetX methods
 * store a value silently, leaving the flag and the event untouched. ToString, GetHashCode and
 * Equals all derive from TabID alone, so two tabs with the same TabID compare equal whatever their
 * name, type or colour. Copy rebuilds a tab through the setters.
 */
using System;
using Pro.BidQH360.Model.BidData.ColumnName;
using System.ComponentModel;
using System.Windows;

namespace Pro.BidQH360.Model.BidData
{
    public class MTabsBase : INotifyPropertyChanged
    {
        protected Int64 _tabid;
        protected String _tabname;
        protected Pro.BidQH360.Enum.QH360Enum.TabType _idtype;
        protected String _tabcolor;
        /// <summary>
        /// These four flags start false in the constructor. They turn true only through a property
        /// setter or a direct write to the IsX properties.
        /// </summary>
        protected Boolean _istabid;
        protected Boolean _istabname;
        protected Boolean _isidtype;
        protected Boolean _istabcolor;

        public virtual Int64 TabID
        {
            get { return _tabid; }
            set
            { _istabid = true; if (value != _tabid) { _tabid = value; NotifyPropertyChanged("TabID"); } }
        }

        public virtual String TabName
        {
            get { return _tabname; }
            // The string != operator compares contents, so assigning equal text or null over null
            // raises no event but still sets IsTabName.
            set
            { _istabname = true; if (value != _tabname) { _tabname = value; NotifyPropertyChanged("TabName"); } }
        }

        public virtual Pro.BidQH360.Enum.QH360Enum.TabType IDType
        {
            get { return _idtype; }
            // The event goes out only when the enum value changes. Assigning the current value
            // still marks IsIDType.
            set
            { _isidtype = true; if (value != _idtype) { _idtype = value; NotifyPropertyChanged("IDType"); } }
        }

        public virtual String TabColor
        {
            get { return _tabcolor; }
            set
            { _istabcolor = true; if (value != _tabcolor) { _tabcolor = value; NotifyPropertyChanged("TabColor"); } }
        }


        /// <summary>
        /// These flags are writable, so callers can clear them after handling a change.
        /// </summary>
        public bool IsTabID
        {
            get { return _istabid; }
            set { _istabid = value; }
        }
        public bool IsTabName
        {
            get { return _istabname; }
            set { _istabname = value; }
        }
        public bool IsIDType
        {
            get { return _isidtype; }
            set { _isidtype = value; }
        }
        public bool IsTabColor
        {
            get { return _istabcolor; }
            set { _istabcolor = value; }
        }


        /// <summary>
        /// Bypasses IsTabID and PropertyChanged. This lets a value be stored without it counting as
        /// set through the property.
        /// </summary>
        public void SetTabID(Int64 tabid)
        {

            _tabid = tabid;
        }

        public void SetTabName(String tabname)
        {

            _tabname = tabname;
        }

        public void SetIDType(Pro.BidQH360.Enum.QH360Enum.TabType idtype)
        {

            _idtype = idtype;
        }

        public void SetTabColor(String tabcolor)
        {

            _tabcolor = tabcolor;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Returns TabID as text. GetHashCode and Equals build on this, so identity rests on TabID
        /// alone.
        /// </summary>
        public override string ToString()
        {
            return this.TabID.ToString();
        }

        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// A null argument or a different runtime type gives false. Otherwise it compares the
        /// hashes of the TabID strings, so a tab with TabID 7 equals any other MTabsBase with TabID
        /// 7.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this.GetType() != obj.GetType()) return false;
            return this.GetHashCode() == obj.GetHashCode();
        }

        /// <summary>
        /// Returns the name of one of the four columns. Any other enum value throws.
        /// </summary>
        public static String GetColumnString(ColumnName.ETabs column)
        {
            switch (column)
            {
                case ColumnName.ETabs.TabID:
                    return "TabID";
                case ColumnName.ETabs.TabName:
                    return "TabName";
                case ColumnName.ETabs.IDType:
                    return "IDType";
                case ColumnName.ETabs.TabColor:
                    return "TabColor";

                default:
                    throw new Exception("Unknown column!");

            }
        }


        /// <summary>
        /// Each assignment goes through its setter, so the copy has all four flags true. It raises
        /// PropertyChanged for each value that differs from the defaults, though no handler is
        /// attached yet.
        /// </summary>
        public MTabsBase Copy()
        {
            MTabsBase toreturn = new MTabsBase();

            toreturn.TabID = this.TabID;
            toreturn.TabName = this.TabName;
            toreturn.IDType = this.IDType;
            toreturn.TabColor = this.TabColor;



            return toreturn;
        }



        /// <summary>
        /// All four flags start false. Only property setters or the IsX properties change them.
        /// </summary>
        public MTabsBase()
        {

            _istabid = false;
            _istabname = false;
            _isidtype = false;
            _istabcolor = false;

        }
    }
}
