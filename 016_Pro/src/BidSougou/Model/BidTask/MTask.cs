/*
 * Pricing task model extended with a conversion that builds a history record by copying nine of
 * its values.
 */
using System.ComponentModel;
using Pro.BidSogou.Model.BidTaskRecord;

namespace Pro.BidSogou.Model.BidTask
{
	/// <summary>
	/// 核价任务对象
	/// </summary>
	public partial class MTask : MTaskBase, INotifyPropertyChanged
	{
        /// <summary>
        /// 转换为历史记录表对象
        /// </summary>
        /// <returns></returns>
        internal MTaskRecord ConvertMTaskRecord()
        {
	        // Each listed property is copied one to one; record members not named here keep
	        // whatever the record's constructor gives them, so new task fields must be added here
	        // to reach history.
	        return new MTaskRecord
	        {
		        AccountId = AccountId,
		        BeginTime = BeginTime,
		        KeywordId = KeywordId,
		        Keyword = Keyword,
		        Count = Count,
		        EndTime = EndTime,
		        Priority = Priority,
		        Status = Status,
		        Taskuuid = Taskuuid
	        };
        }

        public MTask()
        {
            
        }
    }
}
