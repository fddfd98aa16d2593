namespace Pro.Model.Common
{
    /// <summary>
    /// One choice of a combo box or a filter: the text shown and the value behind it.
    /// </summary>
    public class MyItem
    {
        public string Text { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
