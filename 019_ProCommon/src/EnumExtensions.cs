using System.Reflection;

namespace Pro.Common
{
    /// <summary>
    /// Reads the <see cref="AttachBinderDataAttribute"/> of an enum value.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// The text attached to the value; a value without the attribute gives its name.
        /// </summary>
        public static string GetAttachBinderData(this System.Enum value)
        {
            var attribute = GetAttachBinderDataAttribute(value);
            return attribute != null ? attribute.Data : value.ToString();
        }

        /// <summary>
        /// The second value attached to the enum value; without one, its name.
        /// </summary>
        public static string GetAttachBinderDataValue(this System.Enum value)
        {
            return GetAttachBinderDataAttribute(value)?.Value ?? value.ToString();
        }

        private static AttachBinderDataAttribute GetAttachBinderDataAttribute(System.Enum value)
        {
            var field = value.GetType().GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
            return field?.GetCustomAttribute<AttachBinderDataAttribute>();
        }
    }
}
