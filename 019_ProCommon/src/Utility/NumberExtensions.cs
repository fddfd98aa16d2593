/*
 * Counts a value's set bits as a ulong, shifting once per bit; 0b1011 gives 3.
 */
using Pro.Common.Operations;

namespace Pro.Common.Utility;

public static class NumberExtensions
{
	public static int CountBits<T>(this T value)
	{
		int bits = 0;
		for (ulong bitStorage = value.Cast<ulong, T>(); bitStorage > 0; bitStorage >>= 1)
		{
			bits += (int)(bitStorage & 1UL);
		}
		return bits;
	}
}
