/*
 * Holds the property name under which the application service provider is kept.
 */
namespace Pro.Common.DependencyInjection;

public static class Constants
{
	public const string ApplicationServiceProviderPropertyName = "ApplicationServiceProviderPropertyName";
}
