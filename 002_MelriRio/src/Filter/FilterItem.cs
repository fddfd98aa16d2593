namespace MelriRio.Filter
{
    /// <summary>
    /// One value of a filter: the text shown and the value compared.
    /// </summary>
    public class FilterItem
    {
        public string Text { get; set; }

        public object Value { get; set; }
    }
}
