/*
 * Gives each field of a product record a consecutive integer code from 0 to 31.
 */
namespace Pro.Model.Shenma
{
    public enum EProducts
    {
        Uuid = 0,
        ID,
        PlanUUid,
        PlanID,
        GroupUUid,
        GroupID,
        LocalState,
        OnlineStatus,
        Cause,

        ProductType,

        Tag,
        TagBak,
        RepeatTag,
        Content,
        ContentBak,
        Pause,
        PauseBak,

        RCost,
        RClick,
        RImpression,
        RCpc,
        RCtr,

        CreateTime,
        LastUpdateTime,
            /// <summary>
            /// These explicit values continue the implicit run after LastUpdateTime (23), so a
            /// member added above them would also take 24 and duplicate V3_ProductsID.
            /// </summary>
            V3_ProductsID = 24,
            V3_Planuuid = 25,
            V3_Groupuuid = 26,
            V3_LocalState = 27,
            V3_Tag = 28,
            IdeaType = 29,
            Status = 30,
            product = 31
        }
}
