using System.Runtime.CompilerServices;

internal class Startup
{
	/// <summary>
	/// Empty body; the no-inlining mark keeps the call present.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Initialize()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public Startup()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static Startup()
	{
	}
}
