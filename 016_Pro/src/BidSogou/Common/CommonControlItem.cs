namespace Pro.BidSogou.Common
{
    /// <summary>
    /// 下拉框等选择控件的一项：显示文字、编号和取值（排名范围时 Value 与 ValueTwo 为起止名次）。
    /// </summary>
    public class CommonControlItem
    {
        public int Id { get; set; }

        public string Text { get; set; }

        public object Value { get; set; }

        public object ValueTwo { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
