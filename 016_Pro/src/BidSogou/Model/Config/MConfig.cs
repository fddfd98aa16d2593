using System.ComponentModel;

namespace Pro.BidSogou.Model.Config
{
    /// <summary>
    /// 数据实体类 MConfig（配置项）。字段与赋值标记都来自 MConfigBase。
    /// </summary>
    public class MConfig : MConfigBase, INotifyPropertyChanged
    {
    }
}
