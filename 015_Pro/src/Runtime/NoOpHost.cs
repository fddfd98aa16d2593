/*
 * Holds only empty members; NoInlining keeps each one a real call, so calling Touch triggers the
 * empty static constructor and does nothing else.
 */
namespace Runtime
{
  internal class NoOpHost
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static void Touch()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public NoOpHost()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static NoOpHost()
    {
    }
  }
}
