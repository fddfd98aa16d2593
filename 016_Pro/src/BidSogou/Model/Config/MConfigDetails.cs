using System.ComponentModel;

namespace Pro.BidSogou.Model.Config
{
    /// <summary>
    /// 数据实体类 MConfigDetails（配置项明细）。字段与赋值标记都来自 MConfigDetailsBase。
    /// </summary>
    public class MConfigDetails : MConfigDetailsBase, INotifyPropertyChanged
    {
    }
}
