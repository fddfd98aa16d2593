using System.Reflection;
using Pro.Common.Attributes;

namespace Pro.Common.Extensions
{
    public static class AttachExceptionExtensions
    {
        /// <summary>
        /// The exception data of an error enum member; null when the member has none.
        /// </summary>
        public static AttachExceptionAttribute GetAttachException(this System.Enum value)
        {
            return value.GetType().GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static)
                ?.GetCustomAttribute<AttachExceptionAttribute>();
        }
    }
}
