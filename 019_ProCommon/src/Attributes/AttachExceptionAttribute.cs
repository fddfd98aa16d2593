namespace Pro.Common.Attributes
{
    /// <summary>
    /// The error code and the message shown to the user for an error enum member (read back with
    /// <see cref="Pro.Common.Extensions.AttachExceptionExtensions.GetAttachException"/>).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class AttachExceptionAttribute : Attribute
    {
        public AttachExceptionAttribute(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public int Code { get; }

        public string Message { get; }

        /// <summary>
        /// A link to help on the error, when one is named.
        /// </summary>
        public string HelpLink { get; set; }
    }
}
