namespace Pro.Common
{
    /// <summary>
    /// A key with a value, e.g. an enum member and its label as a list item, or two values handed to a thread as one.
    /// Shown as its value.
    /// </summary>
    public class KeyValue
    {
        public object Key { get; set; }

        public object Value { get; set; }

        public override string ToString()
        {
            return Value?.ToString() ?? string.Empty;
        }
    }
}
