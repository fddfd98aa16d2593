using Pro.Bidding.Model;
using Pro.BidSogou.Common;
using Pro.BidSogou.Dal.BidData;
using Pro.BidSogou.Model.BidData;
using Pro.BidSqlite;
namespace Pro.BidSogou.Bll.BidData
{
    /// <summary>
    /// Idea写入数据库方法，可以被View层调用
    /// </summary> 
    public class BIdea : BIdeaBase
    {
    }
}
