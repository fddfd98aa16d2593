using System.ComponentModel;

namespace Pro.BidQH360.Model.BidTask
{
    /// <summary>
    /// 竞价任务
    /// </summary>
    public class MTask : MTaskBase, INotifyPropertyChanged
    {
    }
}
