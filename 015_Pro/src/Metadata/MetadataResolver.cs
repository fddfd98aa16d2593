/*
 * Turns integer metadata tokens into runtime type and field handles, resolving each against one
 * module handle cached in a static field when the class is first used.
 */
using System;
using System.Reflection;

namespace Metadata
{
    internal class MetadataResolver
    {
        /// <summary>
        /// Tokens given to the two methods below must come from this first module that GetModules
        /// returns, since no other module is consulted.
        /// </summary>
        internal static System.ModuleHandle CurrentModuleHandle = typeof(MetadataResolver).Assembly.GetModules()[0].ModuleHandle;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.RuntimeTypeHandle GetTypeHandle(int token) => CurrentModuleHandle.GetRuntimeTypeHandleFromMetadataToken(token);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static System.RuntimeFieldHandle GetFieldHandle(int token) => CurrentModuleHandle.GetRuntimeFieldHandleFromMetadataToken(token);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MetadataResolver()
        {
        }
    }
}
