using Pro.Bidding.Enum;
using System.Collections.Generic;

namespace Pro.BidShenma.Model.Config
{
    /// <summary>
    /// 公司的网址实体类
    /// 按算法（点击，预算，出价）来配置对应的公司url
    /// </summary>
    public class MCompanyUrlItem
    {
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool? IsChecked { get; set; } = false;
        /// <summary>
        /// 算法类型
        /// </summary>
        public BidEnum.ECmpGroupBidType BidType { get; set; } = BidEnum.ECmpGroupBidType.SmartClick;
        /// <summary>
        /// 公司网址集合
        /// </summary>
        public List<string> CompanyUrls { get; set; } = new List<string>();
    
    }

}
