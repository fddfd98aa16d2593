/*
 * Marks a field with feature-flag metadata: the flag's default on/off value and the key it is
 * serialized under.
 */
namespace Pro.Common.FeatureFlag;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
public class FeatureFlagDataAttribute : Attribute
{
    public string Name { get; }
    public string Description { get; }
    public bool DefaultValue { get; }
    public string SerializationKey { get; }

    public FeatureFlagDataAttribute(bool defaultValue, string serializationKey)
    {
        // Name and Description are set to empty here; only the two arguments are recorded.
        Name = string.Empty;
        Description = string.Empty;
        DefaultValue = defaultValue;
        SerializationKey = serializationKey;
    }
}
