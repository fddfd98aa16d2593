using Pro.Model.Enum;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// A plan as a node of the bidding trees: its id and name, and whether it is paused or
    /// deleted (null: neither).
    /// </summary>
    public partial class MPlan
    {
        public string Id
        {
            get { return PlanId.ToString(); }
        }

        public string Name
        {
            get { return PlanName; }
        }

        public ShenmaEnum.EPlanState? State
        {
            get
            {
                if (Tag == ShenmaEnum.OnlineType.Delete) return ShenmaEnum.EPlanState.Delete;
                if (Pause == ShenmaEnum.Status.Pasue) return ShenmaEnum.EPlanState.Pause;
                return null;
            }
        }
    }

    /// <summary>
    /// A group as a node of the bidding trees: its id and name, and whether it is paused or
    /// deleted (null: neither).
    /// </summary>
    public partial class MGroup
    {
        public string Id
        {
            get { return GroupID.ToString(); }
        }

        public string Name
        {
            get { return GroupName; }
        }

        public ShenmaEnum.EGroupState? State
        {
            get
            {
                if (Tag == ShenmaEnum.OnlineType.Delete) return ShenmaEnum.EGroupState.Delete;
                if (Pause == ShenmaEnum.Status.Pasue) return ShenmaEnum.EGroupState.Pause;
                return null;
            }
        }
    }
}
