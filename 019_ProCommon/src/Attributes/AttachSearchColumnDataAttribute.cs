using System.Reflection;

namespace Pro.Common.Attributes
{
    /// <summary>
    /// Marks an enum member as a search filter: the level it filters (or the table it reads), how its value is
    /// compared, the column or property name it matches and the label shown to the user.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class AttachSearchColumnDataAttribute : Attribute
    {
        public AttachSearchColumnDataAttribute(SearchColumnType type, SearchColumnValueType valueType, string name, string description)
        {
            Type = type;
            ValueType = valueType;
            Name = name;
            Description = description;
        }

        public AttachSearchColumnDataAttribute(MEditorDBTable table, SearchColumnValueType valueType, string name, string description)
        {
            Table = table;
            ValueType = valueType;
            Name = name;
            Description = description;
        }

        public SearchColumnType Type { get; }

        public MEditorDBTable Table { get; }

        public SearchColumnValueType ValueType { get; }

        public string Name { get; }

        public string Description { get; }
    }

    public static class AttachSearchColumnDataExtensions
    {
        /// <summary>
        /// The search column data of an enum member; null when the member has none.
        /// </summary>
        public static AttachSearchColumnDataAttribute AttachSearchColumnData(this System.Enum value)
        {
            return value.GetType().GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static)
                ?.GetCustomAttribute<AttachSearchColumnDataAttribute>();
        }
    }
}
