/*
 * Extends a permission item with read-only display strings taken from its platform code,
 * permission type and dates, so views can bind to text instead of raw codes. CopyFromItem fills an
 * instance field by field from a plain permission item, so the display properties also work on
 * data that arrives as the base type.
 */
using Jwsem.MainSDK.V2.MyModels.Per;
using Jwsem.MainSDK.V2;

namespace Pro.BidQH360.AccountManager.Model
{
    /// <summary>
    /// 权限信息的显示扩展
    /// </summary>
    public class AccPerItemExpand : AccPerItem
    {
        /// <summary>
        /// 扩展的属性，方便显示
        /// </summary>
        public string VPlatform 
        { 
            get 
            {
                // Codes 0 to 4 map to fixed labels, and any other code yields an empty string, so
                // an unknown platform shows blank instead of failing.
                switch(base.Platform)
                {   
                    case 0:
                        return "百度";
                    case 1:
                        return "搜狗";
                    case 2:
                        return "360";
                    case 3:
                        return "神马";
                    case 4:
                        return "微信";
                    default:
                        return string.Empty;
                }
            } 
        }

        /// <summary>
        /// 类型是显示
        /// </summary>
        public string VPType
        {
            get
            {
                // Only types 1 and 2 have labels; every other value falls through to the empty
                // string below.
                switch(base.PType)
                {
                    case 1:
                        return "试用";
                    case 2:
                        return "付费";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 时间段显示
        /// </summary>
        public string DateInterval
        {
            get
            {
                // Type 2 shows a permanent label and ignores its dates; other types show a range
                // such as 2018-08-01至2018-08-31.
                if (base.PType == 2)
                    return "永久有效";
                else
                    return base.BDate.ToString("yyyy-MM-dd") + "至" + base.EDate.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// Copies eleven base properties one by one, and anything not assigned here keeps its
        /// default value on the new item.
        /// </summary>
        public void CopyFromItem(AccPerItem accper)
        {
            this.BDate = accper.BDate;
            this.CountCurrent = accper.CountCurrent;
            this.CountTotal = accper.CountTotal;
            this.EDate = accper.EDate;
            this.Id = accper.Id;
            this.Platform = accper.Platform;
            this.ProId = accper.ProId;
            this.ProName = accper.ProName;
            this.PState = accper.PState;
            this.PType = accper.PType;
            this.Uid = accper.Uid;
        }
    }
}
