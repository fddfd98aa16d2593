namespace Pro.Model.Baidu
{
    /// <summary>
    /// Which devices a plan's bids are for; the number is the bid data's device code.
    /// </summary>
    public enum PlanType
    {
        PC = 0,
        Mobile = 1
    }

    /// <summary>
    /// A Baidu idea (creative) of the desktop program's local data: its group and links.
    /// </summary>
    public class VIdea
    {
        public string Ideauuid { get; set; }
        public long GroupID { get; set; }
        public string VisitUrl { get; set; }
        public string ShowUrl { get; set; }
    }

    /// <summary>
    /// Idea columns written into SQL by their names.
    /// </summary>
    public enum EIdea
    {
        GroupID
    }
}
