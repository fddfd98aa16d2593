/*
 * Holds a license key constant used by the application.
 */
namespace Pro.Common;

public static class Licenses
{
	public const string ProPresenterLicense = "";
}
