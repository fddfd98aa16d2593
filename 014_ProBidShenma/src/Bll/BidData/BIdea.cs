using Pro.BidSqlite;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Bll.BidData
{
    /// <summary>
    /// 创意BLL
    /// </summary>
    public class BIdea : BIdeaBase
    {
        /// <summary>
        /// 构造
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BIdea() : base()
        {
        }
    }
}
