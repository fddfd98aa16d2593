using Pro.Bidding.SQLite;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Common
{
    /// <summary>
    /// 维护索引
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class DataGridIndexNode<T>
    {
        /// <summary>
        /// 记录位置
        /// </summary>
        public int post;

        /// <summary>
        /// 值
        /// </summary>
        public T pvalue;


        #region 构造函数和构造参数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="apost"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataGridIndexNode(T value = default(T), int apost = 0)
        {
            post = 0;
            pvalue = default(T);
            pvalue = value;
            // post can be negative for rows added at the front.
            post = apost;
        }
        #endregion
    }
}
