/*
 * Holds one tab relation as two Int64 values, TabRelationID and TabID, each paired with a flag
 * that records whether its property setter has run. Property setters set the flag even when the
 * value is unchanged, and raise PropertyChanged only when it differs. The SetX methods write the
 * field with no flag change and no event. Equality and hashing go through ToString, so only
 * TabRelationID decides identity.
 */
using System;
using Pro.BidQH360.Model.BidData.ColumnName;
using System.ComponentModel;
using System.Windows;

namespace Pro.BidQH360.Model.BidData
{
    public class MTabRelationBase : INotifyPropertyChanged
    {
        protected Int64 _tabrelationid;
        protected Int64 _tabid;
        protected Boolean _istabrelationid;
        protected Boolean _istabid;

        public virtual Int64 TabRelationID
        {
            get { return _tabrelationid; }
            // The flag is set before the comparison: on a new object, assigning 0 sets
            // IsTabRelationID to true but raises no event, since the field already holds 0.
            set
            { _istabrelationid = true; if (value != _tabrelationid) { _tabrelationid = value; NotifyPropertyChanged("TabRelationID"); } }
        }

        public virtual Int64 TabID
        {
            get { return _tabid; }
            set
            { _istabid = true; if (value != _tabid) { _tabid = value; NotifyPropertyChanged("TabID"); } }
        }


        /// <summary>
        /// These flags can be read or reset by callers without touching the stored value.
        /// </summary>
        public bool IsTabRelationID
        {
            get { return _istabrelationid; }
            set { _istabrelationid = value; }
        }
        public bool IsTabID
        {
            get { return _istabid; }
            set { _istabid = value; }
        }


        /// <summary>
        /// Writes the field without setting IsTabRelationID and without raising PropertyChanged,
        /// unlike the property setter.
        /// </summary>
        public void SetTabRelationID(Int64 tabrelationid)
        {

            _tabrelationid = tabrelationid;
        }

        public void SetTabID(Int64 tabid)
        {

            _tabid = tabid;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public override string ToString()
        {
            return this.TabRelationID.ToString();
        }

        /// <summary>
        /// Hashes the decimal text of TabRelationID, so TabID has no effect on the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Requires the same runtime type, then compares hash codes: two relations with
        /// TabRelationID 5 are equal even if their TabID values differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (this.GetType() != obj.GetType()) return false;
            return this.GetHashCode() == obj.GetHashCode();
        }

        /// <summary>
        /// Any enum value other than the two listed throws.
        /// </summary>
        public static String GetColumnString(ColumnName.ETabRelation column)
        {
            switch (column)
            {
                case ColumnName.ETabRelation.TabRelationID:
                    return "TabRelationID";
                case ColumnName.ETabRelation.TabID:
                    return "TabID";

                default:
                    throw new Exception("Unknown column!");

            }
        }


        /// <summary>
        /// Goes through the property setters, so the copy has both flags set to true. Its runtime
        /// type is MTabRelationBase even when called on a derived instance.
        /// </summary>
        public MTabRelationBase Copy()
        {
            MTabRelationBase toreturn = new MTabRelationBase();

            toreturn.TabRelationID = this.TabRelationID;
            toreturn.TabID = this.TabID;



            return toreturn;
        }



        public MTabRelationBase()
        {

            _istabrelationid = false;
            _istabid = false;

        }
    }
}
