using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MPlan（推广计划）。字段、赋值标记与变更通知都来自 MPlanBase。
    /// </summary>
    public class MPlan : MPlanBase, INotifyPropertyChanged
    {
        /// <summary>
        /// 与平台比较后的状态（新增、修改、删除等），只在内存里，不是表的列。
        /// </summary>
        public Pro.BidSogou.Enum.SogouEnum.OnlineType Tag { get; set; }

        public MPlan()
        {
        }
    }
}
