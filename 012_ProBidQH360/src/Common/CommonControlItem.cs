namespace Pro.BidQH360.Common
{
    /// <summary>
    /// 下拉框的一项：编号、文字与它代表的值（两个值的项，如排名的起止），以及它属于哪个下拉框（最高价、最低价……）。
    /// </summary>
    public class CommonControlItem
    {
        public long Id { get; set; }

        public string Text { get; set; }

        public object Value { get; set; }

        public object ValueTwo { get; set; }

        public ComboBoxItemType ItemType { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
