/*
 * Bootstrap has an empty Initialize method and empty instance and static constructors.
 */
using System.Runtime.CompilerServices;

namespace Startup
{
internal class Bootstrap
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Initialize()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public Bootstrap()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static Bootstrap()
	{
	}
}
}
