/*
 * Extends the account list response with a binding flag and display text for the account list.
 * IsBind is set by callers, and IsPerment and DateInterval are computed from it together with
 * PType. CopyFromResAcc builds an instance from a plain ResAccList by copying the listed fields
 * one by one. The new object starts with IsBind false.
 */
using Jwsem.MainSDK.V2.MyModels.User;

namespace Pro.BidShenma.AccountManager.Model
{
    public class MAccList: ResAccList
    {
        /// <summary>
        /// 判断是否是子账户
        /// </summary>

        public bool IsPerment
        {
            get { return IsBind && PType == Jwsem.MainSDK.V2.AccPerType.ATPer_Boss_Somebody_Else; }
        }

        /// <summary>
        /// 匹配日期信息
        /// </summary>
        public string DateInterval
        {
            // A bound account of the boss-somebody-else permission type shows "长期". Any other
            // bound account shows its date range in "yyyy/MM/dd-yyyy/MM/dd" form. An unbound
            // account shows "-", whatever its dates are.
            get
            {
                if (IsBind)
                {
                    if (PType == Jwsem.MainSDK.V2.AccPerType.ATPer_Boss_Somebody_Else)
                        return "长期";
                    else
                        return BDate.ToString("yyyy/MM/dd") + "-" + EDate.ToString("yyyy/MM/dd");
                }
                else
                    return "-";
            }
        }

        public bool IsBind { get; set; }


        /// <summary>
        /// Only the fields assigned below are copied from acc. IsBind is not among them, so callers
        /// must set it after copying if the account is bound.
        /// </summary>
        public static MAccList CopyFromResAcc(ResAccList acc)
        {
            MAccList mlist = new MAccList
            {
                Aid = acc.Aid,
                AName = acc.AName,
                AppKey = acc.AppKey,
                ARole = acc.ARole,
                AToken = acc.AToken,
                ShenmaData = acc.ShenmaData,
                BDate = acc.BDate,
                EDate = acc.EDate,
                Id = acc.Id,
                LName = acc.LName,
                LPwd = acc.LPwd,
                ParId = acc.ParId,
                ParName = acc.ParName,
                Plat = acc.Plat,
                Proid = acc.Proid,
                BaiduData = acc.BaiduData,
                QH360Data = acc.QH360Data,
                SogouData = acc.SogouData,
                TencentData = acc.TencentData,
                WeixinData = acc.WeixinData,
            };

            return mlist;
        }
    }
}
