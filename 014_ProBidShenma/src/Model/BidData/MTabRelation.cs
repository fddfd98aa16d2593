using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 业务关系表
    /// </summary>
    public class MTabRelation : MTabRelationBase, INotifyPropertyChanged
    {

    }
}
