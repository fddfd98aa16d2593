using Pro.BidQH360.Dal.BidData;
using Pro.BidQH360.Model.BidTask;
using Pro.BidQH360.Model.BidTask.ColumnName;

namespace Pro.BidQH360.Dal.BidTask
{
    /// <summary>
    /// SQL of the BidTask table (the keywords' running bid tasks).
    /// </summary>
    public class DTaskBase : DTableBase<MTask, ETask>
    {
        public DTaskBase()
            : base(MTaskBase.TableName, ETask.Taskuuid)
        {
        }
    }
}
