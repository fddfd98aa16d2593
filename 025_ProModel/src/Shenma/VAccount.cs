using System;
using Pro.Common;
using Pro.Model.Enum;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// Grid row of a account: the stored row plus its selection and display values.
    /// </summary>
    public partial class VAccount : MAccount
    {
        private bool _proSelected;

        /// <summary>
        /// Whether the row is ticked in its grid.
        /// </summary>
        public bool ProSelected
        {
            get { return _proSelected; }
            set { _proSelected = value; NotifyPropertyChanged("ProSelected"); }
        }

        /// <summary>
        /// Cost of the report period, as shown.
        /// </summary>
        public long RealCost
        {
            get { return (long)Math.Round(RCost * 100); }
        }

        /// <summary>
        /// Takes the values of another row.
        /// </summary>
        public void Copy(VAccount other)
        {
            CopyValuesFrom(other);
        }

        /// <summary>
        /// Tag of what makes the row unique in its parent, so repeats can be found by the tag alone.
        /// </summary>
        public long GetRepeatTag()
        {
            return MyTools.GetRepeatTag(AccountName);
        }
    }
}
