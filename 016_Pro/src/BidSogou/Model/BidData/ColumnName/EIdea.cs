/*
 * Idea fields, IdeaID 0 to UpdateTime 13, with visit and show URLs in mobile-then-PC pairs from 6
 * to 9.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum EIdea
    {
        IdeaID,
        PlanID,
        GroupID,
        Title,
        Description1,
        Description2,
        MobileVisitUrl,
        VisitUrl,
        MobileShowUrl,
        ShowUrl,
        Pause,
        OnlineStatus,
        CreateTime,
        UpdateTime
    }
}
