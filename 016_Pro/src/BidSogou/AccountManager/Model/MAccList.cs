/*
 * Extends the SDK account-list record with a settable bind flag and two display values derived
 * from that flag and the permission type. CopyFromResAcc builds an instance from a base record.
 */
#region Using Directives


#endregion

namespace Pro.BidSogou.AccountManager.Model
{
    public class MAccList : Jwsem.MainSDK.V2.MyModels.User.ResAccList
    {
        public bool IsPerment
        {
            get { return this.IsBind && this.PType == Jwsem.MainSDK.V2.AccPerType.VIP; }
        }

        /// <summary>
        /// A bound VIP account shows "永久", a bound non-VIP account shows its begin and end dates as
        /// "yyyy年MM月dd日~yyyy年MM月dd日", and an unbound account shows "~".
        /// </summary>
        public string DateInterval
        {
            get
            {
                if (this.IsBind)
                {
                    if (this.PType == Jwsem.MainSDK.V2.AccPerType.VIP)
                        return "永久";
                    else
                        return this.BDate.ToString("yyyy年MM月dd日") + "~" + this.EDate.ToString("yyyy年MM月dd日");
                }
                else
                    return "~";
            }
        }

        private bool _isBind;
        public bool IsBind
        {
            get { return _isBind; }
            set { _isBind = value; }
        }

        /// <summary>
        /// Only the listed properties are copied. IsBind is not among them and stays false, so the
        /// copy reports IsPerment false and DateInterval "~" until the caller sets IsBind.
        /// </summary>
        public static MAccList CopyFromResAcc(Jwsem.MainSDK.V2.MyModels.User.ResAccList acc)
        {
            return new MAccList()
                {
                    Aid = acc.Aid,
                    AName = acc.AName,
                    AppKey = acc.AppKey,
                    ARole = acc.ARole,
                    AToken = acc.AToken,
                    SogouData = acc.SogouData,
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
                    ShenmaData = acc.ShenmaData,
                    TencentData = acc.TencentData,
                    WeixinData = acc.WeixinData
                };
        }
    }
}
