using System.Collections.Concurrent;
using System.Collections.Generic;
using Pro.Bidding.SQLite;

namespace Pro.BidSogou.Common
{
    /// <summary>
    /// 一次后台读库请求：读哪个库、执行哪条命令、要哪些列；Tag 标记发出请求时的批次，用来丢弃过期的请求。
    /// </summary>
    public class DBDataReaderModel
    {
        private BidSqlite.ICommand command;
        private DBKey key;
        private List<string> columns;

        public string Tag { get; set; }

        public void SetCommand(BidSqlite.ICommand comm) { command = comm; }

        public BidSqlite.ICommand GetCommand() { return command; }

        public void SetKey(DBKey dbKey) { key = dbKey; }

        public DBKey GetKey() { return key; }

        public void SetColumns(List<string> names) { columns = names; }

        public List<string> GetColumns() { return columns; }
    }

    /// <summary>
    /// BlockingCollection 缺的操作。
    /// </summary>
    public static class BlockingCollectionEx
    {
        /// <summary>
        /// 取走队列里还在等的项（不阻塞）。
        /// </summary>
        public static void Clear<T>(BlockingCollection<T> collection)
        {
            if (collection == null) return;
            T item;
            while (collection.TryTake(out item))
            {
            }
        }
    }
}
