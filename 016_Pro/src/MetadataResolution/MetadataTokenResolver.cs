/*
 * Turns metadata tokens into runtime type and field handles, resolving each in the first module of
 * this class's own assembly. The module handle is fetched once by a static initializer and reused.
 * NoInlining keeps both resolvers as separate calls.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace MetadataResolution
{
    internal class MetadataTokenResolver
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ResolveTypeHandle(int token) => moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle ResolveFieldHandle(int token) => moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        internal static ModuleHandle moduleHandle = typeof(MetadataTokenResolver).Assembly.GetModules()[0].ModuleHandle;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MetadataTokenResolver()
            : base()
        {
        }
    }
}
