/*
 * Turns a task into a new MTaskRecord by copying nine of its fields: account, keyword id and text,
 * begin and end time, count, priority, status and Taskuuid.
 */
using Pro.BidShenma.Model.BidTaskRecord;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidTask
{
    public class MTask : MTaskBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Each call builds a fresh record, so later reassigning this task's properties leaves
        /// records already returned unchanged.
        /// </summary>
        internal MTaskRecord ToMTaskRecord()
        {
            MTaskRecord mrecord = new MTaskRecord();
            mrecord.AccountId = AccountId;
            mrecord.BeginTime = BeginTime;
            mrecord.KeywordId = KeywordId;
            mrecord.Keyword = Keyword;
            mrecord.Count = Count;
            mrecord.EndTime = EndTime;
            mrecord.Priority = Priority;
            mrecord.Status = Status;
            mrecord.Taskuuid = Taskuuid;
            return mrecord;
        }
    }
}
