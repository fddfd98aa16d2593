/*
 * Declares an internal class whose static method, constructor and static constructor all have
 * empty bodies; NoInlining keeps each as a real call.
 */
using System.Runtime.CompilerServices;

namespace ModuleInitialization
{
    internal class ModuleInitializer
    {
        private static bool isInitialized;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModuleInitializer()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ModuleInitializer()
        {
        }
    }
}
