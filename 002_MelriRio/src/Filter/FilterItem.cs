namespace MelriRio.Filter
{
    /// <summary>
    /// One value of a filter: the text shown and the value compared.
    /// </summary>
    public class FilterItem
    {
        /// <summary>
        /// The item's place in its list (the order the items were offered in).
        /// </summary>
        public int Id { get; set; }

        public string Text { get; set; }

        public object Value { get; set; }

        /// <summary>
        /// Whether the value is ticked in a check-box list of values.
        /// </summary>
        public bool Check { get; set; }
    }
}
