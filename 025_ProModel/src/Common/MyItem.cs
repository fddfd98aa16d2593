namespace Pro.Model.Common
{
    /// <summary>
    /// One choice of a combo box or a filter: the text shown and the value behind it.
    /// </summary>
    public class MyItem
    {
        public string Text { get; set; }

        public object Value { get; set; }

        /// <summary>The online id of what the item stands for, when it has one.</summary>
        public long Id { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
