using System.Threading;

namespace Pro.DalSqlite.Common
{
    /// <summary>
    /// The two signals of one database's write hand-off: Event passes the write right on, Source
    /// marks a writer waiting for it.
    /// </summary>
    public class SemaphoreInfo
    {
        public Semaphore Event { get; set; }

        public Semaphore Source { get; set; }
    }

    /// <summary>
    /// Which thread holds the write right of a database, and through which connection.
    /// </summary>
    public class ConnThreadTag
    {
        public long ConnHashcode { get; set; }

        public int ThreadID { get; set; }
    }
}
