/*
 * Holds two internal helper classes. InitializationStub has empty constructors and an empty
 * Initialize, so calling Initialize only forces its empty static constructor to run.
 * MetadataTokenResolver turns integer metadata tokens into runtime type and field handles within
 * the first module of its own assembly.
 */
using System.Net.NetworkInformation;
using System.Security;
using System;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Management;
using System.Resources;

namespace RuntimeSupport
{
    internal class InitializationStub
    {
        static bool initialized;
        /// <summary>
        /// NoInlining keeps each call to these members a real call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InitializationStub()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static InitializationStub()
        {
        }
    }
}

namespace RuntimeTokens
{
    internal class MetadataTokenResolver
    {
        /// <summary>
        /// Captured once, when the type is initialized. Tokens passed to the resolvers must belong
        /// to this module, otherwise the runtime throws.
        /// </summary>
        internal static System.ModuleHandle moduleHandle = typeof(MetadataTokenResolver).Assembly.GetModules()[0].ModuleHandle;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            // The type and field resolvers differ only in which handle kind they request from the
            // same module handle.
            return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle ResolveFieldHandle(int token)
        {
            return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MetadataTokenResolver()
        {
        }
    }
}
