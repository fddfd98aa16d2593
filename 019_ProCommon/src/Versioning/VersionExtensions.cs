using System;

namespace Pro.Common.Versioning;

public static class VersionExtensions
{
	public static string ToShortDisplayAppString(this Version version)
	{
		// Revision appears only when positive: 2.5 with revision 3 gives "2.5.3"; revision 0 or -1
		// gives "2.5".
		return $"{version.Major}.{version.Minor}{(version.Revision <= 0 ? "" : $".{version.Revision}")}";
	}
}
