/*
 * Two name lists: folder fields, and EBidFolderKeyword, which pairs a Folderuuid with a KeywordID.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
   public enum EBidFolder
    {
        Folderuuid,
        FolderType,
        Serverid,
        Name,
       Pause,
       BiddingRules,
       Pinyin,
        CreateTime,
        UpdateTime
    }
   public enum EBidFolderKeyword
   {
       Folderuuid,
       KeywordID
   }
}
