namespace Pro.BidQH360.Common.DataGrid
{
    /// <summary>
    /// Pairs a row id with its sort value (Post) in the order tree; Post is negative for rows added
    /// at the top and count-based for rows added at the bottom.
    /// </summary>
    internal class DataGridDicData<T>
    {
        public int Post;
        public T Uuid;
        public DataGridDicData(T uuid = default(T), int post = 0)
        {
            Post = 0;
            Uuid = default(T);
            Uuid = uuid;
            Post = post;
        }
    }
}
