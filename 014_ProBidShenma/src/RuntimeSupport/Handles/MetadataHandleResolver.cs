/*
 * Turns metadata tokens into runtime type and field handles, resolving them against the first
 * module of the assembly that holds this class.
 */
using System;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace RuntimeSupport.Handles
{
    internal class MetadataHandleResolver
    {
        /// <summary>
        /// Set once, when the class is first touched, and shared by both lookups.
        /// </summary>
        internal static ModuleHandle MainModuleHandle = typeof(MetadataHandleResolver).Assembly.GetModules()[0].ModuleHandle;

        /// <summary>
        /// NoInlining keeps each lookup a real call. A token that names nothing in that module
        /// makes the runtime call throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return MainModuleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle GetFieldHandle(int token)
        {
            return MainModuleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MetadataHandleResolver()
        {
        }
    }
}
