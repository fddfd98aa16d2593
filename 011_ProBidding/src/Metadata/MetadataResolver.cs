/*
 * Resolves integer metadata tokens to runtime type and field handles through the handle of the
 * assembly's first module.
 */
using System;
using System.Runtime.CompilerServices;

namespace Metadata
{
	internal class MetadataResolver
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle GetTypeHandle(int token)
		{
			return MetadataResolver.MainModuleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeFieldHandle GetFieldHandle(int token)
		{
			return MetadataResolver.MainModuleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MetadataResolver()
		{
		}

		/// <summary>
		/// Both lookups resolve against this handle, which is captured once when the class
		/// initializes.
		/// </summary>
		internal static ModuleHandle MainModuleHandle = typeof(MetadataResolver).Assembly.GetModules()[0].ModuleHandle;
	}
}
