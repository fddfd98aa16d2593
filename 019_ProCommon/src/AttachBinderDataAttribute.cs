namespace Pro.Common
{
    /// <summary>
    /// Text bound to an enum member or a property, such as the label shown for it (read back with
    /// <see cref="EnumExtensions.GetAttachBinderData"/>); a second value, such as an icon file name, may follow.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class AttachBinderDataAttribute : Attribute
    {
        public AttachBinderDataAttribute(string data)
        {
            Data = data;
        }

        public AttachBinderDataAttribute(string data, string value) : this(data)
        {
            Value = value;
        }

        public string Data { get; }

        public string Value { get; }
    }
}
