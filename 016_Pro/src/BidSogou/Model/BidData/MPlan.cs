using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MPlan（推广计划）。字段、赋值标记与变更通知都来自 MPlanBase。
    /// </summary>
    public class MPlan : MPlanBase, INotifyPropertyChanged
    {
        public MPlan()
        {
        }
    }
}
