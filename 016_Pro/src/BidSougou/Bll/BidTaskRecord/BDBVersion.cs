/*
 * Defines BDBVersion, a subclass whose only constructor just calls the base constructor.
 */
namespace Pro.BidSogou.Bll.BidTaskRecord
{
    public class BDBVersion : BDBVersionBase
    {
        #region 构造,析构
        /// <summary>
        /// 构造
        /// </summary>
        public BDBVersion() : base()
        {

        }
        #endregion
    }
}
