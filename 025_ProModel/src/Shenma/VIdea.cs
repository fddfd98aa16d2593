using System;
using Pro.Common;
using Pro.Model.Enum;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// Grid row of a idea: the stored row plus its selection and display values.
    /// </summary>
    public partial class VIdea : MIdea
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
        /// Name of the plan the row belongs to (filled when the row is read for a grid).
        /// </summary>
        public string VPlanName { get; set; }

        /// <summary>
        /// Name of the group the row belongs to (filled when the row is read for a grid).
        /// </summary>
        public string VGroupName { get; set; }

        /// <summary>
        /// The platform state as shown.
        /// </summary>
        public string VOnlineStatus
        {
            get { return OnlineStatus.GetAttachBinderData(); }
        }

        /// <summary>
        /// Paused or enabled, as shown.
        /// </summary>
        public string VPause
        {
            get { return Pause.GetAttachBinderData(); }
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
        public void Copy(VIdea other)
        {
            CopyValuesFrom(other);
        }

        /// <summary>
        /// Tag of the row's own text (its parent is compared apart), as the repeat searches and the batch add read it.
        /// </summary>
        public long GetRepeatTag()
        {
            return MyTools.GetRepeatTag(Title, Description1, Description2, VisitUrl, ShowUrl);
        }
    }
}
