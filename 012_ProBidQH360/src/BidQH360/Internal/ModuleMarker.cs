/*
 * Its constructor runs RuntimeGuard.Initialize each time an instance is created.
 */
using System.Runtime.CompilerServices;

namespace BidQH360.Internal {
    internal sealed class ModuleMarker
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModuleMarker() => global::RuntimeGuard.Initialize();
    }
}
