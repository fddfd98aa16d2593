
namespace Pro.BidShenma.Model.BidTaskRecord
{
    /// <summary>
    /// 任务记录
    /// </summary>
    public class MTaskRecord : MTaskRecordBase
    {
        
    }
}
