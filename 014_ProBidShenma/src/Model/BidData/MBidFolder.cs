using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 竞价文件夹
    /// </summary>
    public partial class MBidFolder : MBidFolderBase, INotifyPropertyChanged
    {
    }
}
