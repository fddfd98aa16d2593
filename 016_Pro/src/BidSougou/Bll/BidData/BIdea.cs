using Pro.Bidding.Entity.Dal;
using Pro.Bidding.Model;
using Pro.BidSougou.Common;
using Pro.BidSougou.Dal.BidData;
using Pro.BidSougou.Model.BidData;
using Pro.BidSqlite;
namespace Pro.BidSougou.Bll.BidData
{
    /// <summary>
    /// Idea写入数据库方法，可以被View层调用
    /// </summary> 
    public class BIdea : BIdeaBase
    {
    }
}
