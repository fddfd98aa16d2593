using Pro.Bidding.SQLite;

namespace Pro.BidShenma.Bll.BidTaskRecord
{
    /// <summary>
    /// A层 - 提供数据库实体表【DBVersion】的业务层方法集合类
    /// </summary> 
    public class BDBVersion : BidReport.BDBVersionBase
    {
    }
}
