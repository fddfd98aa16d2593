/*
 * Extends an account list entry with a bound-permission flag and display logic built on it.
 * CopyFromResAcc creates an instance from a base entry, and IsBind is then set separately, since
 * the copy leaves it false.
 */
using Jwsem.MainSDK.V2.MyModels.User;
using Jwsem.MainSDK.V2;

namespace Pro.BidQH360.AccountManager.Model
{
    /// <summary>
    /// 扩展用户账户信息，主要是逻辑的转化
    /// </summary>
    public class MAccList : ResAccList
    {
        /// <summary>
        /// 是否永久权限
        /// </summary>
        public bool IsPerment
        {
            get
            {
                // Permanent only when a permission is bound and it is of the paid type, so an
                // unbound account is never permanent, whatever PType holds.
                return IsBind && PType == AccPerType.Paid;
            }
        }

        /// <summary>
        /// 时间段的扩展描述
        /// </summary>
        public string DateInterval
        {
            get 
            {
                if (IsBind)
                {
                    if (PType == AccPerType.Paid)
                        return "永久有效";
                    else
                        return this.BDate.ToString("yyyy-MM-dd") + "至" + this.EDate.ToString("yyyy-MM-dd");
                }
                // An unbound account shows only the separator, with no dates on either side.
                return "至";
            }
        }

        /// <summary>
        /// IsBind is not part of this copy and starts false, so a caller sets it after this call.
        /// </summary>
        public static MAccList CopyFromResAcc(ResAccList acc)
        {
            return new MAccList() { Aid = acc.Aid, AName = acc.AName, AppKey = acc.AppKey, ARole = acc.ARole, AToken = acc.AToken, QH360Data = acc.QH360Data, BaiduData = acc.BaiduData, 
                ShenmaData = acc.ShenmaData, SogouData = acc.SogouData, TencentData = acc.TencentData, WeixinData = acc.WeixinData, BDate = acc.BDate, EDate = acc.EDate, 
                Id = acc.Id, LName = acc.LName, LPwd = acc.LPwd, ParId = acc.ParId, ParName = acc.ParName, Plat = acc.Plat, Proid = acc.Proid };
        }

        //是否绑定了权限
        public bool IsBind { get; set; }
    }
}
