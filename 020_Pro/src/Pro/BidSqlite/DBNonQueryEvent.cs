namespace Pro.BidSqlite
{
    /// <summary>
    /// Progress of a write batch as handed to a DBNonQueryCallBack: how many commands it holds,
    /// how many have run, and the state reached.
    /// </summary>
    public class DBNonQueryEvent
    {
        public EQueryState State { get; set; }

        public int AllCount { get; set; }

        public int FinishCount { get; set; }
    }

    /// <summary>
    /// Cancel flag of a write batch; it is read between two commands, so a running statement ends
    /// first.
    /// </summary>
    public class MDBTaskCancle
    {
        public bool IsCancle { get; set; }
    }
}
