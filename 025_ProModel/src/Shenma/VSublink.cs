using System;
using Pro.Common;
using Pro.Model.Enum;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// Grid row of a sublink: the stored row plus its selection and display values.
    /// </summary>
    public partial class VSublink : MSublink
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
        public void Copy(VSublink other)
        {
            CopyValuesFrom(other);
        }

        /// <summary>
        /// Tag of the row's own text (its parent is compared apart), as the repeat searches and the batch add read it.
        /// </summary>
        public long GetRepeatTag()
        {
            return MyTools.GetRepeatTag(Description1, Description2, Description3, Description4, DescriptionUrl1, DescriptionUrl2, DescriptionUrl3, DescriptionUrl4);
        }

        /// <summary>
        /// Makes this a new local sublink (Tag Add) under the group.
        /// </summary>
        public void Create(string planuuid, long planid, string groupuuid, long groupid, long sublinkid, string description1, string description2, string description3, string description4, string description5, string url1, string url2, string url3, string url4, string url5, ShenmaEnum.Status pause, ShenmaEnum.SublinkDevice sublinkDevice)
        {
            Sublinkuuid = Pro.Common.MyTools.NewGuid();
            Planuuid = planuuid;
            PlanID = planid;
            Groupuuid = groupuuid;
            GroupID = groupid;
            SublinkID = sublinkid;
            Description1 = description1;
            Description2 = description2;
            Description3 = description3;
            Description4 = description4;
            Description5 = description5;
            DescriptionUrl1 = url1;
            DescriptionUrl2 = url2;
            DescriptionUrl3 = url3;
            DescriptionUrl4 = url4;
            DescriptionUrl5 = url5;
            Pause = pause;
            SublinkDevice = sublinkDevice;
            Tag = ShenmaEnum.OnlineType.Add;
            CreateTime = UpdateTime = DateTime.Now;
            RepeatTag = GetRepeatTag();
        }
    }
}
