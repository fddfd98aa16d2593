/*
 * Server reply holding a header and an untyped body, which GetBody casts to the type the caller
 * asks for.
 */
using System;

namespace Pro.BidSogou.ServicesDeploy
{
    /// <summary>
    /// 服务器响应
    /// </summary>
    [Serializable]
    public class ResutData
    {
        private ResutHeader hd;
        private object bd;

        /// <summary>
        /// 响应头
        /// </summary>
        public ResutHeader Header
        {
            get { return hd; }
            set { hd = value; }
        }

        /// <summary>
        /// 响应Body
        /// </summary>
        public object Body
        {
            get { return bd; }
            set { bd = value; }
        }

        /// <summary>
        /// 获取Body
        /// </summary>
        /// <returns></returns>
        public T GetBody<T>()
        {
            // A plain cast: a body of another type throws InvalidCastException, and a null body
            // throws when T is a value type.
            return (T)this.Body;
        }

        /// <summary>
        /// 响应
        /// </summary>
        public ResutData()
        {
            // The header starts non-null so callers can read it even if the reply never sets it.
            this.Header = new ResutHeader();
            this.Body = null;
        }


    }
}
