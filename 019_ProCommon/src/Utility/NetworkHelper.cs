/*
 * Checks that a string is a dotted-quad IPv4 address with parts 0–255, such as "010", while "256"
 * fails; null fails.
 */
using System.Text.RegularExpressions;

namespace Pro.Common.Utility;

public static partial class NetworkHelper
{
	public static bool ValidateIpAddress(string ipAddress) => IpAddressPattern().IsMatch(ipAddress ?? string.Empty);

	[GeneratedRegex(@"^(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$")]
	private static partial Regex IpAddressPattern();
}
