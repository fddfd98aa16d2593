/*
 * Defines an enum that gives named fields explicit, consecutive integer values from 0 to 22, with
 * blank lines separating the groups.
 */
namespace Pro.Model.QH360
{
    public enum EFengWu
    {
        FengWuUuid = 0,
        Planuuid = 1,
        Groupuuid = 2,
        PlanID = 3,
        GroupID = 4,
        FengWuID = 5,
        Content = 6,
        Type = 7,
        LocalState = 8,
        Tag = 9,
        UpdateTag = 10,
        RepeatTag = 11,
        Pause = 12,
        OnlineStatus = 13,

        /// <summary>
        /// Explicit numbering keeps the existing values fixed even if members are reordered or new
        /// ones are inserted.
        /// </summary>
        RCost = 14,
        RCpc = 15,

        RClick = 16,
        RImpression = 17,
        RCtr = 18,

        CreateTime = 19,
        UpdateTime = 20,

        ContentUpdate = 21,
        PauseUpdate = 22


    }
}
