/*
 * Holds a static initialized flag, empty constructors and an empty Initialize, so calling
 * Initialize runs only the type's empty static constructor on first use.
 */
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace RuntimeSupport.Initialization
{
    internal class StartupGuard
    {
        private static bool initialized = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StartupGuard()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static StartupGuard()
        {
        }
    }
}
