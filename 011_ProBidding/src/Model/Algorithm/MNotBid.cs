/*
 * Holds the state kept for a keyword that is not bid on: a stop price, an original atom price, a
 * working atom price, an ad position and the current keyword bid. Each value sits in a private
 * field and is read through a get-only property. It changes only through its Set method, which
 * stores the argument unchanged. Decimals start at zero.
 */
using Pro.Bidding.Enum;
using System.Diagnostics;

namespace Pro.Bidding.Model.Algorithm
{
    /// <summary>
    /// 不竞价数据
    /// </summary>
    public class MNotBid
    {
        /// <summary>
        /// Hidden from the debugger's variable view, so inspect NotBidStopPrice instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal notBidStopPrice = default(decimal);



        /// <summary>
        /// 不竞价的停止位置
        /// </summary>
        public decimal NotBidStopPrice => notBidStopPrice;

        public void SetNotBidStopPrice(decimal notBidStopPrice)
        {
            this.notBidStopPrice = notBidStopPrice;
        }




        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal orgnotbidAtomPrice = default(decimal);

        /// <summary>
        /// 当前原始原子值
        /// </summary>
        public decimal OrgNotbidAtomPrice => orgnotbidAtomPrice;

        public void SetOrgNotbidAtomPrice(decimal orgnotbidAtomPrice)
        {
            this.orgnotbidAtomPrice = orgnotbidAtomPrice;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal notBidAtomPrice = default(decimal);

        /// <summary>
        /// 本原子值 用来处理原子价格小于等于1的情况
        /// </summary>
        public decimal NotbidAtomPrice => notBidAtomPrice;

        /// <summary>
        /// Stores the value as given and does no adjustment for atom prices of 1 or less.
        /// </summary>
        public void SetNotbidAtomPrice(decimal notBidAtomPrice)
        {
            this.notBidAtomPrice = notBidAtomPrice;
        }


        /// <summary>
        /// Starts as a new instance, so NotbidPostion is non-null until a setter call replaces it.
        /// </summary>
        private MAdPostion adPostion = new MAdPostion();



        public MAdPostion NotbidPostion => adPostion;
        /// <summary>
        /// 广告位置
        /// </summary>
        public void SetNotbidPostion(MAdPostion adPostion)
        {
            this.adPostion = adPostion;
        }
        private decimal keywordPrice = default(decimal);
        /// <summary>
        /// 当前关键词出价
        /// </summary>
        public decimal CurrentKeywordPrice => keywordPrice;

        public void SetCurrentKeywordPrice(decimal keywordPrice)
        {
            this.keywordPrice = keywordPrice;
        }
    }
}
