namespace Pro.DalInterface
{
    /// <summary>
    /// Commands of no one table, run on the connection they carry.
    /// </summary>
    public interface ICustomDbOper
    {
        void GetDbDataReader(Pro.BidSqlite.ICommand command, Pro.BidSqlite.IDbDataReaderCallBack callback);
    }
}
