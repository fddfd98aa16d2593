/*
 * Pairs a ReaderWriterLock created per instance with the managed id of the thread that constructed
 * it, both settable afterwards.
 */
namespace Pro.Bidding.SQLite
{
    /// <summary>
    /// 锁信息
    /// </summary>
    public class LockInfo
    {
        public LockInfo()
        {
            locker = new System.Threading.ReaderWriterLock();
            this.ThreadID = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
        public System.Threading.ReaderWriterLock locker { get; set; }
        public int ThreadID { get; set; }
    }
}
